/*
 * RotationData carries a rotation value serialized under the data-contract name "rotationValue".
 * RotationItem pairs display text with a bitmap loaded from a URI.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Media.Imaging;
using Newtonsoft.Json;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel
{
    [DataContract]
    public class RotationData
    {
        private int _rotationValue;
        /// <summary>
        /// The DataMember name sets the serialized key, independent of the property name.
        /// </summary>
        [DataMember(Name = "rotationValue")]
        public int RotationValue
        {
            get
            {
                return _rotationValue;
            }
            set
            {
                _rotationValue = value;
            }
        }
    }

    public class RotationItem
    {
        public RotationItem(string content,Uri uri)
        {
            this.Content = content;
            // The bitmap is created once, from the URI given at construction.
            this.UriSource = new BitmapImage(uri);
        }

        public string Content { get; set; }
        public BitmapImage UriSource { get; set; }
    }
}
