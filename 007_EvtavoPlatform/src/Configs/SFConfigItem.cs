/*
 * Pairs a string Sn with a SupportedFunctionConfig, both set through SetProperty. The constructor
 * creates a default config, so SFConfig is non-null until a caller replaces it.
 */
using Evtavo.Platform.ViewModel;

namespace Evtavo.Platform.Configs
{
	public class SFConfigItem : ViewModelBase
	{
		private string _sn;
		private SupportedFunctionConfig _sfConfig;

		public SFConfigItem()
		{
			SFConfig = new SupportedFunctionConfig();
		}

		public string Sn
		{
			get
			{
				return _sn;
			}
			set
			{
				this.SetProperty(ref _sn, value, "Sn");
			}
		}

		public SupportedFunctionConfig SFConfig
		{
			get
			{
				return _sfConfig;
			}
			set
			{
				this.SetProperty(ref _sfConfig, value, "SFConfig");
			}
		}
	}
}
