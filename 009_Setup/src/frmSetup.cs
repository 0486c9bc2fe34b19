/*
 * A nearly empty form whose constructor does the whole installation. After a 20-second pause it
 * runs "lodctr /r" in the background and installs DaemonService from the daemon folder. Only if
 * that install succeeds does it set the service to start automatically and start it, and then the
 * form closes itself.
 */
using System.Windows.Forms;

using System.Diagnostics;
using System.ComponentModel;

using System.ServiceProcess;
using System.Threading;
using System.Security.AccessControl;
using System.Security.Principal;

using System.Configuration.Install;
using Microsoft.Win32;

using System.Security;
using System.IO.Compression;

namespace Setup
{
    public class frmSetup : Form
    {
        private System.ComponentModel.IContainer components = null;

        public frmSetup()
        {
            Logger.Write("", "", "frmsetup start");
            // Blocks the UI thread for 20 seconds before anything else runs.
            System.Threading.Thread.Sleep(20000);
            InitializeComponent();

            string com = "lodctr /r";
            // lodctr /r rebuilds the performance counter settings. ExecuteCom does not wait for
            // it, so it may still be running while the service installs.
            ExecuteCom(com);
            Server ser = new Server();
            string servicename = "DaemonService";
            int starttype = (int)ServiceStartMode.Automatic;

            Logger.Write("", "", "frmsetup install service");
            if (ser.InstallService(servicename))
            {
                Logger.Write("", "", "frmsetup change start type");
                // These two steps run only after a successful install, and their results do not
                // change what happens next.
                ser.ChangeServiceStartType(starttype, servicename);

                Logger.Write("", "", "frmsetup start service");
                ser.StartService(servicename);
            }

            this.Close();
        }

        private void ExecuteCom(string command)
        {
            if (!string.IsNullOrEmpty(command))
            {
                using (Process pro = new Process())
                {
                    ProcessStartInfo info = new ProcessStartInfo();
                    info.FileName = "cmd.exe";
                    info.Arguments = "/C " + command;
                    info.UseShellExecute = false;
                    info.RedirectStandardInput = false;
                    info.RedirectStandardOutput = false;
                    info.CreateNoWindow = true;
                    pro.StartInfo = info;
                    try
                    {
                        // Start failures are swallowed. Close only frees the Process object's
                        // resources and does not end the started cmd.exe, so the command keeps
                        // running unobserved.
                        pro.Start();
                    }
                    catch
                    {
                    }
                    finally
                    {
                        if (pro != null) pro.Close();
                    }
                }
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(120, 0);
            this.Name = "frmSetup";
            this.Text = "Form1";
            this.ResumeLayout(false);
        }
    }
}
