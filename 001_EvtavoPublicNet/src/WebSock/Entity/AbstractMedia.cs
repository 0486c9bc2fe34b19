/*
 * Common fields for a media item: identity and type, enable flag, timing, layout and display
 * ratio, in and out animations, data sources, background, z order and schedule constraints, with
 * further settings held in an untyped metadata object.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Evtavo.Public.Net.WebSock.Entity
{
	public class AbstractMedia
	{
		public int id;
		public int mid;
		public string name;
		public bool enable;
		public string type;
        public long duration;      //integer
		public int repeatCount;
		public DisplayRect layout;
        public DisplayRatio displayRatio;
		public Animation inAnimation;
		public Animation outAnimation;
		public string dataSource;
		public string originalDataSource;
		public string backgroundMusic;
		public string backgroundColor;
		public string backgroundDrawable;
		public int zOrder;
		public List<global::Evtavo.Public.Net.WebSock.Entity.Constraint> constraints;
		public object metadata;
	}
}
