namespace Evtavo.Platform.Model.JsonModel.Clock {
    /// <summary>
    /// 时间格式
    /// </summary>
    public enum TimeFormat {
        /// <summary>
        /// 24小时制，带秒钟
        /// </summary>
        HHMMSS,
        /// <summary>
        /// 12小时制，带秒钟
        /// </summary>
        HMMSS
    }

    /// <summary>
    /// 日期格式
    /// </summary>
    public enum DateFormat {
        /// <summary>
        ///xxxx年x月x日
        /// </summary>
        yyyyYearMMMonthddDay,
        /// <summary>
        ///m/d/yyyy 如10/11/2020
        /// </summary>
        Mdyyyy,
        /// <summary>
        ///mm/dd/yyyy(10/01/2020)
        /// </summary>
        MMddyyyy,
        /// <summary>
        ///dd/mm/yyyy(02/10/2020) 
        /// </summary>
        ddMMyyyy,
        /// <summary>
        ///yyyy-mm-dd(2020-10-02) 
        /// </summary>
        yyyyMMdd,
        /// <summary>
        ///M-d-yyyy(10-11-2020)    
        /// </summary>

        M_d_yyyy,
        /// <summary>
        ///MM-dd-yyyy(10-01-2020)    
        /// </summary>

        MM_dd_yyyy,
        /// <summary>
        ///dd-MM-yyyy(02-10-2020) 
        /// </summary>
        dd_MM_yyyy,
        /// <summary>
        /// yyyy-MM-dd(2020年10月02日)
        /// </summary>
        yyyy_MM_dd,
        /// <summary>
        ///yyyy年M月dd日(2020年10月02日)
        /// </summary>
        yyyyYearMMonthdDay,
        /// <summary>
        ///d/M/yyyy(2/10/2020)
        /// </summary>
        dMyyyy,
        /// <summary>
        ///yyyy/M/d(2020/9/29)
        /// </summary>
        yyyyMd,
        /// <summary>
        ///d-M-yyyy 如2-10-2020
        /// </summary>
        d_M_yyyy,
        /// <summary>
        ///yyyy-M-d(2020-9-29)
        /// </summary>
        yyyy_M_d

    }
    /// <summary>
    /// 语言格式
    /// </summary>
    public enum LanguageType {
        /// <summary>
        /// 语言格式
        /// </summary>
        ZH,
        /// <summary>
        /// 语言格式
        /// </summary>
        EN,
        /// <summary>
        /// 语言格式
        /// </summary>
        JP


    }

}
