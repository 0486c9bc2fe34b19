/*
 * One line of rich text holding its ordered segments. The constructor starts with an empty
 * collection, so Segs is non-null unless a caller or deserializer assigns null.
 */
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;

namespace Evtavo.Platform.Source.JsonModel.RichText
{
    [Serializable]
    public class Line : Evtavo.Platform.ViewModel.ViewModelBase
    {
        private ObservableCollection<Seg> _segs;
        /// <summary>
        /// 配置信息添加到这行
        /// </summary>
        [JsonProperty(PropertyName = "segs")]
        public ObservableCollection<Seg> Segs
        {
            get { return _segs; }
            set { SetProperty(ref _segs, value); }
        }

        public Line()
        {
            _segs = new ObservableCollection<Seg>();
        }
    }
}
