/*
 * Describes one sensor as a JSON-bound view model for screen control. FunctionType and VendorType
 * carry the numeric codes for the measured quantity and the vendor. SensorItem holds ids, baud
 * rate and the live preview value, unit and connection flag, and only those three raise change
 * notification through SetProperty. Display names are looked up from resources keyed by enum
 * member names. A command forwards clicks to a callback the owner assigns.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Newtonsoft.Json;
using Evtavo.Platform.ViewModel;
using Evtavo.Platform.Global;
using System;
using System.Windows.Input;

namespace Evtavo.Platform.Model.Data.ScreenContrl
{
    public enum FunctionType
    {
        /// <summary>
        /// Values start at 1 and are written as numbers, so an absent or 0 functionId matches no
        /// member, and ToString then yields "0".
        /// </summary>
        SensorLabel_CO2=1,
        SensorLabel_PM25 = 2,
        SensorLabel_PM10 = 3,
        SensorLabel_AirPressure = 4,

        SensorLabel_AirHumi = 5,
        SensorLabel_AirTemperature = 6,
        SensorLabel_Noise = 7,
        SensorLabel_WindSpeed = 8,
        SensorLabel_WindDirection = 9,
        RadioFrequency_Light = 10,
        SensorLabel_Soiltemperature = 11,
        SensorLabel_Soilhumidity = 12,
        SensorLabel_Soilph = 13,
        SensorLabel_Rainfall = 14,
        SensorLabel_SNOWFALL = 15,
        SensorLabel_Uvradiation = 16,
        SensorLabel_Sunshineduration = 17,
        SensorLabel_Negativeoxygenionamount = 18,
        SensorLabel_PM100 = 19

    }
    public enum VendorType
    {
        Nova=1,
        NengHui=2,
        JXCT=3
    }


    public class SensorItem : ViewModelBase
    {
        public SensorItem() {
        }

        [JsonProperty("functionId")]
        public FunctionType FunctionId { get; set; }

        [JsonProperty("vendor")]
        public VendorType Vendor { get; set; }

        [JsonProperty("sensorId")]
        public int SensorId { get; set; }
        [JsonProperty("baudRate")]
        public int BaudRate { get; set; }
        [JsonProperty("vendorAliasName")]
        public string VendorAliasName { get; set; }


        private string _previewValue;
        [JsonProperty("previewValue")]
        public string PreviewValue
        {
            get=> _previewValue;
            set=>SetProperty(ref _previewValue,value);
        }

        private string _previewUnit;
        [JsonProperty("previewUnit")]
        public string PreviewUnit
        {
            get => _previewUnit;
            set => SetProperty(ref _previewUnit, value);
        }
        private bool _connected;
        [JsonProperty("connected")]
        public bool Connected
        {
            get => _connected;
            set => SetProperty(ref _connected, value);
        }
        private string _functionName;
       [JsonIgnore]
        public string FunctionName
        {
            get
            {
                // Looks up the label by enum member name, such as SensorLabel_PM25; with no
                // resource, the raw name is shown instead.
                var _result=ResourceDictionaryManager.GetResource(FunctionId.ToString());
                return _result==null?FunctionId.ToString():_result;
            }
            // The setter discards the incoming value and stores the current lookup, and the getter
            // never reads that field.
            set => SetProperty(ref _functionName, ResourceDictionaryManager.GetResource(FunctionId.ToString()));
        }
        private string _vendorName;
        [JsonIgnore]
        public string VendorName
        {
            get
            {
               var _result= ResourceDictionaryManager.GetResource(Vendor.ToString());
                return _result == null ? Vendor.ToString() : _result;
            }
            set => SetProperty(ref _vendorName, ResourceDictionaryManager.GetResource(Vendor.ToString()));
        }
        [JsonIgnore]
        public ICommand SetSyncPlay => new DelegateCommand<object>(OnSetSyncPlay, (arg) =>
            {
                return true;
            });
        public void OnSetSyncPlay(object obj)
        {
            // The owner must assign CommandCallBack before the command fires, since it is invoked
            // without a null check.
            CommandCallBack();
        }

        [JsonIgnore]
        public Action CommandCallBack { get; set; }

        
    }

}
