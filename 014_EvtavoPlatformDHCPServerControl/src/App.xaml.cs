using System.Windows;

namespace Evtavo.Platform.DHCPServerControl
{
    public partial class App : Application
    {
    }
}
