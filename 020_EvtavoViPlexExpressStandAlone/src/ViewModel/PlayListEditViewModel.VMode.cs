using System;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Source.Data;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    /// <summary>
    /// The editor inside V mode's program window (PlaylistViewModelStandAlone): while the program plays, the window
    /// gives way to the play bar, whose play, pause and replay come back here.
    /// </summary>
    public partial class PlayListEditViewModel
    {
        /// <summary>
        /// Shows the program window (true) or hides it behind the play bar (false); the number says what changed
        /// (PlaylistViewModelStandAlone.ChangeWindowAndBar).
        /// </summary>
        public Action<bool, int> WindowVisibleAction { get; set; }

        /// <summary>
        /// Plays the program and hides the window behind the play bar.
        /// </summary>
        public void StartPlay(PlayListData playList)
        {
            PlayListModel = playList;
            StartPlay();
            if (IsOnPlaying)
            {
                WindowVisibleAction?.Invoke(false, 0);
            }
        }

        /// <summary>
        /// The play bar closed the play (false) or started it (true).
        /// </summary>
        public void SetIsPlaying(bool isPlaying)
        {
            if (isPlaying)
            {
                StartPlay();
            }
            else
            {
                ClosePlay();
            }
        }

        /// <summary>
        /// The play bar paused (false) or resumed (true) the play.
        /// </summary>
        public void SetPause(bool isPlaying)
        {
            IsOnPlaying = isPlaying;
        }

        /// <summary>
        /// The play bar's replay: the program is played again as it now is.
        /// </summary>
        public void SetPlayAction(PlayBarActions action)
        {
            if (action == PlayBarActions.ApiPlayDataChanged)
            {
                StartPlay();
            }
        }
    }
}
