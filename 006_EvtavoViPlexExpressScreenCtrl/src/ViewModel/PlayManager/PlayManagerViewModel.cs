/*
 * Lists the play solutions of one terminal and runs play actions on the chosen one across all
 * selected terminals. Read-back fetches the descriptions through PlaySolutionManager, using the
 * terminal's stored Ip, HTTPS entrance port and token. It keeps them in _solutions and shows their
 * names, so SelectedIndex indexes both and they must stay in the same order. OnPlay checks the
 * index, captures the solution and the selected Sns, and runs Run inside ShowSetting, reading back
 * again after a Delete.
 */
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.DAL.Player.Access.PlaySolution;
using Evtavo.Platform.Helper;
using Microsoft.Practices.Composite.Presentation.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.PlayManager
{
    /// <summary>
    /// Play management page (navigator Tag 0): the play solutions on the selected terminal, and
    /// start, stop, pause, resume or delete of the chosen one, through PlaySolutionManager.
    /// </summary>
    public class PlayManagerViewModel : ScreenCtrlViewModelBase
    {
        private readonly PlaySolutionManager _manager = new PlaySolutionManager();
        private List<SolutionDiscription> _solutions = new List<SolutionDiscription>();
        private ObservableCollection<string> _solutionNames = new ObservableCollection<string>();
        private int _selectedIndex = -1;

        public PlayManagerViewModel()
        {
            ReadBackDelegate = sn =>
            {
                var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
                // The error callback hands null to the wait, which the next line treats as a
                // failed read; an empty list is still a success.
                var list = WaitForFlag.WaitFor<List<SolutionDiscription>>(cb => _manager.GetAllPlaySolutionDiscriptions(sn, r => cb(r.t), e => cb(null), screen.Ip, screen.TerminalEntrancePortHttps, screen.token));
                if (list == null)
                    return false;
                _solutions = list;
                SolutionNames = new ObservableCollection<string>(list.Select(x => x.Name));
                // After a read the first solution is chosen, or -1 when the terminal has none,
                // which makes OnPlay return at once.
                SelectedIndex = list.Count > 0 ? 0 : -1;
                return true;
            };
        }

        public ObservableCollection<string> SolutionNames
        {
            get { return _solutionNames; }
            set { SetProperty(ref _solutionNames, value, "SolutionNames"); }
        }

        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set { SetProperty(ref _selectedIndex, value, "SelectedIndex"); }
        }

        /// <summary>
        /// Parameter: "Start", "Stop", "Pause", "Resume" or "Delete", applied to the chosen
        /// solution on every selected terminal.
        /// </summary>
        public ICommand PlayCommand
        {
            get { return new DelegateCommand<object>(OnPlay, arg => true); }
        }

        private void OnPlay(object obj)
        {
            // Guards against no selection, an index past a shorter list, and no selected
            // terminals.
            if (SelectedIndex < 0 || SelectedIndex >= _solutions.Count || SelectScreenList == null)
                return;
            var solution = _solutions[SelectedIndex];
            var snList = SelectScreenList.Select(x => x.Sn).ToList();
            // Run's bool is mapped to 1 or -1 for ShowSetting; after a Delete the callback reads
            // back, so the removed solution drops out of the names.
            ShowSetting(() => Run(obj as string, solution, snList) ? 1 : -1,
                r => { if (obj as string == "Delete") OnReadBackClick(null); });
        }

        /// <summary>
        /// Sends the action to each terminal and waits for all answers; true when none failed.
        /// </summary>
        public bool Run(string action, SolutionDiscription solution, List<string> snList)
        {
            // flag counts answers of either kind and failed counts errors. With three terminals
            // and one error, flag reaches 3, failed is 1, and Run returns false.
            int flag = 0, failed = 0;
            Action<Platform.DAL.Player.Access.Common.ResultInfo<object>> ok = r => flag++;
            Action<Platform.DAL.Player.Access.Common.ResultInfo<object>> error = e => { failed++; flag++; };
            foreach (var sn in snList)
            {
                var s = ScreenProtoStore.GetInstance().GetScreen(sn);
                switch (action)
                {
                    case "Start": _manager.StartPlay(sn, solution.Identifier, ok, error, s.Ip, s.TerminalEntrancePortHttps, s.token); break;
                    case "Stop": _manager.StopPlay(sn, solution.Identifier, ok, error, s.Ip, s.TerminalEntrancePortHttps, s.token); break;
                    case "Pause": _manager.PausePlay(sn, solution.Identifier, ok, error, s.Ip, s.TerminalEntrancePortHttps, s.token); break;
                    case "Resume": _manager.ResumePlay(sn, solution.Identifier, ok, error, s.Ip, s.TerminalEntrancePortHttps, s.token); break;
                    // Delete takes a list of base descriptions and no address or token, unlike the
                    // other four actions.
                    case "Delete": _manager.Delete(sn, new List<BaseSolutionDiscription>() { solution }, ok, error); break;
                    // An unknown action returns false at the first terminal, before any request is
                    // sent. With an empty Sn list the loop never runs and the result comes from
                    // the wait on zero answers.
                    default: return false;
                }
            }
            return WaitForFlag.WaitForSomeFlag(snList.Count, ref flag) && failed == 0;
        }
    }
}
