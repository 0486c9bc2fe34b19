using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Vnnox
{
    /// <summary>
    /// Cloud binding settings exchanged with a terminal; only members marked DataMember are
    /// serialized, under the names given.
    /// </summary>
    [DataContract]
    public class TerminalVnnoxConfig
    {
        private bool _isBind;

        private string _errorDescription;

        private string _baseUrl;

        private string _serverPlayerName;

        /// <summary>
        /// Holds the platform password in plain text and is serialized with the rest of the object.
        /// </summary>
        private string _password;

        private string _username;

        /// <summary>
        /// Starts as an empty list so Data is never null on a new instance unless a deserialized
        /// reply or caller sets it to null.
        /// </summary>
        private ServerPlayerList _data = new ServerPlayerList();

        /// <summary>
        /// Gets or sets a value indicating whether the _is bind.
        /// </summary>
        /// <value>
        /// true if this instance is bind; otherwise, false.
        /// </value>
        [DataMember(Name ="isBind")]
        public bool IsBind
        {
            get { return this._isBind; }
            set { this._isBind = value; }
        }

        /// <summary>
        /// Gets or sets the error description.
        /// </summary>
        /// <value>
        /// The error description.
        /// </value>
        [DataMember(Name = "errorDescription")]
        public string ErrorDescription
        {
            get { return this._errorDescription; }
            set { this._errorDescription = value; }
        }

        /// <summary>
        /// Gets or sets the base URL.
        /// </summary>
        /// <value>
        /// The base URL.
        /// </value>
        [DataMember(Name = "baseUrl")]
        public string BaseUrl
        {
            get { return this._baseUrl; }
            set { this._baseUrl = value; }
        }


        /// <summary>
        /// Gets or sets the name of the server player.
        /// </summary>
        /// <value>
        /// The name of the server player.
        /// </value>
        [DataMember(Name = "serverPlayerName")]
        public string ServerPlayerName
        {
            get { return this._serverPlayerName; }
            set { this._serverPlayerName = value; }
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        [DataMember(Name = "password")]
        public string Password
        {
            get { return this._password; }
            set { this._password = value; }
        }

        /// <summary>
        /// Gets or sets the name of the user.
        /// </summary>
        /// <value>
        /// The name of the user.
        /// </value>
        [DataMember(Name = "username")]
        public string UserName
        {
            get { return this._username; }
            set { this._username = value; }
        }

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        [DataMember(Name = "data")]
        public ServerPlayerList Data
        {
            get { return this._data; }
            set { this._data = value; }
        }
    }
}
