/*
 * Builds a sorted, duplicate-free list of installed font family names for binding in the UI. The
 * constructor reads font file entries from the machine-wide Fonts registry key and then the
 * per-user one. It keeps only .ttf and .ttc files and resolves each one to a full path. Each file
 * is then loaded into a PrivateFontCollection to read the family names it holds. New names are
 * gathered in tList, which is added to the collection in sorted order on the WPF dispatcher
 * thread. SystemFontInfo and FontInfo are nested holders for per-font details.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Text;
using Microsoft.Win32;
using System.Runtime.Serialization;
using Evtavo.Platform.ViewModel;
using System.Runtime.Serialization.Json;
using System.Windows;
using System.Drawing;
using Evtavo.Platform.Global;
using System.Linq;
namespace Evtavo.Platform.Models
{
    /// <summary>
    /// 字体显示列表
    /// </summary>
    public class FontFamilyList : ObservableCollection<string>
    {
        /// <summary>
        /// 系统字体文件路径
        /// </summary>
        private string _systemFontpath = Environment.GetEnvironmentVariable("windir") + "\\Fonts";

        /// <summary>
        /// 系统实际安装字体存储
        /// </summary>
        private List<string> tList = new List<string>();


        /// <summary>
        /// All work runs synchronously here, so creating an instance reads the registry and loads
        /// every listed font file before the constructor returns.
        /// </summary>
        public FontFamilyList()
        {
            if (this.Count == 0)
            {
                List<string> fontFileNames = new List<string>(); //存储字体文件名的集合
                tList.Clear();
                ObservableCollection<SystemFontInfo> FontInfoList = new ObservableCollection<SystemFontInfo>(); //存储字体信息的集合

                // Machine-wide entries are read first and user entries are appended after them, so
                // both lists grow in step and index i refers to the same entry in each.
                ReadFontInformation(ref fontFileNames, FontInfoList);

                GetUserFontFileList(ref fontFileNames, FontInfoList);

                //按字体文件名排序
                fontFileNames = fontFileNames.OrderBy(x => x).ToList();

                AddSystemFont(fontFileNames, FontInfoList);

                // Names are published in default string order, so the UI gets an alphabetical list
                // no matter which file each name came from.
                foreach (string item in tList.OrderBy(x => x.ToString()))
                {
                    // Dispatcher.Invoke runs each Add synchronously on the UI thread, so
                    // collection change events reach bound WPF controls from that thread;
                    // Application.Current must exist when the list is constructed.
                    Application.Current.Dispatcher.Invoke(() => { this.Add(item); });
                }
            }
        }

        /// <summary>
        /// 文件名信息转换
        /// </summary>
        /// <param name="fileName"></param>
        private SystemFontInfo fontFileNameConvert(string fileName)
        {
            // Returns null for any entry not ending in .ttf or .ttc (case-insensitive), so other
            // font types never reach the list. Callers pass only strings longer than four
            // characters, which keeps both Substring calls in range.
            SystemFontInfo result = new SystemFontInfo();

            if ((fileName.Substring(fileName.Length - 4)).ToUpper() == ".TTF" || (fileName.Substring(fileName.Length - 4)).ToUpper() == ".TTC")
            {
                // A drive-qualified path has ':\' as its second and third characters; anything
                // else is treated as a bare file name in the system Fonts folder.
                if (fileName.Substring(1, 2).ToUpper() != @":\")//文件名中不包含完整路径的情况
                {
                    result.FontName = fileName;
                    result.FontPath = _systemFontpath + @"\" + fileName;
                    return result;
                }
                else//文件名中包含完整路径的情况
                {
                    int nSplit = fileName.Split(@"\".ToCharArray()).Count();
                    // The last backslash-separated segment becomes the name, e.g.
                    // 'D:\MyFonts\demo.ttf' gives FontName 'demo.ttf', and the full string is kept
                    // as FontPath.
                    result.FontName = fileName.Split('\\')[nSplit - 1];
                    result.FontPath = fileName;
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// 取得字体的拼音码
        /// </summary>
        /// <param name="inStr"></param>
        /// <returns></returns>
        private static string GetPYChar(string inStr)
        {
            // Returns null for null, empty or whitespace input; only the first character is ever
            // examined.
            if (string.IsNullOrWhiteSpace(inStr) || inStr.Length == 0) return null;

            string tempStr = inStr.Substring(0, 1);
            char[] cArray = tempStr.ToCharArray();
            char tempC = cArray[0];

            // Printable ASCII, space through tilde, is returned unchanged as a one-character
            // string.
            if (tempC >= 32 && tempC <= 126)//如果是字符，直接返回字符
                return tempStr;

            byte[] fontbyte = new byte[2];
            // Other characters are encoded with the process default code page, and the first two
            // bytes are read as a big-endian value.
            fontbyte = System.Text.Encoding.Default.GetBytes(tempStr);

            // Example: bytes 0xB0 0xC5 give 176*256+197 = 45253.
            int Word = fontbyte[0] * 256 + fontbyte[1];

            // The thresholds ascend, so the first test the value falls below picks the letter.
            // With 45253 the 'A' test fails and the 'B' test (below 45761) returns 'B'. Values
            // below the first threshold, or at or above the last, give '*'.
            if (Word < 45217)
            {
                return "*";
            }
            if (Word < 45253)
            {
                return "A";
            }
            if (Word < 45761)
            {
                return "B";
            }
            if (Word < 46318)
            {
                return "C";
            }
            if (Word < 46826)
            {
                return "D";
            }
            if (Word < 47010)
            {
                return "E";
            }
            if (Word < 47297)
            {
                return "F";
            }
            if (Word < 47614)
            {
                return "G";
            }
            if (Word < 48119)
            {
                return "H";
            }
            if (Word < 49062)
            {
                return "J";
            }
            if (Word < 49324)
            {
                return "K";
            }
            if (Word < 49896)
            {
                return "L";
            }
            if (Word < 50371)
            {
                return "M";
            }
            if (Word < 50614)
            {
                return "N";
            }
            if (Word < 50622)
            {
                return "O";
            }
            if (Word < 50906)
            {
                return "P";
            }
            if (Word < 51387)
            {
                return "Q";
            }
            if (Word < 51446)
            {
                return "R";
            }
            if (Word < 52218)
            {
                return "S";
            }
            if (Word < 52698)
            {
                return "T";
            }
            if (Word < 52980)
            {
                return "W";
            }
            if (Word < 53689)
            {
                return "X";
            }
            if (Word < 54481)
            {
                return "Y";
            }
            if (Word < 55290)
            {
                return "Z";
            }
            return "*";
        }

        /// <summary>
        /// 获取系统字体
        /// </summary>
        /// <param name="fontFileNames"></param>
        /// <param name="FontInfoList"></param>
        private void ReadFontInformation(ref List<string> fontFileNames, ObservableCollection<SystemFontInfo> FontInfoList)
        {
            // Opened read-only; each value under this key maps a display name to a font file name
            // or full path, and only the value data is used.
            RegistryKey regKey32 = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Fonts", false);

            foreach (string valueName in regKey32.GetValueNames())
            {
                string fontFileName = regKey32.GetValue(valueName).ToString();
                // The length check guarantees fontFileNameConvert can safely read a four-character
                // extension and run the ':\' test.
                if (fontFileName != null && fontFileName.Length > 4)
                {
                    SystemFontInfo systemFontInfo = this.fontFileNameConvert(fontFileName);
                    if (systemFontInfo != null)
                    {
                        // Name and info are added together, keeping the two lists the same length.
                        fontFileNames.Add(systemFontInfo.FontName);
                        FontInfoList.Add(systemFontInfo);
                    }
                }
            }
            regKey32.Close();
        }

        /// <summary>
        /// 取得用户字体
        /// </summary>
        /// <param name="fontFileNames"></param>
        /// <param name="FontInfoList"></param>
        private void GetUserFontFileList(ref List<string> fontFileNames, ObservableCollection<SystemFontInfo> FontInfoList)
        {
            // The per-user Fonts key may be absent, so a null key simply adds nothing.
            RegistryKey regKey32 = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Fonts", false);
            if (regKey32 != null)
            {
                foreach (string valueName in regKey32.GetValueNames())
                {
                    string fontFileName = regKey32.GetValue(valueName).ToString();
                    if (fontFileName != null && fontFileName.Length > 4)
                    {
                        SystemFontInfo systemFontInfo = this.fontFileNameConvert(fontFileName);
                        if (systemFontInfo != null)
                        {
                            fontFileNames.Add(systemFontInfo.FontName);
                            FontInfoList.Add(systemFontInfo);
                        }
                    }
                }
                regKey32.Close();
            }
        }

        /// <summary>
        /// 过滤重复字体
        /// </summary>
        /// <param name="fontFileNames"></param>
        /// <param name="FontInfoList"></param>
        private void AddSystemFont(List<string> fontFileNames, ObservableCollection<SystemFontInfo> FontInfoList)
        {
            List<string> fontNames;

            // Walks FontInfoList by index; fontFileNames supplies only the count, which equals
            // FontInfoList's because both were filled together.
            for (int i = 0; i < fontFileNames.Count; i++)
            {
                // Files that fail to load are skipped; one .ttc file can yield several family
                // names.
                if (GetFontNameFromFile(FontInfoList[i].FontPath, out fontNames))  //加载字体文件，拿到字体名称，处理tlist（去重）
                {
                    foreach (var tempName in fontNames)
                    {
                        // A name is added only if it is non-empty and not already in tList, so a
                        // family installed from several files appears once.
                        if (tList.FirstOrDefault(x => x == tempName) == null && "" != tempName && tempName != null)
                        {
                            int lastindex = Count;
                            if (lastindex > 0)
                            {
                                if (tList[lastindex - 1] != tempName)
                                {
                                    tList.Add(tempName);
                                }
                            }
                            else
                            {
                                tList.Add(tempName);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 获取字体名
        /// </summary>
        /// <param name="fontfileName"></param>
        /// <param name="fontName"></param>
        /// <returns></returns>
        private static bool GetFontNameFromFile(string fontfileName, out List<string> fontName)
        {
            // The out list is always assigned, so callers get an empty list on failure.
            fontName = new List<string>();
            PrivateFontCollection fonts = new PrivateFontCollection();

            try
            {
                // Any exception while loading or enumerating, such as a missing or unreadable
                // file, becomes a false result.
                fonts.AddFontFile(fontfileName);
                if (fonts.Families?.Count() > 0)
                {
                    foreach (var name in fonts.Families)
                    {
                        fontName.Add(name.Name);
                    }
                }
                // True is returned even when the file yields no families, and the list is then
                // empty.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        #region Nested type: SystemFontInfo
        /// <summary>
        /// 字体信息
        /// </summary>
        public class SystemFontInfo : ViewModelBase
        {
            /// <summary>
            /// Each property setter stores its value through ViewModelBase.SetProperty rather than
            /// assigning the field directly.
            /// </summary>
            private bool _isChecked;
            /// <summary>
            /// 选中字体
            /// </summary>
            public bool IsChecked
            {
                get { return _isChecked; }
                set { SetProperty(ref _isChecked, value); }
            }

            private int _serialNum;
            /// <summary>
            /// 序列号
            /// </summary>
            public int SerialNum
            {
                get { return _serialNum; }
                set { SetProperty(ref _serialNum, value); }
            }

            private string _fontName;
            /// <summary>
            /// 字体名称
            /// </summary>
            public string FontName
            {
                get { return _fontName; }
                set { SetProperty(ref _fontName, value); }
            }

            private string _fontPath;
            /// <summary>
            /// 字体路径
            /// </summary>
            public string FontPath
            {
                get { return _fontPath; }
                set { SetProperty(ref _fontPath, value); }
            }

            private string _fontSize;
            /// <summary>
            /// 字体大小
            /// </summary>
            public string FontSize
            {
                get { return _fontSize; }
                set { SetProperty(ref _fontSize, value); }
            }

            private FontInfo _fontInfo;
            /// <summary>
            /// 字体信息类
            /// </summary>
            public FontInfo FontInfo
            {
                get { return _fontInfo; }
                set { SetProperty(ref _fontInfo, value); }
            }

            /// <summary>
            /// Every constructor gives FontInfo a non-null instance.
            /// </summary>
            public SystemFontInfo()
            {
                FontInfo = new FontInfo();
            }

            public SystemFontInfo(int num, string name, string size)
            {
                SerialNum = num;
                FontName = name;
                FontSize = size;
                FontInfo = new FontInfo();
            }

            /// <summary>
            /// Copies IsChecked, SerialNum, FontName and FontSize, and builds a separate FontInfo
            /// with its copy constructor.
            /// </summary>
            public SystemFontInfo(SystemFontInfo systemFontInfo)
            {
                IsChecked = systemFontInfo.IsChecked;
                SerialNum = systemFontInfo.SerialNum;
                FontName = systemFontInfo.FontName;
                FontSize = systemFontInfo.FontSize;
                FontInfo = new FontInfo(systemFontInfo.FontInfo);
            }
        }
        #endregion

        #region Nested type: FontInfo
        /// <summary>
        /// 字体文件信息
        /// </summary>
        public class FontInfo
        {
            /// <summary>
            /// 字体名称
            /// </summary>
            [DataMember(Name = "name")]
            public string FontName { get; set; }

            /// <summary>
            /// 字体文件具体路径
            /// </summary>
            public string FontPath { get; set; }

            /// <summary>
            /// 字体样式
            /// </summary>
            [DataMember(Name = "style")]
            public List<string> FontStyle { get; set; }

            /// <summary>
            /// 字体文件名称（嵌套内部文件名称）
            /// </summary>
            [DataMember(Name = "file")]
            public List<string> FontFileName { get; set; }

            /// <summary>
            /// Starts both lists empty rather than null, so callers can add to them straight away.
            /// </summary>
            public FontInfo()
            {
                FontStyle = new List<string>();
                FontFileName = new List<string>();
            }

            /// <summary>
            /// Copies references: FontStyle and FontFileName end up as the same List objects as in
            /// item, so adding to one instance's lists changes the other's.
            /// </summary>
            public FontInfo(FontInfo item)
            {
                FontName = item.FontName;
                FontPath = item.FontPath;
                FontStyle = item.FontStyle;
                FontFileName = item.FontFileName;
            }
        }
        #endregion
    }
}
