/*
 * Toggle button carrying two image sources and a label text as dependency properties, each
 * registered with a null default and no callbacks. It also declares a direct routed event,
 * ValueChanged1, whose arguments hold an old and a new value as strings. valueChangedCallback1
 * builds those arguments from a property change and raises the event on the button.
 * coerceValueCallback1 passes a string value through unchanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    public class TextAndImageButton : ToggleButton
    {
        #region 图片属性定义

        /// <summary>
        /// ImageSource slot with a null default. What displays it is left to the control's
        /// template.
        /// </summary>
        public ImageSource ImagePath
        {
            get { return (ImageSource)GetValue(ImagePathProperty); }
            set { SetValue(ImagePathProperty, value); }
        }

        public static readonly DependencyProperty ImagePathProperty =
            DependencyProperty.Register("ImagePath", typeof(ImageSource), typeof(TextAndImageButton),
            new PropertyMetadata(null));

        #endregion

        #region 选中图片属性定义

        /// <summary>
        /// Second ImageSource slot, also null by default and without callbacks.
        /// </summary>
        public ImageSource IsCheckedImagePath
        {
            get { return (ImageSource)GetValue(IsCheckedImagePathProperty); }
            set { SetValue(IsCheckedImagePathProperty, value); }
        }


        public static readonly DependencyProperty IsCheckedImagePathProperty =
            DependencyProperty.Register("IsCheckedImagePath", typeof(ImageSource), typeof(TextAndImageButton),
            new PropertyMetadata(null));

        #endregion

        #region 路由事件ValueChanged定义

        #region 事件处理委托
        /// <summary>
        /// 定义事件处理委托
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件内容</param>
        public delegate void ValueChangedEventHandler(object sender, ValueChanged1EventArgs e);

        #endregion

        #region 路由事件定义
        /// <summary>
        /// 值改变事件
        /// </summary>
        public static readonly RoutedEvent ValueChanged1Event = EventManager.RegisterRoutedEvent(
          "ValueChanged1", RoutingStrategy.Direct, typeof(ValueChangedEventHandler), typeof(TextAndImageButton));

        /// <summary>
        /// 值改变事件
        /// </summary>
        public event ValueChangedEventHandler ValueChanged1
        {
            // Subscribing with += goes through AddHandler, so it is equivalent to calling
            // AddHandler(ValueChanged1Event, ...). With Direct routing, only handlers on this
            // button are invoked, and the event does not travel to parent elements.
            add { this.AddHandler(ValueChanged1Event, value); }
            remove { this.RemoveHandler(ValueChanged1Event, value); }
        }

        #endregion 路由事件ValueChanged处理代码

        #region 路由事件ValueChanged参数
        /// <summary>
        /// 路由事件ValueChanged参数
        /// </summary>
        public class ValueChanged1EventArgs : RoutedEventArgs
        {
            #region 构造函数
            /// <summary>
            /// 构造函数
            /// </summary>
            /// <param name="routedEvent">路由事件</param>
            /// <param name="source">事件参数源</param>
            /// <param name="oldValue">旧值</param>
            /// <param name="newValue">新值</param>
            public ValueChanged1EventArgs(RoutedEvent routedEvent, object source, string oldValue, string newValue)
              : base(routedEvent, source)
            {
                // Both values are stored exactly as the strings passed in, null included. The
                // private setters keep them fixed after construction.
                this.OldValue = oldValue;
                this.NewValue = newValue;
            }

            #endregion 构造函数

            #region 属性

            public string OldValue { get; private set; }

            public string NewValue { get; private set; }

            #endregion 属性
        }

        #endregion 路由事件ValueChanged参数

        #region 回调函数

        private static void valueChangedCallback1(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Converts the old and new property values with ToString and raises ValueChanged1 on
            // this button, with d as the source. E.g. a change from 1 to 2 raises the event with
            // OldValue "1" and NewValue "2".
            TextAndImageButton tool = (TextAndImageButton)d;
            //构造新的路由参数
            ValueChanged1EventArgs args = new ValueChanged1EventArgs(ValueChanged1Event, d, e.OldValue.ToString(), e.NewValue.ToString());
            //触发事件
            tool.RaiseEvent(args);
        }

        private static Object coerceValueCallback1(DependencyObject d, Object value)
        {
            // The cast needs a string or null. The value is returned unchanged, so this coercion
            // never alters anything.
            string _value = (string)value;
            return _value;
        }
        #endregion

        #endregion 路由事件ValueChanged定义

        #region 增加LabelText属性

        public string LabelText
        {
            // Plain string slot for the template to show, null by default.
            get { return (string)GetValue(LabelTextProperty); }
            set { SetValue(LabelTextProperty, value); }
        }

        public static readonly DependencyProperty LabelTextProperty =
            DependencyProperty.Register("LabelText", typeof(string), typeof(TextAndImageButton),
            new PropertyMetadata(null));
        #endregion
    }
}
