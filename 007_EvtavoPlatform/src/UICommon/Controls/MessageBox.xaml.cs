using Evtavo.Platform.Enums;
using System;
using System.Media;

namespace UICommon.Controls
{
    /// <summary>
    /// The sender comes first and the event data second, following the usual .NET event handler
    /// shape.
    /// </summary>
    public delegate void DragChangedEventHandler(Object Sender, DragChangedEventArgs e);

    /// <summary>The data of a drag change; nothing raises one yet, so it carries none.</summary>
    public class DragChangedEventArgs : EventArgs
    {
    }
}
