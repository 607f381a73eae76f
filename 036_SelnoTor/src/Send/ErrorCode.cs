/*
 * Enumerates numeric error codes, with zero meaning no error.
 */
namespace SelnoTor.Send
{
	public enum ErrorCode
	{
		normal = 0x00,
		errorEquipment = 0x01,
		errorCabinetConfigure = 0x02,
		errorCabinetDataGroup = 0x03,
		errorCabinetComplete = 0x03,
		errorNetworking = 0x04,
	}
}
