namespace Singleton
{
    /// <summary>
    /// One lazily made instance of T per process, shared by every caller of Instance.
    /// </summary>
    public class NormalSingleton<T> where T : class, new()
    {
        private static readonly object SyncRoot = new object();

        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (SyncRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = new T();
                        }
                    }
                }
                return _instance;
            }
        }
    }
}
