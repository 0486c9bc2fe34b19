/*
 * Drives the export dialog. Setting PlayListDataList builds one progress row per program,
 * OnSelectPathCommand picks the target folder, and OnExportCommand hands both to PlaylistExportBLL
 * together with listener. The BLL reports back through listener to ExportCallBack. That method
 * updates the matching row's Percent, and on completion or failure it re-enables the controls and
 * passes the outcome to CallBack. IsEnableOpr stays false from the start of an export until one of
 * those final reports.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.Bll;
using Evtavo.Platform.Model.Bll.Interaction;
using Evtavo.Platform.Model.Bll.ScreenControl;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.ViewModel;
using Microsoft.Practices.Composite.Presentation.Commands;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel.Interaction
{
    /// <summary>
    /// 节目导出的视图模型：the programs to export (one row each), the target folder, and the export's progress as
    /// PlaylistExportBLL reports it. CallBack gets the CallBackEnum name of the outcome.
    /// </summary>
    public class Playlist_ExportViewModel : ViewModelBase
    {
        public Playlist_ExportViewModel()
        {
            // Wraps ExportCallBack so every report PlaylistExportBLL makes for this export reaches
            // this view model.
            listener = new InteractionListener<FileTransfered>(ExportCallBack);
            SelectPathCommand = new DelegateCommand<object>(OnSelectPathCommand, arg => true);
            ExportCommand = new DelegateCommand<object>(OnExportCommand, arg => true);
            IsEnableOpr = true;
        }

        public InteractionListener<FileTransfered> listener { get; set; }

        /// <summary>
        /// 回调方法
        /// </summary>
        public Action<string> CallBack { get; set; }

        public bool IsExporting { get; set; }

        private ObservableCollection<PlayListData> playListDataList = new ObservableCollection<PlayListData>();
        /// <summary>
        /// 要导出的节目
        /// </summary>
        public ObservableCollection<PlayListData> PlayListDataList
        {
            get { return playListDataList; }
            set
            {
                SetProperty(ref playListDataList, value);
                // Each program gets a row starting at "0". Both its name and its uuid are kept
                // because a report's key may be either.
                ProgramDataList = new ObservableCollection<ProgramData>(value.Select(x => new ProgramData { ProgramName = x.name, UUID = x.uuid.ToString(), Percent = "0" }));
            }
        }

        private ObservableCollection<ProgramData> programDataList = new ObservableCollection<ProgramData>();
        public ObservableCollection<ProgramData> ProgramDataList
        {
            get { return programDataList; }
            set { SetProperty(ref programDataList, value); }
        }

        private string exportPath;
        /// <summary>
        /// 导出的路径
        /// </summary>
        public string ExportPath
        {
            get { return exportPath; }
            set { SetProperty(ref exportPath, value); }
        }

        private bool isEnableOpr;
        public bool IsEnableOpr
        {
            get { return isEnableOpr; }
            set { SetProperty(ref isEnableOpr, value); }
        }

        public ICommand SelectPathCommand { get; set; }
        public ICommand ExportCommand { get; set; }

        public void OnSelectPathCommand(object obj)
        {
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    ExportPath = dialog.SelectedPath;
            }
        }

        public void OnExportCommand(object obj)
        {
            // Nothing starts without a folder and at least one program.
            if (string.IsNullOrEmpty(ExportPath) || PlayListDataList.Count == 0)
                return;
            IsExporting = true;
            IsEnableOpr = false;
            // Controls stay disabled from here until ExportCallBack receives a final report.
            new PlaylistExportBLL(listener, ExportPath).StartExport(PlayListDataList);
        }

        /// <summary>
        /// 导出过程回调, as PlaylistExportBLL reports: PROGRESS_CHANGED (a program's name or uuid, a share of 80),
        /// OPERATION_DONE (its uuid), Complete once all are through; EXPORT_FAIL, or ERROR without a program, ends it.
        /// </summary>
        private void ExportCallBack(CallBackResult<FileTransfered> result)
        {
            // The row is looked up on the reporting thread, before switching to the UI thread. A
            // key matching no row leaves row null, so progress reports for it are ignored.
            ProgramData row = ProgramDataList.FirstOrDefault(x => x.ProgramName == result.Key || x.UUID == result.Key);
            // The bound rows and flags are changed on the UI thread; Invoke blocks the reporting
            // thread until this finishes.
            Application.Current.Dispatcher.Invoke(() =>
            {
                switch (result.Type)
                {
                    case CallBackTypeEnum.PROGRESS_CHANGED:
                        if (row != null && double.TryParse(result.Value, out double percent))
                            row.Percent = Math.Min(99, CustomConvert.ToDouble(row.Percent) + percent).ToString();
                        break;
                    case CallBackTypeEnum.OPERATION_DONE:
                        if (row != null)
                            row.Percent = "100";
                        break;
                    // An ERROR that carries a program key matches no case and is ignored; only a
                    // keyless ERROR or EXPORT_FAIL ends the export.
                    case CallBackTypeEnum.ERROR when result.Key == null:
                    case CallBackTypeEnum.EXPORT_FAIL:
                        IsExporting = false;
                        IsEnableOpr = true;
                        // The outcome is passed on as the enum name, "Cancel" here and "Confirm"
                        // on completion.
                        CallBack?.Invoke(CallBackEnum.Cancel.ToString());
                        break;
                    case CallBackTypeEnum.Complete:
                        IsExporting = false;
                        IsEnableOpr = true;
                        CallBack?.Invoke(CallBackEnum.Confirm.ToString());
                        break;
                }
            });
        }
    }
}
