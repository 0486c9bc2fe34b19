/*
 * Data contract carrying raw EDID bytes and a field rate. It is the payload of SetEdid and the
 * reply type of GetEdid.
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.VideoControl.Parameter
{
    [DataContract()]
    public class EdidParam
    {
        [DataMember(Name = "EDIDParam")]
        public byte[] Edid
        {
            get { return _edid; }
            set { _edid = value; }
        }

        [DataMember(Name = "fieldRate")]
        public int FieldRate
        {
            get { return _fieldRate; }
            set { _fieldRate = value; }
        }

        public EdidParam()
        {
        }

        /// <summary>
        /// Stores the caller's array itself, not a copy, so later changes to that array show up in
        /// this object.
        /// </summary>
        public EdidParam(byte[] edid, int fieldRate)
        {
            this._edid = edid;
            this._fieldRate = fieldRate;
        }

        private byte[] _edid;
        private int _fieldRate;

    }
}
