/*
 * Wraps one widget of a native real-time preview engine, reached through functions of
 * apppreviewcore.dll, for a single widget's data. The constructor builds a JSON default-content
 * payload from the widget data and passes it to the native createWidget call. It stores the
 * returned handle both here and on the data object, then finishes setup (z-order, duration) on a
 * worker thread. Later calls either address the widget inside its container or, when ContainerId
 * is IntPtr.Zero, address the widget itself as a top-level item. Subclasses supply the native
 * widget type and can reshape the payload through the virtual hooks.
 */
using Newtonsoft.Json;
using Evtavo.Platform.Model.JsonModel;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.JsonModel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using Brush = System.Windows.Media.Brush;
using Color = System.Drawing.Color;
using ColorConverter = System.Windows.Media.ColorConverter;

namespace Evtavo.ViPlex.Express.PlayList.RealTimePreview
{
    public abstract class WidgetPreviewBase : MediaWidgetBase
    {
        /// <summary>
        /// Handle of the parent container; IntPtr.Zero marks a top-level widget, and most methods
        /// below branch on that.
        /// </summary>
        protected readonly IntPtr ContainerId;
        /// <summary>
        /// Handle returned by the native createWidget; fixed for the object's lifetime.
        /// </summary>
        protected readonly IntPtr WidgetId;
        /// <summary>
        /// Assigned inside CreateWidget, so it is null until that call has run.
        /// </summary>
        protected WidgetData WidgetData;

        #region 实时预览外部程序公共方法
        /// <summary>
        /// The native entry points share one calling convention; createWidget returns a handle and
        /// the others return an int status that callers pass on or ignore.
        /// </summary>
        [DllImport("apppreviewcore.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "createWidget")]
        private static extern IntPtr createWidget(int type, IntPtr containerId, IntPtr defaultContent);


        [DllImport("apppreviewcore.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "addWidget")]
        private static extern int addWidget(IntPtr containerId, IntPtr widgetId);


        [DllImport("apppreviewcore.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "deleteWidget")]
        private static extern int deleteWidget(IntPtr widgetId);


        [DllImport("apppreviewcore.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "deleteWidgetFromContainer")]
        private static extern int deleteWidgetFromContainer(IntPtr containerId, IntPtr widgetId);


        [DllImport("apppreviewcore.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "switchContainerIndex")]
        private static extern int switchContainerIndex(IntPtr containerId, IntPtr widgetId);

        [DllImport("apppreviewcore.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "widgetUpFromContainer")]
        private static extern int widgetUpFromContainer(IntPtr containerId, IntPtr widgetId);

        [DllImport("apppreviewcore.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "widgetDownFromContainer")]
        private static extern int widgetDownFromContainer(IntPtr containerId, IntPtr widgetId);

        [DllImport("apppreviewcore.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "widgetInsertFromContainer")]
        private static extern int widgetInsertFromContainer(IntPtr containerId, IntPtr widgetId, int index);

        #endregion


        /// <summary>
        /// Integer handed as the first argument of the native createWidget, selecting which kind of
        /// widget the engine builds.
        /// </summary>
        protected abstract int GetWidgetType();

        protected WidgetPreviewBase(IntPtr containerId, WidgetData widgetData)
        {
            // ContainerId must be set before CreateWidget, because the create call and every later
            // container/top-level branch read it.
            ContainerId = containerId;            
            //创建Widget

            WidgetId = CreateWidget(containerId, widgetData);
            // Disabled widgets are still created and then hidden, not skipped. The hide waits for
            // WidgetId, which is set only once CreateWidget returns.
            if (!WidgetData.enable)
            {
                SetWidgetVisible(false);
            }

            // InitWidget runs on a thread-pool thread, so the constructor returns before z-order
            // and duration are applied and callers cannot assume they are in effect yet.
            Task.Run(new Action(InitWidget));
        }

        public layout ContainerLayout => WidgetData.layout;

        #region override 方法

        public override IntPtr GetId() => WidgetId;

        #endregion

        #region virtual 方法
        /// <summary>
        /// 创建Widget后，创建者要调用此方法
        /// </summary>
        protected virtual void AfterCreateWidget()
        {
            // zOrder and duration were already placed in the creation payload; here they are
            // applied again through the setters once the widget exists. A duration of 0 or less is
            // not sent.
            if (WidgetData.zOrder is double)
            {
                SetWidgetZ((double)WidgetData.zOrder);
            }
            if (WidgetData.duration > 0)
            {
                SetWidgetDuration(WidgetData.duration);
            }
        }

        /// <summary>
        /// 创建Widget
        /// </summary>
        /// <param name="containerId">容器的ID,如果为IntPtr.Zero，则不传给js的Widget，表示这个Widget是顶级的</param>
        /// <param name="widgetData">widget数据</param>
        /// <returns></returns>
        private IntPtr OnCreateWidget(IntPtr containerId, WidgetData widgetData)
        {
            // The payload string is marshalled into an unmanaged buffer that is freed only after
            // createWidget returns.
            string defaultContentJsonStr = GetDefaultContent(widgetData);
            IntPtr ptrPic = StringToIntPtr(defaultContentJsonStr);
            // For a top-level widget an empty-string pointer is passed in place of a container
            // handle.
            var id = createWidget(GetWidgetType(), containerId == IntPtr.Zero ? StringToIntPtr("") : containerId, ptrPic);
            Marshal.FreeHGlobal(ptrPic);
            return id;

        }

        protected virtual Dictionary<string, object> GetDefaultContentDic(WidgetData widgetData)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("type", GetWidgetPreviewType(widgetData));
            // A null background colour falls back to the fixed colour string shown here.
            dic.Add("backgroundColor", widgetData.backgroundColor ?? "#00000000");

            // Layout is all-or-nothing: if any of x, y, width or height is NaN, for example
            // heightNum = NaN, the whole "layout" key is omitted rather than sent with partial
            // values.
            if (widgetData.layout != null && !double.IsNaN(widgetData.layout.xNum) && !double.IsNaN(widgetData.layout.yNum) && !double.IsNaN(widgetData.layout.widthNum) && !double.IsNaN(widgetData.layout.heightNum))
            {
                var layoutDic = new Dictionary<string, object>();
                layoutDic.Add("x", ToInt32(widgetData.layout?.xNum));
                layoutDic.Add("y", ToInt32(widgetData.layout?.yNum));
                layoutDic.Add("width", ToInt32(widgetData.layout?.widthNum));
                layoutDic.Add("height", ToInt32(widgetData.layout?.heightNum));
                dic.Add("layout", layoutDic);
            }
            // Duration is always written, including 0, unlike AfterCreateWidget, which skips
            // values of 0 or less.
            dic.Add("duration", widgetData.duration);
            // Only a zOrder that holds a double value is written; a null zOrder leaves the key
            // out.
            if (widgetData.zOrder is double)
            {
                dic.Add("zOrder", widgetData.zOrder);
            }

            if (!string.IsNullOrWhiteSpace(widgetData.displayRatio))
            {
                dic.Add("displayRatio", widgetData.displayRatio);
            }

            if (!string.IsNullOrWhiteSpace(widgetData.originalDataSource))
            {
                dic.Add("dataSource", widgetData.originalDataSource);
            }

            // The base HasInAnimation returns false, so "inAnimation" appears only for subclasses
            // that override it to return true and have a non-null animation.
            if (HasInAnimation(widgetData.inAnimation) && widgetData.inAnimation != null)
            {
                dic.Add("inAnimation", widgetData.inAnimation);
            }

            // Metadata passes through the hook first; a null result leaves the key out.
            var metadata = ProcessWidgetDataMetadata(widgetData.metadata);
            if (metadata != null)
            {
                dic.Add("metadata", metadata);
            }

            return dic;
        }

        /// <summary>
        /// 获取Widget默认的内容
        /// </summary>
        /// <returns></returns>
        protected virtual string GetDefaultContent(WidgetData widgetData)
        {
            // Subclasses usually extend the dictionary via GetDefaultContentDic and leave this
            // serialization step as is.
            var dic = GetDefaultContentDic(widgetData);
            return ModelToJson(dic);
        }

        protected virtual string GetWidgetPreviewType(WidgetData widgetData)
        {
            // The base value is the data's own type string, sent as the payload's "type" key.
            return widgetData.type;
        }

        protected virtual bool HasInAnimation(InAnimation widgetDataInAnimation)
        {
            return false;
        }

        protected virtual object ProcessWidgetDataMetadata(object metadata)
        {
            return metadata;
        }

        #endregion

        #region 方法

        /// <summary>
        /// 创建widget
        /// </summary>
        /// <param name="containerId">容器ID，如果为IntPtr.Zero，则不传给js的Widget</param>
        /// <param name="widgetData"></param>
        /// <returns></returns>
        private IntPtr CreateWidget(IntPtr containerId, WidgetData widgetData)
        {
            // The field is set here, before the native call, so the constructor can read
            // WidgetData.enable right after this method returns.
            WidgetData = widgetData;
            IntPtr id = OnCreateWidget(containerId, widgetData);
            //回存
            widgetData.widgetId = id;
            return id;
        }

        /// <summary>
        /// 获取属性，设置Widget的属性
        /// 另一个线程调用
        /// </summary>
        public void InitWidget()
        {
            // Called from the worker thread started by the constructor.
            AfterCreateWidget();
        }

        /// <summary>
        /// Empty hook; subclasses override it when they have content to push to the preview.
        /// </summary>
        public virtual void FlushWidget()
        {
        }

        /// <summary>
        /// 删除该窗口(附加了选中框的)和移除容器(其实没有真正删除容器，只是将容器离开js渲染)
        /// </summary>
        /// <returns></returns>
        public int DeleteWidget()
        {
            // A top-level widget is deleted outright; a contained one is removed through its
            // container's handle.
            int result = ContainerId == IntPtr.Zero ? deleteWidget(WidgetId) : deleteWidgetFromContainer(ContainerId, WidgetId);
            return result;
        }

        public override void SetWidgetSelect(bool select)
        {
            // For a contained widget, selection borders the parent container and switches the
            // container to show this widget; a top-level widget uses the base selection.
            if (ContainerId != IntPtr.Zero)
            {
                selectWidgetBorder(ContainerId, select); //选中widget父容器
                switchContainerIndex(ContainerId, WidgetId);//选中容器关联的widget
            }
            else
            {
                base.SetWidgetSelect(select);
            }
        }



        public void SetWidgetDownFromContainer()
        {
            // The three reorder calls pass ContainerId as is, so they act on the widget's position
            // within its parent container.
            widgetDownFromContainer(ContainerId, WidgetId);
        }

        public void SetWidgetUpFromContainer()
        {
            widgetUpFromContainer(ContainerId, WidgetId);
        }

        public void SetWidgetInsertFromContainer(int index)
        {
            widgetInsertFromContainer(ContainerId, WidgetId, index);
        }



        public override int SetWidgetBorderType(int type, string path)
        {
            // Border, colour, scroll-speed and background-music settings target the container when
            // there is one, and the widget itself otherwise.
            return SetWidgetBorderTypeImpl(ContainerId == IntPtr.Zero ? WidgetId : ContainerId, type, path);
        }

        public override int SetWidgetBorderWidth(int width)
        {
            return setWidgetBorderWidth(ContainerId == IntPtr.Zero ? WidgetId : ContainerId, width);
        }

        public override int SetWidgetBorderBackColor(string color)
        {
            return this.ConvertStringAndExecute<int>(ContainerId == IntPtr.Zero ? WidgetId : ContainerId, color, setWidgetBorderBackColor);
        }

        public override int SetWidgetBorderGraColor(string color)
        {
            return this.ConvertStringAndExecute<int>(ContainerId == IntPtr.Zero ? WidgetId : ContainerId, color, setWidgetBorderGraColor);
        }

        public override int SetWidgetBorderScrollSpeed(int speed)
        {
            return SetWidgetBorderScrollSpeedImpl(ContainerId == IntPtr.Zero ? WidgetId : ContainerId, speed);
        }

        public override int SetWidgetBackMusic(AudioListData audioListData)
        {
            IntPtr id = (ContainerId == IntPtr.Zero) ? WidgetId : ContainerId;
            return SetWidgetBackMusicImpl(id, audioListData);
        }

        public override int SetWidgetBackMusicDuration(long duration)
        {
            // The long duration is narrowed to int for the native call, so values beyond the int
            // range do not fit.
            return SetWidgetBackMusicDurationImpl(ContainerId == IntPtr.Zero ? WidgetId : ContainerId, (int)duration);
        }

        #endregion
    }
}
