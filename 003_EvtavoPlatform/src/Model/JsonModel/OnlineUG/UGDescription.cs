using System.Collections.Generic;
using System.Linq;
using Evtavo.Platform.Global;

namespace Evtavo.Platform.Model.JsonModel.OnlineUG
{
    /// <summary>
    /// The upgrade notes (Markdown) of a package, one entry per language code. ToString gives the
    /// notes in the current language, else the first ones.
    /// </summary>
    public class UGDescription : Dictionary<string, string>
    {
        public override string ToString()
        {
            string lang = ConfigFileManager.GetValueByKey("CurrentLanguage");
            if (lang != null && TryGetValue(lang, out var text))
            {
                return text;
            }
            return Values.FirstOrDefault() ?? "";
        }
    }
}
