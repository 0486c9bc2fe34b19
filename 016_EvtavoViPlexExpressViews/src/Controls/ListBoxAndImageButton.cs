/*
 * Extends TwoImageToggleButton with a list of strings and a visibility value for a side button,
 * and links the two through a change callback. Each time ContentList receives a new list, the
 * callback checks how many items it holds and sets the button to Hidden when there are three or
 * fewer.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    public class ListBoxAndImageButton : TwoImageToggleButton
    {
        #region Dependency Property

        /// <summary>
        /// contentlist属性变化的时候触发一下函数
        /// 当数组长度小于等于3，就隐藏imagebutton
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnContentListChannged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

            // This cast succeeds because the callback is attached only to ContentListProperty,
            // whose owner is this type.
            var elementEx =(ListBoxAndImageButton)d;
            // This runs after the new value is stored, so the count is the new list's. For
            // example, a two-item list sets Hidden, while a five-item list leaves
            // ImageButtomVisibleValue as it was.
            if(elementEx.ContentList.Count<=3)
            elementEx.ImageButtomVisibleValue = Visibility.Hidden;

        }
        /// <summary>
        /// listbox集合
        /// </summary>
        public static readonly DependencyProperty ContentListProperty = DependencyProperty.Register("ContentList", typeof(List<string>), typeof(ListBoxAndImageButton), new PropertyMetadata(null, OnContentListChannged));
        /// <summary>
        /// Adding items to the list that is already assigned does not re-run the callback. Only
        /// assigning a new list instance does.
        /// </summary>
        public List<string> ContentList
        {
            get { return (List<string>)GetValue(ContentListProperty); }
            set { SetValue(ContentListProperty, value); }
        }

        /// <summary>
        /// 右边按钮显示或隐藏是否隐藏的属性
        /// </summary>
        public static readonly DependencyProperty ImageButtomVisibleValueProperty = DependencyProperty.Register("ImageButtomVisibleValue", typeof(Visibility), typeof(ListBoxAndImageButton), new PropertyMetadata(Visibility.Visible));
        /// <summary>
        /// Starts as Visible. Hidden, unlike Collapsed, keeps the layout space of an element bound
        /// to it.
        /// </summary>
        public Visibility ImageButtomVisibleValue
        {
            get { return (Visibility)GetValue(ImageButtomVisibleValueProperty); }
            set { SetValue(ImageButtomVisibleValueProperty, value); }
        }
        

        #endregion Dependency Property
    }
}
