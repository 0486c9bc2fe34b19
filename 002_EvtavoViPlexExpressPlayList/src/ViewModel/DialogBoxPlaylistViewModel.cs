/*
 * Drives a general message dialog whose icon, title, text and button height the caller sets, and
 * reports through groupInfoChanged how it was dismissed: "1" for Save, "0" for Close and "-1" when
 * the window closes any other way. HasCloseAction records that a result has already been sent, so
 * the closing path does not send a second one. ImagFlag must be set before the Loaded command
 * runs, because only OnLoaded turns it into an image path.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using Evtavo.Platform.Global;
using Evtavo.Platform.ViewModel;
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.Source.DBModel;
using Evtavo.ViPlex.Express.PlayList.View;
using Evtavo.ViPlex.Express.Views.Controls;
using Evtavo.Platform.Model.Data;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    public class DialogBoxPlaylistViewModel : ViewModelBase
    {
        /// <summary>
        /// In OnLoaded, 0, 1 and 2 select the question, warning and error icons; any other value
        /// leaves ImagSource unset.
        /// </summary>
        public int ImagFlag = 0;
        /// <summary>
        /// Defaults to the "Warning" resource string until the caller sets Title.
        /// </summary>
        private string title = ResourceDictionaryManager.GetResource("Warning") as string;
        public DialogBoxPlaylistViewModel()
        {
            SaveCommand = new DelegateCommand<object>(OnSaveCommand, arg => true);
            CloseCommand = new DelegateCommand<object>(OnCloseCommand, arg => true);
            Loaded = new DelegateCommand<object>(OnLoaded, arg => true);
            Closing = new DelegateCommand<object>(OnClosing, arg => true);
            GridButtonHeight = 50;
            HasCloseAction = false;
        }
        public bool HasCloseAction { get; set; }
        private string _imagSource;
        public string ImagSource
        {
            get => _imagSource;
            set { SetProperty(ref _imagSource, value); }
        }
        public Action<string> groupInfoChanged { get; set; }
        private string connent;
        public string Connent
        {
            get => connent;
            set
            {
                SetProperty(ref connent, value);
            }
        }
        private double gridButtonHeight;
        public double GridButtonHeight
        {
            get => gridButtonHeight;
            set
            {
                SetProperty(ref gridButtonHeight, value);
            }
        }
        public string Title
        {
            get { return title; }
            set
            {
                SetProperty(ref title, value);
            }
        }
        private string groupName;
        public string GroupName
        {
            get { return groupName; }
            set { SetProperty(ref groupName, value); }
        }
        public ICommand Loaded { get; set; }

        public void OnLoaded(object obj)
        {
            switch (ImagFlag)
            {
                case 0: ImagSource = @"/Evtavo.ViPlex.Express.Views;component/Themes/Images/nova/question.png"; break;
                case 1:ImagSource = @"/Evtavo.ViPlex.Express.Views;component/Themes/Images/nova/waring.png"; break;
                case 2:ImagSource = @"/Evtavo.ViPlex.Express.Views;component/Themes/Images/nova/error.png"; break;
            }       
        }
        public ICommand SaveCommand { get; set; }

        public void OnSaveCommand(object obj)
        {
            if (obj != null)
            {
                // The command parameter must be the dialog's Window; any other type makes the cast
                // throw.
                Window window = (Window)obj;
                // The flag is set before window.Close() so that, if closing the window raises the
                // Closing command, OnClosing already sees a result pending and skips its "-1".
                this.HasCloseAction = groupInfoChanged != null;
                window.Close();
                if (groupInfoChanged != null)
                {
                    this.HasCloseAction = true;
                    groupInfoChanged("1");
                }
            }
        }
        public ICommand CloseCommand { get; set; }

        public void OnCloseCommand(object obj)
        {
            if (obj != null)
            {
                Window window = (Window)obj;
                this.HasCloseAction = groupInfoChanged != null;
                window.Close();
                if (groupInfoChanged != null)
                {
                    this.HasCloseAction = true;
                    groupInfoChanged("0");
                }
            }
        }

        public ICommand Closing { get; set; }

        public void OnClosing(object obj)
        {
            if (obj != null)
            {
                Window window = (Window)obj;
                window.Close();
                // Reports "-1" only when neither Save nor Close has already sent a result.
                if (groupInfoChanged != null && !this.HasCloseAction)
                {
                    this.HasCloseAction = true;
                    groupInfoChanged("-1");
                }
            }
        }
    }
}
