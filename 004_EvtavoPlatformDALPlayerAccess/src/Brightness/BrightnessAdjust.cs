using System;
using Evtavo.Public.Net.Tcp;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;

namespace Evtavo.Platform.DAL.Player.Access.Brightness
{
    /// <summary>
    /// Each method builds one request on the AUTO_BRIGHT or ambient-light channel and queues it on
    /// the player's main business session. Every callback receives the caller's obj and the SN
    /// back.
    /// </summary>
    public class BrightnessAdjust : IBrightnessAdjust
    {
        /// <summary>
        /// 获取当前屏幕亮度比
        /// </summary>
        /// <param name="sn">播放器SN</param>
        /// <param name="onSucess">成功回调方法，用ResultInfo.t取得服务器端返回结果BrightRadio类型</param>
        /// <param name="onError">失败回调方法，用ResultInfo.Description取得服务器端返回错误描述, ResultInfo.ErrorCode取得服务器端返回错误码</param>
        /// <param name="obj">自定义参数对象</param>
        /// <returns>成功返回请求对象的IRequest接口，失败返回NULL</returns>
        public IRequest GetScreenBrightness(string sn, Action<ResultInfo<BrightRadio>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            // Stays null unless the error path runs. The request callbacks and the no-session
            // branch each build their own instance.
            ResultInfo<object> error = null;
            ObjectRequest<object, BrightRadio> item = new ObjectRequest<object, BrightRadio>(SysServerMainManageType.AUTO_BRIGHT, SysServerTransferType.Fetch, (int)SysServerAutoBright.BR_QUOTIENT, 0, null,
                (o, c) =>
                {
                    // The reply is delivered only when it is a BrightRadio. A reply of any other
                    // type reaches neither onSucess nor onError.
                    BrightRadio resultObj = o as BrightRadio;
                    if (resultObj != null)
                    {
                        ResultInfo<BrightRadio> resultInfo = new ResultInfo<BrightRadio>(){t = resultObj,obj = obj,Sn = sn};
                        if (onSucess != null)
                        {
                            onSucess(resultInfo);
                        }
                    }
                },
                (description, errorCode) =>
                {
                    // A missing description leaves Description null, while ErrorCode is still set.
                    error = new ResultInfo<object> { t = null, obj = obj, Sn = sn, ErrorCode = errorCode};
                    if (description != null)
                    {
                        error.Description = description.errorDiscription;
                    }
                    if (onError != null)
                    {
                        onError(error);
                    }
                });
            // A null queue means the player has no open main business session for this SN.
            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                // Once queued, the callbacks run when the reply arrives. The returned IRequest
                // lets the caller track the pending request.
                queue.Add(item);
                return item;
            }
            else
            {
                // Error code 18 marks "no session" throughout this class. onError runs
                // synchronously, before null is returned.
                error = new ResultInfo<object> { t = null, obj = obj, Sn = sn,ErrorCode=18, Description = "GetScreenBrightness() no session."};
                if (onError != null)
                {
                    onError(error);
                }
                return null;
            }
        }
        /// <summary>
        /// 设置当前屏幕亮度比
        /// </summary>
        /// <param name="sn">播放器SN</param>
        /// <param name="radio">设置亮度比的值</param>
        /// <param name="onSucess">成功回调方法</param>
        /// <param name="onError">失败回调方法，用ResultInfo.Description取得服务器端返回错误描述, ResultInfo.ErrorCode取得服务器端返回错误码</param>
        /// <param name="obj">自定义参数对象</param>
        /// <returns>成功返回请求对象的IRequest接口，失败返回NULL</returns>
        public IRequest SetScreenBrightness(string sn, float radio, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            // This single instance is shared by the success path, the error path and the
            // no-session path. A failure therefore fills ErrorCode and Description on the same
            // object.
            ResultInfo<object> result = new ResultInfo<object> { t = null, obj = obj, Sn = sn };
            // The ratio is wrapped so it is sent as the "ratio" member.
            BrightRadio br = new BrightRadio(radio);
            ObjectRequest<BrightRadio, object> item = new ObjectRequest<BrightRadio, object>(SysServerMainManageType.AUTO_BRIGHT, SysServerTransferType.Set, (int)SysServerAutoBright.BR_QUOTIENT, 0, br,
                (o, c) =>
                {
                    if (onSucess != null)
                    {
                        // A set request returns no payload, so t stays null on success.
                        onSucess(result);
                    }
                },
                (description, errorCode) =>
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
            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(item);
                return item;
            }
            else
            {
                // Error code 18 means no session. onError runs synchronously, before null is
                // returned.
                result.ErrorCode = 18;
                result.Description = "SetScreenBrightness() no session.";
                if (onError != null)
                {
                    onError(result);
                }
                return null;
            }
        }
        /// <summary>
        /// 获取当前亮度调节的方案
        /// </summary>
        /// <param name="sn">播放器SN</param>
        /// <param name="onSucess">成功回调方法，用ResultInfo.t取得服务器端返回结果BrightSolution类型</param>
        /// <param name="onError">失败回调方法，用ResultInfo.Description取得服务器端返回错误描述, ResultInfo.ErrorCode取得服务器端返回错误码</param>
        /// <param name="obj">自定义参数对象</param>
        /// <returns>成功返回请求对象的IRequest接口，失败返回NULL</returns>
        public IRequest GetAdjustSolution(string sn, Action<ResultInfo<BrightSolution>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> error = null;
            // The STATUS item under AUTO_BRIGHT carries the ambient-light policy, read here as a
            // BrightSolution.
            ObjectRequest<object, BrightSolution> item = new ObjectRequest<object, BrightSolution>(SysServerMainManageType.AUTO_BRIGHT, SysServerTransferType.Fetch, (int)SysServerAutoBright.STATUS, 0, null,
                (o, c) =>
                {
                    // The reply is delivered only when it is a BrightSolution. A reply of any
                    // other type reaches neither callback.
                    BrightSolution resultObj = o as BrightSolution;
                    if (resultObj != null)
                    {
                        ResultInfo<BrightSolution> resultInfo = new ResultInfo<BrightSolution> { t = resultObj, obj = obj, Sn = sn };
                        if (onSucess != null)
                        {
                            onSucess(resultInfo);
                        }
                    }
                },
                (description, errorCode) =>
                {
                    error = new ResultInfo<object> { t = null, obj = obj, Sn = sn, ErrorCode = errorCode };
                    if (description != null)
                    {
                        error.Description = description.errorDiscription;
                    }
                    if (onError != null)
                    {
                        onError(error);
                    }
                });
            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(item);
                return item;
            }
            else
            {
                error = new ResultInfo<object> { t = null, obj = obj, Sn = sn, ErrorCode = 18, Description = "GetAdjustSolution() no session." };
                if (onError != null)
                {
                    onError(error);
                }
                return null;
            }
        }
        /// <summary>
        /// 设置环境光与屏幕亮度的边界
        /// </summary>
        /// <param name="sn">播放器SN</param>
        /// <param name="policy">设置环境光变换对照策略</param>
        /// <param name="onSucess">成功回调方法</param>
        /// <param name="onError">失败回调方法，用ResultInfo.Description取得服务器端返回错误描述, ResultInfo.ErrorCode取得服务器端返回错误码</param>
        /// <param name="obj">自定义参数对象</param>
        /// <returns>成功返回请求对象的IRequest接口，失败返回NULL</returns>
        public IRequest SetAdjustSolution(string sn, BrightSolution policy, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> result = new ResultInfo<object> { t = null, obj = obj, Sn = sn };
            // The policy object is sent as given, with its Source, enable flag and conditions
            // list.
            ObjectRequest<BrightSolution, object> item = new ObjectRequest<BrightSolution,object>(SysServerMainManageType.AUTO_BRIGHT, SysServerTransferType.Set, (int)SysServerAutoBright.STATUS, 0, policy,
                (o, c) =>
                {
                    if (onSucess != null)
                    {
                        onSucess(result);
                    }
                },
                (description, errorCode) =>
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
            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(item);
                return item;
            }
            else
            {
                // Error code 18 means no session, and onError runs before null is returned.
                result.Description = "SetAdjustSolution() no session.";
                result.ErrorCode = 18;
                if (onError != null)
                {
                    onError(result);
                }
                return null;
            }
        }
        /// <summary>
        /// 设置亮度调节模式
        /// </summary>
        /// <param name="sn">播放器SN</param>
        /// <param name="model">设置转换模式</param>
        /// <param name="onSucess">成功回调方法</param>
        /// <param name="onError">失败回调方法，,用ResultInfo.Description取得服务器端返回错误描述, ResultInfo.ErrorCode取得服务器端返回错误码</param>
        /// <param name="obj">自定义参数对象</param>
        /// <returns>成功返回请求对象的IRequest接口，失败返回NULL</returns>
        public IRequest SetModel(string sn, BrightnessModel model, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> result = new ResultInfo<object>{t=null,obj=obj,Sn=sn};
            // MODEL is the same item that GetModel reads. The model object is sent as given.
            ObjectRequest<BrightnessModel, object> item = new ObjectRequest<BrightnessModel, object>(SysServerMainManageType.AUTO_BRIGHT, SysServerTransferType.Set, (int)SysServerAutoBright.MODEL, 0, model,
                (o, c) =>
                {
                    if (onSucess != null)
                    {
                        onSucess(result);
                    }
                },
                (description, errorCode) =>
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
            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(item);
                return item;
            }
            else
            {
                // Error code 18 means no session, and onError runs before null is returned.
                result.ErrorCode = 18;
                result.Description = "SetModel() no session.";
                if (onError != null)
                {
                    onError(result);
                }
                return null;
            }
        }
        /// <summary>
        /// 取得当前亮度调节模式
        /// </summary>
        /// <param name="sn">播放器SN</param>
        /// <param name="onSucess">成功回调方法，用ResultInfo.t取得服务器端返回结果BrightnessModel类型</param>
        /// <param name="onError">失败回调方法，用ResultInfo.Description取得服务器端返回错误描述, ResultInfo.ErrorCode取得服务器端返回错误码</param>
        /// <param name="obj">自定义参数对象</param>
        /// <returns>成功返回请求对象的IRequest接口，失败返回NULL</returns>
        public IRequest GetModel(string sn, Action<ResultInfo<BrightnessModel>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> error = null;
            ObjectRequest<object, BrightnessModel> item = new ObjectRequest<object, BrightnessModel>(SysServerMainManageType.AUTO_BRIGHT, SysServerTransferType.Fetch, (int)SysServerAutoBright.MODEL, 0, null,
                (o, c) =>
                {
                    // The reply is delivered only when it is a BrightnessModel. A reply of any
                    // other type reaches neither callback.
                    BrightnessModel resultObj = o as BrightnessModel;
                    if (resultObj != null)
                    {
                        ResultInfo<BrightnessModel> resultInfo = new ResultInfo<BrightnessModel> { t = resultObj, obj = obj, Sn = sn };
                        if (onSucess != null)
                        {
                            onSucess(resultInfo);
                        }
                    }
                },
                (description, errorCode) =>
                {
                    error = new ResultInfo<object> { t = null, obj = obj, Sn = sn, ErrorCode = errorCode };
                    if (description != null)
                    {
                        error.Description = description.errorDiscription;
                    }
                    if (onError != null)
                    {
                        onError(error);
                    }
                });
            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(item);
                return item;
            }
            else
            {
                // Error code 18 means no session, and onError runs before null is returned.
                error = new ResultInfo<object> { t = null, obj = obj, Sn = sn, ErrorCode = 18, Description = "GetModel() no session." };
                if (onError != null)
                {
                    onError(error);
                }
                return null;
            }
        }
        /// <summary>
        /// 获取当前环境光亮度
        /// </summary>
        /// <param name="sn">播放器SN</param>
        /// <param name="onSucess">成功回调方法，用ResultInfo.t取得服务器端返回结果EnvironmentBrightness类型</param>
        /// <param name="onError">失败回调方法，用ResultInfo.Description取得服务器端返回错误描述, ResultInfo.ErrorCode取得服务器端返回错误码</param>
        /// <param name="obj">自定义参数对象</param>
        /// <returns>成功返回请求对象的IRequest接口，失败返回NULL</returns>
        public IRequest GetEnvironmentBrightness(string sn, Action<ResultInfo<EnvironmentBrightness>> onSucess, Action<ResultInfo<object>> onError, object obj = null)
        {
            ResultInfo<object> error = null;
            // This is the only request that uses the ambient-light statistics channel rather than
            // AUTO_BRIGHT. It still goes through the same main business session.
            ObjectRequest<object, EnvironmentBrightness> item = new ObjectRequest<object, EnvironmentBrightness>(SysServerMainManageType.AMBIENT_BRIGTH_STATISTICS, SysServerTransferType.Fetch, (int)SysServerAmbientBrightStatistics.BRIGHT, 0, null,
                (o, c) =>
                {
                    // The reply is delivered only when it is an EnvironmentBrightness. A reply of
                    // any other type reaches neither callback.
                    EnvironmentBrightness resultObj = o as EnvironmentBrightness;
                    if (resultObj != null)
                    {
                        ResultInfo<EnvironmentBrightness> resultInfo = new ResultInfo<EnvironmentBrightness> { t = resultObj, obj = obj, Sn = sn };
                        if (onSucess != null)
                        {
                            onSucess(resultInfo);
                        }
                    }
                },
                (description, errorCode) =>
                {
                    error = new ResultInfo<object> { t = null, obj = obj, Sn = sn, ErrorCode = errorCode };
                    if (description != null)
                    {
                        error.Description = description.errorDiscription;
                    }
                    if (onError != null)
                    {
                        onError(error);
                    }
                });
            RequestQueue queue = SessionGroupManager.Instance.MainBusinessSessionManager.GetRequestQueue(sn);
            if (queue != null)
            {
                queue.Add(item);
                return item;
            }
            else
            {
                // Error code 18 means no session, and onError runs before null is returned.
                error = new ResultInfo<object> { t = null, obj = obj, Sn = sn, ErrorCode = 18, Description = "GetEnvironmentBrightness() no session." };
                if (onError != null)
                {
                    onError(error);
                }
                return null;
            }
        }

        #region 网关形式（16674 走网关 /terminal/core/v1/brightness/*，其他端口走上面的 TCP 形式）
        public IRequest GetScreenBrightness(string sn, Action<ResultInfo<BrightRadio>> onSucess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            if (port != Gateway.GatewayHttpRequest.SGPT_PORT_16674)
                return GetScreenBrightness(sn, onSucess, onError, obj);
            return TerminalRequest.Send<object, BrightRadio>(sn, 0, 0, 0, "GET", Gateway.Url.nvGetScreenBrightness, null, onSucess, onError, obj, ip, port, token);
        }

        public IRequest SetScreenBrightness(string sn, float radio, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            if (port != Gateway.GatewayHttpRequest.SGPT_PORT_16674)
                return SetScreenBrightness(sn, radio, onSucess, onError, obj);
            return TerminalRequest.Send<BrightRadio, object>(sn, 0, 0, 0, "PUT", Gateway.Url.nvSetScreenBrightness, new BrightRadio(radio), onSucess, onError, obj, ip, port, token);
        }

        public IRequest SetModel(string sn, BrightnessModel model, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            if (port != Gateway.GatewayHttpRequest.SGPT_PORT_16674)
                return SetModel(sn, model, onSucess, onError, obj);
            return TerminalRequest.Send<BrightnessModel, object>(sn, 0, 0, 0, "PUT", Gateway.Url.nvSetBrightnessAdjustMode, model, onSucess, onError, obj, ip, port, token);
        }

        public IRequest GetModel(string sn, Action<ResultInfo<BrightnessModel>> onSucess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            if (port != Gateway.GatewayHttpRequest.SGPT_PORT_16674)
                return GetModel(sn, onSucess, onError, obj);
            return TerminalRequest.Send<object, BrightnessModel>(sn, 0, 0, 0, "GET", Gateway.Url.nvGetBrightnessAdjustMode, null, onSucess, onError, obj, ip, port, token);
        }

        public IRequest SetAdjustSolution(string sn, BrightSolution policy, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            if (port != Gateway.GatewayHttpRequest.SGPT_PORT_16674)
                return SetAdjustSolution(sn, policy, onSucess, onError, obj);
            return TerminalRequest.Send<BrightSolution, object>(sn, 0, 0, 0, "PUT", Gateway.Url.nvSetBrightnessPolicy, policy, onSucess, onError, obj, ip, port, token);
        }

        public IRequest GetAdjustSolution(string sn, Action<ResultInfo<BrightSolution>> onSucess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            if (port != Gateway.GatewayHttpRequest.SGPT_PORT_16674)
                return GetAdjustSolution(sn, onSucess, onError, obj);
            return TerminalRequest.Send<object, BrightSolution>(sn, 0, 0, 0, "POST", Gateway.Url.nvGetBrightnessPolicy, null, onSucess, onError, obj, ip, port, token);
        }

        /// <summary>
        /// 小数版亮度方案：与 BrightSolution 同一命令（TCP 24/4、24/5，type STATUS；网关同一路径）
        /// </summary>
        public IRequest SetAdjustSolution(string sn, FloatBrightSolution policy, Action<ResultInfo<object>> onSucess, Action<ResultInfo<object>> onError, string ip, int port, string token, object obj = null)
        {
            return TerminalRequest.Send<FloatBrightSolution, object>(sn, SysServerMainManageType.AUTO_BRIGHT, SysServerTransferType.Set, (byte)SysServerAutoBright.STATUS,
                "PUT", Gateway.Url.nvSetBrightnessPolicy, policy, onSucess, onError, obj, ip, port, token);
        }

        /// <summary>
        /// param 告诉终端本端支持完整 cron（isSupportCompleteCron）
        /// </summary>
        public IRequest GetFloatAdjustSolution(string sn, Action<ResultInfo<FloatBrightSolution>> onSucess, Action<ResultInfo<object>> onError, BrSendData param, string ip, int port, string token, object obj = null)
        {
            return TerminalRequest.Send<BrSendData, FloatBrightSolution>(sn, SysServerMainManageType.AUTO_BRIGHT, SysServerTransferType.Fetch, (byte)SysServerAutoBright.STATUS,
                "POST", Gateway.Url.nvGetBrightnessPolicy, param, onSucess, onError, obj, ip, port, token);
        }
        #endregion
    }
}
