/*
 * Prepares the shared receiver-card and smart-setting state for an automatic module-setting
 * wizard, and reads chip properties through the chip manager's script bridge.
 * EnterFirstStepParamSettiing drives the first step: it loads a fourth-generation receiver card
 * for the chosen chip, writes the chip and decode types into its cabinet data, and builds the
 * bound user control. It then fills the next-step and last-step parameter objects. The static
 * ChipSmartSettingStepFactory is taken from the card's first chip entry and is what later steps
 * call. EnterChannelStepParamSettiing and SaveModuleDisParm expect an installed card with at least
 * one chip and one module.
 */
namespace LCTDataContext
{
    using ChipCommon.Factory;
    using Common.Params;
    using Common.Public.Enums;
    using Common.SmartSetting.CommonData;
    using Common.SmartSetting.Interface;
    using Nova.DMLayer.Common;
    using Nova.DMLayer.Object;
    using Nova.DMLayer.Object.CabinetConstruction;
    using Nova.DMLayer.Object.ChipManager;
    using Nova.DMLayer.Object.ScanBoard;
    using Nova.SelnoTor.Plugins.ChipsLoader;
    using Singleton;
    using Nova.SampleFrameWork.Utilities;

    public class SmartSetHelper
    {
        /// <summary>
        /// Static and shared across calls. It is assigned from ChipList[0] in
        /// InitReceiverCardProperty, EnterFirstStepParamSettiing and EnterChannelStepParamSettiing,
        /// so the card installed most recently decides which factory is used.
        /// </summary>
        public static IChipSmartSettingStepFactory ChipSmartSettingStepFactory { get; set; }

        public static ChipBaseProp GetChipBaseProperty(int chipCode)
        {
            // Asks the chip manager for the chip's base properties with an empty argument array;
            // the reply's ToString text is parsed as JSON into ChipBaseProp.
            object obj = NormalSingleton<ChipManager>.Instance.CallToJs((ModuleChipType)chipCode, "getBaseProp", new object[0]);
            // A null reply, or JSON that deserializes to null, returns a default ChipBaseProp
            // instead of throwing, and the x-bit query below is then skipped.
            if ((obj == null) || (JsonUtils.ToObject<ChipBaseProp>(obj.ToString()) == null))
            {
                return new ChipBaseProp();
            }
            ChipBaseProp prop = JsonUtils.ToObject<ChipBaseProp>(obj.ToString());
            object obj2 = NormalSingleton<ChipManager>.Instance.CallToJs((ModuleChipType)chipCode, "getXBitData", null);
            // The x-bit reply is parsed as a JSON object and its xBitHighValidEn field as a byte.
            // HighOrLowEffective is true only when that byte is 0: "0" gives true and "1" gives
            // false. Text that is not a number from 0 to 255 makes byte.Parse throw.
            prop.HighOrLowEffective = byte.Parse((Newtonsoft.Json.JsonConvert.DeserializeObject(obj2.ToString()) as Newtonsoft.Json.Linq.JObject)["xBitHighValidEn"].ToString()) <= 0;
            return prop;
        }

        public static void EnterFirstStepParamSettiing(AutoSetStepParam param)
        {
            // IsEditing stays true for the whole step and is cleared on both the early-return path
            // and the normal end.
            ConstValue.Instance.IsEditing = true;
            if (!InitReceiverCardProperty(param))
            {
                ConstValue.Instance.IsEditing = false;
                return;
            }
            // Runs after InitReceiverCardProperty has installed the card; it also takes the
            // LastStepParamInstance clone from the copied fields.
            SaveModuleInfoToAutoStepPram(param);
            // This is a direct cast, so ChipList must be non-empty and its first entry must
            // implement IChipSmartSettingStepFactory, or the call throws.
            ChipSmartSettingStepFactory = (IChipSmartSettingStepFactory)CommonConstValue.Instance.ReceiverCardInstance.ChipList[0];
            // Replaces NextStepParamInstance with a clone of param. The object filled by
            // SaveModuleInfoToAutoStepPram remains reachable only through the
            // LastStepParamInstance clone taken from it.
            SmartSettingConstValue.Instance.NextStepParamInstance = param.Clone();
            ChipSmartSettingStepFactory.FilledModuleInfoToScanBoardProperty();
            // Point count and scan type come from the first module, after the factory has filled
            // the scan-board data. With no modules, the values from the param clone are kept.
            if ((CommonConstValue.Instance.ReceiverCardInstance != null) && (CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos != null) && (CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos.Length > 0))
            {
                SmartSettingConstValue.Instance.NextStepParamInstance.TotalPointInTable = CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos[0].TotalPointInTable;
                SmartSettingConstValue.Instance.NextStepParamInstance.ScanType = CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            }
            ConstValue.Instance.IsEditing = false;
        }

        public static void SaveModuleDisParm()
        {
            // Only the first module is rewritten. Its DataGroupCount sets how many pairs and group
            // entries are produced, and DataGroupDriverChipNumPairArray must already hold at least
            // that many elements.
            int dataGroupCountPerModule = CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos[0].DataGroupCount;
            for (int j = 0; j < dataGroupCountPerModule; j++)
            {
                // Every group gets group 0's driver chip count; at j = 0 the old pair is read
                // before it is replaced, so the value carries through. Example: DataGroupCount 3
                // with pair 0 holding DriverChipNum 8 gives (0,8), (1,8), (2,8).
                CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos[0].DataGroupDriverChipNumPairArray[j] = new DataGroupDriverChipNumPair
                {
                    DataGroup = j,
                    DriverChipNum = CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos[0].DataGroupDriverChipNumPairArray[0].DriverChipNum
                };
            }
            // The group array is rebuilt from scratch with one entry per data group, and any
            // earlier entries are discarded.
            CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos[0].ModuleGroupInfoArr = new ModuleGroupInfo[dataGroupCountPerModule];
            for (int i = 0; i < dataGroupCountPerModule; i++)
            {
                ModuleGroupInfo info = new ModuleGroupInfo();
                // Every group is mapped to connector 0, with its in-module index equal to its
                // in-cabinet index; for example, group 2 becomes in-module 2 and in-cabinet 2.
                info.ConnectIndex = 0;
                info.DataGroupInModule = i;
                info.DataGroupInCabinet = i;
                CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos[0].ModuleGroupInfoArr[i] = info;
            }
        }

        /// <summary>
        /// Returns false without touching shared state when no fourth-generation card exists for
        /// the chip. Otherwise it returns true.
        /// </summary>
        private static bool InitReceiverCardProperty(AutoSetStepParam param)
        {
            ReceiverCard receiver = FourthChipLoader.GetFourthGenerationReceiverCard(ModuleChipTypeHelpher.Parse((int)param.ChipType));
            if (receiver == null)
            {
                return false;
            }
            // The shared card is replaced from this point on, and every remaining path returns
            // true.
            CommonConstValue.Instance.ReceiverCardInstance = receiver;
            CommonConstValue.Instance.ReceiverCardInstance.Is3thApp = true;
            // Chip_MBS7264 gets frequency version 0; every other chip gets the enum value 3.
            if (param.ChipType == ModuleChipType.Chip_MBS7264)
            {
                CommonConstValue.Instance.ReceiverCardInstance.FreqVersion = 0;
            }
            else
            {
                CommonConstValue.Instance.ReceiverCardInstance.FreqVersion = (FreVerionEnum)3;
            }
            // Chip and decode types are written only when the cabinet has at least one module. The
            // cabinet-level fields and every module receive the same values from param.
            if (((CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo != null) && (CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos != null)) && (CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos.Length > 0))
            {
                CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleDecodeChipType = (int)param.DecodeType;
                CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleDecodeTypePro = param.DecodeTypePro;
                CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleDriverChipType = (int)param.ChipType;
                CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleDriverTypePro = param.DriverTypePro;
                for (int j = 0; j < CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos.Length; j++)
                {
                    CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos[j].DriverChipType = (ushort)param.ChipType;
                    CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos[j].DriverTypePro = param.DriverTypePro;
                    CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos[j].DecodeChipType = param.DecodeType;
                    CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos[j].DecodeTypePro = param.DecodeTypePro;
                }
                // The cabinet's scan type follows the first module's scan type.
                CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleScanType = (int)CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            }
            // CreateUserControl sets hasToSync through its out parameter.
            bool hasToSync = false;
            if (CommonConstValue.Instance.ReceiverCardInstance.ChipList == null)
            {
                InitHelper.BindUserControl = ChipFactoryHelper.CreateUserControl((string)param.ChipType, param.DecodeType.ToString(), 0, out hasToSync, true);
            }
            else
            {
                // An existing chip list is cleared before the user control is created again; both
                // branches then make the same CreateUserControl call.
                CommonConstValue.Instance.ReceiverCardInstance.ChipList = null;
                InitHelper.BindUserControl = ChipFactoryHelper.CreateUserControl((string)param.ChipType, param.DecodeType.ToString(), 0, out hasToSync, true);
            }
            if (hasToSync)
            {
                // Synchronisation runs only when the control factory reports that it is needed.
                InitHelper.BindUserControl.DataSync();
            }
            // The null-conditional comparison is false when ChipList is null. The type check keeps
            // the previous factory when the first entry does not implement the interface.
            if (CommonConstValue.Instance.ReceiverCardInstance.ChipList?.Count > 0)
            {
                if (CommonConstValue.Instance.ReceiverCardInstance.ChipList[0] is IChipSmartSettingStepFactory)
                {
                    ChipSmartSettingStepFactory = (IChipSmartSettingStepFactory)CommonConstValue.Instance.ReceiverCardInstance.ChipList[0];
                }
            }
            return true;
        }

        private static void SaveModuleInfoToAutoStepPram(AutoSetStepParam param)
        {
            // Copies thirteen module-description fields into the existing NextStepParamInstance,
            // which must be non-null.
            SmartSettingConstValue.Instance.NextStepParamInstance.ChipType = param.ChipType;
            SmartSettingConstValue.Instance.NextStepParamInstance.DriverTypePro = param.DriverTypePro;
            SmartSettingConstValue.Instance.NextStepParamInstance.DecodeType = param.DecodeType;
            SmartSettingConstValue.Instance.NextStepParamInstance.DecodeTypePro = param.DecodeTypePro;
            SmartSettingConstValue.Instance.NextStepParamInstance.ScrDriveType = param.ScrDriveType;
            SmartSettingConstValue.Instance.NextStepParamInstance.SerialColorNum = param.SerialColorNum;
            SmartSettingConstValue.Instance.NextStepParamInstance.SerialDotsNumPerColor = param.SerialDotsNumPerColor;
            SmartSettingConstValue.Instance.NextStepParamInstance.Author = param.Author;
            SmartSettingConstValue.Instance.NextStepParamInstance.ModuleName = param.ModuleName;
            SmartSettingConstValue.Instance.NextStepParamInstance.Description = param.Description;
            SmartSettingConstValue.Instance.NextStepParamInstance.PixColsInMod = param.PixColsInMod;
            SmartSettingConstValue.Instance.NextStepParamInstance.PixRowsInMod = param.PixRowsInMod;
            SmartSettingConstValue.Instance.NextStepParamInstance.ChipNumPerColor = param.ChipNumPerColor;
            // The clone is taken after all the copies, so LastStepParamInstance carries the param
            // values.
            SmartSettingConstValue.Instance.LastStepParamInstance = SmartSettingConstValue.Instance.NextStepParamInstance.Clone();
        }

        public static void EnterChannelStepParamSettiing(AutoSetStepParam param)
        {
            // Re-reads the factory from the current card's first chip, so a card with a non-empty
            // ChipList must already be installed. It then requests the colour setting package for
            // param.ChannelIndex.
            ChipSmartSettingStepFactory = (IChipSmartSettingStepFactory)CommonConstValue.Instance.ReceiverCardInstance.ChipList[0];
            ChipSmartSettingStepFactory.GetChannelColorSettingDataPackage(param.ChannelIndex);
        }
    }
}
