namespace Nova.Control
{
    /// <summary>An item of a combo box: the text shown and the value it stands for.</summary>
    public class ComboBoxDataSet
    {
        public ComboBoxDataSet(string text, object data)
        {
            Text = text;
            Data = data;
        }

        public string Text { get; set; }

        public object Data { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
