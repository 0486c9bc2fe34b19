/*
 * Revokes inserted programs on terminals. Loading filters the logged-in terminals, asking each one
 * whether it plays a spot; this runs off the UI thread. The list stays empty until every terminal
 * has answered. The revoke runs one terminal at a time on a background task, writing each result
 * into that terminal's row. stopRevoke is shared between the button and the task and is checked
 * before each terminal.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.Bll.ScreenManagement;
using Evtavo.Platform.ViewModel;
using Microsoft.Practices.Composite.Presentation.Commands;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    /// <summary>
    /// 撤销插播：lists the logged-in terminals that play an inserted (spot) program and revokes it on the ticked ones.
    /// Callback gets 1 once the revoke has run, 0 when the window is closed by its button, -1 (from the window) otherwise.
    /// </summary>
    public class RevokeSpotsViewModel : ViewModelBase
    {
        /// <summary>
        /// One business object serves both the spot check at load and the revoke calls.
        /// </summary>
        private readonly ScreenMgmtBLL screenMgmtBLL = new ScreenMgmtBLL();
        /// <summary>
        /// Set by StopPublishFunc and read by the worker task before each terminal.
        /// </summary>
        private bool stopRevoke;

        public RevokeSpotsViewModel()
        {
            Loaded = new DelegateCommand<object>(OnLoaded, arg => true);
            RevokeCommand = new DelegateCommand<object>(OnRevokeCommand, arg => !IsPublishing);
            CloseCommand = new DelegateCommand<object>(OnCloseCommand, arg => true);
        }

        public Action<int> Callback { get; set; }

        /// <summary>
        /// 关闭是否由命令发起
        /// </summary>
        public bool HasCloseAction { get; set; }

        /// <summary>
        /// 是否正在撤销
        /// </summary>
        public bool IsPublishing { get; set; }

        private ObservableCollection<ScreenProtoModel> screenList = new ObservableCollection<ScreenProtoModel>();
        public ObservableCollection<ScreenProtoModel> ScreenList
        {
            get { return screenList; }
            set { SetProperty(ref screenList, value); }
        }

        public ICommand Loaded { get; set; }
        public ICommand RevokeCommand { get; set; }
        public ICommand CloseCommand { get; set; }

        public void OnLoaded(object obj)
        {
            // The login filter is taken on the UI thread; only the per-terminal spot queries run
            // on the task.
            var logined = ScreenProtoStore.GetInstance().Screenlist.Where(x => x.State == ScreenStateEnum.LOGIN).ToList();
            Task.Run(() =>
            {
                var withSpots = logined.Where(x => screenMgmtBLL.HasSpotsScreen(x)).ToList();
                // The whole collection is replaced in one step on the UI thread once every
                // logged-in terminal has been checked.
                Application.Current.Dispatcher.Invoke(() => ScreenList = new ObservableCollection<ScreenProtoModel>(withSpots));
            });
        }

        public void OnRevokeCommand(object obj)
        {
            // Without a ticked terminal nothing starts and IsPublishing stays false.
            var selected = ScreenList.Where(x => x.IsSelected).ToList();
            if (selected.Count == 0)
                return;
            IsPublishing = true;
            stopRevoke = false;
            Task.Run(() =>
            {
                foreach (var screen in selected)
                {
                    if (stopRevoke)
                        break;
                    // Only a result of 1 counts as success; any other value marks the row as
                    // failed.
                    int res = screenMgmtBLL.RevokeSpots(screen);
                    string tip = ResourceDictionaryManager.GetResource(res == 1 ? "RevokeSpotsSuccess" : "RevokeSpotsFail");
                    Application.Current.Dispatcher.Invoke(() => screen.PublishInfo = tip);
                }
                // Reached after a full run or after a stop, so Callback gets 1 in both cases.
                IsPublishing = false;
                Application.Current.Dispatcher.Invoke(() => Callback?.Invoke(1));
            });
        }

        /// <summary>
        /// 中断撤销：screens not reached yet are left as they are
        /// </summary>
        public void StopPublishFunc(object obj)
        {
            stopRevoke = true;
            // Cleared right away, before the worker has reached its next check.
            IsPublishing = false;
        }

        public void OnCloseCommand(object obj)
        {
            // Set before the callback and the close so the closing code can tell this path from
            // closing the window directly.
            HasCloseAction = true;
            Callback?.Invoke(0);
            (obj as Window)?.Close();
        }
    }
}
