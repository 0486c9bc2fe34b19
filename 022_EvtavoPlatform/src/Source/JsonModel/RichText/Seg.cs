/*
 * One run of text within a Line, pairing its string Content with an integer AttributeKey. Both go
 * through SetProperty and are serialized as "content" and "attributeKey".
 */
using Newtonsoft.Json;
using System;

namespace Evtavo.Platform.Source.JsonModel.RichText
{
    [Serializable]
    public class Seg : Evtavo.Platform.ViewModel.ViewModelBase
    {
        private int _attributeKey;
        [JsonProperty(PropertyName = "attributeKey")]
        public int AttributeKey
        {
            get { return _attributeKey; }
            set { SetProperty(ref _attributeKey, value); }
        }

        private string _content;
        [JsonProperty(PropertyName = "content")]
        public string Content
        {
            get { return _content; }
            set { SetProperty(ref _content, value); }
        }
    }
}
