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

        public int ConnectIndexOfRunLine { get; set; }

        /// <summary>
        /// The data group in the cabinet of a module's data group <paramref name="dataGroupInModule"/>
        /// (the group itself when the module has no such group).
        /// </summary>
        public static int GetDataGroupInCabinet(ModuleGroupInfo[] groupInfoArr, int dataGroupInModule)
        {
            if (groupInfoArr != null)
            {
                foreach (var group in groupInfoArr)
                {
                    if (group != null && group.DataGroupInModule == dataGroupInModule)
                    {
                        return group.DataGroupInCabinet;
                    }
                }
            }
            return dataGroupInModule;
        }
    }
}
