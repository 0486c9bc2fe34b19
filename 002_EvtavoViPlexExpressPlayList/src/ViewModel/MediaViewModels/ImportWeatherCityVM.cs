/*
 * Backs a dialog that picks a city file path and then confirms or cancels. OpenFile shows a
 * WinForms open dialog limited to csv, xls and xlsx files and stores the chosen path in
 * WeatherCityFilePath. OpenDoWCFile opens a help page, choosing it by the CurrentLanguage
 * configuration value. Confirm resets IsCloseWindow to true and calls Result, then closes the
 * window only if the callback left the flag true, which lets the callback keep the dialog open.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.Global;
using System;
using System.Windows;
using System.Windows.Input;
using Evtavo.Platform.ViewModel;
using System.Windows.Forms;
using System.Windows.Documents;
using System.Diagnostics;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel.MediaViewModels
{
    public class ImportWeatherCityVM : ViewModelBase
    {
        public Action<bool> Result;
        private string _weatherCityFilePath;

        public string WeatherCityFilePath
        {
            get { return _weatherCityFilePath; }
            set { SetProperty(ref _weatherCityFilePath, value, nameof(WeatherCityFilePath)); }
        }

        /// <summary>
        /// 打开excel文件
        /// </summary>
        public ICommand OpenFile => new DelegateCommand<object>(OnOpenFile, res => true);
        private void OnOpenFile(object obj)
        {
            OpenFileDialog ofd = new OpenFileDialog();

            // The filter has a single entry whose display text and pattern are identical, so only
            // these three extensions are offered.
            ofd.Filter = "*.csv;*.xls;*.xlsx|*.csv;*.xls;*.xlsx";
            ofd.Multiselect = false;
            ofd.RestoreDirectory = false;
            //打开Excel文件
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // The path changes only when the dialog returns OK; cancelling leaves the previous
                // value in place.
                this.WeatherCityFilePath = ofd.FileName;
            }
        }

        /// <summary>
        /// 打开城市文件格式的说明页面
        /// </summary>
        public ICommand OpenDoWCFile => new DelegateCommand<object>(OnOpenDoWCFile, res => true);
        private void OnOpenDoWCFile(object obj)
        {
         
            Hyperlink link = new Hyperlink();
            // ZH, EN and JP each map to a page; any other value, including an unset one, falls
            // back to the same page as ZH.
            switch (ConfigFileManager.GetValueByKey("CurrentLanguage", 0))
            {
                case "ZH":
                    link.NavigateUri = new Uri("http://docs.example:8090/pages/viewpage.action?pageId=9571512");
                    break;
                case "EN":
                    link.NavigateUri = new Uri("http://docs.example:8090/pages/viewpage.action?pageId=9571528");
                    break;
                case "JP":
                    link.NavigateUri = new Uri("http://docs.example:8090/pages/viewpage.action?pageId=9571530");
                    break;
                default:
                    link.NavigateUri = new Uri("http://docs.example:8090/pages/viewpage.action?pageId=9571512");
                    break;
            }
            try
            {
                // The Hyperlink only holds the Uri. Its absolute URI string is handed to
                // Process.Start, and any exception is swallowed, so this command never throws.
                Process.Start(new ProcessStartInfo(link.NavigateUri.AbsoluteUri));
            }
            catch
            {
                // ignored
            }
        }

        public ICommand ConfirmCommand => new DelegateCommand<object>(OnConfirm, header => true);

        /// <summary>
        /// The Result callback can set this to false to keep the dialog open; because confirm
        /// resets it to true first, a false from an earlier confirm does not carry over.
        /// </summary>
        public bool IsCloseWindow=true;
        private void OnConfirm(object obj)
        {
            if (obj != null)
            {
                IsCloseWindow = true;
                Result?.Invoke(true);
                // When Result is null nothing can clear the flag, so the window always closes.
                if (IsCloseWindow)
                {
                    Window window = (Window)obj;


                    window.Close();
                }
            }
        }

        public ICommand CancelCommand => new DelegateCommand<object>(OnCancel, header => true);

        /// <summary>
        /// Cancel closes without calling Result and leaves WeatherCityFilePath unchanged.
        /// </summary>
        private void OnCancel(object obj)
        {
            if (obj != null)
            {
                Window window = (Window)obj;
                window.Close();
            }
        }
    }
}
