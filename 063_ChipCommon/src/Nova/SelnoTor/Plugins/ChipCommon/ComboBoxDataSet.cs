namespace Nova.SelnoTor.Plugins.ChipCommon
{
    /// <summary>
    /// An item of a chip view's combo box: the text shown and the register code it stands for (Data).
    /// </summary>
    public class ComboBoxDataSet
    {
        public ComboBoxDataSet(string displayName, int data)
        {
            DisplayName = displayName;
            Data = data;
        }

        public string DisplayName { get; set; }

        public int Data { get; set; }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
