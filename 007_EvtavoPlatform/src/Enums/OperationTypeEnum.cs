/*
 * Byte operation kinds, numbered 0 (Add) to 5 (OrderDown).
 */
namespace Evtavo.Platform.Enums
{
	public enum OperationTypeEnum : byte
	{
		Add,
		Edit,
		Delete,
		Clear,
		OrderUp,
		OrderDown
	}
}
