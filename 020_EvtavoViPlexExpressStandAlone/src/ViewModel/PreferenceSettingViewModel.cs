/*
 * Backs the preference settings. Only the AutoStart toggle has an effect: it records the choice as
 * AutoStart in the player config file and registers or removes the running executable, with a
 * -autostart argument, under the machine-wide Run key of the registry. A failed change rolls the
 * toggle, config and registry back and shows an error tip. HardWareAccelarate is just a bindable
 * value and is not read by this class.
 */
using Microsoft.Win32;
using Evtavo.Platform.Global;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.StandAlone.Class;
using Evtavo.ViPlex.Express.Views.View;
using System;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.StandAlone.ViewModel
{
    /// <summary>
    /// RoutingView VM
    /// </summary>
    public class PreferenceSettingViewModel : ViewModelBase
    {
        /// <summary>
        /// win7下注册表中控制开机自启项路径
        /// </summary>
        private const string Win7RegeditStr = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
        /// <summary>
        /// win10下注册表中控制开机自启项路径
        /// </summary>
        private const string Win10RegeditStr = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Run";

        private bool hardWareAccelarate;
        private bool autoStart;
        public PreferenceSettingViewModel()
        {
            PropertyChanged += ModelPropertyChanged;
        }

        private void ModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                default:
                    break;
            }
        }

        /// <summary>
        /// 硬件加速开关
        /// 暂时无效，没有该需求
        /// </summary>
        public bool HardWareAccelarate
        {
            get { return hardWareAccelarate; }
            set
            {
                SetProperty(ref hardWareAccelarate, value);
            }
        }

        /// <summary>
        /// 开机自启opacity
        /// </summary>
        public bool AutoStart
        {
            get { return autoStart; }
            set
            {
                SetProperty(ref autoStart, value);
            }
        }

        /// <summary>
        /// 开机自启Commmand
        /// </summary>
        public ICommand AutoPlayCommand
        {
            get
            {
                return new Microsoft.Practices.Composite.Presentation.Commands.DelegateCommand<object>(OnAutoPlayCommand, arg =>
                {
                    return true;
                });
            }
        }
        /// <summary>
        /// 开机自启Commmand
        /// </summary>
        /// <param name="obj"></param>
        public void OnAutoPlayCommand(object obj)
        {
            // The current AutoStart value is taken as the requested state; this command only
            // applies it.
            if (AutoStart == true)
            {
                try
                {
                    // The config is written before the registry. If the registry write fails, for
                    // example when the process lacks write access to HKEY_LOCAL_MACHINE, the catch
                    // rewrites the config to "false".
                    Evtavo.Platform.Global.ConfigFileManager.SetKeyAndValue("AutoStart", "true", ConfigFileLocationEnum.VplayerConfigFile);
                    // For an executable at C:\Player\Player.exe the stored value is
                    // "C:\Player\Player.exe -autostart".
                    SetAutoRun($"{System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName} -autostart", true);
                    WaitingBox.ShowResource("SetSuccesTip", true, 5, 1, true);
                }
                catch
                {
                    // Rollback: the toggle and the config go back to off. The registry entry is
                    // removed on a best-effort basis, and a second failure is ignored so that the
                    // error tip still appears.
                    AutoStart = false;
                    Evtavo.Platform.Global.ConfigFileManager.SetKeyAndValue("AutoStart", "false", ConfigFileLocationEnum.VplayerConfigFile);
                    try
                    {
                        SetAutoRun($"{System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName} -autostart", false);
                    }
                    catch
                    {
                    }
                    WaitingBox.ShowResource("SetErrorTip", false, 5, 5, true);
                }
                return;
            }
            else
            {
                try
                {
                    Evtavo.Platform.Global.ConfigFileManager.SetKeyAndValue("AutoStart", "false", ConfigFileLocationEnum.VplayerConfigFile);
                    SetAutoRun($"{System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName} -autostart", false);
                    WaitingBox.ShowResource("SetSuccesTip", true, 5, 1, true);
                }
                catch
                {
                    // Mirror of the rollback above: when turning off fails, the toggle, the config
                    // and the registry entry are set back to on.
                    AutoStart = true;
                    Evtavo.Platform.Global.ConfigFileManager.SetKeyAndValue("AutoStart", "true", ConfigFileLocationEnum.VplayerConfigFile);
                    try
                    {
                        SetAutoRun($"{System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName} -autostart", true);
                    }
                    catch
                    {
                    }
                    WaitingBox.ShowResource("SetErrorTip", false, 5, 5, true);
                }
            }
        }
        /// <summary>
        /// 具体开机自启实现方法
        /// <解析>
        /// win7系统路径 HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Run
        /// win10系统路径 HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Run
        /// </解析>
        /// </summary>
        /// <param name="path"></param>
        /// <param name="isAutoRun"></param>
        private void SetAutoRun(string path, bool isAutoRun)
        {
            // Opens the Run key under HKEY_LOCAL_MACHINE for writing and creates it if it is
            // missing. It then writes or deletes the value named "autoStart". Exceptions go to the
            // caller, which does the rollback, and the key is closed in every case.
            RegistryKey reg = null;
            try
            {
                string KeyName = "autoStart";
                // WIN7 uses the plain Run path. WIN10 and every other version reported use the
                // Wow6432Node path.
                WindowsVersion windowsVersion = CommonHelper.GetInstance().GetWindowsVersion();
                switch (windowsVersion)
                {
                    case WindowsVersion.WIN7:
                        {
                            reg = Registry.LocalMachine.OpenSubKey(Win7RegeditStr, true);
                            if (reg == null)
                            {
                                reg = Registry.LocalMachine.CreateSubKey(Win7RegeditStr);
                            }
                            if (isAutoRun)
                            {
                                reg.SetValue(KeyName, path);
                            }
                            else
                            {
                                // With false as the second argument, deleting a value that does
                                // not exist does not throw, so turning the option off twice
                                // succeeds.
                                reg.DeleteValue(KeyName, false);
                            }
                        }
                        break;
                    case WindowsVersion.WIN10:
                        {
                            reg = Registry.LocalMachine.OpenSubKey(Win10RegeditStr, true);
                            if (reg == null)
                            {
                                reg = Registry.LocalMachine.CreateSubKey(Win10RegeditStr);
                            }
                            if (isAutoRun)
                            {
                                reg.SetValue(KeyName, path);
                            }
                            else
                            {
                                reg.DeleteValue(KeyName, false);
                            }
                        }
                        break;
                    default:
                        {
                            reg = Registry.LocalMachine.OpenSubKey(Win10RegeditStr, true);
                            if (reg == null)
                            {
                                reg = Registry.LocalMachine.CreateSubKey(Win10RegeditStr);
                            }
                            if (isAutoRun)
                            {
                                reg.SetValue(KeyName, path);
                            }
                            else
                            {
                                reg.DeleteValue(KeyName, false);
                            }
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (reg != null)
                    reg.Close();
            }
        }
    }
}
