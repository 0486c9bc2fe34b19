/*
 * A node of the adapter and address tree: id, name, step and parent values that raise change
 * notifications, a list of child nodes, and plain expand, select and enable flags that the tree
 * view binds to.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.ViewModel;
using System.Collections.ObjectModel;

namespace Evtavo.Platform.DHCPServerControl.ViewModel
{
    public class TreeViewModel : ViewModelBase
    {
        private int _itemId;
        private string _itemName;
        private int _itemStep;
        private int _itemParent;

        public int ItemId
        {
            get { return _itemId; }
            set { this.SetProperty(ref this._itemId, value, "ItemId"); }
        }
        public string ItemName
        {
            get { return _itemName; }
            set { this.SetProperty(ref this._itemName, value, "ItemName"); }
        }
        public int ItemStep
        {
            get { return _itemStep; }
            set { this.SetProperty(ref this._itemStep, value, "ItemStep"); }
        }
        public int ItemParent
        {
            get { return _itemParent; }
            set { this.SetProperty(ref this._itemParent, value, "ItemParent"); }
        }

        /// <summary>
        /// Created with each node and exposed without a setter, so it is never null and callers add
        /// children to it directly.
        /// </summary>
        private ObservableCollection<TreeViewModel> _children = new ObservableCollection<TreeViewModel>();

        public ObservableCollection<TreeViewModel> Children
        {
            get { return _children; }
        }
        /// <summary>
        /// These are auto-properties that do not go through SetProperty, so setting them in code
        /// raises no PropertyChanged event.
        /// </summary>
        public bool IsExpanded { get; set; }
        public bool IsSelected { get; set; }
        public bool IsEnabled { get; set; }
    }
}
