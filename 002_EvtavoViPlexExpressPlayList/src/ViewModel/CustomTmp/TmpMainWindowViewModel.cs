using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Evtavo.Platform.Enums;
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
        }

        public int Width { get; set; }
        public int Height { get; set; }

        public Action<MediaTypeEnum, layout> AddWidget { get; set; }

        public List<MediaTypeEnum> WidgetTypes { get; } = new List<MediaTypeEnum>
        {
            MediaTypeEnum.Page, MediaTypeEnum.WidgetContainer, MediaTypeEnum.PICTURE_GROUP, MediaTypeEnum.VideoGroup,
            MediaTypeEnum.DocumentGroup, MediaTypeEnum.RICH_TEXT, MediaTypeEnum.COLORFUL_TEXT, MediaTypeEnum.ANALOG_CLOCK,
            MediaTypeEnum.DIGITAL_CLOCK, MediaTypeEnum.COUNT_TIMER, MediaTypeEnum.SIMPLE_WEATHER, MediaTypeEnum.SIMPLE_RSS,
            MediaTypeEnum.RT_MEDIA, MediaTypeEnum.HTML, MediaTypeEnum.STREAM_MEDIA, MediaTypeEnum.HDMI
        };

        public ICommand AddCommand { get; set; }
        public ICommand CloseCommand { get; set; }

        public void OnAddCommand(object obj)
        {
            if (obj is MediaTypeEnum)
                AddWidget?.Invoke((MediaTypeEnum)obj, null);
        }
    }
}
