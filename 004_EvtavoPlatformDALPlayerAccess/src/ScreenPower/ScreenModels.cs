/*
 * Data contract for the screen power mode that SetModel sends and GetModel reads back. It holds a
 * fixed SCREENPOWER type tag, a source, and a mode.
 */
using Evtavo.Platform.DAL.Player.Access.Common;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.ScreenPower
{
    using Models = Common.Models;
    [DataContract]
    public class ScreenModels
    {     

        #region field
        /// <summary>
        /// The type tag has only a getter, so callers cannot replace it through the property.
        /// </summary>
        private string _type = "SCREENPOWER";        
        private Source _source = new Source();
        /// <summary>
        /// AUTO is the mode a new instance carries until Models is set.
        /// </summary>
        private Models _models = Models.AUTO;
        #endregion

        #region property
        [DataMember(Name = "type")]
        public string Type
        {
            get { return _type; }
        }
        /// <summary>
        /// 屏体开关状态源
        /// </summary>
        [DataMember(Name = "source")]
        public Source Source
        {
            get { return _source; }
            set { _source = value; }
        }
        [DataMember(Name= "mode")]
        public Models Models
        {
            get
            {
                return _models;
            }
            set
            {
                _models = value;
            }
        }
        #endregion
    }
}
