/*
 * Holds the WidgetData edited by the HDMI media form.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Win32;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.ViewModel;
using System.Security.Cryptography;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    public class UC_MediaHDMIViewModel : FormViewModelBase
    {
        public UC_MediaHDMIViewModel() :base("UC_MediaHDMIViewModel")
        {
            // Starts with a new WidgetData so bindings have an object before one is assigned.
            WidgetModel = new WidgetData();
        }

        WidgetData _widgetModel;
        public WidgetData WidgetModel
        {
            get { return _widgetModel; }
            set { SetProperty(ref _widgetModel, value, "WidgetModel"); }
        }
    }
}
