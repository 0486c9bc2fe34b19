/*
 * Backs a dialog for editing five weather label texts, each of which raises a change notification
 * through SetProperty when set. Restore default reloads all five from the resource dictionary.
 * Confirm calls Result with true and then closes the window passed as the command parameter.
 * Cancel closes that window without calling Result. Neither command checks the label values.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.Global;
using Evtavo.Platform.ViewModel;
using System;
using System.Windows;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel.MediaViewModels
{
    public class EditWeatherLableViewModel : ViewModelBase
    {
        /// <summary>
        /// Optional callback set by the opener; it is only ever invoked with true, by confirm, so a
        /// cancel is signalled only by the absence of a call.
        /// </summary>
        public Action<bool> Result;
        private string _weather;

        public string Weather
        {
            get { return _weather; }
            set { SetProperty(ref _weather, value, nameof(Weather)); }
        }

        private string _temperature;

        public string Temperature
        {
            get { return _temperature; }
            set { SetProperty(ref _temperature, value, nameof(Temperature)); }
        }

        private string _windPower;

        public string WindPower
        {
            get { return _windPower; }
            set { SetProperty(ref _windPower, value, nameof(WindPower)); }
        }

        private string _humidity;

        public string Humidity
        {
            get { return _humidity; }
            set { SetProperty(ref _humidity, value, nameof(Humidity)); }
        }

        private string _curTemperature;

        public string CurTemperature
        {
            get { return _curTemperature; }
            set { SetProperty(ref _curTemperature, value, nameof(CurTemperature)); }
        }


        public EditWeatherLableViewModel()
        {

        }

        /// <summary>
        /// Each read of this expression-bodied property builds a new DelegateCommand, and its
        /// can-execute lambda always returns true.
        /// </summary>
        public ICommand RestoreDefaultCommand => new DelegateCommand<object>(OnRestoreDefault, header => true);

        private void OnRestoreDefault(object obj)
        {
            SetDefaultLablevalue();
        }

        public ICommand ConfirmCommand => new DelegateCommand<object>(OnConfirm, header => true);

        private void OnConfirm(object obj)
        {
            // The command parameter must be the dialog's Window: null skips everything including
            // Result, and any other type throws InvalidCastException at the cast.
            if (obj != null)
            {
                // Result runs before Close, so the handler can read the edited properties while
                // the window is still open.
                Result?.Invoke(true);
                Window window = (Window)obj;


                window.Close();
            }
        }

        public ICommand CancelCommand => new DelegateCommand<object>(OnCancel, header => true);

        private void OnCancel(object obj)
        {
            if (obj != null)
            {
                Window window = (Window)obj;
                window.Close();
            }
        }

        /// <summary>
        /// Each label is looked up by its resource key; if the returned object is not a string, "as
        /// string" yields null and that label is cleared.
        /// </summary>
        private void SetDefaultLablevalue()
        {
            Weather = ResourceDictionaryManager.GetResource(@"PLMWeather_Weather", null) as string;
            Temperature = ResourceDictionaryManager.GetResource(@"PLMWeather_Temperature", null) as string;
            WindPower= ResourceDictionaryManager.GetResource(@"PLMWeather_WindPower", null) as string;
            Humidity= ResourceDictionaryManager.GetResource(@"PLMWeather_Humidity", null) as string;
            CurTemperature= ResourceDictionaryManager.GetResource(@"PLMWeather_CurTemperature", null) as string;

        }
    }

}
