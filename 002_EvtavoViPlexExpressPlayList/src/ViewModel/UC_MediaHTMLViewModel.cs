/*
 * Exposes a widget model for HTML media whose getter removes Windows line breaks from the data
 * source on each read.
 */
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.ViewModel;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    public class UC_MediaHTMLViewModel : FormViewModelBase
    {
        public UC_MediaHTMLViewModel() : base("UC_MediaHTMLViewModel")
        {
            WidgetModel = new WidgetData();
        }
        private WidgetData _widgetModel;
        public WidgetData WidgetModel
        {
            get
            {
                // The getter changes the stored model in place without raising PropertyChanged;
                // only CRLF pairs are removed, so a lone line feed stays.
                if (_widgetModel.dataSource.Contains("\r\n"))
                {
                    _widgetModel.dataSource = _widgetModel.dataSource.Replace("\r\n", "");
                }
                return _widgetModel;
            }
            set
            {
                SetProperty(ref _widgetModel, value);
            }
        }
    }
}
