using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.Platform.ViewModel;
using Microsoft.Practices.Composite.Presentation.Commands;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel.CustomTmp
{
    /// <summary>
    /// “更多”窗口：the page, window and widget kinds the editor adds without a file; picking one hands it to AddWidget with no layout,
    /// so the editor places it by its default rules on a Width x Height page.
    /// </summary>
    public class TmpMainWindowViewModel : ViewModelBase
    {
        public TmpMainWindowViewModel()
        {
            AddCommand = new DelegateCommand<object>(OnAddCommand, arg => true);
            CloseCommand = new DelegateCommand<object>(o => (o as Window)?.Close(), arg => true);
            DesignCommand = new DelegateCommand<object>(OnDesignCommand, arg => true);
            UseTemplateCommand = new DelegateCommand<object>(OnUseTemplateCommand, arg => true);
            Templates = FileManager.ObjectFromFile<TmpMainFileJsonModel>(TmpMainFilePath)?.TmpFileItemList
                ?? new List<TmpFileItemJsonModel>();
        }

        /// <summary>
        /// 自定义模版索引：the name and uuid of each template saved in the template folder.
        /// </summary>
        internal static readonly string TmpMainFilePath = Path.Combine(ConfigFileManager.TmpFilePath, "TmpMain.json");

        public int Width { get; set; }
        public int Height { get; set; }

        public Action<MediaTypeEnum, layout> AddWidget { get; set; }

        public List<MediaTypeEnum> WidgetTypes { get; } = new List<MediaTypeEnum>
        {
            MediaTypeEnum.Page, MediaTypeEnum.WidgetContainer, MediaTypeEnum.PICTURE_GROUP, MediaTypeEnum.VideoGroup,
            MediaTypeEnum.DocumentGroup, MediaTypeEnum.RICH_TEXT, MediaTypeEnum.COLORFUL_TEXT, MediaTypeEnum.ANALOG_CLOCK,
            MediaTypeEnum.DIGITAL_CLOCK, MediaTypeEnum.COUNT_TIMER, MediaTypeEnum.SIMPLE_WEATHER, MediaTypeEnum.SIMPLE_RSS,
            MediaTypeEnum.RT_MEDIA, MediaTypeEnum.HTML, MediaTypeEnum.STREAM_MEDIA, MediaTypeEnum.HDMI, MediaTypeEnum.OfficeControl
        };

        /// <summary>
        /// 自定义模版：the templates saved in the template folder.
        /// </summary>
        public List<TmpFileItemJsonModel> Templates { get; private set; }

        public ICommand DesignCommand { get; set; }
        public ICommand UseTemplateCommand { get; set; }
        public ICommand AddCommand { get; set; }
        public ICommand CloseCommand { get; set; }

        /// <summary>
        /// A new custom template of this page size, designed in UC_Palylist_EditTmpWindows (the parameter is the owner
        /// window); its own save draws the thumbnail into the template folder and hands it to SaveTemplate.
        /// </summary>
        public void OnDesignCommand(object obj)
        {
            var model = new UC_Playlist_Edit_EditTmpViewModel
            {
                iPlaylistData = new PlayListData { uuid = Guid.NewGuid(), name = ResourceDictionaryManager.GetResource("Tmp_Name"), width = Width, height = Height }
            };
            var window = new Window
            {
                Owner = obj as Window,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Width = 900,
                Height = 640,
                Content = new Control.UC_Palylist_EditTmpWindows { DataContext = model }
            };
            model.CloseAction = window.Close;
            model.SaveAction = template =>
            {
                SaveTemplate(template);
                window.Close();
            };
            window.ShowDialog();
        }

        /// <summary>
        /// The program's JSON as &lt;uuid&gt;.json in the template folder, and its name in the index (in place of an older
        /// save of the same template).
        /// </summary>
        public void SaveTemplate(PlayListData template)
        {
            FileManager.WriteToFile(Path.Combine(ConfigFileManager.TmpFilePath, template.uuid + ".json"), iJsonConvert.SerializeObject(template));
            var list = Templates.Where(x => x.Guid != template.uuid.ToString()).ToList();
            list.Add(new TmpFileItemJsonModel { Name = template.name, Guid = template.uuid.ToString() });
            FileManager.WriteToFile(TmpMainFilePath,
                iJsonConvert.SerializeObject(new TmpMainFileJsonModel { TmpFileItemList = list }));
            Templates = list;
            RaisePropertyChanged(nameof(Templates));
        }

        /// <summary>
        /// A saved template becomes a new page with its windows, their places scaled from the template's size to this one.
        /// </summary>
        public void OnUseTemplateCommand(object obj)
        {
            var item = obj as TmpFileItemJsonModel;
            var template = item == null ? null : FileManager.ObjectFromFile<PlayListData>(Path.Combine(ConfigFileManager.TmpFilePath, item.Guid + ".json"));
            var page = template?.sceneItems?.FirstOrDefault()?.page;
            if (page == null || template.width <= 0 || template.height <= 0)
                return;
            AddWidget?.Invoke(MediaTypeEnum.Page, null);
            foreach (var container in page.widgetContainers.OrderBy(x => x.zOrder))
            {
                int x = (int)(Convert.ToInt32(container.layout.x) * Width / template.width);
                int y = (int)(Convert.ToInt32(container.layout.y) * Height / template.height);
                int w = Math.Max(1, Math.Min(Width - x, (int)(Convert.ToInt32(container.layout.width) * Width / template.width)));
                int h = Math.Max(1, Math.Min(Height - y, (int)(Convert.ToInt32(container.layout.height) * Height / template.height)));
                // The layout's setters work out its limits from the screen size, which is set first.
                AddWidget?.Invoke(MediaTypeEnum.WidgetContainer, new layout
                {
                    screenWidth = Width, screenHeight = Height, x = x.ToString(), y = y.ToString(), width = w.ToString(), height = h.ToString()
                });
            }
        }

        public void OnAddCommand(object obj)
        {
            if (obj is MediaTypeEnum)
                AddWidget?.Invoke((MediaTypeEnum)obj, null);
        }
    }
}
