/*
 * Wraps one folder path as a bindable property, with no validation or existence check.
 */
using Evtavo.Platform.ViewModel;

namespace Evtavo.Platform.Configs
{
	public class DefaultFolder : ViewModelBase
	{
		private string _path;

		public string Path
		{
			get { return _path; }
			set { this.SetProperty(ref _path, value, "Path"); }
		}
	}
}
