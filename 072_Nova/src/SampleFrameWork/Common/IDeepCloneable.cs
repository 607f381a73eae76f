namespace Nova.SampleFrameWork.Common
{
    /// <summary>
    /// A type that makes a deep copy of itself.
    /// </summary>
    public interface IDeepCloneable<T>
    {
        T Clone();
    }
}
