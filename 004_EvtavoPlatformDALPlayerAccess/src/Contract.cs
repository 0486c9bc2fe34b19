/*
 * Defines the numeric codes of the message protocol with the player. WHAT_ values pick the kind of
 * message, ACTION_ values the operation and TYPE_ values a sub-kind, while SEQUENCE_ values set
 * sequence numbers, with zero kept for heartbeats. The class holds only constants, so it needs no
 * instance and keeps no state. Many TYPE_ codes share a value such as 1, so a type byte means
 * something only together with its WHAT_ code. Because the values are const, they are fixed into
 * using code when that code is built, so a changed value reaches it only after it is rebuilt.
 */
namespace Evtavo.Platform.DAL.Player.Access
{
    /// <summary>
    /// A sealed class made only of constants. A request carries these raw numbers, so editing an
    /// existing value changes what that code means to any side still using the old number, not just
    /// its name.
    /// </summary>
    public sealed class Contract
    {
        /// <summary>
        /// 序列号固定为0表示心跳
        /// </summary>
        public const short SEQUENCE_HEART_BEAT = 0;

        #region 改WHAT类型时请同步 player contract

        #region 播放器

        /// <summary>
        /// 登陆
        /// </summary>
        public const short WHAT_LOGIN = 0;

        //设备相关
        /// <summary>
        /// 版本信息
        /// </summary>
        public const short WHAT_VERSION = 1;

        /// <summary>
        /// 文件拷贝
        /// </summary>
        public const short WHAT_FILE = 2;

        /// <summary>
        /// 心跳包
        /// </summary>
        public const short WHAT_HEART_BEAT = 3;

        /// <summary>
        /// 拉取已安装app
        /// </summary>
        public const short WHAT_PACKAGE_MANAGER = 4;

        /// <summary>
        /// 系统升级
        /// </summary>
        public const short  WHAT_UPDATE =  12;

        /// <summary>
        /// 时区
        /// </summary>
        public const short  WHAT_TIME_ZONE =  16;

        /// <summary>
        /// 获取设备wifi列表
        /// </summary>
        public const short  WHAT_WIFI_AP = 17;

        /// <summary>
        /// 账号消息
        /// </summary>
        public const short  WHAT_ACCOUNT = 18;

        /// <summary>
        /// WIFI连接
        /// </summary>
        public const short  WHAT_WIFI =  19;

        /// <summary>
        /// 视频
        /// </summary>
        public const short WHAT_DISPLAY_TEST = 20;

        /// <summary>
        /// 获取EDID，相关账号
        /// </summary>
        public const short WHAT_SCREEN_USER_INFO = 21;

        /// <summary>
        /// 系统高级设置
        /// </summary>
        public const short WHAT_SYS_ADVANCED = 22;

        /// <summary>
        /// 截图
        /// </summary>
        public const short  WHAT_SCREEN_SHOT =  23;

        /// <summary>
        /// 屏亮度
        /// </summary>
        public const short  WHAT_SCREEN_BRIGHTNESS =  24;

        /// <summary>
        /// 色温
        /// </summary>
        public const short  WHAT_COLOR_TEMPERATURE =  25;
        
        /// <summary>
        /// 智能亮度
        /// </summary>
        public const short  WHAT_ENV_BRIGHTNESS =  26;

        /// <summary>
        /// 通用设置 
        /// </summary>
        public const short WHAT_SCREEN_ATTRIBUTE = 27;

        /// <summary>
        /// 通用设置 
        /// </summary>
        public const short WHAT_SCREEN_COLOR_DIFF = 28;

        /// <summary>
        /// 单点数据
        /// </summary>
        public const short WHAT_SCREEN_UNIT_TEMP = 29;

        /// <summary>
        /// 播放方案
        /// </summary>
        public const short  WHAT_PLAYLIST =  30;

        /// <summary>
        /// 屏幕电源
        /// </summary>
        public const short WHAT_SCREEN_POWER = 31;

        /// <summary>
        /// 绑定设置。
        /// </summary>
        public const short WHAT_PLAYER_BINDING = 32;

        /// <summary>
        /// Ota升级等。
        /// </summary>
        public const short WHAT_MONITOR = 33;

        /// 播放器当前网络连接类型。
        public const byte WHAT_ETHERNET = 34;

        /// 移动网络。
        public const byte WHAT_MOBILE_NETWORK = 35;

        /// Picker匹配结果。
        public const byte WHAT_PICKER_RECEIVER = 36;
        /// iCare配置请求。
        public const byte WHAT_ICARE_CONFIG = 37;
        /// 周期性设置音量
        /// type = 1 启用
        /// type = 2 周期播放
        /// type = 3 停止周期性设置音量
        public const byte WHAT_VOLUME = 38;

        /// 新增接口
        /// HDMI控制，USE OTG控制。
        public const byte WHAT_VIDEO_CONTROL = 39;

        //诊断。
        public const short WHAT_DIAGNOSE = 48;

        /// 功能检测
        public const byte WHAT_FUNC_TEST = 49;

        /// 网络校时请求
        public const byte WHAT_NET_TIMING = 50;

        /// 在线检测屏
        public const byte WHAT_HIT_SCREEN = 52;

        /// 用于区分设备状态配置
        public const byte WHAT_MONITOR_CONFIG = 54;

        /// 磁箱阵列变化
        public const byte WHAT_ARRAY_CHANGE = 57;

        /// 客户版本设置
        public const byte WHAT_FUNC_CONFIG = 66;

        /// 检测点
        public const short WHAT_DETECT_POINT = 67;

        //保存证书
        public const short WHAT_RECEIVE_CARD = 46;

        /// <summary>
        /// 收到性能数据
        /// </summary>
        public const short WHAT_PERFORMANCE_CPU_USAGE = 0x0101;

        /// <summary>
        /// 收到CPU温度
        /// </summary>
        public const short WHAT_PERFORMANCE_CPU_TEMPERATURE = 0x0102;

        /// <summary>
        /// 接收内存使用率
        /// </summary>
        public const short WHAT_PERFORMANCE_CPU_MEM_USAGE = 0x0103;

        /// <summary>
        /// 收到运行日志
        /// </summary>
        public const short WHAT_RUNNING_LOG = 0x0201;

        /// <summary>
        /// 网络环境变化
        /// </summary>
        public const short WHAT_WIFI_STATE_CHANGE = 0x0301;

        /// <summary>
        /// 功能测试结果,独立的功能测试界面
        /// </summary>
        public const short WHAT_FUNC_TEST_RESULT = 0x0401;

        /// <summary>
        /// 下次显示截屏图片
        /// </summary>
        public const byte WHAT_RECOVER_SCREEN = 0x45;

        /// <summary>
        /// ui 获取截屏保存路径。
        /// </summary>
        public const byte WHAT_GET_PATH = 0x44;

        /// <summary>
        /// 播放器修订成功
        /// </summary>
        public const byte WHAT_REVISE = 0x3C;

        /// <summary>
        /// The hex WHAT_ codes above group reports by their high byte. 0x01xx is performance
        /// (0x0101 is 257), 0x02xx the running log, 0x03xx network changes and 0x04xx function test
        /// results, which keeps them clear of the small codes from 0 to 67. The byte-typed hex
        /// codes 0x3C, 0x44 and 0x45 are 60, 68 and 69 in that same small range.
        /// </summary>
        public const short SEQUENCE_RUNNINGLOG = 48;
        /// <summary>
        /// This and SEQUENCE_RUNNINGLOG are both 48, the same number as WHAT_DIAGNOSE. Being
        /// nonzero, they never collide with SEQUENCE_HEART_BEAT, but the sequence byte alone does
        /// not separate these two.
        /// </summary>
        public const short SEQUENCE_PERFORMANCE = 48;
        #endregion

        #endregion

        /// <summary>
        /// ACTION_ codes run from 1 to 23 with 14 unassigned. READ is 22 and WRITE is 23, so their
        /// numeric order differs from the order they are listed in.
        /// </summary>
        public const byte ACTION_MODIFY = 1;

        /// <summary>
        /// 表示创建(如创建日志文件)。
        /// </summary>
        public const byte ACTION_ADD = 2;

        public const byte ACTION_DELETE = 3;

        public const byte ACTION_SET = 4;

        public const byte ACTION_GET = 5;

        public const byte ACTION_OPEN = 6;

        public const byte ACTION_CLOSE = 7;

        public const byte ACTION_UPDATE = 8;

        public const byte ACTION_START = 9;

        public const byte ACTION_RESUME = 10;

        public const byte ACTION_STOP = 11;

        public const byte ACTION_PAUSE = 12;

        public const byte ACTION_END = 13;

        public const byte ACTION_NOTIFY = 15;

        public const byte ACTION_CONFIRM = 16;

        public const byte ACTION_CANCEL = 17;

        public const byte ACTION_RENAME = 18;

        /// <summary>
        /// 表示验证(如检验md5值)。
        /// </summary>
        public const byte ACTION_VERIFY = 19;

        /// <summary>
        /// 显示(如显示文件管理器)。
        /// </summary>
        public const byte ACTION_SHOW = 20;

        /// <summary>
        /// 创建(如创建rsa公钥对)。
        /// </summary>
        public const byte ACTION_CREATE = 21;

        /// <summary>
        /// 表示写文件(写平板文件)。
        /// </summary>
        public const byte ACTION_WRITE = 23;

        /// <summary>
        /// 读属性。
        /// </summary>
        public const byte ACTION_READ = 22;

        //行为
        public const byte ACTION_NOT_USED = 0;

        /// <summary>
        /// Shares 0 with ACTION_NOT_USED, so the action byte alone cannot tell these two names
        /// apart.
        /// </summary>
        public const byte ACTION_RECOVERSCREEN = 0;

        //新增接口第一个参数是TYPE的情况
        public const byte TYPE_NOT_USED = 0;

        /// <summary>
        /// TYPE_STATE and TYPE_MANUAL below are both 1, so any code reading the type byte sees the
        /// same number for either name.
        /// </summary>
        public const byte TYPE_STATE = 1;

        public const byte TYPE_MANUAL = 1;

        public const byte TYPE_POLICY = 2;

        public const byte TYPE_MODE = 3;

        // wifi
        public const byte TYPE_ENABLED = 1;

        /// <summary>
        /// The wifi group numbers its operations 1 to 6 from TYPE_ENABLED on, reusing values that
        /// other groups give to unrelated names.
        /// </summary>
        public const byte TYPE_FORGET = 2;

        public const byte TYPE_CONNECT = 3;

        public const byte TYPE_DISCONNECT = 4;

        /// <summary>
        /// 扫描WIFI
        /// </summary>
        public const byte TYPE_SCANRESULT = 5;

        /// <summary>
        /// 获取搜索范围内的WiFi频段。
        /// </summary>
        public const byte TYPE_CHANNEL = 6;

        // 账号相关
        public const byte TYPE_CONFIGURATION = 1;

        public const byte TYPE_EXISTED = 2;

        /// <summary>
        /// Equal to TYPE_EXISTED (2), so these two are told apart only by the message they travel
        /// in.
        /// </summary>
        public const byte TYPE_GET_RECOVERPATH = 2;

        public const byte TYPE_PICKER = 1;

        //屏参更新
        public const byte TYPE_MD5 = 1;

        public const byte TYPEONE = 1;

        public const byte TYPETWO = 2;

        public const byte TYPETHREE = 3;
        /// <summary>
        /// Repeats 3, so it is the same byte as TYPETHREE.
        /// </summary>
        public const byte TYPEVnnox = 3;
        /// <summary>
        /// 心跳包的 ZIPSUCCESS状态
        /// </summary>
        public const byte TYPE_CARE = 0x05;

        /// <summary>
        /// Is 0, the same byte as TYPE_NOT_USED and TYPE_POINT_DETACH.
        /// </summary>
        public const byte TYPE_ARRAY_CHANGE = 0x00;

        /// 更改系统状态消息
        public const byte TYPE_REBOOT = 1;
        /// <summary>
        /// The system-state types run from 1 to 8 without gaps, from TYPE_REBOOT to
        /// TYPE_SUPPORTED_RESOLUTION.
        /// </summary>
        public const byte TYPE_RESET = 2;
        public const byte TYPE_REBOOT_WIPE_USERDATA = 3;
        public const byte TYPE_HDMI_OUTPUT = 4;
        public const byte TYPE_CLEAR_ALL_MEDIAS = 5;
        public const byte TYPE_OTG_USB_MODE = 6;
        public const byte TYPE_CURRENT_RESOLUTION = 7;
        public const byte TYPE_SUPPORTED_RESOLUTION = 8;

        /// <summary>
        /// The report kinds are numbered 1 to 3 in this group.
        /// </summary>
        public const byte REPORT_TYPE_CONNECTED = 0x01;
        public const byte REPORT_TYPE_FAILED = 0x02;
        public const byte REPORT_TYPE_SCAN_RESULT = 0x03;

        public const byte TYPE_INSTALLED_PACKAGEINFOS = 0x01;
        public const byte TYPE_FIREWARE = 0x02;

        public const byte TYPE_VIDEO_CONTROL = 0x01;

        /// 返回读取的EDID信息
        public const byte TYPE_EDID = 0x01;


        /// 设备相关类型
        public const int TYPE_SCREEN_ATTR = 1;
        /// <summary>
        /// These TYPE_ constants are int. An int constant passes to a byte parameter without a cast
        /// only because it is a constant whose value lies within 0 to 255. A value above 255 would
        /// need an explicit cast.
        /// </summary>
        public const int TYPE_SCREEN_PROPERTY = 2;
        public const int TYPE_SCREEN_SUPPORTED_BOX_MODELS = 3;
        public const int TYPE_TYPE_RECV_CRAD_FILE = 4;

        /// 功能测试类型 窗口信息
        public const int TYPE_WINDOW_INFO = 1;
        //功能测试类型 颜色测试
        public const int TYPE_COLOR_TEST = 0x02;
        //功能测试类型 渐变测试
        public const int TYPE_GRADIENT_TEST = 0x03;
        //功能测试类型 网格测试
        public const int TYPE_GRID_TEST = 0x04;
        //位置测试
        public const int TYPE_LOCATION_TEST = 0x05;
        
        public const int TYPE_HIT_SCREEN = 0x01;
        /// 清除检测点
        public const int TYPE_POINT_DETACH = 0;

        /// <summary>
        /// The monitor types are 1 and 2, as int.
        /// </summary>
        public const int TYPE_MONITOR_COLLECT_PERIOD = 1;
        public const int TYPE_MONITOR_HARDWARE = 2;

        public const byte TYPE_BACKUP_SCREEN = 0x01;
        public const byte TYPE_NOTIFY_SCREEN = 0x03;

        /// <summary>
        /// These repeat the 1, 2 and 3 of TYPEONE to TYPETHREE, but typed as int rather than byte.
        /// </summary>
        public const int PlaySolution_TYPEONE = 0x01;
        public const int PlaySolution_TYPETWO = 0x02;
        public const int PlaySolution_TYPETHREE = 0x03;

        public const int TYPE_DVI = 0x01;
        public const int TYPE_UPLOAD = 0x02;

        /// <summary>
        /// The low bytes match the WHAT_PERFORMANCE_ codes: 0x01 usage, 0x02 temperature and 0x03
        /// memory, as in 0x0101 to 0x0103. TYPE_MONITOR_DISKSIZE, 0x04, has no WHAT_PERFORMANCE_
        /// counterpart.
        /// </summary>
        public const int TYPE_CPU_USAGE = 0x01;
        public const int TYPE_CPU_TEMP = 0x02;
        public const int TYPE_AVAILABLE_MEMORY = 0x03;
        public const int TYPE_MONITOR_DISKSIZE = 0x04;
    }
}
