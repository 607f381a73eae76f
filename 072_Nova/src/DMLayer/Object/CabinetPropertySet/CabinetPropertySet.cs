namespace Nova.DMLayer.Object.CabinetPropertySet
{
    /// <summary>
    /// The cabinet property set as 028 creates it for a construction without one
    /// (ReceiverCardOperate: PropertySet ??= new CabinetPropertySet()): the physical property set.
    /// </summary>
    public class CabinetPropertySet : CabinetPhysicalPropertySet
    {
    }
}
