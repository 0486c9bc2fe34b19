/*
 * Holds the boot logo settings a device reports: whether the logo is enabled, its image path, and
 * a resolution width and height. The DataMember names give the lowercase JSON keys.
 * GetStartingUpLogoConfig fills it either by deserializing the gateway reply or by receiving it as
 * the session reply.
 */
using Evtavo.Platform.ViewModel;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.StartingUpLogo
{
    [DataContract]
    public class StartingUpLogoManageInfo:ViewModelBase
    {
        private bool _enable;

        [DataMember(Name = "enable")]
        public bool Enable
        {
            get { return _enable; }
            set
            {
               // Every setter goes through ViewModelBase.SetProperty instead of assigning the
               // field directly.
               SetProperty(ref _enable, value);
            }
        }
        private string _imagePath;

        [DataMember(Name = "imagePath")]
        public string ImagePath
        {
            get { return _imagePath; }
            set
            {
                SetProperty(ref _imagePath, value);
            }
        }

        private long _resolutionHeight;

        [DataMember(Name = "resolutionHeight")]
        public long ResolutionHeight
        {
            get { return _resolutionHeight; }
            set { SetProperty(ref _resolutionHeight, value); }
        }
        private long _resolutionWidth;

        [DataMember(Name = "resolutionWidth")]
        public long ResolutionWidth
        {
            get { return _resolutionWidth; }
            set
            {
                SetProperty(ref _resolutionWidth, value);
            }
        }             
    }

    
}
