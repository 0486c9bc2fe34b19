/*
 * A plain holder for one terminal's extra details, keyed by Sn: per-card FPGA and MCU version
 * lists plus a network-type label, filled by TerminalInfoBLL.GetTerminalInfoExt.
 */
using System.Collections.Generic;

namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.TerminalInfo.Model
{
    public class TerminalInfoExtr
    {
        public string Sn { get; set; }

        public List<string> RcFpgaVersion { get; set; } = new List<string>();
        public List<string> RcMcuVersion { get; set; } = new List<string>();
        public string networkType { get; set; }
        public string Playheitht { get; set; }
        public string Playwidth   { get; set; }
        


    }
}
