/*
 * Holds one terminal's monitoring readings for display: disk size, memory and CPU usage, CPU
 * temperature, ambient brightness, eight numbered U-disk sizes plus a list of further ones, a
 * screenshot image, an enable flag and a text brush. Nearly every reading is kept as a string, so
 * this class does no unit conversion or number formatting. Each property pairs a private backing
 * field with a getter that returns the field. Each setter hands the field, the new value and the
 * property's own name to the base class's SetProperty.
 */
namespace Evtavo.Platform.BLL.Screen.ScreenCtrl
{
    using System.Collections.Generic;
    using System.Windows.Media;
    using Evtavo.Platform.ViewModel;

    /// <summary>
    /// 终端监视信息
    /// </summary>
    public class TerminalMonitorInfo : ViewModelBase
    {
        /// <summary>
        /// 磁盘容量
        /// </summary>
        private string _diskSize;

        /// <summary>
        /// 内存使用
        /// </summary>
        private string _memoryHasUsed;

        /// <summary>
        /// Like the disk and memory fields above, these are display strings, not numbers. Any units
        /// or formatting they carry come from the code that assigns them.
        /// </summary>
        private string _cpuHasUsed;
        private string _cpuTemperature;
        private string _environmentBrightness;
        private ImageSource _screenShotImage;
        /// <summary>
        /// Defaults to false until a caller sets IsEnable.
        /// </summary>
        private bool _isEnable;

        /// <summary>
        /// The eight UDiskNSize properties below differ only in their index. Each name literal
        /// passed to SetProperty matches its property's name, and any new property should keep that
        /// pairing.
        /// </summary>
        private string _uDisk1Size;

        /// <summary>
        /// Gets or sets UDisk1Size
        /// </summary>
        public string UDisk1Size
        {
            get { return _uDisk1Size; }
            set { SetProperty(ref _uDisk1Size, value, "UDisk1Size"); }
        }

        private string _uDisk2Size;

        /// <summary>
        /// Gets or sets UDisk2Size
        /// </summary>
        public string UDisk2Size
        {
            get { return _uDisk2Size; }
            set { SetProperty(ref _uDisk2Size, value, "UDisk2Size"); }
        }

        private string _uDisk3Size;

        /// <summary>
        /// Gets or sets UDisk3Size
        /// </summary>
        public string UDisk3Size
        {
            get { return _uDisk3Size; }
            set { SetProperty(ref _uDisk3Size, value, "UDisk3Size"); }
        }

        private string _uDisk4Size;

        /// <summary>
        /// Gets or sets UDisk4Size
        /// </summary>
        public string UDisk4Size
        {
            get { return _uDisk4Size; }
            set { SetProperty(ref _uDisk4Size, value, "UDisk4Size"); }
        }

        private string _uDisk5Size;

        /// <summary>
        /// Gets or sets UDisk5Size
        /// </summary>
        public string UDisk5Size
        {
            get { return _uDisk5Size; }
            set { SetProperty(ref _uDisk5Size, value, "UDisk5Size"); }
        }

        private string _uDisk6Size;

        /// <summary>
        /// Gets or sets UDisk6Size
        /// </summary>
        public string UDisk6Size
        {
            get { return _uDisk6Size; }
            set { SetProperty(ref _uDisk6Size, value, "UDisk6Size"); }
        }

        private string _uDisk7Size;

        /// <summary>
        /// Gets or sets UDisk7Size
        /// </summary>
        public string UDisk7Size
        {
            get { return _uDisk7Size; }
            set { SetProperty(ref _uDisk7Size, value, "UDisk7Size"); }
        }

        private string _uDisk8Size;

        /// <summary>
        /// Gets or sets UDisk8Size
        /// </summary>
        public string UDisk8Size
        {
            get { return _uDisk8Size; }
            set { SetProperty(ref _uDisk8Size, value, "UDisk8Size"); }
        }

        private List<string> _uExtendDiskSize;

        /// <summary>
        /// Gets or sets UExtendDiskSize
        /// </summary>
        public List<string> UExtendDiskSize
        {
            get { return _uExtendDiskSize; }
            // Only assigning a different list goes through SetProperty. Adding to or removing from
            // the current list in place bypasses this setter entirely.
            set { SetProperty(ref _uExtendDiskSize, value, "UExtendDiskSize"); }
        }

        /// <summary>
        /// DiskSize Property
        /// </summary>
        public string DiskSize
        {
            // DiskSize, like the other readings, stores whatever text the caller supplies; a value
            // never assigned stays null.
            get { return _diskSize; }
            set { SetProperty(ref _diskSize, value, "DiskSize"); }
        }

        /// <summary>
        /// MemoryHasUsed Property
        /// </summary>
        public string MemoryHasUsed
        {
            get { return _memoryHasUsed; }
            set { SetProperty(ref _memoryHasUsed, value, "MemoryHasUsed"); }
        }

        /// <summary>
        /// CPUHasUsed Property
        /// </summary>
        public string CPUHasUsed
        {
            get { return _cpuHasUsed; }
            set { SetProperty(ref _cpuHasUsed, value, "CPUHasUsed"); }
        }

        /// <summary>
        /// CPU温度 Property
        /// </summary>
        public string CPUTemperature
        {
            get { return _cpuTemperature; }
            set { SetProperty(ref _cpuTemperature, value, "CPUTemperature"); }
        }

        /// <summary>
        /// 环境亮度 Property
        /// </summary>
        public string EnvironmentBrightness
        {
            get { return _environmentBrightness; }
            set { SetProperty(ref _environmentBrightness, value, "EnvironmentBrightness"); }
        }

        /// <summary>
        /// 截图图标 Property
        /// </summary>
        public ImageSource ScreenShotImage
        {
            get { return _screenShotImage; }
            set { SetProperty(ref _screenShotImage, value, "ScreenShotImage"); }
        }

        /// <summary>
        /// IsEnable Property
        /// </summary>
        public bool IsEnable
        {
            get { return _isEnable; }
            set { SetProperty(ref _isEnable, value, "IsEnable"); }
        }

        /// <summary>
        /// Starts as an opaque white SolidColorBrush with RGB 255, 255, 255, since FromRgb sets
        /// alpha to 255. Callers may replace it with any Brush through TextColors.
        /// </summary>
        private Brush _textColors = new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255));

        /// <summary>
        /// TextColors Property
        /// </summary>
        public Brush TextColors
        {
            get { return _textColors; }
            set { SetProperty(ref _textColors, value, "TextColors"); }
        }
    }
}
