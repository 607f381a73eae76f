namespace Nova.SampleFrameWork.Common
{
    /// <summary>
    /// A reference type that copies its content into another instance.
    /// </summary>
    public interface IDeepCopyReferenceType<T>
    {
        bool CopyTo(T obj);
    }
}
