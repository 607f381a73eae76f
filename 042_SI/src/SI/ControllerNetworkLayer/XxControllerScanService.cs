/*
 * Listens on UDP port 54623 for device announcements and records the announced devices; it also
 * checks whether Windows Firewall block rules may cover a given port. StartScan stops any earlier
 * run, starts a background thread running DoScan_new, and starts the info service; StopScan aborts
 * the threads, closes the UDP clients and stops that service. DoScan_new binds the socket and then
 * loops. Each datagram is read as UTF-8 JSON, and its "data" array becomes XxDeviceInfo records
 * stamped with the sender's IP. These records go to XxDeviceInfoManagerService under a shared
 * static lock.
 */
using Common.Log;
using Newtonsoft.Json;
using Nova.SampleFrameWork.Utilities;
using SI.ControllerMode.NetWork;
using SI.ControllerMode.XxController;
using Singleton;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SI.ControllerNetworkLayer
{
    public class XxControllerScanService : AbstractService<XxControllerScanService>
    {
        Thread _deviceScanThread = null;
        /// <summary>
        /// Thread running DoScan_new; StartScan sets it, and StopScan aborts and clears it while it
        /// is alive.
        /// </summary>
        Thread _deviceScanThread_new = null;
        private UdpClient _udpServer = null;
        /// <summary>
        /// UDP client around the socket bound by DoScan_new; StopScan closes it so that a Receive
        /// still waiting on the scan thread is ended.
        /// </summary>
        private UdpClient _udpServer_new = null;
        /// <summary>
        /// Static, so every instance shares it; it serializes the hand-over of received device
        /// batches to the device manager.
        /// </summary>
        private static object lockobj = new object();
        /// <summary>
        /// The scan thread sets this true only after binding ScanPort_new succeeds, so it can still
        /// read false just after StartScan returns. StopScan clears it, and so does every exit path
        /// of the scan thread.
        /// </summary>
        public bool IsServiceStarted { get; private set; } = false;

        // 原始数据扫描端口（数据交互使用 54623 端口）
        public const int ScanPort_new = 54623;
        /// <summary>
        /// 检查防火墙入站规则是否阻塞指定端口
        /// </summary>
        /// <param name="port">需要检查的端口号</param>
        /// <param name="protocol">协议类型（UDP或TCP）</param>
        /// <returns>如果阻塞则返回阻塞信息，否则返回null</returns>
        public string CheckFirewallBlockingRule(int port, string protocol = "UDP")
        {
            // Reads the policy through the HNetCfg.FwPolicy2 COM object. Returns a localized tip
            // containing the port when an enabled profile has a matching block rule, otherwise
            // null. A failure to create or read the policy is logged and also gives null.
            try
            {
                // 使用COM接口获取防火墙规则
                Type policyType = Type.GetTypeFromProgID("HNetCfg.FwPolicy2");
                // The ProgID lookup gives null when the COM class is not registered; no check is
                // possible then, so null is returned.
                if (policyType == null)
                {
                    return null; // 如果无法获取防火墙策略对象，返回null
                }

                NetFwTypeLib.INetFwPolicy2 firewallPolicy = (NetFwTypeLib.INetFwPolicy2)Activator.CreateInstance(policyType);
                if (firewallPolicy == null)
                {
                    return null;
                }

                // 获取当前启用的防火墙配置文件
                NetFwTypeLib.NET_FW_PROFILE_TYPE2_[] profiles = new NetFwTypeLib.NET_FW_PROFILE_TYPE2_[]
                {
                    NetFwTypeLib.NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_DOMAIN,
                    NetFwTypeLib.NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PRIVATE,
                    NetFwTypeLib.NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PUBLIC
                };

                // Collects the display name of each profile with a matching rule, skipping
                // duplicates; only whether the list ends up non-empty decides the result.
                List<string> blockingProfiles = new List<string>();

                // Profiles are checked one at a time; an exception while reading one profile is
                // logged and the remaining profiles are still checked.
                foreach (var profileType in profiles)
                {
                    try
                    {
                        // A profile whose firewall is switched off is skipped, so when all three
                        // profiles are off the method returns null.
                        bool isEnabled = firewallPolicy.get_FirewallEnabled(profileType);
                        if (!isEnabled)
                        {
                            continue; // 防火墙未启用，跳过
                        }

                        // 获取所有入站规则
                        NetFwTypeLib.INetFwRules rules = firewallPolicy.Rules;
                        // The full rule collection is walked for each enabled profile and filtered
                        // only by enabled state, block action, protocol and port.
                        if (rules == null)
                        {
                            continue;
                        }

                        foreach (NetFwTypeLib.INetFwRule rule in rules)
                        {
                            try
                            {
                                if (rule == null)
                                {
                                    continue;
                                }

                                // 检查规则是否启用
                                if (!rule.Enabled)
                                {
                                    continue;
                                }

                                // 检查规则动作是否为阻止
                                if (rule.Action != NetFwTypeLib.NET_FW_ACTION_.NET_FW_ACTION_BLOCK)
                                {
                                    continue;
                                }

                                // 检查协议类型是否匹配
                                int ruleProtocol = rule.Protocol;
                                // Any protocol argument other than "udp" in some letter case
                                // selects TCP; for example "Tcp" and "icmp" both end up as TCP.
                                NetFwTypeLib.NET_FW_IP_PROTOCOL_ targetProtocol = 
                                    protocol.ToUpper() == "UDP" 
                                    ? NetFwTypeLib.NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_UDP 
                                    : NetFwTypeLib.NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP;
                                
                                // 检查协议：6=TCP, 17=UDP, 256=ANY（任意协议）
                                bool protocolMatches = (ruleProtocol == (int)targetProtocol || ruleProtocol == (int)NetFwTypeLib.NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_ANY);
                                // A rule matches when its protocol number equals the requested one
                                // or is the any-protocol value.
                                if (!protocolMatches)
                                {
                                    continue;
                                }

                                // 注意：入站规则使用 LocalPorts（本地端口），因为入站规则是针对本地端口的
                                // 获取规则的本地端口（入站规则使用LocalPorts）
                                string localPorts = rule.LocalPorts;
                                // 同时检查远程端口（用于出站规则或范围匹配）
                                string remotePorts = rule.RemotePorts;
                                // Local ports take priority: "*", a listed port or a range
                                // containing the port matches. Remote ports are used only when no
                                // local ports are set, and a rule with neither covers every port.
                                // Example: LocalPorts "50000-60000" matches 54623.
                                bool portMatches = false;

                                // 优先检查本地端口（入站规则）
                                if (!string.IsNullOrEmpty(localPorts))
                                {
                                    portMatches = localPorts.Trim() == "*" || CheckPortInRange(localPorts, port);
                                }
                                // 如果没有本地端口，检查远程端口（某些规则可能只配置了远程端口）
                                else if (!string.IsNullOrEmpty(remotePorts))
                                {
                                    portMatches = CheckPortInRange(remotePorts, port);
                                }
                                // 如果没有指定端口，表示应用所有端口
                                else
                                {
                                    portMatches = true;
                                }

                                // On a match the current profile's name is recorded; any profile
                                // type other than domain or private gets the public name.
                                if (portMatches)
                                {
                                    // 获取当前检查的配置文件类型名称
                                    string profileName = profileType switch
                                    {
                                        NetFwTypeLib.NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_DOMAIN => "域网络",
                                        NetFwTypeLib.NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PRIVATE => "专用网络",
                                        _ => "公用网络"
                                    };

                                    if (!blockingProfiles.Contains(profileName))
                                    {
                                        blockingProfiles.Add(profileName);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // A rule that throws while being read is logged, and the loop
                                // moves on to the next rule.
                                LogHelper.WriteLog("XxControllerScanService.CheckFirewallBlockingRule", ex, ErrLevel.None, PathEnum.File);
                                // 忽略单个规则读取异常，继续检查其他规则
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.WriteLog("XxControllerScanService.CheckFirewallBlockingRule", ex, ErrLevel.None, PathEnum.File);
                        // 忽略单个配置文件读取异常，继续检查其他配置文件
                    }
                }

                // The returned text is a localized resource formatted with the port; it does not
                // include the collected profile names.
                if (blockingProfiles.Count > 0)
                {
                    return string.Format(LangStrResource.ModeBase.GetLangStrEx("建议关闭防火墙", "CabinetStr_FirewallRuleBlockPortTips"), port);
                }
            }
            catch (Exception ex)
            {
                // An outer failure, such as a failed COM instance or cast, is logged as an error,
                // and the method then falls through to return null.
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "XxControllerScanService.CheckFirewallBlockingRule",
                    Content = "检查防火墙规则时出错：" + ex.Message,
                    ErrLevel = ErrLevel.Error,
                });
            }
            return null;
        }

        /// <summary>
        /// 检查端口是否在指定的端口范围内
        /// </summary>
        /// <param name="portRange">端口范围字符串（如 "10086,10087" 或 "10000-20000" 或 "10086"）</param>
        /// <param name="port">需要检查的端口号</param>
        /// <returns>端口是否在范围内</returns>
        private bool CheckPortInRange(string portRange, int port)
        {
            // Null, empty or whitespace-only text never matches.
            if (string.IsNullOrWhiteSpace(portRange))
            {
                return false;
            }

            // 处理逗号分隔的多个端口或端口范围
            string[] ranges = portRange.Split(',');
            // Each comma-separated token is trimmed and tested, and the first match returns true;
            // for example "10086, 10087" with port 10087 matches on the second token.
            foreach (string range in ranges)
            {
                string trimmedRange = range.Trim();
                
                // 检查是否是范围格式（如 "10000-20000"）
                if (trimmedRange.Contains("-"))
                {
                    // A range must split into exactly two integers, and both bounds are inclusive:
                    // "10000-20000" matches 10000 and 20000. A token like "1-2-3", or one with a
                    // non-numeric side, is ignored.
                    string[] rangeParts = trimmedRange.Split('-');
                    if (rangeParts.Length == 2)
                    {
                        if (int.TryParse(rangeParts[0].Trim(), out int startPort) && 
                            int.TryParse(rangeParts[1].Trim(), out int endPort))
                        {
                            if (port >= startPort && port <= endPort)
                            {
                                return true;
                            }
                        }
                    }
                }
                else
                {
                    // 单个端口
                    if (int.TryParse(trimmedRange, out int singlePort))
                    {
                        // A token without a dash must parse as a whole integer, so tokens such as
                        // "*" never match here.
                        if (singlePort == port)
                        {
                            return true;
                        }
                    }
                }
            }

            // No token matched, which also covers the case where every token failed to parse.
            return false;
        }

        /// <summary>
        /// StopScan runs first so that any earlier socket and thread are released before the new
        /// thread binds the same port. The thread is a background thread, so it does not keep the
        /// process alive. IsServiceStarted is set later by that thread, not here.
        /// </summary>
        public void StartScan()
        {
            // ---------------------------------------------
            //  先把之前起的都停掉（也会把新端口杀掉）
            // ---------------------------------------------
            StopScan();

            // ---------------------------------------------
            //  启动新端口扫描线程（54623）
            // ---------------------------------------------
            _deviceScanThread_new = new Thread(new ParameterizedThreadStart(DoScan_new));
            _deviceScanThread_new.IsBackground = true;
            // Binding happens on the new thread, so a bind failure is only logged there and is
            // never reported to the caller of StartScan.
            _deviceScanThread_new.Start();

            // 并发获取信息服务
            NormalSingleton<XxControllerInfoService>.Instance.StartService();
        }

        /// <summary>
        /// Aborts each live scan thread and closes each UDP client, clearing the fields so that
        /// StartScan can run again. It then stops the info service and clears IsServiceStarted.
        /// When nothing is running, it only stops that service and clears the flag.
        /// </summary>
        public void StopScan()
        {
            if (_deviceScanThread != null && _deviceScanThread.IsAlive)
            {
                _deviceScanThread.Abort();
                _deviceScanThread = null;
            }
            if (_udpServer != null)
            {
                _udpServer.Close();
                _udpServer = null;
            }

            // -----------------------------------------
            //   新协议扫描端口 54623 (停止)
            // -----------------------------------------
            if (_deviceScanThread_new != null && _deviceScanThread_new.IsAlive)
            {
                _deviceScanThread_new.Abort();
                _deviceScanThread_new = null;
            }

            if (_udpServer_new != null)
            {
                // If the scan thread is still waiting in Receive, closing the client makes that
                // call throw, and the socket or disposed handler in the loop ends the thread.
                _udpServer_new.Close();
                _udpServer_new = null;
            }
            // 并发获取信息服务
            NormalSingleton<XxControllerInfoService>.Instance.StopService();

            IsServiceStarted = false;
        }
        /// <summary>
        /// Binds the listening socket and then receives announcements until the socket fails or is
        /// closed. On a bind failure it logs and returns, leaving IsServiceStarted false.
        /// </summary>
        void DoScan_new(object obj)
        {
            LogHelper.WriteLog(new MsgInfo()
            {
                Caption = "XxControllerScanService.DoScan_new Start",
                ErrLevel = ErrLevel.Debug
            });
            try
            {
                // 绑定到 0.0.0.0 确保监听所有接口（包括回环）
                System.Net.IPAddress ip = System.Net.IPAddress.Parse("0.0.0.0");
                System.Net.IPEndPoint endPoint = new System.Net.IPEndPoint(ip, ScanPort_new);
                System.Net.Sockets.Socket socket = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Dgram, System.Net.Sockets.ProtocolType.Udp);
                // Non-exclusive use together with ReuseAddress lets the bind succeed even if
                // another socket already holds the port, unless that socket claimed it
                // exclusively.
                socket.ExclusiveAddressUse = false;
                socket.SetSocketOption(System.Net.Sockets.SocketOptionLevel.Socket, System.Net.Sockets.SocketOptionName.ReuseAddress, true);
                // 尝试启用 IP_PACKETINFO
                try
                {
                    // Packet information is optional; if the platform rejects the option, the
                    // error is only logged and binding continues.
                    socket.SetSocketOption(System.Net.Sockets.SocketOptionLevel.IP, System.Net.Sockets.SocketOptionName.PacketInformation, true);
                }
                catch (Exception ex)
                {
                    LogHelper.WriteLog("XxControllerScanService.DoScan_new", ex, ErrLevel.None, PathEnum.File);
                }
                socket.Bind(endPoint);
                // The UdpClient takes over the already bound socket so that Receive reads port
                // 54623; the started flag is set only once this point is reached.
                _udpServer_new = new UdpClient();
                _udpServer_new.Client = socket;
                IsServiceStarted = true;
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                // 详细的 SocketException 错误处理
                string caption = "XxControllerScanService.DoScan_new";
                // A bind failure produces two log entries: first the raw error with its stack
                // trace, then a readable message chosen from the socket error code.
                string errorMsg = string.Format("绑定端口 {0} 失败，错误代码: {1}，错误信息: {2}\n{3}", 
                    ScanPort_new, ex.SocketErrorCode, ex.Message, ex.StackTrace);
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = caption,
                    Content = errorMsg,
                    ErrLevel = ErrLevel.None
                });

                // 根据错误代码提供友好的错误提示
                string friendlyMsg = "";
                // Example: when another program holds the port exclusively, the code is
                // AddressAlreadyInUse and the message asks the user to close that program. Codes
                // not listed fall to generic text carrying the message and the code.
                switch (ex.SocketErrorCode)
                {
                    case System.Net.Sockets.SocketError.AccessDenied:
                        friendlyMsg = string.Format(
                            "端口 {0} 绑定失败：访问被拒绝。\n\n" +
                            "可能的原因：\n" +
                            "1. 防火墙已阻止该端口\n" +
                            "2. 需要管理员权限\n" +
                            "3. 端口被系统保留\n\n" +
                            "建议：请检查防火墙设置，确保允许程序使用端口 {1}，或尝试以管理员身份运行程序。",
                            ScanPort_new, ScanPort_new);
                        break;
                    case System.Net.Sockets.SocketError.AddressAlreadyInUse:
                        friendlyMsg = string.Format(
                            "端口 {0} 已被占用，请关闭占用该端口的程序后重试。",
                            ScanPort_new);
                        break;
                    case System.Net.Sockets.SocketError.AddressFamilyNotSupported:
                        friendlyMsg = string.Format(
                            "端口 {0} 绑定失败：不支持的地址族。",
                            ScanPort_new);
                        break;
                    case System.Net.Sockets.SocketError.AddressNotAvailable:
                        friendlyMsg = string.Format(
                            "端口 {0} 绑定失败：地址不可用，请检查网络配置。",
                            ScanPort_new);
                        break;
                    case System.Net.Sockets.SocketError.NetworkUnreachable:
                        friendlyMsg = string.Format(
                            "端口 {0} 绑定失败：网络不可达，请检查网络连接。",
                            ScanPort_new);
                        break;
                    default:
                        friendlyMsg = string.Format(
                            "端口 {0} 绑定失败：{1}\n错误代码: {2}",
                            ScanPort_new, ex.Message, ex.SocketErrorCode);
                        break;
                }
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "XxControllerScanService.DoScan_new",
                    Content = friendlyMsg,
                    ErrLevel = ErrLevel.None
                });
                // The bind failed, so the thread ends here and the receive loop never runs.
                IsServiceStarted = false;
                return;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "XxControllerScanService.DoScan_new",
                    Content = string.Format("绑定端口 {0} 失败，{1}\n{2}", 
                        ScanPort_new, ex.Message, ex.StackTrace),
                    ErrLevel = ErrLevel.None
                });
                // Any other failure during setup also ends the thread without receiving.
                IsServiceStarted = false;
                return;
            }

            // Each pass handles one datagram. Every pass ends with a 100 ms pause in the finally
            // block, including skipped packets and the pass that breaks out.
            while (true)
            {
                try
                {
                    // Receive blocks until a datagram arrives, then replaces endpoint with the
                    // sender's address and port.
                    IPEndPoint endpoint = new IPEndPoint(IPAddress.Any, 1);
                    byte[] sRecvBuff = _udpServer_new.Receive(ref endpoint);

                    // 数据校验：检查数据包是否有效
                    if (sRecvBuff == null || sRecvBuff.Length == 0)
                    {
                        continue;
                    }

                    string recvBuff;
                    try
                    {
                        recvBuff = Encoding.UTF8.GetString(sRecvBuff);
                    }
                    catch (Exception ex)
                    {
                        LogHelper.WriteLog("XxControllerScanService.DoScan_new", ex, ErrLevel.None, PathEnum.File);
                        continue;
                    }

                    // Json反序列化
                    Dictionary<string, object> objRecv;
                    // The payload must be a JSON object; if parsing gives null the packet is
                    // dropped, and if the parser throws, the general handler below logs it and the
                    // loop goes on.
                    objRecv = Nova.SampleFrameWork.Utilities.JsonUtils.ToObject<
                        Dictionary<string, object>
                    >(recvBuff);

                    if (objRecv == null)
                    {
                        continue;
                    }

                    // 检查是否包含必要的字段
                    if (!objRecv.ContainsKey("data") || objRecv["data"] == null)
                    {
                        // A packet without a non-null "data" member is ignored.
                        continue;
                    }

                    // 获取应答信息
                    XxDeviceInfo[] deviceInfoArr;
                    // The "data" value is turned back into text and parsed a second time as an
                    // array of device records, so it must hold a JSON array; a null or empty
                    // result drops the packet.
                    deviceInfoArr = Nova.SampleFrameWork.Utilities.JsonUtils.ToObject<
                        XxDeviceInfo[]
                    >(objRecv["data"].ToString());

                    // 数据校验：检查反序列化后的数据是否有效
                    if (deviceInfoArr == null || deviceInfoArr.Length == 0)
                    {
                        continue;
                    }

                    // 添加源IP地址
                    foreach (var item in deviceInfoArr)
                    {
                        if (item != null)
                        {
                            item.Ip = endpoint.Address.ToString();
                        }
                    }

                    // Additions go through the shared static lock; the manager then adds only IPs
                    // it does not hold yet.
                    lock (lockobj)
                    {
                        // 添加到设备信息管理器
                        NormalSingleton<XxDeviceInfoManagerService>.Instance.AddDeviceInfos(deviceInfoArr);
                    }
                }
                catch (System.Net.Sockets.SocketException ex)
                {
                    // A socket error ends the loop and the thread and leaves IsServiceStarted
                    // false; scanning resumes only after another StartScan.
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "XxControllerScanService.DoScan_new",
                        Content = "网络错误，线程退出: " + ex.Message + "\n" + ex.StackTrace,
                        ErrLevel = ErrLevel.None
                    });
                    IsServiceStarted = false;
                    break;
                }
                catch (ObjectDisposedException)
                {
                    // Raised when StopScan has closed the client while this thread still uses it;
                    // this is the normal way the loop ends on shutdown.
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "XxControllerScanService.DoScan_new",
                        Content = "UDP客户端已关闭，线程退出",
                        ErrLevel = ErrLevel.Debug
                    });
                    IsServiceStarted = false;
                    break;
                }
                catch (Exception ex)
                {
                    // Any other error affects only the current packet: it is logged and receiving
                    // continues.
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "XxControllerScanService.DoScan_new",
                        Content = "处理数据包时出错: " + ex.Message + "\n" + ex.StackTrace,
                        ErrLevel = ErrLevel.Error
                    });
                }
                finally
                {
                    // Limits handling to about ten datagrams a second; datagrams arriving in the
                    // meantime wait in the socket's receive buffer.
                    Thread.Sleep(100);
                }
            }
        }
    }
}
