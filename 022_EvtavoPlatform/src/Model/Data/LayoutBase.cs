/*
 * Holds a rectangle that serializes as x, y, width and height. Each setter runs SetProperty and
 * calls the PropertyChangedAction hook only when that reports a change. An owner thus hears of
 * real moves and resizes through one callback, and a set to the same value calls nothing.
 */
using Evtavo.Platform.ViewModel;
using Newtonsoft.Json;
using System;

namespace Evtavo.Platform.Model.Data
{
    /// <summary>
    /// 折叠屏的一个区域：位置和大小（像素）。A change of any of them calls PropertyChangedAction,
    /// which the owning FoldModel sets to its own callback.
    /// </summary>
    public class LayoutBase : ViewModelBase
    {
        private int _x;
        [JsonProperty("x")]
        public int X
        {
            get { return _x; }
            set { if (SetProperty(ref _x, value)) PropertyChangedAction?.Invoke(); }
        }

        private int _y;
        [JsonProperty("y")]
        public int Y
        {
            get { return _y; }
            set { if (SetProperty(ref _y, value)) PropertyChangedAction?.Invoke(); }
        }

        private int _width;
        [JsonProperty("width")]
        public int Width
        {
            get { return _width; }
            set { if (SetProperty(ref _width, value)) PropertyChangedAction?.Invoke(); }
        }

        private int _height;
        [JsonProperty("height")]
        public int Height
        {
            get { return _height; }
            set { if (SetProperty(ref _height, value)) PropertyChangedAction?.Invoke(); }
        }

        /// <summary>
        /// A public field kept out of the JSON; while it is null the setters still notify but call
        /// no hook.
        /// </summary>
        [JsonIgnore]
        public Action PropertyChangedAction;
    }
}
