/*
 * Font settings: a list of family names, a style, an integer size and an underline flag.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Evtavo.Public.Net.WebSock.Entity
{
    public class Font
    {
        public List<string> family;
        public string style;
        public int size;
        public bool isUnderline;

    }
}
