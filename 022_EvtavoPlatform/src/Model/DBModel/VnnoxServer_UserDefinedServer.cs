/*
 * Plain record of a user-defined server with an integer id and name and url strings. Every
 * property passes straight to its field with no checks, so null or empty values are kept.
 */
namespace Evtavo.Platform.Model.DBModel
{
    public class VnnoxServer_UserDefinedServer
    {
        private int _id;                            ///id
        private string _name;   ///name
        private string _url;   ///url

        public int id                    ///id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string name   ///name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string url   ///url
        {
            get { return _url; }
            set { _url = value; }
        }
    }
}
