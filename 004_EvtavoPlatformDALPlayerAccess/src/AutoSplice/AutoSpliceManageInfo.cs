/*
 * Data contract for the automatic splice settings that AutoSpliceManage sends as the set payload
 * and parses from replies. It holds an on/off flag and a nested AutoSpliceParam, each under the
 * lowercase names given in the DataMember attributes, and every setter goes through the
 * ViewModelBase SetProperty helper.
 */
using System.Runtime.Serialization;
using Evtavo.Platform.ViewModel;

namespace Evtavo.Platform.DAL.Player.Access.AutoSplice
{
	[DataContractAttribute]
	public class AutoSpliceManageInfo: ViewModelBase
	{
		private bool _enable;
		private AutoSpliceParam _info;

		public AutoSpliceManageInfo()
		{
            _enable = false;
            // A new instance has a non-null Info whose direction, mode and total length are all 0,
            // though the Info setter still accepts null.
            _info = new AutoSpliceParam();
		}

		/// <summary>
		/// 开启或关闭自动拼接
		/// </summary>
		[DataMemberAttribute(Name = "enable")]
		public bool Enable
		{
			get
			{
				return _enable;
			}
			set
			{
				SetProperty(ref _enable, value, nameof(Enable));
			}
		}

		/// <summary>
		/// 自动拼接信息
		/// </summary>
		[DataMemberAttribute(Name = "info")]
		public AutoSpliceParam Info
		{
			get
			{
				return _info;
			}
			set
			{
				SetProperty(ref _info, value, nameof(Info));
			}
		}
	}


	[DataContractAttribute]
	public class AutoSpliceParam: ViewModelBase
	{
		private int _direction;
		/// <summary>
		/// Mode starts at 0, which is neither of the documented modes 1 and 2, until a value is
		/// assigned or read from a reply.
		/// </summary>
		private int _mode;
		private int _totalLength;


		/// <summary>
		///  扫描方向 0 左右扫描 1 上下扫描
		/// </summary>
		[DataMemberAttribute(Name = "direction")]
		public int Direction
		{
			get
			{
				return _direction;
			}
			set
			{
				SetProperty(ref _direction, value, nameof(Direction));
			}
		}

		/// <summary>
		/// 1 检测模式 2 校正模式
		/// </summary>
		[DataMemberAttribute(Name = "mode")]
		public int Mode
		{
			get
			{
				return _mode;
			}
			set
			{
				SetProperty(ref _mode, value, nameof(Mode));
			}
		}
		    /// <summary>
    /// 扫描总长度 比如 100 代表 从屏幕 100% 扫描
    /// </summary>
		[DataMemberAttribute(Name = "totalLength")]
		public int TotalLength
		{
			get
			{
				return _totalLength;
			}
			set
			{
				SetProperty(ref _totalLength, value, nameof(TotalLength));
			}
		}
	}
}
