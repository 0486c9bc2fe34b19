/*
 * Offers one command that opens a multi-select Windows Forms file dialog, starting in the
 * application's startup folder, and then iterates over the chosen paths.
 */
using System.Windows.Forms;
using System.Windows.Input;
using Evtavo.Platform.Global;
using Evtavo.Platform.ViewModel;
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.ViPlex.Express.PlayList.View;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    public class Material_MediaInfoViewModel : ViewModelBase
    {
       

        public Material_MediaInfoViewModel()
        {
            FileFilter = new DelegateCommand<object>(OnFileFilter, arg => true);
        }
        public ICommand FileFilter { get; set; }
        /// <summary>
        /// 选择文件
        /// </summary>
        /// <param name="obj"></param>
        public void OnFileFilter(object obj)
        {
            //加载文件
            OpenFileDialog fileDialog = new OpenFileDialog();
            // Application here is the Windows Forms class, brought in by the using directive, not
            // the WPF one.
            fileDialog.InitialDirectory = Application.StartupPath;
            //只显示以下格式的文件
            fileDialog.Filter = "文本文件|*.*|C#文件|*.cs|所有文件|*.*";
            fileDialog.RestoreDirectory = true;
            // FilterIndex is 1-based, so the first entry, which matches *.*, is preselected; the
            // third entry uses the same pattern.
            fileDialog.FilterIndex = 1;
            fileDialog.Multiselect = true;
            //打开文件      
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                
                foreach (string localFilePath in fileDialog.FileNames)
                {
                    
                }
            }
        }
    }
}
