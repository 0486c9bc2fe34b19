/*
 * Wraps a list of SrcValueOfWeatherItem, starting empty and not null; the setter accepts null.
 */
using System.Collections.Generic;

namespace Evtavo.Platform.Configs
{
	public class SrcValueOfWeather
	{
		private List<SrcValueOfWeatherItem> _wSrcValueList;

		public SrcValueOfWeather()
		{
			WSrcValueList = new List<SrcValueOfWeatherItem>();
		}

		public List<SrcValueOfWeatherItem> WSrcValueList
		{
			get
			{
				return _wSrcValueList;
			}
			set
			{
				_wSrcValueList = value;
			}
		}
	}
}
