using System;
using System.Threading;

namespace SyveTra.GigabitSystem.Assistant
{
    /// <summary>
    /// The outcome of a batch of requests sent to receiving cards through the device-service
    /// proxy, handed to Then once every request has completed (or its time is up). Then may be
    /// called before or after that: the continuation runs exactly once, on the thread that
    /// completes the batch, or at once on the caller's thread when the batch is already done.
    /// </summary>
    public class ScannerRequestResult<TResult>
    {
        private readonly object _lock = new object();
        private bool _done;
        private TResult _result;
        private Action<TResult> _continuation;

        /// <summary>Runs continuation with the batch's result once it is there.</summary>
        public void Then(Action<TResult> continuation)
        {
            bool runNow;
            lock (_lock)
            {
                runNow = _done;
                if (!runNow)
                {
                    _continuation = continuation;
                }
            }
            if (runNow)
            {
                continuation?.Invoke(_result);
            }
        }

        /// <summary>Sets the batch's result (only the first call counts) and runs the continuation if one is waiting.</summary>
        internal void Complete(TResult result)
        {
            Action<TResult> continuation;
            lock (_lock)
            {
                if (_done)
                {
                    return;
                }
                _done = true;
                _result = result;
                continuation = _continuation;
                _continuation = null;
            }
            continuation?.Invoke(result);
        }

        /// <summary>
        /// Waits on a worker thread for every request of the batch (done is signalled by the
        /// last completion handler) for at most timeout milliseconds, then completes with what
        /// result() gives.
        /// </summary>
        internal void CompleteWhenDone(WaitHandle done, int timeout, Func<TResult> result)
        {
            ThreadPool.QueueUserWorkItem(_ =>
            {
                done.WaitOne(timeout);
                Complete(result());
            });
        }
    }
}
