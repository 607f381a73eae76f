namespace ChipCommon.Instances
{
    /// <summary>The same update as UpdateCapabilityByCharp, under the name some plug-ins give.</summary>
    public class UpdateCapabilityByCSharp : UpdateCapabilityByCharp
    {
    }
}
