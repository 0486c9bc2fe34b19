/*
 * Extends the Scene database row with its page, parsed display constraints, UI-only state and a
 * button command. The copy constructor copies Scene columns and parses the constraints JSON string
 * into a list. GetSceneDuration returns the longest widget duration across the page and its
 * containers. The command forwards a clicked Guid to the owner through OnClickX.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Practices.Composite.Presentation.Commands;
using Newtonsoft.Json;
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.Source.JsonModel;

namespace Evtavo.Platform.Source.Data
{
    [Serializable]
    public class SceneData : Scene
    {
        /// <summary>
        /// WPF canvas kept only in memory. It is not serialized, and its setter raises no change
        /// notification.
        /// </summary>
        private Canvas _ownCanvas;

        [JsonIgnore]
        public System.Windows.Controls.Canvas OwnCanvas
        {
            get { return _ownCanvas; }
            set { _ownCanvas = value; }
        }

        /// <summary>
        /// Filled from the row's constraints JSON in the copy constructor. Unlike the UI-only
        /// members, it is serialized.
        /// </summary>
        private List<constraints> _constraints;

        public List<constraints> constraints
        {
            get { return _constraints; }
            set { _constraints = value; }
        }


       

        public SceneData()
        {
        }

        /// <summary>
        /// A null model, or constraints JSON the deserializer rejects, throws. The bare rethrow
        /// keeps the original stack, so the caller sees the failure. page is not set here and stays
        /// null.
        /// </summary>
        public SceneData(Scene model)
        {
            try
            {
                this.uuid = model.uuid;
                this.backgroundColor = model.backgroundColor;
                this.backgroundDrawable = model.backgroundDrawable;
                this.backgroundMusic = model.backgroundMusic;
                this.desktop_createdTime = model.desktop_createdTime;
                this.desktop_updateTime = model.desktop_updateTime;
                this.duration = model.duration;
                this.Id = model.Id;
                this.name = model.name;
                this.repeatCount = model.repeatCount;
                this.type = model.type;
                this.enable = model.enable;
                this.rules = model.rules;
                this.thumbpath = model.thumbpath;
                this.thumbnail = model.thumbnail;
                this.orderNumber = model.orderNumber;
                this.itemSourceId = model.itemSourceId;
                this.constraints =JsonConvert.iJsonConvert.DeserializeObject<List<constraints>>(model.constraints);
            }
            catch (Exception e)
            {
                throw;
            }
        }


        /// <summary>
        /// Excluded from JSON, and Guid.Empty until the owner assigns it.
        /// </summary>
        [JsonIgnore]
        public Guid PlayListGuid { get; set; } = Guid.Empty;

        [JsonIgnore]
        public string OwnFileSize { get; set; }
        
        [JsonIgnore]
        public object Tag { get; set; }

        private string _errorMsg;

        [JsonIgnore]
        public string ErrorMsg
        {
            get { return _errorMsg; }
            set { SetProperty(ref _errorMsg, value); }
        }


      

        /// <summary>
        /// Returns the largest duration among the page's widgets and all container widgets. For
        /// example, widgets of 5000 and 12000 plus a container widget of 8000 give 12000. It
        /// returns 0 when there is no page. When no widgets are found at all, Max throws on the
        /// empty sequence and the catch also returns 0, as it does for a null widget in the list.
        /// </summary>
        public long GetSceneDuration()
        {
            try
            {
                List<WidgetData> allwidget = new List<WidgetData>();
                if (this.page == null)
                {
                    return 0;
                }
                if (this.page?.widgets != null)
                {
                    allwidget.AddRange(this.page?.widgets);
                }

                // A null widgetContainers, contents or widget list adds nothing.
                foreach (var container in page.widgetContainers ?? Enumerable.Empty<WidgetContainerData>())
                {
                    allwidget.AddRange(container.contents?.Widgets ?? Enumerable.Empty<WidgetData>());
                }


                var maxTimeWidjet = allwidget.Select(x => x.duration).Max();


                return maxTimeWidjet;
            }
            catch (Exception exception)
            {
                return 0;
            }
        }

        [JsonIgnore]
        public Action<Guid> OnClickX;


        /// <summary>
        /// Each read builds a new DelegateCommand, and its CanExecute always returns true.
        /// </summary>
        [JsonIgnore]
        public ICommand ClickBtn => new DelegateCommand<object>((OnClickBtn), (arg) => true);

        /// <summary>
        /// Only a boxed Guid is forwarded, and other arguments are ignored. If OnClickX is
        /// unassigned when a Guid arrives, the call throws.
        /// </summary>
        public void OnClickBtn(object obj)
        {
            if (obj is Guid)
            {
                OnClickX((Guid) obj);
            }
        }

        private bool _isError;

        [JsonIgnore]
        public bool IsError
        {
            get { return _isError; }
            set { SetProperty(ref _isError, value); }
        }

        private PageData _page;

      
        /// <summary>
        /// Serialized as "page". Both GetSceneDuration and the playlist size walk depend on it
        /// being set.
        /// </summary>
        [JsonProperty("page")]
        public PageData page
        {
            get { return _page; }
            set { SetProperty(ref _page, value); }
        }
    }
}
