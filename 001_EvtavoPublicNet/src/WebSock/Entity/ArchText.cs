/*
 * ArchText is a media item that adds nothing to AbstractMedia. ArchTextMetadata.DisplayStyle holds
 * display options and a list of text attributes. Its nested types build text as paragraphs of
 * lines, and each line is a list of segments that pair an attribute key with content.
 */
using System;
using System.Collections.Generic;


namespace Evtavo.Public.Net.WebSock.Entity
{
	public class ArchText : AbstractMedia
	{
		public ArchText()
		{
			
		}
	}

	public class ArchTextMetadata 
	{
		public class DisplayStyle
		{
			public Type type;
			public bool singleLine;
			public PageSwitchAttribute pageSwitchAttributes;
			public ScrollAttribute scrollAttributes;
			public List<TextAttribute> textAttributes;
			public bool autoPaging;
			public class Paragraph
			{
				public string verticalAlignment;
				public string horizontalAlignment;
				public string backgroundColor;
				public int lineSpacing;
				public int letterSpacing;
				public List<Line> lines = new List<Line>();
			}

			public class Line
			{
				public List<Seg> segs = new List<Seg>();
			}

			public class Seg
			{
				public int attributeKey;
				public string content;
			}
		}
	}
}
