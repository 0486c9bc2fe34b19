/*
 * Bindable settings for one network-detection target: its address, an enable flag, a numeric type,
 * and UI flags for editing, URL editing and deletion. A Guid UUID identifies each instance; its
 * backing field sits at the end of the class but works like the others.
 */
using Evtavo.Platform.ViewModel;
using System;

namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.NetWorkConfigManage.Model
{
    public class NetworkDetectInfo : ViewModelBase
    {
        private string _address;
        public string Address
        {
            get { return _address; }
            set { SetProperty(ref _address, value); }
        }
        private bool _enable;
        public bool Enable
        {
            get { return _enable; }
            set { SetProperty(ref _enable, value); }
        }
        private int _type;
        public int Type
        {
            get { return _type; }
            set { SetProperty(ref _type, value); }
        }
        private bool _isEdit;
        public bool IsEdit
        {
            get { return _isEdit; }
            set { SetProperty(ref _isEdit, value); }
        }
        private bool _isDelete;

        /// <summary>
        /// The class never sets this itself; callers assign it to tell entries apart.
        /// </summary>
        public Guid UUID
        {
            get { return _uuid; }
            set { SetProperty(ref _uuid, value); }
        }

        public bool IsDelete
        {
            get { return _isDelete; }
            set { SetProperty(ref _isDelete, value); }
        }

        private bool _isURLEdit;
        public bool IsURLEdit
        {
            get { return _isURLEdit; }
            set { SetProperty(ref _isURLEdit, value); }
        }
        private Guid _uuid;
    }
}
