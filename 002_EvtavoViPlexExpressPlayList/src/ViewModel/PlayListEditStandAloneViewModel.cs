/*
 * Extends the playlist editor view model with a bindable PreviewOpenToolTip1 string. It also
 * subscribes to its own PropertyChanged event. The switch in that handler has only a default
 * branch, so no property change triggers any action.
 */
using System.Windows;
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.BLL;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Global;
using Evtavo.Platform.Log;
using Newtonsoft.Json;
using System.ComponentModel;
using Evtavo.Platform.Model;
using Evtavo.ViPlex.Express.PlayList.View;
using System.Windows.Interop;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.Platform.Source;
using Evtavo.ViPlex.Express.PlayList.ViewModel.Interaction;
using Evtavo.ViPlex.Express.Views.ViewModel;
using System.Windows.Forms;
using Evtavo.Platform.ViewModel;
namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    public class PlayListEditStandAloneViewModel : PlayListEditViewModel
    {

        private string _previewOpenToolTip1;
       
        public PlayListEditStandAloneViewModel() : base()
        {
            // The handler is attached in the constructor, so it sees every change raised through
            // SetProperty, including changes to PreviewOpenToolTip1.
            base.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ModelPropertyChanged);
        }


        private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {

                default:
                    break;
            }
        }

        public string PreviewOpenToolTip1
        {
            get { return _previewOpenToolTip1; }
            set { SetProperty(ref _previewOpenToolTip1, value); }
        }
    }
}
