using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.AdvancedFeature
{
    /// <summary>
    /// Marked DataContract, yet no member carries DataMember, so the data contract serializer
    /// writes neither field.
    /// </summary>
    [DataContract]
    public class ResulutionData
    {
        public string ResolutionValue;

        /// <summary>
        /// Defaults to TV when built with the parameterless constructor.
        /// </summary>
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
