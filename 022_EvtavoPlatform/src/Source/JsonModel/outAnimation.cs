/*
 * Holds a bindable exit animation with a type code and a duration. Unlike InAnimation, it has no
 * PropertyChanged handler or callback, and it starts with duration 0 instead of 1000.
 * CopyOfoutAnimation is a second type with the same members and defaults.
 */
using Newtonsoft.Json;
using Evtavo.Platform.ViewModel;
using System;

namespace Evtavo.Platform.Source.JsonModel
{
    /// <summary>
    /// 退出动画
    /// </summary>
    [Serializable]
    public class outAnimation : ViewModelBase
    {        
        #region 字段             
        private int _type;
        
        private Int64 _duration;      
        #endregion       
        #region 属性
        public int type
        {
            set
            {
                SetProperty(ref _type, value);
            }
            get
            {
                return _type;
            }
        }
        public Int64 duration
        {
            set
            {
                SetProperty(ref _duration, value);
            }
            get
            {
                return _duration;
            }
        }
        /// <summary>
        /// Sets both fields to 0, the values they already have by default, without raising
        /// notifications.
        /// </summary>
        public outAnimation()
        {
            _type = 0;            
            _duration = 0;
        }
        #endregion
    }
    /// <summary>
    /// 退出动画
    /// </summary>
    [Serializable]
    public class CopyOfoutAnimation : ViewModelBase
    {        
        #region 字段             
        private int _type;
        
        private Int64 _duration;      
        #endregion       
        #region 属性
        public int type
        {
            set
            {
                SetProperty(ref _type, value);
            }
            get
            {
                return _type;
            }
        }
        public Int64 duration
        {
            set
            {
                SetProperty(ref _duration, value);
            }
            get
            {
                return _duration;
            }
        }
        /// <summary>
        /// Same as the outAnimation constructor.
        /// </summary>
        public CopyOfoutAnimation()
        {
            _type = 0;            
            _duration = 0;
        }
        #endregion
    }
}
