/*
 * Builds a form view model registered under the name given to the base constructor. Its only
 * content is a bindable collection that starts with one layout-details view model, so a view bound
 * to MediaInfoList can host that form as a child.
 */
using Evtavo.Platform.ViewModel;
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.Source.JsonModel;
using System.Collections.ObjectModel;
using System.Windows;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    /// <summary>
    /// 复用的时候备份
    /// </summary>
    class TestViewModel : FormViewModelBase
    {
        public TestViewModel()
            : base("Window2")
        {
            // The collection is typed by the base form class, so other form view models can sit
            // beside the layout one.
            MediaInfoList = new ObservableCollection<FormViewModelBase>()
            {
                new UC_Details_LayoutViewModel()
            };
        }

        private ObservableCollection<FormViewModelBase> mediaInfoList;
        public ObservableCollection<FormViewModelBase> MediaInfoList
        {
            get { return mediaInfoList; }
            set
            {
                SetProperty(ref mediaInfoList, value, nameof(MediaInfoList));
            }
        }
    }
}
