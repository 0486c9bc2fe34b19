/*
 * Lists a terminal's daily play-log files and shows the plays of a chosen day. Read-back asks
 * LogManager for the terminal's log files and replaces LogFileList. Choosing a day loads that
 * day's file for the single selected terminal into PlayList, and DetailList is grouped from it.
 * ExportCommand writes PlayList to a CSV file.
 */
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Model.Bll.ScreenControl;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel;
using Evtavo.ViPlex.Express.Views.View;
using Microsoft.Practices.Composite.Presentation.Commands;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ViewModel.Control_ViewModel
{
    /// <summary>
    /// Media (play) log page (navigator Tag 9): the terminal's daily log files (LogManager), the
    /// plays of the chosen day grouped by media, and their export to CSV.
    /// </summary>
    public class MediaLogViewModel : ScreenCtrlViewModelBase
    {
        private ObservableCollection<MediaLogData> _logFileList = new ObservableCollection<MediaLogData>();
        private MediaLogData _selectedLogFile;
        private List<MediaLogDetailsOtherData> _playList = new List<MediaLogDetailsOtherData>();
        private List<MediaLogDetailsData> _detailList = new List<MediaLogDetailsData>();

        public MediaLogViewModel()
        {
            ReadBackDelegate = sn =>
            {
                List<MediaLogData> files;
                // Success is a return code of 1. On failure files may be null, and the list is
                // then rebuilt empty.
                bool ok = LogManager.GetInstance().GetLogFtpUrl(ScreenProtoStore.GetInstance().GetScreen(sn), out files) == 1;
                LogFileList = new ObservableCollection<MediaLogData>(files ?? new List<MediaLogData>());
                return ok;
            };
        }

        public ObservableCollection<MediaLogData> LogFileList
        {
            get { return _logFileList; }
            set { SetProperty(ref _logFileList, value, "LogFileList"); }
        }

        /// <summary>
        /// Choosing a day downloads its log and groups its plays by media.
        /// </summary>
        public MediaLogData SelectedLogFile
        {
            get { return _selectedLogFile; }
            set
            {
                SetProperty(ref _selectedLogFile, value, "SelectedLogFile");
                // Loading needs exactly one selected terminal; with none or several, the previous
                // PlayList and DetailList stay. The file asked for is the day's Date plus ".json".
                if (value != null && SelectScreenList?.Count == 1)
                {
                    PlayList = LogManager.GetInstance().GetLogFileOtherDetail(value.Date + ".json", SelectScreenList[0]) ?? new List<MediaLogDetailsOtherData>();
                    // DetailList is derived from the new PlayList, so this order matters. Null
                    // results become empty lists, so the bindings and the export check never see
                    // null.
                    DetailList = LogManager.GetInstance().GetLogFileDetail(PlayList) ?? new List<MediaLogDetailsData>();
                }
            }
        }

        public List<MediaLogDetailsOtherData> PlayList
        {
            get { return _playList; }
            set { SetProperty(ref _playList, value, "PlayList"); }
        }

        public List<MediaLogDetailsData> DetailList
        {
            get { return _detailList; }
            set { SetProperty(ref _detailList, value, "DetailList"); }
        }

        /// <summary>
        /// Exports the chosen day's plays to a CSV file the user picks.
        /// </summary>
        public ICommand ExportCommand
        {
            // A new command is built on each get. It can run only when the chosen day has at least
            // one play.
            get { return new DelegateCommand<object>(OnExport, arg => PlayList?.Count > 0); }
        }

        private void OnExport(object obj)
        {
            // The suggested file name is the day's Date. If the dialog is cancelled, nothing is
            // exported.
            var dialog = new System.Windows.Forms.SaveFileDialog() { Filter = "CSV|*.csv", FileName = SelectedLogFile?.Date };
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            bool ok = LogManager.GetInstance().ExportCSVFile(PlayList, dialog.FileName);
            // The outcome is reported with the restart page's success and error strings.
            WaitingBox.ShowResource(ok ? "UC_Reastart_SetSuccess" : "UC_Reastart_SetError", ok);
        }
    }
}
