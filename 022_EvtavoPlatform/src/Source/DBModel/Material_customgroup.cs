/*
 * Describes a material group with a name, order, priority, file type and remark, and reports
 * changes to listeners through INotifyPropertyChanged. Only the name and iorder setters raise
 * PropertyChanged, and only when the new value differs from the current one. Setting filetype,
 * remark or priority updates the field without notifying anyone.
 */
using System;
using Evtavo.Platform.Source.DBModel;
using System.ComponentModel;

namespace Evtavo.Platform.Source.DBModel
{
    [Serializable]
    public class Material_customgroup : DBBaseModel,INotifyPropertyChanged
    {

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// If no handler is subscribed, nothing happens. Because the method is public, outside code
        /// can also raise the event for any property name.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
       


        /// <summary>
        /// The backing field _filetype is declared at the end of the class. C# allows a field to be
        /// used before its declaration within the same class.
        /// </summary>
        public int filetype
        {
            get { return _filetype; }
            set {
               
                
                    _filetype = value;
               
            }
        }

        private string _remark;
        public string remark
        {
            get { return this._remark; }
            set {
               
                    this._remark = value;
              
            }
        }
        ///<summary>
        ///分组名称
        ///</summary>
        private string _name;
        public string name
        {
            get { return this._name; }
            set {
                // Assigning the same name twice raises no event, so listeners see only real
                // changes.
                if (this._name != value)
                {
                    this._name = value;
                    RaisePropertyChanged("name");
                }
            }
        }
        ///<summary>
        ///充填优先级
        ///</summary>
        private int _priority;
        public int priority
        {
            get { return this._priority; }
            set {
               
               
                    // Priority changes are not announced, so bound views will not refresh when
                    // only this value changes.
                    this._priority = value;
               
            }
        }
        ///<summary>
        ///分组顺序
        ///</summary>
        private int _iorder;
        public int iorder
        {
            get { return this._iorder; }
            set {
                // For example, setting iorder from 2 to 3 raises "iorder" once, while setting it
                // to 3 again raises nothing.
                if (this._iorder != value)
                {
                    this._iorder = value;
                    RaisePropertyChanged("iorder");
                }
            }
        }
        /// <summary>
        /// 是否是视频
        /// </summary>
        private int _filetype;
    }
}
