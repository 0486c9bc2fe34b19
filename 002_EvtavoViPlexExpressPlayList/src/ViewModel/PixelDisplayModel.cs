/*
 * Holds a width, a height and a display-format string as bindable view-model properties. Each
 * setter passes its backing field and its own property name to the base SetProperty, and nothing
 * here validates or derives the values.
 */
using Evtavo.Platform.ViewModel;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    public class PixelDisplayModel:ViewModelBase
    {
        private double _width;
        /// <summary>
        /// 宽度
        /// </summary>
        public double Width
        {
            get { return _width; }
            set { SetProperty(ref _width, value, nameof(Width)); }
        }
        private double _height;
        /// <summary>
        /// 高度
        /// </summary>
        public double Height
        {
            get { return _height; }
            set { SetProperty(ref _height, value, nameof(Height)); }
        }
        private string _display;
        /// <summary>
        /// 显示格式
        /// </summary>
        public string Display
        {
            get { return _display; }
            set { SetProperty(ref _display, value, nameof(Display)); }
        }


    }
}
