namespace SyveTra.GigabitSystem.Common
{
    /// <summary>A screen whose cabinets are placed freely, each by its own region.</summary>
    public class ComplexLEDDisplayInfo : LEDDisplayInfo
    {
        public override LEDDisplyType Type
        {
            get { return LEDDisplyType.Complex; }
        }
    }
}
