/*
 * Holds a private PublicnetConfigBLLInfo model for the relay settings and exposes no methods or
 * properties.
 */
using Evtavo.Platform.BLL.Screen.ScreenCtrl.PublicnetConfig.Model;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Platform.DAL.Player.Access.TaskArray;
using Evtavo.Platform.Model;

namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.PublicnetConfig
{
    public class PublicnetConfigBLL
    {
        //存储公网中转配置参数模型

        private PublicnetConfigBLLInfo _model;
    }
}
