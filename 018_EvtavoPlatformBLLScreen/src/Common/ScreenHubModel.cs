/*
 * Wraps a ScreenProtoModel's values in a ScreenProto-derived object. The constructor copies the
 * screen's identity, credentials, ports, size, login, state and module values. Each instance also
 * gets its own empty SupportedFunctionConfig, which callers can replace through ProductDevice.
 */
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using Evtavo.Platform.Configs;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.Global;
using Evtavo.Platform.Hub;

namespace Evtavo.Platform.BLL.Screen.Common
{
    /// <summary>
    /// 终端Model
    /// </summary>
    public class ScreenHubModel:ScreenProto
    {
        /// <summary>
        /// Backing field for ProductDevice. It is never null after construction, because the
        /// constructor always assigns a new config.
        /// </summary>
        private SupportedFunctionConfig _productDevice;
        /// <summary>
        /// 构造方法
        /// </summary>
        public ScreenHubModel(ScreenProtoModel model)
        {
            Sn = model.Sn;
            Passwd = model.Passwd;
            Percent = model.Percent;
            HasUserLogined = model.HasUserLogined;
            Height = model.Height;
            Ip = model.Ip;
            Key = model.Key;
            Alias = model.Alias;
            BusinessPort = model.BusinessPort;
            FtpPort = model.FtpPort;
            Width = model.Width;
            SyssetFtpPort = model.SyssetFtpPort;
            SysSetPort = model.SysSetPort;
            SyssetTcpPort = model.SyssetTcpPort;
            UnbindingFlag = model.UnbindingFlag;
            User = model.User;
            LoginedUsernames = model.LoginedUsernames;
            State = model.State;
            ModuleId = model.ModuleId;
            // A fresh config per instance, so two screens never share one SupportedFunctionConfig
            // object unless a caller assigns the same one to both.
            _productDevice = new SupportedFunctionConfig();
        }

        /// <summary>
        /// 产品支持功能配置
        /// </summary>
        public SupportedFunctionConfig ProductDevice
        {
            get { return _productDevice; }
            // Assignment goes through the base SetProperty, passing the property name, instead of
            // writing the field directly.
            set { SetProperty<SupportedFunctionConfig>(ref _productDevice, value, "ProductDevice"); }
        }
    }
}
