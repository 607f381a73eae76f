using System;
using System.Threading;
using PackInfo = SyveTra.GigabitSystem.PollingScannerRegister.PollingScannerRegisterAccessor.PackInfo;

namespace SyveTra.GigabitSystem.HWConfigAccessor.Accessors.PollingScannerRegister
{
    /// <summary>A poll for a live receiving card that runs once Then is given what to do with its result.</summary>
    public class AliveScanPoll
    {
        private readonly Func<PackInfo> _poll;

        public AliveScanPoll(Func<PackInfo> poll)
        {
            _poll = poll;
        }

        /// <summary>Runs the poll off the caller's thread and hands its result (null: no card answered or the poll failed) to done.</summary>
        public void Then(Action<PackInfo> done)
        {
            ThreadPool.QueueUserWorkItem(_ =>
            {
                PackInfo result = null;
                try
                {
                    result = _poll();
                }
                catch (Exception)
                {
                    result = null;
                }
                done?.Invoke(result);
            });
        }
    }
}
