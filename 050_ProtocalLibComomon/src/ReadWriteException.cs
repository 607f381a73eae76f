/*
 * Exception that carries a PackageResult in State. Its message is the base default.
 */
using System;

namespace ProtocalLibComomon
{
    public class ReadWriteException : Exception
    {
        public ReadWriteException(PackageResult state)
        {
            this.State = state;
        }

        public PackageResult State
        {
            get;
            set;
        }
    }
}
