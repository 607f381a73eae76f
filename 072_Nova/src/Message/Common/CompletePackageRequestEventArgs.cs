using System;

namespace Nova.Message.Common
{
    /// <summary>
    /// Handed to a request's completion handler; Request carries the results and, for reads, the
    /// data.
    /// </summary>
    public class CompletePackageRequestEventArgs : EventArgs
    {
        public CompletePackageRequestEventArgs(PackageBase request)
        {
            Request = request;
        }

        public PackageBase Request { get; private set; }
    }
}
