using System.Collections.ObjectModel;
using Evtavo.Platform.ViewModel;

namespace Evtavo.Platform.Configs
{
	/// <summary>
	/// Holds SFConfigItem entries in an ObservableCollection, which raises change events on add and
	/// remove. Replacing the whole collection goes through SetProperty instead.
	/// </summary>
	public class SFConfigs : ViewModelBase
	{
		private ObservableCollection<SFConfigItem> _sFConfigItemList;

		public SFConfigs()
		{
			SFConfigItemList = new ObservableCollection<SFConfigItem>();
		}

		public ObservableCollection<SFConfigItem> SFConfigItemList
		{
			get
			{
				return _sFConfigItemList;
			}
			set
			{
				this.SetProperty(ref _sFConfigItemList, value, "SFConfigItemList");
			}
		}
	}
}
