/*
 * Declares entry points of the native excelTools.dll, which loads spreadsheets and renders them to
 * images. Every import uses Cdecl and UTF-16 strings. Most results come back through
 * getImageCallback with an int result and a JSON string, and counts come through
 * getImageCountCallback as an unsigned 64-bit number. Delegates handed to native code must stay
 * referenced from managed code for as long as the library may call them, or the garbage collector
 * can reclaim them and the native call-back fails.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Evtavo.Platform.Helper.OfficeBLL
{
    public class ImagePathLsit
    {
        /// <summary>
        /// Starts empty, so callers can add paths without a null check.
        /// </summary>
        public List<string> imageList { get; set; } = new List<string>();
    }

    public class OfficeByCPP
    {
        /// <summary>
        /// For a string return value the marshaller copies the native text and frees the pointer
        /// with CoTaskMemFree. This import and _getExcelCachePath therefore expect the library to
        /// allocate that memory with CoTaskMemAlloc.
        /// </summary>
        [DllImport(@"excelTools.dll", EntryPoint = "preInit", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern string _preInit();
        //初始化
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public delegate void getImageCallback(int res, [MarshalAs(UnmanagedType.LPWStr)] string jsonStr);
        /// <summary>
        /// cb may be called after this returns, so the delegate instance must outlive the call.
        /// </summary>
        [DllImport(@"excelTools.dll", EntryPoint = "excelToolsInit", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void _excelToolsInit(string htmlPath, getImageCallback cb);
        /// <summary>
        /// The guid string given here is the one passed to the later per-workbook calls such as
        /// _setExcelSize, _getAllImage and _closeExcelTools.
        /// </summary>
        [DllImport(@"excelTools.dll", EntryPoint = "loadExcel", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void _loadExcel(string excelName, string guid, string imageCachePath, getImageCallback cb);
        /// <summary>
        /// Width and height cross as 32-bit signed integers, and the outcome arrives through cb.
        /// </summary>
        [DllImport(@"excelTools.dll", EntryPoint = "setExcelSize", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void _setExcelSize(string guid, Int32 width, Int32 height, getImageCallback cb);
        //设置缓存目录
        [DllImport(@"excelTools.dll", EntryPoint = "setExcelCachePath", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void _setExcelCachePath(string imageDic);
        //获取缓存目录
        [DllImport(@"excelTools.dll", EntryPoint = "getExcelCachePath", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern string _getExcelCachePath();

        // 载入excel
        // 载入excel之后获取图片，获取图片jsoninfo
        [DllImport(@"excelTools.dll", EntryPoint = "getExcelImageWithIndex", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void _getExcelImageWithIndex(string guid, Int32 index, getImageCallback cb);
        /// <summary>
        /// Results for all images come back through cb as the int code and JSON text.
        /// </summary>
        [DllImport(@"excelTools.dll", EntryPoint = "getAllImage", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void _getAllImage(string guid, getImageCallback cb);

        // 载入excel之后设置字体
        [DllImport(@"excelTools.dll", EntryPoint = "addFontSize", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void _addFontSize(string guid, getImageCallback cb);
        /// <summary>
        /// Counterpart of _addFontSize for the same guid, reporting through cb.
        /// </summary>
        [DllImport(@"excelTools.dll", EntryPoint = "reduceFontSize", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void _reduceFontSize(string guid, getImageCallback cb);


        /// <summary>
        /// Callback for the count queries. It receives a 64-bit number.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public delegate void getImageCountCallback(UInt64 count);
        /// <summary>
        /// The count arrives as UInt64, so narrowing it to int on the managed side needs a range
        /// check.
        /// </summary>
        [DllImport(@"excelTools.dll", EntryPoint = "getImageCount", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void _getImageCount(string guid, getImageCountCallback cb);

        /// <summary>
        /// rows crosses as a 32-bit signed integer, and the outcome comes back through cb.
        /// </summary>
        [DllImport(@"excelTools.dll", EntryPoint = "setFixedRows", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void _setFixedRows(string guid, Int32 rows, getImageCallback cb);


        // 关闭表格，释放内存
        [DllImport(@"excelTools.dll", EntryPoint = "closeExcelTools", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void _closeExcelTools(string guid);
        // 释放表格缓存
        [DllImport(@"excelTools.dll", EntryPoint = "closeExcelAllCache", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void _closeExcelAllCache(getImageCallback cb);

        // 载入excel之后获取表格量
        [DllImport(@"excelTools.dll", EntryPoint = "getTotolRows", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void _getTotolRows(string guid, getImageCountCallback cb);
        // 获取页属性
        [DllImport(@"excelTools.dll", EntryPoint = "getPageAttribute", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void _getPageAttribute(string guid, getImageCallback cb);
    }
}
