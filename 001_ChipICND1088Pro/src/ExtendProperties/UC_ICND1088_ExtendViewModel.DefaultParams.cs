/*
 * Restores a chip's register table to defaults taken from a receiver card, after the user
 * confirms. The card is loaded for the first module's driver chip type. Before the copy, it reads
 * scan type, screen-off mode, display colour, low-gray-line hiding and per-colour point shielding
 * from _recieverConstData. It then copies the default register groups into the caller's list,
 * reports those fields through UCPropertyNotify and writes them to _receiverCard. The private
 * SetRegDefaultValue overloads only raise UCPropertyNotify for whole 16-bit registers per colour
 * and write nothing to the card.
 */
using ChipCommon;
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using GalaSoft.MvvmLight;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon;
using Nova.SelnoTor.Plugins.ChipsLoader;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Chip_ICND1088_Pro.ExtendProperties
{
  public partial class UC_ICND1088_ExtendViewModel : ViewModelBase, 
IUCPropertyNotify,
IChipCurrentGain,
IChipPointDetect
  {
    /// <summary>
    /// Each early return leaves both the list and the card untouched: a null or empty list, no
    /// default card for the chip type, or a No answer to the prompt.
    /// </summary>
    public void OnBtnDefaultParamCmd(List<Register> registers)
    {

      if (registers == null || registers.Count == 0)
      {
        return;
      }
      // Only ModuleInfos[0] decides which default receiver card is loaded.
      var tmpModuleInfo = CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos[0];
      var defaultReceiverCard = FourthChipLoader.GetFourthGenerationReceiverCard(ModuleChipTypeHelpher.Parse(tmpModuleInfo.DriverChipType));
      if (defaultReceiverCard==null)
      {
        return;
      }
      if (!Controls.MessageBox.NovaMessageBox.Show(LangStrResource.ModeBase.GetLangStrEx("是否恢复默认值？", "chip_IsResetDefaultValue"), MessageBoxButton.YesNo))
      {
        return;
      }


      //扫描类型
      int defaultScantype = (int)_recieverConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType - 1;

      //灭屏模式
      RegValueGroup[] redChipRegisterGroups = _recieverConstData.ChipRegisterGroups;
      // These fields are read from _recieverConstData before the copy loop below, so the values
      // notified and written afterwards come from that data, not from defaultReceiverCard. Each
      // GetBitsValue call uses the same group index and bit arguments as its matching notify entry
      // and write call.
      int screenOffModeVal = (int)UIntOperation.GetBitsValue(redChipRegisterGroups[0].VRed, 8, 2);
      int displayColorVal = (int)UIntOperation.GetBitsValue(redChipRegisterGroups[2].Red, 6, 2);
      //隐藏低灰行
      int hideLowGrayLinesVal = (int)UIntOperation.GetBitsValue(redChipRegisterGroups[2].Red, 1, 0);
      //红点屏蔽
      int pointShieldingRedVal = (int)UIntOperation.GetBitsValue(redChipRegisterGroups[4].VRed, 7, 0);
      //绿点屏蔽
      int pointShieldingGreenVal = (int)UIntOperation.GetBitsValue(redChipRegisterGroups[4].VRed, 15, 8);
      //蓝点屏蔽
      int pointShieldingBlueVal = (int)UIntOperation.GetBitsValue(redChipRegisterGroups[6].VRed, 0, 0);

      RegValueGroup[] defaultChipRegisterGroups = defaultReceiverCard.ConstData.ChipRegisterGroups;
      // Copies only as many groups as both sides hold. For example, 8 default groups and 10
      // registers copy indexes 0 to 7 and leave 8 and 9 as they were. Each register takes R, G, B
      // and V from the group's Red, Green, Blue and VRed.
      var num = Math.Min(defaultChipRegisterGroups.Count(), registers.Count);
      for (int i = 0; i < num; i++)
      {
        registers[i].R = defaultChipRegisterGroups[i].Red;
        registers[i].G = defaultChipRegisterGroups[i].Green;
        registers[i].B = defaultChipRegisterGroups[i].Blue;
        registers[i].V = defaultChipRegisterGroups[i].VRed;
      }

      // Raised once with seven entries after the copy. The null-conditional skips it when there is
      // no subscriber, while the card writes below still run. The first entry carries ScanType
      // minus one over bits 5 to 0 of group 0 for all colours.
      UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>()
      {
        
        new UCPropertyNotifyModel()
        {  Index=0,
           RGBType=RGBType.All,
EndBitIndex = 0,
StartBitIndex = 5,
           Value=defaultScantype,
        },
        new UCPropertyNotifyModel()
        {Index=0, 
         Value=screenOffModeVal,
         RGBType=RGBType.VRed,
         StartBitIndex = 8,
         EndBitIndex = 2,
        },
        new UCPropertyNotifyModel()
        {Index=2,
         RGBType=RGBType.All,
         StartBitIndex = 6,
         EndBitIndex = 2,
         Value=displayColorVal
        },
        new UCPropertyNotifyModel()
        {Index=2,
         RGBType=RGBType.All,
         StartBitIndex = 1,
         EndBitIndex = 0,
         Value=hideLowGrayLinesVal,
        },
        new UCPropertyNotifyModel()
        {Index=4,
         RGBType=RGBType.VRed,
         StartBitIndex = 7,
         EndBitIndex = 0,
         Value=pointShieldingRedVal,
        },new UCPropertyNotifyModel()
        {Index=4,
         RGBType=RGBType.VRed,
         StartBitIndex = 15,
         EndBitIndex = 8,
         Value=pointShieldingGreenVal
        },new UCPropertyNotifyModel()
        {Index=6,
         RGBType=RGBType.VRed,
         StartBitIndex = 0,
         EndBitIndex = 0,
         Value=pointShieldingBlueVal
        }
      });


      // Each write repeats one notify entry's colour, group index, bit pair and value, in the same
      // order as the list above.
      WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.All, 0, 5, 0, (uint)defaultScantype);
      WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.VRed, 0, 8, 2, (uint)screenOffModeVal);
      WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.All, 2, 6, 2, (uint)displayColorVal);
      WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.All, 2, 1, 0, (uint)hideLowGrayLinesVal);
      WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.VRed, 4, 7, 0, (uint)pointShieldingRedVal);
      WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.VRed, 4, 15, 8, (uint)pointShieldingGreenVal);
      WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.VRed, 6, 0, 0, (uint)pointShieldingBlueVal);



      // Shown after all seven writes have been issued.
      Controls.MessageBox.NovaMessageBox.Show(LangStrResource.ModeBase.GetLangStrEx("恢复默认值成功！", "Chip_RestoreDefaultSuccess"));
    }

    /// <summary>
    /// Builds one entry per colour in Red, Green, Blue order, each spanning StartBitIndex 15 to
    /// EndBitIndex 0 of group index. It then raises UCPropertyNotify once with all three.
    /// </summary>
    private void SetRegDefaultValue(int index, ushort redRegValue, ushort greenRegValue, ushort blueRegValue)
    {
      var UCPropertyNotifyModelList = new List<UCPropertyNotifyModel>();
      var rgbTypeList = new List<RGBType>() { RGBType.Red, RGBType.Green, RGBType.Blue };
      var regValueList = new List<ushort>() { redRegValue, greenRegValue, blueRegValue };

      for (int i = 0; i < regValueList.Count; i++)
      {
        UCPropertyNotifyModelList.Add(new
          UCPropertyNotifyModel()
        {
            EndBitIndex = 0,
            Index = index,
            RGBType = rgbTypeList[i],
            StartBitIndex = 15,
            Value = (int)regValueList[i]
          });
      }
      UCPropertyNotify?.Invoke(UCPropertyNotifyModelList);
    }
    /// <summary>
    /// Passes one value to all three colours. For example, (3, 16) yields three entries at group 3,
    /// each with Value 16.
    /// </summary>
    private void SetRegDefaultValue(int index, ushort regValue)
    {
        SetRegDefaultValue(index, regValue, regValue, regValue);
    }

  }
}
