/*
 * Wraps a list of SortConfigItem. The constructor creates an empty list, but the setter still
 * accepts null.
 */
using System.Collections.Generic;

namespace Evtavo.Platform.Configs
{
	public class DfValueConfigFile
	{
		private List<SortConfigItem> _sortConfigs;

		public DfValueConfigFile()
		{
			SortConfigs = new List<SortConfigItem>();
		}

		public List<SortConfigItem> SortConfigs
		{
			get
			{
				return _sortConfigs;
			}
			set
			{
				_sortConfigs = value;
			}
		}
	}
}
