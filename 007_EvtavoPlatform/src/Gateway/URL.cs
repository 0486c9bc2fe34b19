/*
 * Collects the request paths of the terminal's web API as string constants, grouped into region
 * blocks that only organize the source. Each path starts at /terminal/, then a service segment
 * such as core, emergency, tools or extend, then v1. No scheme or host is present, so code that
 * sends a request must supply it. Many get and set names hold one identical path, for example
 * nvGetScreenBrightness and nvSetScreenBrightness, so the path alone does not say whether a call
 * reads or writes. Because these are const fields, C# copies their values into each compiled
 * caller, so a changed path takes effect only where callers are rebuilt.
 */
namespace Evtavo.Platform.Gateway
{
    /// <summary>
    /// Url has only public const string members, which C# makes static, so they are read as
    /// Url.login_Path and so on without an instance. Some distinct names share one value.
    /// nvGetNetTimingList, nvSetNetTimingInfo, GetCorrectTimeConfig and SetCorrectTimeConfig all
    /// hold /terminal/core/v1/time/net/config. CalibrateTime, CalibrateTimeAndZone, GetZone and
    /// SetZone all hold /terminal/core/v1/time. UpgradeSoftware and TierDown both hold
    /// /terminal/emergency/v1/upgrade. Nothing here normalizes case or slashes, so each string is
    /// used exactly as written.
    /// </summary>
    public class Url
    {


        #region 单元通用部分

        /// <summary>
        /// 登陆
        /// </summary>
        public const string login_Path = "/terminal/core/v1/login";
        /// <summary>
        /// 获取固件版本信息
        /// </summary>
        public const string GetFirmwareVersion = "/terminal/core/v1/version";

        /// <summary>
        /// 获取安装包版本信息
        /// </summary>
        public const string GetSoftwareVersion = "/terminal/core/v1/version/install/packages/get";


        /// <summary>
        /// 判断设备是否支持lora
        /// </summary>
        public const string nvGetIsExistsLora = "/terminal/core/v1/lora/info";

        /// <summary>
        /// 判断设备是否支持接收卡区域检测
        /// </summary>
        public const string nvGetReceiveCardRegionInfo = "/terminal/core/v1/monitor/receivercard/info";

        /// <summary>
        /// 判断产品支持的功能
        /// </summary>
        public const string nvGetProductDevice = "/terminal/core/v1/support/function/config";
            
        /// <summary>
        ///  判断产品支持的终端型号
        /// </summary>
        public const string get_Device_Path = "/terminal/core/v1/support/function/product/device/info";

        /// <summary>
        /// 修改登陆信息
        /// </summary>
        public const string nvSetUserInfo = "/terminal/core/v1/login/account/modify";


        /// <summary>
        /// 下载屏幕名称和地址
        /// </summary>
        public const string GetScreenUserInfo = "/terminal/core/v1/screen/name/address";

        /// <summary>
        /// 修改账户信息
        /// </summary>
        public const string nvModifyUserInfo = "/terminal/core/v1/version/userinfo/modify";


        /// <summary>
        /// 获取模组信息
        /// </summary>
        public const string nvGetModuleInfo = "/terminal/core/v1/softsim/info";

        /// <summary>
        ///  设置亮度模式
        /// </summary>
        public const string nvSetBrightnessAdjustMode = "/terminal/core/v1/brightness/mode";

        /// <summary>
        /// 获取亮度模式
        /// </summary>
        public const string nvGetBrightnessAdjustMode = "/terminal/core/v1/brightness/mode";

        /// <summary>
        /// 获取屏幕亮度
        /// </summary>
        public const string nvGetScreenBrightness = "/terminal/core/v1/brightness";

        /// <summary>
        /// 设置屏幕亮度
        /// </summary>
        public const string nvSetScreenBrightness = "/terminal/core/v1/brightness";

        /// <summary>
        /// 获取亮度策略
        /// </summary>
        public const string nvGetBrightnessPolicy = "/terminal/core/v1/brightness/policy/get";

        /// <summary>
        /// 设置亮度策略
        /// </summary>
        public const string nvSetBrightnessPolicy = "/terminal/core/v1/brightness/policy";

        /// <summary>
        /// 获取色温
        /// </summary>
        public const string nvGetColorTemperature = "/terminal/core/v1/colorTemperature";

        /// <summary>
        /// 设置色温
        /// </summary>
        public const string nvSetColorTemperature = "/terminal/core/v1/colorTemperature";

        /// <summary>
        /// 获取屏幕电源管理模式
        /// </summary>
        public const string nvGetScreenPowerMode = "/terminal/core/v1/screen/power/mode";

        /// <summary>
        /// 设置屏幕电源管理模式
        /// </summary>
        public const string nvSetScreenPowerMode = "/terminal/core/v1/screen/power/mode";


        /// <summary>
        /// 清空节目并重启
        /// </summary>
        public const string nvClearAllMedias="/terminal/core/v1/media/clear/all";

        /// <summary>
        /// 清空未在使用的节目并重启
        /// </summary>
        public const string nvClearSomeMedias = "/terminal/core/v1/media/clear/unused";

          
        #endregion

        #region 针对不支持定时开关机的设备

        /// <summary>
        /// 获取电源状态
        /// </summary>
        public const string nvGetScreenPowerState = "/terminal/core/v1/screen/power/state";


        /// <summary>
        /// "设置电源状态
        /// </summary>
        public const string nvSetScreenPowerState = "/terminal/core/v1/screen/power/state";


        /// <summary>
        /// 获取屏幕电源策略
        /// </summary>
        public const string nvGetScreenPowerPolicy = "/terminal/core/v1/screen/power/policy";

        /// <summary>
        ///设置屏幕电源策略
        /// </summary>
        public const string nvSetScreenPowerPolicy = "/terminal/core/v1/screen/power/policy";


        #endregion


        #region 智能板卡的温度接口

        /// <summary>
        /// 获取智能接收卡温度
        /// </summary>
        public const string nvGetScreenUnitTemp = "/terminal/core/v1/monitor/receiverCard/related/info/get";

        #endregion

        #region 环境光

        /// <summary>
        /// 获取环境光数值
        /// </summary>
        public const string nvGetEnvironmentBrightness = "/terminal/core/v1/sensor/environment/brightness";
        
			
     

        #endregion
        #region 软件信息 内存

        /// <summary>
        /// 获取软件剩余内存信息
        /// </summary>
        public const string GetSoftwareMenory= "/terminal/core/v1/monitor/storage/memory";

        #endregion

        #region 网络时间


        /// <summary>
        /// 获取网络时间信息
        /// </summary>
        public const string nvGetNetTimingList = "/terminal/core/v1/time/net/config";


        /// <summary>
        /// 保存网络时间
        /// </summary>
        public const string nvSetNetTimingInfo = "/terminal/core/v1/time/net/config";


        #endregion

        #region otg信息
        /// <summary>
        /// 获取OTG信息
        /// </summary>
        public const string nvGetOTGUSBState = "/terminal/emergency/v1/otg/state";


        /// <summary>
        /// 设置OTG信息
        /// </summary>
        public const string nvSetOTGUSBState = "/terminal/emergency/v1/otg/state";


        #endregion

        #region 多屏同步


        /// <summary>
        /// 获取多屏同步
        /// </summary>
        public const string nvGetSyncPlay = "/terminal/core/v1/play/sync";


        /// <summary>
        /// 保存多屏同步信息
        /// </summary>
        public const string nvSetSyncPlay = "/terminal/core/v1/play/sync";


        #endregion

        #region 播放设备
        /// <summary>
        /// 获取自动重启任务
        /// </summary>
        public const string nvGetReBootTask = "/terminal/core/v1/reboot/policy";

        /// <summary>
        /// 重启设备
        /// </summary>
        public const string nvSetReBootTask = "/terminal/core/v1/execute/reboot";

          #endregion
        #region 可用内存
        /// <summary>
        /// 获取内存可用空间 
        /// </summary>
        public const string nvGetAvailableMemoryData = "/terminal/core/v1/monitor/available/memory";


        #endregion

        #region CPU占用率
        /// <summary>
        /// 获取CPU占用率
        /// </summary>
        public const string nvGetCPUUsage = "/terminal/core/v1/monitor/cpu/usage";



        #endregion


        #region 

        #region 移动网络
        /// <summary>
        /// 获取移动网络
        /// </summary>
        public const string nvGetMobileNetwork = "/terminal/core/v1/net/mobile/info";

        /// <summary>
        /// 设置移动网络
        /// </summary>
        public const string nvSetMobileNetwork = "/terminal/core/v1/net/mobile/info";


        /// <summary>
        /// 设置判断是否有移动模组
        /// </summary>
        public const string nvIsMobileModuleExisted = "/terminal/core/v1/net/mobile/module/exist";
        #endregion


        #region 以太网
        /// <summary>
        /// 获取以太网
        /// </summary>
        public const string nvGetEthernetInfo = "/terminal/core/v1/net/ethernet/info";

        /// <summary>
        /// 设置以太网
        /// </summary>
        public const string nvSetEthernetInfo = "/terminal/core/v1/net/ethernet/info";
        #endregion

        #region WIFI
        /// <summary>
        /// 获取WiFi
        /// </summary>
        public const string nvGetWifiEnabled = "/terminal/core/v1/wifi/station/state";

        /// <summary>
        /// 设置设置WiFi
        /// </summary>
        public const string nvSetWifiEnabled = "/terminal/core/v1/wifi/station/state";

        /// <summary>
        /// 获取WIFi列表
        /// </summary>
        public const string nvGetWifiList = "/terminal/core/v1/wifi/station/list";
        /// <summary>
        /// 连接WIFi网络
        /// </summary>
        public const string nvConnectWifiNetwork = "/terminal/core/v1/wifi/station/connect";
        /// <summary>
        /// 断开WIFi网络
        /// </summary>
        public const string nvDisconnectWifiNetwork = "/terminal/core/v1/wifi/station/disconnect";
        /// <summary>
        /// 发送忘记密码命令
        /// </summary>
        public const string nvSendForgetWifiCommand = "/terminal/core/v1/wifi/station/forget/password";
        #endregion

        #region AP配置信息
        /// <summary>
        /// 获取AP配置信息
        /// </summary>
        public const string nvGetAPNetwork = "/terminal/core/v1/wifi/ap/ap/account";


        /// <summary>
        /// 设置AP配置信息
        /// </summary>
        public const string nvSetAPNetwork = "/terminal/core/v1/wifi/ap/ap/account";

        #endregion
        #endregion

        #region vnnox终端绑定

        /// <summary>
        /// 获取vnnox禁止信息
        /// </summary>
        public const string nvGetBindPlayer = "/terminal/core/v1/vnnox/bind";


        /// <summary>
        /// 设置vnnox禁用信息
        /// </summary>
        public const string nvSetBindPlayer = "/terminal/core/v1/vnnox/bind";

        #endregion

        #region  定时重启

        /// <summary>
        /// 获取定时重启信息
        /// </summary>
        public const string GetCareConfig = "/terminal/core/v1/care/bind";


        /// <summary>
        /// 设置定时重启信息
        /// </summary>
        public const string SetCareConfig = "/terminal/core/v1/care/bind";

          #endregion

        #region 独立运行

        /// <summary>
        /// nvGetStandAloneModeAsync and the next field hold the same path,
        /// /terminal/core/v1/play/udisk/parameter. Only the name separates reading from writing, so
        /// a caller picks the operation some other way than by the path. Both are plain const
        /// strings with no behaviour of their own.
        /// </summary>
        public const string nvGetStandAloneModeAsync = "/terminal/core/v1/play/udisk/parameter";
        public const string nvSetStandAloneModeAsync = "/terminal/core/v1/play/udisk/parameter";


        #endregion
        #region 光线感应器


        /// <summary>
        /// 获取环境光采样周期和调节值
        /// </summary>
        public const string GetBrightnessAcquicent = "/terminal/core/v1/brightness/env/arg";


        /// <summary>
        /// 设置 环境光采样周期和调节值
        /// </summary>
        public const string SetBrightnessCycleValue = "/terminal/core/v1/brightness/env/arg";


        #endregion


        #region SIM卡切换
        /// <summary>
        /// SendSwitchSIMCard and GetSimSwitch share /terminal/core/v1/softsim/mode.
        /// nvGetModuleInfo, under the same softsim segment, uses /terminal/core/v1/softsim/info, a
        /// separate constant, so editing one leaves the other unchanged.
        /// </summary>
        public const string SendSwitchSIMCard = "/terminal/core/v1/softsim/mode";

        public const string GetSimSwitch = "/terminal/core/v1/softsim/mode";
        #endregion


        #region 设备密钥
        /// <summary>
        /// 获取设备密钥
        /// </summary>
        public const string getDeviceKey = "/terminal/core/v1/device/key";

        /// <summary>
        /// 设置设备密钥
        /// </summary>
        public const string setDeviceKey = "/terminal/core/v1/device/key";




        #endregion

        #region 网络探测
        /// <summary>
        /// 设置网络探测设备地址
        /// </summary>
        public const string SetNetDetectionInfo = "/terminal/core/v1/ping/address/config";

        /// <summary>
        /// 获取网络探测设备地址
        /// </summary>
        public const string GetNetDetectionInfo = "/terminal/core/v1/ping/address/config";


		#endregion

        #region AP开关
        /// <summary>
        /// GetWiFiAPState and SetWiFiAPState use /terminal/core/v1/wifi/ap/switch/state. GetApStatu
        /// and SetApStatu below use /terminal/core/v1/wifi/ap/switch without the /state suffix. The
        /// names are close, but the paths are distinct constants.
        /// </summary>
        public const string GetWiFiAPState= "/terminal/core/v1/wifi/ap/switch/state";

        public const string SetWiFiAPState= "/terminal/core/v1/wifi/ap/switch/state";
        /// <summary>
        /// 获取Ap信息
        /// </summary>
        public const string GetApStatu = "/terminal/core/v1/wifi/ap/switch";


        /// <summary>
        /// 设置Ap信息
        /// </summary>
        public const string SetApStatu = "/terminal/core/v1/wifi/ap/switch";

        #endregion

        #region HDMI&DVI切换
        /// <summary>
        /// 切换DVI和HDMI
        /// </summary>
        public const string SwitchDVIandHDMI = "/terminal/core/v1/video/source/output/mode";

        /// <summary>
        /// GetDVIandHDMI repeats SwitchDVIandHDMI's path,
        /// /terminal/core/v1/video/source/output/mode. That path is separate from SwitchSource at
        /// /terminal/core/v1/video/source and from GetVideoType at
        /// /terminal/core/v1/video/source/list.
        /// </summary>
        public const string GetDVIandHDMI = "/terminal/core/v1/video/source/output/mode";
        #endregion


        #region 夏令时
        /// <summary>
        /// 获取当前平台是否支持夏令时 
        /// </summary>
        public const string GetIsUsedDST = "/terminal/core/v1/time/day/light";
        #endregion

        #region 公网透传
        /// <summary>
        /// 设置公网透传信息
        /// </summary>
        public const string SetPublicnetConfig = "/terminal/core/v1/server/start/reverse";

        /// <summary>
        /// 取消公网透传
        /// </summary>
        public const string ClearPublicnetConfig = "/terminal/core/v1/server/stop/reverse";

        /// <summary>
        /// 获取公网透传信息
        /// </summary>
        public const string GetPublicnetConfig = "/terminal/core/v1/server/reverse";

        #endregion

        #region GPS位置信息
       
        /// <summary>
        /// 获取GPS位置信息
        /// </summary>
        public const string GetGpsLocationConfig = "/terminal/core/v1/gps/location";

        /// <summary>
        /// 设置GPS位置信息
        /// </summary>
        public const string SetGpsLocationConfig = "/terminal/core/v1/gps/location";

        #endregion

        #region 获取上墙状态
        /// <summary>
        /// 获取上墙状态
        /// </summary>
        public const string GetApWallStatu = "/terminal/core/v1/wifi/ap/wall/status";

        /// <summary>
        /// 设置上墙状态
        /// </summary>
        public const string SetApWallStatu = "/terminal/core/v1/wifi/ap/wall/status";

        #endregion

        #region AP的信息

        /// <summary>
        /// 获取AP电接入方式
        /// </summary>
        public const string GetApPowerInfo = "/terminal/core/v1/wifi/ap/power/mode";

        /// <summary>
        /// 设置AP电力信息
        /// </summary>
        public const string SetApPowerInfo = "/terminal/core/v1/wifi/ap/power/mode";

        #endregion

        #region 获取网络类型

        /// <summary>
        /// 获取网络类型
        /// </summary>
        public const string GetNetworkType = "/terminal/core/v1/net/type";
        #endregion

        #region 多协议
        /// <summary>
        /// 获取tcp连接方式
        /// </summary>
        public const string GetNetworkTcpType = "/terminal/core/v1/net/tcp/connection/type";

        #endregion


        #region 

        /// <summary>
        /// 开始模块升级
        /// </summary>
        public const string SetUpLoadOver = "/terminal/core/v1/update/start/module/info";


     
        
        #endregion

        #region 

        /// <summary>
        /// 2.5.2获取FTP升级文件
        /// </summary>
        public const string GetUpLoadPath = "/terminal/core/v1/update/check/module/info";


        /// <summary>
        /// 2.5.3获取系统模块升级状态
        /// </summary>
        public const string GetUpdateState = "/terminal/core/v1/update/module/status";



        #endregion

        #region 工具箱
        /// <summary>
        /// 2.5.2获取传感器配置网络地址
        /// </summary>
        public const string GetSensor = "/terminal/core/v1/sensor/config";

        /// <summary>
        /// 2.5.3上传文件到服务器
        /// </summary>
        public const string SetSensor = "/terminal/core/v1/sensor/config";

        /// <summary>
        /// 2.5.4通知文件上传完成
        /// </summary>
        public const string NotifyFileUploadComplete = "/terminal/core/v1/sensor/update/config";


        /// <summary>
        /// 2.5.5获取传感器ftp地址
        /// </summary>
        public const string GetSensorFilePath = "/terminal/core/v1/sensor/check/path";
        #endregion

        #region vpn配置参数
        /// <summary>
        /// 获取vpn配置参数
        /// </summary>
        public const string GetVPNConfig = "/terminal/emergency/v1/vpn/info";


        /// <summary>
        /// 设置vpn配置参数
        /// </summary>
        public const string SetVPNConfig = "/terminal/emergency/v1/vpn/info";
        #endregion


        #region 网络校时配置

        /// <summary>
        /// 保存网络校时配置
        /// </summary>
        public const string SetCorrectTimeConfig = "/terminal/core/v1/time/net/config";


        /// <summary>
        /// 获取网络校时配置
        /// </summary>
        public const string GetCorrectTimeConfig = "/terminal/core/v1/time/net/config";



        #endregion

        #region  校准时间

        /// <summary>
        /// 校准时间
        /// </summary>
        public const string CalibrateTime = "/terminal/core/v1/time";

        /// <summary>
        /// 校时间
        /// </summary>
        public const string CalibrateTimeAndZone = "/terminal/core/v1/time";


        /// <summary>
        ///  获取时区
        /// </summary>
        public const string GetZone= "/terminal/core/v1/time";


        /// <summary>
        /// 设置时区
        /// </summary>
        public const string SetZone = "/terminal/core/v1/time";
        #endregion

        #region  显示设置

        /// <summary>
        /// 获取视频源
        /// </summary>
        public const string GetVideoType = "/terminal/core/v1/video/source/list";

        /// <summary>
        /// 切换视频源
        /// </summary>
        public const string SwitchSource = "/terminal/core/v1/video/source";


        /// <summary>
        /// 获取当前分辨率
        /// </summary>
        public const string GetResolution = "/terminal/core/v1/video/source/inside/current/resolution/get";


        /// <summary>
        /// 设置分辨率
        /// </summary>
        public const string SetResolution = "/terminal/core/v1/video/source/inside/current/resolution";


        /// <summary>
        /// 获取支持分辨率
        /// </summary>
        public const string GetSupportedResolution = "/terminal/core/v1/video/source/inside/support/resolution/list/get";


        /// <summary>
        /// 获取EDID配置
        /// </summary>
        public const string GetEDIDConfig = "/terminal/core/v1/video/source/hdmi/resolution/get";

        /// <summary>
        /// 设置EDID配置
        /// </summary>
        public const string SetEDIDConfig = "/terminal/core/v1/video/source/hdmi/resolution";


        /// <summary>
        /// 获取视频缩放属性
        /// </summary>
        public const string GetVideoZoom = "/terminal/core/v1/video/source/scale";

        /// <summary>
        /// 设置视频缩放属性
        /// </summary>
        public const string SetOnOrCloseZoom = "/terminal/core/v1/video/source/scale";


       /// <summary>
       /// 获取HDMI配置
       /// </summary>
        public const string GetHDMIConfig = "/terminal/core/v1/video/source/info/old/protocol";


        /// <summary>
        /// 设置HDMI配置
        /// </summary>
        public const string SetHDMIConfig = "/terminal/core/v1/video/source/info/old/protocol";

        /// <summary>
        /// 获取视频输出模式
        /// </summary>
        public const string GetScreenDisplayInfo = "/terminal/core/v1/rotation/display/info";

        /// <summary>
        /// 设置视频输出模式
        /// </summary>
        public const string SetScreenDisplayInfo = "/terminal/core/v1/rotation/display/info";


        /// <summary>
        /// 设置视频输出南向模式
        /// </summary>
        public const string SetVideoSouthMode = "/terminal/core/v1/video/source/resolution/adapt";

        /// <summary>
        /// 获取视频输出南向模式
        /// </summary>
        public const string GetVideoSouthMode = "/terminal/core/v1/video/source/resolution/adapt";

        /// <summary>
        /// 设置推荐的分辨率
        /// </summary>
        public const string SetRecCustomResolution = "/terminal/core/v1/video/source/calculate/recommend/resolution";


        /// <summary>
        /// 获取当前电源状态
        /// </summary>
        public const string GetPowerControl = "/terminal/core/v1/relay/native/power/status/old";


        /// <summary>
        /// 设置电源开关
        /// </summary>
        public const string SetPowerControl = "/terminal/core/v1/relay/native/power/switch/old";

         
        /// <summary>
        /// 恢复出厂设置
        /// </summary>
        public const string Reset = "/terminal/core/v1/advance/restorefactory";

        /// <summary>
        /// 自定义分辨率
        /// </summary>
        public const string SetCustomResolution = "/terminal/core/v1/video/source/inside/custom/resolution";
        #endregion

        #region 节目管理

        /// <summary>
        /// 获取节目列表
        /// </summary>
        public const string GetAllPlaySolutionDiscriptions = "/terminal/core/v1/play/program/list";

        /// <summary>
        /// 移除节目
        /// </summary>
        public const string Delete = "/terminal/core/v1/play/program/list/delete";

        /// <summary>
        /// 开始传输
        /// </summary>
        public const string StartTransfer = "/terminal/core/v1/play/transfer/start";

        /// <summary>
        /// 结束传输( ftp地址)
        /// </summary>
        public const string EndTransfer = "/terminal/core/v1/play/transfer/end";

        /// <summary>
        /// 获取插播节目
        /// </summary>
        public const string GetInterSolutionDiscription = "/terminal/core/v1/play/spots";

        /// <summary>
        /// 撤销插播
        /// </summary>
        public const string RevokeSpots = "/terminal/core/v1/play/spots/revoke";

        /// <summary>
        /// 获取屏幕截图
        /// </summary>
        public const string GetScreenShot = "/terminal/core/v1/screen/shot/get";

        /// <summary>
        /// 播放  
        /// </summary>
        public const string StartPlay = "/terminal/core/v1/play/start";

        /// <summary>
        /// 暂停
        /// </summary>
        public const string PausePlay = "/terminal/core/v1/play/pause";

        /// <summary>
        /// 恢复
        /// </summary>
        public const string ResumePlay = "/terminal/core/v1/play/resume";
        #endregion

        #region 音量控制
        /// <summary>
        /// 获取音量 
        /// </summary>
        public const string GetVolume = "/terminal/core/v1/volume";

        /// <summary>
        /// 设置音量
        /// </summary>
        public const string SetVolume = "/terminal/core/v1/volume";


        #endregion
        #region 存储空间
        /// <summary>
        /// 获取存储空间
        /// </summary>
        public const string nvGetAvailableStorageData = "/terminal/core/v1/monitor/storage";


        #endregion






        #region lora信息


        /// <summary>
        /// 获取lora信息
        /// </summary>
        public const string GetRFInfo = "/terminal/core/v1/lora/sync/config";


        /// <summary>
        /// 设置lora信息
        /// </summary>
        public const string SetRFInfo = "/terminal/core/v1/lora/sync/config";

        #endregion



        #region NTP
        /// <summary>
        /// 获取NTP
        /// </summary>
        public const string GetNTPInfo = "/terminal/core/v1/time/ntp/config";

        /// <summary>
        /// 设置NTP
        /// </summary>
        public const string SetNTPInfo = "/terminal/core/v1/time/ntp/config";


        #endregion

        #region 日志

        /// <summary>
        ///获取运行日志
        /// </summary>
        public const string GetRunningLogFtpPath = "/terminal/core/v1/log/running/zip/get";

        /// <summary>
        /// 校验日志
        /// </summary>
        public const string CheckRunningLogZip = "/terminal/core/v1/running/log/zip/check";


        /// <summary>
        ///获取系统日志
        /// </summary>
        public const string GetSystemLogFtpPath = "/terminal/core/v1/log/sys/running/zip/get";

        /// <summary>
        /// 校验日志
        /// </summary>
        public const string CheckSystemLogZip = "/terminal/core/v1/sys/log/zip/check";



        /// <summary>
        /// 获取日志（用于获取Play运行日志）
        /// </summary>
        public const string GetPlayLogPath = "/terminal/core/v1/play/log/path";
        #endregion

        #region 旋转

        /// <summary>
        /// 设置旋转
        /// </summary>
        public const string SetRotation = "/terminal/core/v1/rotation";

        /// <summary>
        /// 获取旋转
        /// </summary>
        public const string ReadRotation = "/terminal/core/v1/rotation";

        #endregion
        #region 播放保护

        /// <summary>
        /// 获取上一次备份时间
        /// </summary>
        public const string GetBackupTime = "/terminal/core/v1/last/backup/time";


        /// <summary>
		/// 设置播放保护
		/// </summary>
		public const string SetCheckPlay = "/terminal/core/v1/check/play";

        /// <summary>
        /// 获取播放保护
        /// </summary>
        public const string GetCheckPlay = "/terminal/core/v1/check/play";


        /// <summary>
        /// 备份恢复
        /// </summary>
        public const string SelfRecoveryDataBackup = "/terminal/core/v1/restore/backup";
        #endregion


        #region 字库更新
        /// <summary>
        /// 获取字库升级文件
        /// </summary>
        public const string GetFontUpdatePath = "/terminal/core/v1/font/path";


        /// <summary>
        /// 获取芯片支持字体
        /// </summary>
        public const string GetFontInfo = "/terminal/core/v1/font/support";


        /// <summary>
        /// 上传字库升级固件
        /// </summary>
        public const string UpdateFontInfo = "/terminal/core/v1/update/font";




        /// <summary>
        /// 删除字库固件
        /// </summary>
        public const string DeleteFontInfo = "/terminal/core/v1/delete/font";
        #endregion



        #region 定时开关机


        /// <summary>
        /// 查询模式
        /// </summary>
        public const string MODE_POWER = "/terminal/core//v1/power/info/mode";


        /// <summary>
        /// 设置模式
        /// </summary>
        public const string MODE_POWER_SET = "/terminal/core/v1/power/info/mode/set";

        /// <summary>
        /// 查询多功能卡定时策略信息
        /// </summary>
        public const string POLICY_FUNCTIONPOWER = "/terminal/core/v1/multiFunction/power/time/task";

        /// <summary>
        /// 查询多功能卡当前状态
        /// </summary>
        public const string STATUS_FUNCTIONPOWER = "/terminal/core/v1/multiFunction/power/status";



        /// <summary>
        /// 查询内置继电器电源定时策略
        /// </summary>
        public const string POLICY_RELAYPOWER = "/terminal/core/v1/relay/native/power/time/task";

        /// <summary>
        /// 查询内置继电器电源当前状态
        /// </summary>
        public const string STATUS_RELAYPOWER = "/terminal/core/v1/relay/native/power/status";

        /// <summary>
        /// 外部继电器电源定时策略
        /// </summary>
        public const string POLICY_SOLIDPOWER = "/terminal/core/v1/relay/external/policy";

        /// <summary>
        /// 查询外部继电器状态
        /// </summary>
        public const string STATUS_SOLIDPOWER = "/terminal/core/v1/relay/external/status";

        /// <summary>
        /// 查询外部电源是否存在
        /// </summary>
        public const string EXIST_SOLIDPOWER = "/terminal/core/v1/relay/external/existed";


        /// <summary>
        /// 内置继电器手动开关机
        /// </summary>
        public const string MANUAL_RELAYPOWER = "/terminal/core/v1/relay/native/switchByType";

        /// <summary>
        /// 多功能模块手动开关机
        /// </summary>
        public const string MANUAL_FUNCTIONPOWER_SET = "/terminal/core/v1/multiFunction/relay/switchByType";

        /// <summary>
        /// 设置多功能卡的定时开关机任务
        /// </summary>
        public const string POLICY_FUNCTIONPOWER_SET = "/terminal/core/v1/multiFunction/power/time/task";

        /// <summary>
        /// 设置内置继电器的定时开关机任务
        /// </summary>
        public const string POLICY_RELAYPOWER_SET = "/terminal/core/v1/relay/native/power/time/task";

        /// <summary>
        /// 设置内置继电器的定时开关机状态
        /// </summary>
        public const string STATUS_RELAYPOWER_SET = "/terminal/core/v1/relay/native/power/status";

        /// <summary>
        /// 多功能卡配置
        /// </summary>
        public const string MultiFunctionalCardConfig = "/terminal/core/v1/relay/function";


        #endregion

        #region 开机logo
        /// <summary>
        /// 获取开机logo设置
        /// </summary>
        public const string GetStartingUpLogoConfig = "/terminal/core/v1/boot/logo/info";


        /// <summary>
        /// 设置背景颜色
        /// </summary>
        public const string SetStartingUpColor = "/terminal/core/v1/boot/logo/background/color";


        /// <summary>
        /// 修改开机logo
        /// </summary>
        public const string SetStartingUpLogo = "/terminal/core/v1/boot/logo/upload";





        #endregion
        #region  工具箱


        #region 文本类

        /// <summary>
        /// 通过Binary上传文件。
        /// </summary>
        public const string UploadUseBinary = "/terminal/tools/v1/file/uploadUseBinary";
        #endregion


        #region  文件上传下载

        /// <summary>
        ///  文件下载
        /// </summary>
        public const string DownloadFile = "/terminal/tools/v1/file/download";


        /// <summary>
        /// GetPlayLog equals DownloadFile, /terminal/tools/v1/file/download, under the tools
        /// segment. It differs from GetPlayLogPath, /terminal/core/v1/play/log/path, so the two
        /// log-related names lead to different endpoints.
        /// </summary>
        public const string GetPlayLog = "/terminal/tools/v1/file/download";
        /// <summary>
        /// 上传一个文件
        /// </summary>
        public const string UploadOneFile = "/terminal/tools/v1/file/upload";

        /// <summary>
        /// 上传多个文件
        /// </summary>
        public const string UploadMoreFile = "/terminal/tools/v1/file/upload/multi";


        /// <summary>
        /// 获取文件MD5
        /// </summary>
        public const string GetMD5 = "/terminal/tools/v1/file/download/quick/key";


        /// <summary>
        /// 文件删除
        /// </summary>
        public const string DeleteFile = "/terminal/tools/v1/file";
        #endregion
        #region 固件升级

        /// <summary>
        /// 校验固件是否可以升级
        /// </summary>
        public const string VerifyPackage = "/terminal/core/v1/upgrade/verify/feasibility";


        /// <summary>
        /// 升级固件
        /// </summary>
        public const string UpgradeSoftware = "/terminal/emergency/v1/upgrade";


          
        #endregion

        #region 版本降级

        /// <summary>
        /// 升降级包方法地址
        /// </summary>
        public const string TierDownVerifyPackage = "/terminal/emergency/v1/verifyFeasibilityOf/demote";

        /// <summary>
        /// 版本降级
        /// </summary>
        public const string TierDown = "/terminal/emergency/v1/upgrade";

        #endregion
        #region 进入Loader


        /// <summary>
        /// 重启进入fastboot模式
        /// </summary>
        public const string Loader = "/terminal/emergency/v1/reboot/loader";
        #endregion

        #region 系统模块


        /// <summary>
        /// 获取播放服务状态
        /// </summary>
        public const string GetPlayServiceState = "/terminal/emergency/v1/service/list";
        #endregion

        #region 软件模块

        /// <summary>
        /// 运行软件
        /// </summary>
        public const string RunSoftware = "/terminal/emergency/v1/start/app";

        /// <summary>
        /// 关闭软件
        /// </summary>
        public const string StopSoftware = "/terminal/emergency/v1/stop/app";

        /// <summary>
        /// 卸载软件
        /// </summary>
        public const string UnInstallSoftware = "/terminal/emergency/v1/uninstallApp/app";

        /// <summary>
        /// 软件运行情况
        /// </summary>
        public const string GetRunningSoftwareInfo = "/terminal/emergency/v1/running/app";


        /// <summary>
        /// 获取已安装软件列表
        /// </summary>
        public const string GetInstalledSoftwareInfo = "/terminal/emergency/v1/sys/advance/app/all";


        /// <summary>
        /// 启动播放服务
        /// </summary>
        public const string SetPlayServiceStateStart = "/terminal/emergency/v1/service/start";

        /// <summary>
        /// 停止播放服务
        /// </summary>
        public const string SetPlayServiceStateStop = "/terminal/emergency/v1/service/stop";
        #endregion

        #region 启用485串口

        /// <summary>
        /// 启用485串口
        /// </summary>
        public const string SetEnable485Port = "/terminal/emergency/v1/serial/485";

        /// <summary>
        /// 获取serial的启用状态
        /// </summary>
        public const string GetEnable485Port = "/terminal/emergency/v1/serial/status";
        #endregion

        #region 节目播放
        /// <summary>
        /// 获取节目播放方式
        /// </summary>
        public const string GetPlayNormalList = "/terminal/core/v1/play/abnormalList";

        #endregion
        #region 重启硬件模块
        /// <summary>
        /// 重启硬件模块
        /// </summary>
        public const string RestartHardware = "/terminal/core/v1/module/power/reboot";

        #endregion


        #region 文件上传

        #region 获取网络模块状态
        /// <summary>
        /// 获取网络模块状态
        /// </summary>
        public const string GetHardwareState = "/terminal/core/v1/net/module/work/status";


        #endregion

        #endregion

        #region 模块接入点

        #region 获取移动网络状态
        /// <summary>
        /// 获取移动网络模块状态
        /// </summary>
        public const string GetMobileNetStatus = "/terminal/core/v1/net/mobile/status";
        #endregion

        #region  获取飞行器模式状态
        /// <summary>
        /// 获取飞行器模式状态
        /// </summary>
        public const string GetFlightMode = "/terminal/core/v1/airplane/mode";

        /// <summary>
        /// 设置飞行器模式状态
        /// </summary>
        public const string SetFlightMode = "/terminal/core/v1/airplane/mode";
        #endregion


        #region 获取APN信息
        /// <summary>
        /// 获取APN数据
        /// </summary>
        public const string GetAPNInfo = "/terminal/core/v1/monitor/apn/info";


        /// <summary>
        /// 设置APn数据
        /// </summary>
        public const string SetAPNInfo = "/terminal/core/v1/monitor/apn/info";
        #endregion

        #endregion


        #region SSH开关和MonitorWeb开关

        #region 设置和获取
        /// <summary>
        ///设置SSH和MonitorWeb开关
        /// </summary>
        public const string SetSshAndMonitorWebSyssetting = "/terminal/emergency/v1/ssh/service/status";


        /// <summary>
        /// SetSshAndMonitorWeb uses the core segment, /terminal/core/v1/ssh/service/status, while
        /// SetSshAndMonitorWebSyssetting above puts the same tail under emergency.
        /// GetSshAndMonitorWeb reads from the core path with /get appended. The same read-with-/get
        /// pattern appears in nvGetBrightnessPolicy, GetResolution and GetEDIDConfig, whose setters
        /// lack that suffix, so a getter path cannot be derived from its setter by name alone.
        /// </summary>
        public const string SetSshAndMonitorWeb = "/terminal/core/v1/ssh/service/status";


        /// <summary>
        /// 设置logcat开关信息
        /// </summary>
        public const string SetLogcatSetting = "/terminal/core/v1/logcat/config";

        /// <summary>
        /// 停止用户播放
        /// </summary>
        public const string StopPlay = "/terminal/core/v1/play/stop";


        /// <summary>
        /// 获取SSH和MonitorWeb开关
        /// </summary>
        public const string GetSshAndMonitorWeb = "/terminal/core/v1/ssh/service/status/get";
        #endregion

        #endregion


        #region 智能分屏电源
        /// <summary>
        /// 保存智能分屏电源开关
        /// </summary>
        public const string SetAutoSpliceInfo = "/terminal/core/v1/splice/hdmi";



        /// <summary>
        /// 获取智能分屏电源开关状态
        /// </summary>
        public const string GetAutoSpliceInfo = "/terminal/core/v1/splice/hdmi";
        #endregion

        #region 系统日志

        /// <summary>
        /// 设置SysLog
        /// </summary>
        public const string SetSysLogConfig = "/terminal/core/v1/sys/log/properties";

        /// <summary>
        /// 清除Syslog记录
        /// </summary>
        public const string CleanSysLog = "/terminal/core//v1/sys/log/clear";

        /// <summary>
        /// 查询SysLog
        /// </summary>
        public const string GetSysLogConfig = "/terminal/core/v1/sys/log/properties";
        #endregion

        #region 电源检测
        //自检接口
        /// <summary>
        /// 开启自检
        /// </summary>
        public const string StartTest = "/terminal/extend/v1/api/selfcheck/start";
        /// <summary>
        /// 获取自检状态
        /// </summary>
        public const string getTestStatus = "/terminal/extend/v1/api/selfcheck/process";
        /// <summary>
        /// 下载自检结果
        /// </summary>
        public const string downloadTestResult = "/terminal/extend/v1/api/selfcheck/pdf";
        #endregion

        #region OTA升级
        /// <summary>
        /// 查询可升级固件包版本
        /// </summary>
        public const string GetVersion = "/terminal/extend/v1/api/system/ota/detectVersion";

        /// <summary>
        /// 开启OTA升级
        /// </summary>
        public const string SendUGCommond = "/terminal/extend/v1/api/system/ota/upgradeForOta";

        /// <summary>
        /// 获取OTA升级状态
        /// </summary>
        public const string GetUpgradeState = "/terminal/extend/v1/api/system/ota/checkUpgradeStatus";

        /// <summary>
        /// 获取固件包版本
        /// </summary>
        public const string GetVersionForGateway = "/terminal/emergency/v1/upgrade/ota/version";

        /// <summary>
        /// 开启网关升级
        /// </summary>
        public const string SendUGCommondForGateway = "/terminal/emergency/v1/upgrade/ota";

        /// <summary>
        /// 获取网关升级状态
        /// </summary>
        public const string GetUpgradeStateForGateway = "/terminal/emergency/v1/upgrade/status";
        #endregion
        #endregion
    }
}
