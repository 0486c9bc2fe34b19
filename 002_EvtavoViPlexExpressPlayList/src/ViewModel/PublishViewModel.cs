/*
 * Publishes one program to the logged-in terminals the user ticks, on a background task. The play
 * files and media list are produced once and shared by every terminal. PublishTo runs each
 * terminal's transfer step by step, and each remote call is turned into a blocking wait on a local
 * flag. Results are written back to each terminal row on the UI thread. stopPublish is shared
 * between the UI thread and the task, so a stop request takes effect at the next check inside the
 * loops.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.DAL.Player.Access.Model;
using Evtavo.Platform.DAL.Player.Access.PlaySolution;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper;
using Evtavo.Platform.Model.Bll.ModelBLL;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.ViewModel;
using Evtavo.Public.Net.Ftp;
using Microsoft.Practices.Composite.Presentation.Commands;
using FileInfo = Evtavo.Platform.DAL.Player.Access.PlaySolution.FileInfo;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    /// <summary>
    /// 发布节目：the program's play files are built once (PublishBLL), then each ticked logged-in terminal is asked
    /// for an upload (30/9/3), gets the media and play files (gateway upload on 16674, else FTP) and confirms (30/13/3).
    /// Callback gets 1 after a publish run, 0 when closed by the button, -1 (from the window) otherwise.
    /// </summary>
    public class PublishViewModel : ViewModelBase
    {
        /// <summary>
        /// One manager instance serves every terminal in a run; each call names the terminal by
        /// serial number, address, port and token.
        /// </summary>
        private readonly PlaySolutionManager psm = new PlaySolutionManager();
        /// <summary>
        /// Set by StopPublishFunc and read by the worker task between terminals and between files.
        /// </summary>
        private bool stopPublish;

        public PublishViewModel()
        {
            Loaded = new DelegateCommand<object>(OnLoaded, arg => true);
            PublishCommand = new DelegateCommand<object>(OnPublishCommand, arg => !IsPublishing);
            CloseCommand = new DelegateCommand<object>(OnCloseCommand, arg => true);
            bool moreover;
            // A missing or unparsable setting leaves "play after publish" off.
            IsMoreoverChecked = bool.TryParse(ConfigFileManager.GetValueByKey("IsMoreoverChecked"), out moreover) && moreover;
        }

        public Action<int> Callback { get; set; }
        public bool HasCloseAction { get; set; }
        public bool IsPublishing { get; set; }
        public bool IsLongScreen { get; set; }

        private bool isMoreoverChecked;
        /// <summary>
        /// 发布后立即播放
        /// </summary>
        public bool IsMoreoverChecked
        {
            get { return isMoreoverChecked; }
            set { SetProperty(ref isMoreoverChecked, value); }
        }

        private PlayListData playListModel;
        public PlayListData PlayListModel
        {
            get { return playListModel; }
            set { SetProperty(ref playListModel, value); }
        }

        private ObservableCollection<ScreenProtoModel> screenList = new ObservableCollection<ScreenProtoModel>();
        public ObservableCollection<ScreenProtoModel> ScreenList
        {
            get { return screenList; }
            set { SetProperty(ref screenList, value); }
        }

        public ICommand Loaded { get; set; }
        public ICommand PublishCommand { get; set; }
        public ICommand CloseCommand { get; set; }

        public void OnLoaded(object obj)
        {
            // Only terminals in the LOGIN state are offered; the list is rebuilt each time the
            // window loads.
            ScreenList = new ObservableCollection<ScreenProtoModel>(ScreenProtoStore.GetInstance().Screenlist.Where(x => x.State == ScreenStateEnum.LOGIN));
        }

        public void OnPublishCommand(object obj)
        {
            // Nothing happens without a ticked terminal or a program; IsPublishing is not set in
            // that case.
            var selected = ScreenList.Where(x => x.IsSelected).ToList();
            if (selected.Count == 0 || PlayListModel == null)
                return;
            IsPublishing = true;
            stopPublish = false;
            // The conversion and every transfer run off the UI thread; the rows are updated
            // through the dispatcher.
            Task.Run(() =>
            {
                var mediaList = new List<FileInfo>();
                // Videos the terminal cannot play are transcoded first (with its progress box); the widgets then name the converted files.
                var model = PlayListModel;
                // A local copy is needed because a property cannot be passed by ref; VideoConvert
                // may replace it, and the play files are built from that result.
                bool converted = PublishBLL.GetInstance().VideoConvert(ref model);
                List<SolutionItemInfo> playFiles = PublishBLL.GetInstance().PublishPlaylist(model, ref mediaList,
                    out string constraints, out string playlist, out string playSolution, out string relation, out string planlist, out int offset);
                foreach (var screen in selected)
                {
                    if (stopPublish)
                        break;
                    // If conversion failed or no play files were built, every ticked terminal is
                    // marked failed without contacting it, because of the short-circuit.
                    bool ok = converted && playFiles != null && PublishTo(screen, playFiles, mediaList, planlist);
                    string tip = ResourceDictionaryManager.GetResource(ok ? "PublishSuccess" : "PublishFail");
                    // Dispatcher.Invoke blocks the task until the row is updated, so each row
                    // shows its result before the next terminal starts.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        screen.PublishInfo = tip;
                        screen.IsPublishFail = !ok;
                    });
                }
                // Reached whether the loop ran to the end or was stopped, so Callback always gets
                // 1 after a publish run.
                IsPublishing = false;
                Application.Current.Dispatcher.Invoke(() => Callback?.Invoke(1));
            });
        }

        /// <summary>
        /// One terminal's transfer; false when it refuses, a file does not arrive or the confirmation fails.
        /// </summary>
        private bool PublishTo(ScreenProtoModel screen, List<SolutionItemInfo> playFiles, List<FileInfo> mediaList, string planlist)
        {
            // Bytes announced to the terminal: media sizes as reported in the list plus the actual
            // on-disk size of each play file, e.g. media of 100 and 200 plus a 50-byte play file
            // gives 350.
            long total = mediaList.Sum(x => Convert.ToInt64(x.Size)) + playFiles.Sum(x => new System.IO.FileInfo(x.Path).Length);
            var solution = new BaseSolutionDiscription { Name = PlayListModel.name, Identifier = PlayListModel.uuid.ToString() };
            var preload = new PreloadInformation(IsMoreoverChecked, screen.Sn, total, StorageDeviceType.InternalSD, SolutionType.DEFAULT, solution);
            int flag = 0;
            CheckTransferResult check = null;
            // The flag is a small protocol: the success callback adds 1 and stores the terminal's
            // answer, the error callback sets 100.
            psm.StartTransfer(screen.Sn, preload, res => { check = res.t; flag++; }, err => flag = 100, screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
            // Fails on timeout, on error, on an empty answer or when the terminal says it cannot
            // take the transfer.
            if (!WaitForFlag.WaitForSomeFlag(1, ref flag) || flag == 100 || check == null || !check.CanTransfer)
                return false;

            CurlHelper curl = null;
            // A null curl means Upload sends each file over the HTTP endpoint instead of FTP.
            if (screen.TerminalEntrancePortHttps != 16674)
            {
                // FTP logs in as "admin" with a password derived from the terminal's serial number
                // and key.
                curl = new CurlHelper(screen.Ip, screen.FtpPort, "admin", DataUtil.GetFTPPassword(screen.Sn, screen.Key));
                curl.InitCurl();
                curl.ConnectCurl(20, 6000);
            }
            foreach (var media in mediaList)
            {
                // Media go to the terminal's media URL, named by their MD5 rather than their local
                // file name; the first failure or a stop ends this terminal.
                if (stopPublish || !Upload(screen, curl, media.Path, check.UploadMediaUrl, media.MD5))
                    return false;
            }
            // Play files are sent only when the terminal reports the solution does not exist yet;
            // they keep their local file names.
            if (!check.AppliedResult.AlreadyExisted)
            {
                foreach (var file in playFiles)
                {
                    if (stopPublish || !Upload(screen, curl, file.Path, check.AppliedResult.UploadUrl, Path.GetFileName(file.Path)))
                        return false;
                }
            }

            // The plan list is pointed to inside the same upload directory that the play files
            // were sent to.
            var confirmed = new ConfirmedSolutionItem
            {
                Name = solution.Name,
                Identifier = solution.Identifier,
                PlanListUrl = check.AppliedResult.UploadUrl + "/" + Path.GetFileName(planlist)
            };
            // The flag is reset so the confirmation wait does not count the earlier start-transfer
            // success.
            flag = 0;
            psm.EndTransfer(screen.Sn, new ConfirmInformation(IsMoreoverChecked, confirmed), res => flag++, err => flag = 100, screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
            return WaitForFlag.WaitForSomeFlag(1, ref flag) && flag != 100;
        }

        private bool Upload(ScreenProtoModel screen, CurlHelper curl, string localPath, string targetDir, string fileName)
        {
            // Same flag protocol as the transfer calls: 1 means done, 100 means failed.
            int flag = 0;
            if (curl == null)
            {
                // HTTP path: file content posted to the terminal's upload tool with its token;
                // local backslashes become forward slashes.
                HttpClientHelper.UploadOneFile2("/terminal/tools/v1/file/uploadUseBinary", screen.Ip, screen.TerminalEntrancePortHttps, screen.token,
                    localPath.Replace(@"\", "/"), targetDir, fileName, () => flag++, (o, code) => flag = 100, false, null);
            }
            else
            {
                // FTP path: the remote name is the target directory plus the file name; a result
                // code of 0 counts as success.
                curl.UploadFileForCurl(localPath.Replace(@"\", "/"), targetDir + "/" + fileName, (len, all) => { }, (code, data) => flag = code == 0 ? 1 : 100);
            }
            // Media files can be large: wait up to 10 minutes for each.
            return WaitForFlag.WaitForSomeFlag(1, ref flag, 100, 6000) && flag != 100;
        }

        /// <summary>
        /// 中断发布：the terminal being served stops after its current file; the rest are not reached
        /// </summary>
        public void StopPublishFunc(object obj)
        {
            // IsPublishing is cleared at once, before the worker has actually stopped; the worker
            // clears it again when it finishes.
            stopPublish = true;
            IsPublishing = false;
        }

        public void OnCloseCommand(object obj)
        {
            // Set before the callback and the close, so anything reacting to them can tell the
            // close came from the button.
            HasCloseAction = true;
            Callback?.Invoke(0);
            (obj as Window)?.Close();
        }
    }
}
