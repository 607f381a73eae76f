/*
 * Configures the C8485 chip on the receiver card shared through CommonConstValue: register tables,
 * the per-frequency parameter entries and the byte blocks sent to the scan board. InitParam,
 * AddItem, EditItem and RemoveItem keep CardParam, Register and FrequencyDefaults in step by
 * index. GetPackages then turns each frequency entry into a 2048-byte block: patched scan-board
 * data in the first half and register bytes in the second, followed by fixed trailing packages.
 * The smart-setting hooks fill capability fields through Chip_C8485_Caculator and write the scan
 * count into register groups 0 and 1. GetChannelColorSettingDataPackage applies one of 18 channel
 * rows and saves it in NextStepParamInstance, so FilledModuleInfoToScanBoardProperty can apply it
 * again later.
 */
using ChipCommon.Attributes;
using ChipCommon.Enums;
using ChipCommon.Factory;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Chip_C8485_Pro.ExtendProperties;
using Chip_C8485_Pro.SupportFrequency2_1;
using Common.Log;
using Common.Public;
using Common.Public.Enums;
using Common.SmartSetting.CommonData;
using GalaSoft.MvvmLight;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.Cabinet;
using Nova.DMLayer.Object.CabinetConstruction;
using Nova.DMLayer.Object.ScanBoard;
using RegValue = Nova.DMLayer.Object.RegValue;
using SelnoTor.Bin;
using Nova.SelnoTor.Plugins.ChipCommon;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.SampleFrameWork.Common;
using Nova.SILayer.HardwareWrapper;
using ScanBoardAccessor;
using Singleton;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Chip_C8485_Pro.SupportFrequency
{
    	/// <summary>
    	/// The attribute binds this type to chip code C8485 with frequency version 2.1. It names,
    	/// as "assembly,type" strings, the frequency content view, the add-frequency dialog and the
    	/// capability updater that go with it.
    	/// </summary>
    	[ChipPluginAttribute("C8485", "1", true, "1.0.0.1", "222222", VsFreqVersion = FreVerionEnum.Version2_1, MainFrmDllFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll,Nova.SelnoTor.Plugins.ChipCommon.CommonUI.UC_FrequencyContent", AddFrequencyFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll,Nova.SelnoTor.Plugins.ChipCommon.AddFrequencyUIs.AddFrequency_CPNZSY2", UpdateCapabilityFullName = "ChipCommon.dll,ChipCommon.Instances.UpdateCapabilityByCSharp")]
	public class Chip_C8485 : ChipAbstract<Chip_C8485_Capability>, ICommunication2, IConvertChipReadDataFromScanBoard, ICommonCbbInterface
	{
		/// <summary>
		/// Receiver card taken from the singleton at construction; most members read and write chip
		/// state through it. ClearReferences sets it to null, so members that dereference it expect
		/// to run before that.
		/// </summary>
		private ReceiverCard _receiverCard;

		/// <summary>
		/// Backing value for Blackfield; returned as-is only while the card's CapabilityParam chain
		/// is unavailable.
		/// </summary>
		private int m_blackField;

		public override float VsFreqVersion => 2f;

		/// <summary>
		/// The reference is captured once, so a different ReceiverCardInstance set on the singleton
		/// later is not seen through _receiverCard.
		/// </summary>
		public Chip_C8485()
		{
			_receiverCard = CommonConstValue.Instance.ReceiverCardInstance;
		}

		public int Blackfield
		{
			get
			{
				// The getter reloads from the card on every read whenever the chain exists, so the
				// card's BlankOptPreSet wins over a value cached while the chain was null.
				if ((_receiverCard != null) && (_receiverCard.ConstData != null) && (_receiverCard.ConstData.CapabilityParam != null))
				{
					m_blackField = _receiverCard.ConstData.CapabilityParam.BlankOptPreSet;
				}
				return m_blackField;
			}
			set
			{
				// The value is cached and change notification is raised even when there is no card
				// to write to.
				m_blackField = value;
				base.RaisePropertyChanged("Blackfield");
				if ((_receiverCard != null) && (_receiverCard.ConstData != null) && (_receiverCard.ConstData.CapabilityParam != null))
				{
					// The cast keeps only the low 16 bits in an unchecked context; for example,
					// 65537 is stored as 1.
					_receiverCard.ConstData.CapabilityParam.BlankOptPreSet = (ushort)m_blackField;
				}
			}
		}

		protected override void ClearReferences()
		{
			// Drops this object's card reference before the base class clears its own references.
			_receiverCard = null;

			base.ClearReferences();
		}
		protected override void ClearCardParamReferences()
		{
			// Each parameter entry releases its own references before the base class handles the
			// collection.
			foreach(var item in CardParam)
			{
				item.ClearReferences();
			}

			base.ClearCardParamReferences();
		}
		protected override void ClearRegisterVMReferences()
		{
			if (Register?.Count > 0)
			{
				foreach (var item in Register)
				{
					// Only register views whose DataContext is a UC_C8485_ExtendViewModel are
					// cleared here; other data contexts are left for the base class.
					var expandViewModel = item.UC_Resister?.DataContext as UC_C8485_ExtendViewModel;
					if (expandViewModel != null)
					{
						expandViewModel.ClearReferences();
					}
				}
			}

			base.ClearRegisterVMReferences();
		}
		public override void IReplace02Address(ref byte[] data, bool isSmartMode = false)
		{
			// The base class fills the buffer first, and this override then replaces four bytes
			// with C8485-specific values.
			base.IReplace02Address(ref data, isSmartMode);
			if (data == null) return;     // ✅ 防御式检查
			// Index 491 is the highest byte written, so any buffer shorter than 492 bytes is left
			// exactly as the base class produced it.
			if(data.Length <= 491) return;
			data[260] = isSmartMode ? (byte)1 : (byte)0;
			// Bit 4 of register group 1's Red value picks 90 when it is set and 84 when it is
			// clear.
			data[425] = (byte)(UIntOperation.GetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[1].Red, 4, 4) == 1 ? 90 : 84);
			// DriverDclkMode picks both bytes; for example, mode 1 gives 1 at byte 402 and 40 at
			// byte 491, and mode 0 gives 2 and 20.
			data[402] = _receiverCard.Scanboard02Info.DriverDclkMode == 1 ? (byte)1 : (byte)2;
			data[491] = _receiverCard.Scanboard02Info.DriverDclkMode == 0 ? (byte)20 : (byte)40;
		}
		public override void AfterInitParam()
		{
			// Every entry gets its status set and its decode-parameter range updated; a null
			// CardParam makes the loop run zero times.
			for (int i = 0; i < (CardParam?.Count ?? 0); i++)
			{
				base.CardParam[i].SetParamStatus();
				base.CardParam[i].UpdateDecodeParamRange();
			}
			
			// The selected entry's status is set again after the loop, so it is the last one set.
			base.CardParam[base.SelectIndex].SetParamStatus();
		}
		public override void InitParam(TransferState transferState)
		{
			base.InitParam(transferState);
			// ScanNum always comes from the first module's scan type, whatever the transfer state.
			ScanNum = (uint)_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
			switch (transferState)
			{
				case TransferState.FirstLoadChipsLoader:
					// On the first load only entry 0 is built, from register model 0 and frequency
					// default 0, with isFirst set.
					base.CardParam[0].Init(this, base.Register[0].Registers, base.FrequencyDefaults[0], true);
					break;
				// Later loads add nothing beyond the base initialisation and the ScanNum update.
				case TransferState.LaterLoadChipsLoaders:
					break;
				case TransferState.ConstructionParameter:
				case TransferState.BaseParamSettingChanged:
					// The UI values are written to the card before UpdateCapability runs, so
					// capability is computed from the saved values; -1f is passed in place of a
					// frequency.
					base.CardParam[base.SelectIndex].SaveUIParamToReceiverCard();
					base.CardParam[base.SelectIndex].UpdateCapability(-1f);
					base.CardParam[base.SelectIndex].SetParamStatus();
					break;
				case TransferState.MultiModeParamChanged:
					// VsFreMax becomes the highest FixedValue among the frequency defaults, or 60
					// when there are none; for example, defaults of 50, 60 and 120 give 120.
					_receiverCard.ConstData.CabinetConstructionInfo.VsFreMax = base.FrequencyDefaults?.Count > 0 ? base.FrequencyDefaults.Max((AddFrequencyModel x) => x.FixedValue) : 60f;
					base.CardParam[base.SelectIndex].SaveUIParamToReceiverCard();
					base.CardParam[base.SelectIndex].UpdateCapability(-1f);
					// Register values are copied to the card after the capability update, so the
					// card ends with both the new capability values and the register values.
					SyncRegisterDataToReceiver(_receiverCard);
					break;
			}

		}
		public override RegisterModel GetDefaultRegister()
		{
			// Each call creates a new extend view, and its DataContext must implement
			// IUCPropertyNotify for the casts below to succeed.
			RegisterModel registerModel = new RegisterModel
			{
				UC_Resister = new UC_C8485_Extend(),
				Registers = new List<Register>()
			};
			registerModel.Init();
			List<Register> list = new List<Register>();
			// With no register models yet, the registers are seeded from the card's
			// ChipRegisterGroups, one register per group.
			if (base.Register == null || base.Register.Count == 0)
			{
				int num = 0;
				while (num < CommonConstValue.Instance.ReceiverCardInstance.ConstData.ChipRegisterGroups.Length)
				{
					RegValue.RegValueGroup regValueGroup = CommonConstValue.Instance.ReceiverCardInstance.ConstData.ChipRegisterGroups[num];
					Register register = new Register();
					if (registerModel.UC_Resister != null)
					{
						// The view model's SetUCPropertyValue becomes each register's ActionValue,
						// tying register edits to that view model.
						register.ActionValue = ((IUCPropertyNotify)registerModel.UC_Resister.DataContext).SetUCPropertyValue;
						// Indexes are 1-based; with five register groups, the registers are
						// numbered and labelled 1 to 5.
						register.Index = num + 1;
						register.IndexMsg = (num + 1).ToString();
						register.R = regValueGroup.Red;
						register.G = regValueGroup.Green;
						register.B = regValueGroup.Blue;
						register.V = regValueGroup.VRed;
						register.IsScan02Reg = true;
						registerModel.AddRegister(register);
						list.Add(register);
					}
					num++;
				}
			}
			else
			{
				// Otherwise the new model copies R, G, B and V from the last register model in the
				// list, not from the selected one.
				RegisterModel registerModel2 = base.Register[base.Register.Count - 1];
				for (int i = 0; i < registerModel2.Registers.Count; i++)
				{
					Register register2 = registerModel2.Registers[i];
					Register register3 = new Register();
					if (registerModel.UC_Resister != null)
					{
						register3.ActionValue = ((IUCPropertyNotify)registerModel.UC_Resister.DataContext).SetUCPropertyValue;
						register3.Index = i + 1;
						register3.IndexMsg = (i + 1).ToString();
						register3.R = register2.R;
						register3.G = register2.G;
						register3.B = register2.B;
						register3.V = register2.V;
						register3.IsScan02Reg = true;
						registerModel.AddRegister(register3);
						list.Add(register3);
					}
				}
			}
			((IUCPropertyNotify)registerModel.UC_Resister.DataContext).SetAllRegisterToNormalMode(list);
			return registerModel;
		}
		public override void AddItem(AddFrequencyModel addFrequencyModel)
		{
			base.AddItem(addFrequencyModel);
			// The new entry takes its frequency default from the same index as itself, so
			// CardParam and FrequencyDefaults must have equal counts after base.AddItem. It uses
			// the registers of the currently selected model.
			base.CardParam[base.CardParam.Count - 1].Init(this,base.Register[base.SelectIndex].Registers, base.FrequencyDefaults[base.CardParam.Count - 1],isFirst: true);
			UpdateGrainSync();
		}
		public override void EditItem(AddFrequencyModel addFrequencyModel)
		{
			// A negative index means the model matches no entry, and nothing is updated.
			int num = FindSelectedFrequencyIndex(addFrequencyModel);
			if (num >= 0)
			{
				base.CardParam[num].Update(_receiverCard, addFrequencyModel);
				UpdateGrainSync();
			}
		}
		public override void RemoveItem(int index)
		{
			base.RemoveItem(index);
			// Grain sync is refreshed only for a non-negative index.
			if (index >= 0)
			{
				UpdateGrainSync();
			}
		}
		public override List<TSource> GetPackages<TSource>()
		{
			// Finds the precise grayscale coefficient set whose ModeName matches the currently
			// selected mode. The result is null when there is no calibration info or no match.
			OneMutiModePreciseGrayscaleCoef byMode = (_receiverCard.MutiModeCalibrationInfo?.PreciseGrayscaleCoefsList.Find(item => item.ModeName == _receiverCard.Modes[_receiverCard.SelectChipModelIndex]));
			List<PreciseGrayscaleCoef> list = byMode?.PreciseGrayscaleCoefsList;
			List<TSource> list2 = new List<TSource>();
			// Stays 0 for every package built here.
			int packageSendTime = 0;
			byte[] array;
			byte[] array2;
			byte[] array3;

			byte[] array4 = null;
			uint num = 0u;
			for (int i = 0; i < base.CardParam.Count; i++)
			{
				Chip_C8485_Capability cardParam = base.CardParam[i];
				AddFrequencyModel frequencyModel = cardParam.GetFrequencyModel();
				// Entries without a frequency model are skipped, but later offsets still use the
				// loop index, so every entry keeps its own slot.
				if (frequencyModel == null)
				{
					continue;
				}
				float fixedValue = frequencyModel.FixedValue;
				// Entry i's registers, UI values and capability are pushed to the card first,
				// because ScanboardCbbData below builds its bytes from the card.
				SyncRegisterDataToReceiver(_receiverCard, i);
				cardParam.SaveUIParamToReceiverCard();
				cardParam.UpdateCapability(-1f);
				// A fresh, zeroed buffer is made for each frequency, so any bytes the copies below
				// do not cover stay zero.
				array4 = new byte[2048];
				array = cardParam.CbbHeadToArray(fixedValue);
				array2 = NormalSingleton<ScanBoardAccessor.ReceiverCardOperate>.Instance.ScanboardCbbData(_receiverCard);
				// The scan-board data is patched before the header is laid over it.
				IReplacecbbAddress(array2);
				array3 = ChipRegValuesToBytes(base.Register[i].Registers);
				// Each frequency gets an 8192-byte slot; for example, entry 2 gets offset 16384.
				num = (uint)(i * 8192);
				// Up to 8 header bytes overwrite the start of the patched scan-board data, so the
				// header wins at those positions.
				Array.Copy(array, 0, array2, 0, (array.Length >= 8) ? 8 : array.Length);
				// The buffer holds at most 1024 bytes of scan-board data followed by at most 1024
				// register bytes at offset 1024; longer arrays are cut off.
				Array.Copy(array2, 0, array4, 0, (array2.Length >= 1024) ? 1024 : array2.Length);
				Array.Copy(array3, 0, array4, 1024, (array3.Length >= 1024) ? 1024 : array3.Length);
				// TSource selects the package form: a PackageRequest carries a tag and a relative
				// offset, while the other form is a block with an absolute address of 922746880
				// plus the slot offset.
				if (typeof(TSource) == typeof(PackageRequest))
				{
					list2.Add((TSource)(object)GetPackage(new PackageRequest
					{
						TagAddr = 169u,
						DataFour = array4,
						Offset = (int)num,
						SleepTime = packageSendTime
					}));
					continue;
				}
				list2.Add((TSource)(object)GetPackage(SendPackage.GetBlock(array4, 922746880u + num, packageSendTime)));
			}
			// Built once from the matching coefficient list, which may be null when no coefficient
			// set matched.
			List<TSource> colorGamutPackageList = ImageEngineHelper.GetColorGamutPackageList<TSource>(list);
			if (typeof(TSource) == typeof(PackageRequest))
			{
				// After all frequency blocks come two fixed packages, a single byte of 5 and then
				// a single zero byte with a longer timeout, and finally any colour gamut packages.
				list2.Add((TSource)(object)GetPackage(new PackageRequest
				{
					TagAddr = 160u,
					DataFour = new byte[1] { 5 },
					Offset = 130
				}));
				list2.Add((TSource)(object)GetPackage(new PackageRequest
				{
					TagAddr = 163u,
					DataFour = new byte[1],
					Offset = -1,
					Timeout = 2000,
					AfterTimeout = 100
				}));
				// The null-conditional check also covers a null list returned from the helper.
				if (colorGamutPackageList?.Count > 0)
				{
					list2.AddRange(colorGamutPackageList);
				}
			}
			else
			{
				// Same trailer as above in block form, with absolute addresses and a 5000 timeout
				// in place of 2000.
				list2.Add((TSource)(object)GetPackage(SendPackage.GetBlock(new byte[1] { 5 }, 33554562u)));
				list2.Add((TSource)(object)GetPackage(SendPackage.GetBlock(new byte[1], 16777409u, 0, 5000, 100)));
				if (colorGamutPackageList?.Count > 0)
				{
					list2.AddRange(colorGamutPackageList);
				}
			}
			return list2;
		}
		public override void IReplacecbbAddress(byte[] data, bool isSmartMode = false)
		{
			if (data == null) return;     // ✅ 防御式检查
			// Writes reach past byte 217, so buffers shorter than 1024 bytes are returned without
			// even the base patches.
			if (data.Length < 1024) return;
			base.IReplacecbbAddress(data, isSmartMode);
			// 16-bit values are stored low byte first; for example, a ShiftUnitCount of 320 gives
			// 64 at byte 62 and 1 at byte 63.
			data[62] = (byte)_receiverCard.ConstData.CapabilityParam.ShiftUnitCount;
			data[63] = (byte)(_receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 8);
			// In DriverDclkMode 3 the doubled shift count also goes to bytes 64–65 and 78–79; for
			// example, 320 doubled is 640, giving bytes 128 and 2.
			if (_receiverCard.Scanboard02Info.DriverDclkMode == 3)
			{
				data[64] = (byte)((uint)(_receiverCard.ConstData.CapabilityParam.ShiftUnitCount * 2) & 0xFFu);
				data[65] = (byte)((uint)((_receiverCard.ConstData.CapabilityParam.ShiftUnitCount * 2) >> 8) & 0xFFu);
				data[78] = (byte)((uint)(_receiverCard.ConstData.CapabilityParam.ShiftUnitCount * 2) & 0xFFu);
				data[79] = (byte)((uint)((_receiverCard.ConstData.CapabilityParam.ShiftUnitCount * 2) >> 8) & 0xFFu);			
				data[123] = 40;
			}			
			// Byte 56 is 40 in DriverDclkMode 3 and 20 in every other mode.
			data[56] = _receiverCard.Scanboard02Info.DriverDclkMode == 3 ? (byte)40 : (byte)20;
			data[76] = (byte)_receiverCard.ConstData.CapabilityParam.ShiftUnitCount;
			data[77] = (byte)(_receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 8);
			// RefNumPerVs and the first module's scan type are written minus one.
			data[85] = (byte)(_receiverCard.ConstData.CapabilityParam.RefNumPerVs - 1);
			data[86] = (byte)((_receiverCard.ConstData.CapabilityParam.RefNumPerVs - 1) >> 8);
			data[87] = (byte)(_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType - 1);
			data[88] = (byte)(((int)_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType - 1) >> 8);
			data[91] = (byte)_receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan;
			data[92] = (byte)(_receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan >> 8);
			data[161] = 0;
			data[162] = 0;
			data[163] = 0;
			// Blank time is converted to whole Dclk unit cycles, rounded up; for example, 1000
			// over 300 gives 3.33, stored as 4.
			data[93] = (byte)Math.Ceiling((double)_receiverCard.ConstData.DecodeParamCBB.BlankTime / (double)(long)_receiverCard.ConstData.CapabilityParam.DclkUnitCycle);
			data[94] = (byte)((byte)Math.Ceiling((double)_receiverCard.ConstData.DecodeParamCBB.BlankTime / (double)(long)_receiverCard.ConstData.CapabilityParam.DclkUnitCycle) >> 8);
			// Both fields are read from register group 4's Red value and increased by one, so the
			// first lies in 1..16 and the second in 1..4.
			uint bitsValue = UIntOperation.GetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[4].Red, 3, 0)+1;
			uint bitsValue2 = UIntOperation.GetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[4].Red, 7, 6)+1;
			// Because the divisor is at most 4 and the dividend at least 1, the rounded-up ratio
			// is at least 1. For example, 8 and 3 give 3, and then 44 / 3 = 14.67 stores 14 at
			// byte 95.
			double num = (double)Math.Ceiling(bitsValue * 1.0 / bitsValue2);
			data[95] = (byte)(44d / num);
			data[161] = 0;
			data[105] = (byte)Math.Ceiling((double)_receiverCard.ConstData.DecodeParamCBB.BlankTime / (double)(long)_receiverCard.ConstData.CapabilityParam.DclkUnitCycle);
			data[106] = (byte)((byte)Math.Ceiling((double)_receiverCard.ConstData.DecodeParamCBB.BlankTime / (double)(long)_receiverCard.ConstData.CapabilityParam.DclkUnitCycle) >> 8);
			data[140] = 7;
			data[217] = 3;
		}

		public override void AnalysisChipRelatedData(CabinetConvertHelper.RecviverCardReadParam readScanBoardParam, ref ReceiverCard card)
		{
			// Parsing is done by the version 2.1 routine; Blackfield is then reassigned so change
			// notification is raised for the value now held in BlankOptPreSet.
			AnalysisChipRelatedDataV2_1(readScanBoardParam, ref card);
			if ((card != null) && (card.ConstData != null) && (card.ConstData.CapabilityParam != null))
			{
				Blackfield = _receiverCard.ConstData.CapabilityParam.BlankOptPreSet;
			}
		}
		public override void SaveRegisterDataToReceiver(ReceiverCard receiverCard, int selectIndex = -1)
		{
			base.SaveRegisterDataToReceiver(receiverCard, selectIndex);
		}
		public void SetRegisterBadPoint(bool isSmartMode = false)
		{
			// The bad-point array is as long as the register groups but only its first five
			// entries are filled, which needs at least five groups. Each filled entry is a Clone
			// of register group 1.
			_receiverCard.ConstData.ChipRegisterBadPoint = new RegValue.RegValueGroup[_receiverCard.ConstData.ChipRegisterGroups.Length];
			_receiverCard.ConstData.ChipRegisterBadPoint[0] = _receiverCard.ConstData.ChipRegisterGroups[1].Clone();
			_receiverCard.ConstData.ChipRegisterBadPoint[1] = _receiverCard.ConstData.ChipRegisterGroups[1].Clone();
			_receiverCard.ConstData.ChipRegisterBadPoint[2] = _receiverCard.ConstData.ChipRegisterGroups[1].Clone();
			_receiverCard.ConstData.ChipRegisterBadPoint[3] = _receiverCard.ConstData.ChipRegisterGroups[1].Clone();
			_receiverCard.ConstData.ChipRegisterBadPoint[4] = _receiverCard.ConstData.ChipRegisterGroups[1].Clone();
			// Bit 3 is set to 1 in Red, Green and Blue of bad-point entries 0 to 2; entries 3 and
			// 4 keep group 1's bit.
			SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.All, 0, 3, 3, 1u);
			SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.All, 1, 3, 3, 1u);
			SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.All, 2, 3, 3, 1u);
			// Display and power-on LatRam tables have 20 entries each; the bad-point table has 5.
			_receiverCard.ConstData.LatRamDisplay = new byte[] { 8, 10, 12, 18, 20, 22, 22, 22, 22, 22, 22, 22, 22, 22, 22, 22, 22, 22, 22, 22 };
			_receiverCard.ConstData.LatRamBadPoint = new byte[] { 10, 10, 10, 10,10 };
			_receiverCard.ConstData.LatRamPowerOn = new byte[] { 8, 10, 12, 18, 20, 22, 22, 22, 22, 22, 22, 22, 22, 22, 22, 22, 22, 22, 22, 22 };
			// Display and bad-point buffers are each built from the card and then patched by
			// IReplacecbbAddress, so both carry the C8485 byte values.
			_receiverCard.Scanboard02Info.SendDataDisplay = NormalSingleton<ScanBoardAccessor.ReceiverCardOperate>.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
			IReplacecbbAddress(_receiverCard.Scanboard02Info.SendDataDisplay);
			_receiverCard.Scanboard02Info.SendDataBadPoint = NormalSingleton<ScanBoardAccessor.ReceiverCardOperate>.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
			IReplacecbbAddress(_receiverCard.Scanboard02Info.SendDataBadPoint);
		}
		/// <summary>
		/// Writes one bit field of one register group; All covers Red, Green and Blue but not VRed,
		/// and any other RGBType value changes nothing.
		/// </summary>
		private static void SetSync(RegValue.RegValueGroup[] receiver, RGBType rGBType, ushort index, byte startBit, byte endBit, uint value)
		{
			switch (rGBType)
			{
				case RGBType.All:
					receiver[index].Red = UIntOperation.SetBitsValue(receiver[index].Red, startBit, endBit, value);
					receiver[index].Green = UIntOperation.SetBitsValue(receiver[index].Green, startBit, endBit, value);
					receiver[index].Blue = UIntOperation.SetBitsValue(receiver[index].Blue, startBit, endBit, value);
					return;
				case RGBType.R:
					receiver[index].Red = UIntOperation.SetBitsValue(receiver[index].Red, startBit, endBit, value);
					return;
				case RGBType.G:
					receiver[index].Green = UIntOperation.SetBitsValue(receiver[index].Green, startBit, endBit, value);
					return;
				case RGBType.B:
					receiver[index].Blue = UIntOperation.SetBitsValue(receiver[index].Blue, startBit, endBit, value);
					return;
				case RGBType.V:
					receiver[index].VRed = UIntOperation.SetBitsValue(receiver[index].VRed, startBit, endBit, value);
					return;
			}
		}
		public override void GetChannelColorSettingDataPackage(byte value)
		{
			// 18 rows, six for each parallel mode 1, 2 and 3. The second item packs an RGB code in
			// its high byte and a data RGB code in its low byte, and the last six items are
			// register values for groups 2 and 3.
			var configSequences = new List<Tuple<int, ushort, ushort, ushort, ushort, ushort, ushort, Tuple<ushort>>>
			{
				new Tuple<int, ushort, ushort, ushort, ushort, ushort, ushort, Tuple<ushort>>(1, 58596, 6241, 24966, 34328, 34328, 6241, Tuple.Create<ushort>(24966)),
				new Tuple<int, ushort, ushort, ushort, ushort, ushort, ushort, Tuple<ushort>>(1, 58584, 9362, 18724, 37449, 18724, 37449, Tuple.Create<ushort>(9362)),
				new Tuple<int, ushort, ushort, ushort, ushort, ushort, ushort, Tuple<ushort>>(1, 58593, 18724, 37449, 9362, 37449, 9362, Tuple.Create<ushort>(18724)),
				new Tuple<int, ushort, ushort, ushort, ushort, ushort, ushort, Tuple<ushort>>(1, 58569, 24966, 34328, 6241, 6241, 24966, Tuple.Create<ushort>(34328)),
				new Tuple<int, ushort, ushort, ushort, ushort, ushort, ushort, Tuple<ushort>>(1, 58578, 34328, 6241, 24966, 24966, 34328, Tuple.Create<ushort>(6241)),
				new Tuple<int, ushort, ushort, ushort, ushort, ushort, ushort, Tuple<ushort>>(1, 58566, 37449, 9362, 18724, 9362, 18724, Tuple.Create<ushort>(37449)),
				new Tuple<int, ushort, ushort, ushort, ushort, ushort, ushort, Tuple<ushort>>(2, 58596, 6241, 34328, 24966, 34328, 24966, Tuple.Create<ushort>(6241)),
				new Tuple<int, ushort, ushort, ushort, ushort, ushort, ushort, Tuple<ushort>>(2, 58584, 9362, 37449, 18724, 18724, 9362, Tuple.Create<ushort>(37449)),
				new Tuple<int, ushort, ushort, ushort, ushort, ushort, ushort, Tuple<ushort>>(2, 58593, 18724, 9362, 37449, 37449, 18724, Tuple.Create<ushort>(9362)),
				new Tuple<int, ushort, ushort, ushort, ushort, ushort, ushort, Tuple<ushort>>(2, 58569, 24966, 6241, 34328, 6241, 34328, Tuple.Create<ushort>(24966)),
				new Tuple<int, ushort, ushort, ushort, ushort, ushort, ushort, Tuple<ushort>>(2, 58578, 34328, 24966, 6241, 24966, 6241, Tuple.Create<ushort>(34328)),
				new Tuple<int, ushort, ushort, ushort, ushort, ushort, ushort, Tuple<ushort>>(2, 58566, 37449, 18724, 9362, 9362, 37449, Tuple.Create<ushort>(18724)),
				new Tuple<int, ushort, ushort, ushort, ushort, ushort, ushort, Tuple<ushort>>(3, 58623, 0, 21845, 43690, 0, 21845, Tuple.Create<ushort>(43690)),
				new Tuple<int, ushort, ushort, ushort, ushort, ushort, ushort, Tuple<ushort>>(3, 55551, 0, 43690, 21845, 0, 43690, Tuple.Create<ushort>(21845)),
				new Tuple<int, ushort, ushort, ushort, ushort, ushort, ushort, Tuple<ushort>>(3, 57855, 21845, 0, 43690, 21845, 0, Tuple.Create<ushort>(43690)),
				new Tuple<int, ushort, ushort, ushort, ushort, ushort, ushort, Tuple<ushort>>(3, 51711, 21845, 43690, 0, 21845, 43690, Tuple.Create<ushort>(0)),
				new Tuple<int, ushort, ushort, ushort, ushort, ushort, ushort, Tuple<ushort>>(3, 54015, 43690, 0, 21845, 43690, 0, Tuple.Create<ushort>(21845)),
				new Tuple<int, ushort, ushort, ushort, ushort, ushort, ushort, Tuple<ushort>>(3, 50943, 43690, 21845, 0, 43690, 21845, Tuple.Create<ushort>(0)),
			};
			
			// value 是从 1 开始的序列号，需要转换为从 0 开始的索引
			int tempindex = value - 1;
			// value is 1-based, so 0 or anything above 18 is logged and nothing is changed.
			if (tempindex < 0 || tempindex >= configSequences.Count)
			{
				LogHelper.WriteLog(new MsgInfo { Caption = "Chip_C8485.GetChannelColorSettingDataPackage", Content = $"tempindex out of range: value={value}", ErrLevel = ErrLevel.Error });
				return;
			}
			
			// Reads the singleton card directly rather than the field; only the card and its
			// ConstData are checked for null.
			var receiverCard = CommonConstValue.Instance.ReceiverCardInstance;
			if (receiverCard?.ConstData == null)
			{
				LogHelper.WriteLog(new MsgInfo { Caption = "Chip_C8485.GetChannelColorSettingDataPackage", Content = "receiverCard or ConstData is null", ErrLevel = ErrLevel.Error });
				return;
			}
			
			// Bits 15..8 of the packed item feed the RGB order and bits 7..0 become DataRGBCode;
			// value 1 selects row 0, so GclkFreqG is 0.
			byte rgbCode = (byte)UShortOperation.GetBitsValue(configSequences[tempindex].Item2, 15, 8);
			receiverCard.ConstData.CapabilityParam.ParallelMode = (byte)configSequences[tempindex].Item1;
			receiverCard.ConstData.CapabilityParam.DataRGBCode = (byte)UShortOperation.GetBitsValue(configSequences[tempindex].Item2, 7, 0);
			receiverCard.ConstData.CapabilityParam.GclkFreqG = (byte)tempindex;
			byte[] rgbOrder = Nova.DMLayer.Object.CabinetConstruction.ChannelColorRgbSyncHelper.ParsePackedRgbCode(rgbCode);
			// The parsed order is pushed to all modules together with the 1-based value.
			Nova.DMLayer.Object.CabinetConstruction.ChannelColorRgbSyncHelper.SyncRgbOrderToAllModules(receiverCard, rgbOrder, value);
			// Groups 2 and 3 get the row's six values, and group 3's VRed bits 15..0 get the
			// zero-based row index. Both happen before the register bytes are sent below, so the
			// sent bytes include them.
			SetChipRegister(configSequences[tempindex].Item3, configSequences[tempindex].Item4, configSequences[tempindex].Item5, configSequences[tempindex].Item6, configSequences[tempindex].Item7, configSequences[tempindex].Rest.Item1);
			receiverCard.ConstData.ChipRegisterGroups[3].VRed = UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterGroups[3].VRed, 15, (byte)0, (ushort)tempindex);
            
			// 保存通道选择信息到 SmartSettingConstValue 的 NextStepParamInstance
			// 使用 ChannelIndex 存储通道序列号（1-18），这样在工作模式切换到2.1版本后可以用来重新设置
			if (Common.SmartSetting.CommonData.SmartSettingConstValue.Instance?.NextStepParamInstance != null)
			{
				// The 1-based value and the six register values are saved so
				// FilledModuleInfoToScanBoardProperty can apply the choice again; this is skipped
				// when there is no NextStepParamInstance.
				Common.SmartSetting.CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelIndex = value;
				Common.SmartSetting.CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Red = (ushort)configSequences[tempindex].Item3;
				Common.SmartSetting.CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Green = (ushort)configSequences[tempindex].Item4;
				Common.SmartSetting.CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Blue = (ushort)configSequences[tempindex].Item5;
				Common.SmartSetting.CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Red1 = (ushort)configSequences[tempindex].Item6;
				Common.SmartSetting.CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Green1 = (ushort)configSequences[tempindex].Item7;
				Common.SmartSetting.CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Blue1 = (ushort)configSequences[tempindex].Rest.Item1;
			}
			
			// The display buffer is rebuilt in smart mode, and then bytes 184 and 185 take the
			// data RGB code and the parallel mode.
			receiverCard.Scanboard02Info.SendDataDisplay = NormalSingleton<ScanBoardAccessor.ReceiverCardOperate>.Instance.ScanboardCbbData(receiverCard, true);
			receiverCard.Scanboard02Info.SendDataDisplay[184] = receiverCard.ConstData.CapabilityParam.DataRGBCode;
			receiverCard.Scanboard02Info.SendDataDisplay[185] = receiverCard.ConstData.CapabilityParam.ParallelMode;
			// Bytes 126 and 174 pack the first four RgbCode entries of module 0 at two bits each;
			// for example, codes 0, 1, 2 and 3 give 0 | 4 | 32 | 192 = 228.
			receiverCard.Scanboard02Info.SendDataDisplay[126] = (byte)(receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].RgbCode[0] | receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].RgbCode[1] << 2 | receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].RgbCode[2] << 4 | receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].RgbCode[3] << 6);
			receiverCard.Scanboard02Info.SendDataDisplay[174] = (byte)(receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].RgbCode[0] | receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].RgbCode[1] << 2 | receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].RgbCode[2] << 4 | receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].RgbCode[3] << 6);

			// Three sends follow: all register groups as bytes, then the data RGB code and the
			// parallel mode as one byte each, each to its own address.
			ScanBoardAccessor.SendScanBoardParameters.Instance.Param.SendSmartColorEn(ChipRegValuesToBytes(receiverCard.ConstData.ChipRegisterGroups), 452984832u);			
			ScanBoardAccessor.SendScanBoardParameters.Instance.Param.SendSmartColorEn(new byte[] { receiverCard.ConstData.CapabilityParam.DataRGBCode }, 33556664u);
			ScanBoardAccessor.SendScanBoardParameters.Instance.Param.SendSmartColorEn(new byte[] { receiverCard.ConstData.CapabilityParam.ParallelMode }, 33556665u);

		}


		public static void SetChipRegister(ushort R, ushort G,ushort B, ushort R1, ushort G1,ushort B1)
		{
			// Static and tied to the singleton card, so it works without an instance; it needs at
			// least four register groups and leaves VRed untouched.
			CommonConstValue.Instance.ReceiverCardInstance.ConstData.ChipRegisterGroups[2].Red = R;
			CommonConstValue.Instance.ReceiverCardInstance.ConstData.ChipRegisterGroups[2].Green = G;
			CommonConstValue.Instance.ReceiverCardInstance.ConstData.ChipRegisterGroups[2].Blue = B;
			CommonConstValue.Instance.ReceiverCardInstance.ConstData.ChipRegisterGroups[3].Red = R1;
			CommonConstValue.Instance.ReceiverCardInstance.ConstData.ChipRegisterGroups[3].Green = G1;
			CommonConstValue.Instance.ReceiverCardInstance.ConstData.ChipRegisterGroups[3].Blue = B1;
		}

		/// <summary>
		/// 填充模组信息到扫描板属性转换结束之后
		/// </summary>
		public override bool FilledModuleInfoToScanBoardProperty()
		{
			// 初始化参数
			base.FilledModuleInfoToScanBoardProperty();
			// 如果智能模式有通道选择，则用通道选择的寄存器值更新当前的寄存器值
			if (Common.SmartSetting.CommonData.SmartSettingConstValue.Instance?.NextStepParamInstance != null)
			{
				// Applies a saved channel choice only when ChannelIndex is above 0, so 0 means no
				// choice was made.
				var nextParam = Common.SmartSetting.CommonData.SmartSettingConstValue.Instance.NextStepParamInstance;
				if (nextParam.ChannelIndex > 0)
				{
					byte sequenceNumber = Common.SmartSetting.CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelIndex; // 1-18
					int tempindex = sequenceNumber - 1; // 0-17 索引
					// 直接从 NextStepParamInstance 读取寄存器值并设置
					if (_receiverCard.ConstData.ChipRegisterGroups.Length > 2)
					{
						// Group 2's three channels come from the saved values, matching what
						// GetChannelColorSettingDataPackage wrote there.
						_receiverCard.ConstData.ChipRegisterGroups[2].Red = Common.SmartSetting.CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Red;
						_receiverCard.ConstData.ChipRegisterGroups[2].Green = Common.SmartSetting.CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Green;
						_receiverCard.ConstData.ChipRegisterGroups[2].Blue = Common.SmartSetting.CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Blue;
					}
					if (_receiverCard.ConstData.ChipRegisterGroups.Length > 3)
					{
						// The zero-based row index goes into VRed bits 15..0; for example, a saved
						// ChannelIndex of 5 writes 4.
						_receiverCard.ConstData.ChipRegisterGroups[3].VRed = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[3].VRed, 15, (byte)0, (ushort)tempindex);
					}
				}
			}
			Chip_C8485_Caculator chip_C8485_Caculator = new Chip_C8485_Caculator();
			// The calculator is primed with the card and 20f, and GetK runs on it, before any
			// value below is taken from it.
			chip_C8485_Caculator.SetPreNumer(_receiverCard,20f);
			chip_C8485_Caculator.GetK(_receiverCard);
			_receiverCard.VarData.LogicalDataGroupCount = 16;
			// Driver64 modules double the logical data groups to 32 and set GclkPhase 5; other
			// driver types keep 16.
			if (_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScreenDriverType == ModuleScreenDriverType.Driver64)
			{
				_receiverCard.VarData.LogicalDataGroupCount = 32;
				_receiverCard.ConstData.CapabilityParam.GclkPhase = 5u;
			}
			_receiverCard.ConstData.CapabilityParam.LightFrom1stGrayEnable = true;
			_receiverCard.VarData.PhysicalDataGroupCount = 8;
			// The fixed fields are written first, so the calculator methods below receive the card
			// with them already set.
			_receiverCard.ConstData.CapabilityParam.PointCountPerDriver = 320u;
			_receiverCard.ConstData.CapabilityParam.ShiftUnitCount = 320u;
			_receiverCard.ConstData.CapabilityParam.GclkCountPerScan = (uint)chip_C8485_Caculator.GetGclkNumPerScan(_receiverCard);
			_receiverCard.ConstData.CapabilityParam.AddrExtend = 5;
			_receiverCard.ConstData.CapabilityParam.MaxGamma = 16383u;
			_receiverCard.ConstData.CapabilityParam.RefNumPerVs = (uint)chip_C8485_Caculator.GetRefNumPerVs(_receiverCard);
			_receiverCard.ConstData.CapabilityParam.GrayDepth = (uint)chip_C8485_Caculator.GetGrayDepth(_receiverCard);
			// The ushort cast keeps only the low 16 bits; for example, 70000 becomes 4464.
			_receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan = (uint)((ushort)chip_C8485_Caculator.GetTotalGclkUnitNumPerScan());
			_receiverCard.ConstData.CapabilityParam.TotalUnitCount = (uint)chip_C8485_Caculator.GetTotalUnitNumPerSubfield();
			_receiverCard.ConstData.CapabilityParam.BrightEfficiency = chip_C8485_Caculator.GetBrightEfficiency();
			return true;
		}
		/// <summary>
		/// 扫描设置后， 更新扫描板参数
		/// </summary>
		public override bool UpdateScanBoardParamAfterScanSetting(AutoSetStepParam param)
		{
			base.UpdateScanBoardParamAfterScanSetting(param);
			Chip_C8485_Caculator chip_C8485_Caculator = new Chip_C8485_Caculator();
			// Capability is recomputed from the card with 60f before the scan count is written
			// into the registers.
			chip_C8485_Caculator.UpdateCapability<bool>(new object[] { _receiverCard, 60f });
			// Group 0's bits 11..6 get scanNum and group 1's bit 2 gets scanNum >> 6; for example,
			// ScanType 100 gives scanNum 99, whose shift gives 1. Since IsSupportScanType allows
			// at most 128, scanNum >> 6 is at most 1.
			byte scanNum = (byte)(_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType - 1);
			_receiverCard.ConstData.ChipRegisterGroups[0].Red = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[0].Red, (byte)11, (byte)6, (uint)scanNum);
			_receiverCard.ConstData.ChipRegisterGroups[0].Green = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[0].Green, (byte)11, (byte)6, (uint)scanNum);
			_receiverCard.ConstData.ChipRegisterGroups[0].Blue = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[0].Blue, (byte)11, (byte)6, (uint)scanNum);
			_receiverCard.ConstData.ChipRegisterGroups[1].Red = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[1].Red, (byte)2, (byte)2, (uint)(byte)(scanNum >> 6));
			_receiverCard.ConstData.ChipRegisterGroups[1].Green = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[1].Green, (byte)2, (byte)2, (uint)(byte)(scanNum >> 6));
			_receiverCard.ConstData.ChipRegisterGroups[1].Blue = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[1].Blue, (byte)2, (byte)2, (uint)(byte)(scanNum >> 6));
			return true;
		}

		/// <summary>
		/// 扫描设置结束之后  注意 相关参数可能会相应地因为扫描设置结果的不一样而产生变化
		/// </summary>
		/// <returns></returns>
		public override bool UpdateScanBoardParamAfterDistributionFinish(AutoSetStepParam param)
		{
			base.UpdateScanBoardParamAfterDistributionFinish(param);
			Chip_C8485_Caculator chip_C8485_Caculator = new Chip_C8485_Caculator();
			// Capability is recomputed with 60f after distribution, as after scan setting.
			chip_C8485_Caculator.UpdateCapability<bool>(new object[] { _receiverCard, 60f });
			// Bits 15..0 of group 3's VRed are read as a ushort and written back into the same
			// field, and only when the card chain exists with at least four groups.
			if (_receiverCard?.ConstData?.ChipRegisterGroups != null && _receiverCard.ConstData.ChipRegisterGroups.Length > 3)
			{
				ushort highestBit = (ushort)UIntOperation.GetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[3].VRed, (byte)15, (byte)0);
				_receiverCard.ConstData.ChipRegisterGroups[3].VRed = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[3].VRed, (byte)15, (byte)0, (uint)highestBit);
			}
			return true;
		}

		public override bool IsSupportScanType(AutoSetStepParam param)
		{
			// Scan types above 128 are rejected on top of the base checks, which keeps scanNum >>
			// 6 within the single bit written by UpdateScanBoardParamAfterScanSetting.
			if (!base.IsSupportScanType(param) || (int)param.ScanType > 128)
			{
				return false;
			}
			return true;
		}
	}
}
