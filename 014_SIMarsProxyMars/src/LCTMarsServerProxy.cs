/*
 * Keeps one shared connection to an external Mars service process and to the controller equipment
 * it reports, and runs blocking block reads and writes through that connection. ResetProxy
 * restarts the process on a background thread. It then creates, registers and wires a
 * LCTServerMessageProxy on the caller's dispatcher, builds the Equipments list from the proxy's
 * EquipmentTable, and starts a guard thread. Every 10 seconds the guard starts the process if it
 * is missing and registers again when offline. Proxy events rebuild or extend Equipments and pass
 * equipment on through this class's own events; methods that change the list first wait while
 * IsEquipsForeach is set. Each read or write builds a request package, sends it through Proxy and
 * blocks on an AutoResetEvent until the package's callback fires, while Close stops the guard by
 * bumping a generation counter, unregisters the proxy and clears the list.
 */
using Common.Log;
using Common.Params;
using SyveTra.Message.Client;
using Nova.IO.Port;
using Nova.Message.Common;
using Singleton;
using SI.ControllerMode.Equipment;
using SI.MarsProxy.Commom;
using SI.MarsProxy.Mode;
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO;
using System.Windows.Threading;
using Nova.SampleFrameWork.Utilities;
using System.Threading.Tasks;

namespace SI.MarsProxy.Mars
{
    /// <summary>
    /// Only one instance exists, created lazily by Instance. Proxy, IsOnline and Equipments are
    /// shared by every caller and by the background threads this class starts.
    /// </summary>
    public class LCTMarsServerProxy : ILCTProxy
    {
        /// <summary>
        /// Guards only the creation of the singleton in Instance; the AutoResetEvent locals named
        /// locker in the read and write methods shadow this field.
        /// </summary>
        static readonly object locker = new object();
        /// <summary>
        /// Serializes the WriteData overload that takes an Equipment. It is a different lock from
        /// lockobj, so that overload and InnerWriteData do not exclude each other.
        /// </summary>
        static readonly object syncRoot = new object();
        /// <summary>
        /// Serializes InnerWriteData, so single-port writes and the per-port writes of
        /// WriteAllEquipmentsData run one at a time.
        /// </summary>
        static object lockobj = new object();

        private static LCTMarsServerProxy instance;
        /// <summary>
        /// Null until the first Register call returns, then set to the Register result.
        /// StartMarsProcess forces it to false whenever the running Mars process is not the one
        /// recorded at the last registration. Both ReadData overloads refuse to run unless it is
        /// true.
        /// </summary>
        public  bool?                     IsOnline { get; internal set; }
        /// <summary>
        /// Cleared when a reset starts and set only after the OnComplateConnectAllControllerEvent
        /// handlers have returned, so true means the full controller list has been delivered.
        /// </summary>
        public bool Complated { get; set; }
        
        /// <summary>
        /// The Mars process found by name right after the last ConnectMars registration. Only its
        /// Id is used, to tell whether the process has since been replaced.
        /// </summary>
        private Process _registeredMars = null;

        /// <summary>
        /// Generation counter for the guard loop. MarsGuard takes a new value, and its loop runs
        /// only while the counter still holds it, so Close or a later MarsGuard call stops the
        /// older loop. Example: a guard started at 1 exits at its next check after Close raises the
        /// counter to 2.
        /// </summary>
        private int _guardGeneration;
        
        /// <summary>
        /// 如果设备列表正在被遍历 需要等待
        /// </summary>
        public bool                            IsEquipsForeach = false;

        
        /// <summary>
        /// Raised with the freshly rebuilt Equipments list once the proxy reports that all
        /// controllers are connected.
        /// </summary>
        public event OnComplateConnectAllControllerEventHandler  OnComplateConnectAllControllerEvent;

        /// <summary>
        /// Raised once per equipment built from an equipment-change event, and once per newly added
        /// port on a single-connect event.
        /// </summary>
        public event OnComplateConnectControllerEventHandler     OnComplateConnectControllerEvent;
        public Action<bool, Equipment>                            EquipmentAct { get; set; }
        
        /// <summary>
        /// 私有构造函数
        /// </summary>
        private LCTMarsServerProxy()
        {
        }
        // 获取单例实例
        public static LCTMarsServerProxy Instance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the instance exists,
                // and the inner test stops two threads that both passed the outer test from
                // creating two instances.
                if (instance == null)
                {
                    lock (locker)
                    {
                        if (instance == null)
                        {
                            instance = new LCTMarsServerProxy();
                        }
                    }
                }
                return instance;
            }
        }


        #region
        /// <summary>
        /// Replaced on every start on the dispatcher of the thread that called ResetProxy, and set
        /// to null by Close; most public methods test it for null before use.
        /// </summary>
        public LCTServerMessageProxy Proxy { get; set; }

        public Dictionary<string, EquipmentInfo> EquipmentTable { get; set; }

        /// <summary>
        /// Replaced as a whole by SetDevice, cleared in place by Close and the equipment-change
        /// handler, and appended to by Add and the single-connect handler.
        /// </summary>
        public List<Equipment> Equipments { get; set; } = new List<Equipment>();
        #endregion
        /// <summary>
        /// 增加设备对象
        /// </summary>
        /// <param name="equipment"></param>
        /// <returns></returns>
        public bool Add(Equipment equipment)
        {
            // Duplicates are judged by List.Contains, which uses Equipment's Equals. The method
            // returns true either way, so the result does not tell whether anything was added.
            if (!Equipments.Contains(equipment))
            {
                // Polls once a second until no traversal is flagged; while the flag stays set,
                // this call does not return.
                while (IsEquipsForeach)
                {
                    ThreadNewUtils.Delay(1000);
                }
                Equipments.Add(equipment);

                return true;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 关闭数据接口传输服务代理
        /// </summary>
        /// <returns></returns>
        public bool Close()
        {
            // Bumping the generation first makes a running guard loop exit at its next check
            // instead of re-registering through the proxy being torn down.
            Interlocked.Increment(ref _guardGeneration);
            if (Proxy is not null)
            {
                // Unregistering and detaching all four handlers before dropping the reference
                // keeps a late event from the old proxy from reaching this instance.
                Proxy.UnRegister();
                Proxy.CompleteConnectEquipment -= Proxy_CompleteConnectEquipment;
                Proxy.NotifyRegisterErrEvent -= RegisterErr;
                Proxy.CompleteConnectAllController -= Proxy_CompleteConnectAllController;
                Proxy.EquipmentChangeEvent -= Proxy_EquipmentChangeEvent;

                Proxy = null;
            }

            // Waits for any flagged traversal before clearing, since Clear empties the same list
            // object that a reader may be walking.
            while (IsEquipsForeach)
            {
                ThreadNewUtils.Delay(1000);
            }
            Equipments.Clear();

            return true;
        }

        /// <summary>
        /// 关闭Mars服务： 仅终止Mars.exe的进程
        /// </summary>
        public void CloseServer(bool startWith3thApp = false)
        {
            // Without startWith3thApp, the processes are killed only when the Mars executable
            // exists at SERVER_PATH; with it, they are killed regardless.
            if (!startWith3thApp && !File.Exists(MarsConstValue.SERVER_PATH))
            {
                return;
            }
            KillMarsServiceProcesses();
        }

        private static void KillMarsServiceProcesses()
        {
            // Ends both the service and its proxy process, each time every process that carries
            // that name.
            KillProcessesByName(MarsConstValue.SERVICENAME);
            KillProcessesByName(MarsConstValue.SERVICEPROXYNAME);
        }
        /// <summary>
        /// 终止与名称匹配的所有进程
        /// </summary>
        /// <param name="processName">要终止的进程的名称</param>
        private static void KillProcessesByName(string processName)
        {
            foreach (var matchingProcess in Process.GetProcessesByName(processName))
            {
                // A failed Kill, for example on a process that has already exited, is logged, and
                // the loop goes on to the next process.
                try
                {
                    matchingProcess.Kill();
                }
                catch (Exception ex)
                {
                    LogHelper.WriteLog("LCTMarsServerProxy.KillProcessesByName." + processName, ex);
                }
                finally
                {
                    // Each Process object returned by GetProcessesByName is disposed whether or
                    // not Kill succeeded.
                    matchingProcess.Dispose();
                }
            }
        }

        private bool IsCompleteOK(PackageBase pack)
        {
            // A request counts as successful only when packing, communication and the
            // acknowledgement code all report success; any one failing makes the whole operation
            // false.
            return pack.PackResult == PackageResults.PackWithoutErr &&

                pack.CommResult == CommResults.CommunicationOK && pack.AckCode == 0;
        }



        /// <summary>
        /// 删除设备对象
        /// </summary>
        /// <param name="equipment"></param>
        /// <returns></returns>
        public bool Remove(Equipment equipment)
        {
            // Same wait as Add; returns false if the equipment was not in the list.
            while (IsEquipsForeach)
            {
                ThreadNewUtils.Delay(1000);
            }
            return Equipments.Remove(equipment);
        }

        /// <summary>
        /// 重置数据接口传输服务代理
        /// </summary>
        /// <returns></returns>
        public bool ResetProxy()
        {
            // Returns true as soon as startup is scheduled. Process launch and registration finish
            // later on other threads, and their failures do not show in this result.
            return StartServiceAndRegist();
        }

        private bool StartServiceAndRegist()
        {
            try
            {
                // Cleared before the restart so callers watching Complated wait for the new
                // all-controllers event.
                Complated = false;
                InitalizeServerProxy();
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("LCTMarsServerProxy.StartServiceAndRegist", ex);
                return false;
            }
        }

        /// <summary>
        /// 初始化服务进程监护线程
        /// </summary>
        /// <returns></returns>
        private void InitalizeServerProxy()
        {
            // The old proxy is unregistered and its handlers detached, but the Proxy property
            // keeps pointing at it until the new one is assigned on the dispatcher.
            if (Proxy is not null)
            {
                Proxy.UnRegister();
                Proxy.CompleteConnectEquipment -= Proxy_CompleteConnectEquipment;
                Proxy.NotifyRegisterErrEvent -= RegisterErr;
                Proxy.CompleteConnectAllController -= Proxy_CompleteConnectAllController;
                Proxy.EquipmentChangeEvent -= Proxy_EquipmentChangeEvent;
            }
            StartMarsAsync();
            
        }

        private void StartMarsAsync()
        {
            // Captured on the calling thread so the proxy is created, registered and wired on that
            // thread's dispatcher. The posted work runs only when that thread processes its
            // dispatcher queue.
            var main = Dispatcher.CurrentDispatcher;
            Run(() =>
            {
                // When isLCTStartImage is set the Mars process is not restarted here, and
                // MarsGuard, if registration succeeded, only asks the proxy to connect
                // controllers.
                if (!ConstValue.isLCTStartImage)
                {
                    // Runs on the background thread because killing and starting the process
                    // includes a one-second sleep.
                    StartMarsProcess(killOld: true);
                }
                
                main.BeginInvoke(new Action(() =>
                {
                    Proxy = new LCTServerMessageProxy();
                    Proxy.Initalize();

                    Proxy.HandshakeServerProviderInterval = 20000;

                    // Handlers are attached before Register so any event the proxy raises from
                    // registration onward reaches this instance.
                    Proxy.CompleteConnectEquipment += Proxy_CompleteConnectEquipment; //增加连接单个板卡事件
                    Proxy.NotifyRegisterErrEvent   += RegisterErr;
                    Proxy.CompleteConnectAllController += Proxy_CompleteConnectAllController;
                    Proxy.EquipmentChangeEvent      += Proxy_EquipmentChangeEvent;

                    // The message returned by Register is discarded; only the boolean becomes
                    // IsOnline.
                    IsOnline = Proxy.Register(MarsConstValue.SERVICEGUID, out string msg);

                    // Builds Equipments from whatever the proxy's EquipmentTable holds right after
                    // registration, then starts the guard that keeps the service running.
                    SetDevice();
                    MarsGuard();
                    
                }
                       ));
            });
            
            
        }

        /// <summary>
        /// 启动Mars.exe的服务进程
        /// </summary>
        private bool StartMarsProcess(bool killOld)
        {
            // Returns false without touching any process when the executable is missing; the guard
            // loop then skips registration for that pass.
            if (!File.Exists(MarsConstValue.SERVER_PATH)) return false;

            // Only the first process with the service name is examined.
            var processMars = Process.GetProcessesByName(MarsConstValue.SERVICENAME).FirstOrDefault();

            if (killOld)
            {
                // With killOld, every Mars service and proxy process is ended and processMars
                // cleared, so a fresh process is always started below.
                KillMarsServiceProcesses();
                processMars?.Dispose();
                processMars = null;
            }
            try
            {
                if (processMars is null)
                {
                    // The one-second sleep gives the new process time to come up before
                    // registration is tried.
                    Process.Start(MarsConstValue.SERVER_PATH);
                    Thread.Sleep(1000);
                }

                // IsOnline is forced to false unless the process found above is the one recorded
                // by ConnectMars, compared by Id. A newly started process leaves processMars null,
                // so it always leads to a fresh registration; a process restarted elsewhere gets a
                // new Id and does the same.
                if (!(_registeredMars is not null && processMars is not null && _registeredMars.Id == processMars.Id))
                {
                    IsOnline = false;
                }

            }
            finally
            {
                // Disposes the examined Process object on every path, including when Process.Start
                // throws; that exception still reaches the caller.
                processMars?.Dispose();
            }

            // True means only that the executable exists, not that the process is running.
            return true;
        }

        private void ConnectMars()
        {
            // Nothing is done while online; registration happens again only after StartMarsProcess
            // has set IsOnline to false.
            if (IsOnline.Value) return;
            IsOnline = Proxy.Register(MarsConstValue.SERVICEGUID, out string msg);
            Proxy.ConnectController();
            // Records the Mars process running right after registration, so StartMarsProcess can
            // later detect a replaced process by its Id.
            _registeredMars = ( Process.GetProcesses().ToList()).Find(p => p.ProcessName == MarsConstValue.SERVICENAME);
        }

        private void MarsGuard()
        {
            // Takes a new generation before starting the thread, so any older guard loop stops at
            // its next check.
            int generation = Interlocked.Increment(ref _guardGeneration);
            Run(() =>
            {
                // A failed first registration leads to a full restart of the Mars processes before
                // the loop begins.
                if (!IsOnline.Value)
                {
                    StartMarsProcess(killOld: true);
                }
                else
                {
                    if(ConstValue.isLCTStartImage)
                    {
                        Proxy.ConnectController();
                    }
                }
                // This loop runs until a newer guard is started or Close is called.
                while (generation == Volatile.Read(ref _guardGeneration))
                {
                    // Each pass starts Mars only if no process of that name exists, then
                    // re-registers and reconnects controllers when IsOnline is false.
                    if (StartMarsProcess(false))  //启动Mars服务，如果已启动则不重新启动
                    {
                        ConnectMars();
                    }
                    // After Close or a new MarsGuard call, this loop exits when the current sleep
                    // ends, up to 10 seconds later.
                    Thread.Sleep(10000);
                }
            });
        }


        private void Proxy_EquipmentChangeEvent(object sender,EventArgs e)
        {
            // Events whose sender is not a LCTServerMessageProxy are ignored.
            LCTServerMessageProxy proxy = sender as LCTServerMessageProxy;
            if (proxy is not null)
            {
                // A traversal in progress is waited out before the list is rebuilt.
                while (IsEquipsForeach)
                {
                    ThreadNewUtils.Delay(100);
                }
                // Unlike SetDevice, the existing list is cleared in place, so anyone holding the
                // same list object sees it emptied and refilled.
                Equipments.Clear();
                foreach (KeyValuePair<string, EquipmentInfo> item in proxy.EquipmentTable)
                {
                    EquipmentInfo e1 = item.Value;
                    // Built from the sender's EquipmentTable, with the table key as PortName and
                    // IsOnline set true for every entry.
                    Equipment e2 = new Equipment(e1.SenderName)
                    {
                        ModelId = e1.ModuleID,

                        PortName = item.Key,
                        SN = e1.FirstSenderSN,
                        MaxCommPackageSize = e1.MaxCommuPackageSize,
                        Count = e1.EquipTypeCount
                        ,
                        IsOnline = true,
                    };
                    // Subscribers are notified before the equipment is added, so a handler that
                    // looks it up in Equipments will not find it yet.
                    OnComplateConnectControllerEvent?.Invoke(e2);

                    Equipments.Add(e2);
                }
            }
        }

        private void Proxy_CompleteConnectAllController(object sender,EventArgs e)
        {
            // A traversal in progress is waited out before the list is refreshed.
            while (IsEquipsForeach)
            {
                ThreadNewUtils.Delay(100);
            }
            
            // SetDevice replaces Equipments, and the event receives that new list.
            SetDevice();
            OnComplateConnectAllControllerEvent?.Invoke(Equipments);
            // Set only after the event handlers have returned.
            Complated = true;
        }

        public void SetDevice()
        {
            // Builds a new list and assigns it once filled, instead of clearing the old one, so a
            // caller still holding the old list is not affected by the rebuild and no reader sees
            // it half built.
            List<Equipment> equipments = new List<Equipment>();
            // If reading the table throws, the entries built so far are kept; with Proxy null the
            // result is an empty list.
            try
            {
                foreach (var item in Proxy.EquipmentTable)
                {
                    EquipmentInfo e1 = item.Value;
                    Equipment e2 = new Equipment(e1.SenderName)
                    {
                        ModelId = e1.ModuleID,
                        PortName = item.Key
                        ,
                        SN = e1.FirstSenderSN,
                        MaxCommPackageSize = e1.MaxCommuPackageSize,
                        Count = e1.EquipTypeCount
                        ,
                        IsOnline = true,
                    };
                    equipments.Add(e2);
                }
            }
            catch (Exception e)
            {
                LogHelper.WriteLog("LCTMarsServerProxy.SetDevice", e);
            }
            Equipments = equipments;
        }

        private void RegisterErr(object sender,NotifyRegisterErrorEventArgs e)
        {
            // Registration errors are only written to the console.
            Console.WriteLine("错误："+e.ErrInfo);
        }

        /// <summary>
        /// 单个板卡连接成功事件响应
        /// </summary>
        private void Proxy_CompleteConnectEquipment(object sender, ConnectEquipmentEventArgs e)
        {
            string port = e.PortName;
            // Recreates the list if Equipments has been set to null from outside.
            if (Equipments is null)
            {
                Equipments = new List<Equipment>();
            }
            // Ports missing from the proxy's table are ignored.
            if (Proxy.EquipmentTable.ContainsKey(port))
            {
                Equipment equipment = null;
                // A port that already has an Equipment is skipped, so repeated connect events for
                // one port add nothing and raise no event.
                if (!Equipments.Exists((s) =>
                {
                    return s.PortName == port;
                }))
                {
                    var item = Proxy.EquipmentTable[port];

                    // A null table entry also leaves equipment null, so no event is raised for it.
                    if (item is not null)
                    {
                        // Uses the parameterless constructor, unlike the other two builders, which
                        // pass SenderName.
                        equipment = new Equipment()
                        {
                            ModelId = item.ModuleID,
                            PortName = port,
                            SN = item.FirstSenderSN,
                            MaxCommPackageSize = item.MaxCommuPackageSize,
                            Count = item.EquipTypeCount
                            ,
                            IsOnline = true,
                        };
                        while (IsEquipsForeach)
                        {
                            ThreadNewUtils.Delay(1000);
                        }
                        Equipments.Add(equipment);
                    }
                }

                // The event fires only for equipment that was just added.
                if (equipment is not null)
                {
                    OnComplateConnectControllerEvent?.Invoke(equipment);
                }
            }
        }

        /// <summary>
        /// 开启数据接口传输服务代理
        /// </summary>
        /// <param name="isOpen"></param>
        /// <returns></returns>
        public bool OpenRefresh(bool isOpen)
        {
            
            // Allows up to 200 passes of about 100 ms each, roughly 20 seconds, for Proxy to be
            // created.
            int index = 200;
            while (Proxy is null && index > 0)
            {
                // Invoking an empty action at Background priority lets this thread's dispatcher
                // first run queued work of higher priority. That includes the proxy creation
                // StartMarsAsync posted when ResetProxy was called on this same thread; without
                // it, a wait on that thread could never see Proxy set.
                Dispatcher.CurrentDispatcher.Invoke(new Action(() => { }), DispatcherPriority.Background);
                Thread.Sleep(100);
                index--;
            }
            // Returns false when Proxy is still null after the wait.
            return Proxy?.SetAutoConnectSwitch(isOpen) ?? false;
        }

        /// <summary>
        /// 开启自动侦测
        /// </summary>
        /// <param name="enable"></param>
        public void AutoDetectEnable(bool enable)
        {
            // Does nothing when no proxy exists yet.
            Proxy?.SetAutoConnectSwitch(enable);
        }

        /// <summary>
        /// 连接控制器
        /// </summary>
        public bool ConnectController(string port)
        {
            // False when no proxy exists yet.
            if (Proxy is null) return false;
            return Proxy.ConnectController(port);
        }

        /// <summary>
        /// 连接控制器
        /// </summary>
        public bool ConnectController()
        {
            if (Proxy is null) return false;
            return Proxy.ConnectController();
        }



        #region Data读写相关
        /// <summary>
        /// 写数据块操作(主要用来写二进制文件)
        /// </summary>
        /// <param name="data">写入的数据</param>
        /// <param name="address">写入的首地址</param>
        /// <param name="equipment">要写入的设备对象（可以是单个，可以是列表）</param>
        /// <param name="portNum">指定的目标接收板卡端口(有速度要求是默认传0)</param>
        /// <param name="cardIndex">指定的目标接收板卡索引(有速度要求是默认传0)</param>
        /// <param name="timeout">发送超时时间(目前传值需谨慎，缺省为1500ms)</param>
        /// <param name="tag">自定义唯一标记</param>
        /// <returns></returns>
        public bool WriteData(byte[] data, uint address, Equipment equipment, byte portNum = 0, ushort cardIndex = 0, int timeout = 1500, string tag = "")
        {
            lock (syncRoot)
            {
                bool res = false;
                AutoResetEvent locker = new AutoResetEvent(false);
                byte deviceType = 1;

                byte senderId = 0;
                // The 32-bit address is split into its high and low 16-bit halves; for example
                // 0x00123456 is sent as 0x0012 and 0x3456. The timeout travels only inside the
                // package.
                PackageRequestWriteData pack = new PackageRequestWriteData(equipment.PortName, (byte)0xFE, senderId, deviceType, portNum, cardIndex, (ushort)(address >> 16), (ushort)address, (byte)0
                    , timeout, tag, false, data, data.Length
                    ,null
                    , (sender, writeResult) =>
                    {
                        // Runs when the proxy completes the request; it records the outcome and
                        // releases the waiting thread.
                        res = IsCompleteOK(writeResult.Request);
                        locker.Set();
                    });
                Proxy.SendRequestWriteData(pack);
                // Waits without a time limit, so the call returns only after the callback fires,
                // and syncRoot stays held the whole time.
                locker.WaitOne();
                return res;
            }
            
        }


        /// <summary>
        /// 写数据块操作(主要用来写二进制文件)
        /// </summary>
        /// <param name="data">写入的数据</param>
        /// <param name="address">写入的首地址</param>
        /// <param name="equipment">要写入的设备对象（可以是单个，可以是列表）</param>
        /// <param name="senderId">指定的目标接收板卡ID(有速度要求是默认传0)</param>
        /// <param name="portNum">指定的目标接收板卡端口(有速度要求是默认传0)</param>
        /// <param name="cardIndex">指定的目标接收板卡索引(有速度要求是默认传0)</param>
        /// <param name="timeout">发送超时时间(目前传值需谨慎，缺省为10000ms)</param>
        /// <param name="tag">自定义唯一标记</param>
        /// <returns></returns>
        public bool WriteData(byte[] data, uint address, string equipment, byte senderId = 0, byte portNum = 0, ushort cardIndex = 0, int timeout = 10000, string tag = "",byte deviceType = 1)
        {
            // When the SelectedEquipmentManager singleton has IsSelectAll set, the equipment
            // argument is ignored and the data goes to every equipment in the list.
            if (NormalSingleton<SelectedEquipmentManager>.Instance.IsSelectAll)
            {
                return WriteAllEquipmentsData(data, address, senderId, portNum, cardIndex, timeout, tag, deviceType);
            }
            return InnerWriteData(data, address, equipment, senderId, portNum, cardIndex, timeout, tag, deviceType);
        }
        /// <summary>
        /// 写数据块操作(主要用来写二进制文件)
        /// 内部调用接口
        /// </summary>
        /// <param name="data">写入的数据</param>
        /// <param name="address">写入的首地址</param>
        /// <param name="equipment">要写入的设备对象（可以是单个，可以是列表）</param>
        /// <param name="senderId">指定的目标接收板卡ID(有速度要求是默认传0)</param>
        /// <param name="portNum">指定的目标接收板卡端口(有速度要求是默认传0)</param>
        /// <param name="cardIndex">指定的目标接收板卡索引(有速度要求是默认传0)</param>
        /// <param name="timeout">发送超时时间(目前传值需谨慎，缺省为10000ms)</param>
        /// <param name="tag">自定义唯一标记</param>
        /// <returns></returns>
        private bool InnerWriteData(byte[] data, uint address, string equipment, byte senderId = 0, byte portNum = 0, ushort cardIndex = 0, int timeout = 10000, string tag = "", byte deviceType = 1)
        {
            // Timeouts below 1000 are raised to 1000; for example 500 becomes 1000, while the
            // default 10000 is kept.
            if (timeout < 1000) timeout = 1000;
            lock (lockobj)
            {
                bool res = false;
                AutoResetEvent locker = new AutoResetEvent(false);
                // Same address split and callback as the Equipment overload, but the port name,
                // sender ID and device type come from the caller.
                PackageRequestWriteData pack = new PackageRequestWriteData(equipment, (byte)0xFE, senderId, deviceType, portNum, cardIndex, (ushort)(address >> 16), (ushort)address, (byte)0
                    , timeout, tag, false, data, data.Length
                    , null
                    , (sender, writeResult) =>
                    {
                        res = IsCompleteOK(writeResult.Request);
                        locker.Set();
                    });
                Proxy.SendRequestWriteData(pack);
                // Blocks until the callback fires, with lockobj held throughout.
                locker.WaitOne();
                return res;
            }
        }
        /// <summary>
        /// 向所有已连接的设备写入数据
        /// 当开启设备联动的时候:需要使用当前的接口进行写入
        /// </summary>
        /// <param name="data"></param>
        /// <param name="address"></param>
        /// <returns></returns>
        public bool WriteAllEquipmentsData(byte[] data, uint address, byte senderId = 0, byte portNum = 0, ushort cardIndex = 0, int timeout = 10000, string tag = "", byte deviceType = 1)
        {
            bool res = false;
            List<bool> resResults = new List<bool>();
            // An empty list gives false without any write.
            if (Equipments?.Any() != false)
            {
                // Iterates a copy, so changes to Equipments during the sequential writes do not
                // break the loop.
                foreach (Equipment item in Equipments.ToList())
                {
                    // Each port gets the fixed values 255, 255 and 65535 for sender, port and card
                    // index, and every port is written even after an earlier one fails.
                    resResults.Add(InnerWriteData(data, address, item.PortName, 255, 255, 65535, timeout, tag, deviceType));
                }
                // True only if every write succeeded.
                res = resResults.All((r) => r == true);
            }
            return res;
        }
        /// <summary>
        /// 读取数据块操作(主要用来读二进制文件)
        /// </summary>
        /// <param name="data">读取的数据</param>
        /// <param name="address">读取的首地址</param>
        /// <param name="readLength">预期读取的长度</param>
        /// <param name="equipment">要读取的设备对象（可以是单个，可以是列表）</param>
        /// <param name="portNum">指定的目标接收板卡端口(有速度要求是默认传0)</param>
        /// <param name="cardIndex">指定的目标接收板卡索引(有速度要求是默认传0)</param>
        /// <param name="timeout">发送超时时间</param>
        /// <param name="tag">自定义唯一标记</param>
        /// <returns></returns>
        public bool ReadData(out byte[] data, uint address, int readLength, Equipment equipment, byte portNum = 0, ushort cardIndex = 0, int timeout = 1500, string tag = "", byte senderIndex = 0, byte sendType = 1)
        {
            // Each guard below logs its reason and returns false with data left null.
            data = null;
            if (Proxy is null)
            {
                LogHelper.WriteLog("LCTMarsServerProxy.ReadData", $"Proxy 未初始化，设备={equipment?.PortName}, 地址=0x{address:X}, 长度={readLength}, 标识={tag}", ErrLevel.Warning);
                return false;
            }
            if (IsOnline != true)
            {
                LogHelper.WriteLog("LCTMarsServerProxy.ReadData", $"服务未连接(IsOnline={IsOnline})，设备={equipment?.PortName}, 地址=0x{address:X}, 长度={readLength}, 标识={tag}", ErrLevel.Warning);
                return false;
            }
            if (equipment is null || string.IsNullOrEmpty(equipment.PortName))
            {
                LogHelper.WriteLog("LCTMarsServerProxy.ReadData", $"设备对象为空或端口名为空，地址=0x{address:X}, 长度={readLength}, 标识={tag}", ErrLevel.Warning);
                return false;
            }
            // The port must be a key of the proxy's EquipmentTable, not merely present in the
            // local Equipments list.
            if (!Proxy.EquipmentTable.ContainsKey(equipment.PortName))
            {
                LogHelper.WriteLog("LCTMarsServerProxy.ReadData", $"设备不存在于设备表中，设备={equipment.PortName}, 地址=0x{address:X}, 长度={readLength}, 标识={tag}", ErrLevel.Warning);
                return false;
            }
            if (readLength <= 0)
            {
                LogHelper.WriteLog("LCTMarsServerProxy.ReadData", $"读取长度无效({readLength})，设备={equipment.PortName}, 地址=0x{address:X}, 标识={tag}", ErrLevel.Warning);
                return false;
            }
            if (readLength > 65536)
            {
                // Reads over 65536 bytes get a timeout scaled to the length in place of the
                // caller's value; for example 302346 bytes gives 2000 and 65537 bytes gives 433.
                timeout = (int)((double)readLength / 151173 * 1000);
            }

            bool res = false;
            byte[] tempData = null;
            AutoResetEvent locker = new AutoResetEvent(false);

            // Unlike the string overload, large reads here go out as a normal read request rather
            // than through ReadFileData.
            PackageRequestReadData pack = new PackageRequestReadData(equipment.PortName, (byte)254, senderIndex, sendType, portNum, cardIndex, (ushort)(address >> 16), (ushort)address, (byte)0
                , timeout, tag, readLength, null
                , (sender, readResult) =>
                {
                    PackageRequestReadData pa = (PackageRequestReadData)((readResult.Request) as PackageRequestReadData);
                    res = IsCompleteOK(readResult.Request);
                    // The bytes are taken from the completed package whether or not the request
                    // succeeded.
                    tempData = pa.Data;
                    locker.Set();
                }
                );

            // tempData is still null here because the request has not been sent yet.
            data = tempData;

            if (Proxy.SendRequestReadData(pack))
            {
                bool waitResult = locker.WaitOne();

                if (waitResult && res)
                {
                    // On success data gets the package bytes; on failure it stays null.
                    data = tempData;
                    LogHelper.WriteLog("LCTMarsServerProxy.ReadData", $"读取成功，设备={equipment.PortName}, 地址=0x{address:X}, 长度={readLength}, 实际读取={tempData?.Length ?? 0}, 标识={tag}", ErrLevel.Info);
                    return true;
                }
                else
                {
                    string failReason = !waitResult ? "等待超时"
                                       : (!res ? "读取结果失败(IsCompleteOK=false)"
                                       : "未知错误");
                    LogHelper.WriteLog("LCTMarsServerProxy.ReadData", $"读取失败: {failReason}，设备={equipment.PortName}, 地址=0x{address:X}, 长度={readLength}, 标识={tag}", ErrLevel.Warning);
                    return false;
                }
            }
            else
            {
                LogHelper.WriteLog("LCTMarsServerProxy.ReadData", $"发送读取请求失败，设备={equipment.PortName}, 地址=0x{address:X}, 长度={readLength}, 标识={tag}", ErrLevel.Warning);
                return false;
            }
        }

        /// <summary>
        /// 读取数据块操作(主要用来读二进制文件)
        /// 仅用于单点传输
        /// </summary>
        /// <param name="data">读取的数据</param>
        /// <param name="address">读取的首地址</param>
        /// <param name="readLength">预期读取的长度</param>
        /// <param name="equipment">要读取的设备对象（可以是单个，可以是列表）</param>
        /// <param name="portNum">指定的目标接收板卡端口(有速度要求是默认传0)</param>
        /// <param name="cardIndex">指定的目标接收板卡索引(有速度要求是默认传0)</param>
        /// <param name="timeout">发送超时时间</param>
        /// <param name="tag">自定义唯一标记</param>
        /// <returns></returns>
        public bool ReadData(out byte[] data, uint address, int readLength, string equipment,
            byte portNum = 0, ushort cardIndex = 0, int timeout = 5000, string tag = ""
            , byte senderIndex = 0)
        {
            LogHelper.WriteLog(new MsgInfo
            {
                Caption = "LCTMarsServerProxy.ReadData Start",
                ErrLevel = ErrLevel.Info
            });

            data = null;
            if (Proxy is null)
            {
                LogHelper.WriteLog("LCTMarsServerProxy.ReadData", $"Proxy 未初始化，设备={equipment}, 地址=0x{address:X}, 长度={readLength}, 标识={tag}", ErrLevel.Warning);
                return false;
            }
            if (IsOnline != true)
            {
                LogHelper.WriteLog("LCTMarsServerProxy.ReadData", $"服务未连接(IsOnline={IsOnline})，设备={equipment}, 地址=0x{address:X}, 长度={readLength}, 标识={tag}", ErrLevel.Warning);
                return false;
            }

            if (equipment is null || string.IsNullOrEmpty(equipment))
            {
                LogHelper.WriteLog("LCTMarsServerProxy.ReadData", $"设备对象为空或端口名为空，地址=0x{address:X}, 长度={readLength}, 标识={tag}", ErrLevel.Warning);
                return false;
            }

            if (!Proxy.EquipmentTable.ContainsKey(equipment))
            {
                LogHelper.WriteLog("LCTMarsServerProxy.ReadData", $"设备不存在于设备表中，设备={equipment}, 地址=0x{address:X}, 长度={readLength}, 标识={tag}", ErrLevel.Warning);
                return false;
            }
            if (readLength <= 0)
            {
                LogHelper.WriteLog("LCTMarsServerProxy.ReadData", $"读取长度无效({readLength})，设备={equipment}, 地址=0x{address:X}, 标识={tag}", ErrLevel.Warning);
                return false;
            }
            // Reads over 65536 bytes are handed to ReadFileData, which reads the reply through a
            // file and checks its size.
            if (readLength > 65536)
            {
                timeout = (int)((double)readLength / 131072 * 1000);

                bool result = ReadFileData(out data, address, readLength, equipment, portNum, cardIndex, timeout, tag, "", senderIndex);
                return result;
            }
            bool res = false;
            byte[] tempData = null;
            AutoResetEvent locker = new AutoResetEvent(false);

            var deviceType = 1;
            var reciveDataByte = 0;

            PackageRequestReadData pack = new PackageRequestReadData(equipment, (byte)0xFE, senderIndex, (byte) deviceType, portNum, cardIndex, (ushort)(address >> 16), (ushort)address, (byte)reciveDataByte
                , timeout, tag, readLength, null
                , (sender, readResult) =>
                {
                    PackageRequestReadData pa = (PackageRequestReadData)((readResult.Request) as PackageRequestReadData);
                    res = IsCompleteOK(readResult.Request);
                    tempData = pa.Data;
                    locker.Set();
                }
                );

            data = tempData;

            if (Proxy.SendRequestReadData(pack))
            {
                if (locker.WaitOne())
                {
                    // Unlike the Equipment overload, data receives the package bytes even when res
                    // is false, and res itself is returned.
                    data = tempData;
                    LogHelper.WriteLog("LCTMarsServerProxy.ReadData", $"读取结果{res}，设备={equipment}, 地址=0x{address:X}, 长度={readLength}, 标识={tag}", ErrLevel.Info);
                    return res;
                }
                else
                {
                    LogHelper.WriteLog("LCTMarsServerProxy.ReadData", $"读取失败: 等待超时，设备={equipment}, 地址=0x{address:X}, 长度={readLength}, 超时={timeout}ms, 标识={tag}", ErrLevel.Info);
                    return false;
                }
            }
            else
            {
                LogHelper.WriteLog("LCTMarsServerProxy.ReadData", $"发送读取请求失败，设备={equipment}, 地址=0x{address:X}, 长度={readLength}, 标识={tag}", ErrLevel.Warning);
                return false;
            }

        }
        /// <summary>
        /// 读取数据块操作(主要用来读二进制文件)
        /// </summary>
        /// <param name="data">读取的数据</param>
        /// <param name="address">读取的首地址</param>
        /// <param name="readLength">预期读取的长度</param>
        /// <param name="equipment">要读取的设备对象（可以是单个，可以是列表）</param>
        /// <param name="portNum">指定的目标接收板卡端口(有速度要求是默认传0)</param>
        /// <param name="cardIndex">指定的目标接收板卡索引(有速度要求是默认传0)</param>
        /// <param name="timeout">发送超时时间</param>
        /// <param name="tag">自定义唯一标记</param>
        /// <returns></returns>
        public bool ReadFileData(out byte[] data, uint address, int readLength, string equipment, byte portNum = 0, ushort cardIndex = 0, int timeout = 1500, string tag = "", string fileName = "", byte senderIndex = 0)
        {
            // Reads over 65536 bytes get a timeout of readLength / 131072 × 10000; for example
            // 262144 bytes gives 20000 and 1048576 bytes gives 80000. Smaller reads keep the
            // caller's value.
            if (readLength > 65536)
            {
                timeout = (int)((double)readLength / 131072 * 10000);
            }
            LogHelper.WriteLog(new MsgInfo
            {
                Caption = "LCTMarsServerProxy.ReadFileData",
                Content = $"地址-长度-超时-{address}-{readLength}-{timeout}",
                ErrLevel = ErrLevel.Info
            });
            
            byte[] tempData = null;
            AutoResetEvent locker = new AutoResetEvent(false);

            // An empty fileName selects ConstPathValue.TEMP_BIN_FILE as the file path carried in
            // the package.
            PackageRequestReadFile pack = new PackageRequestReadFile(equipment, (byte)0xFE, senderIndex, (byte)1, portNum, cardIndex, (ushort)(address >> 16), (ushort)address, (byte)0
                , timeout, tag, readLength, fileName == "" ? ConstPathValue.TEMP_BIN_FILE : fileName, null
                , (sender, readResult) =>
                {
                    // Reuses fileName for the checked path. It becomes empty, so the File.Exists
                    // test below fails and tempData stays null, unless the package's file exists
                    // with exactly readLength bytes.
                    ParseFileData((PackageRequestReadFile)((readResult.Request) as PackageRequestReadFile), readLength, out fileName);
                    if (File.Exists(fileName))
                    {
                        try
                        {
                            // FileShare.ReadWrite lets the file be opened even while another
                            // handle holds it open for writing.
                            using (FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read,FileShare.ReadWrite))
                            {
                                tempData = new byte[file.Length];
                                file.Read(tempData, 0, (int)file.Length);
                            }
                        }
                        catch (Exception e)
                        {
                            LogHelper.WriteLog("LCTMarsServerProxy.ReadFileData", e);
                        }

                    }

                    // The waiter is released on every path, including a missing or wrong-sized
                    // file and a read error.
                    locker.Set();
                }
                );

            // A failed send sets the event itself so WaitOne below does not depend on the
            // callback; data then stays null and the method returns false.
            if (!Proxy.SendRequestReadFile(pack))
            {
                locker.Set();
            }
            locker.WaitOne();
            data = tempData;
            // Success is judged only by non-empty data; the package's result codes are not
            // consulted.
            return data is not null && data.Length > 0;
        }

        private bool ParseFileData(PackageRequestReadFile pack, int replyDataLength, out string fileName)
        {
            fileName = string.Empty;
            // For example, a request for 262144 bytes that produced a 262000-byte file yields an
            // empty fileName and false.
            if (!File.Exists(pack.FileNameWithPath))
            {
                return false;
            }
            FileInfo fileInfo = new FileInfo(pack.FileNameWithPath);
            if (fileInfo.Length != replyDataLength)
            {
                return false;
            }
            fileName = pack.FileNameWithPath;
            return true;
        }


        #endregion

        /// <summary>
        /// 启动异步Task
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        static Task Run(Action action)
        {
            // Runs the action on a dedicated background thread, so the long-running guard loop does not
            // occupy a thread-pool thread. Exceptions are logged and also fault the returned Task.
            TaskCompletionSource<object> tcs = new TaskCompletionSource<object>();
            new Thread(() =>
            {
                try
                {
                    action();
                    tcs.SetResult(null);
                }
                catch (Exception e)
                {
                    LogHelper.WriteLog("LCTMarsServerProxy.Run", e);
                    tcs.SetException(e);
                }
            })
            {
                // A background thread does not keep the process alive, so a guard loop that is
                // still running does not hold up application exit.
                IsBackground = true//设置为守护线程
            }.Start();
            return tcs.Task;
        }
    }
}
