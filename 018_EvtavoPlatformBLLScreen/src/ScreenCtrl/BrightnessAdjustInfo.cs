/*
 * Holds brightness-adjust settings as view-model objects. BrightnessAdjustInfo exposes two static
 * instances that the whole process shares. BrightAcquicentParam wraps two integers, and each
 * setter passes through ViewModelBase.SetProperty with its property name.
 */
using Evtavo.Platform.ViewModel;


namespace Evtavo.Platform.BLL.Screen.ScreenCtrl
{
    public class BrightnessAdjustInfo : ViewModelBase
    {
        public BrightnessAdjustInfo() { }

        /// <summary>
        /// This is a static, mutable public field, so there is one shared object for the whole
        /// process, not one per BrightnessAdjustInfo instance. Assigning a new object changes what
        /// every reader sees.
        /// </summary>
        public static AutoBrightnessAdjustInfo AutoBrightnessAdjustInfo = new AutoBrightnessAdjustInfo();

        public static BrightAcquicentParam BrightAcquicentParam = new BrightAcquicentParam();
    }

    public class BrightAcquicentParam : ViewModelBase
    {
        #region 属性
        private int  _brightAcquicentPeriodValue;
        public int BrightAcquicentPeriodValue
        {
            get
            {
                return this._brightAcquicentPeriodValue;
            }

            set
            {
                this.SetProperty(ref _brightAcquicentPeriodValue, value, "BrightAcquicentPeriodValue");
            }
        }

        private int _brightAcquicentCountValue;
        public int BrightAcquicentCountValue
        {
            get
            {
                return this._brightAcquicentCountValue;
            }

            set
            {
                this.SetProperty(ref _brightAcquicentCountValue, value, "BrightAcquicentCountValue");
            }
        }


        #endregion

        public BrightAcquicentParam() { }
    }

}
