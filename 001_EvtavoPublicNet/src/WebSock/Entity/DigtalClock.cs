/*
 * A digital clock media item that adds nothing to AbstractMedia, and its metadata: zone, regular,
 * text attributes, a fixed text with its own attributes, and week and suffix template lists that
 * start empty.
 */
using System.Collections.Generic;


namespace Evtavo.Public.Net.WebSock.Entity
{
    public class DigtalClock:AbstractMedia
    {
        public DigtalClock()
        {
            
        }
    }

    public class DigtalClockMetadata
    {
        public string zone;
        public string regular;
        public TextAttribute textAttributes;
        public SolidText solidText;
        public List<string> weekTemplates = new List<string>();
        public List<string> suffixTemplates = new List<string>();

        public class SolidText
        {
            public string text;
            public TextAttribute textAttributes;
        }
    }
}
