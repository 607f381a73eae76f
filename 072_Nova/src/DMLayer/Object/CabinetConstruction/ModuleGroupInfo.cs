namespace Nova.DMLayer.Object.CabinetConstruction
{
    /// <summary>
    /// One data group of a module: the connection it hangs on and its place in the cabinet
    /// (-1 when not placed).
    /// </summary>
    public class ModuleGroupInfo
    {
        public int ConnectIndex { get; set; }
        public int DataGroupInCabinet { get; set; } = -1;

        /// <summary>The data group of the module this group is.</summary>
        public int DataGroupInModule { get; set; }
    }
}
