/*
 * Starts the uninstaller only with administrator rights: an elevated process runs the form,
 * otherwise it relaunches its own executable through the shell "runas" verb, which asks for
 * elevation, and this instance exits.
 */
using System;
using System.Diagnostics;
using System.Security.Principal;
using System.Windows.Forms;

namespace Uninstall
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                var identity = WindowsIdentity.GetCurrent();
                var principal = new WindowsPrincipal(identity);
                if (principal.IsInRole(WindowsBuiltInRole.Administrator))
                {
                    // The form's constructor performs the uninstall work before Run starts.
                    Application.Run(new Form1());
                }
                else
                {
                    var psi = new ProcessStartInfo();
                    psi.UseShellExecute = true;
                    psi.WorkingDirectory = Environment.CurrentDirectory;
                    psi.FileName = Application.ExecutablePath;
                    psi.Verb = "runas";

                    try
                    {
                        // If elevation is declined or the launch fails, Start throws and this
                        // process returns without doing anything.
                        Process.Start(psi);
                    }
                    catch
                    {
                        return;
                    }

                    Application.Exit();
                }
            } catch (Exception e)
            {
                // Any other exception is only written to debug output, and the process then ends
                // normally.
                Debug.WriteLine(e.Message);
            }
        }
    }
}
