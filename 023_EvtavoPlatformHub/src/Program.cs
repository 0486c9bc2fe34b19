/*
 * Entry point whose Main returns at once without using its arguments.
 */
using Evtavo.Platform.Hub.Server;
using Evtavo.Platform.Hub.Unity;

namespace Evtavo.Platform.Hub
{
    class Program
    {
        static void Main(string[] args)
        {
        }
    }
}
