/*
 * Sends screen-property, login, white-balance, monitoring and user-info requests to a device named
 * by its serial number. Each method maps caller types into private payload classes and builds an
 * ObjectRequest carrying function, command and command-type codes plus success and error lambdas.
 * It then adds the request to that device's RequestQueue and returns it as the handle. Without a
 * queue it reports error code 18 through onError at once and returns null. Typed replies are
 * converted into public types where needed before onSuccess runs. The gateway overloads send
 * through TerminalRequest for one port and hand other ports to the queue overloads.
 */
using System;
using System.Collections.Generic;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Tcp;
using System.Runtime.Serialization;
using Evtavo.Platform.DAL.Player.Access.Model;

namespace Evtavo.Platform.DAL.Player.Access.ScreenProperties
{
    /// <summary>
    /// 屏体配置类
    /// </summary>
    public class ScreenProperties : IScreenProperties
    {
        /// <summary>
        /// Request payload listing the module names to delete; NeedDeleteLEDModels wraps it and
        /// DeleteSupportedLEDModelsByNames sends it.
        /// </summary>
        private class Conditions
        {
            /// <summary>
            /// 请求删除模组名字集合
            /// </summary>
            public string[] modelNames;

            public Conditions(string[] modelNames)
            {
                this.modelNames = modelNames;
            }
        }

        /// <summary>
        /// 请求删除模组结构
        /// </summary>
        private class NeedDeleteLEDModels
        {
            /// <summary>
            /// 删除类型
            /// </summary>
            public string type;               

            /// <summary>
            /// 请求删除模组名字集合
            /// </summary>
            public Conditions conditions;

            /// <summary>
            /// Pairs the deletion mode text with its conditions; DeleteSupportedLEDModelsByNames
            /// passes the literal DELETE_BY_NAMES as type.
            /// </summary>
            public NeedDeleteLEDModels(string type, Conditions conditions)
            {
                this.type = type;
                this.conditions = conditions;
            }
        }
        enum Type
        {
            /// <summary>
            /// 删除用户添加的
            /// </summary>
            DELETE_USER_ADDED=1,

            /// <summary>
            /// 按照指定名称删除
            /// </summary>
            DELETE_BY_NAMES=2
        }
        /// <summary>
        /// Wire-side ordering record, separate from the public LineOrder type of the same name in
        /// this namespace. Inside ScreenProperties the bare name LineOrder resolves to this nested
        /// class, which is why GetLedScreenConfiguration fully qualifies the public one.
        /// </summary>
        private class LineOrder
        {
            /// <summary>
            /// 0:Number, 1:Line_By_Line, 2:Pixels_Pixels
            /// </summary>
            public int order;

            /// <summary>
            /// X方向的偏移
            /// </summary>
            public int xOffset;

            /// <summary>
            /// Y方向的偏移
            /// </summary>
            public int yOffset;

            /// <summary>
            /// order holds the ordering code; every caller in this class passes zero for both
            /// xOffset and yOffset.
            /// </summary>
            public LineOrder(int order, int xOffset, int yOffset)
            {
                this.order = order;
                this.xOffset = xOffset;
                this.yOffset = yOffset;
            }
        }
        /// <summary>
        /// Screen configuration used in both directions: SetLedScreenConfiguration sends it and
        /// GetLedScreenConfiguration receives it as its reply type. It carries a single port
        /// configuration, not a list.
        /// </summary>
        private class ScreenConfig
        {
            public string model;

            public PortConfigs portConfigs;

            public ScreenConfig(string model, PortConfigs portConfigs)
            {
                this.model = model;
                this.portConfigs = portConfigs;
            }
        }
        /// <summary>
        /// Per-port unit layout nested in ScreenConfig; the set path always uses port id 1.
        /// </summary>
        private class PortConfigs
        {
            /// <summary>
            /// 端口号
            /// </summary>
            public int id;

            /// <summary>
            /// LED显示单元的数量（行）
            /// </summary>
            public int xCount;
            
            /// <summary>
            /// LED显示单元的数量（列)
            /// </summary>
            public int yCount;

            /// <summary>
            /// 每个接收卡带载的最大LED显示单元数量
            /// </summary>
            public int maxCount;

            /// <summary>
            /// 屏体显示单元排序情况
            /// </summary>
            public LineOrder lineOrder;

            public PortConfigs(int id,int xCount,int yCount,int maxCount,LineOrder lineOrder)
            {
                this.id = id;
                this.lineOrder = lineOrder;
                this.maxCount = maxCount;
                this.xCount = xCount;
                this.yCount = yCount;
            }
        }

        /// <summary>
        /// 显示屏模组信息
        /// </summary>
        private class Models
        {
            /// <summary>
            /// 模组名字
            /// </summary>
            public string name;

            /// <summary>
            /// 模组X方向的显示分辨率
            /// </summary> 
            public int xPixel;

            /// <summary>
            /// 模组Y方向的显示分辨率
            /// </summary>
            public int yPixel;

            /// <summary>
            /// 模组单元列数
            /// </summary>
            public int xCount;

            /// <summary>
            /// 模组单元行数
            /// </summary>
            public int yCount;
        }
    
        /// <summary>
        /// 支持的模组的结构
        /// </summary>
        private class ModelDescription
        {
            /// <summary>
            /// Module list shared by the module query reply and the add request;
            /// GetSupportedLEDModels treats a null list as empty.
            /// </summary>
            public List<Models> models;

            public ModelDescription(List<Models> models)
            {
                this.models = models;
            }
        }

        /// <summary>
        /// 获取到的模组温度信息结构
        /// </summary>
        private class Temps
        {
            /// <summary>
            /// 模组的X方向的端口号
            /// </summary>
            public int bx;

            /// <summary>
            /// 模组的Y方向的端口号
            /// </summary>
            public int by;

            /// <summary>
            /// 该模组的实际温度值
            /// </summary>
            public float value;
        }

        /// <summary>
        /// 屏体的模组温度描述
        /// </summary>
        private class ModelTemperature
        {
            /// <summary>
            /// 模组温度集合
            /// </summary>
            public List<Temps> temps;

            /// <summary>
            /// Wraps the temperature list returned by the monitoring query; GetLEDModelTemperatures
            /// reads a null temps list as no readings.
            /// </summary>
            public ModelTemperature(List<Temps> temps)
            {
                this.temps = temps;
            }
        }

        /// <summary>
        /// Address payload that both ModifyScreenUserInfo overloads fill field by field from
        /// ScreenUserInfo.RegisterAddress.
        /// </summary>
        public class RegisterAddress
        {
            public string country;//国家
            public string province;//省份
            public string city;//城市
            public string county;//区域
            public string address;
        }

        /// <summary>
        /// User-info payload for ModifyScreenUserInfo, carrying only the alias and the registered
        /// address.
        /// </summary>
        public class ScreenInfo
        {
            public string aliasName;//别名
            public RegisterAddress registerAddress;
            /// <summary>
            /// Takes an already-built RegisterAddress, so both ModifyScreenUserInfo overloads fill
            /// the address first.
            /// </summary>
            public ScreenInfo(string aliasName, RegisterAddress rAddress)
            {
                this.aliasName = aliasName;
                this.registerAddress = rAddress;
            }
        }

        /// <summary>
        /// 读卡文件配置结构
        /// </summary>
        [DataContractAttribute]
        private class ConfigScreenFile
        {
            /// <summary>
            /// Backing field for FileName. DataContract serialization picks up the property marked
            /// DataMember rather than this unmarked field, and writes it under the name fileName.
            /// </summary>
            private string _fileName; 

            [DataMember(Name = "fileName")]
            public string FileName
            {
                get
                {
                    return _fileName;
                }
                set
                {
                    _fileName = value;
                }
            }

            /// <summary>
            /// Assigns through the property so the serialized fileName member carries the value.
            /// </summary>
            public ConfigScreenFile(string fileName)
            {
                FileName = fileName;
            }
        }

        /// <summary>
        /// 设置LED屏体配置
        /// </summary>
        /// <param name="configuration">屏体配置结构，具体请参考LEDScreenConfiguration</param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        /// <returns></returns>
        public IRequest SetLedScreenConfiguration(string sn, LEDScreenConfiguration configuration, Action<ResultInfo<object>> ouSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            // One result object serves both callbacks. Success passes it on with t null, while the
            // error lambda first writes ErrorCode and Description onto it.
            ResultInfo<object> result = new ResultInfo<object>{ t = null, obj = obj, Sn = sn };
            // Requires configuration and its LineOrder to be non-null, because LineOrder.type is
            // read directly. The public ordering value is turned into the nested wire LineOrder
            // with both offsets set to zero.
            LineOrder lineOrder = new LineOrder(configuration.LineOrder.type, 0, 0);
            // Always targets port 1; the unit counts and the per-card maximum are copied as given,
            // with no range checks.
            PortConfigs portConfigs = new PortConfigs(1, configuration.XCount, configuration.YCount, configuration.MaxCount, lineOrder);
            ScreenConfig content = new ScreenConfig(configuration.ModelName, portConfigs);

            // Sent as a command under the screen-property function with the set-configuration
            // command type. The reply is typed object and ignored, so success only tells the
            // caller that the request was accepted.
            ObjectRequest<ScreenConfig, object> requester = new ObjectRequest<ScreenConfig, object>(
                (int)LbFunCode.SCREEN_PROPERTY, (int)LbCommandCode.COMMAND, (int)LbCommandType.SET_LED_SCREEN_CONFIGRATION, 0, content,
                (o, c) =>
                {
                    // The success lambda ignores both the reply object and the code c.
                    if (ouSuccess != null)
                    {
                        ouSuccess(result);
                    }
                },
                 (ErrorResult description, int errorCode) =>
                {
                    result.ErrorCode = errorCode;
                    if (onError != null)
                    {
                        if (description != null)
                        {
                            // Description is copied only when the device supplied an ErrorResult;
                            // otherwise it stays unset.
                            result.Description = description.errorDiscription;
                        }
                        onError(result);
                    }
                });
            // Looks up the request queue per serial number from the main business session manager;
            // a null queue means there is no session for that device.
            RequestQueue requestQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if(requestQueue!=null){
                 requestQueue.Add(requester);
                 return requester;
            }
            else{
                 // No-session path: reports error code 18 synchronously, during the call itself,
                 // and then returns null instead of a request handle.
                 result.ErrorCode=18;
                 result.Description="SetLedScreenConfiguration() no session.";
                 if(onError!=null){
                   onError(result);
                 }
                 return null;
            }
        }

        /// <summary>
        /// 获取LED屏体当前配置
        /// </summary>
        /// <param name="onSuccess">命令执行成功时的回调，回调参数t为屏体配置结构，类型LEDScreenConfiguration</param>
        /// <param name="onError">命令执行失败时的回调</param>
        /// <returns></returns>
        public IRequest GetLedScreenConfiguration(string sn, Action<ResultInfo<LEDScreenConfiguration>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)  
        {
            // Captured by the error lambda and reused in the no-session branch; each path assigns
            // a fresh ResultInfo to it before use.
            ResultInfo<object> error=null;
            ObjectRequest<object, ScreenConfig> requester = new ObjectRequest<object, ScreenConfig>(
               (int)LbFunCode.SCREEN_PROPERTY, (int)LbCommandCode.QUERY, (int)LbCommandType.GET_LED_SCREEN_CONFIGRATION, 0, null,
               (ScreenConfig o, int c) =>
               {
                   // Starts from the parameterless LEDScreenConfiguration, so any field the reply
                   // lacks stays at a null name, zero counts and a null LineOrder.
                   LEDScreenConfiguration new0 = new LEDScreenConfiguration();
                   PortConfigs new1 = new PortConfigs(1, 0, 0, 0, new LineOrder(0, 0, 0));
                   ScreenConfig new2 = new ScreenConfig("", new1);
                   new2 = o;
                   new0.ModelName = new2.model;
                   // Without portConfigs only the model name is filled. For example, a reply
                   // carrying model M and no port block yields M with counts 0, 0 and 0 and no
                   // LineOrder.
                   if (new2.portConfigs != null)
                   {
                       new0.XCount = new2.portConfigs.xCount;
                       new0.YCount = new2.portConfigs.yCount;
                       new0.MaxCount = new2.portConfigs.maxCount;
                       // Fully qualified because the nested private LineOrder would otherwise be
                       // chosen; this builds the public type that LEDScreenConfiguration exposes.
                       new0.LineOrder = new Evtavo.Platform.DAL.Player.Access.ScreenProperties.LineOrder();
                       if (new2.portConfigs.lineOrder != null)
                       {
                           // Only the order value comes back to the caller; the reply's x and y
                           // offsets are dropped.
                           new0.LineOrder.type = new2.portConfigs.lineOrder.order;
                       }
                       else
                       {
                           // A port block without ordering discards the LineOrder just created, so
                           // callers must handle a null LineOrder even when the counts are
                           // present.
                           new0.LineOrder = null;
                       }
                   }
                   // The caller's obj and sn pass through unchanged, so one shared callback can
                   // tell requests apart.
                   ResultInfo<LEDScreenConfiguration> result = new ResultInfo<LEDScreenConfiguration>{ t = new0, obj = obj, Sn = sn };
                   onSuccess(result);
               },
                (ErrorResult description, int errorCode) =>
                {
                    // Builds a new ResultInfo for each device error rather than reusing one
                    // object, and adds the device's description only when an ErrorResult arrived.
                    error = new ResultInfo<object> {t=null,obj = obj, Sn = sn, ErrorCode = errorCode };
                    if (description != null)
                    {
                        error.Description = description.errorDiscription;
                    }
                    onError(error);
                });
            RequestQueue requestQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (requestQueue != null)
            {
                requestQueue.Add(requester);
                return requester;
            }
            else
            {
                // No-session path: a fresh result with code 18 goes to onError synchronously and
                // the method returns null.
                error = new ResultInfo<object> { t = null, obj = obj, Sn = sn };
                error.ErrorCode = 18;
                error.Description = "GetLedScreenConfiguration() no session.";
                if (onError != null)
                {
                    onError(error);
                }
                return null;
            }
        }

        /// <summary>
        /// 获取支持的显示模组信息
        /// </summary>
        /// <param name="sn">LED屏体序列号</param>
        /// <param name="onSuccess">
        ///     命令执行成功时的回调，回调参数t为支持的模组描述的数组.
        ///     每个LEDModelDescription结构为：<br />
        ///          ModelName：模组名称<br />
        ///          XCount：该模组的列数<br />
        ///          YCount：该模组的行数<br />
        ///          XPixel：该模组X方向的显示分辨率<br />
        ///          YPixel：该模组Y方向的显示分辨率<br />
        /// </param>
        /// <param name="onError">命令执行失败时的回调</param>
        /// <returns></returns>
        public IRequest GetSupportedLEDModels(string sn, Action<ResultInfo<List<LEDModelDescription>>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> error=null;
            ObjectRequest<object, ModelDescription> requester = new ObjectRequest<object, ModelDescription>(
                (int)LbFunCode.SCREEN_PROPERTY, (int)LbCommandCode.QUERY, (int)LbCommandType.GET_LED_MODEL, 0, null,
               (ModelDescription o, int c) =>
               {
                   // With no onSuccess, the reply is not mapped at all.
                   if (onSuccess != null)
                   {
                       List<LEDModelDescription> new0 = new List<LEDModelDescription>();
                       ModelDescription new1 = new ModelDescription(new List<Models>());
                       // The reply replaces the empty placeholder; a null reply or a null models
                       // list still reaches onSuccess, as an empty list.
                       new1 = o;
                       if (new1 != null)
                       {
                           if (new1.models != null)
                           {
                               // Copies each entry in reply order, moving the lower-case wire
                               // fields to the public properties. For example, a model with name A
                               // and xPixel 128 becomes ModelName A and XPixel 128.
                               for (int i = 0; i < new1.models.Count; i++)
                               {
                                   LEDModelDescription new2 = new LEDModelDescription();
                                   new2.ModelName = new1.models[i].name;
                                   new2.XPixel = new1.models[i].xPixel;
                                   new2.YPixel = new1.models[i].yPixel;
                                   new2.XCount = new1.models[i].xCount;
                                   new2.YCount = new1.models[i].yCount;
                                   new0.Add(new2);
                               }
                           }
                       }
                       ResultInfo<List<LEDModelDescription>> result = new ResultInfo<List<LEDModelDescription>>{ t = new0, obj = obj, Sn = sn };
                       onSuccess(result);
                   }
               },
                (ErrorResult description, int errorCode) =>
                {
                    error = new ResultInfo<object> {t=null,obj = obj, Sn = sn, ErrorCode = errorCode };
                    if (description != null)
                    {
                        error.Description = description.errorDiscription;
                    }
                    onError(error);
                });
            RequestQueue requestQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (requestQueue != null)
            {
                requestQueue.Add(requester);
                return requester;
            }
            else
            {
                // The no-session result carries code 18 and the method name, set in a single
                // initializer before it goes to onError.
                error = new ResultInfo<object> {t=null,obj = obj, Sn = sn, ErrorCode = 18,Description="GetSupportedLEDModels() no session." };
                onError(error);
                return null;
            }
        }

        /// <summary>
        /// 添加显示模组信息
        /// </summary>
        /// <param name="modelList">模组描述集合</param>
        /// <param name="onSuccess">命令执行成功时的回调.</param>
        /// <param name="onError">命令执行失败时的回调</param>
        /// <returns></returns>
        public IRequest AddSupportedLEDModels(string sn, List<LEDModelDescription> modelList, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            // Shared by both callbacks as in SetLedScreenConfiguration; t stays null because the
            // add reply carries no data.
            ResultInfo<object> result = new ResultInfo<object> {t=null,obj = obj, Sn = sn };
            ModelDescription model = new ModelDescription(new List<Models>());
            // modelList must be non-null. Each LEDModelDescription becomes one Models entry in the
            // same order, and an empty list sends an empty models list.
            for (int i = 0; i < modelList.Count; i++)
            {
                Models mod = new Models();
                mod.name = modelList[i].ModelName;
                mod.xCount = modelList[i].XCount;
                mod.yCount = modelList[i].YCount;
                mod.xPixel = modelList[i].XPixel;
                mod.yPixel = modelList[i].YPixel;
                model.models.Add(mod);
            }
            // Uses the numeric command code 2 together with the GET_LED_MODEL command type, with
            // the collected model list as the body.
            ObjectRequest<ModelDescription, object> requester = new ObjectRequest<ModelDescription, object>(
               (int)LbFunCode.SCREEN_PROPERTY, 2, (int)LbCommandType.GET_LED_MODEL, 0, model,
               (object o, int c) =>
               {
                   if (onSuccess != null)
                   {
                       onSuccess(result);
                   }
               },
                (ErrorResult description, int errorCode) =>
                {
                    result.ErrorCode = errorCode;
                    if (description != null)
                    {
                        result.Description = description.errorDiscription;
                    }
                    onError(result);
                });
            RequestQueue requestQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (requestQueue != null)
            {
                requestQueue.Add(requester);
                return requester;
            }
            else
            {
                result.ErrorCode = 18;
                result.Description = "AddSupportedLEDModels() no session.";
                if (onError != null)
                {
                    onError(result);
                }
                return null;
            }
        }

        /// <summary>
        /// 按照名称删除显示模组
        /// </summary>
        /// <param name="names">模组名称集合</param>
        /// <param name="onSuccess">命令执行成功时的回调.</param>
        /// <param name="onError">命令执行失败时的回调</param>
        /// <returns></returns>
        public IRequest DeleteSupportedLEDModelsByNames(string sn, String[] names, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            // Shared by both callbacks; the error lambda writes the device's code and description
            // onto it.
            ResultInfo<object> result = new ResultInfo<object> { t = null, obj = obj, Sn = sn };
            // names goes into the payload unchanged, whether it holds duplicates, is empty or is
            // null.
            Conditions con = new Conditions(names);
            // The deletion mode is sent as the text DELETE_BY_NAMES inside NeedDeleteLEDModels.
            NeedDeleteLEDModels models = new NeedDeleteLEDModels("DELETE_BY_NAMES", con);
            // Shares its function, command and command-type codes with SetLedScreenConfiguration
            // and differs from it only in the payload.
            ObjectRequest<NeedDeleteLEDModels, object> requester = new ObjectRequest<NeedDeleteLEDModels, object>(
              (int)LbFunCode.SCREEN_PROPERTY, (int)LbCommandCode.COMMAND, (int)LbCommandType.SET_LED_SCREEN_CONFIGRATION, 0, models,
              (object o, int c) =>
              {
                  if (onSuccess != null)
                  {
                      onSuccess(result);
                  }
              },
               (ErrorResult description, int errorCode) =>
               {
                   result.ErrorCode = errorCode;
                   if (description != null)
                   {
                       result.Description = description.errorDiscription;
                   }
                   onError(result);
               });
            RequestQueue requestQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (requestQueue != null)
            {
                requestQueue.Add(requester);
                return requester;
            }
            else
            {
                result.ErrorCode = 18;
                result.Description = "DeleteSupportedLEDModelsByNames() no session.";
                if (onError != null)
                {
                    onError(result);
                }
                return null;
            }
        }

        /// <summary>
        /// 获取智能卡上的文件的屏体配置信息
        /// </summary>
        /// <param name="fileName">文件名称</param>
        /// <param name="onSuccess">命令执行成功时的回调.</param>
        /// <param name="onError">命令执行失败时的回调</param>
        /// <returns></returns>
        public IRequest AcceptCardFileScreenConfig(string sn, string fileName, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> result = new ResultInfo<object> {t=null,obj = obj, Sn = sn };
            // Wraps the file name so it serializes as a single fileName member.
            ConfigScreenFile configScreenFile = new ConfigScreenFile(fileName);
            // Issued as a command with the ACCEPT_RECIEVE_CARD type; success carries no data.
            ObjectRequest<ConfigScreenFile, object> requester = new ObjectRequest<ConfigScreenFile, object>(
              (int)LbFunCode.SCREEN_PROPERTY, (int)LbCommandCode.COMMAND, (int)LbCommandType.ACCEPT_RECIEVE_CARD, 0, configScreenFile,
              (object o, int c) =>
              {
                  if (onSuccess != null)
                  {
                      onSuccess(result);
                  }
              },
               (ErrorResult description, int errorCode) =>
               {
                   result.ErrorCode = errorCode;
                   if (description != null)
                   {
                       result.Description = description.errorDiscription;
                   }
                   // This method checks onError for null on both the device-error path and the
                   // no-session path.
                   if (onError != null)
                   {
                       onError(result);
                   }
               });
            RequestQueue requestQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (requestQueue != null)
            {
                requestQueue.Add(requester);
                return requester;
            }
            else
            {
                result.ErrorCode = 18;
                result.Description = "AcceptCardFileScreenConfig() no session.";
                if (onError != null)
                {
                    onError(result);
                }
                return null;
            }
        }

        /// <summary>
        /// 获取屏体曝光用户信息
        /// </summary>
        /// <param name="onSucess">命令执行成功时的回调，回调参数t为屏体用户信息，类型ScreenUserInfo</param>
        /// <param name="onError">命令执行失败时的回调</param>
        /// <returns></returns>
        public IRequest GetScreenUserInfo(string sn, Action<ResultInfo<ScreenUserInfo>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> error=null;
             // Queries under the BID_INFO function and command type with no request body; the
             // reply is read straight into the public ScreenUserInfo.
             ObjectRequest<object, ScreenUserInfo> requester = new ObjectRequest<object, ScreenUserInfo>(
                (int)LbFunCode.BID_INFO, (int)LbCommandCode.QUERY, (int)LbCommandType.BID_INFO, 0, null,
                (ScreenUserInfo o, int c) =>
                {
                     ScreenUserInfo new0 = o;
                    // A null reply calls neither callback, so the caller gets no notice for an
                    // empty response.
                    if (new0 != null)
                    {
                        ResultInfo<ScreenUserInfo> result = new ResultInfo<ScreenUserInfo>{ t = new0, obj = obj, Sn = sn };
                        if (onSucess != null)
                        {
                            onSucess(result);
                        }
                    }
                },
                 (ErrorResult description, int errorCode) =>
                 {
                     error = new ResultInfo<object> {t=null,obj = obj, Sn = sn, ErrorCode = errorCode };
                     if (description != null)
                     {
                         error.Description = description.errorDiscription;
                     }
                     onError(error);
                 });
            // Unlike the screen-property calls, the queue comes from
            // CommonUtils.FetchRequestQueueBy for the Lct login type.
            RequestQueue requestQueue = CommonUtils.FetchRequestQueueBy(sn, LoginType.Lct);
            if (requestQueue != null)
            {
                requestQueue.Add(requester);
                return requester;
            }
            else
            {
                error = new ResultInfo<object> {t=null,obj = obj, Sn = sn, ErrorCode = 18,Description="GetScreenUserInfo() no session." };
                if (onError != null)
                {
                    onError(error);
                }
                return null;
            }
        }

        public  IRequest ModifyScreenUserInfo(string sn, ScreenUserInfo userInfo,Action<ResultInfo<object>> onSuccess,Action<ResultInfo<object>> onError, object obj = null)
        {
            // Shared by both callbacks; t stays null since the set reply is ignored.
            ResultInfo<object> result = new ResultInfo<object> { t = null, obj = obj, Sn = sn };
            // userInfo and its RegisterAddress must be non-null; the five address parts are copied
            // into the nested payload type.
            RegisterAddress address = new RegisterAddress();
            address.address = userInfo.RegisterAddress.Address;
            address.city = userInfo.RegisterAddress.City;
            address.country = userInfo.RegisterAddress.Country;
            address.county = userInfo.RegisterAddress.County;
            address.province = userInfo.RegisterAddress.Province;
            ScreenInfo screen = new ScreenInfo(userInfo.AliasName, address);
            // Sets under the BID_INFO function with the SET command code; the reply body is
            // ignored.
            ObjectRequest<ScreenInfo, object> requester = new ObjectRequest<ScreenInfo, object>(
              (int)LbFunCode.BID_INFO, (int)LbCommandCode.SET, (int)LbCommandType.BID_INFO, 0, screen,
              (object o, int c) =>
              {
                  if (onSuccess != null)
                  {
                      onSuccess(result);
                  }
              },
               (ErrorResult description, int errorCode) =>
               {
                   result.ErrorCode = errorCode;
                   if (description != null)
                   {
                       result.Description = description.errorDiscription;
                   }
                   onError(result);
               });
            // Same Lct login-type lookup as GetScreenUserInfo, not the main business session
            // queue.
            RequestQueue requestQueue = CommonUtils.FetchRequestQueueBy(sn, LoginType.Lct);
            if(requestQueue!=null)
             {
                requestQueue.Add(requester);
                return requester;
            }
            else
            {
                result.ErrorCode = 18;
                result.Description = "ModifyScreenUserInfo() no session.";
                if (onError != null)
                {
                    onError(result);
                }
                return null;
            }
        }

        /// <summary>
        /// Password-change payload: Username is serialized as username, OldPassword under the name
        /// password and NewPassword as newPassword.
        /// </summary>
        [DataContractAttribute]
        private class UserInfo
        {
            [DataMember(Name = "username")]
            public string Username
            {
                get;
                set;
            }

            [DataMember(Name = "password")]
            public string OldPassword
            {
                get;
                set;
            }

            [DataMember(Name = "newPassword")]
            public string NewPassword
            {
                get;
                set;
            }

            public UserInfo(string username, string oldPassword, string newPassword)
            {
                Username = username;
                OldPassword = oldPassword;
                NewPassword = newPassword;
            }
        }

        /// <summary>
        /// 修改屏体配置界面登录密码
        /// </summary>
        /// <param name="userName">屏体用户名称</param>
        /// <param name="oldPassword">以前的屏体登录密码</param>
        /// <param name="newpassword">需要变更的新密码</param>
        /// <param name="onSucess">命令执行成功时的回调.</param>
        /// <param name="onError">命令执行失败时的回调</param>
        /// <returns></returns>
        public IRequest ModifyScreenPassword(string sn, string userName, string oldPassword, string newpassword, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            // Shared by both callbacks; the error lambda adds the device's code and description.
            ResultInfo<object> result = new ResultInfo<object> {t = null, obj = obj, Sn = sn };
            UserInfo user = new UserInfo(userName, oldPassword, newpassword);
            // Sent under the LOGIN function with the SET command code and the PASSWORD command
            // type; the three strings go into the payload as given.
            ObjectRequest<UserInfo, object> requester = new ObjectRequest<UserInfo, object>(
              (int)LbFunCode.LOGIN, (int)LbCommandCode.SET, (int)LbCommandType.PASSWORD, 0, user,
              (object o, int c) =>
              {
                  if (onSucess != null)
                  {
                      onSucess(result);
                  }
              },
               (ErrorResult description, int errorCode) =>
               {
                   result.ErrorCode = errorCode;
                   if (description != null)
                   {
                       result.Description = description.errorDiscription;
                   }
                   if (onError != null)
                   {
                       onError(result);
                   }
               });
            // Uses the main business session queue, not the Lct lookup used by the user-info
            // calls.
            RequestQueue requestQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if(requestQueue!=null){
                 requestQueue.Add(requester);
                 return requester;
            }
            else{
                  result.ErrorCode = 18;
                  result.Description = "ModifyScreenPassword() no session.";
                  if (onError != null)
                  {
                     onError(result);
                  }
                 return null;
            }
        }

        public IRequest SetColorTemperature(string sn, int colorTemp, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> result = new ResultInfo<object> {t = null, obj = obj, Sn = sn };
            // The integer colour temperature is stored in ModelColorTemperature.Value as given,
            // with no range check here.
            ModelColorTemperature temperature = new ModelColorTemperature();
            temperature.Value = colorTemp;
            // White-balance function with command type 0. The set and get calls share function and
            // type and differ only by COMMAND versus QUERY.
            ObjectRequest<ModelColorTemperature, object> requester = new ObjectRequest<ModelColorTemperature, object>(
               (int)LbFunCode.WHITE_BALANCE, (int)LbCommandCode.COMMAND, 0, 0, temperature,
               (object o, int c) =>
               {
                   if (onSuccess != null)
                   {
                       onSuccess(result);
                   }
               },
                (ErrorResult description, int errorCode) =>
                {
                    result.ErrorCode = errorCode;
                    if (description != null)
                    {
                        result.Description = description.errorDiscription;
                    }
                    onError(result);
                });
            RequestQueue requestQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (requestQueue != null)
            {
                requestQueue.Add(requester);
                return requester;
            }
            else
            {
                result.Description = "SetColorTemperature() no session."; 
                result.ErrorCode = 18;
                if (onError != null)
                {
                    onError(result);
                }
                return null;
            }
        }

        public IRequest GetColorTemperature(string sn, Action<ResultInfo<ModelColorTemperature>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
        {
            // Captured by the error lambda and reassigned in the no-session branch.
            ResultInfo<object> error=null;
            ObjectRequest<object, ModelColorTemperature> requester = new ObjectRequest<object, ModelColorTemperature>(
              (int)LbFunCode.WHITE_BALANCE, (int)LbCommandCode.QUERY, 0, 0, null,
              (ModelColorTemperature o, int c) =>
              {
                  // A null reply calls neither callback.
                  ModelColorTemperature new0 = o;
                  if (new0 != null)
                  {
                      ResultInfo<ModelColorTemperature> result = new ResultInfo<ModelColorTemperature> {t = new0, obj = obj, Sn = sn };
                      if (onSuccess != null)
                      {
                          onSuccess(result);
                      }
                  }
              },
               (ErrorResult description, int errorCode) =>
               {
                   error = new ResultInfo<object> {t=null,obj = obj, Sn = sn, ErrorCode = errorCode };
                   if (description != null)
                   {
                       error.Description = description.errorDiscription;
                   }
                   onError(error);
               });
            RequestQueue requestQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (requestQueue != null)
            {
                requestQueue.Add(requester);
                return requester;
            }
            else
            {
                error = new ResultInfo<object> {t=null,obj = obj, Sn = sn, ErrorCode = 18,Description="GetColorTemperature() no session." };
                if (onError != null)
                {
                    onError(error);
                }
                return null;
            }
        }
         /// <summary>
         /// 获取屏体中各模组的的温度信息
         /// </summary>
         /// <param name="onSuccess">命令执行成功时的回调，回调参数t为屏体中各模组的温度信息集合，
         /// ModelTemperatureDescription结构为：<br />
         ///     X:模组的X方向的端口号<br />
         ///     Y:模组的Y方向的端口号<br />
         ///     FTemperature:该模组的实际温度值<br />
         /// </param>
         /// <param name="onError">命令执行失败时的回调</param>
         /// <returns></returns>

         public IRequest GetLEDModelTemperatures(string sn, Action<ResultInfo<List<ModelTemperatureDescription>>> onSuccess, Action<ResultInfo<object>> onError, object obj = null)
         {
             ResultInfo<object> error = null;
             // Monitoring query under HAVE_MONITOR with command type 0 and no body.
             ObjectRequest<object, ModelTemperature> requester = new ObjectRequest<object, ModelTemperature>(
               (int)LbFunCode.HAVE_MONITOR, (int)LbCommandCode.QUERY, 0, 0, null,
               (ModelTemperature o, int c) =>
               {
                   List<ModelTemperatureDescription> new0 = new List<ModelTemperatureDescription>();
                   ModelTemperature new1 = new ModelTemperature(new List<Temps>());
                   // The reply replaces the empty placeholder; a null reply calls neither
                   // callback.
                   new1 = o;
                   if (new1 != null)
                   {
                       // This repeats the check above; a reply without a temps list reports an
                       // empty list.
                       if (new1 != null)
                       {
                           // Each reading keeps its bx and by port numbers as X and Y, in reply
                           // order.
                           for (int i = 0; new1.temps != null && i < new1.temps.Count; i++)
                           {
                               ModelTemperatureDescription new2 = new ModelTemperatureDescription();
                               new2.X = new1.temps[i].bx;
                               new2.Y = new1.temps[i].by;
                               // Convert.ToInt32 on a float rounds to the nearest whole number
                               // with ties going to even. So 36.6 becomes 37, 36.5 becomes 36 and
                               // 37.5 becomes 38, and the fraction is lost.
                               new2.FTemperature = Convert.ToInt32(new1.temps[i].value);
                               new0.Add(new2);
                           }
                           ResultInfo<List<ModelTemperatureDescription>> result = new ResultInfo<List<ModelTemperatureDescription>> { t = new0, obj = obj, Sn = sn};
                           if (onSuccess != null)
                           {
                               onSuccess(result);
                           }
                       }
                   }
               },
                (ErrorResult description, int errorCode) =>
                {
                    error = new ResultInfo<object> {t=null,obj = obj, Sn = sn, ErrorCode = errorCode };
                    if (description != null)
                    {
                        error.Description = description.errorDiscription;
                    }
                    onError(error);
                });
             RequestQueue requestQueue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
             if (requestQueue != null)
             {
                 requestQueue.Add(requester);
                 return requester;
             }
             else
             {
                 error = new ResultInfo<object> {t=null,obj = obj, Sn = sn, ErrorCode = 18,Description="GetLEDModelTemperatures() no session." };
                 if (onError != null)
                 {
                     onError(error);
                 }
                 return null;
             }
         }

        #region 网关形式（16674 走网关，其他端口走上面的 TCP 形式）
        /// <summary>
        /// Port SGPT_PORT_16674 goes through the gateway as a GET to the user-info URL. Any other
        /// port falls back to the queue-based overload, and ip, port and token are not passed on.
        /// </summary>
        public IRequest GetScreenUserInfo(string sn, Action<ResultInfo<ScreenUserInfo>> onSucess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            if (port != Gateway.GatewayHttpRequest.SGPT_PORT_16674)
                return GetScreenUserInfo(sn, onSucess, onError, obj);
            return TerminalRequest.Send<object, ScreenUserInfo>(sn, 0, 0, 0, "GET", Gateway.Url.GetScreenUserInfo, null, onSucess, onError, obj, ip, port, token);
        }

        /// <summary>
        /// The gateway path builds the same ScreenInfo payload as the queue-based overload and
        /// sends it with PUT.
        /// </summary>
        public IRequest ModifyScreenUserInfo(string sn, ScreenUserInfo userInfo, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            // The non-gateway ports return here before userInfo is read, so the address copy below
            // runs only for the gateway port.
            if (port != Gateway.GatewayHttpRequest.SGPT_PORT_16674)
                return ModifyScreenUserInfo(sn, userInfo, onSuccess, onError, obj);
            RegisterAddress address = new RegisterAddress();
            address.address = userInfo.RegisterAddress.Address;
            address.city = userInfo.RegisterAddress.City;
            address.country = userInfo.RegisterAddress.Country;
            address.county = userInfo.RegisterAddress.County;
            address.province = userInfo.RegisterAddress.Province;
            return TerminalRequest.Send<ScreenInfo, object>(sn, 0, 0, 0, "PUT", Gateway.Url.nvModifyUserInfo, new ScreenInfo(userInfo.AliasName, address), onSuccess, onError, obj, ip, port, token);
        }

        /// <summary>
        /// The gateway path sends the same UserInfo payload, with the same member names, by PUT;
        /// other ports use the LOGIN queue request.
        /// </summary>
        public IRequest ModifyScreenPassword(string sn, string userName, string oldPassword, string newpassword, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            if (port != Gateway.GatewayHttpRequest.SGPT_PORT_16674)
                return ModifyScreenPassword(sn, userName, oldPassword, newpassword, onSucess, onError, obj);
            return TerminalRequest.Send<UserInfo, object>(sn, 0, 0, 0, "PUT", Gateway.Url.nvSetUserInfo, new UserInfo(userName, oldPassword, newpassword), onSucess, onError, obj, ip, port, token);
        }

        /// <summary>
        /// The gateway path wraps colorTemp in a new ModelColorTemperature and sends it by PUT.
        /// </summary>
        public IRequest SetColorTemperature(string sn, int colorTemp, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            if (port != Gateway.GatewayHttpRequest.SGPT_PORT_16674)
                return SetColorTemperature(sn, colorTemp, onSuccess, onError, obj);
            return TerminalRequest.Send<ModelColorTemperature, object>(sn, 0, 0, 0, "PUT", Gateway.Url.nvSetColorTemperature, new ModelColorTemperature() { Value = colorTemp }, onSuccess, onError, obj, ip, port, token);
        }

        /// <summary>
        /// The gateway path issues a GET with no body, typed to return a ModelColorTemperature.
        /// </summary>
        public IRequest GetColorTemperature(string sn, Action<ResultInfo<ModelColorTemperature>> onSuccess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            if (port != Gateway.GatewayHttpRequest.SGPT_PORT_16674)
                return GetColorTemperature(sn, onSuccess, onError, obj);
            return TerminalRequest.Send<object, ModelColorTemperature>(sn, 0, 0, 0, "GET", Gateway.Url.nvGetColorTemperature, null, onSuccess, onError, obj, ip, port, token);
        }
        #endregion
    }
}
