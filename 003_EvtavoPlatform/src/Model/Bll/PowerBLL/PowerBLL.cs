/*
 * Fetches power-related settings and counts from a screen device, and writes one of them back, by
 * turning the callback-based access classes into blocking calls. Each fetch or set method starts
 * an asynchronous request whose success callback increments a local Flag and whose failure
 * callback sets it to 100. It then asks Helper.WaitForFlag.WaitForSomeFlag about that Flag and
 * returns data or 1 only when the helper reports true. The Count methods wrap these calls and turn
 * a null result or any exception into 0. Screen address, HTTPS port and token come from the
 * caller's ScreenProtoModel or from ScreenProtoStore by serial number.
 */
using System;
using System.Linq;
using Evtavo.Platform.Configs;
using Newtonsoft.Json.Linq;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.DAL.Player.Access.Power;
using Evtavo.Platform.DAL.Player.Access.TaskArray;
using Evtavo.Platform.DAL.Player.Access.FunctionListConfig;

namespace Evtavo.Platform.Model.Bll.PowerBLL
{
    /// <summary>
    /// 用电BLL(Power)
    /// </summary>
    public class PowerBLL
    {
        /// <summary>
        /// Single shared instance, created lazily by GetInstance.
        /// </summary>
        private static PowerBLL _instance;
        private PowerBLL()
        {
        }

        /// <summary>
        /// 获取PowerBLL实例
        /// </summary>
        /// <returns> PowerBLL </returns>
        public static PowerBLL GetInstance()
        {
            // The first call creates the instance, and every later call returns that same object.
            if (_instance == null)
            {
                _instance = new PowerBLL();
            }

            return _instance;
        }

        /// <summary>
        /// 获取设备可支持功能配置
        /// </summary>
        /// <param name="scModel"> 屏对象 </param>
        /// <returns> 设备可支持功能配置 </returns>
        public SupportedFunctionConfig GetProductDeviceModel(ScreenProtoModel scModel)
        {
            // Starts as an empty config, so a success callback carrying a null payload still
            // yields a non-null, empty result.
            SupportedFunctionConfig ResPdm = new SupportedFunctionConfig();
            var Flag = 0;
            FunctionListConfig flc = new FunctionListConfig();
            // The lambdas capture Flag, and the same variable is then passed by ref to the waiter,
            // so callback updates are visible to it.
            flc.GetFunctionListConfig(scModel.Sn, (r) =>
            {
                if (r.t != null)
                {
                    ResPdm = r.t;
                }
                Flag++;
            }, (r) =>
            {
                // The failure path sets a value different from the 1 waited on, rather than
                // incrementing.
                Flag = 100;
            }, scModel.Ip, scModel.TerminalEntrancePortHttps, scModel.token);
            var a = Helper.WaitForFlag.WaitForSomeFlag(1, ref Flag) ? 1 : 0;
            // Null signals a failed or unfinished request; a non-null value may still be the empty
            // default.
            return a > 0 ? ResPdm : null;
        }


        /// <summary>
        /// 获取本地用电
        /// </summary>
        /// <param name="Sn"> Sn </param>
        /// <returns>本地用电</returns>
        public PowerLocalModel GetPowerLocalModel(string Sn)
        {
            var ResLM = new PowerLocalModel();
            var Flag = 0;
            // Looks up connection details by serial number, so a screen missing from the store
            // makes the sc member reads throw here.
            ScreenProtoModel sc = ScreenProtoStore.GetInstance().GetScreen(Sn);
            var pc = new PowerControl();
            pc.GetPowerControl(Sn, (r) =>
            {
                if (r.t != null)
                {
                    ResLM = r.t;
                }
                Flag++;
            }, (r) =>
            {
                Flag = 100;
            }, null, sc.Ip, sc.TerminalEntrancePortHttps, sc.token);
            var a = Helper.WaitForFlag.WaitForSomeFlag(1, ref Flag) ? 1 : 0;
            return a > 0 ? ResLM : null;
        }


        /// <summary>
        /// 获取本地用电列表数量
        /// </summary>
        /// <param name="Sn">Sn</param>
        /// <returns>本地用电列表数量</returns>
        public int GetPowerLocalModelCount(string Sn)
        {
            try
            {
                var DataModel = GetPowerLocalModel(Sn);
                if (DataModel == null) return 0;
                // Counts the top-level Data entries only; an exception, for example from Data
                // being unset, is caught below and gives 0.
                return DataModel.Data.Count;
            }
            catch (Exception e)
            {
                return 0;
            }
        }
        /// <summary>
        /// 获取功能用电
        /// </summary>
        /// <param name="Sn"> Sn </param>
        /// <returns>功能用电</returns>
        public FunctionModel GetFunctionModel(string Sn)
        {
            var ResLM = new FunctionModel();
            var Flag = 0;
            PowerControl pc = new PowerControl();
            // Unlike the local-power call, no IP, port or token is passed, only the serial number.
            pc.GetFunctionPowerControl(Sn, (r) =>
            {
                if (r.t != null)
                {
                    ResLM = r.t;
                }
                Flag++;
            }, (r) =>
            {
                Flag = 100;
            }, null);
            var a = Helper.WaitForFlag.WaitForSomeFlag(1, ref Flag) ? 1 : 0;
            return a > 0 ? ResLM : null;
        }


        /// <summary>
        /// 获取功能用电列表数量
        /// </summary>
        /// <param name="Sn">Sn</param>
        /// <returns>功能用电列表数量</returns>
        public int GetFunctionModelCount(string Sn)
        {
            try
            {
                var DataModel = GetFunctionModel(Sn);
                if (DataModel == null) return 0;
                // Sums the inner list sizes across all entries; for example, entries holding 3 and
                // 2 index states give 5.
                var Count = DataModel.Data.Sum(x => x.UpdatePowerIndexStates.Count);
                return Count;
            }
            catch (Exception e)
            {
                return 0;
            }
        }
        /// <summary>
        /// 设置本地用电
        /// </summary>
        /// <param name="Sn">Sn</param>
        /// <param name="plm">本地用电</param>
        /// <returns>1 成功，0 失败</returns>
        public int SetPowerLocalModel(string Sn, PowerLocalModel plm)
        {
            var ResLM = new PowerLocalModel();
            var Flag = 0;
            ScreenProtoModel sc = ScreenProtoStore.GetInstance().GetScreen(Sn);
            var pc = new PowerControl();
            // Only completion matters here, so the success callback ignores the response body.
            pc.SetPowerControl(Sn, plm, (r) =>
            {
                Flag++;
            }, (r) =>
            {
                Flag = 100;
            }, null, sc.Ip, sc.TerminalEntrancePortHttps, sc.token);
            var a = Helper.WaitForFlag.WaitForSomeFlag(1, ref Flag) ? 1 : 0;
            // Returns 1 when the waiter reports success and 0 otherwise, matching the documented
            // contract.
            return a;
        }
        public int SolidPowerCount(string sn)
        {
            try
            {
                ScreenProtoModel stm = ScreenProtoStore.GetInstance().GetScreen(sn);
                // Runs a task-list request for the manual solid-power command against the sensor
                // config endpoint and returns the parsed task model, or null.
                TaskModelT<SolidPowerModel> solidPowerModel = CommandT<SolidPowerModel>.TaskListExecute(stm.Sn, (byte)DAL.Player.Access.Common.CommandModel.MANUAL_SolidPower, "MANUAL_SOLIDPOWER", "/terminal/core/v1/sensor/config", stm.Ip, stm.TerminalEntrancePortHttps, stm.token, null, 100, 100);

                if (solidPowerModel != null && solidPowerModel.IsSuccess)
                {
                    // The response may hold several tasks, so the first entry of the matching type
                    // is picked.
                    var item = solidPowerModel.TaskArray.FirstOrDefault(x => x.Type == "MANUAL_SOLIDPOWER");
                    if (item != null)
                    {
                        // The count comes from the nested payload list of that task entry.
                        return item.Data.Data.Count;
                    }
                }
                return 0;
            }
            catch (Exception)
            {
                // Any exception, including a screen missing from the store, yields 0 rather than
                // propagating.
                return 0;
            }
        }
    }
}
