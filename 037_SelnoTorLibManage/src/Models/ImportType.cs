namespace SelnoTor.LibManage.Models
{
    /// <summary>Which cabinets a package import brought in: irregular (5G) ones or regular ones.</summary>
    public enum ImportType
    {
        NoIrRegular = 0,
        IrRegular = 1,
    }
}
