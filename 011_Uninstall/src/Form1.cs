using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

namespace Uninstall
{
    public class Form1 : Form
    {
        private List<String> appList = new List<String>();

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// The whole job runs in the constructor: remove the daemon service, then end the companion
        /// programs.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            String srvName = "DaemonService";
            Server server = new Server();
            server.UninstallService(srvName);
            // These names must be in the list before killProcess runs, because it only matches
            // against this list.
            appList.Add("Proto");
            appList.Add("Scheduler");
            appList.Add("Router");
            appList.Add("VPlayer");
            killProcess();
            this.Close();
        }

        public void killProcess()
        {
            Process[] processes = Process.GetProcesses();
            foreach (Process p in processes)
            {
                Console.WriteLine(p.ProcessName);
                // ProcessName has no ".exe" suffix and the match is case-sensitive, so entries
                // must equal the process name exactly.
                if (appList.Contains(p.ProcessName))
                {
                    // Kill throws if the process has already exited or access is denied, and
                    // nothing here catches it.
                    p.Kill();
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(116, 0);
            this.Name = "Form1";
            this.Text = "Form1";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
