/*
 * Extends Playsolution with plain auto-properties for a play solution's version, source, layout,
 * identifier, item list and target terminal numbers. There is no constructor, so items and target
 * stay null and uuid stays Guid.Empty until they are assigned.
 */
using System;
using System.Collections.Generic;
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.Source.JsonModel;

namespace Evtavo.Platform.Source.Data
{
    public class PlaysolutionData : Playsolution
    {
        /// <summary>
        /// 播控单版本信息
        /// </summary>
        public string version
        {
            get;
            set;
        }

        /// <summary>
        /// 播控单来源
        /// </summary>
        public source source
        {
            get;
            set;
        }
        /// <summary>
        /// 基础信息
        /// </summary>
        public layout layout
        {
            get;
            set;
        }
        /// <summary>
        /// 唯一ID，自动发布的播控单使用
        /// </summary>
        public Guid uuid
        {
            get;
            set;
        }
        /// <summary>
        /// 播控单内容
        /// </summary>
        public List<DesPlaySolution> items
        {
            get;
            set;
        }
        /// <summary>
        /// 终端
        /// </summary>
        public int[] target
        {
            get;
            set;
        }
    }
}
