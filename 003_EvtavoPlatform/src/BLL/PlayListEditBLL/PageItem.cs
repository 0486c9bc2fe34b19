/*
 * View-model items for the play list editor. PageMediaItem describes one page or media row that
 * can sit under a parent row, FolderItem forms a recursive directory tree through its Children
 * collection, FileItem describes a file inside such a tree, MadiaPageItem pairs an Id with a name,
 * and FilterTabItem holds a tab title and a selection flag. All but FilterTabItem derive from
 * ViewModelBase and route every setter through SetProperty, passing the property's own name as a
 * string literal. The classes hold no logic, so whatever builds them must keep counts, parent
 * links and flags consistent.
 */
using System;
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.ViewModel;
using System.Windows.Media;
using System.Collections.ObjectModel;
using Evtavo.Platform.Enums;

namespace Evtavo.Platform.BLL.PlayListEditBLL
{
    /// <summary>
    /// 单页模型
    /// </summary>
    public class PageMediaItem : ViewModelBase
    {
        /// <summary>
        /// Id
        /// </summary>
        private Guid _uuid;
        /// <summary>
        /// UUID is a Guid, while ParentUUID below is a string, so linking a child row to this row
        /// means comparing against a string form of this Guid.
        /// </summary>
        public Guid UUID
        {
            get
            {
                return _uuid;
            }
            set
            {
                // The literal passed to SetProperty is the property name. Renaming the property
                // without changing the literal leaves the two out of step, and the same holds for
                // every setter in this file.
                this.SetProperty<Guid>(ref _uuid, value, "UUID");
            }
        }

        /// <summary>
        /// 名称
        /// </summary>
        private string _name;
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                this.SetProperty<string>(ref _name, value, "Name");
            }
        }

        /// <summary>
        /// 是否需要删除
        /// </summary>
        private bool _isNeedDelete;
        public bool IsNeedDelete
        {
            get
            {
                return _isNeedDelete;
            }
            set
            {
                this.SetProperty<bool>(ref _isNeedDelete, value, "IsNeedDelete");
            }
        }

        /// <summary>
        /// Z轴
        /// </summary>
        private int? _zOrder;
        /// <summary>
        /// Nullable, so an item with no z-order set (null) is kept apart from one explicitly placed
        /// at layer 0.
        /// </summary>
        public int? Zorder
        {
            get
            {
                return _zOrder;
            }
            set
            {
                this.SetProperty<int?>(ref _zOrder, value, "Zorder");
            }
        }

        /// <summary>
        /// 媒体类型
        /// </summary>
        private string _type;
        /// <summary>
        /// The media type is a free string here, unlike the DirectoryTypeEnum used by FolderItem
        /// and FileItem.
        /// </summary>
        public string Type
        {
            get
            {
                return _type;
            }
            set
            {
                this.SetProperty<string>(ref _type, value, "Type");
            }
        }

        /// <summary>
        /// 父类
        /// </summary>
        private string _parentUUID;
        public string ParentUUID
        {
            get
            {
                return _parentUUID;
            }
            set
            {
                this.SetProperty<string>(ref _parentUUID, value, "ParentUUID");
            }
        }

        /// <summary>
        /// 图片源
        /// </summary>
        private ImageSource _icon;
        public ImageSource Icon
        {
            get
            {
                return _icon;
            }
            set
            {
                this.SetProperty<ImageSource>(ref _icon, value, "Icon");
            }
        }

        /// <summary>
        /// ChildCount, ShowChild and IsCollapsed are independent stored values. Nothing in this
        /// class counts the rows whose ParentUUID points here or ties the two flags together, so
        /// the code filling the list must set all three.
        /// </summary>
        private int _childCount;
        /// <summary>
        /// 子类数量
        /// </summary>
        public int ChildCount
        {
            get
            {
                return _childCount;
            }

            set
            {
                this.SetProperty<int>(ref _childCount, value, "ChildCount");
            }
        }

        private bool _showChild;
        /// <summary>
        /// 是否显示子类
        /// </summary>
        public bool ShowChild
        {
            get
            {
                return _showChild;
            }

            set
            {
                this.SetProperty<bool>(ref _showChild, value, "ShowChild");
            }
        }

        private bool _isCollapsed;
        /// <summary>
        /// 是否收缩子类
        /// </summary>
        public bool IsCollapsed
        {
            get
            {
                return _isCollapsed;
            }

            set
            {
                this.SetProperty<bool>(ref _isCollapsed, value, "IsCollapsed");
            }
        }
    }

    /// <summary>
    /// 文件夹
    /// </summary>
    public class FolderItem : ViewModelBase
    {
        private string _Name;
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { SetProperty(ref _Name, value, "Name"); }
        }

        private DirectoryTypeEnum _Type;
        /// <summary>
        /// 类型
        /// </summary>
        public DirectoryTypeEnum Type
        {
            get { return _Type; }
            set { SetProperty(ref _Type, value, "Type"); }
        }

        private string _CurrentDirectory;
        /// <summary>
        /// 当前文件路径
        /// </summary>
        public string CurrentDirectory
        {
            get { return _CurrentDirectory; }
            set { SetProperty(ref _CurrentDirectory, value, "CurrentDirectory"); }
        }

        /// <summary>
        /// Starts as an empty collection, so a new folder can take children at once. Adding to it
        /// changes the existing collection in place, while assigning Children replaces the whole
        /// collection through SetProperty. Each child is another FolderItem, so the tree can nest
        /// to any depth.
        /// </summary>
        private ObservableCollection<FolderItem> _Children = new ObservableCollection<FolderItem>();
        /// <summary>
        /// 文件夹
        /// </summary>
        public ObservableCollection<FolderItem> Children
        {
            get { return _Children; }
            set { SetProperty(ref _Children, value, "Children"); }
        }

        /// <summary>
        /// IsExpanded and IsSelected belong to this node only; setting them does not change the
        /// parent or the children.
        /// </summary>
        private bool _IsExpanded;
        /// <summary>
        /// 是否展开
        /// </summary>
        public bool IsExpanded
        {
            get { return _IsExpanded; }
            set { SetProperty(ref _IsExpanded, value, "IsExpanded"); }
        }

        private bool _IsSelected;
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsSelected
        {
            get { return _IsSelected; }
            set { SetProperty(ref _IsSelected, value, "IsSelected"); }
        }
    }

    /// <summary>
    /// 文件
    /// </summary>
    public class FileItem : ViewModelBase
    {
        private string _Name;
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { SetProperty(ref _Name, value, "Name"); }
        }

        private DirectoryTypeEnum _Type;
        /// <summary>
        /// 类型
        /// </summary>
        public DirectoryTypeEnum Type
        {
            get { return _Type; }
            set { SetProperty(ref _Type, value, "Type"); }
        }

        /// <summary>
        /// FileItem has the same properties as FolderItem apart from Children, plus FileExtension
        /// and Icon, so a file is a leaf with no nested items.
        /// </summary>
        private string _CurrentDirectory;
        /// <summary>
        /// 当前文件路径
        /// </summary>
        public string CurrentDirectory
        {
            get { return _CurrentDirectory; }
            set { SetProperty(ref _CurrentDirectory, value, "CurrentDirectory"); }
        }

        private string _FileExtension;
        /// <summary>
        /// 文件类型
        /// </summary>
        public string FileExtension
        {
            get { return _FileExtension; }
            set { SetProperty(ref _FileExtension, value, "FileExtension"); }
        }

        private ImageSource _Icon;
        /// <summary>
        /// 图片源
        /// </summary>
        public ImageSource Icon
        {
            get { return _Icon; }
            set { SetProperty(ref _Icon, value, "Icon"); }
        }
    }

    /// <summary>
    /// 滤镜Tab项
    /// </summary>
    public class FilterTabItem
    {
        /// <summary>
        /// FilterTabItem does not derive from ViewModelBase; its setters store the value directly
        /// without going through SetProperty.
        /// </summary>
        private string _Title;
        /// <summary>
        /// 名称
        /// </summary>
        public string Title
        {
            get
            {
                return _Title;
            }
            set
            {
                _Title = value;
            }
        }

        private bool _IsSelected;
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _IsSelected;
            }
            set
            {
                _IsSelected = value;
            }
        }
    }

    /// <summary>
    /// 可选中页
    /// </summary>
    public class MadiaPageItem : ViewModelBase
    {
        /// <summary>
        /// Id is a Guid like PageMediaItem.UUID, and its setter uses SetProperty like the other
        /// view-model classes.
        /// </summary>
        private Guid _Id;
        public Guid Id
        {
            get { return _Id; }
            set { SetProperty(ref _Id, value, "Id"); }
        }

        private string _Name;
        /// <summary>
        /// 名字
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { SetProperty(ref _Name, value, "Name"); }
        }
    }
}
