/*
 * A bindable color entry whose text and checked state are updated through SetProperty.
 * CheckedCommand passes this instance to the SelectedChanged callback, so whoever assigns that
 * field can react to the selection.
 */
using System;
using Evtavo.Platform.ViewModel;
using System.Windows.Input;
using Microsoft.Practices.Composite.Presentation.Commands;

namespace Evtavo.Platform.Configs
{
	public class CustomColor : ViewModelBase
	{
		private string _colorText;

		public string ColorText
		{
			get { return _colorText; }
			set { this.SetProperty(ref _colorText, value, "ColorText"); }
		}

		public Action<CustomColor> SelectedChanged = null;

		private bool _isChecked;

		public bool IsChecked
		{
			get { return _isChecked; }
			set
			{
				this.SetProperty(ref _isChecked, value, "IsChecked");
			}
		}

		public ICommand CheckedCommand
		{
			get
			{
				// A new command is built on every get. The command argument is ignored, CanExecute
				// always returns true, and running it does nothing while SelectedChanged is null.
				return new DelegateCommand<object>((obj) =>
				{
					this.OnDelegateCommand(obj);
				}, (arg) => 
				{
					return true;
				});
			}
		}

		private void OnDelegateCommand(object obj)
		{
			if (SelectedChanged != null)
			{
				SelectedChanged(this);
			}
		}
	}
}
