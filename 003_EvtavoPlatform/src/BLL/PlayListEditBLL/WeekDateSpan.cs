using System;
using System.Security.Cryptography;

namespace Evtavo.Platform.BLL.PlayListEditBLL
{
    /// <summary>
    /// 月份日期项
    /// </summary>
    public class WeekDateSpan
    {
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartDate;

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndDate;
    }
}
