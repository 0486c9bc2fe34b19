/*
 * Declares a delegate type for handlers that take a sender and plain EventArgs.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    public delegate void ApplyEventHandler(object sender, EventArgs e);
}
