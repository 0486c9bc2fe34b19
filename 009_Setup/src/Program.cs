/*
 * Entry point for the setup. It shows the setup form only when the process already runs as an
 * administrator. Otherwise it relaunches its own executable through the shell's "runas" verb,
 * which asks Windows for elevation, and lets this unelevated instance end.
 */
using System;
using System.Windows.Forms;
using System.Security.Principal;
using System.ServiceProcess;
using System.Diagnostics;

namespace Setup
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
                WindowsIdentity id = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(id);

                if (principal.IsInRole(WindowsBuiltInRole.Administrator))
                {
                    Application.Run(new frmSetup());
                
                }
                else
                {
                    ProcessStartInfo psi = new ProcessStartInfo();
                    psi.UseShellExecute = true;
                    psi.WorkingDirectory = Environment.CurrentDirectory;
                    psi.FileName = Application.ExecutablePath;
                    // "runas" only takes effect with UseShellExecute set to true. If the user
                    // declines the prompt, Process.Start throws and Main returns without starting
                    // anything.
                    psi.Verb = "runas";
                    try
                    {
                        Process.Start(psi);
                    }
                    catch
                    {
                        return;
                    }
                    // No form is running in this instance, so Main simply returns after this call
                    // and the elevated copy does the work.
                    Application.Exit();
                }
            }
            catch (Exception)
            {
               
            }
        }      
    }
}
