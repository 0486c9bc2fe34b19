/*
 * Represents a page with its name, enter and exit animations, border, widget data and thumbnail.
 * The border and animations are held as JSON strings. One constructor builds a page from a
 * PageData: it serializes the border and animation objects to strings and copies identity,
 * timestamps, view order, name and thumbnail. The name setter strips forbidden characters and
 * remembers the previous name, and a PropertyChanged handler then reports the old and new names
 * through NameChanged. The subscription is made last in each constructor, so names assigned during
 * construction are not reported.
 */
using System;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Model;
using Newtonsoft.Json;

namespace Evtavo.Platform.Source.DBModel
{
    ///<summary>
    /// 页面信息
    ///</summary>
    [Serializable]
    public class Page : DBBaseModel
    {
		private string _name;
		private string _inanimation;
		private string _outanimation;
		private string _border;
		private string _widgetgroups;
		private string _widgets;
		private string _widgetcontainers;
		private string _thumbpath;
		#region Model

        public Page()
        {
            PropertyChanged += Page_PropertyChanged;
        }

        /// <summary>
        /// widgetGroups, widgets and widgetContainers are not filled from the model here and stay
        /// null.
        /// </summary>
        public Page(PageData model)
        {
 
            border = JsonConvert.iJsonConvert.SerializeObject(model.border);
            inAnimation = JsonConvert.iJsonConvert.SerializeObject(model.inAnimation);
            outAnimation = JsonConvert.iJsonConvert.SerializeObject(model.outAnimation);            
            viewOrder = model.viewOrder;

            uuid = model.uuid;
            desktop_createdTime = model.desktop_createdTime;
            desktop_updateTime = model.desktop_updateTime;
            Id = model.Id;
            isdelete = model.isdelete;
            name = model.name;
            thumbpath = model.thumbpath;
            PropertyChanged += Page_PropertyChanged;
        }

        private void Page_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(e.PropertyName == "name")
            {
                // tempName holds the value from before the latest set, so listeners receive (old,
                // new). The null-conditional call skips the notification when no listener is
                // attached.
                NameChanged?.Invoke(tempName, name);
            }
        }
        private int _viewOrder;
        /// <summary>
        /// Marked JsonIgnore, so viewOrder is left out when a Page is serialized with Newtonsoft,
        /// unlike thumbpath and name.
        /// </summary>
        [JsonIgnore]
        public int viewOrder
        {
            get { return _viewOrder; }
            set { SetProperty(ref _viewOrder, value); }
        }
        public string thumbpath
        {
            get { return _thumbpath; }
            set { SetProperty(ref _thumbpath, value); }
        }

        [JsonIgnore]
        private string tempName = "";
        [JsonIgnore]
        public Action<string,string> NameChanged;

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string name
        {
            set
            {
                if(value != null)
                {
                    // Each listed character is removed wherever it occurs; for example, "My
                    // Page:1?" becomes "MyPage1". A null value skips the loop and is stored as
                    // null, and a name made only of these characters becomes an empty string.
                    string[] illegals = { " ", ":", "\"", "<", ">", "/", "\\", "@", "#", "*", "?", "|", "【", "】" };
                    foreach (string item in illegals)
                    {
                        value = value.Replace(item, string.Empty);
                    }
                }

                // Captured before SetProperty so the handler can still see the previous name; on
                // the first assignment this is null.
                tempName = _name;
                SetProperty(ref _name, value);
            }
            get { return _name; }
        }
        /// <summary>
        /// 进入动画
        /// </summary>
        public string inAnimation
        {
            set { _inanimation = value; }
            get { return _inanimation; }
        }
        /// <summary>
        /// 退出动画
        /// </summary>
        public string outAnimation
        {
            set { _outanimation = value; }
            get { return _outanimation; }
        }
        /// <summary>
        /// 边框
        /// JSON格式
        /// {top:10,left:10,right:10,bottom:100}
        /// </summary>
        public string border
        {
            set { _border = value; }
            get { return _border; }
        }
        /// <summary>
        /// 组件组
        /// </summary>
        public string widgetGroups
        {
            set { _widgetgroups = value; }
            get { return _widgetgroups; }
        }
        /// <summary>
        /// 组件
        /// </summary>
        public string widgets
        {
            set { _widgets = value; }
            get { return _widgets; }
        }
        /// <summary>
        /// 组件容器
        /// </summary>
        public string widgetContainers
        {
            set { _widgetcontainers = value; }
            get { return _widgetcontainers; }
        }        
        #endregion Model

    }
}
