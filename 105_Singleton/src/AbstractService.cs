namespace Singleton
{
    /// <summary>
    /// Base of the services: T.Instance is the same object as NormalSingleton&lt;T&gt;.Instance.
    /// </summary>
    public abstract class AbstractService<T> where T : class, new()
    {
        public static T Instance
        {
            get { return NormalSingleton<T>.Instance; }
        }
    }
}
