/*
 * Generic capability update that takes any arguments and returns an untyped object.
 */
namespace ChipCommon.Interfaces
{
	public interface IUpdateCapability
	{
		object UpdateCapability<T>(params object[] param);
	}
}
