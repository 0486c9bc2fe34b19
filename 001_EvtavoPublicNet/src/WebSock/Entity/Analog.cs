/*
 * Describes an analog clock media item and its settings. AnalogClock adds nothing to
 * AbstractMedia. AnalogClockMetadata groups the clock's settings into nested classes for the hour
 * and minute scales, the three hands, the background and the date, plus a zone string and text
 * attributes. Shape and Style hold string constants, but the scale shape fields are plain strings,
 * so nothing here restricts them to those values.
 */
using System.Collections.Generic;


namespace Evtavo.Public.Net.WebSock.Entity
{
	public class AnalogClock:AbstractMedia
	{
		public AnalogClock()
		{
			
		}
	}

	public class AnalogClockMetadata
	{
		public static class Shape
		{
			public static string RECTANGLE = "RECTANGLE";
			public static string OVAL = "OVAL";
			public static string DIGITAL = "DIGITAL";
		}
		public static class Style
		{
			public static string BOLD = "BOLD";
			public static string NORMAL = "NORMAL";
			public static string ITALIC = "ITALIC";
			public static string BOLD_ITALIC = "BOLD_ITALIC";
		}
		public string zone;
		public HourScale hourScale;
		public TextAttribute textAttributes;
        public MinuteScale minuteScale;
		public HourHand hourHand;
		public MinuteHand minuteHand;
		public SecondHand secondHand;
        public Background background;
		public Date date;
		public Text text;

		public class HourScale
		{
			public bool enable;
			public string shape;
			public int width;
			public int height;
			public string color;
		}

		public class MinuteScale
		{
			public bool enable;
			public string shape;
			public int width;
			public int height;
			public string color;
		}

		public class HourHand
		{
			public string color;
			public string drawable;
		}

		public class MinuteHand
		{
			public string color;
			public string drawable;
		}

		public class SecondHand
		{
			public bool enable;
			public string color;
			public string drawable;
		}

		public class Background
		{
			public string color;
			public string drawable;
		}

		public class Date
		{
			public bool enable;
			public string regular;
			/// <summary>
			/// Starts as an empty list, not null, when the object is constructed.
			/// </summary>
			public List<string> weekTemplates = new List<string>();
		}
	}
}
