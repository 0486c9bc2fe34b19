/*
 * Holds one configuration entry as a key name and its string value, both plain read-write
 * properties with no checks or defaults.
 */
namespace Evtavo.Platform.Global
{
    public class ConfigFileItem
    {
        private string _itemNameKey;
        private string _itemValue;

        public string ItemNameKey
        {
            get { return _itemNameKey; }
            set { _itemNameKey = value; }
        }

        public string ItemValue
        {
            get { return _itemValue; }
            set { _itemValue = value; }
        }
    }
}
