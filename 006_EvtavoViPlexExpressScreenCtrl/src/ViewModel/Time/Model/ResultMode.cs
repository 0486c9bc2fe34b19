namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.Time.Model
{
    /// <summary>
    /// Holds one device's read-back outcome; the read-success flag starts true, so a result counts
    /// as successful until something sets it false.
    /// </summary>
    public class ReadResult
    {
        /// <summary>
        /// Device SN
        /// </summary>
        public string Sn { get; set; }

        public bool _isReadSuccess { get; set; } = true;

        /// <summary>
        /// sign read time complete
        /// </summary>
        public bool IsReadTimeComplete { get; set; }

        /// <summary>
        /// sign read configs complete 
        /// </summary>
        public bool IsReadConfigComplete { get; set; }

        /// <summary>
        /// fail reason
        /// </summary>
        public string ErrorInfo { get; set; }
    }

    /// <summary>
    /// Holds one device's time-setting outcome; each Set* flag marks one step, and IsSuccess starts
    /// true until a step marks it false.
    /// </summary>
    public class SetResult
    {
        /// <summary>
        /// Device SN
        /// </summary>
        public string Sn { get; set; }

        /// <summary>
        /// sign set time correct
        /// </summary>
        public bool IsManualCorrectTime { get; set; }

        /// <summary>
        /// sign set time zone complete
        /// </summary>
        public bool SetZoneComplete { get; set; }

        /// <summary>
        /// sign set time complete
        /// </summary>
        public bool SetTimeComplete { get; set; }

        /// <summary>
        /// sign set params complete
        /// </summary>
        public bool SetParaComplete { get; set; }

        /// <summary>
        /// Defaults to true, so a result nobody updates reads as a success.
        /// </summary>
        public bool IsSuccess { get; set; } = true;
        /// <summary>
        /// fail reason
        /// </summary>
        public string ErrorInfo { get; set; }

        public int ErrorCode { get; set; }

    }

    
}
