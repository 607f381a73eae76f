/*
 * Holds one process-wide notification center that passes update messages from senders to a
 * registered callback, created lazily under a lock. There are two channels: one passes a sender
 * with an UpdateMessage, and the other passes only a sender. Each channel keeps a single observer,
 * so registering again replaces the earlier one. Pushing a message while no observer is registered
 * does nothing.
 */
using SelnoTor;
using SelnoTor.LibManage;

namespace SelnoTor.LibManage.FileOperation
{
    public delegate void UpdateCallBackEx(object sender);

    public delegate void UpdateCallBack(object sender, UpdateMessage args);

    /// <summary>
    /// 消息管理中心
    /// </summary>
    public class UpdateNotificationCenter
    {
        public static UpdateNotificationCenter MessageCenter
        {
            get
            {
                // The unlocked check skips the lock once the instance exists, and the second check
                // inside the lock stops two threads from each creating one.
                if (_messageCenter != null)
                    return _messageCenter;
                lock (_objLock)
                {
                    if (_messageCenter == null)
                        _messageCenter = new UpdateNotificationCenter();
                    return _messageCenter;
                }
            }
        }

        public void RegistedObserversFromMessageCenter(UpdateCallBack observer)
        {
            _updateCallBack = observer;
        }
        public void RegistedObservers(UpdateCallBackEx observer)
        {
            _updateCallBackEx = observer;
        }

        public void PushMessageInCenter(object sender, UpdateMessage Message)
        {
            if (_updateCallBack!=null)
                _updateCallBack(sender, Message);
        }

        UpdateCallBackEx _updateCallBackEx = null;

        public void PushMessageInCenter(object sender)
        {
            if(_updateCallBackEx!=null) _updateCallBackEx(sender);
        }

        static UpdateNotificationCenter _messageCenter = null;
        static readonly object _objLock = new object();
        static UpdateCallBack _updateCallBack = null;
    }
}
