/*
 * Lists the machine's running Ethernet adapters, each with its IPv4 addresses beneath it, as a
 * two-level tree, then starts or stops a DHCP server bound to the address the user selects. The
 * constructor reads the adapters once and builds the tree from them. The selection is never
 * stored: the click, save and toggle handlers each find it again by scanning the IsSelected flags
 * through GetSelectItem. Changes to IsOpen update CurrentStateString through the view model's own
 * PropertyChanged event. Save and Close report back through CallBack, passing either the selected
 * item's name or null.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.Global;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.Views.View;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows.Input;

namespace Evtavo.Platform.DHCPServerControl.ViewModel
{
    public class DHCPManagerViewModel : ViewModelBase
    {
        private ObservableCollection<TreeViewModel> itemTreeDataList;
        private string _currentStateString;
        private bool _isOpen;
        private bool _bottomIsEnabled;
        /// <summary>
        /// Starts true so the tree can be used at first. It turns false while the server runs and
        /// true again when it stops.
        /// </summary>
        private bool _centerIsEnabled = true;
        private bool _isOpenTips;
        /// <summary>
        /// Filled only in the constructor and never refreshed, so an adapter that comes up later
        /// does not appear in this instance's tree.
        /// </summary>
        private List<NetworkInterface> UpAdapterList = new List<NetworkInterface>();
        public DHCPManagerViewModel()
        {
            this.PropertyChanged += ModelPropertyChanged;
            // _isOpen starts false, so at construction this picks "Close". The handler subscribed
            // above only reacts to later changes.
            if (IsOpen)
            {                 
                CurrentStateString = ResourceDictionaryManager.GetResource("Open");
            }
            else
            {
                CurrentStateString = ResourceDictionaryManager.GetResource("Close");
            }

            #region 以太网ip获得
            // Keeps only Ethernet adapters whose status is Up, so wireless, loopback and
            // disconnected adapters are left out.
            UpAdapterList = NetworkInterface.GetAllNetworkInterfaces().Where(adapter => adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet && adapter.OperationalStatus == OperationalStatus.Up).ToList();
            #endregion

            // This must run after UpAdapterList is assigned, because GetTreeData reads that list
            // and would return an empty tree if it were still empty.
            ItemTreeDataList = GetTreeData();
        }
        /// <summary>
        /// Keeps the label in step with IsOpen whatever sets it, including OnIsCheckedClick setting
        /// it back to false after a failed start.
        /// </summary>
        private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsOpen")
            {
                if (IsOpen)
                {
                    CurrentStateString = ResourceDictionaryManager.GetResource("Open");
                }
                else
                {
                    CurrentStateString = ResourceDictionaryManager.GetResource("Close");
                }
            }
        }
        public ObservableCollection<TreeViewModel> ItemTreeDataList
        {
            get { return itemTreeDataList; }
            set { SetProperty<ObservableCollection<TreeViewModel>>(ref this.itemTreeDataList, value, "ItemTreeDataList"); }
        }
        
        public string CurrentStateString
        {
            get { return _currentStateString; }
            set { SetProperty<string>(ref this._currentStateString, value, "CurrentStateString"); }
        }

        public bool IsOpen
        {
            get { return _isOpen; }
            set { SetProperty<bool>(ref this._isOpen, value, "IsOpen"); }
        }

        public bool BottomIsEnabled
        {
            get { return _bottomIsEnabled; }
            set { SetProperty<bool>(ref this._bottomIsEnabled, value, "BottomIsEnabled"); }
        }

        public bool CenterIsEnabled
        {
            get { return _centerIsEnabled; }
            set { SetProperty<bool>(ref this._centerIsEnabled, value, "CenterIsEnabled"); }
        }

        public bool IsOpenTips
        {
            get { return _isOpenTips; }
            set { SetProperty<bool>(ref this._isOpenTips, value, "IsOpenTips"); }
        }

        /// <summary>
        /// Each get returns a new DelegateCommand, and its can-execute check always returns true.
        /// The other commands below work the same way.
        /// </summary>
        public ICommand MouseLeftButtonUpCommand
        {
            get
            {
                return new DelegateCommand<object>(OnMouseLeftButtonUpCommand, arg =>
                {
                    return true;
                });
            }
        }

        /// <summary>
        /// With an adapter node selected, the bottom area is disabled; with a node that has no
        /// children selected, it is enabled. When nothing is selected, BottomIsEnabled keeps its
        /// previous value.
        /// </summary>
        public void OnMouseLeftButtonUpCommand(object obj)
        {
            var itemTree= GetSelectItem(ItemTreeDataList);

            if (itemTree != null)
            {
                if (itemTree.Children?.Count > 0)
                {
                    BottomIsEnabled = false;
                }
                else
                {
                    BottomIsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Searches only two levels, checking each root and then that root's direct children, and
        /// returns the first selected item in that order. It returns null for a null or empty list,
        /// or when nothing is selected. The parameter hides the field of the same name.
        /// </summary>
        private TreeViewModel GetSelectItem(ObservableCollection<TreeViewModel> ItemTreeDataList)
        {
            if (ItemTreeDataList?.Count>0)
            {
                foreach (var item in ItemTreeDataList)
                {
                    if (item.IsSelected == true)
                    {
                        return item;
                    }
                    if (item.Children?.Count > 0)
                    {
                        foreach (var item2 in item.Children)
                        {
                            if (item2.IsSelected == true)
                            {
                                return item2;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 帮助提示改变值
        /// </summary>
        public ICommand HelpCommand
        {
            get
            {
                return new DelegateCommand<object>(OnHelpCommand, arg =>
                {
                    return true;
                });
            }
        }

        /// <summary>
        /// 帮助提示
        /// </summary>
        /// <param name="obj"></param>
        public void OnHelpCommand(object obj)
        {
            // The command only ever sets IsOpenTips to true and never sets it back to false.
            if (!IsOpenTips)
            {
                IsOpenTips = true;
            }
        }

        public Action<string> CallBack { get; set; }

        /// <summary>
        /// 点击关闭命令
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                return new DelegateCommand<object>(OnCloseCommand,
                  arg =>
                  {
                      return true;
                  });
            }
        }
        public void OnCloseCommand(object obj)
        {
            // Close passes null, which is also what Save passes when nothing is selected, so the
            // receiver cannot tell the two cases apart.
            CallBack?.Invoke(null);
        }

        /// <summary>
        /// 点击保存命令
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                return new DelegateCommand<object>(OnSaveCommand,
                  arg =>
                  {
                      return true;
                  });
            }
        }
        public void OnSaveCommand(object obj)
        {
            var itemSelect = GetSelectItem(ItemTreeDataList);

            if (itemSelect != null)
            {
                // ItemName holds the adapter's Description for a root node or an IPv4 address
                // string for a child node.
                CallBack?.Invoke(itemSelect.ItemName);
            }
            else
            {

                CallBack?.Invoke(null);
            }
        }

        /// <summary>
        /// 更改状态命令
        /// </summary>
        public ICommand IsCheckedClick
        {
            get
            {
                return new DelegateCommand<object>(OnIsCheckedClick,
                  arg =>
                  {
                      return true;
                  });
            }
        }
        public void OnIsCheckedClick(object obj)
        {
            if (IsOpen)
            {
                // IPAddress.Parse needs the selected item's ItemName to be an address string,
                // which holds for the IPv4 child nodes built in GetTreeData.
                int code = DHCPServerManager.Start(IPAddress.Parse(GetSelectItem(ItemTreeDataList).ItemName));
                // Codes -1 and -2 show the error resource and set IsOpen back to false, which also
                // switches the label to "Close". Any other code is treated as a successful start.
                switch (code)
                {
                    case -1:
                    case -2:
                        WaitingBox.ShowResource("DHCP_Error1");
                        IsOpen = false;
                        break;
                    default:
                        break;
                }
                CenterIsEnabled = false;
            }
            else
            {
                // Stopping the server makes the tree usable again, so a different address can be
                // chosen.
                DHCPServerManager.Stop();
                CenterIsEnabled = true;
            }
        }

        /// <summary>
        /// 获得网卡树
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<TreeViewModel> GetTreeData()
        {
            // Each adapter becomes a disabled, expanded root whose ItemId, ItemStep and ItemParent
            // are -1, with one enabled child (ItemStep 1) for each IPv4 address.
            ObservableCollection<TreeViewModel> itemTreeDataList = new ObservableCollection<TreeViewModel>();

            if (UpAdapterList?.Count > 0)
            {
                foreach (var item in UpAdapterList)
                {
                    var newTree = new TreeViewModel();
                    newTree.ItemId = -1;
                    newTree.ItemName = item.Description;
                    newTree.ItemStep = -1;
                    newTree.ItemParent = -1;
                    newTree.IsExpanded = true;
                    newTree.IsSelected = false;
                    newTree.IsEnabled = false;

                    // i counts every unicast address, IPv6 included, so an IPv4 child's ItemId is
                    // its index in the full list. For example, with IPv6 at index 0 and IPv4 at
                    // index 1, the IPv4 child gets ItemId 1.
                    int i = 0;

                    foreach (var ipAddress in item.GetIPProperties().UnicastAddresses)
                    {
                        if (ipAddress.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        {
                            TreeViewModel treeViewModel = new TreeViewModel() { ItemId = i, ItemName = ipAddress.Address.ToString(), ItemParent = -1, ItemStep = 1, IsEnabled = true };
                            newTree.Children.Add(treeViewModel);
                        }
                        i++;
                    }
                    if (UpAdapterList.Count == 1 && newTree.Children.Count > 0)
                    {
                        // With a single adapter, its first IPv4 child is preselected so the user
                        // can act at once. Nothing is preselected when that adapter has no
                        // IPv4 address.
                        newTree.Children.FirstOrDefault().IsSelected = true;
                        BottomIsEnabled = true;
                    }

                    itemTreeDataList.Add(newTree);
                }
            }
            // Returns an empty collection, not null, when no adapter is up.
            return itemTreeDataList;
        }
    }

}
