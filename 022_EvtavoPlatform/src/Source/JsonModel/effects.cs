/*
 * Plain string pair for a speed and an animation name, with no parsing or change notification;
 * both are null until set.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace Evtavo.Platform.Source.JsonModel
{
    [Serializable] 
    public class effects
    {
        private string _speed;
        public string speed
        {
            get { return _speed; }
            set { _speed = value; }
        }
        private string _animation;

        public string animation
        {
            get { return _animation; }
            set { _animation = value; }
        }
    }
}
