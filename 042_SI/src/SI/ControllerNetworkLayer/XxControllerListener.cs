/*
 * Maintains one WebSocket connection to the controller service, built from
 * NetworkLayerSettings.XCenterHost and a port chosen by application type, and turns the JSON
 * events it pushes into in-process Messenger notifications. StartListener runs the connect routine
 * on a pool task and starts a handler loop. The socket's MessageReceived callback only enqueues
 * the raw text and signals an AutoResetEvent; the handler loop drains the queue, parses each
 * message and routes it by data.eventType. Frame-rate and output-port events pass a deviceKey
 * filter first, while progress events skip it. A Closed event that CloseWebSocket did not cause
 * schedules a delayed reconnect, and ConnectionState is written through the captured
 * synchronization context when one exists.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Common.Log;
using Common.Model;
using Common.Params;
using Common.Public.Enums;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Singleton;
using SI.ControllerMode.Equipment;
using WebSocket4Net;

namespace SI.ControllerNetworkLayer
{
    /// <summary>
    /// Keeps one WebSocket to the local controller service and queues pushed messages for a
    /// separate handler thread. It schedules a new connection after any drop of the current
    /// socket that is not raised during CloseWebSocket.
    /// </summary>
    public class XxControllerListener
    {
        /// <summary>
        /// Static and shared by every instance; it is rewritten on each connection attempt in
        /// StartListenerCore and never read in this class.
        /// </summary>
        public static Uri serverUri;
        private readonly string ip = NetworkLayerSettings.XCenterHost;
        /// <summary>
        /// The port is fixed once, when the instance is constructed, from the application type at
        /// that moment.
        /// </summary>
        private readonly int port = ConstValue.Instance.AppType == AppTypeEnum.XcEnd ? 20120 : 19160;
        private WebSocket _webSocket; // WebSocket4Net实例
        private readonly object _lock = new object(); // 线程安全锁
        /// <summary>
        /// Captured once in the constructor; when it is null, state updates and progress dispatches
        /// run directly on the calling thread.
        /// </summary>
        private SynchronizationContext _syncContext; // 捕获控制器主线程的同步上下文
        /// <summary>
        /// True only while CloseWebSocket runs; HandleDisconnection and AttemptReconnect read it to
        /// suppress reconnects that closing would otherwise trigger.
        /// </summary>
        private bool _toClose = false; // 是否强制关闭
        private ConcurrentQueue<string> eventQueue; // 存储接收到的WebScoket事件消息
        /// <summary>
        /// Read and written under _lock together with ConnectionState so that only one
        /// StartListenerCore attempt proceeds at a time.
        /// </summary>
        private bool _isReconnecting = false; // 是否发生重连 互斥锁

        /// <summary>
        /// 线程自动重置事件，用于跨线程信号通知。
        /// false 表示初始状态为非信号（线程阻塞等待），true 表示已信号（可唤醒等待线程）。
        /// </summary>
        private AutoResetEvent _eventProcessingSignal;

        /// <summary>
        /// 标记消息处理线程是否正在运行。
        /// 用于控制线程生命周期（例如外部设置 false 可终止线程）。
        /// </summary>
        private bool _isEventHandlerRunning = false;

        /// <summary>
        /// 记录 Closed 前是否曾触发 Error。
        /// 用于区分客户端侧异常关闭与服务端正常断开。
        /// </summary>
        private volatile bool _hadErrorBeforeClose;

        /// <summary>
        /// 记录程序主动调用 CloseWebSocket 的原因（Closed 回调上下文中推断）。
        /// 由主动关闭链路写入，在 Closed 回调中读取并清空。
        /// </summary>
        private volatile string _lastCloseInitiator;

        #region WebSocket主动上报事件消息键名 -- 键名常量，增加扩展性。

        /// <summary>
        /// 更新控制器刷新率
        /// </summary>
        public const string CURRENT_FRAMERATE_CHANGE = "currentFrameRateChange";

        /// <summary>
        /// 更新数据输出口连接状态
        /// </summary>
        public const string OUTPUT_PORTLINK_CHANGE = "outputPortLinkChange";

        /// <summary>
        /// 设备上线|设备下线
        /// </summary>
        public const string DEVICE_ONLINE_CHANGE = "DeviceOnlineChange";

        /// <summary>
        /// 传感器/OTA 异步进度变更
        /// </summary>
        public const string CORRECT_PROGRESS = "coefficientProgressChange";

        /// <summary>
        /// 机柜上下线
        /// </summary>
        public const string CABINET_ONLINE_CHANGE = "cabinetsChange";

        #endregion

        /// <summary>
        /// 当前WebSocket连接状态
        /// </summary>
        public static XxControllerConnectionState ConnectionState { get; private set; }

        #region 构造函数 -- 控制器类监听通知

        /// <summary>
        /// 控制器类监听通知构造函数
        /// </summary>
        public XxControllerListener()
        {
            // Must run on the thread whose context should receive ConnectionState writes and
            // progress notifications, because it is captured only here.
            _syncContext = SynchronizationContext.Current;
            ConnectionState = XxControllerConnectionState.Disconnected;
            eventQueue = new ConcurrentQueue<string>();
            // Starts non-signalled, so the handler loop blocks until the first message arrives or
            // StopEventProcessing wakes it.
            _eventProcessingSignal = new AutoResetEvent(false);
            _isEventHandlerRunning = false;
        }

        #endregion

        #region 启动&关闭 WebSocket监听

        /// <summary>
        /// 启动控制器WebSocket监听
        /// </summary>
        public void StartListener()
        {
            // 启动异步监听任务
            Task.Factory.StartNew(StartListenerCore);

            // 启动WebScoket事件处理任务(另一个独立线程)
            if (!_isEventHandlerRunning)
            {
                // _isEventHandlerRunning becomes true only when the started task enters
                // HandlerWebScoketEvent, so the check above sees only a loop that has already
                // begun.
                Task.Factory.StartNew(HandlerWebScoketEvent);
            }
        }

        /// <summary>
        /// 启动控制器WebSocket监听(核心方法)
        /// </summary>
        private void StartListenerCore()
        {
            // The check and the flag update happen inside one lock, so two concurrent callers
            // cannot both pass the guard.
            lock (_lock)
            {
                // Only a Disconnected listener with no attempt in flight continues. When
                // UpdateConnectionState posts to a synchronization context, the value read here is
                // the last one that context has applied.
                if (ConnectionState != XxControllerConnectionState.Disconnected || _isReconnecting)
                    return;

                _isReconnecting = true;
            }

            try
            {
                // 创建新的WebSocket实例
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "WebSocket启动监听：",
                    Content = "开始连接...",
                    ErrLevel = ErrLevel.Info
                });

                // The host comes from the ip field and the port from the application type. The
                // path is fixed.
                string webSocketUrl = $"ws://{ip}:{port}/api/v1/xcenter/ws";
                serverUri = new Uri(webSocketUrl);
                // Records this reason and nulls _webSocket. A later Closed event from the old
                // socket is logged with the reason but is then ignored by the ReferenceEquals
                // check.
                CloseWebSocket(nameof(StartListenerCore) + ".ReconnectBeforeOpen"); // 重连前主动关闭
                // Handlers must be attached after this assignment, because SetupEventHandlers
                // subscribes on whatever _webSocket holds.
                _webSocket = new WebSocket(webSocketUrl);

                // 订阅事件
                SetupEventHandlers();

                // 确保连接状态更新
                UpdateConnectionState(XxControllerConnectionState.Connecting);

                // Nothing cancels this token, so WaitForStateSync ends only when the socket
                // reaches Open, when _webSocket becomes null, or after 15 000 ms.
                using (var cts = new CancellationTokenSource())
                {
                    // Open returns before the handshake completes, which is why the state is
                    // polled afterwards instead of being read right away.
                    try
                    {
                        // 打开WebSocket连接
                        _webSocket.Open();

                        // 等待连接状态变化（超时15秒）
                        WaitForStateSync(WebSocketState.Open, 15000, cts.Token);

                        // 连接结果检查（直接访问WebSocket4Net的State属性）
                        if (_webSocket != null && _webSocket.State == WebSocketState.Open)
                        {
                            // On success the Opened handler has already, or will shortly, set
                            // ConnectionState to Connected.
                            LogHelper.WriteLog(new MsgInfo
                            {
                                Caption = "WebSocket启动监听：",
                                Content = "连接成功",
                                ErrLevel = ErrLevel.Info
                            });

                            // Clearing the flag here lets later error handling start a new attempt
                            // without waiting for the finally block.
                            lock (_lock)
                            {
                                _isReconnecting = false;
                            }
                        }
                        else
                        {
                            // No reconnect is scheduled from this branch; recovery then depends on
                            // the socket's Closed or Error handlers.
                            LogHelper.WriteLog(new MsgInfo
                            {
                                Caption = "WebSocket启动监听：",
                                Content = "连接超时",
                                ErrLevel = ErrLevel.Error
                            });
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        LogHelper.WriteLog(new MsgInfo
                        {
                            Caption = "WebSocket启动监听：",
                            Content = "连接超时",
                            ErrLevel = ErrLevel.Error
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                // Covers failures while building the URI, closing the previous socket, creating
                // the new one or opening it.
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "WebSocket启动监听：",
                    Content = $"连接失败: {ex.Message}",
                    ErrLevel = ErrLevel.Error
                });

                // 尝试自动重连
                UpdateConnectionState(XxControllerConnectionState.Disconnected);
                // Setting Disconnected first lets the retried StartListenerCore pass its guard
                // once the state has been applied. The retry runs about 5 seconds later.
                AttemptReconnect();
            }
            finally
            {
                // Runs after every outcome, so a failed or timed-out attempt never blocks the next
                // one.
                lock (_lock)
                {
                    _isReconnecting = false;
                }
            }
        }

        /// <summary>
        /// 配置WebSocket事件处理程序
        /// </summary>
        private void SetupEventHandlers()
        {
            // Resetting the error flag on open means a later Closed is attributed only to errors
            // raised on this connection.
            _webSocket.Opened += (sender, e) =>
            {
                _hadErrorBeforeClose = false;
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "WebSocket连接：",
                    Content = "已打开连接",
                    ErrLevel = ErrLevel.Info
                });
                UpdateConnectionState(XxControllerConnectionState.Connected);
            };

            // WebSocket4Net's Closed event carries no close code, so the log relies on the
            // recorded initiator and the error flag to explain the drop.
            _webSocket.Closed += (sender, e) =>
            {
                string senderState = (sender as WebSocket)?.State.ToString() ?? "sender-null";
                // The initiator is read and then cleared, so one reason recorded by CloseWebSocket
                // is consumed by exactly one Closed event.
                string closeInitiator = _lastCloseInitiator;
                _lastCloseInitiator = null;
                bool hadError = _hadErrorBeforeClose;
                _hadErrorBeforeClose = false;
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "WebSocket连接：",
                    Content =
                        $"[WS诊断] Closed State={senderState}, 本机关闭归因={(string.IsNullOrEmpty(closeInitiator) ? "无(疑对端/网络/协议)" : closeInitiator)}, Closed前曾Error={hadError}（WebSocket4Net 的 Closed 无关闭码，EventArgs={(e != null ? e.ToString() : "null")}）",
                    ErrLevel = ErrLevel.Info
                });
                // Events from a replaced or disposed socket stop here. For example, after
                // CloseWebSocket nulls _webSocket, the sender no longer matches and no reconnect
                // follows.
                if (!ReferenceEquals(sender, _webSocket)) return;
                // An empty initiator means CloseWebSocket did not record a reason for this socket,
                // so the drop is labelled as remote or unknown.
                HandleDisconnection(string.IsNullOrEmpty(closeInitiator) ? "远端或未知原因" : closeInitiator);
            };

            _webSocket.Error += (sender, e) =>
            {
                // The next Closed handler logs this flag, which separates client-side error
                // closures from plain server disconnects.
                _hadErrorBeforeClose = true;
                var ex = e?.Exception;
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "WebSocket错误：",
                    Content = $"连接错误: {(ex != null ? ex.ToString() : "(无 Exception)")}",
                    ErrLevel = ErrLevel.Error
                });
                // 处理特定错误类型
                if (ex != null)
                {
                    // Only some exception types restart the connection. Others are just logged,
                    // and any reconnect then comes from the Closed handler.
                    HandleWebSocketError(ex);
                }
            };

            // Runs on the library's receive thread. It only queues the text, so parsing and
            // dispatch never block receiving.
            _webSocket.MessageReceived += (sender, e) =>
            {
                try
                {
                    var message = e.Message; // 接收到的返回数据结果

                    // Empty frames are dropped without waking the handler loop.
                    if (!string.IsNullOrEmpty(message))
                    {
                        eventQueue.Enqueue(message); // 加入队列
                        // AutoResetEvent does not count signals, so several Sets before the
                        // handler waits collapse into one wake-up. The handler then drains the
                        // whole queue on that wake-up.
                        _eventProcessingSignal.Set();
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.WriteLog(new MsgInfo
                    {
                        Caption = "WebSocket消息处理：",
                        Content = $"处理消息失败: {ex.Message}",
                        ErrLevel = ErrLevel.Error
                    });
                }
            };
        }

        /// <summary>
        /// 处理 WebSocket 连接相关的特定异常。
        /// 当发生特定类型的连接错误（如协议错误、数据损坏）时，尝试关闭当前连接，
        /// 更新状态为断开，并启动监听器以进行自动重连。
        /// </summary>
        /// <param name="exception">
        /// WebSocket 运行过程中抛出的异常对象，包含了错误类型和详细信息。
        /// 方法会根据此异常的类型决定是否执行重连逻辑。
        /// </param>
        private void HandleWebSocketError(Exception exception)
        {
            // 记录详细错误信息
            WebException webEx = exception as WebException;
            // A WebException gets an extra log entry. The restart decision below depends only on
            // the exception type.
            if (webEx != null)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "WebSocket错误详情：",
                    Content = $"错误代码: {webEx}",
                    ErrLevel = ErrLevel.Error
                });
            }

            // 处理特定异常类型
            if (exception is InvalidOperationException || exception is InvalidDataException)
            {
                // The socket is closed and the state reset before StartListener runs, so the guard
                // in StartListenerCore lets the new attempt through. StartListener also restarts
                // the handler loop if it has stopped.
                CloseWebSocket(nameof(HandleWebSocketError) + ".InvalidOperationOrInvalidData");
                UpdateConnectionState(XxControllerConnectionState.Disconnected);
                StartListener(); // 重新开始监听
            }
        }

        /// <summary>
        /// 处理 WebSocket 连接断开事件的通用方法。
        /// 当连接意外关闭时调用此方法。它会更新全局连接状态，
        /// 并根据是否被强制关闭来决定是执行自动重连还是仅记录日志。
        /// </summary>
        /// <param name="reason">
        /// 连接断开的原因描述。该值将用于日志记录和调试目的。
        /// 例如，可以是 "正常关闭"、"网络异常" 或具体的错误信息。
        /// </param>
        private void HandleDisconnection(string reason)
        {
            // Reached only from the Closed handler for the current socket, with either the
            // recorded initiator or the remote/unknown label.
            LogHelper.WriteLog(new MsgInfo
            {
                Caption = "WebSocket断开处理：",
                Content = $"[WS诊断] HandleDisconnection reason={reason}, _toClose={_toClose}",
                ErrLevel = ErrLevel.Info
            });
            // The state is set even when _toClose is true, so ConnectionState still reflects the
            // dropped link.
            UpdateConnectionState(XxControllerConnectionState.Disconnected);

            // _toClose is true only inside CloseWebSocket, so a Closed event raised synchronously
            // during Close or Dispose does not schedule a reconnect.
            if (!_toClose)
            {
                AttemptReconnect();
            }
            else
            {
                LogHelper.WriteLog("XxControllerListener", "已强制断开连接", ErrLevel.Info);
            }
        }

        /// <summary>
        /// 尝试自动重连WebSocket
        /// </summary>
        private void AttemptReconnect()
        {
            // Checked before scheduling, and StartListener rechecks ConnectionState and
            // _isReconnecting once the delay ends.
            if (_toClose) return;

            Task.Factory.StartNew(() =>
            {
                // The 5-second pause spaces out successive attempts. Each failure that reaches the
                // catch in StartListenerCore schedules another one.
                Thread.Sleep(5000);
                StartListener();
            });
        }

        /// <summary>
        /// 安全关闭WebSocket连接
        /// </summary>
        private void CloseWebSocket(string closeReason)
        {
            // With no socket there is nothing to close, so no initiator is recorded and no stray
            // attribution is left for a later Closed event.
            if (_webSocket == null) return;
            // Recorded before closing so that the Closed handler, which may run during Close or
            // after it, can attribute the closure.
            _lastCloseInitiator = string.IsNullOrEmpty(closeReason) ? "未指定" : closeReason;
            LogHelper.WriteLog(new MsgInfo
            {
                Caption = "WebSocket关闭：",
                Content = $"[WS诊断] CloseWebSocket 开始 reason={_lastCloseInitiator}, State={_webSocket.State}",
                ErrLevel = ErrLevel.Info
            });
            
            // Set for the duration of Close and Dispose so that disconnection callbacks raised
            // meanwhile do not reconnect.
            _toClose = true;
            try
            {
                // Close is called only on an Open socket. Sockets in any other state are only
                // disposed.
                if (_webSocket.State == WebSocketState.Open)
                {
                    _webSocket.Close("正常关闭");
                }

                // 断开连接
                _webSocket.Dispose();
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "WebSocket关闭：",
                    Content = $"关闭时出错: {ex.Message}",
                    ErrLevel = ErrLevel.Error
                });
            }
            finally
            {
                // Runs whether or not closing threw. The null socket makes later Closed events
                // from the disposed instance fail the ReferenceEquals check, and clearing _toClose
                // re-enables reconnects.
                _webSocket = null;
                _toClose = false;
            }
        }

        /// <summary>
        /// 强制结束事件处理线程
        /// </summary>
        public void ForceDisconnect()
        {
            // Stops the handler loop before closing, so no further queued messages are dispatched
            // once the socket is gone.
            LogHelper.WriteLog("XxControllerListener", "强制断开连接", ErrLevel.Info);
            StopEventProcessing();
            CloseWebSocket("ForceDisconnect");
            // The closed socket's own Closed event is ignored, so the state is reset here and a
            // later StartListener connects again.
            UpdateConnectionState(XxControllerConnectionState.Disconnected);
        }

        #endregion

        #region 监听WebSocket事件完成数据交互 -- 线程方式监听服务端数据变化

        /// <summary>
        /// 停止WebSocket数据异步交互线程方法
        /// </summary>
        public void StopEventProcessing()
        {
            // Does nothing unless a loop has started, because _isEventHandlerRunning is set only
            // inside HandlerWebScoketEvent.
            if (!_isEventHandlerRunning) return;
            LogHelper.WriteLog("XxControllerListener", "正在停止事件处理线程", ErrLevel.Info);
            _isEventHandlerRunning = false;
            // The loop is usually blocked in WaitOne. This Set wakes it so it can see the cleared
            // flag and exit, even with an empty queue.
            _eventProcessingSignal?.Set(); // 确保线程退出等待
            LogHelper.WriteLog("XxControllerListener", "正在停止事件处理线程", ErrLevel.Info);
        }

        /// <summary>
        /// 等待连接状态变化（异步等待状态变化）
        /// </summary>
        private void WaitForStateSync(WebSocketState targetState, int timeoutMs, CancellationToken cancellationToken)
        {
            // Polls the state instead of waiting on the Opened event, so Opened handling and this
            // wait stay independent.
            var sw = Stopwatch.StartNew();

            // The loop also ends if _webSocket becomes null, for example when CloseWebSocket runs
            // from another thread during the wait.
            while (_webSocket != null && _webSocket.State != targetState)
            {
                if (cancellationToken.IsCancellationRequested || sw.ElapsedMilliseconds >= timeoutMs)
                {
                    LogHelper.WriteLog("XxControllerListener", $"未在指定时间内进入{targetState}状态",
                     ErrLevel.Info);
                    break;
                }

                // Waits up to 100 ms on the token's handle, which returns early on cancellation. A
                // 15 000 ms timeout therefore allows about 150 checks.
                cancellationToken.WaitHandle.WaitOne(100); // 每100ms检查一次
            }
        }

        /// <summary>
        /// 线程安全地更新连接状态
        /// </summary>
        private void UpdateConnectionState(XxControllerConnectionState state)
        {
            // With a context, the assignment runs later on that context's thread, in the order the
            // posts were made. Readers elsewhere can briefly see the previous state.
            if (_syncContext != null)
            {
                _syncContext.Post(_ => ConnectionState = state, null);
            }
            else
            {
                ConnectionState = state;
            }
        }

        /// <summary>
        /// 处理接收到的WebSocket事件消息的核心异步方法。
        /// 此方法以事件驱动模式运行，当收到新消息时，将消息入队并触发此方法。
        /// 它持续运行直到通过 StopEventProcessing 方法停止或发生致命错误。
        /// </summary>
        private void HandlerWebScoketEvent()
        {
            try
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = nameof(HandlerWebScoketEvent),
                    Content = "事件处理线程已启动",
                    ErrLevel = ErrLevel.Info
                });
                // Setting the flag here, rather than in StartListener, ties it to a loop that is
                // actually running.
                _isEventHandlerRunning = true;
                while (_isEventHandlerRunning)
                {
                    // 等待信号
                    _eventProcessingSignal.WaitOne();

                    // After every wake-up the stop flag is checked before any draining, so
                    // StopEventProcessing exits without processing the remaining queued messages.
                    if (!_isEventHandlerRunning)
                    {
                        break; // 退出线程
                    }

                    // Only this loop removes items, so the queue can grow while it is drained but
                    // is never emptied by another consumer.
                    while (eventQueue != null && eventQueue.Any())
                    {
                        // Each wake-up drains the queue. If there is a backlog, older
                        // messages are discarded until two remain, and the last one discarded is
                        // the one processed. Example: with m1..m5 queued and one signal, m1 and m2
                        // are dropped, m3 is handled, then m4 and m5 are handled in turn.
                        eventQueue.TryDequeue(out var message);

                        // 积压过多时主动丢弃较旧的消息
                        while (eventQueue.Count > 2)
                        {
                            // 循环丢弃，直到队列只剩2条
                            eventQueue.TryDequeue(out message); // 丢弃旧消息
                        }

                        // A failed TryDequeue leaves message null, and null or empty messages are
                        // skipped here.
                        if (!string.IsNullOrEmpty(message))
                        {
                            // Parse and dispatch failures are logged per message, so one bad
                            // message does not end the loop.
                            try
                            {
                                // 触发事件
                                JObject messageInfo = JObject.Parse(message); // 返回值格式转换
                                EventTriggers(messageInfo); // 触发事件
                            }
                            catch (Exception ex)
                            {
                                LogHelper.WriteLog(new MsgInfo
                                {
                                    Caption = nameof(HandlerWebScoketEvent),
                                    Content = $"处理消息失败: {ex}",
                                    ErrLevel = ErrLevel.Error
                                });
                            }
                        }
                    }
                }

                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = nameof(HandlerWebScoketEvent),
                    Content = "事件处理线程已正常停止"
                });
            }
            catch (Exception ex)
            {
                // Reached only for exceptions outside the per-message try, such as a failure while
                // waiting on the signal.
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = nameof(HandlerWebScoketEvent),
                    Content = $"线程致命错误: {ex}",
                    ErrLevel = ErrLevel.Error
                });
            }
            finally
            {
                // Clearing the flag on every exit lets a later StartListener start a new handler
                // loop.
                _isEventHandlerRunning = false;
            }
        }

        /// <summary>
        /// 接收WebScoket事件消息处理并触发
        /// </summary>
        private void EventTriggers(JObject jObject)
        {

            if (jObject == null)
            {
                return;
            }
            // All routing reads data.eventType, so a message without a data object is ignored.
            var data = jObject["data"];
            if (data == null)
            {
                return;
            }

            var eventType = data["eventType"]?.ToString();

            // OTA、传感器矫正等异步进度消息没有 deviceKey
            if (eventType == CORRECT_PROGRESS)
            {
                // Progress messages carry no deviceKey, so they are dispatched before the device
                // filter and end here.
                CorrectProgressChange(jObject);
                return;
            }

            if (eventType == DEVICE_ONLINE_CHANGE)
            {
                // Device online changes are handled here and then continue into the deviceKey
                // check. The switch below has no case for them, so nothing more happens.
                DeviceLinkChange(jObject);
            }

            // 非 WebSocket服务器下发关联设备的事件,不做任何处理
            var deviceKey = jObject.GetValue("deviceKey")?.ToString();
            // deviceKey is read from the message root, not from data.
            if (deviceKey == null)
            {
                return;
            }

            // The key is expected as a host and a suffix separated by the first colon, and only
            // the part before that colon is compared.
            var index = deviceKey.IndexOf(":");
            List<AbstractEquipment> equipmentList =
                NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentList;
            // Only the first selected equipment's IpAddress is used; with no selection, ipAddr is
            // null.
            string ipAddr = (equipmentList != null && equipmentList.Any()) ? equipmentList.ElementAtOrDefault(0).IpAddress : null;
            // The event passes if the prefix equals that IP or if the key contains the listener's
            // own host anywhere. For example, "hostA:7" with selected IP "hostA" passes, and a key
            // without a colon is dropped.
            if (index < 0 || (deviceKey.Substring(0, index) != ipAddr && !deviceKey.Contains(ip)))
            {
                return;
            }

            switch (eventType)
            {
                // Placing default first does not affect matching; event types other than the two
                // cases do nothing.
                default:
                    break;
                // 变更控制器刷新率
                case CURRENT_FRAMERATE_CHANGE:
                    CurrentFrameRateChange(jObject);
                    break;
                // 数据输出口连接状态发生变化
                case OUTPUT_PORTLINK_CHANGE:
                    OutputPortLinkChange(jObject);
                    break;
            }
        }

        /// <summary>
        /// 热拔插网卡生效
        /// </summary>
        private void CoexSenderCardOfflineChange()
        {
            // Builds the same single-entry COEX_SenderCard payload and message token as the
            // offline branch of DeviceLinkChange.
            var parameterDic = new List<Dictionary<string, string>>
            {
                new Dictionary<string, string>
                {
                    {"deviceType","COEX_SenderCard"}
                }
            };
            Messenger.Default.Send(parameterDic, "Notify.Device.LinkState");
        }

        /// <summary>
        /// 控制器连接设备离线通知（监控IP失生效时通知）
        /// </summary>
        /// <param name="jObject"></param>
        private void DeviceLinkChange(JObject jObject)
        {
            LogHelper.WriteLog("XxControllerListener.DeviceLinkChange",
                "设备上下线" + JsonConvert.SerializeObject(jObject),
                ErrLevel.Info);
            // eventData may be an object or a string containing JSON. ToString followed by Parse
            // handles both.
            var eventData = jObject["data"]["eventData"];
            if (eventData == null)
            {
                return;
            }
            var json = JObject.Parse(eventData.ToString());
            // This local ip shadows the listener's host field within this method.
            string ip = (string)json["ip"];
            // A missing or null onlineStatus makes this cast throw, and HandlerWebScoketEvent logs
            // the exception.
            int onlineStatus = (int)json["onlineStatus"];

            // Only events for the device recorded as ConnectionDevice go further.
            if (ip != NormalSingleton<SelectedEquipmentManager>.Instance.ConnectionDevice) // 非控制设备忽略
            {
                return;
            }

            // An offline event reports the sender card through the link-state token, which is the
            // same notification CoexSenderCardOfflineChange sends.
            if (onlineStatus == 0) // 设备离线
            {
                var parameterDic = new List<Dictionary<string, string>>
                {
                    new Dictionary<string, string>
                    {
                        {"deviceType","COEX_SenderCard"}
                    }
                };
                Messenger.Default.Send(parameterDic, "Notify.Device.LinkState");
                return;
            }
            else if (onlineStatus == 1)
            {
                // For an online event only a blank apiPort is logged, as a warning. Status values
                // other than 0 and 1 end without a message.
                string apiPort = (string)json["apiPort"];
                if (string.IsNullOrWhiteSpace(apiPort))
                {
                    LogHelper.WriteLog("XxControllerListener.DeviceLinkChange",
                        "设备上线但apiPort为空，跳过重新锁定 ip=" + ip,
                        ErrLevel.Warn);
                    return;
                }
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// 数据输出口连接状态发生变化
        /// </summary>
        /// <param name="jObject"></param>
        private void OutputPortLinkChange(JObject jObject)
        {
            LogHelper.WriteLog("XxControllerListener.DeviceLinkChange",
                "接收卡上下线" + JsonConvert.SerializeObject(jObject),
                ErrLevel.Info);
            // Missing data or eventData objects make these indexers throw, and the handler loop
            // logs the exception.
            var portLinkState = jObject["data"]["eventData"]["portLinkState"];
            if (portLinkState == null)
            {
                return;
            }

            // Each entry becomes a string dictionary. JSON true and false arrive as "True" and
            // "False", which bool.Parse accepts.
            var parameterDicList = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(portLinkState.ToString());
            if (parameterDicList == null || !parameterDicList.Any())
            {
                return;
            }

            const string LINK_STATE_KEY = "linkState";

            // 仅保留含链接状态字段的项
            parameterDicList.RemoveAll(ra => !ra.Keys.Contains(LINK_STATE_KEY));

            // 若所有项均已连接则不发送通知
            if (parameterDicList.All(a => bool.Parse(a[LINK_STATE_KEY])))
            {
                return;
            }

            Messenger.Default.Send(parameterDicList, "Notify.Device.LinkState");
        }

        /// <summary>
        /// 控制器扫描频率发生变化
        /// </summary>
        private void CurrentFrameRateChange(JObject jObject)
        {
            // currentFrameRateList is expected to be a JSON array, because GetJsonKeyValue casts
            // its input to JArray.
            var frameRates = jObject["data"]["eventData"]["currentFrameRateList"];
            if (frameRates == null)
            {
                return;
            }

            LogHelper.WriteLog("XxControllerListener.CurrentFrameRateChange", jObject.ToString(), ErrLevel.Info);

            var valueInfo = new List<KeyValuePair<string, string>>();
            // The list is flattened into key/value pairs with no parent prefixes, in document
            // order.
            GetJsonKeyValue(frameRates.ToString(), ref valueInfo);
            const string CURRENT_FRAME_RATE_KEY = "currentFrameRate";

            // For example, [{"currentFrameRate":"60"}] flattens to (currentFrameRate, "60"), and
            // Find takes the first exact match and sets the rate to 60.
            if (valueInfo.Count > 0 && valueInfo.Exists(ra => ra.Key.ToLower().Contains(CURRENT_FRAME_RATE_KEY.ToLower())))
            {
                var frameRateResult = valueInfo.Find(ra => ra.Key == CURRENT_FRAME_RATE_KEY).Value;
                UpdateFrameRate(double.Parse(frameRateResult));
            }
        }

        /// <summary>
        /// 获取Json键值对
        /// </summary>
        /// <param name="json"></param>
        /// <param name="strList"></param>
        private static void GetJsonKeyValue(string json, ref List<KeyValuePair<string, string>> strList)
        {
            // The input must parse as an array; a top-level object fails the cast and throws.
            JArray printed = (JArray)JsonConvert.DeserializeObject(json);
            foreach (JToken info in printed)
            {
                JObject jObject = (JObject)info;
                foreach (KeyValuePair<string, JToken> kvp in jObject)
                {
                    // 数据类型是JObject或者JArray时
                    if (kvp.Value.GetType() == typeof(JObject) || kvp.Value.GetType() == typeof(JArray))
                    {
                        // A nested object is wrapped in a one-element array so the recursive
                        // call's JArray cast succeeds. Nested keys lose their parents, so equal
                        // keys at different levels are all appended.
                        GetJsonKeyValue((kvp.Value is JObject ? new JArray(kvp.Value) : kvp.Value).ToString(), ref strList);
                    }
                    else
                    {
                        // Primitive values, including null and numbers, are stored as their string
                        // form.
                        var keyValue = new KeyValuePair<string, string>(kvp.Key, kvp.Value.ToString());

                        strList.Add(keyValue);
                    }
                }
            }
        }

        /// <summary>
        /// 更新刷新率
        /// </summary>
        private void UpdateFrameRate(double frameRate)
        {
            // The shared value is stored first, and the notification carries the stored value.
            ConstValue.Instance.CurrentFrame = frameRate;
            Messenger.Default.Send(ConstValue.Instance.CurrentFrame, MessengerToken.UpdateControllerFrameRateToken);
        }

        /// <summary>
        /// 传感器/OTA 等异步进度变更
        /// </summary>
        private void CorrectProgressChange(JObject jObject)
        {
            try
            {
                // The null-conditional lets a message without data return quietly instead of
                // throwing.
                var eventData = jObject["data"]?["eventData"];
                if (eventData == null)
                {
                    return;
                }

                // Each field tries two spellings and the first usable one wins. Integer fields
                // that cannot be parsed from any spelling become 0.
                var info = new CoefficientProgressChangeInfo
                {
                    ScreenId = GetEventDataString(eventData, "screenID", "screenId"),
                    CompletedType = GetEventDataInt(eventData, "CompletedType", "completedType"),
                    OperationType = GetEventDataInt(eventData, "operationType", "OperationType"),
                    Status = GetEventDataInt(eventData, "status", "Status"),
                    Percent = GetEventDataInt(eventData, "percent", "Percent"),
                };

                var deviceKeyListToken = eventData["deviceKeyList"];
                // DeviceKeyList is set only when deviceKeyList is an array. Null and empty entries
                // are filtered out.
                if (deviceKeyListToken is JArray deviceKeyArray)
                {
                    info.DeviceKeyList = deviceKeyArray
                        .Select(token => token?.ToString())
                        .Where(key => !string.IsNullOrEmpty(key))
                        .ToList();
                }

                LogHelper.WriteLog(
                    "XxControllerListener.CorrectProgressChange",
                    $"screenID={info.ScreenId}, percent={info.Percent}, status={info.Status}, operationType={info.OperationType}, completedType={info.CompletedType}",
                    ErrLevel.Info);

                // Posting to the captured context means subscribers run on that context's thread,
                // in the order of the posts.
                Action dispatch = () =>
                    Messenger.Default.Send(info, "Notify.Coefficient.Progress");

                if (_syncContext != null)
                {
                    _syncContext.Post(_ => dispatch(), null);
                }
                else
                {
                    dispatch();
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "XxControllerListener.CorrectProgressChange",
                    Content = ex.ToString(),
                    ErrLevel = ErrLevel.Error
                });
            }
        }

        /// <summary>
        /// Returns the string form of the first present, non-null property, or null when none
        /// matches.
        /// </summary>
        private static string GetEventDataString(JToken eventData, params string[] propertyNames)
        {
            if (eventData == null || propertyNames == null)
            {
                return null;
            }

            foreach (string propertyName in propertyNames)
            {
                var token = eventData[propertyName];
                if (token != null && token.Type != JTokenType.Null)
                {
                    return token.ToString();
                }
            }

            return null;
        }

        /// <summary>
        /// The first present property that parses as an int wins. For example, percent "45" gives
        /// 45, while 45.5 fails TryParse, falls to the next name, and gives 0 if none parses.
        /// </summary>
        private static int GetEventDataInt(JToken eventData, params string[] propertyNames)
        {
            if (eventData == null || propertyNames == null)
            {
                return 0;
            }

            foreach (string propertyName in propertyNames)
            {
                var token = eventData[propertyName];
                if (token == null || token.Type == JTokenType.Null)
                {
                    continue;
                }

                if (int.TryParse(token.ToString(), out int value))
                {
                    return value;
                }
            }

            return 0;
        }

        #endregion
    }
}
