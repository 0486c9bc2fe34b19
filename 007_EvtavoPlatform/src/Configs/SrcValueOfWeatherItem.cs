/*
 * Holds a weather source with two temperature values kept as raw strings. Nothing here parses them
 * or checks their format, so callers receive them as stored, possibly null.
 */
using Evtavo.Platform.Enums;

namespace Evtavo.Platform.Configs
{
	public class SrcValueOfWeatherItem
	{
		private WeatherSourceEnum _weatherSource;
		private string _srcTemperature;
		private string _srcCurtempe;

		/// <summary>
		/// 天气源
		/// </summary>
		public WeatherSourceEnum WeatherSource
		{
			get
			{
				return _weatherSource;
			}
			set
			{
				_weatherSource = value;
			}
		}

		public string SrcTemperature
		{
			get
			{
				return _srcTemperature;
			}
			set
			{
				_srcTemperature = value;
			}
		}

		public string SrcCurtempe
		{
			get
			{
				return _srcCurtempe;
			}
			set
			{
				_srcCurtempe = value;
			}
		}
	}
}
