using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.AdvancedFeature
{
    /// <summary>
    /// The resolution sent to the terminal: its value and the display interface it is for.
    /// </summary>
    [DataContract]
    public class ResulutionData
    {
        [DataMember(Name = "resolutionValue")]
        public string ResolutionValue;

        /// <summary>
        /// Defaults to TV when built with the parameterless constructor.
        /// </summary>
        [DataMember(Name = "displayModel")]
        public DisPlayModels DisPlayModel = DisPlayModels.DISPLAY_INTERFACE_TV; 

        public ResulutionData()
        {

        }

        public ResulutionData(DisPlayModels displayModel,string resolutionValue)
        {
            DisPlayModel = displayModel;

            ResolutionValue = resolutionValue;
        }
    }
}
