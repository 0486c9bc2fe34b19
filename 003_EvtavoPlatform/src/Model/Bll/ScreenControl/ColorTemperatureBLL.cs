/*
 * Sets and reads a screen's color temperature through one shared ScreenProperties object and turns
 * its callback results into values the caller can use directly. Each method starts an asynchronous
 * request and then blocks the calling thread until a callback changes a local flag or a wait limit
 * runs out. The batch setter returns a result entry for each screen that failed or did not answer.
 * The single-screen methods return status codes instead.
 */
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.DAL.Player.Access.ScreenProperties;
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper;
using Evtavo.ViPlex.Express.Views.ViewModel.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Evtavo.Platform.Model.Bll.ScreenControl
{
    /// <summary>
    /// 色温命令业务类
    /// </summary>
    public class ColorTemperatureBLL
    {


        /// <summary>
        /// 属性管理类
        /// </summary>
        private ScreenProperties screenProperties;

        /// <summary>
        /// The one shared instance. It is created on the first GetInstance call, and its
        /// ScreenProperties serves every later call.
        /// </summary>
        private static ColorTemperatureBLL _instance;
        /// <summary>
        /// 私有构造
        /// </summary>
        private ColorTemperatureBLL()
        {
            screenProperties = new ScreenProperties();
        }

        /// <summary>
        /// 单例模式
        /// </summary>
        public static ColorTemperatureBLL GetInstance(string tableName = null)
        {
            // Later calls return the same object, so every caller shares one ScreenProperties.
            if (_instance == null)
            {
                _instance = new ColorTemperatureBLL();
            }
            return _instance;
        }

        /// <summary>
        /// 设置一批屏色温
        /// </summary>
        public List<ScreenSetResult> SetColorTemperatures(ObservableCollection<ScreenProtoModel> screenList, int colorTemp)
        {
            // Holds only failed or unanswered screens. An empty list returned from here means
            // every screen succeeded.
            var SnList = new List<ScreenSetResult>();
            List<string> SuccessSnList = new List<string>();  //成功 SN 集合
            // Counts callbacks of either kind, so it reaches screenList.Count once every screen
            // has answered.
            int Flag = 0;
            foreach (var item in screenList)   //循环设置色温属性
            {
                // Each callback captures its own loop item, so a failure entry carries the state,
                // alias, IP and SN of the screen that failed.
                screenProperties.SetColorTemperature(item.Sn, colorTemp,
                                    res =>
                                    {
                                        Flag++;
                                        SuccessSnList.Add(item.Sn);
                                    },
                                    fres =>
                                    {
                                        SnList.Add(new ScreenSetResult() { State = item.State, Name = item.Alias, Ip = item.Ip, Reason = ErrorCodeConvertToInfo.GetInfo(fres.ErrorCode), Sn = item.Sn });
                                        Flag++;
                                    }, item.Ip,
                item.TerminalEntrancePortHttps,item.token);
            }
            // Blocks until Flag matches the number of screens or WaitForSomeFlag gives up and
            // returns false.
            bool Isbool= WaitForFlag.WaitForSomeFlag(screenList.Count, ref Flag);
            if (!Isbool)
            {

                // After an incomplete wait, a screen with no success entry and no failure entry
                // gets the text for error code 4. For example, with three screens where A
                // succeeds, B fails and C is silent, the result holds B with its own error text
                // and C with code 4.
                foreach (var item in screenList)
                {
                    if (SuccessSnList.FirstOrDefault(x => x == item.Sn) == null)
                    {

                        if (SnList.FirstOrDefault(x => x.Sn == item.Sn) == null)
                        {
                            SnList.Add(new ScreenSetResult() { State = item.State, Name = item.Alias, Ip = item.Ip, Reason = ErrorCodeConvertToInfo.GetInfo(4), Sn = item.Sn });
                        }
                    }
                }
            }
            return SnList;
        }

        /// <summary>
        /// 设置单个屏模型属性
        /// </summary>
        public int SetColorTemperature(ScreenProtoModel scModel, int colorTemp)
        {
            // Stays 0 while the request is pending, becomes 1 on success and becomes -1 on
            // failure.
            int ColorTemperatureFlag = 0;

            screenProperties.SetColorTemperature(scModel.Sn, colorTemp,
                                    res =>
                                    {
                                        ColorTemperatureFlag = 1;
                                    },
                                    fres =>
                                    {
                                        ColorTemperatureFlag = -1;
                                    }, scModel.Ip,
                scModel.TerminalEntrancePortHttps, scModel.token);

            // Polls at most AsynchronousWaitingTimes times with AsynchronousWaitingStep between
            // checks, so the longest wait is their product.
            for (int i = 0; i < GlobalVariable.AsynchronousWaitingTimes; i++)
            {
                System.Threading.Thread.Sleep(GlobalVariable.AsynchronousWaitingStep);
                if (ColorTemperatureFlag != 0)
                {
                    return ColorTemperatureFlag;
                }
            }
            // A timeout is reported as -1, the same as a failure.
            return -1;
        }

        /// <summary>
        /// 获取 单个屏幕 色温
        /// </summary>
        /// <param name="resColorTemperature">屏幕色温 默认 -1</param>
        /// <returns>操作成功 1 ,操作失败 -1 ,操作超时 -2 </returns>
        public int GetColorTemperature(ScreenProtoModel scModel, ref int resColorTemperature)
        {
            // The value copied out when the request fails.
            int ResColorTemperature = -1;
            int ColorTemperatureFlag = 0;
            screenProperties.GetColorTemperature(scModel.Sn,
                                    res =>
                                    {
                                        // The reply value is turned into text and parsed as an
                                        // integer.
                                        ResColorTemperature = Convert.ToInt32(res.t.ToString());
                                        ColorTemperatureFlag = 1;
                                    },
                                    fres =>
                                    {
                                        ColorTemperatureFlag = -1;
                                    }, scModel.Ip,
                scModel.TerminalEntrancePortHttps, scModel.token);

            for (int i = 0; i < GlobalVariable.AsynchronousWaitingTimes; i++)
            {
                System.Threading.Thread.Sleep(GlobalVariable.AsynchronousWaitingStep);
                if (ColorTemperatureFlag != 0)
                {
                    // Written on success and on failure, where it is -1. On timeout the caller's
                    // variable keeps its old value.
                    resColorTemperature = ResColorTemperature;
                    return ColorTemperatureFlag;
                }
            }
            return -2;
        }
    }
}
