/*
 * Links a play solution to a playlist by Guid, without deriving from DBBaseModel. The constructor
 * assigns a new uuid, and both linked Guids are auto properties that start as Guid.Empty.
 */
using Newtonsoft.Json;
using Evtavo.Platform.Source.Data;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Evtavo.Platform.Source.DBModel
{
    /// <summary>
    /// playsolution-playlist关联表
    /// </summary>
    [Serializable]
    public class Relation_playsolution2playlist 
    {
        public Relation_playsolution2playlist()
        {
            if (_uuid == default(Guid))
            {
                _uuid = Guid.NewGuid();
            }
        }

        private Guid _uuid;
        /// <summary>
        /// 数据表主键
        /// </summary>
        public Guid uuid
        {
            set { _uuid = value; }
            get { return _uuid; }
        }
		public Guid playsolutionuuid { get; set; }
		public Guid playlistuuid { get; set; }
    }
}
