/*
 * Wraps the DAL TerminalMonitor to clear media on a terminal identified by serial number. IP, port
 * and token are looked up in ScreenProtoStore, and the DAL's separate success and error callbacks
 * are adapted into one Action taking a bool. ConvertToShow also turns byte counts into short text
 * with two decimals.
 */
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.TerminalMonitor;
using Evtavo.Platform.Model;
using System;

/*
 * 终端监控的BLL层
 * 
 */
namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.TerminalMonitored
{
    public class TerminalMonitorBLL
    {
        /// <summary>
        /// DAL层的TerminalMonitor实例
        /// </summary>
        Evtavo.Platform.DAL.Player.Access.TerminalMonitor.TerminalMonitor _terminalMonitor;

        /// <summary>
        /// One field holds the caller's callback. A second call made before the first finishes
        /// replaces it, so both replies go to the newer callback.
        /// </summary>
        Action<bool, ResultInfo<dynamic>> _result;


        /// <summary>
        /// 构造函数
        /// 实例化DAL层的对象
        /// </summary>
        public TerminalMonitorBLL()
        {
            _terminalMonitor = new Evtavo.Platform.DAL.Player.Access.TerminalMonitor.TerminalMonitor();
        }


        public void ClearAllMedias(string sn, Action<bool, ResultInfo<dynamic>> result)
        {
            _result = result;
            ScreenProtoModel proto = ScreenProtoStore.GetInstance().GetScreen(sn);
            _terminalMonitor.ClearAllMedias(proto.Sn, OnClearAllMediasSuccess, OnClearAllMediasError, proto.Ip, proto.TerminalEntrancePortHttps, proto.token, null);
        }

        public void ClearSomeMedias(string sn, Action<bool, ResultInfo<dynamic>> result)
        {
            _result = result;
            ScreenProtoModel proto = ScreenProtoStore.GetInstance().GetScreen(sn);
            // This reuses the clear-all handlers, and it passes the given sn where ClearAllMedias
            // passes proto.Sn.
            _terminalMonitor.ClearSomeMedias(sn, OnClearAllMediasSuccess, OnClearAllMediasError, proto.Ip, proto.TerminalEntrancePortHttps, proto.token, null);
        }

        /// <summary>
        /// Each step divides by 1024. For example, 1536 gives "1.50 KB", and 5368709120 goes
        /// through 5242880 KB and 5120 MB to "5.00 GB". Negative input gives "0.00 B". There is no
        /// unit above GB, so 2 TB shows as "2048.00 GB".
        /// </summary>
        public string ConvertToShow(long sizeT)
        {
            double size = sizeT;

            if (size < 0) return "0.00 B";

            if (size < 1024) return RoundTwoDecimalPlaces(size) + " B";
            else
            {
                size = size / 1024;
            }

            if (size < 1024) return RoundTwoDecimalPlaces(size) + " KB";
            else
            {
                size = size / 1024;
            }

            if (size < 1024)
            {
                // Multiplying by 100 here and dividing by 100 below cancel out, so the rounding is
                // done by RoundTwoDecimalPlaces alone.
                size = size * 100;
                return RoundTwoDecimalPlaces(size / 100) + " MB";
            }

            size = size * 100 / 1024;

            return RoundTwoDecimalPlaces(size / 100) + " GB";
        }

        private string RoundTwoDecimalPlaces(double number)
        {
            // Math.Round uses midpoint-to-even rounding by default. F2 then pads to two decimals
            // using the current culture's decimal separator.
            return Math.Round(number, 2).ToString("F2");
        }

        private void OnClearAllMediasError(ResultInfo<dynamic> obj)
        {
            _result(false, obj);
        }

        private void OnClearAllMediasSuccess(ResultInfo<dynamic> obj)
        {
            _result(true, obj);
        }
    }
}
