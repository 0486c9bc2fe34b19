/*
 * Plain data holder for a user-defined server entry: an integer id plus name and url strings. Each
 * property reads and writes its backing field unchanged.
 */
namespace Evtavo.Platform.Model.DBModel
{
    public class CareServer_UserDefinedServer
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
