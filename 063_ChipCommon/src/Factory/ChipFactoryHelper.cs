/*
 * Finds chip plugin assemblies in per-chip folders under ConstValue.ChipDllPath, caches them by
 * path in the shared CommonConstValue.loadedAssemblies dictionary, and builds chip objects from
 * them, either as fresh instances or by deserializing JSON. Inside an assembly, RetrunFrequency
 * picks a type through its ChipPluginAttribute, matching either a field-frequency version
 * (FreVerionEnum) or the IsSupportFrequency flag. GetChipByJson is the fullest path: it chooses
 * the version from the receiver card held in CommonConstValue.Instance, deserializes, may reset
 * parameters, then fills the decode-chip list, the back-panel extend data and the main
 * UserControl. Other members report which versions a chip supports, using the ArrayChipMarker chip
 * list or a scan-card JSON file. Many methods read and write CommonConstValue.Instance, so most
 * calls need its ReceiverCardInstance set first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Nova.SelnoTor.Plugins.ChipsLoader;
using Common.Log;
using Common.Params;
using Common.Public.Enums;
using Commom.Helper;
using ChipCommon.Attributes;
using ChipCommon.Enums;
using ChipCommon.Helper;
using ChipCommon.Instances;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using LangStrResource;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ScanBoard;
using Nova.ProductPlatform.Common.Helper;
using Nova.SampleFrameWork.Utilities;
using Nova.SampleFrameWork.Utilities.Helper;
using Controls.MessageBox;
using System.Runtime.Remoting.Messaging;
using System.Windows.Controls.Primitives;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Nova.Base.SplashToWPF;

namespace ChipCommon.Factory
{
    /// <summary>
    /// 芯片数据简易版工厂
    /// </summary>
    public class ChipFactoryHelper
    {
        /// <summary>
        /// 新建用户控制基类
        /// </summary>
        /// <param name="chipName"></param>
        /// <param name="transferState"></param>
        /// <returns></returns>
        public static IChipUserControl CreateUserControl(string chipName, string codeChipName, TransferState transferState, out bool isLoadSucceed, bool isLCT = false)
        {
            // Logs the LCT flag on entry, so log lines show which of the two user controls was
            // requested.
            LogHelper.WriteLog("ChipFactoryHelper.CreateUserControl", $"CreateUserControl_start：{isLCT}");
            // Starts as false and becomes true only when Init reports success, so every early
            // failure path reports a failed load.
            isLoadSucceed = false;
            // WPF code needs an Application object; when this runs from a non-WPF host,
            // constructing one makes it Application.Current for later dispatcher and resource use.
            if (System.Windows.Application.Current == null)
            {
                var app = new System.Windows.Application();
            }

            // Hides the virtual R column in the shared settings before any chip UI is built; every
            // public loader below starts with this same reset.
            CommonConstValue.Instance.IsShowVirtualRColunm = Visibility.Collapsed;
            //加载芯片插件模块
            var chipDllPath = string.Format("{0}\\Nova.SelnoTor.Plugins.ChipCommonUI.dll", ConstValue.BasePath);
            // LoadFrom loads the common chip UI assembly from the program's base folder and throws
            // if that file is absent.
            var assembly = Assembly.LoadFrom(chipDllPath);
            // Stays null when the type name is not found or the created object does not implement
            // IChipUserControl, because the "as" cast yields null.
            IChipUserControl chipUserControl=null;
            // The flag only chooses between two type names in the same assembly; both paths then
            // go through the same Init call.
            if (isLCT)
            {
                chipUserControl = assembly.CreateInstance("Nova.SelnoTor.Plugins.ChipCommon.UC_FrequencyCommon_LCT") as IChipUserControl;
            }
            else 
            {
                chipUserControl = assembly.CreateInstance("Nova.SelnoTor.Plugins.ChipCommon.UC_FrequencyCommon") as IChipUserControl;
            }
            //调用内部方法
            if (chipUserControl != null)
            {
                // Init receives both the chip name and the decode-chip name plus the transfer
                // state; its boolean becomes the out result.
                isLoadSucceed = chipUserControl.Init(chipName, codeChipName, transferState);
            }
            // Logged on every exit, including when no control could be created, so this line alone
            // does not mean the load succeeded.
            LogHelper.WriteLog(new MsgInfo() { Caption = "创建IC控件界面阶段完成",  ErrLevel = ErrLevel.MidLevelOperation });
            return chipUserControl;
        }

        /// <summary>
        /// 获取发送卡数据芯片
        /// </summary>
        /// <param name="chipType"></param>
        /// <param name="freVerionEnum"></param>
        /// <returns></returns>
        public static IChipCommon GetChip(string chipType, FreVerionEnum freVerionEnum)
        {
            // Logs the requested chip and version before the name is mapped to its logical form.
            LogHelper.WriteLog("ChipFactoryHelper.GetChip", $"GetChip_start:{chipType}-{freVerionEnum}");

            //根据芯片名称获取芯片程序集
            CommonConstValue.Instance.IsShowVirtualRColunm = Visibility.Collapsed;
            // The real chip name becomes a logical name, which names the "<logical>_Dic" folder;
            // every .dll inside it is a candidate plugin.
            chipType = ChipNameHelper.ChipRealNameToLogicalName(chipType);
            var dllPath = ConstValue.ChipDllPath + "\\" + chipType + "_Dic";
            var dlls = FileHelper.GetAllFilePath(dllPath).Where(x => x.EndsWith(".dll"));
            // Count() runs the lazy Where over the folder listing; with no DLLs the user sees a
            // not-found message and the caller gets null.
            if (dlls.Count() == 0)
            {
                NovaMessageBox.Show(LangStrResource.ModeBase.GetLangStrEx("提示", "CabinetStr_Tip"), LangStrResource.ModeBase.GetLangStrEx("芯片不存在，请检查芯片列表", "Cabinet_ChipNotExist"), MessageBoxButton.OKCancel);
                LogHelper.WriteLog("ChipFactoryHelper.GetChip", "GetChip_return_dllNotFound");
                return null;
            }

            // ReturnNewVersionIndex returns 0, so the first DLL in the order
            // FileHelper.GetAllFilePath yields is always chosen.
            var path = dlls.ToList()[ReturnNewVersionIndex(dlls.ToArray())];

            byte[] buffer = null;
            Assembly assembly;
            // The assembly is built from the file's bytes and cached by path. Each byte load
            // produces a separate Assembly with its own Type identities, so the cache keeps every
            // later call for this path on the same assembly and types.
            if (!CommonConstValue.loadedAssemblies.ContainsKey(path))
            {
                buffer = File.ReadAllBytes(path);
                assembly = Assembly.Load(buffer);
                CommonConstValue.loadedAssemblies[path] = assembly;
            }

            // Read back from the cache on both paths, so a previously loaded assembly is reused
            // without touching the file.
            assembly = CommonConstValue.loadedAssemblies[path];

            //根据场频版本获取芯片信息
            var type = RetrunFrequency(assembly, freVerionEnum, null);
            // No type means the plugin has no class for this version; this is only logged, with no
            // message box, and null is returned.
            if (type == null)
            {
                MsgInfo msgInfo = new MsgInfo();
                // string.Join receives a single Assembly here, so the caption holds that
                // assembly's display name.
                msgInfo.Caption = "序列化芯片对象为空：" + string.Join(", ", CommonConstValue.loadedAssemblies[path]);

                msgInfo.ErrLevel = ErrLevel.MidLevelOperation;
                LogHelper.WriteLog(msgInfo);
                return null;
            }
            // The type came from RetrunFrequency, so it carries ChipPluginAttribute, and indexing
            // [0] on the instance's attributes finds it.
            var iChip = assembly.CreateInstance(type.FullName) as IChipCommon;

            iChip.ChipPlugin = iChip.GetType().GetCustomAttributes(typeof(ChipPluginAttribute), false)[0] as ChipPluginAttribute;
            // MainFrmDllFullName has the form "<dll under BasePath>,<type full name>"; for example
            // "A.dll,N.Main" loads BasePath\A.dll and creates N.Main as the chip's main window
            // control.
            var paths2 = iChip.ChipPlugin.MainFrmDllFullName.Split(',');
            var dllPath2 = ConstValue.BasePath + "\\" + paths2[0];
            iChip.MainWindow = Assembly.LoadFrom(dllPath2).CreateInstance(paths2[1]) as UserControl;
            LogHelper.WriteLog("ChipFactoryHelper.GetChip", "GetChip_end");
            return iChip;
        }


        /// <summary>
        /// 通过JSON获取发送卡数据芯片
        /// </summary>
        /// <param name="json"></param>
        /// <param name="chipType"></param>
        /// <param name="codeChipType"></param>
        /// <param name="allowTip"></param>
        /// <returns></returns>
        public static IChipCommon GetChipByJson(string json, string chipType, string codeChipType, bool allowTip = true)
        {
            // Logs both the main chip type and the decode-chip type, since both are resolved in
            // this call.
            LogHelper.WriteLog("ChipFactoryHelper.GetChipByJson", "GetChipByJson_start:" + chipType + "-" + codeChipType);
            //根据芯片名称获取芯片程序集
            CommonConstValue.Instance.IsShowVirtualRColunm = Visibility.Collapsed;
            // Same folder lookup as GetChip: the logical name picks "<logical>_Dic" under the chip
            // DLL path.
            chipType = ChipNameHelper.ChipRealNameToLogicalName(chipType);
            var dllPath = ConstValue.ChipDllPath + "\\" + chipType + "_Dic";
            var dlls = FileHelper.GetAllFilePath(dllPath).Where(x => x.EndsWith(".dll"));
            if (dlls.Count() == 0)
            {
                // allowTip lets batch callers get a null without any dialog; the log line below is
                // written either way.
                if (allowTip)
                {
                    NovaMessageBox.Show(LangStrResource.ModeBase.GetLangStrEx("芯片不存在，请检查芯片列表", "Cabinet_ChipNotExist"), NovaMessageBoxImage.Error);
                }
                LogHelper.WriteLog("ChipFactoryHelper.GetChipByJson", "GetChipByJson_return_dllNotFound");
                return null;
            }

            // RetrurnIndexByVersion ignores the card's ChipVersion and returns 0, so the first DLL
            // in the folder is used.
            var path = dlls.ToList()[RetrurnIndexByVersion(dlls.ToArray(), CommonConstValue.Instance.ReceiverCardInstance.ChipVersion)];

            byte[] buffer = null;
            Assembly assembly;
            // Same load-once cache as the other loaders; the assembly stays registered under this
            // path until ClearDicDll removes the key.
            if (!CommonConstValue.loadedAssemblies.ContainsKey(path))
            {
                buffer = File.ReadAllBytes(path);
                assembly = Assembly.Load(buffer);
                CommonConstValue.loadedAssemblies[path] = assembly;
            }


            assembly = CommonConstValue.loadedAssemblies[path];
            // The type is chosen in this order: an explicit FreqVersion on the receiver card;
            // otherwise, when IsVsFreqMode is set, the version read from the first ChipList entry;
            // and as a last resort the chip's support flag from GetIsSupportFrequency.
            Type type = null;

            if (CommonConstValue.Instance.ReceiverCardInstance.FreqVersion != null)
            {
                type = RetrunFrequency(assembly, (FreVerionEnum)CommonConstValue.Instance.ReceiverCardInstance.FreqVersion, null);
            }
            else if (CommonConstValue.Instance.ReceiverCardInstance.IsVsFreqMode != null)
            {

                // Returns None when ChipList is empty or holds no recognised VsFreqVersion, in
                // which case the IsVsFreqMode flag is used to match the type instead.
                var freqVersion = GetFrequeencyVersionFromJson(CommonConstValue.Instance.ReceiverCardInstance);
                if (freqVersion == FreVerionEnum.None)
                {
                    //关于一致性测试 会把IsVsFreqMode赋值，当时在配置文件上，芯片式关闭场频自适应，
                    //ChipList里面其实就一个信息，会导致找不到这个芯片对于的程序集，导致异常，所以遇到这种情况，就用新特性来指定
                    type = RetrunFrequency(assembly, FreVerionEnum.None, CommonConstValue.Instance.ReceiverCardInstance.IsVsFreqMode);
                }
                else
                {
                    // Writes the version found in the JSON back onto the receiver card, so later
                    // loads take the explicit-FreqVersion branch.
                    CommonConstValue.Instance.ReceiverCardInstance.FreqVersion = freqVersion;
                    type = RetrunFrequency(assembly, (FreVerionEnum)CommonConstValue.Instance.ReceiverCardInstance.FreqVersion, null);
                }
            }

            // Also reached when neither FreqVersion nor IsVsFreqMode is set. GetIsSupportFrequency
            // reads the cache entry for this folder, which was filled just above.
            if (type == null)
            {
                //找不到场频版本，新版本以特性，找当前场频版本对应的特性
                type = RetrunFrequency(assembly, FreVerionEnum.None, GetIsSupportFrequency(chipType));
            }

            //有时候还找不到，这时候会导致错误发生在反序列化的地方
            if (type == null)
            {
                //芯片模型文件
                LogHelper.WriteLog(new MsgInfo() { Caption = "GetChipByJson - Type为null", Content = $"芯片类型: {chipType}\n无法找到匹配的场频版本\nFreqVersion: {CommonConstValue.Instance.ReceiverCardInstance.FreqVersion}", ErrLevel = ErrLevel.MustOperated });
                // The error is always logged with the chip type and FreqVersion; the dialog
                // appears only when tips are allowed.
                if (allowTip)
                {
                    NovaMessageBox.Show(LangStrResource.ModeBase.GetLangStrEx(chipType + "未找到匹配的场频版本", "Cabinet_ChipNotFreqVersionExist"), NovaMessageBoxImage.Error);
                }
                return null;
            }

            // Stays null if deserialization fails; the null check after the try block turns that
            // into a null return.
            IChipCommon chipCommon = null;
            // Counts the fields FromJsonSafe could not read. Zero means a clean read; any positive
            // value triggers the reset question below.
            int errorFieldCount = 0;

            try
            {
                LogHelper.WriteLog(new MsgInfo() { Caption = "GetChipByJson - 开始反序列化",  Content = $"芯片类型: {chipType}\nType: {type.Name}\nJSON长度: {json?.Length ?? 0}", ErrLevel = ErrLevel.MidLevelOperation });
                
                // The target type is known only at run time, so the generic
                // FromJsonSafe<T>(string, ref int) is found by exact signature and closed over the
                // chosen type with MakeGenericMethod.
                var jsonHelperType = typeof(Commom.Helper.JsonHelper);
                var fromJsonSafeMethod = jsonHelperType.GetMethod("FromJsonSafe", new Type[] { typeof(string), typeof(int).MakeByRefType() });
                if (fromJsonSafeMethod != null)
                {
                    var genericMethod = fromJsonSafeMethod.MakeGenericMethod(type);
                    // Reflection writes a ref argument back into the args array, not into the
                    // local, so the count is read from args[1] after Invoke.
                    var args = new object[] { json, errorFieldCount };
                    chipCommon = genericMethod.Invoke(null, args) as IChipCommon;
                    errorFieldCount = (int)args[1];
                    // The log level follows the outcome: MustOperated when the result is null,
                    // Warning when some fields failed, otherwise MidLevelOperation.
                    LogHelper.WriteLog(new MsgInfo() { Caption = "GetChipByJson - 反序列化完成",  Content = $"结果: {(chipCommon != null ? "成功" : "失败")}\n错误字段数: {errorFieldCount}\nFrequencyDefaults数量: {chipCommon?.FrequencyDefaults?.Count ?? 0}\n", ErrLevel = chipCommon != null ? (errorFieldCount > 0 ? ErrLevel.Warning : ErrLevel.MidLevelOperation) : ErrLevel.MustOperated });

                    // Some fields in the cabinet JSON did not fit this chip type. Without tips the
                    // partly read object is kept as is; with tips the user may choose to reset.
                    if (errorFieldCount > 0)
                    {
                        if (allowTip)
                        {
                            string strTitle = LangStrResource.ModeBase.GetLangStrEx("提示", "Lib_tips");
                            string strMsg = LangStrResource.ModeBase.GetLangStrEx(
                                "箱体文件与当前软件版本不兼容，IC参数存在异常，请确认是否重置IC参数？",
                                "Cabinet_ChipVersionHaveUpdated");
                            string strbtnok = LangStrResource.ModeBase.GetLangStrEx("重置参数", "Cabinet_ChipResetParam");
                            string strbtnno = LangStrResource.ModeBase.GetLangStrEx("暂不重置", "Cabinet_ChipKeepParam");

                            // A true result means the reset button was chosen; either answer goes
                            // on to show the loading splash.
                            var result = NovaMessageBox.Show(strTitle, strMsg ,strbtnok, strbtnno);

                            // The wait splash opens after the dialog whatever the answer and is
                            // not closed in this method, so the caller owns closing it.
                            Splasher.Show(typeof(WaitWindow), true, null);
                            Splasher.Status = LangStrResource.ModeBase.GetLangStrEx("正在加载箱体信息...", "CabinetStr_LoadingBoxInfo");

                            // The reset replaces the deserialized object with a new instance. If
                            // creating that instance fails, chipCommon is null and the method
                            // later returns null.
                            if (result)
                            {
                                try
                                {
                                    //重新创建新的芯片实例使用nrf文件的默认参数
                                    chipCommon = assembly.CreateInstance(type.FullName) as IChipCommon;
                                    if (chipCommon != null)
                                    {
                                        // FirstOrDefault leaves ChipPlugin null when the attribute
                                        // is missing, which leads to the failure log below instead
                                        // of an exception.
                                        chipCommon.ChipPlugin = chipCommon.GetType().GetCustomAttributes(typeof(ChipPluginAttribute), false).FirstOrDefault() as ChipPluginAttribute;
                                        if (chipCommon.ChipPlugin != null)
                                        {
                                            // Uses the driver chip type of the first module to
                                            // pick a fourth-generation receiver card template
                                            // whose constant data supplies default register
                                            // values.
                                            int driverChipType = CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType;
                                            var scanBoard = FourthChipLoader.GetFourthGenerationReceiverCard(ModuleChipTypeHelpher.Parse(driverChipType));
                                            if (scanBoard != null)
                                            {
                                                 // Register groups, capability and decode parameters
                                                 // of the template are copied onto the current
                                                 // receiver card before InitParam runs on the new
                                                 // chip.
                                                 CommonConstValue.Instance.ReceiverCardInstance.ConstData.ChipRegisterGroups= scanBoard.ConstData.ChipRegisterGroups;
                                                 CommonConstValue.Instance.ReceiverCardInstance.ConstData.CapabilityParam = scanBoard.ConstData.CapabilityParam;
                                                    CommonConstValue.Instance.ReceiverCardInstance.ConstData.DecodeParam= scanBoard.ConstData.DecodeParam;
                                                    chipCommon.InitParam(TransferState.Add);

                                                //用nrf里面的值给每个寄存器的rgb重新赋值
                                                if (chipCommon.Register != null && chipCommon.Register.Count > 0)
                                                {
                                                    // For each register model, register j takes R, G, B
                                                    // and V from template group j, up to the shorter of
                                                    // the two lengths; with 16 registers and 12 groups,
                                                    // registers 0 to 11 are set and 12 to 15 keep their
                                                    // InitParam values. V comes from the group's VRed.
                                                    for (int i = 0; i < chipCommon.Register.Count; i++)
                                                    {
                                                        if (chipCommon.Register[i]?.Registers != null && chipCommon.Register[i].Registers.Count > 0)
                                                        {
                                                            var regValueGroups = scanBoard.ConstData.ChipRegisterGroups;
                                                            int minCount = Math.Min(chipCommon.Register[i].Registers.Count, regValueGroups.Length);
                                                            for (int j = 0; j < minCount; j++)
                                                            {
                                                                chipCommon.Register[i].Registers[j].R = regValueGroups[j].Red;
                                                                chipCommon.Register[i].Registers[j].G = regValueGroups[j].Green;
                                                                chipCommon.Register[i].Registers[j].B = regValueGroups[j].Blue;
                                                                chipCommon.Register[i].Registers[j].V = regValueGroups[j].VRed;
                                                            }
                                                        }
                                                    }
                                                }
                                                // Clearing CodeChipList makes the decode-chip step
                                                // below build one fresh decode chip per
                                                // FrequencyDefaults entry instead of reading old
                                                // ones.
                                                chipCommon.CodeChipList = null;
                                                // Merges CardParam and registers from the previous
                                                // chip object in CommonConstValue.Instance.IChip; if
                                                // that object yields any registers, they replace the
                                                // ones just set from the template.
                                                ChipToChipList(chipCommon, CommonConstValue.Instance.IChip);
                                                
                                                // After a reset the card's FreqVersion follows the
                                                // version declared on the new instance's plugin
                                                // attribute.
                                                CommonConstValue.Instance.ReceiverCardInstance.FreqVersion = chipCommon.ChipPlugin.VsFreqVersion;
                                                LogHelper.WriteLog(new MsgInfo() { Caption = "GetChipByJson - IC参数重置成功（已从nrf文件读取默认参数）", Content = $"错误字段数: {errorFieldCount}\n已从nrf文件读取默认参数并应用\nFrequencyDefaults数量: {chipCommon.FrequencyDefaults?.Count ?? 0}\nRegister数量: {chipCommon.Register?.Count ?? 0}",  ErrLevel = ErrLevel.MidLevelOperation  });
                                            }
                                            else
                                            {
                                                //无法获取nrf默认参数
                                                chipCommon.InitParam(TransferState.Add);
                                                // With no template, InitParam alone supplies the
                                                // defaults, and the same merge and version update
                                                // follow.
                                                chipCommon.CodeChipList = null;
                                                ChipToChipList(chipCommon, CommonConstValue.Instance.IChip);
              
                                                CommonConstValue.Instance.ReceiverCardInstance.FreqVersion = chipCommon.ChipPlugin.VsFreqVersion;
                                                LogHelper.WriteLog(new MsgInfo() { Caption = "GetChipByJson - IC参数重置（无法获取nrf默认参数，使用默认初始化）", Content = $"错误字段数: {errorFieldCount}\n无法获取nrf文件默认参数，使用默认初始化方式", ErrLevel = ErrLevel.Warning });
                                            }
                                        }
                                        else
                                        {
                                            LogHelper.WriteLog(new MsgInfo() { Caption = "GetChipByJson - IC参数重置失败", Content = $"错误字段数: {errorFieldCount}\nChipPlugin属性为null，无法重置参数", ErrLevel = ErrLevel.MustOperated  });
                                        }
                                    }
                                    else
                                    {
                                        LogHelper.WriteLog(new MsgInfo() { Caption = "GetChipByJson - IC参数重置失败", Content = $"错误字段数: {errorFieldCount}\n创建新的IC实例失败，无法重置参数",  ErrLevel = ErrLevel.MustOperated });
                                    }
                                }
                                catch (Exception InnernEx)
                                {
                                    // Errors inside the reset are logged and swallowed, so the
                                    // method goes on with whatever chipCommon holds at that point.
                                    LogHelper.WriteLog(new MsgInfo() { Caption = "GetChipByJson - IC参数重置失败", Content = $"错误字段数: {errorFieldCount}\n重置异常: {InnernEx.Message}\n堆栈跟踪: {InnernEx.StackTrace}", ErrLevel = ErrLevel.MustOperated   });
                                }
                                LogHelper.WriteLog(new MsgInfo() { Caption = "GetOldChipByJson - 反序列化完成（有警告）,用户选择重置IC参数", Content = $"错误字段数: {errorFieldCount}\n", ErrLevel = ErrLevel.Warning });
                            }
                        }
                        // Written whenever fields failed, whether or not a reset was offered or
                        // chosen.
                        LogHelper.WriteLog(new MsgInfo() { Caption = "GetOldChipByJson - 反序列化完成（有警告）", Content = $"错误字段数: {errorFieldCount}\n", ErrLevel = ErrLevel.Warning });
                    }
                }
                else
                {
                    //FromJsonSafe方法找不到，回退到普通FromJson
                    LogHelper.WriteLog(new MsgInfo() { Caption = "GetChipByJson - FromJsonSafe方法不存在",  Content = "回退使用普通FromJson方法",ErrLevel = ErrLevel.Warning });
                    // The plain FromJson has no error count, so errorFieldCount stays 0 and the
                    // reset prompt never appears on this path.
                    fromJsonSafeMethod = jsonHelperType.GetMethod("FromJson");
                    var genericMethod = fromJsonSafeMethod.MakeGenericMethod(type);
                    chipCommon = genericMethod.Invoke(null, new object[] { json }) as IChipCommon;
                }
            }
            catch (Exception InnerEx)
            {
                // Any deserialization exception that escapes ends the load with null after logging
                // the type and inner message.
                LogHelper.WriteLog(new MsgInfo() { Caption = "GetChipByJson - 反序列化异常",  Content = $"Type: {type.FullName}\n异常: {InnerEx.Message}\n内部异常: {InnerEx.InnerException?.Message}\n堆栈跟踪: {InnerEx.StackTrace}\n", ErrLevel = ErrLevel.MustOperated  });
                return null;
            }

            if (chipCommon == null)
            {
                // Reached when the deserializer or the reset returned null without throwing.
                LogHelper.WriteLog(new MsgInfo() { Caption = "GetChipByJson - chipCommon为null", Content = "反序列化返回null\n" + $"错误字段数: {errorFieldCount}\n", ErrLevel = ErrLevel.MustOperated   });
                return null;
            }
        
            //组芯片处理
            var templist = new List<object>();
            // Past the null return above, so this branch does the remaining set-up of the loaded
            // chip.
            if (chipCommon != null)
                {
                    // Saved decode chips are rebuilt one by one from their JSON with the
                    // decode-chip type; any that come back null are dropped, so the list can be
                    // shorter than the saved one.
                    if (chipCommon.CodeChipList?.Count > 0)
                    {
                        foreach (var item in chipCommon.CodeChipList)
                        {
                            var codchip = CodeChipFactoryHelper.GetChipByJson(item.ToJson(), codeChipType);
                            if (codchip != null)
                            {
                                templist.Add(codchip);
                            }
                        }

                    }
                    else
                    {

                        // Without saved decode chips, one new decode chip per FrequencyDefaults
                        // entry is created and initialised for Add; with 3 entries, up to 3 decode
                        // chips are added.
                        for (int i = 0; i < chipCommon.FrequencyDefaults.Count; i++)
                        {
                            var codchip = CodeChipFactoryHelper.GetDecodeChip(codeChipType);
                            if (codchip != null)
                            {
                                codchip.InitParam(TransferState.Add);
                                templist.Add(codchip);
                            }
                        }

                    }

                    // The rebuilt list replaces whatever was deserialized, so its items are the
                    // factory-created decode-chip objects.
                    chipCommon.CodeChipList = templist;
                    // JSON may not carry the plugin attribute, so it is read from the runtime
                    // type; the old chip is merged and FreqVersion set only on this path.
                    if (chipCommon.ChipPlugin == null)
                    {
                        chipCommon.ChipPlugin = chipCommon.GetType().GetCustomAttributes(typeof(ChipPluginAttribute), false).FirstOrDefault() as ChipPluginAttribute;
                        ChipToChipList(chipCommon, CommonConstValue.Instance.IChip);
                        CommonConstValue.Instance.ReceiverCardInstance.FreqVersion = chipCommon.ChipPlugin.VsFreqVersion;
                    }

                    // Rebuilds the back-panel extend data for the plugin's declared version; see
                    // UpdateChipBPDataGroupExtend for which fields are kept.
                    UpdateChipBPDataGroupExtend(chipCommon, chipCommon.ChipPlugin.VsFreqVersion);
                    var paths2 = chipCommon.ChipPlugin.MainFrmDllFullName.Split(',');
                    // WPF controls belong to the thread that creates them, so the main UserControl
                    // is created through the application's dispatcher; the split path is
                    // "<dll>,<type>" as in GetChip.
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        var dllPath2 = string.Format("{0}\\{1}", ConstValue.BasePath, paths2[0]);
                        chipCommon.MainWindow = Assembly.LoadFile(dllPath2).CreateInstance(paths2[1]) as UserControl;
                    }));

                    // Registers with no IndexMsg get their numeric Index as text, for example
                    // Index 5 becomes "5", so every register has a label to show.
                    if (chipCommon.Register?.Count > 0)
                    {
                        foreach (var registerModel in chipCommon.Register)
                        {
                            registerModel.Registers?.ForEach(item =>
                            {
                                if (string.IsNullOrEmpty(item.IndexMsg))
                                {
                                    item.IndexMsg = item.Index.ToString();
                                }
                            });
                        }
                    }
            
                    // The returned chip carries its decode chips, extend data and main window.
                    LogHelper.WriteLog("ChipFactoryHelper.GetChipByJson", "GetChipByJson_end:chipCommon != null");
                    return chipCommon;
                }
                else
                {
                    LogHelper.WriteLog("ChipFactoryHelper.GetChipByJson", "GetChipByJson_end");
                    return chipCommon;
                }
            }

        /// <summary>
        /// 通过JSON获取老的格式发送卡数据芯片
        /// </summary>
        /// <param name="json"></param>
        /// <param name="chipType"></param>
        /// <returns></returns>
        public static IChipCommon GetOldChipByJson(string json, string chipType = "Chip_ICND2055")
        {
            // The default chip name is used when the caller passes only the JSON.
            LogHelper.WriteLog("ChipFactoryHelper.GetOldChipByJson", "GetOldChipByJson_start:" + chipType);
            //根据芯片名称获取芯片程序集
            CommonConstValue.Instance.IsShowVirtualRColunm = Visibility.Collapsed;

            // Same folder lookup as the other loaders, through the logical chip name.
            chipType = ChipNameHelper.ChipRealNameToLogicalName(chipType);
            var dllPath = ConstValue.ChipDllPath + "\\" + chipType + "_Dic";
            var dlls = FileHelper.GetAllFilePath(dllPath).Where(x => x.EndsWith(".dll"));
            // Unlike GetChipByJson, the not-found message here is always shown.
            if (dlls.Count() == 0)
            {
                LogHelper.WriteLog("ChipFactoryHelper.GetOldChipByJson", "dlls.Count() == 0");
                NovaMessageBox.Show(LangStrResource.ModeBase.GetLangStrEx("芯片不存在，请检查芯片列表", "Cabinet_ChipNotExist"), NovaMessageBoxImage.Error);
                return null;
            }
            // RetrurnIndexByVersion returns 0, so the first DLL is used whatever the card's
            // ChipVersion is.
            var path = dlls.ToList()[RetrurnIndexByVersion(dlls.ToArray(), CommonConstValue.Instance.ReceiverCardInstance.ChipVersion)];

            byte[] buffer = null;
            Assembly assembly;
            if (!CommonConstValue.loadedAssemblies.ContainsKey(path))
            {
                buffer = File.ReadAllBytes(path);
                assembly = Assembly.Load(buffer);
                CommonConstValue.loadedAssemblies[path] = assembly;
            }


            assembly = CommonConstValue.loadedAssemblies[path];

            Type type = null;

            // Version choice: explicit FreqVersion first, then the IsVsFreqMode flag, then the
            // chip's support flag; unlike GetChipByJson, ChipList is never parsed.
            if (CommonConstValue.Instance.ReceiverCardInstance.FreqVersion != null)
            {
                type = RetrunFrequency(assembly, (FreVerionEnum)CommonConstValue.Instance.ReceiverCardInstance.FreqVersion, null);
            }
            else if (CommonConstValue.Instance.ReceiverCardInstance.IsVsFreqMode != null)
            {
                type = RetrunFrequency(assembly, FreVerionEnum.None, CommonConstValue.Instance.ReceiverCardInstance.IsVsFreqMode);
            }
            else
            {
                type = RetrunFrequency(assembly, FreVerionEnum.None, GetIsSupportFrequency(chipType));
            }

            // Returns null with only a log line and no message box.
            if (type == null)
            {
                LogHelper.WriteLog("ChipFactoryHelper.GetOldChipByJson", "type == null");
                return null;
            }

            //老的文件内容是固定的，即固定IsSupportFrequency
            var jsonHelperType = typeof(Nova.ProductPlatform.Common.Helper.JsonHelper);
            var fromJsonMethod = jsonHelperType.GetMethod("FromJson");
            var genericMethod = fromJsonMethod.MakeGenericMethod(type);
            var oldADD = genericMethod.Invoke(null, new object[] { json }) as IChipCommon;

            LogHelper.WriteLog("ChipFactoryHelper.GetOldChipByJson", "GetOldChipByJson_end");
            return oldADD;
        }

        /// <summary>
        /// 根据芯片名字获得该芯片对应的frame帧率
        /// </summary>
        /// <returns></returns>
        public static List<FreVerionEnum> GetFrameByChipName(ChipConfig chipConfig)
        {
            LogHelper.WriteLog("ChipFactoryHelper.GetFrameByChipName", "GetFrameByChipName_start");
            // Uses the chip list, through ConvertGroupChipId, to confirm the chip code and group
            // type exist before testing plugin types.
            if (!IsChipExists(chipConfig.ChipCode, chipConfig.DriverTypePro))
            {
                LogHelper.WriteLog("ChipFactoryHelper.GetFrameByChipName", "IsChipExists is false");
                return null;
            }
            // Each supported version is appended in the order tested below, so the list always
            // runs V1.0, V2.0, V2.1, V3.0, V3.1 filtered by support, and is empty when none match.
            var listframe = new List<FreVerionEnum>();
            // Tips are off, so an unsupported version only leaves that entry out of the list.
            if (IsSupportFreVersion(new ModuleChipType(chipConfig.ChipCode), FreVerionEnum.Ver_V1_0, false))
            {
                listframe.Add(FreVerionEnum.Ver_V1_0);
            }
            if (IsSupportFreVersion(new ModuleChipType(chipConfig.ChipCode), FreVerionEnum.Ver_V2_0, false))
            {
                listframe.Add(FreVerionEnum.Ver_V2_0);
            }
            if (IsSupportFreVersion(new ModuleChipType(chipConfig.ChipCode), FreVerionEnum.Ver_V2_1, false))
            {
                listframe.Add(FreVerionEnum.Ver_V2_1);
            }
            if (IsSupportFreVersion(new ModuleChipType(chipConfig.ChipCode), FreVerionEnum.Ver_V3_0, false))
            {
                listframe.Add(FreVerionEnum.Ver_V3_0);
            }
            if (IsSupportFreVersion(new ModuleChipType(chipConfig.ChipCode), FreVerionEnum.Ver_V3_1, false))
            {
                listframe.Add(FreVerionEnum.Ver_V3_1);
            }
            LogHelper.WriteLog("ChipFactoryHelper.GetFrameByChipName", $"GetFrameByChipName_end-{listframe.Count}");
            return listframe;
        }

        /// <summary>
        /// 获取帧频版本
        /// </summary>
        /// <param name="chipType"></param>
        /// <param name="driverTypePro"></param>
        /// <param name="path"></param>
        /// <param name="driverChipVersion"></param>
        /// <param name="tip"></param>
        /// <returns></returns>
        public static List<FreVerionEnum> GetChipAndFrame(ModuleChipType chipType, byte driverTypePro, string path, string driverChipVersion, out string tip)
        {
            // tip stays empty unless a mismatch is found; the caller should show it when it is not
            // empty.
            LogHelper.WriteLog("ChipFactoryHelper.GetChipAndFrame", $"GetChipAndFrame_start:{chipType}-{driverTypePro}-{driverChipVersion}");
            tip = "";
            try
            {
                // Reads the versions listed in the scan-card file at path for this chip and group
                // type.
                var frameratelist = GetFrameRateList(chipType.ChipCode, driverTypePro, path);
                //程序库中的芯片不匹配
                if (frameratelist == null || (frameratelist != null && !frameratelist.Any()))
                {
                    tip = LangStrResource.ModeBase.GetLangStrEx("程序包支持的芯片与灯板中的芯片不匹配，请重新选择", "proNo");
                    return frameratelist;
                }

                //移除所有不支持的场频版本
                List<FreVerionEnum> removeFramerateList = new List<FreVerionEnum>();
                List<FreVerionEnum> IncludesFrames = new List<FreVerionEnum>();
                // Versions listed in the file that the chip's plugin does not support are
                // collected first and removed only after the overlap check below.
                for (int i = 0; i < frameratelist?.Count; i++)
                {
                    if (!IsSupportFreVersion(chipType, frameratelist[i], false))
                    {
                        removeFramerateList.Add(frameratelist[i]);
                    }
                }

                //获取该芯片支持的所有场频版本，排除无效的
                foreach (FreVerionEnum frameVersion in Enum.GetValues(typeof(FreVerionEnum)))
                {
                    if (frameVersion == FreVerionEnum.None) continue; // 跳过无效值
                    if (IsSupportFreVersion(chipType, frameVersion, false))
                    {
                        IncludesFrames.Add(frameVersion);
                    }
                }

                //灯板中芯片支持的场频和程序包中支持的场频无交集
                if (!frameratelist.Intersect(IncludesFrames).Any())
                {
                    tip = LangStrResource.ModeBase.GetLangStrEx("程序包中的芯片支持的场频为", "proNo2") + string.Join("，", frameratelist)
                        + "，" + LangStrResource.ModeBase.GetLangStrEx("灯板中的芯片支持场频为", "proNo3") + string.Join("，", IncludesFrames)
                        + "，" + LangStrResource.ModeBase.GetLangStrEx("无法匹配，请重新选择", "proNo4");
                }

                // After removal the result is the file's versions that the chip supports, in the
                // file's order.
                for (int i = 0; i < removeFramerateList?.Count; i++)
                {
                    frameratelist.Remove(removeFramerateList[i]);
                }

                LogHelper.WriteLog("ChipFactoryHelper.GetChipAndFrame", "GetChipAndFrame_end");
                return frameratelist;

            }
            catch (Exception ex)
            {
                // Any exception returns null and leaves tip as it was when the exception occurred.
                LogHelper.WriteLog("ChipFactoryHelper.GetChipAndFrame", "GetChipAndFrame_Exception:" + ex.Message, ErrLevel.MustOperated);
                return null;
            }
        }

        /// <summary>
        /// 是否支持场频版本
        /// </summary>
        /// <param name="chipType"></param>
        /// <param name="freVerionEnum"></param>
        /// <returns></returns>
        public static bool IsSupportFreVersion(string chipType, FreVerionEnum freVerionEnum, bool isTip = true)
        {
            LogHelper.WriteLog("ChipFactoryHelper.IsSupportFreVersion", $"IsSupportFreVersion_start:{chipType}-{freVerionEnum}");
            // The logical name picks the "<logical>_Dic" folder, as in the loaders.
            chipType = ChipNameHelper.ChipRealNameToLogicalName(chipType);
            var dllPath = ConstValue.ChipDllPath + "\\" + chipType + "_Dic";
            var dlls = FileHelper.GetAllFilePath(dllPath).Where(x => x.EndsWith(".dll"));
            if (!dlls.Any())
            {
                // Only with isTip does the user see the missing-chip message; false is returned
                // either way.
                if (isTip)
                    NovaMessageBox.Show(LangStrResource.ModeBase.GetLangStrEx("提示", "CabinetStr_Tip"), LangStrResource.ModeBase.GetLangStrEx("芯片不存在，请检查芯片列表", "Cabinet_ChipNotExist"), MessageBoxButton.OKCancel);
                LogHelper.WriteLog("ChipFactoryHelper.IsSupportFreVersion", "dlls is null");
                return false;
            }
            // ReturnNewVersionIndex returns 0, so the first DLL is tested.
            var path = dlls.ToList()[ReturnNewVersionIndex(dlls.ToArray())];

            byte[] buffer = null;
            Assembly assembly;
            // Checking support also loads and caches the assembly, so a later load for this path
            // reuses it.
            if (!CommonConstValue.loadedAssemblies.ContainsKey(path))
            {
                buffer = File.ReadAllBytes(path);
                assembly = Assembly.Load(buffer);
                CommonConstValue.loadedAssemblies[path] = assembly;
            }

            assembly = CommonConstValue.loadedAssemblies[path];
            // With version None, this returns true as soon as the assembly has any ChipPlugin
            // type.
            var type = RetrunFrequency(assembly, freVerionEnum, null);
            if (type == null)
            {
                // The message names the requested version by its Description text.
                if (isTip) NovaMessageBox.Show(
                    LangStrResource.ModeBase.GetLangStrEx("提示", "CabinetStr_Tip"),
                    string.Format(LangStrResource.ModeBase.GetLangStrEx("该芯片不支持场频自适应{0}版本,请在箱体信息界面重新选择场频版本!", "Cabinet_VersionNotMatch"), freVerionEnum.Description()),
                    MessageBoxButton.OK);
                LogHelper.WriteLog("ChipFactoryHelper.IsSupportFreVersion", "type == null");
                return false;
            }

            LogHelper.WriteLog("ChipFactoryHelper.IsSupportFreVersion", "IsSupportFreVersion_end");
            return true;

        }

        /// <summary>
        /// 获取单芯片是否存在
        /// </summary>
        /// <param name="chipName"></param>
        /// <returns></returns>
        public static bool IsChipExists(string chipName, int chipCode, bool isTip = true)
        {
            // chipName picks the plugin folder; chipCode is used only to choose which message to
            // show.
            LogHelper.WriteLog("ChipFactoryHelper.IsChipExists", $"IsChipExists_start:{chipName}-{chipCode}");
            //根据芯片名称获取芯片程序集
            chipName = ChipNameHelper.ChipRealNameToLogicalName(chipName);
            var dllPath = ConstValue.ChipDllPath + "\\" + chipName + "_Dic";
            var dlls = FileHelper.GetAllFilePath(dllPath).Where(x => x.EndsWith(".dll"));
            if (!dlls.Any())
            {
                if (isTip)
                {
                    // 检查是否是新版芯片（存在于芯片管理列表但不支持）
                    var chipLibVersions = ChipVersionHelper.GetChipVersionsByCode(chipCode);
                    if (chipLibVersions != null && chipLibVersions.Any())
                    {
                        // 是已知芯片，但不支持 - 提示更新箱体工具
                        NovaMessageBox.Show(
                            LangStrResource.ModeBase.GetLangStrEx("不支持该芯片版本，无法操作!", "ChipLib_NotExistCurrentChip"),
                            NovaMessageBoxImage.Error);
                        LogHelper.WriteLog("ChipFactoryHelper.IsChipExists", "IsChipExists_return_unsupportedVersion");
                        return false;
                    }

                    // 不是已知芯片
                    NovaMessageBox.Show(LangStrResource.ModeBase.GetLangStrEx("芯片不存在，请检查芯片列表", "Cabinet_ChipNotExist"), NovaMessageBoxImage.Error);
                }
                LogHelper.WriteLog("ChipFactoryHelper.IsChipExists", "IsChipExists_return_dllNotFound");
                return false;
            }
            // The first path of a non-empty listing is checked next.
            var path = dlls.ToList()[ReturnNewVersionIndex(dlls.ToArray())];

            // An empty path gets the same two-way message and false result as a missing folder.
            if (string.IsNullOrEmpty(path))
            {
                if (isTip)
                {
                    // 检查是否是新版芯片（DLL文件路径为空但芯片在芯片管理列表中）
                    var chipLibVersions = ChipVersionHelper.GetChipVersionsByCode(chipCode);
                    if (chipLibVersions != null && chipLibVersions.Any())
                    {
                        // 是已知芯片，但不支持 - 提示更新箱体工具
                        NovaMessageBox.Show(
                            LangStrResource.ModeBase.GetLangStrEx("不支持该芯片版本，无法操作!", "ChipLib_NotExistCurrentChip"),
                            NovaMessageBoxImage.Error);
                        LogHelper.WriteLog("ChipFactoryHelper.IsChipExists", "IsChipExists_return_unsupportedVersion");
                        return false;
                    }

                    // 不是已知芯片
                    NovaMessageBox.Show(LangStrResource.ModeBase.GetLangStrEx("芯片不存在，请检查芯片列表", "Cabinet_ChipNotExist"), NovaMessageBoxImage.Error);
                }
                LogHelper.WriteLog("ChipFactoryHelper.IsChipExists", "IsChipExists_return_dllEmpty");
                return false;
            }

            LogHelper.WriteLog("ChipFactoryHelper.IsChipExists", "IsChipExists_end");
            return true;

        }

        /// <summary>
        /// 获取芯片是否存在 - 仅根据芯片类型判断（忽略组类型）
        /// </summary>
        /// <param name="driverChipType">驱动IC类型</param>
        /// <param name="driverTypePro">IC芯片组的组类型</param>
        /// <returns></returns>
        public static bool IsChipExists(int driverChipType,byte driverTypePro)
        {
            // This overload checks only the chip list and loads no plugin assembly.
            LogHelper.WriteLog("ChipFactoryHelper.IsChipExists", $"IsChipExists_start:{driverChipType}-{driverTypePro}");
            var arrayList = ArrayChipMarker.Instance;
            var chips = arrayList.GetChipInfo();
            // ConvertGroupChipId turns a group chip id into the code and group-type pair stored in
            // the chip list; both must match.
            ModuleChipType.ConvertGroupChipId(driverChipType, driverTypePro, out int newDriverChipType, out byte newDriverTypePro);
            LogHelper.WriteLog("ChipFactoryHelper.IsChipExists", "IsChipExists_end");
            return chips.Exists(item => item.ChipCode == newDriverChipType && item.DriverTypePro == newDriverTypePro);
        }

        /// <summary>
        /// Uses the same lookup as IsChipExists(int, byte) and returns false when no entry matches.
        /// </summary>
        public static bool IsChipSupportSmartSetting(int driverChipType, byte driverTypePro)
        {
            LogHelper.WriteLog("ChipFactoryHelper.IsChipSupportSmartSetting", $"IsChipSupportSmartSetting_start:{driverChipType}-{driverTypePro}");
            var arrayList = ArrayChipMarker.Instance;
            var chips = arrayList.GetChipInfo();
            ModuleChipType.ConvertGroupChipId(driverChipType, driverTypePro, out int newDriverChipType, out byte newDriverTypePro);
            var chip = chips.Find(item => item.ChipCode == newDriverChipType && item.DriverTypePro == newDriverTypePro);
            if (chip == null)
            {
                LogHelper.WriteLog("ChipFactoryHelper.IsChipSupportSmartSetting", "IsChipSupportSmartSetting:chip == null");
                return false;
            }
            // The chip list entry decides; no plugin assembly is read.
            return chip.IsSupportSmartSetting;
        }

        /// <summary>
        /// 根据主芯片获取该芯片下的所有从芯片
        /// </summary>
        /// <param name="driverChipType"></param>
        /// <param name="driverTypePro"></param>
        /// <returns></returns>
        public static IEnumerable<ChipConfig> GetSubChipsConfigFromMain(int driverChipType, byte driverTypePro)
        {
            // Entries whose ChipCode equals the converted code and whose GroupCode is not zero
            // count as sub chips.
            LogHelper.WriteLog("ChipFactoryHelper.GetSubChipsConfigFromMain", $"GetSubChipsConfigFromMain_start:{driverChipType}-{driverTypePro}");
            var arrayList = ArrayChipMarker.Instance;
            var chips = arrayList.GetChipInfo();
            ModuleChipType.ConvertGroupChipId(driverChipType, driverTypePro, out int newDriverChipType, out byte newDriverTypePro);
            LogHelper.WriteLog("ChipFactoryHelper.GetSubChipsConfigFromMain", $"GetSubChipsConfigFromMain_end:{newDriverChipType}-{newDriverTypePro}");
            // The group type is not compared, and Where is lazy, so the list is filtered each time
            // the result is enumerated.
            return chips.Where(item => item.ChipCode == newDriverChipType && item.GroupCode != 0);
        }

        /// <summary>
        /// 根据从芯片配置信息就该从芯片所属主芯片的配置信息
        /// </summary>
        /// <param name="driverChipType"></param>
        /// <param name="driverTypePro"></param>
        /// <returns></returns>
        public static ChipConfig GetMainChipConfigFromSubs(int driverChipType, byte driverTypePro)
        {
            // Returns null when no entry matches both the converted code and the group type.
            LogHelper.WriteLog("ChipFactoryHelper.GetMainChipConfigFromSubs", $"GetMainChipConfigFromSubs_start:{driverChipType}-{driverTypePro}");
            var arrayList = ArrayChipMarker.Instance;
            var chips = arrayList.GetChipInfo();
            ModuleChipType.ConvertGroupChipId(driverChipType, driverTypePro, out int newDriverChipType, out byte newDriverTypePro);
            LogHelper.WriteLog("ChipFactoryHelper.GetMainChipConfigFromSubs", $"GetMainChipConfigFromSubs_end:{newDriverChipType}-{newDriverTypePro}");
            return chips.Find(item => item.ChipCode == newDriverChipType && item.DriverTypePro == newDriverTypePro);
        }

        /// <summary>
        /// 清除词典文件
        /// </summary>
        /// <param name="paths"></param>
        public static void ClearDicDll(string[] paths)
        {
            // Only removes cache keys; an assembly already loaded stays in the process, and the
            // next lookup for that path loads it again from bytes.
            LogHelper.WriteLog("ChipFactoryHelper.ClearDicDll", "ClearDicDll_start");
            foreach (var path in paths)
            {
                // Doubled backslashes are collapsed so the key matches paths built with single
                // separators, as the loaders build them.
                var p = path.Replace(@"\\", @"\");
                if (CommonConstValue.loadedAssemblies.ContainsKey(p))
                    CommonConstValue.loadedAssemblies.Remove(p);
            }
            LogHelper.WriteLog("ChipFactoryHelper.ClearDicDll", "ClearDicDll_end");
        }

        /// <summary>
        /// Deserializes JSON into a type known only at run time by closing the generic
        /// ProductPlatform JsonHelper.FromJson over t.
        /// </summary>
        public static object GetValueByJson(string json, Type t)
        {
            // Used by ChipToChipList to turn an old CardParam list into the new chip's list type.
            var jsonHelperType = typeof(Nova.ProductPlatform.Common.Helper.JsonHelper);
            var fromJsonMethod = jsonHelperType.GetMethod("FromJson");
            var genericMethod = fromJsonMethod.MakeGenericMethod(t);
            return genericMethod.Invoke(null, new object[] { json });
        }

        /// <summary>
        /// 获取芯片程序集
        /// </summary>
        /// <returns></returns>
        public static List<ChipModel> GetAllChipAssemblys()
        {
            LogHelper.WriteLog("ChipFactoryHelper.GetAllChipAssemblys", "GetAllChipAssemblys_start");
            var tempchipModels = new List<ChipModel>();
            // Every .dll that GetAllFilePath returns for the chip DLL path is read; cached
            // assemblies are reused and the rest are loaded from bytes and cached.
            var chipfiles = FileHelper.GetAllFilePath(ConstValue.ChipDllPath).Where(x => x.EndsWith(".dll")).ToList();
            foreach (var item in chipfiles)
            {
                if (CommonConstValue.loadedAssemblies.ContainsKey(item))
                {
                    // Already-cached assemblies still produce a ChipModel, so the result covers
                    // every DLL, cached or not.
                    GetAssemblyInfo(tempchipModels, item, CommonConstValue.loadedAssemblies[item]);
                    continue;
                }

                var buffer = File.ReadAllBytes(item);
                var assembly = Assembly.Load(buffer);
                CommonConstValue.loadedAssemblies[item] = assembly;

                if (assembly != null)
                {
                    // GetAssemblyInfo adds an entry only for assemblies carrying ChipAttribute;
                    // others are logged and skipped.
                    GetAssemblyInfo(tempchipModels, item, assembly);
                }
            }
            LogHelper.WriteLog("ChipFactoryHelper.GetAllChipAssemblys", "GetAllChipAssemblys_end");
            return tempchipModels;
        }

        /// <summary>
        /// 新增场频方式，但主界面待定
        /// </summary>
        /// <param name="chipCommon"></param>
        /// <param name="frequencyEnum"></param>
        /// <returns></returns>
        public static Window CreateAddFrequency(IChipCommon chipCommon, FrequencyEnum frequencyEnum)
        {
            // AddFrequencyFullName has the form "<dll under BasePath>,<type full name>"; the type
            // is found without being instantiated first.
            var paths = chipCommon.ChipPlugin.AddFrequencyFullName.Split(',');
            var dllPath = ConstValue.BasePath + "\\" + paths[0];
            Type assemblyType = System.Reflection.Assembly.LoadFile(dllPath).GetType(paths[1]);
            var constroctor = assemblyType.GetConstructors();
            // Needs at least three public constructors; the third is called with (frequencyEnum,
            // chipCommon), and otherwise null is returned.
            if (constroctor != null && constroctor.Length >= 3)
            {
                return constroctor[2].Invoke(new object[] { frequencyEnum, chipCommon }) as Window;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取该芯片是否支持场频
        /// </summary>
        /// <param name="chipType"></param>
        /// <returns></returns>
        public static bool GetIsSupportFrequency(string chipType)
        {
            // Reads the assembly straight from the cache, so one of the loaders must already have
            // loaded this folder's DLL; an absent key makes the dictionary indexer throw.
            chipType = ChipNameHelper.ChipRealNameToLogicalName(chipType);
            var dllPath = ConstValue.ChipDllPath + "\\" + chipType + "_Dic";
            var dlls = FileHelper.GetAllFilePath(dllPath).Where(x => x.EndsWith(".dll"));
            var path = dlls.ToList()[ReturnNewVersionIndex(dlls.ToArray())];
            var assembly = CommonConstValue.loadedAssemblies[path];

            // An assembly-level attribute can name a provider as "<dll>,<type>"; when its name is
            // empty, the default provider from ChipCommon.dll decides by chip name.
            var iGetIsSupportFrequencyAttribte = assembly.GetCustomAttributes(typeof(GetIsSupportFrequencyAttribte), false)[0] as GetIsSupportFrequencyAttribte;
            if (iGetIsSupportFrequencyAttribte == null || string.IsNullOrEmpty(iGetIsSupportFrequencyAttribte.GetIsSupportFrequencyFullName))
            {
                var dllPathDefult = ConstValue.BasePath + "\\ChipCommon.dll";
                var chipPluginDefult = Assembly.LoadFile(dllPathDefult).CreateInstance("ChipCommon.Instances.GetIsSupportFrequencyByName") as IGetIsSupportFrequency;
                //默认获取方式
                return chipPluginDefult.GetIsSupportFrequency(chipType);
            }
            // The named provider is loaded from the base folder and asked about the logical chip
            // name.
            var paths = iGetIsSupportFrequencyAttribte.GetIsSupportFrequencyFullName.Split(',');
            var dllPath2 = ConstValue.BasePath + "\\" + paths[0];
            var chipPlugin = Assembly.LoadFile(dllPath2).CreateInstance(paths[1]) as IGetIsSupportFrequency;
            return chipPlugin.GetIsSupportFrequency(chipType);
        }
        //获取芯片是否支持场频
        public static bool GetChipIsSupportFrequency(string chipName)
        {
            // Always uses the default name-based provider and does not look at any plugin
            // assembly.
            IGetIsSupportFrequency iGetIsSupportFrequency = new GetIsSupportFrequencyByName();
            return iGetIsSupportFrequency.GetIsSupportFrequency(chipName);
        }

        /// <summary>
        /// 判断对象是否有实现特定的接口类型
        /// </summary>
        /// <param name="classType">类型</param>
        /// <param name="interfaceType">接口类型</param>
        /// <returns></returns>
        public static bool HasImplementInterface(Type classType, Type interfaceType)
        {
            // A null interface type gives false without looking at the class.
            if (interfaceType == null) return false;
            var requireIsGenericType = interfaceType.IsGenericType;
            var requireIsEmptyGeneric = interfaceType.ContainsGenericParameters;

            var sourceClassInterfaces = classType.GetInterfaces().ToList();
            return sourceClassInterfaces.Where(classInterface =>
            {
                // An open generic interface such as IList<> matches any closed form the class
                // implements, such as IList<int>; any other interface must be the exact same type,
                // so IList<string> does not match IList<int>.
                if (requireIsGenericType && requireIsEmptyGeneric)
                {
                    if (!classInterface.IsGenericType)
                        return false;
                    return classInterface.GetGenericTypeDefinition() == interfaceType;
                }
                // The name check after the filter only compares the type's own name, which equal
                // types or shared generic definitions already satisfy.
                return classInterface == interfaceType;
            }).FirstOrDefault(x => x.Name == interfaceType.Name) != null;
        }

        /// <summary>
        /// 返回场频版本
        /// </summary>
        /// <param name="assembly"></param>
        /// <returns></returns>
        public static Type RetrunFrequency(Assembly assembly, FreVerionEnum freVerionEnum, bool? isSupportFrequency)
        {
            // Types are searched in the order GetTypes returns them and the first match wins, so
            // two types that both qualify resolve to whichever comes first.
            var nodeTypes = assembly.GetTypes();
            foreach (var nodeType in nodeTypes)
            {
                var attrbuteSoure = nodeType.GetCustomAttributes(typeof(ChipPluginAttribute), false);
                // Types without ChipPluginAttribute are skipped; only the first such attribute on
                // a type is looked at.
                if (attrbuteSoure == null || attrbuteSoure.Length == 0) continue;
                var chipPluginAttribute = attrbuteSoure[0] as ChipPluginAttribute;
                if (chipPluginAttribute != null)
                {
                    // A non-null support flag takes priority: the version is ignored and the type
                    // whose IsSupportFrequency equals the flag is returned.
                    if (isSupportFrequency != null)
                    {
                        if (chipPluginAttribute.IsSupportFrequency == isSupportFrequency)
                            return nodeType;
                    }
                    else
                    {
                        // A None version with no flag accepts the first ChipPlugin type of any
                        // version.
                        if (freVerionEnum == FreVerionEnum.None)
                            return nodeType;
                        if (chipPluginAttribute.VsFreqVersion == freVerionEnum)
                            return nodeType;

                    }
                }

            }
            return null;
        }


        /// <summary>
        /// 根据芯片类型 获取当前最新场频版本
        /// </summary>
        /// <param name="chipType"></param>
        /// <returns></returns>
        public static FreVerionEnum GetLastFrequencyVersion(ModuleChipType chipType)
        {
            // The order here decides what counts as latest: V3.0 comes before V2.1 and V3.1 is
            // last.
            List<FreVerionEnum> framerates = new List<FreVerionEnum>() {
                FreVerionEnum.Ver_V1_0, FreVerionEnum.Ver_V2_0,
                FreVerionEnum.Ver_V3_0, FreVerionEnum.Ver_V2_1, FreVerionEnum.Ver_V3_1
            };

            List<FreVerionEnum> chipSupportFramerates = new List<FreVerionEnum>();
            for (int i = 0; i < framerates?.Count; i++)
            {
                if (IsSupportFreVersion(chipType, framerates[i], false))
                {
                    chipSupportFramerates.Add(framerates[i]);
                }
            }
            if (chipSupportFramerates.Count > 0)
            {
                // Returns the last supported entry in this order; if a chip supports V2.0, V3.0
                // and V2.1, the result is V2.1.
                return chipSupportFramerates[chipSupportFramerates.Count - 1];
            }

            // V1.0 is also the answer when no version is supported.
            return FreVerionEnum.Ver_V1_0;
        }
        #region 私有方法
        private static FreVerionEnum GetFrequeencyVersionFromJson(ReceiverCard receiverCard)
        {
            // Returns None for a null card or an empty ChipList. A null ChipList gets past this
            // check, because null compared with 0 is false; the indexer below then throws and the
            // catch returns None.
            if (receiverCard == null || receiverCard.ChipList?.Count <= 0)
            {
                return FreVerionEnum.None;
            }
            try
            {
                // Only the first chip entry is read, by parsing its ToString text as a JSON
                // object.
                JObject template = (JObject)JsonConvert.DeserializeObject(receiverCard.ChipList[0].ToString());
                float version = 0;
                foreach (JProperty item in template.Children())
                {
                    // If several properties carry this name, the last one read wins; with none,
                    // version stays 0 and the result is None.
                    if (item.Name.ToString() == "VsFreqVersion")
                    {
                        version = float.Parse(item.Value.ToString());
                    }
                }

                // Parsed text is compared with float literals: "2.1" parses to the same float as
                // 2.1f and gives Ver_V2_1, "3" gives Ver_V3_0, and "4" gives None.
                if (version == 1)
                {
                    return FreVerionEnum.Ver_V1_0;
                }
                else if (version == 2)
                {
                    return FreVerionEnum.Ver_V2_0;
                }
                else if (version == 2.1f)
                {
                    return FreVerionEnum.Ver_V2_1;
                }
                else if (version == 3)
                {
                    return FreVerionEnum.Ver_V3_0;
                }
                else if (version == 3.1f)
                {
                    return FreVerionEnum.Ver_V3_1;
                }

                return FreVerionEnum.None;

            }
            catch (Exception e)
            {
                // Parse or cast failures are logged and reported as None, which sends
                // GetChipByJson down the IsVsFreqMode path.
                LogHelper.WriteLog(new MsgInfo() { Caption = "ChipFactoryHelper", Content = "GetFrequeencyVersionFromJson Exception=" + e.Message, ErrLevel = ErrLevel.MustOperated });
                return FreVerionEnum.None;
            }
        }

        /// <summary>
        /// 旧格式转换成chip->chip->IcChip->chip2
        /// </summary>
        /// <param name="chipCommon"></param>
        /// <param name="chipOld"></param>
        /// <returns></returns>
        private static void ChipToChipList(IChipCommon chipCommon, object chipOld)
        {
            try
            {
                // Nothing to merge without an old object; the shared old-chip references are then
                // left as they are.
                if (chipOld == null) return;
                // A property qualifies only if its first custom attribute is named
                // DataTypeAttribute, because the loop returns on the first attribute either way.
                var dynamicProperys = chipOld.GetType().GetProperties().Where(x =>
                {
                    var attribuites = x.GetCustomAttributes(false);
                    foreach (var attribute in attribuites)
                    {
                        if (attribute.GetType().Name == "DataTypeAttribute")
                            return true; //数据类型
                        return false;
                    }

                    return false;
                });
                foreach (var item in dynamicProperys)
                {
                    // Any qualifying property whose name contains "CardParam" is copied into the
                    // new chip's CardParam property, when that property exists.
                    if (item.Name.Contains("CardParam"))
                    {
                        var dynamicProperyInfo = chipCommon.GetType().GetProperty("CardParam");
                        if (dynamicProperyInfo != null)
                        {
                            var soure = (IList)item.GetValue(chipOld, null);
                            // The new instance only supplies the runtime list type; the value
                            // actually set is the old list round-tripped through JSON into that
                            // type.
                            var equal = (IList)Activator.CreateInstance(dynamicProperyInfo.PropertyType);
                            equal = (IList)GetValueByJson(soure.ToJson(), equal.GetType());
                            dynamicProperyInfo.SetValue(chipCommon, equal, null); //给属性赋值
                        }
                    }
                }

                // The old object is serialized to JSON, and each child of "Register" with a
                // RealRegisters property yields one RegisterModel. When "Register" is absent, the
                // null token throws, the exception is logged, and the clearing steps below are
                // skipped.
                var jObjects = JObject.Parse((chipOld.ToJson().ToString()));
                var regisList = new List<RegisterModel>();
                foreach (var item in jObjects["Register"].Children())
                {
                    // Children without RealRegisters, or with empty text, are skipped.
                    string tempString = ((JProperty)item["RealRegisters"]?.Parent)?.Value.ToString();
                    if (string.IsNullOrEmpty(tempString))
                        continue;
                    var list = tempString.FromJson<List<Register>>();
                    if (list == null || list.Count <= 0)
                        continue;
                    RegisterModel rm = new RegisterModel();
                    rm.Registers = list;
                    regisList.Add(rm);
                }

                // The new chip's registers are replaced only when at least one model was
                // recovered.
                if (regisList.Count > 0 && chipCommon != null)
                {
                    chipCommon.Register = regisList;
                }
                // The old chip references are cleared after a merge, so later loads do not merge
                // the same data again.
                CommonConstValue.Instance.IChip = null;
                CommonConstValue.Instance.ReceiverCardInstance.Chip = null;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo() { Caption = "ChipFactoryHelper", Content = "ChipToChipList Exception=" + ex.Message, ErrLevel = ErrLevel.MustOperated });
            }
        }

        private static List<FreVerionEnum> GetFrameRateList(int chipId, byte driverTypePro, string path)
        {
            // No file gives null, which GetChipAndFrame reports as a chip mismatch.
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return null;
            }
            LogHelper.WriteLog(new MsgInfo() { Content = "已有的文件路径" + path });
            // GetJsonFile returns the file's text and FromJson turns it into a ScanCardIni; a null
            // result shows an error and returns null.
            ScanCardIni sc = GetJsonFile(path).FromJson<ScanCardIni>();
            if (sc == null)
            {
                LogHelper.WriteLog(new MsgInfo() { Caption = "ChipFactoryHelper", Content = "GetFrameRateList 获取的Ini为null", ErrLevel = ErrLevel.MustOperated });
                NovaMessageBox.ShowError(LangStrResource.ModeBase.GetLangStrEx("获取帧频版本支持失败", "GetFrameVerFailTip"));
                return null;
            }
            else if (sc.functions == null)
            {
                // A file with no function list is treated as supporting all five versions.
                return new List<FreVerionEnum>() { FreVerionEnum.Ver_V1_0, FreVerionEnum.Ver_V2_0, FreVerionEnum.Ver_V3_0, FreVerionEnum.Ver_V2_1, FreVerionEnum.Ver_V3_1 };
            }
            else if (sc.ChipSupports == null || sc.ChipSupports.Count < 1)
            {
                // Without per-chip entries, the version list comes from the function flags alone.
                return GetFrameByFunction(sc.functions);
            }
            else
            {
                List<FreVerionEnum> frameratelist = GetFrameByFunction(sc.functions);
                ScanCardIniHelper.GetChipSupportsFromBasicIniFile(sc);
                List<FreVerionEnum> templist = new List<FreVerionEnum>();
                IniChipInfo me = null;
                //多芯片处理
                if (driverTypePro > 0)
                {
                    //获取主芯片信息,通过从芯片信息获取
                    var mainChipInfo = GetMainChipConfigFromSubs(chipId, driverTypePro);
                    //是否已经支持该主芯片
                    //通过配置文件获取该芯片是否支持场频
                    if (mainChipInfo == null)
                    {
                        LogHelper.WriteLog(new MsgInfo() { Content = "导入灯板为分组管理芯片，箱体工具暂未支持" });
                        // A group chip with no main chip config in the chip list is logged and
                        // returns null.
                        return null;
                    }

                    // ChipCode is parsed as hexadecimal, so "1A" is compared as 26; only entries
                    // with ChipType 0 are considered.
                    me = sc.ChipSupports.Find(c => c.ChipType == 0 && Convert.ToInt32(c.ChipCode, 16) == mainChipInfo.GroupCode);
                }

                //多场频支持
                if (me == null)
                {
                    // Falls back to the entry whose hex code equals the chip id itself.
                    me = sc.ChipSupports.Find(c => c.ChipType == 0 && Convert.ToInt32(c.ChipCode, 16) == chipId);
                }

                if (me != null)
                {
                    // Each key set to true adds its version; "V3.0" adds both V3.0 and V3.1, so an
                    // entry with V1.0 and V3.0 enabled gives V1.0, V3.0 and V3.1.
                    foreach (KeyValuePair<string, bool> keyValue in me.FieldFreqAdaps)
                    {
                        if (keyValue.Key == "V1.0" && keyValue.Value)
                        {
                            templist.Add(FreVerionEnum.Ver_V1_0);
                        }
                        else if (keyValue.Key == "V2.0" && keyValue.Value)
                        {
                            templist.Add(FreVerionEnum.Ver_V2_0);
                        }
                        else if (keyValue.Key == "V3.0" && keyValue.Value)
                        {
                            templist.Add(FreVerionEnum.Ver_V3_0);
                            templist.Add(FreVerionEnum.Ver_V3_1);
                        }
                        else if (keyValue.Key == "V2.1" && keyValue.Value)
                        {
                            templist.Add(FreVerionEnum.Ver_V2_1);
                        }
                    }
                    return templist;
                }
                else
                {
                    //主芯片多场频支持
                    //从芯片判断
                    //判断这些芯片是否为这个芯片的从芯片
                    var subChips = GetSubChipsConfigFromMain(chipId, driverTypePro);
                    // Otherwise, the entries for every sub chip of this main chip are gathered,
                    // and each enabled key among V1.0, V2.0, V3.0 and V2.1 is taken once across
                    // all of them.
                    var vMe = sc.ChipSupports.Where(c => c.ChipType == 0 && subChips.Any(aa => aa.GroupCode == Convert.ToInt32(c.ChipCode, 16)));
                    string[] frequencies = new string[] { "V1.0", "V2.0", "V3.0", "V2.1" };
                    // The filter passes only those four keys, so the switch below adds at most
                    // those four versions, in first-seen order.
                    IEnumerable<string> finalyFrequencies = vMe.SelectMany(sm => sm.FieldFreqAdaps).Where(w => frequencies.Contains(w.Key) && w.Value).Select(s => s.Key).Distinct();
                    foreach (var item in finalyFrequencies)
                    {
                        switch (item)
                        {
                            case "V1.0":
                                templist.Add(FreVerionEnum.Ver_V1_0);
                                break;
                            case "V2.0":
                                templist.Add(FreVerionEnum.Ver_V2_0);
                                break;
                            case "V3.0":
                                templist.Add(FreVerionEnum.Ver_V3_0);
                                break;
                            case "V2.1":
                                templist.Add(FreVerionEnum.Ver_V2_1);
                                break;
                            case "V3.1":
                                templist.Add(FreVerionEnum.Ver_V3_1);
                                break;
                            default:
                                break;
                        }
                    }
                    return templist;
                }
            }
        }

        /// <summary>
        /// 获取场频 根据功能集
        /// </summary>
        /// <param name="functions"></param>
        /// <returns></returns>
        private static List<FreVerionEnum> GetFrameByFunction(List<Function> functions)
        {
            // V1.0 is always present; with no functions the result is just V1.0.
            List<FreVerionEnum> templist = new List<FreVerionEnum>();
            templist.Add(FreVerionEnum.Ver_V1_0);
            if (functions?.Count > 0)
            {
                // The two function entries are matched by exact Byte text and Bit number; a
                // missing or disabled entry simply adds nothing.
                Function function1 = functions.Find(c => c.Byte == "0x02000228" && c.Bit == 4);
                Function function2 = functions.Find(c => c.Byte == "0x02000227" && c.Bit == 7);
                // Global scan support flags, not the file, decide V2.1; V3.1 needs both this flag
                // and the first function enabled.
                bool IsSupportScanCbbOrP615 = ConstFunctionList.Instance.IsSupportScanCbb || ConstFunctionList.Instance.IsSupportScanP615;
                if (function2 != null && function2.Enable)
                {
                    templist.Add(FreVerionEnum.Ver_V2_0);
                }
                if (function1 != null && function1.Enable)
                {
                    templist.Add(FreVerionEnum.Ver_V3_0);
                }
                if (IsSupportScanCbbOrP615)
                {
                    templist.Add(FreVerionEnum.Ver_V2_1);
                }
                // For example, with both functions enabled and the flags false, the result is
                // V1.0, V2.0 and V3.0.
                if ((function1 != null && function1.Enable) && IsSupportScanCbbOrP615)
                {
                    templist.Add(FreVerionEnum.Ver_V3_1);
                }
            }
          
            return templist;
        }

        private static string GetJsonFile(string filePath)
        {
            string strJson = string.Empty;
            // Opens with OpenOrCreate and read-write sharing, so a file another process holds open
            // can still be read; callers check the file exists first, since a missing file would
            // be created empty.
            using (var fileStream = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
            using (StreamReader strReader = new StreamReader(fileStream, Encoding.UTF8))
            {
                // The whole file is read as UTF-8 text and returned for JSON parsing.
                strJson = strReader.ReadToEnd().ToString();
            };
            return strJson;
        }

        private static void GetAssemblyInfo(List<ChipModel> tempchipModels, string item, Assembly assembly)
        {
            try
            {
                // Reads the assembly-level ChipAttribute by index 0; an assembly without it
                // throws, and the catch logs it and adds nothing.
                var modelModel = assembly.GetCustomAttributes(typeof(ChipAttribute), false)[0] as ChipAttribute;
                if (modelModel != null)
                {
                    var chipModel = new ChipModel()
                    {
                        ChipName = modelModel.ChipName,
                        ChipType = LangStrResource.ModeBase.GetLangStrEx(modelModel.ChipType.Description(), modelModel.ChipType.Description()),
                        ChipCompany = LangStrResource.ModeBase.GetLangStrEx(modelModel.ChipFactory.Description(), modelModel.ChipFactory.Description()),
                        ChipVersion = modelModel.ChipVersion,
                        ChipUpdateTime = modelModel.ChipCreateDateTime,
                        ChipDesc = modelModel.ChipDesc,
                        FullName = item
                    };
                    if (null != chipModel)
                    {
                        tempchipModels.Add(chipModel);
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.WriteLog(new MsgInfo() { Caption = "ChipFactoryHelper", Content = "GetAssemblyInfo Exception =" + e.ToJson(), ErrLevel = ErrLevel.MustOperated });
            }
        }

        /// <summary>
        /// Returns 0 whatever the version, so callers always take the first path.
        /// </summary>
        private static int RetrurnIndexByVersion(string[] paths, string version)
        {
            return 0;
        }

        /// <summary>
        /// 获取芯片DLL路径索引
        /// </summary>
        /// <param name="paths">芯片DLL路径数组</param>
        /// <returns></returns>
        private static int ReturnNewVersionIndex(string[] paths)
        {
            return 0;
        }

        private static void UpdateChipBPDataGroupExtend(IChipCommon chipCommon, FreVerionEnum freVerionEnum)
        {
            // With no chip there is nothing to rebuild.
            if (chipCommon == null) return;
            var listBPDataGroupExtened = new List<object>();
            // V3.0, V3.1 and V2.1 keep a single extend object in BPDataGroupExtendV3, rebuilt from
            // its own JSON or created fresh for the version, and the list form is cleared.
            if (freVerionEnum == FreVerionEnum.Ver_V3_0 || freVerionEnum == FreVerionEnum.Ver_V3_1 || freVerionEnum == FreVerionEnum.Ver_V2_1)
            {
                if (chipCommon.BPDataGroupExtendV3 != null)
                {
                    chipCommon.BPDataGroupExtendV3 = ChipBPExtendHelper.GeChipDataGroupExtendByJson(chipCommon.BPDataGroupExtendV3.ToJson(), freVerionEnum);
                }
                else
                {
                    chipCommon.BPDataGroupExtendV3 = ChipBPExtendHelper.GeChipDataGroupExtend(freVerionEnum);
                }
                // Clearing the list form leaves only one representation of the extend data on the
                // chip.
                chipCommon.BPDataGroupExtend = null;

            }
            else
            {
                // Other versions keep a list: each existing item is rebuilt from its JSON for the
                // version and nulls are dropped.
                if (chipCommon.BPDataGroupExtend?.Count > 0)
                {
                    foreach (var item in chipCommon.BPDataGroupExtend)
                    {
                        var bPDataGroupExtend = ChipBPExtendHelper.GeChipDataGroupExtendByJson(item.ToJson(), freVerionEnum);
                        if (bPDataGroupExtend != null)
                        {
                            listBPDataGroupExtened.Add(bPDataGroupExtend);
                        }
                    }
                    chipCommon.BPDataGroupExtend = listBPDataGroupExtened;
                }
                else
                {
                    // With no list, one fresh item is created per FrequencyDefaults entry; 4
                    // entries at V1.0 give up to 4 items.
                    foreach (var item in chipCommon.FrequencyDefaults)
                    {
                        var bPDataGroupExtend = ChipBPExtendHelper.GeChipDataGroupExtend(freVerionEnum);
                        if (bPDataGroupExtend != null)
                        {
                            listBPDataGroupExtened.Add(bPDataGroupExtend);
                        }
                    }
                    chipCommon.BPDataGroupExtend = listBPDataGroupExtened;
                }
                // The single V3 object is cleared, so only the list form remains for these
                // versions.
                chipCommon.BPDataGroupExtendV3 = null;
            }
        }
        #endregion
    }
}
