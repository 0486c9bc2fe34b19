/*
 * Orders screens by the numeric value of State, ascending, with null screens before non-null ones;
 * for example, states 2 and 0 give 1, which places x after y.
 */
using System.Collections.Generic;
using Evtavo.Platform.BLL.Screen;

namespace Evtavo.Platform.Model.Bll.Compare
{
    public class ScreenStateComparer : IComparer<ScreenProto>
    {
        public int Compare(ScreenProto x, ScreenProto y)
        {
            if (x == null && y == null)
                return 0;
            if (x == null && y != null)
                return -1;
            if (x != null && y == null)
                return 1;
            if (x.State == y.State)
            {
                return 0;
            }

            if ((int)x.State > (int)y.State)
            {
                return 1;
            }

            if ((int)x.State < (int)y.State)
            {
                return -1;
            }

            return 0;
        }
    }
}
