/*
 * Wraps device calls for source output mode, resolution, south mode, source switching, zoom and
 * HDMI/EDID timing into blocking methods that return plain results. Each method resolves the
 * screen by serial number through ScreenProtoStore to get its IP, HTTPS entrance port and token.
 * It then starts an asynchronous request whose callbacks change a local Flag, and blocks in
 * WaitForFlag.WaitForSomeFlag until the expected count is reached. Success callbacks add one per
 * expected reply, and most error callbacks overwrite Flag with 100. The single instance comes from
 * GetInstance, whose constructor also creates the static HDMIConfigDAL used by the HDMI/EDID
 * methods.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Linq;
using System.Windows;
using Evtavo.Platform.DAL.Player.Access.ScreenControl;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Helper;
using Evtavo.Platform.DAL.Player.Access.TaskArray;
using Evtavo.Platform.DAL.Player.Access.AdvancedFeature;
using Evtavo.Platform.DAL.Player.Access.Common;
using static Evtavo.Platform.DAL.Player.Access.AdvancedFeature.AdvanceFeatureManager;

namespace Evtavo.Platform.Model.Bll.ScreenControl
{
    /// <summary>
    /// BLL视频源
    /// </summary>
    public class VideoSourceBLL
    {
        /// <summary>
        /// Created on the first GetInstance call and reused after that.
        /// </summary>
        private static VideoSourceBLL _instance;
        /// <summary>
        /// This field is static but is assigned in the private constructor, so it is set only once
        /// GetInstance has built the instance; every HDMI/EDID method below goes through it.
        /// </summary>
        private static HDMIConfigDAL ConfigDAL;

        private VideoSourceBLL()
        {
            ConfigDAL = new HDMIConfigDAL();
        }
        public static VideoSourceBLL GetInstance()
        {
            if (_instance == null)
            {
                _instance = new VideoSourceBLL();
            }

            return _instance;
        }
        /// <summary>
        /// 查询信源输出类型 DVI OR HDMI
        /// </summary>
        /// <param name="sn"></param>
        /// <returns></returns>
        public string GetDVIandHDMI(string sn)
        {
            // The lambda captures Flag, so the ref passed to WaitForSomeFlag is the same variable
            // the callback increments, and the wait can observe the reply.
            int Flag = 0;

            string resstr = null;
            // This read sends Action 5; SwitchDVIandHDMI writes with Action 4, using the same Type
            // and endpoint.
            TaskItem item = new TaskItem { Action = 5, Type = "POLICY_SOURCE_OUT_MODE" };
            var tarr = new TaskArrayModel
            {
                TaskArray = new List<TaskItem> { item }
            };
            // Precondition: sn must resolve to a screen here, because the model's Sn, Ip, port and
            // token are read directly to address the request.
            var model = ScreenProtoStore.GetInstance().GetScreen(sn);
            CommandHttp.TaskArrayExecute_Get(model.Sn, tarr, (TaskArrayModel res) =>
           {
               // FirstOrDefault yields null if the reply lacks a POLICY_SOURCE_OUT_MODE item, and
               // reading Data then throws inside the callback, so Flag never increments and the
               // call returns null after the wait.
               resstr = res.TaskArray.FirstOrDefault(x => x.Type == "POLICY_SOURCE_OUT_MODE").Data.currentSourceOutMode;
               Flag++;
           }, "/terminal/core/v1/video/source/output/mode", model.Ip, model.TerminalEntrancePortHttps, model.token);

            // A failed wait and a reply whose mode is null both come back as null, so callers
            // cannot tell the two apart.
            if (!WaitForFlag.WaitForSomeFlag(1, ref Flag))
            {
                return null;
            }
            else
            {
                return resstr;
            }
        }

        /// <summary>
        ///  切换信源输出类型
        /// </summary>
        /// <param name="sn"></param>
        /// <returns></returns>
        public int SwitchDVIandHDMI(string sn,string off)
        {
            int Flag = 0;
          

            // Data is built as an ExpandoObject so it serialises with the single
            // currentSourceOutMode field.
            dynamic res = new ExpandoObject();
         
            res.currentSourceOutMode = off;

           
            TaskItem item = new TaskItem { Action = 4, Type = "POLICY_SOURCE_OUT_MODE", Data = res };
            var tarr = new TaskArrayModel
            {
                TaskArray = new List<TaskItem> { item }
            };
            var model = ScreenProtoStore.GetInstance().GetScreen(sn);
            // The reply body is ignored; any success callback counts as done.
            CommandHttp.TaskArrayExecute_Set(model.Sn, tarr, (TaskArrayModel res2) =>
            {
                Flag++;
            }, "/terminal/core/v1/video/source/output/mode", model.Ip, model.TerminalEntrancePortHttps, model.token);

            // Returns -1 if the single increment was not seen and 1 otherwise; the device's reply
            // content plays no part.
            if (!WaitForFlag.WaitForSomeFlag(1, ref Flag))
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }


        /// <summary>
        /// 设置分辨率信息
        /// </summary>
        /// <param name="sn">设备Sn</param>
        /// <param name="display"></param>
        /// <returns></returns>
        public int SetDisplay(string sn ,string display)
        {
            int Flag = 0;
            var model = ScreenProtoStore.GetInstance().GetScreen(sn);
            var DAL = new AdvanceFeatureManager();  
            // This always targets the HDMI display model, and the display string is forwarded
            // unchanged as the resolution value.
            DAL.SetResolution(sn, new ResulutionData { DisPlayModel = DisPlayModels.HDMI, ResolutionValue = display }, (ResultInfo<object> res) =>
            {
                Flag++;
            }, (ResultInfo<object> obj) =>
            {
                // Errors set Flag to 100 instead of incrementing it, a value the success path
                // never produces; every AdvanceFeatureManager call in this class uses the same
                // marker.
                Flag = 100;
            }, null, model.Ip, model.TerminalEntrancePortHttps, model.token);
            if (!WaitForFlag.WaitForSomeFlag(1, ref Flag))
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// 设置分辨率(自定义设置)
        /// </summary>
        /// <param name="sn">设备Sn</param>
        /// <param name="w">宽度</param>
        /// <param name="h">高度</param>
        /// <returns></returns>
        public int SetCustomDisplay(string sn, int w, int h)
        {
            int Flag = 0;

            var model = ScreenProtoStore.GetInstance().GetScreen(sn);
            // The width and height are sent as given, with no range check at this level.
            var DAL = new AdvanceFeatureManager();
            //DisplayMode 默认1
            DAL.SetCustomResolution(sn, new CustomResolution { DisplayMode = 1, Width = w, Height = h }, (ResultInfo<object> res) =>
            {
                Flag++;
            }, (ResultInfo<object> obj) =>
            {
                Flag = 100;
            }, null, model.Ip, model.TerminalEntrancePortHttps, model.token);
            if (!WaitForFlag.WaitForSomeFlag(1, ref Flag))
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }


        /// <summary>
        /// 推荐分辨率
        /// </summary>
        /// <param name="sn"></param>
        /// <returns></returns>
        public RecCustomResolution SetRecCustomDisplay(string sn, int w, int h, bool ismmediatelySetUp =false)
        {
            // Stays null if neither callback has run by the time the wait ends.
            RecCustomResolution ResultModel = null;
           
            int Flag = 0;

            var model = ScreenProtoStore.GetInstance().GetScreen(sn);
            var DAL = new AdvanceFeatureManager();
            DAL.SetRecCustomResolution(sn,new RecCustomResolution { Width = w, Height = h,ImmediatelySetUp = ismmediatelySetUp}, (ResultInfo<RecCustomResolution> res) =>
            {
                // The device error code is copied onto the returned model, so callers read success
                // and failure from one object; this relies on res.t being non-null.
                ResultModel = res.t;
                ResultModel.CustomResolutionErrorCode = res.ErrorCode;
                Flag++;
            }, (ResultInfo<object> obj) =>
            {
                // On error, a fresh model carries the error code and description, so the caller
                // still gets an object whenever the error callback has run.
                ResultModel = new RecCustomResolution();
                ResultModel.CustomResolutionErrorCode = obj.ErrorCode;
                ResultModel.Description = obj.Description;
                Flag = 100;
            }, null, model.Ip, model.TerminalEntrancePortHttps, model.token);

            // Both branches return ResultModel, so the wait result is unused; callers judge the
            // outcome from CustomResolutionErrorCode, or from null when no callback ran.
            if (!WaitForFlag.WaitForSomeFlag(1, ref Flag))
            {
                return ResultModel;
            }
            else
            {
                return ResultModel;
            }
        }


        /// <summary>
        /// 获取分辨率信息
        /// </summary>
        /// <param name="sn">设备Sn</param>
        /// <returns>返回当前分辨率信息</returns>
        public string GetDisplay(string sn)
        {
            string ResultModel = null;
            int Flag = 0;
            var model = ScreenProtoStore.GetInstance().GetScreen(sn);
            var DAL = new AdvanceFeatureManager();
            // Unlike some sibling calls, this one passes model.Sn rather than the raw sn argument.
            DAL.GetResolution(model.Sn, DisPlayModels.HDMI, (ResultInfo<string> res) =>
            {
                ResultModel = res.t;
                Flag++;
            }, (ResultInfo<object> obj) =>
            {
                Flag = 100;
            }, null, model.Ip, model.TerminalEntrancePortHttps, model.token);

            if (!WaitForFlag.WaitForSomeFlag(1, ref Flag))
            {
                // Null here means the wait failed; a successful reply can also carry a null t,
                // which is returned the same way.
                return null;
            }
            else
            {
                return ResultModel;
            }
        }


        /// <summary>
        /// 获取南向方式
        /// </summary>
        /// <param name="sn"></param>
        /// <returns></returns>
        public VideoSouthMode GetVideoSouthMode(string sn)
        {
            VideoSouthMode mode = null;
            int Flag = 0;
            var model = ScreenProtoStore.GetInstance().GetScreen(sn);
            var DAL = new AdvanceFeatureManager();
            DAL.GetVideoSouthMode(sn, (ResultInfo<VideoSouthMode> res) =>
            {
                mode = res.t;
                Flag++;
            }, (ResultInfo<object> obj) =>
            {
                Flag = 100;
            }, null, model.Ip, model.TerminalEntrancePortHttps, model.token);
            if (!WaitForFlag.WaitForSomeFlag(1, ref Flag))
            {
                return null;
            }
            else
            {
                return mode;
            }
        }

        /// <summary>
        /// 设置南向
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public int SetVideoSouthMode(string sn,VideoSouthModes mode)
        {
            int Flag = 0;
            var model = ScreenProtoStore.GetInstance().GetScreen(sn);
            var DAL = new AdvanceFeatureManager();
            DAL.SetVideoSouthMode(sn, mode, (ResultInfo<object> res) =>
            {
                Flag++;
            }, (ResultInfo<object> obj) =>
            {
                Flag = 100;
            }, null, model.Ip, model.TerminalEntrancePortHttps, model.token);
            if (!WaitForFlag.WaitForSomeFlag(1, ref Flag))
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

     

        /// <summary>
        /// 切换信源
        /// </summary>
        /// <returns></returns>
        public int SwitchSource(string sn, int sourceNum)
        {
            int Flag = 0;

            var model = ScreenProtoStore.GetInstance().GetScreen(sn);
            var DAL = new AdvanceFeatureManager();
            DAL.SwitchSource(sn, sourceNum, (ResultInfo<object> res) =>
            {
                Flag++;
            }, (ResultInfo<object> obj) =>
            {
                Flag = 100;
            }, null, model.Ip, model.TerminalEntrancePortHttps, model.token);
            if (!WaitForFlag.WaitForSomeFlag(1, ref Flag))
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }


        /// <summary>
        /// 获取视频缩放模式
        /// </summary>
        /// <returns></returns>
        public int GetVideoZoom(string sn)
        {

            int Flag = 0;
            // -1 is both the timeout result and the result when the reply has no payload, because
            // scaleMode changes only when res.t is non-null.
            int scaleMode = -1;
            var model = ScreenProtoStore.GetInstance().GetScreen(sn);

            var DAL = new AdvanceFeatureManager();
            DAL.GetVideoZoom(sn, (ResultInfo<VideoZoomDate> res) =>
            {
                if (res.t != null)
                {
                    scaleMode = res.t.scaleMode;
                }

                Flag++;
            }, (ResultInfo<object> obj) =>
            {
                Flag = 100;
            }, null, model.Ip, model.TerminalEntrancePortHttps, model.token);
            if (!WaitForFlag.WaitForSomeFlag(1, ref Flag))
            {
                return -1;
            }
            else
            {
                return scaleMode;
            }
        }

        /// <summary>
        /// 开启或关闭视频缩放
        /// </summary>
        /// <returns></returns>
        public int SetOnOrCloseZoom(string sn, int status)
        {
            int Flag = 0;
            var model = ScreenProtoStore.GetInstance().GetScreen(sn);
            var DAL = new AdvanceFeatureManager();
            // The success callback here takes a plain object instead of a ResultInfo, and its
            // content is not inspected.
            DAL.SetOnOrCloseZoom(sn, status, (object res) =>
            {
                Flag++;
            }, (ResultInfo<object> obj) =>
            {
                Flag = 100;
            }, null, model.Ip, model.TerminalEntrancePortHttps, model.token);
            if (!WaitForFlag.WaitForSomeFlag(1, ref Flag))
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// 获取屏体显示配置(动态库接口)
        /// </summary>
        /// <returns></returns>
        public AdvanceFeatureManager.DisplayInfo GetScreenDisplayInfo(string sn)
        {

            // Stays null unless the success callback assigns the reply payload.
            DisplayInfo info = null;
            int Flag = 0;
            var model = ScreenProtoStore.GetInstance().GetScreen(sn);
            var DAL = new AdvanceFeatureManager();
            DAL.GetScreenDisplayInfo(sn, (ResultInfo<DisplayInfo> res) =>
            {
                info = res.t;
                Flag++;
            }, (ResultInfo<object> obj) =>
            {
                Flag = 100;
            }, null, model.Ip, model.TerminalEntrancePortHttps, model.token);
            if (!WaitForFlag.WaitForSomeFlag(1, ref Flag))
            {
                return null;
            }
            else
            {
                return info;
            }
        }


        /// <summary>
        /// 获取支持的分辨率
        /// </summary>
        /// <param name="sn">设备Sn</param>
        /// <returns></returns>
        public List<string> GetAllDisplay(string sn)
        {
            // Starts as an empty list, so a reply with zero entries returns an empty list rather
            // than null.
            List<string> ResultModel = new List<string>();
           
            int Flag = 0;
            var model = ScreenProtoStore.GetInstance().GetScreen(sn);
            var DAL = new AdvanceFeatureManager();
            DAL.GetSupportedResolution(sn, DisPlayModels.HDMI, (ResultInfo<List<string>> res) =>
            {
                // Example: t with 3 entries replaces the list and sets Flag to 1; an empty t sets
                // Flag to 1 and keeps the empty list; a null t matches neither branch, so this
                // callback never reaches the awaited count.
                if (res.t?.Count>0)
                {
                    ResultModel = res.t;
                    Flag++;
                }
                if (res.t?.Count == 0)
                {
                    Flag++;
                }
               
            }, (ResultInfo<object> obj) =>
            {
                Flag = 100;
            }, null, model.Ip, model.TerminalEntrancePortHttps, model.token);

            if (!WaitForFlag.WaitForSomeFlag(1, ref Flag))
            {
                return null;
            }

            else
            {
                return ResultModel;
            }
        }


        /// <summary>
        /// 获取视频源配置信息
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="resultOutModel"></param>
        /// <returns>1---成功 -1---超时  0---返回码错误 -2---该设备不支持视频源设置</returns>
        public int GetConfigData(string sn, ref HDMIConfigData resultOutModel)
        {
            // These defaults are replaced only by the callbacks; the result is copied out of them
            // solely after a successful wait.
            AccessHDMIConfigData ResultModel = new AccessHDMIConfigData();
            EDIDConfig TempEDID = new EDIDConfig();
            int Flag = 0;
            int ResCode = 0;
            var model = ScreenProtoStore.GetInstance().GetScreen(sn);
            // The EDID read is started only from inside the HDMI success callback, so the two
            // requests run in sequence and Flag reaches 2 only when both replies have arrived.
            ConfigDAL.GetHDMIConfig(sn, (ResultInfo<AccessHDMIConfigData> res) =>
            {
                if (res != null)
                {
                    ResultModel = res.t;
                    Flag++;

                    // This callback's error handler is empty, so an EDID failure leaves Flag at 1,
                    // short of the 2 awaited, and ResCode stays 0, giving -1.
                    ConfigDAL.GetEDIDConfig(sn, (ResultInfo<EDIDConfig> ress) =>
                    {
                        if (ress != null)
                        {
                            TempEDID = ress.t;
                            Flag++;
                        }
                    }, (ResultInfo<object> errorResult) =>
                    {
                    }, null, model.Ip, model.TerminalEntrancePortHttps, model.token);
                }

            }, (ResultInfo<object> errorResult) =>
            {
                // The error handling is posted to the WPF dispatcher, so Flag and ResCode change
                // only when the UI thread processes that work item.
                Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    Flag = 100;
                    // Error code 36 maps to -2, the not-supported result in the return table; any
                    // other error falls through to -1.
                    if (errorResult.ErrorCode == 36)
                    {
                        ResCode = -2;
                    }
                });
            }, null, model.Ip, model.TerminalEntrancePortHttps, model.token);

            if (!WaitForFlag.WaitForSomeFlag(2, ref Flag))
            {
                if (ResCode == -2)
                {
                    return -2;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                // Copies field by field into the caller's object, which must be non-null;
                // ResultModel.Conditions and ResultModel.Source must also be non-null, since they
                // are read directly.
                resultOutModel.EDIDConfigData = TempEDID;
                // Conditions and Source get new instances, so editing these two on resultOutModel
                // does not touch the DAL result, while the other fields are assigned directly.
                resultOutModel.Conditions = new ObservableCollection<TimingCondition>(ResultModel.Conditions);
                resultOutModel.Type = ResultModel.Type;
                resultOutModel.Source = new DAL.Player.Access.Source { Platform = ResultModel.Source.Platform, Type = ResultModel.Source.Type };
                resultOutModel.VideoMode = ResultModel.VideoMode;
                resultOutModel.VideoSource = ResultModel.VideoSource;
                resultOutModel.IsScale = ResultModel.IsScale;
                resultOutModel.OffsetX = ResultModel.OffsetX;
                resultOutModel.OffsetY = ResultModel.OffsetY;
                return 1;

            }
        }


        /// <summary>
        /// 设置HDMI时序（2005版本）
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="configData"></param>
        /// <returns>1---成功 0---超时 </returns>
        public int SetHDMIConfigData(string sn, HDMIConfigData configData)
        {
            int Flag = 0;
            var model = ScreenProtoStore.GetInstance().GetScreen(sn);
            // Sends only the timing configuration; SetConfigData sends the same request and adds
            // the EDID write.
            ConfigDAL.SetHDMIConfig(sn, configData, (ResultInfo<object> res) =>
            {
                Flag++;
            }, (ResultInfo<object> errorResult) =>
            {
                Flag = 100;
            }, null, model.Ip, model.TerminalEntrancePortHttps, model.token);

            // Returns 0, not -1, when the wait fails, which matches this method's return table.
            return WaitForFlag.WaitForSomeFlag(1, ref Flag) ? 1 : 0;
        }

        /// <summary>
        /// 设置HDMI时序下发（2010版本）
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="configData"></param>
        /// <returns>1---成功 0---超时 </returns>
        public int SetConfigData(string sn, HDMIConfigData configData)
        {
            int Flag = 0;
            var model = ScreenProtoStore.GetInstance().GetScreen(sn);
            // Both writes start one after the other without waiting for each other, and each
            // success adds 1. Example: HDMI succeeds → 1, EDID succeeds → 2, the wait for 2 is met
            // and the method returns 1.
            ConfigDAL.SetHDMIConfig(sn, configData, (ResultInfo<object> res) =>
            {
                Flag++;
            }, (ResultInfo<object> errorResult) =>
            {
                Flag = 100;
            }, null, model.Ip, model.TerminalEntrancePortHttps, model.token);

            //下发EDID配置
            ConfigDAL.SetEDIDConfig(sn, configData.EDIDConfigData, (ResultInfo<object> res) =>
            {
                Flag++;
            }, (ResultInfo<object> errorResult) =>
            {
                // An error from either write overwrites Flag with 100, including any count the
                // other write has already added.
                Flag = 100;
            }, null, model.Ip, model.TerminalEntrancePortHttps, model.token);

            // Success needs both increments; as in SetHDMIConfigData, failure is reported as 0.
            return WaitForFlag.WaitForSomeFlag(2, ref Flag) ? 1 : 0;
        }


        /// <summary>
        /// 设置HDMI时序下发（2000版本的T2和T580适用）
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="EDIDConfigData"></param>
        /// <returns>1---成功 0---超时 </returns>
        public int SetConfigDataForTU(string sn, EDIDConfig EDIDConfigData)
        {
            // Only the EDID part of the configuration is sent, so a single increment is awaited.
            int Flag = 0;
            var model = ScreenProtoStore.GetInstance().GetScreen(sn);

            //下发EDID配置
            ConfigDAL.SetEDIDConfig(sn, EDIDConfigData, (ResultInfo<object> res) =>
            {
                Flag++;
            }, (ResultInfo<object> errorResult) =>
            {
                Flag = 100;
            }, null, model.Ip, model.TerminalEntrancePortHttps, model.token);

            // Returns 1 when the single EDID success is seen and 0 otherwise.
            return WaitForFlag.WaitForSomeFlag(1, ref Flag) ? 1 : 0;
        }
    }
}
