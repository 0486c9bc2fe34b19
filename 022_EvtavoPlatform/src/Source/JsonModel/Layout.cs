/*
 * Holds a region's position and size as strings (x, y, width, height) and uses the screen size to
 * work out how far each value can still grow. Setting one of the four through its property turns
 * the text into a rounded-up whole number, updates the opposing limit through RaiseMax and reports
 * the new value through CallBack, plus HeightChangedCallBack for height. Setxyzwh instead writes
 * the backing fields directly and clips width and height to the screen. LayoutJSON is a plain
 * string-only shape with the same four names.
 */
using Newtonsoft.Json;
using Evtavo.Platform.ViewModel;
using Evtavo.Platform.Model;
using System;
using System.Globalization;
using Evtavo.Platform.Global;

namespace Evtavo.Platform.Source.JsonModel
{
    [Serializable]
    public class layout : ViewModelBase
    {
        #region 字段
                
        private bool _isCrossLine;
        public layout()
        {

        }
        /// <summary>
        /// Limits set by RaiseMax, each the screen size minus the partner coordinate or extent as
        /// an Int32; they are null until RaiseMax or a caller sets them.
        /// </summary>
        private Int32? xMax;
        private Int32? yMax;
        private Int32? wMax;
        private Int32? hMax;
        private String _x;
        private String _y;
        private String _width;
        private String _height;

        /// <summary>
        /// Smallest numeric width or height the setters accept; a plain number below 8 is discarded
        /// without any change.
        /// </summary>
        private double MinValue = 8;
              
        #endregion 字段
        #region 属性
        /// <summary>
        /// Receives a key ("x", "y", uppercase "W" or "H") and the new value truncated to Int32,
        /// only when SetProperty reports that the stored text changed.
        /// </summary>
        [JsonIgnore]
        public Action<String,Int32> CallBack { get; set; }
        /// <summary>
        /// Called only by the height setter, right after CallBack, with the same "H" key and value.
        /// </summary>
        [JsonIgnore]
        public Action<String, Int32> HeightChangedCallBack { get; set; }
        [JsonIgnore]
        public Boolean IsCrossLine
        {
            set
            {
                SetProperty(ref _isCrossLine , value);
            }
            get
            {
                return _isCrossLine;
            }
        }
        [JsonIgnore]
        public Int32? XMax
        {
            set
            {
                SetProperty(ref xMax, value);
            }
            get
            {
                return xMax;
            }
        }
        [JsonIgnore]
        public Int32? YMax
        {
            set
            {
                SetProperty(ref yMax, value);
            }
            get
            {
                return yMax;
            }
        }
        [JsonIgnore]
        public Int32? WMax
        {
            set
            {
                SetProperty(ref wMax, value);
            }
            get
            {
                return wMax;
            }
        }
        [JsonIgnore]
        public Int32? HMax
        {
            set
            {
                SetProperty(ref hMax, value);
            }
            get
            {
                return hMax;
            }
        }
        /// <summary>
        /// 转化为百分比
        /// </summary>
        /// <param name="percenString"></param>
        /// <returns></returns>
        private double ConverPercen(string percenString)
        {
            // Every percent sign is removed, "." becomes the current culture's decimal separator,
            // and text that still fails to parse yields 0: "37.5%" gives 37.5, while "abc" gives
            // 0.
            if (percenString.Contains("%"))
            {
                percenString = percenString.Replace("%", string.Empty);
            }
            double result;
            if (double.TryParse(
                percenString.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator), out result))
            {
                return result;
            }
            return 0;
        }

        /// <summary>
        ///x
        /// </summary>
        public String x
        {
            // Text that parses as a number goes through RaiseMax. Otherwise null or blank becomes
            // 0, and anything else (such as "25%") goes through ConverPercen and skips RaiseMax.
            // With "." as the culture's decimal separator, "12.3" is stored as "13" while CallBack
            // gets 12 from the truncating cast.
            set
            {
                double value1;
                if (double.TryParse(value, out value1))
                {
                    RaiseMax("x", ref value1);
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(value) || string.IsNullOrEmpty(value))
                    {
                        value1 = 0;
                    }
                    else
                    {
                        value1 = ConverPercen(value);
                    }
                }

                // Ceiling makes 12.1 and 12.9 both store "13", so whichever comes second leaves
                // the stored text as it was.
                if (SetProperty(ref _x, Math.Ceiling(value1).ToString()))
                {
                    CallBack?.Invoke("x",(Int32)value1);
                }
            }
            get
            {
                // Returns the stored text trimmed, and null stays null; text written by Setxyzwh
                // comes back here unrounded.
                return _x?.Trim();
            }
        }

        /// <summary>
        /// y
        /// </summary>
        public String y
        {
            set
            {
                double value1;
                if (double.TryParse(value, out value1))
                {
                    RaiseMax("y", ref value1);
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(value) || string.IsNullOrEmpty(value))
                    {
                        value1 = 0;
                    }
                    else
                    {
                        value1 = ConverPercen(value);
                    }
                }
                if (SetProperty(ref _y, Math.Ceiling(value1).ToString()))
                {
                    CallBack?.Invoke("y", (Int32)value1);
                }
            }
            get
            {
                return _y?.Trim();
            }
        }

        /// <summary>
        /// width
        /// </summary>
        public String width
        {
            // A numeric value below MinValue (for example "5") returns before anything is stored,
            // so width keeps its old value and no callback fires. Percent text such as "5%" takes
            // the non-numeric branch and is stored as "5", and blank text stores "0", both without
            // the minimum check.
            set
            {
                double value1;
                if (double.TryParse(value, out value1))
                {
                    //宽高限制
                    if (value1 < MinValue)
                    {
                        return;
                    }

                    RaiseMax("w", ref value1);
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(value) || string.IsNullOrEmpty(value))
                    {
                        value1 = 0;
                    }
                    else
                    {
                        value1 = ConverPercen(value);
                    }
                }
                if (SetProperty(ref _width, Math.Ceiling(value1).ToString()))
                {
                    CallBack?.Invoke("W", (Int32)value1);
                }
            }
            get
            {
                return _width?.Trim();
            }
        }

        /// <summary>
        /// height
        /// </summary>
        public String height
        {
            // Same rules as width, including the minimum of 8; a numeric height updates YMax.
            set
            {
                double value1;
                if (double.TryParse(value, out value1))
                {
                    //宽高限制
                    if (value1 < MinValue)
                    {                   
                        return;
                    }
                    RaiseMax("h", ref value1);
                }

                else
                {
                    if (string.IsNullOrWhiteSpace(value) || string.IsNullOrEmpty(value))
                    {
                        value1 = 0;
                    }
                    else
                    {
                        value1 = ConverPercen(value);
                    }
                }
                if (SetProperty(ref _height, Math.Ceiling(value1).ToString()))
                {
                    CallBack?.Invoke("H", (Int32)value1);                  
                    HeightChangedCallBack?.Invoke("H", (Int32)value1);                   
                }
            }
            get
            {
                return _height?.Trim();
            }

        }
        #endregion 
        /// <summary>
        /// 初始化布局
        /// 以百分比的方式
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="w"></param>
        /// <param name="h"></param>
        public void Setxyzwh(string x, string y, string w, string h) //初始化播放方案布局
        {         
            // Each string is converted to use "." as its decimal separator, then x and y are
            // stored as given. These writes go straight to the fields, bypassing the setters'
            // rounding, MinValue check, RaiseMax and both callbacks.
            x=x.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator,".");
            y=y.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator,".");
            w=w.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator,".");
            h=h.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator,".");
            if (x != null)
                SetProperty(ref _x, x);
            if (y != null)
                SetProperty(ref _y, y);
            if (w!=null)
            {
                // Percent widths are kept as text. A plain width that would pass the right screen
                // edge is cut to screenWidth minus x and written in invariant format: screenWidth
                // 1920, x "1800" and w "300" give 2100 > 1920, so width becomes "120".
                if (w.Contains("%"))
                {
                    SetProperty(ref _width, w);
                }
                else if (CustomConvert.ToDouble(w) + CustomConvert.ToDouble(x) > this.screenWidth) //x的百分比形式暂不进行验证
                {                    
                    SetProperty(ref _width, (screenWidth - CustomConvert.ToDouble(x)).ToString(NumberFormatInfo.InvariantInfo));
                    
                }
                else
                {
                    SetProperty(ref _width, w);
                }
            }
            if (h != null)
            {
                // Height follows the width rule against screenHeight and y: screenHeight 1080, y
                // "1000" and h "200" give "80".
                if (h.Contains("%"))
                {
                    SetProperty(ref _height, h);
                }

                else if (CustomConvert.ToDouble(h) + CustomConvert.ToDouble(y) > this.screenHeight)
                {

                    SetProperty(ref _height, (screenHeight - CustomConvert.ToDouble(y)).ToString(NumberFormatInfo.InvariantInfo));
                }
                else
                {
                    SetProperty(ref _height, h);
                }
            }
        }
        /// <summary>
        /// Excluded from JSON and 0 until set, so they need to be set before the coordinates: with
        /// screenWidth 0, x "100" gives WMax -100.
        /// </summary>
        [JsonIgnore]
        public Double screenWidth { set; get; }
        [JsonIgnore]
        public Double screenHeight { get; set; }

        /// <summary>
        /// Maps each value to the limit of its partner: x sets WMax and w sets XMax (screenWidth
        /// minus the value), while y sets HMax and h sets YMax (screenHeight minus the value).
        /// Convert.ToInt32 rounds halves to even, so screenWidth 1920 and x 100.5 give 1819.5,
        /// which becomes WMax 1820.
        /// </summary>
        private void RaiseMax(string type, ref double value)
        {
            int temp = 0;
            switch (type)
            {
                case "x":
                    temp = Convert.ToInt32(screenWidth - value);
                    WMax = temp;
                    break;

                case "y":
                    temp = Convert.ToInt32(screenHeight - value);
                    HMax = temp;                  
                    break;

                //判断是否为宽度和度冲突
                case "w":
                    temp = Convert.ToInt32(screenWidth - value);
                    XMax = temp;
                 
                    break;
                case "h":
                    // Only the height case skips NaN, leaving YMax unchanged.
                    if (!double.IsNaN(value))
                    {
               
                        temp = Convert.ToInt32(screenHeight - value);
                        YMax = temp;
                    }
                    break;
               
            }
        }
    }
    /// <summary>
    /// Same four names as layout, but plain strings with no parsing, rounding, limits or
    /// notification.
    /// </summary>
    public class LayoutJSON
    {

        public string x
        {
            get; set;
        }

        public string y
        {
            get; set;
        }

        public string width
        {
            get; set;
        }

        public string height
        {
            get; set;
        }
    }
}
