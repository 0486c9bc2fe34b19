/*
 * Holds widgets and widget containers; the constructor creates both lists, so a new Content never
 * starts with null lists.
 */
using System.Collections.Generic;


namespace Evtavo.Public.Net.WebSock.Entity
{
    public class Content
    {
        public List<Widget> widgets;
        public List<WidgetContainer> widgetContainers;

        public Content()
        {
            widgets = new List<Widget>();
            widgetContainers = new List<WidgetContainer>();
        }


    }
}
