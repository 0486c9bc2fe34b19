/*
 * Extends the Playlist database row with an observable scene collection, list-view UI state and a
 * lazily computed file size. The copy constructor lifts Playlist columns and reads only
 * IsLongScreen out of the row's serialized sceneItems JSON, leaving scenes empty for the caller to
 * fill. A shared instance is reachable through GetInstance and SetInstance. OwnFileSize walks
 * every scene's page widgets and container widgets and counts each original source once.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Newtonsoft.Json;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.Source.DBModel;


namespace Evtavo.Platform.Source.Data
{
    [Serializable]
    public  class PlayListData : Playlist
    {
        /// <summary>
        /// Shared instance, created on the first GetInstance call. SetInstance can replace it with
        /// any object or with null.
        /// </summary>
        private static PlayListData _instance = null;

        public PlayListData()
        {
            _sceneItems = new ObservableCollection<SceneData>();
        }


        /// <summary>
        /// Copy constructor. With a null model no field is set, and sceneItems stays null because
        /// the collection is created only inside the non-null branch.
        /// </summary>
        public PlayListData(Playlist model)
        {
            if (model != null)
            {
                this.Id = model.Id;
                this.uuid = model.uuid;
                this.isdelete = model.isdelete;
                this.desktop_createdTime = model.desktop_createdTime;
                this.desktop_updateTime = model.desktop_updateTime;
                // The base row's size goes into this class's lazy OwnFileSize. A "0" or blank
                // value here is recomputed on the first read.
                this.OwnFileSize = model.OwnFileSize;
                this.name = model.name;
                this.pickPolicy = model.pickPolicy;
                this.width = model.width;
                this.height = model.height;
                this.thumbpath = model.thumbpath;
                this.desc = model.desc;
                this.ProgramModel = model.ProgramModel;
                this.risplayScreen = model.risplayScreen;
                this.Series = model.Series;
                this.equipment = model.equipment;
                // Here sceneItems is the base row's JSON string, not this class's collection.
                if (model.sceneItems != null)
                {
                    // If deserializing throws or returns null, the resulting exception is
                    // swallowed and IsLongScreen keeps its default of false.
                    try
                    {
                        var PlaylistSceneJsonModel =
                            JsonConvert.iJsonConvert.DeserializeObject<Model.Data.PlaylistSceneJsonModel>(model.sceneItems);
                        this.IsLongScreen =PlaylistSceneJsonModel.IsLongScreen;
                    }
                    catch (Exception)
                    {
                    }
                }
                    // Scenes start empty. The JSON's scene list is not rebuilt here.
                    _sceneItems = new ObservableCollection<SceneData>();
                
            }
        }

        /// <summary>
        /// Lazily creates the shared instance with an empty scene list.
        /// </summary>
        public static PlayListData GetInstance()
        {
            if (_instance == null)
            {
                _instance = new PlayListData();
            }

            return _instance;
        }


        /// <summary>
        /// Replaces the shared instance and returns it. Passing null makes the next GetInstance
        /// build a fresh one.
        /// </summary>
        public static PlayListData SetInstance(PlayListData m)
        {
            _instance = m;
            return _instance;
        }

        private ObservableCollection<SceneData> _sceneItems;

        public ObservableCollection<SceneData> sceneItems
        {
            get { return _sceneItems; }
            set { SetProperty(ref _sceneItems, value); }
        }

        /// <summary>
        /// Cached decimal string of the summed widget file sizes.
        /// </summary>
        private string _ownFileSize;

        /// <summary>
        /// 懒加载
        /// </summary>
        [JsonIgnore]
        public string OwnFileSize
        {
            // The size is recomputed whenever the cache is null, whitespace or "0", so a playlist
            // whose size really is 0 is walked again on every read. Any other value is returned as
            // stored. The setter raises no change notification.
            get
            {
                if (_ownFileSize == "0" || string.IsNullOrWhiteSpace(_ownFileSize))
                {
                    var size = GetOwnFileSize(this);
                    _ownFileSize = size.ToString();
                    return size.ToString();
                }
                else
                {
                    return _ownFileSize;
                }
            }

            set { _ownFileSize = value; }
        }


        /// <summary>
        /// Walks the given model, not this object. For each scene with a page it adds widget
        /// filesizes above zero, page widgets first and then container widgets, skipping any
        /// originalDataSource already counted anywhere in the playlist. Example: "a.mp4" at 100 in
        /// two scenes plus "b.png" at 50 gives 150.
        /// </summary>
        public long GetOwnFileSize(PlayListData model)
        {
            long size = 0;
            List<string> sceneStrings = new List<string>();

            if (model.sceneItems != null && model.sceneItems.Count > 0)
            {
                foreach (SceneData item in model.sceneItems)
                {
                    if (item.page != null)
                    {
                        if (item.page.widgets != null && item.page.widgets.Count > 0)
                        {
                            foreach (WidgetData widget in item.page.widgets)
                            {
                                if (widget.filesize > 0)
                                {
                                    // FirstOrDefault returns null both when no entry matches and
                                    // when the matched entry is null. Every widget with a null
                                    // originalDataSource is therefore counted again.
                                    if (sceneStrings
                                            .FirstOrDefault(x => x == widget.originalDataSource) ==
                                        null)
                                    {
                                        size += (long) widget.filesize;
                                        sceneStrings.Add(widget.originalDataSource);
                                    }
                                    
                                }
                                
                            }
                        }

                        if (item.page.widgetContainers != null && item.page.widgetContainers.Count > 0)
                        {
                            foreach (WidgetContainerData container in item.page.widgetContainers)
                            {
                                // A container whose contents or Widgets is null throws a
                                // NullReferenceException, which propagates out through the
                                // OwnFileSize getter.
                                if (container.contents.Widgets.Count > 0)
                                {
                                    foreach (var witem in container.contents.Widgets)
                                    {
                                        if (witem.filesize > 0)
                                        {
                                            if (sceneStrings.FirstOrDefault(x => x == witem.originalDataSource) ==
                                                null)
                                            {
                                                size += (long) witem.filesize;
                                                sceneStrings.Add(witem.originalDataSource);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }


            return size;
        }

        private string _resolution;

        [JsonIgnore]
        public string Resolution
        {
            // Always formatted from width and height, so 1920 and 1080 give "1920×1080" whatever
            // was assigned through the setter.
            get { return $"{width}×{height}"; }
            set { SetProperty(ref _resolution, value); }
        }

        private bool _isSuperWideScreen;

        [JsonIgnore]
        public bool IsSuperWideScreen
        {
            get { return _isSuperWideScreen; }
            set { SetProperty(ref _isSuperWideScreen, value); }
        }

        private bool _isSelected = false;

        [JsonIgnore]
        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }

        /// <summary>
        /// The delete, publish and export button visibilities all start Collapsed and are left out
        /// of JSON.
        /// </summary>
        private Visibility _deleteBtnVisiblity = Visibility.Collapsed;

        [JsonIgnore]
        public Visibility DeleteBtnVisiblity
        {
            get { return _deleteBtnVisiblity; }
            set { SetProperty(ref _deleteBtnVisiblity, value); }
        }

        private Visibility _PublishBtn = Visibility.Collapsed;


        [JsonIgnore]
        public Visibility PublishBtnVisibility
        {
            get { return _PublishBtn; }
            set { SetProperty(ref _PublishBtn, value); }
        }

        private Visibility _ExportBtn = Visibility.Collapsed;

        [JsonIgnore]
        public Visibility ExportBtnVisibility
        {
            get { return _ExportBtn; }
            set { SetProperty(ref _ExportBtn, value); }
        }

        /// <summary>
        /// Set by the copy constructor from the row's scene JSON.
        /// </summary>
        private bool _isLongScreen;

        [JsonIgnore]
        public bool IsLongScreen
        {
            get { return _isLongScreen; }
            set { SetProperty(ref _isLongScreen, value); }
        }

        private bool _isMatchSchedulResolution;

        [JsonIgnore]
        public bool IsMatchSchedulResolution
        {
            get { return _isMatchSchedulResolution; }
            set { SetProperty(ref _isMatchSchedulResolution, value); }
        }

        /// <summary>
        /// Excluded from JSON. It defaults to Guid.Empty until assigned.
        /// </summary>
        private Guid _scheduleGuid;

        [JsonIgnore]
        public Guid ScheduleGuid
        {
            get { return _scheduleGuid; }
            set { SetProperty(ref _scheduleGuid, value); }
        }
    }
}
