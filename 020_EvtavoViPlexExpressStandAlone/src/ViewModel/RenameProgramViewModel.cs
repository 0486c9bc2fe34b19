/*
 * Holds the name of a program being renamed and cleans each name assigned to it before storing it
 * and raising change notification. The window is taken from the Loaded command's parameter.
 */
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.StandAlone.View;
using System.Windows;

namespace Evtavo.ViPlex.Express.StandAlone.ViewModel
{
    class RenameProgramViewModel : ViewModelBase
    {
        public RenameProgramViewModel()
        {
            this.Loaded = new Microsoft.Practices.Composite.Presentation.Commands.DelegateCommand<object>(OnLoaded);
        }
        string tempName;
        public RenameProgramWindow _win { get; set; }


        public System.Windows.Input.ICommand Loaded { get; set; }


        private void OnLoaded(object obj)
        {
            _win = (RenameProgramWindow)obj;
        }

        string programName;
        public string ProgramName
        {
            get => programName;
            set
            {

                if (value is null)
                {
                    // null skips the cleaning and is stored as is. tempName holds the name from
                    // before each change.
                    tempName = programName;
                    SetProperty(ref programName, value);
                    return;
                }
                string an = value;
                // Removed characters: space, colon, double quote, angle brackets, both slashes, @,
                // #, *, ?, | and the full-width brackets 【 】.
                string[] gridSize = { " ", ":", "\"", "<", ">", "/", "\\", "@", "#", "*", "?", "|", "【", "】" };
                for (int i = 0; i < gridSize.Length; i++)
                {
                    // Each character is removed everywhere it occurs. Example: "my prog:1?"
                    // becomes "myprog1", and "【a】" becomes "a".
                    an = an.Replace(gridSize[i], "");
                }
                tempName = programName;
                SetProperty(ref programName, an);

            }
        }
    }
}
