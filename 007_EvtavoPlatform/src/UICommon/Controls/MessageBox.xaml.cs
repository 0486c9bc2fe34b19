using Evtavo.Platform.Enums;
using Evtavo.Platform.Resource.Language;
using System;
using System.Media;

namespace UICommon.Controls
{
    /// <summary>
    /// The sender comes first and the event data second, following the usual .NET event handler
    /// shape.
    /// </summary>
    public delegate void DragChangedEventHandler(Object Sender, DragChangedEventArgs e);
}
