namespace Common.Controls
{
    /// <summary>
    /// The chip views' number field: a NovaNumberNullableField that always holds a number (it
    /// can't be emptied to null). Range, step, number type and verify mode work as in its base.
    /// </summary>
    public class NovaNumberField : NovaNumberNullableField
    {
        public NovaNumberField()
        {
            CanSetNull = false;
            Nullable = false;
        }
    }
}
