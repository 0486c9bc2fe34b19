/*
 * Builds a reset file that is written to a removable drive. The constructor lists the screens that
 * are not offline and the drives whose type is Removable. If no drive is found, it adds a "no USB
 * drive" label in place of a path. The user picks a screen, a drive and one or both items to
 * reset. SelectScreen, SelectPath and OnAPStatuOper then switch IsButtonEnabled. OnConfirm turns
 * the choice into JSON holding the screen's Sn and a supportedId list, encrypts it with AES,
 * encodes it as Base64 and writes it to nova.RESET under the chosen path. A separate folder dialog
 * fills DesPath.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Global;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.Views.View;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ScreenManage.ViewModel
{
    class ResetInfomationViewModel : ViewModelBase
    {
        /// <summary>
        /// The key and IV are static byte arrays taken from the UTF-8 bytes of fixed literals and
        /// shared by every Encrypt call, so one JSON text always produces the same output.
        /// </summary>
        private static readonly byte[] Key = Encoding.UTF8.GetBytes("KEY_PLACEHOLDER_");
        private static readonly byte[] IV = Encoding.UTF8.GetBytes("KEY_PLACEHOLDER_");
        private string _desPath;
        /// <summary>
        /// Both start true here, but the constructor sets them to false.
        /// </summary>
        private bool _isResetPW = true;
        private bool _isResetBD = true;

        private ObservableCollection<ScreenProtoModel> _screenList;
        private List<string> _pathList = null;
        private bool _isButtonEnabled = false;
        private ScreenProtoModel _selectScreen = null;
        private string _selectPath = null;
        private List<string> _path;
        public ICommand ConfirmCmd
        {
            get;
            set;
        }

        public ICommand CancelCmd
        {
            get;
            set;
        }

        public ICommand APStatuOper
        {
            get;
            set;
        }

        public string DesPath
        {
            get { return _desPath; }
            set { SetProperty(ref _desPath, value); }
        }

        public bool IsResetPW
        {
            get { return _isResetPW; }
            set { SetProperty(ref _isResetPW, value); }
        }
        public bool IsResetBD
        {
            get { return _isResetBD; }
            set { SetProperty(ref _isResetBD, value); }
        }

        public ObservableCollection<ScreenProtoModel> ScreenList
        {
            get { return _screenList; }
            set { SetProperty(ref _screenList, value); }
        }

        public List<string> PathList
        {
            get { return _pathList; }
            set { SetProperty(ref _pathList, value); }
        }

        public bool IsButtonEnabled
        {
            get
            {
                return _isButtonEnabled;
            }

            set
            {
                SetProperty(ref _isButtonEnabled, value);
            }
        }

        public ScreenProtoModel SelectScreen
        {
            get
            {
                return _selectScreen;
            }

            set
            {
                SetProperty(ref _selectScreen, value);
                // Choosing a screen enables the button, but clearing the selection does not
                // disable it.
                if (_selectScreen != null)
                {
                    IsButtonEnabled = true;
                }
            }
        }

        public string SelectPath
        {
            get
            {
                return _selectPath;
            }

            set
            {
                SetProperty(ref _selectPath, value);
                // Matches the label that the constructor adds when there is no removable drive.
                // The field is then emptied without a notification: the view still shows the
                // label, but OnConfirm's IsNullOrEmpty check rejects it.
                if (value == ResourceDictionaryManager.GetResource("Text_NoUSBDriveDetected"))
                {
                    _selectPath = "";
                    IsButtonEnabled = false;
                }
                else
                {
                    IsButtonEnabled = true;
                }
            }
        }

        public List<string> Path
        {
            get
            {
                return _path;
            }

            set
            {
                SetProperty(ref _path, value);
            }
        }

        public ResetInfomationViewModel()
        {
            this.ConfirmCmd = new DelegateCommand<Object>(this.OnConfirm);
            this.CancelCmd = new DelegateCommand<Object>(this.OnCancel);
            this.APStatuOper = new DelegateCommand<object>(OnAPStatuOper, arg => true);

            ObservableCollection<ScreenProtoModel> temp = ScreenProtoStore.GetInstance().Screenlist;
            ObservableCollection<ScreenProtoModel> _selectScreen = new ObservableCollection<ScreenProtoModel>();
            // Only screens whose State is not OFFLINE are offered for selection.
            foreach (var item in temp)
            {
                if (item.State != Platform.Enums.ScreenStateEnum.OFFLINE)
                {
                    _selectScreen.Add(item);
                }
            }
            this.ScreenList = _selectScreen;

            Path = new List<string>();
            // Only Removable drives are listed; each entry is the drive's root name from
            // DriveInfo.Name.
            foreach (var drive in DriveInfo.GetDrives())
            {
                if (drive.DriveType == DriveType.Removable)
                {
                    Path.Add(drive.Name);
                }
            }
            if (Path.Count == 0)
            {
                // Keeps the list from being empty by adding a localized label that the SelectPath
                // setter recognises.
                Path.Add(ResourceDictionaryManager.GetResource("Text_NoUSBDriveDetected"));
            }

            // Nothing is selected at start, so the button and both reset options begin off.
            IsButtonEnabled = false;
            IsResetPW = false;
            IsResetBD = false;
        }

        public static string Encrypt(string plainText)
        {
            byte[] encrypted;
            using (Aes aesAlg = Aes.Create())
            {
                aesAlg.Key = Key;
                aesAlg.IV = IV;
                // ECB with PKCS7 padding: each 16-byte block is encrypted on its own, and the last
                // block is padded to full size.
                aesAlg.Mode = System.Security.Cryptography.CipherMode.ECB;
                aesAlg.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);
                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        // The writer encodes the string as UTF-8. Disposing it flushes and closes
                        // the CryptoStream, which writes the final padded block.
                        using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                        {
                            swEncrypt.Write(plainText);
                        }
                        // This read happens after the writer is disposed so the last block is
                        // included; MemoryStream.ToArray still works after the stream is closed.
                        encrypted = msEncrypt.ToArray();
                    }
                }
            }
            // Base64 turns the cipher bytes into text that File.WriteAllText can store.
            return Convert.ToBase64String(encrypted);
        }


        public void OnConfirm(Object obj)
        {
            // The command stays silent when no screen is chosen.
            if (null == SelectScreen)
            {
                return;
            }
            string snId = SelectScreen.Sn;//sn保存节点ID
            string desPath = SelectPath;//usb选择的路径

            string strJson = "";
            // At least one item must be checked and a non-empty path chosen. "参数为空" is passed as
            // the resource key for the message.
            if ((!IsResetPW && !IsResetBD) || string.IsNullOrEmpty(SelectPath))
            {
                WaitingBox.ShowResource("参数为空", 5);
                return;
            }

            //json 格式
            if (IsResetPW && IsResetBD)
            {
                // Id 1 stands for the password item and id 2 for the other item. Example: Sn "ABC"
                // with both items gives {"snId":"ABC","supportedId":[1,2]}. Sn is pasted in with
                // no JSON escaping.
                strJson = "{\"snId\":\"" + snId + "\",\"supportedId\":[1,2]}";
            }
            // The three conditions do not overlap, and the neither-checked case has already
            // returned, so strJson is always set.
            if (!IsResetPW && IsResetBD)
            {
                strJson = "{\"snId\":\"" + snId + "\",\"supportedId\":[2]}";
            }
            if (IsResetPW && !IsResetBD)
            {
                strJson = "{\"snId\":\"" + snId + "\",\"supportedId\":[1]}";
            }


            string filenameW = Encrypt(strJson);
            // The file name is fixed, so writing again to the same drive replaces the earlier
            // file.
            string fullPath = desPath + "\\nova.RESET";

            try
            {
                // Any exception from the write shows the failure message and returns before the
                // success message.
                File.WriteAllText(fullPath, filenameW);
            }
            catch (Exception)
            {
                WaitingBox.ShowResource("Reset_Info_false", false, 5);
                return;
            }

            WaitingBox.ShowResource("Reset_Info_success", true, 5);

        }

        public void OnCancel(Object obj)
        {
            if (obj != null)
            {
                (obj as Window).Close();
            }
        }
        /// <summary>
        /// Recomputes the button state when a checkbox changes. The button turns on only if at
        /// least one item is checked and SelectPath is not null.
        /// </summary>
        public void OnAPStatuOper(object obj)
        {
            if (!IsResetPW && !IsResetBD)//两项目都不选择
            {
                IsButtonEnabled = false;
            }
            else
            {

                if (IsResetPW||IsResetBD)
                {
                    if (null != SelectPath)
                    {
                        IsButtonEnabled = true;
                    }
                    else
                    {
                        IsButtonEnabled = false;
                    }
                }
                else
                {
                    IsButtonEnabled = false;
                }
            }
           

        }

        /// <summary>
        /// The expression body makes a new command object on each read of the property.
        /// </summary>
        public ICommand OpenFile => new DelegateCommand<object>(OnOpenFile);

        //打开文件夹选择对话框
        private void OnOpenFile(object obj)
        {
            System.Windows.Forms.FolderBrowserDialog fileDialog = new System.Windows.Forms.FolderBrowserDialog();
            if (System.Windows.Forms.DialogResult.OK == fileDialog.ShowDialog())
            {
                // Picking the folder that is already set returns early, so DesPath raises no
                // change.
                if (DesPath == fileDialog.SelectedPath)
                {
                    return;
                }

                DesPath = fileDialog.SelectedPath;
            }

        }
    }
}
