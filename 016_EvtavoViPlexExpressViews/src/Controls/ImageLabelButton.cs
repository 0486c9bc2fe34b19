/*
 * Adds a main text, a tip text and a tip visibility value as dependency properties to ImageButton,
 * inheriting everything that base class defines. ShowTips is typed as Visibility rather than bool,
 * so it can be bound straight to an element's Visibility without a converter.
 */
using System.Windows;
using System.Windows.Controls;
namespace Evtavo.ViPlex.Express.Views.Controls
{
    public class ImageLabelButton : ImageButton
    {
        #region Dependency Property

        /// <summary>
        /// 内容文本
        /// </summary>
        public static readonly DependencyProperty txtContent = DependencyProperty.Register("TxtContent", typeof(string), typeof(ImageLabelButton), new PropertyMetadata(null)); 
        /// <summary>
        /// XAML binds by the registered name "TxtContent", not by the field name txtContent.
        /// </summary>
        public string TxtContent
        {
            get { return (string)GetValue(txtContent); }
            set { SetValue(txtContent, value); }
        }

        /// <summary>
        /// 提示文本
        /// </summary>
        public static readonly DependencyProperty TipsContentProperty = DependencyProperty.Register("TipsContent", typeof(string), typeof(ImageLabelButton), new PropertyMetadata(null));
        /// <summary>
        /// Defaults to null, so a bound tip shows no text until it is set.
        /// </summary>
        public string TipsContent
        {
            get { return (string)GetValue(TipsContentProperty); }
            set { SetValue(TipsContentProperty, value); }
        }

        /// <summary>
        /// 是否显示提示
        /// </summary>
        public static readonly DependencyProperty ShowTipsProperty = DependencyProperty.Register("ShowTips", typeof(Visibility), typeof(ImageLabelButton), new PropertyMetadata(Visibility.Collapsed));
        /// <summary>
        /// It starts as Collapsed, which, unlike Hidden, reserves no layout space for an element
        /// bound to it.
        /// </summary>
        public Visibility ShowTips
        {
            get { return (Visibility)GetValue(ShowTipsProperty); }
            set { SetValue(ShowTipsProperty, value); }
        }

        #endregion Dependency Property
    }
}
