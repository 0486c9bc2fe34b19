/*
 * Defines data shapes for a published plan and its relations. planlist lists the plan's play
 * relations, solutions, playlists, schedule constraints, media lists and resources as DesUnit
 * entries, plus thumbnails, a name and a source. The relation types nest: a PlaySolutionRelation
 * holds Relations, each Relation holds ConstraintsRelation entries, and each of those lists its
 * PlaylistRelation items. ScheduleConstraints carries constraints objects, whose endTime setter
 * rewrites the time text. The CopyOf types repeat their counterparts' member names.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Evtavo.Platform.Source.JsonModel
{
  public class planlist
    {
        /// <summary>
        /// Every list starts empty rather than null, so callers can add to or iterate a new
        /// planlist without null checks.
        /// </summary>
        public List<DesUnit> playRelations { get; set; } = new List<DesUnit>();
        public List<DesUnit> playSolutions { get; set; } = new List<DesUnit>();
        public List<DesUnit> playlists { get; set; } = new List<DesUnit>();

        public List<DesUnit> scheduleConstraints { get; set; } = new List<DesUnit>();

        public List<DesUnit> medialists { get; set; } = new List<DesUnit>();

        public List<DesUnit> resources { get; set; } = new List<DesUnit>();
        public List<Thumbnail> thumbnails { get; set; } = new List<Thumbnail>();
        public planlist()
        {

        }
        /// <summary>
        /// name and source stay null until set.
        /// </summary>
        public string name { get; set; }
        public source source { get; set; }
    }

    /// <summary>
    /// Here size is an int, while DesUnit.size is a nullable Int64 that can be absent.
    /// </summary>
    public class Thumbnail
    {
        public Thumbnail() { }
        public String id { set; get; }
        public String fileName { set; get; }
        public int size { set; get; }
        public string md5 { set; get; }
        public String url { get; set; }
    }

    /// <summary>
    /// Same members as planlist without thumbnails, but every list here is null until assigned, so
    /// readers must check before use.
    /// </summary>
    public class CopyOfplanlist
    {
        public CopyOfplanlist() { }
        public string name { get; set; }
        public source source { get; set; }
        public List<DesUnit> playRelations { get; set; }
        public List<DesUnit> playSolutions { get; set; }
        public List<DesUnit> playlists { get; set; }
        public List<DesUnit> scheduleConstraints { get; set; }
        public List<DesUnit> medialists { get; set; }
        public List<DesUnit> resources { get; set; }

    }
    public class ConstraintsRelation
    {
        /// <summary>
        /// 计划任务Id
        /// </summary>
        [JsonProperty("constraintId")]
        public int ConstraintId { get; set; }

        /// <summary>
        /// 来源                
        /// 0 手动创建
        /// 1 托播数据加载
        /// 2 本地数据加载
        /// </summary>
        [JsonProperty("constraintSource")]
        public string ConstraintSource { get; set; }

        /// <summary>
        /// The property name differs from its JSON key: PlaylistRelations is read and written as
        /// "playlists".
        /// </summary>
        [JsonProperty("playlists")]
        public List<PlaylistRelation> PlaylistRelations { get; set; }
    }
    public class PlaylistRelation
    {
        /// <summary>
        /// 播放列表Id
        /// </summary>
        [JsonProperty("playlistId")]
        public int PlaylistId { get; set; }

        /// <summary>
        /// 来源                
        /// 0 手动创建
        /// 1 托播数据加载
        /// 2 本地数据加载
        /// </summary>
        [JsonProperty("playlistSource")]
        public string PlaylistSource { get; set; }
    }
    /// <summary>
    /// 播放方案     
    /// </summary>
    public class PlaySolutionRelation
    {

        /// <summary>
        /// Id
        /// </summary>
        [JsonProperty("id")]
        public int Id { get; set; }

        /// <summary>
        ///名称
        /// </summary>
        [JsonProperty("name")]
        public String Name { get; set; }

        /// <summary>
        /// 来源
        /// 0 手动创建
        /// 1 托播数据加载       
        /// </summary>
        [JsonProperty("playSolutionSource")]
        public string PlaySolutionSource { get; set; }

        /// <summary>
        /// An array rather than a List; it stays null when nothing assigns it.
        /// </summary>
        [JsonProperty("relations")]
        public Relation[] Relations { get; set; }
        
        }
    public class Relation
    {
        [JsonProperty("taskId")]
        public int TaskId { get; set; }
        /// <summary>
        /// Each entry links one schedule constraint to its playlists.
        /// </summary>
        [JsonProperty("scheduleConstraints")]
        public ConstraintsRelation[] ScheduleConstraints { get; set; }
        /// <summary>
        /// Uses the same JSON key as PlaySolutionRelation.PlaySolutionSource, stored again on each
        /// relation.
        /// </summary>
        [JsonProperty("playSolutionSource")]
        public string PlaySolutionSource { get; set; }
    }
    /// <summary>
    /// 计划任务
    /// </summary>
    public class ScheduleConstraints
    {
   /// <summary>
        /// Id
        /// </summary>
        [JsonProperty("id")]
        public Int32 Id { set; get; }

        /// <summary>
        /// 名称
        /// </summary>
        [JsonProperty("name")]
        public String Name { set; get; }

        /// <summary>
        /// UUID
        /// </summary>
        [JsonProperty("uuid")]
        public String Uuid { set; get; }

        /// <summary>
        /// 约束
        /// </summary>
        [JsonProperty("constraints")]
        public List<constraints> Constraints { get; set; }
    }
    /// <summary>
    /// Same members and JSON keys as ScheduleConstraints.
    /// </summary>
    public class CopyOfScheduleConstraints
    {
   /// <summary>
        /// Id
        /// </summary>
        [JsonProperty("id")]
        public Int32 Id { set; get; }

        /// <summary>
        /// 名称
        /// </summary>
        [JsonProperty("name")]
        public String Name { set; get; }

        /// <summary>
        /// UUID
        /// </summary>
        [JsonProperty("uuid")]
        public String Uuid { set; get; }

        /// <summary>
        /// 约束
        /// </summary>
        [JsonProperty("constraints")]
        public List<constraints> Constraints { get; set; }
    }
    /// <summary>
    /// Type and platform codes as plain integers, both 0 until set.
    /// </summary>
    public class source
    {
        public int type { get; set; }
        public int platform { get; set; }
    }

    /// <summary>
    /// Same two members as source.
    /// </summary>
    public class CopyOfsource
    {
        public int type { get; set; }
        public int platform { get; set; }
    }
}
