/*
 * Edits the SM16399 chip's timing settings stored in a ScanBoardProperty and shows figures derived
 * from them: the DCLK frequency, phase and duty, the GCLK P and R dividers, the line-scan gray
 * step and low-gray high refresh. Setting ScanBdProperty and SenderProperty runs UpdateParameters,
 * which fills the drop-down lists, pushes the stored values into the controls while _bInitControl
 * mutes the DCLK saves, and then recomputes. Each control event calls a Save method that writes
 * into the board property, then UpdateCapability, which recalculates the GCLK frequency, refresh
 * rate, start refresh and brightness efficiency and raises CapValueChanged. Decode settings are
 * passed to the embedded uC_CapabilityDecode1, which calls back to trigger a recompute.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.ChipDataClass;
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.UI.NewChip;
using SyveTra.GigabitSystem.Log;

namespace SyveTra.GigabitSystem.UI
{
	/// <summary>
	/// SM16399 属性设置
	/// </summary>
	public class UC_Capability_ChipSM16399 : UC_Capability_Base, ICapabilityUserControl
	{
		#region 成员变量
		/// <summary>
		/// 固件信息
		/// </summary>
		private ChipSM16399Info _chipInfo = null;
		/// <summary>
		/// Maps each distinct DCLK text shown in comboBox_ShiftClock to the unit-cycle count it
		/// came from; InitClockControl rebuilds it, and UpdateShiftClock and SaveShiftClock look
		/// values up in it. Being static, it is one list shared by every instance of this control,
		/// and whichever instance last ran InitClockControl decides its contents.
		/// </summary>
		private static List<ShiftClockMapTable> stc_ShiftClockUnitCycle = new List<ShiftClockMapTable>();
		/// <summary>
		/// 初始化控件标志
		/// </summary>
		private bool _bInitControl = false;

		/// <summary>
		/// 能力参数改变事件
		/// </summary>
		public event EventHandler CapValueChanged = null;

		/// <summary>
		/// 是否是从文件中载入
		/// </summary>
		public bool IsLoadingFromFile
		{
			get;
			set;
		}

		/// <summary>
		/// The board settings this control edits in place; every Save method and handler writes
		/// straight into this object and its ChipPropey.
		/// </summary>
		private ScanBoardProperty _scanBdProperty = null;
		public ScanBoardProperty ScanBdProperty
		{
			get { return _scanBdProperty; }
			set
			{
				_scanBdProperty = value;
				// A board without chip-specific settings gets a default SM16399 property, so the
				// casts in the Update and Save methods find one.
				if (value.ChipPropey == null)
				{
					_scanBdProperty.ChipPropey = new ChipSM16399RGBVExtendProperty();
				}
				//传接收卡监控信息用于回显智能监控响应
				uC_CapabilityDecode1.ScanBdProperty = _scanBdProperty;
				// Both refreshes return at once until SenderProperty has also been set.
				UpdateParameters();
				UpdateCapability();
			}
		}

	    /// <summary>
	    /// Read only by UpdateShiftClock when the board's DCLK unit cycle is not in the map; its
	    /// Clock divided by that cycle gives the text shown.
	    /// </summary>
	    public ClockAndPhaseValue ClkAndPhase { get; set; }

		private SenderProperty _senderProperty = null;
		public SenderProperty SenderProperty
		{
			get { return _senderProperty; }
			set
			{
				_senderProperty = value;
				
				// Same guard as the board setter: nothing is drawn until ScanBdProperty is also
				// set.
				UpdateParameters();
				UpdateCapability();
			}
		}
		/// <summary>
		/// 是否参数有效
		/// </summary>
		public bool IsParametersValidate
		{
			// True only when this control and the embedded decode control both report valid input.
			get { return IsAllParasValid() && this.uC_CapabilityDecode1.IsParametersValidate; }
		}

        /// <summary>
        /// 独立视频是否使用（D类信号）
        /// </summary>
		bool ICapabilityUserControl.IsUseDSignal
        {
            get { return base.IsUseDSignal; }
            set { base.IsUseDSignal = value; }
        }
		public IScanBoardNewCapability ScanBdCapability
		{
			// _chipInfo is created in the constructor; UpdateCapability refreshes this capability
			// before reading BrightEfficiency from it.
			get { return _chipInfo.ScanBdCap; }
		}
		#endregion

		#region 主程序入口
		/// <summary>
		/// 构造函数
		/// </summary>
		public UC_Capability_ChipSM16399()
		{
			InitializeComponent();
			this.toolTip_refresh = new ToolTip();
			this.toolTip_refresh.ShowAlways = true;
			this.ChipType = new ChipType(407, false);
			this._chipInfo = new ChipSM16399Info();
			this.uC_CapabilityDecode1.UpdateLanguage(_hsTable, _hsProtocalTable);
			this.uC_CapabilityDecode1.IsPWMChip = this._chipInfo.IsPWMChip;
			// The decode control calls back here, so changes made inside it also recompute the
			// figures shown on this control.
			this.uC_CapabilityDecode1.DecodeValueChanged = this.OnDecodeValueChanged;
			//防控件闪烁
			this.DoubleBuffered = true;
		}

		/// <summary>
		/// 更改解码属性回调方法
		/// </summary>
		private void OnDecodeValueChanged()
		{
			UpdateCapability();
		}
		#endregion

		#region 更新控件

        /// <summary>
        /// 更新参数
        /// </summary>
		public void UpdateParameters()
		{
            // Both properties are needed: the lists come from the board and the refresh figures
            // use the sender's FieldRate.
            if (_scanBdProperty == null || _senderProperty == null)
            {
                return;
            }

			// 初始化以下数据
            InitClockControl();
            InitPhaseControl();
            InitLineScanGrayScale();
            InitGclkFreqP();
            InitGclkFreqR();
            // Setting the low-gray check box and multiplier here fires their handlers, which store
            // the values back into the chip property and recompute.
            InitLowGrayControl();
            InitSetGclkFreqPByMySelfToConfigfile();
            InitGclkRreqP3();

			//更新值
			this.UpdateShiftClock();
			// The lists must be filled before these run: UpdateShiftClock searches the map
			// InitClockControl just built, and the phase and divider lookups select by index into
			// the fresh items.
			this.UpdatePhaseControl();
			this.UpdateDutyControl();
			this.UpdateGclkFreqP();
			this.UpdateGclkFreqR();
			this.UpdateLineScanGrayScale();

            // Recompute once all controls hold the stored values, then let the decode control
            // reload its own part.
            this.UpdateCapability();
            this.uC_CapabilityDecode1.UpdateParameters();
		}

		
		/// <summary>
		/// 更新能力参数
		/// </summary>
		public void UpdateCapability()
		{
			if (_scanBdProperty == null || _senderProperty == null)
			{
				return;
			}
			// Falls back to a default property when the board carries another chip's settings, so
			// the figures below still get numbers.
			ChipSM16399RGBVExtendProperty p = new ChipSM16399RGBVExtendProperty();
			ChipSM16399RGBVExtendProperty p_SM1699RBGV = (_scanBdProperty.ChipPropey as ChipSM16399RGBVExtendProperty);
			if (p_SM1699RBGV != null)
			{
				p = p_SM1699RBGV;
			}

			// Must run before BrightEfficiency is read further down.
			this._chipInfo.ScanBdCap.UpdateParameters(this._scanBdProperty,this._senderProperty.FieldRate);

			//GCLK频率
			float p1 = (float)p.RefreshMagnificationP1;
			float p2 = (float)p.RefreshMagnificationP2;
			float p3 = (float)p.RefreshMagnificationP3;
			int r = p.RefreshMagnificationR;
			float pval = p2 / (p1 * p3);
			// GCLK MHz = 125 / DCLK unit cycle × P2/(P1×P3) / R; e.g. cycle 10, P1 1, P2 2, P3 1,
			// R 2 gives 12.5 × 2 / 2 = 12.5.
			float gclkFreq = (125f / ((float)_scanBdProperty.DclkUnitCycle) * pval) / r;
			this.textBox_GclkFreq.Text = gclkFreq.ToString("f1");

            //传接收控制系统最小频率限制，芯片不存在2Mhz以下频率
            if (gclkFreq < 2)
            {
                SetParametesValid(SBCapNameType.GclkFreqMin, textBox_GclkFreq, false);
            }
            else
            {
                SetParametesValid(SBCapNameType.GclkFreqMin, textBox_GclkFreq, true);
            }

			// Listeners are told before the refresh figures are written, and this happens even
			// when the method stops early below.
			if (this.CapValueChanged != null)
			{
				this.CapValueChanged(this, new EventArgs());
			}

			//刷新率
			float m = p.LittlePeriodCount + 1;
            if (p.TakePhotosOptimization)
            {
                // With no DCLK item selected the method returns here, leaving refresh rate, gray
                // level, start refresh, brightness and the 18-bit display as they were.
                if (comboBox_ShiftClock.SelectedIndex == -1)
                {
                    return;
                }
                string strDclk = comboBox_ShiftClock.SelectedItem.ToString();
                float tmp;
                if (float.TryParse(strDclk, out tmp))
                {
                    // Refresh Hz = 1 / ((GCLK + blank units per scan) × DCLK period in µs × 1e-6 ×
                    // scan count); e.g. 1000 units at 25 MHz take 40 µs, × 16 scans is 640 µs,
                    // giving 1562.5 Hz.
                    float refresh = (float)(1 / ((_scanBdProperty.GclkNumPerScan + _scanBdProperty.BlankUnitNumPerScan) * (1f / tmp) * Math.Pow(10, -6) * (int)_scanBdProperty.StandardLedModuleProp.ScanType));
                    // Rounded down to a whole multiple of the field rate: 1562.5 at 60 Hz gives
                    // floor(26.04) × 60 = 1560.
                    float refresh2 = (float)Math.Floor(refresh / _senderProperty.FieldRate) * _senderProperty.FieldRate;
                    this.textBox_RefreshRate.Text = refresh2.ToString("f0");
                }
            }
            else
            {
                // Without photo optimisation the rate is (LittlePeriodCount + 1) × field rate,
                // e.g. a count of 31 at 60 Hz gives 32 × 60 = 1920.
                this.textBox_RefreshRate.Text = (m * _senderProperty.FieldRate).ToString("f0");
            }
			//灰度级数
			this.textBox_GrayLevel.Text = _scanBdProperty.GrayDepth.ToString();

			// 起灰刷新率
			float startRefresh = _senderProperty.FieldRate * p.LowGrayHigh * (1 + UShortOperation.GetBitsValue(p.RedProperty.RegisterArray[11],(byte)7,(byte)5));
			// Start refresh is field rate × low-gray multiplier × (1 + a bit field read from
			// register 11 of RedProperty), e.g. 60 × 2 × (1 + 1) = 240 Hz.
			this.label_StartRefreshValue.Text = startRefresh.ToString("f0") + "Hz";

			// 亮度有效率
            //预判次这部分代码，是为了把原来页面上的 亮度有效率 从其他参数中分离出来.
            float brightEfficiency = (_chipInfo.ScanBdCap.BrightEfficiency >= 0) ? _chipInfo.ScanBdCap.BrightEfficiency : 0;
            // A negative efficiency shows as 0; an efficiency of 0.8532 shows as "85.32%".
            this.label_BrightEcyValue.Text = (brightEfficiency * 100).ToString("f2") + "%";

			//刷新18bit变化
			this.Update18BitUI();
		}

		/// <summary>
		/// 保存参数
		/// </summary>
		public void SaveParameter()
		{
			// SaveShiftClock runs before SavePhase because it rebuilds the phase list for the new
			// cycle and clamps the selection that SavePhase then stores.
			this.SaveShiftClock();
			this.SaveOccupy();
			this.SavePhase();
			this.SaveGclkFreqP();
			this.SaveGclkFreqR();
			this.SaveLineScanGrayScale();
			this.uC_CapabilityDecode1.SaveParameter();
		}
		#endregion

		#region 内部方法

        /// <summary>
        /// 18Bit变化
        /// </summary>
        public override void Update18BitUI()
        {
            if (_scanBdProperty == null)
            {
                return;
            }
            // 18-bit mode adds two gray bits, capped at 16: depth 14 shows 16 and depth 15 also
            // shows 16 rather than 17. UpdateCapability calls this last, so it replaces the plain
            // GrayDepth text written there.
            int ss = _scanBdProperty.Enable18BitModel ? 2 : 0;
            //刷新灰度
            this.textBox_GrayLevel.Text = (_scanBdProperty.GrayDepth + ss > 16 ? 16 : _scanBdProperty.GrayDepth + ss).ToString();
        }

		#region Dclk

		/// <summary>
		/// 初始化Dclk时钟
		/// </summary>
		private void InitClockControl()
		{
			// Range of DCLK unit cycles offered; each entry shows 125 / cycle MHz, so cycle 5
			// shows "25.0".
			byte minShiftClockUnitCycle = 4;
			byte maxShiftClockUnitCycle = 64;

			this.comboBox_ShiftClock.Items.Clear();
			stc_ShiftClockUnitCycle.Clear();

			float tmpvalue;
			string s;
			// Walking down from 64 means that when several cycles round to the same text the
			// largest wins: 64, 63, 62 and 61 all give "2.0", so "2.0" maps to 64 and cycles 61 to
			// 63 never appear in the map.
			for (int i = maxShiftClockUnitCycle; i >= minShiftClockUnitCycle; i--)
			{
				tmpvalue = (125f / (float)i);
				s = tmpvalue.ToString("f1");
				if (!this.comboBox_ShiftClock.Items.Contains(s))
				{
					this.comboBox_ShiftClock.Items.Add(s);
					ShiftClockMapTable scmt = new ShiftClockMapTable();
					scmt.Value = (byte)i;
					// UIValue is parsed back from the rounded text, so SaveShiftClock can match it
					// against a value parsed from that same text.
					scmt.UIValue = float.Parse(s);
					stc_ShiftClockUnitCycle.Add(scmt);
				}
			}
		}

		/// <summary>
		/// 初始化DCLK相位
		/// </summary>
		private void InitPhaseControl()
		{
			this.comboBox_Phase.Items.Clear();
			// One phase per DCLK unit cycle, so the phases run from 0 to cycle − 1; a cycle of 5
			// gives 0 to 4.
			for (byte i = 0; i < _scanBdProperty.DclkUnitCycle; i++)
			{
				this.comboBox_Phase.Items.Add(i.ToString());
			}
		}
       
		#endregion Dclk

		#region GCLK

		/// <summary>
		/// 初始化是否手动设置GCLK 的 Pi
		/// </summary>
		private void InitSetGclkFreqPByMySelfToConfigfile()
		{
			// Setting Checked raises checkBox_SettingMySelf_CheckedChanged when the value changes,
			// which shows or hides the manual P panel.
			this.checkBox_SettingMySelf.Checked = (_scanBdProperty.ChipPropey as ChipSM16399RGBVExtendProperty).SetGclkFreqPByMySelfToConfigfile;
		}

		/// <summary>
		/// 初始化手动设置的Pi 的 P3参数
		/// </summary>
		private void InitGclkRreqP3()
		{
			ChipSM16399RGBVExtendProperty p = (_scanBdProperty.ChipPropey as ChipSM16399RGBVExtendProperty);

			this.comboBox_SettingP3.Items.Clear();
			this.comboBox_SettingP3 .Items .Add(1);
			this.comboBox_SettingP3.Items.Add(2);
			this.comboBox_SettingP3.Items.Add(4);
			// Items are boxed ints, so IndexOf matches by value; a stored P3 other than 1, 2 or 4
			// leaves nothing selected.
			this.comboBox_SettingP3.SelectedIndex = this.comboBox_SettingP3.Items.IndexOf((int)p.RefreshMagnificationP3);
		}

        /// <summary>
        /// 初始化GCLK频率P
        /// </summary>
		private void InitGclkFreqP()
		{
			this.comboBox_GclkRreqP.Items.Clear();
			// Seventeen steps of 0.25 from 0.5 to 4.5, then 5, 5.5 and 6 to 10, giving 24 items
			// whose indices line up with the cases in SaveGclkFreqP and the list in
			// UpdateGclkFreqP.
			for (double i = 2; i < 19; i++)
			{
				this.comboBox_GclkRreqP.Items.Add(0.25d * i);
			}
			this.comboBox_GclkRreqP.Items.Add(5d);
			this.comboBox_GclkRreqP.Items.Add(5.5d);
			for (double i = 0; i < 5; i++)
			{
				this.comboBox_GclkRreqP.Items.Add(6d + i);
			}
		}

        /// <summary>
        /// 初始化GCLK频率R
        /// </summary>
		private void InitGclkFreqR()
		{
			this.comboBox_GclkRreqR.Items.Clear();
			// R choices 1 to 4 in order, so an item's index is always R − 1, which UpdateGclkFreqR
			// and SaveGclkFreqR depend on.
			for (int i = 1; i < 5; i++)
			{
				this.comboBox_GclkRreqR.Items.Add(i);
			}
		}
		#endregion GCLK

		#region 行扫灰阶

		/// <summary>
		/// 初始化行扫灰阶
		/// </summary>
		private void InitLineScanGrayScale()
		{
			this.comboBox_LineScanGrayScale.Items.Clear();
			// 129 items in steps of 4, from 0 to 512.
			for (int i = 0; i < 129; i++)
			{
				this.comboBox_LineScanGrayScale.Items.Add((i * 4));
			}
		}
		#endregion 行扫灰阶

		#region 低灰高刷

		/// <summary>
		/// 初始化低灰高刷
		/// </summary>
		private void InitLowGrayControl()
		{
			ChipSM16399RGBVExtendProperty p = (_scanBdProperty.ChipPropey as ChipSM16399RGBVExtendProperty);

			this.comboBox_LowGrayHighRef.Items.Clear();
			this.comboBox_LowGrayHighRef.Items.Add(1);
			this.comboBox_LowGrayHighRef.Items.Add(2);
			this.comboBox_LowGrayHighRef.Items.Add(4);
			this.comboBox_LowGrayHighRef.SelectedIndex = this.comboBox_LowGrayHighRef.Items.IndexOf((int)p.LowGrayHigh);
			// CheckedChanged fires only when Checked actually changes, so when the box already
			// matches the stored flag the handler is called by hand to apply the enable state and
			// the multiplier reset.
			if (this.checkBox_LowGrayHigh.Checked == p.LowGrayHighEn)
			{
				//设置互斥.
				checkBox_LowGrayHigh_CheckedChanged(null, null);
			}
			else
				this.checkBox_LowGrayHigh.Checked = p.LowGrayHighEn;
		}
		#endregion 低灰高刷

		#region update control

		/// <summary>
		/// 更新Dclk频率
		/// </summary>
		private void UpdateShiftClock()
		{
			// While set, SaveShiftClock, SaveOccupy and SavePhase ignore the change events raised
			// by writing the controls below.
			_bInitControl = true;
			bool bFind = false;
			for (int i = 0; i < stc_ShiftClockUnitCycle.Count; i++)
			{
				if (stc_ShiftClockUnitCycle[i].Value == _scanBdProperty.DclkUnitCycle)
				{
					// On this drop-down list, setting Text selects the matching item and raises
					// SelectedIndexChanged; the handler's save is skipped by the flag, but it
					// still recomputes.
					comboBox_ShiftClock.Text = stc_ShiftClockUnitCycle[i].UIValue.ToString("f1");
					bFind = true;
					break;
				}
			}
			if (!bFind)
			{
				// A cycle absent from the map, either outside 4 to 64 or one of the duplicates
				// dropped by InitClockControl, is shown from ClkAndPhase.Clock instead and flagged
				// invalid; ClkAndPhase must be set for this branch.
				float tmpclk = (float)this.ClkAndPhase.Clock / (float)_scanBdProperty.DclkUnitCycle;
				this.comboBox_ShiftClock.Text = tmpclk.ToString("f1");

				//标记失效控件.
				this.SetParametesValid(SBCapNameType.ShiftClockUnitCycle, this.comboBox_ShiftClock, false);
			}
			else
			{
				//标记有效控件.
				this.SetParametesValid(SBCapNameType.ShiftClockUnitCycle, this.comboBox_ShiftClock, true);
			}
			_bInitControl = false;
		}

		/// <summary>
		/// DCLK相位更新
		/// </summary>
		private void UpdatePhaseControl()
		{
			_bInitControl = true;
			comboBox_Phase.Text = _scanBdProperty.DclkPhase.ToString();
			
			//更新控件参数有效性.
			if (_scanBdProperty.DclkPhase >= _scanBdProperty.DclkUnitCycle)
			{
				this.SetParametesValid(SBCapNameType.DClockPhase, this.comboBox_Phase, false);
			}
			else
			{
				this.SetParametesValid(SBCapNameType.DClockPhase, this.comboBox_Phase, true);
			}
			
			_bInitControl = false;
		}

		/// <summary>
		/// DCLK 占空比更新
		/// </summary>
		private void UpdateDutyControl()
		{
			_bInitControl = true;
			int iDty = _scanBdProperty.DclkHighRatio;
			comboBox_Occupy.Text = iDty.ToString();
			//更新控件参数有效性.
			if (iDty > 75 || iDty < 25)
			{
				this.SetParametesValid(SBCapNameType.ShiftClockHigh, this.comboBox_Occupy, false);
			}
			else
			{
				this.SetParametesValid(SBCapNameType.ShiftClockHigh, this.comboBox_Occupy, true);
			}
			_bInitControl = false;
		}

		/// <summary>
		/// GCLK频率P更新
		/// </summary>
		private void UpdateGclkFreqP()
		{
			float p1 = (float)((_scanBdProperty.ChipPropey as ChipSM16399RGBVExtendProperty).RefreshMagnificationP1);
			float p2 = (float)((_scanBdProperty.ChipPropey as ChipSM16399RGBVExtendProperty).RefreshMagnificationP2);
			float p3 = (float)((_scanBdProperty.ChipPropey as ChipSM16399RGBVExtendProperty).RefreshMagnificationP3);
			// P is P2/(P1×P3); e.g. P1 4, P2 9, P3 1 gives 2.25, which is item 7.
			float pgclkr = p2 / (p1 * p3);

			List<float> list = new List<float>();
			for (int i = 0; i < 16; i++)
			{
				list.Add(0.5f + 0.25f * i);
			}
			list.Add(4.5f);
			list.Add(5f);
			list.Add(5.5f);
			list.Add(6f);
			list.Add(7f);
			list.Add(8f);
			list.Add(9f);
			list.Add(10f);

			// Exact float match; a ratio not in the list falls back to the first item, 0.5.
			// Selecting an item raises comboBox_GclkRreqP_SelectedIndexChanged, which in preset
			// mode writes that item's P1 and P2 back.
			int tmpValue = list.IndexOf(pgclkr);
			if (tmpValue == -1)
			{
				this.comboBox_GclkRreqP.SelectedIndex = 0;
			}
			else
			{
				this.comboBox_GclkRreqP.SelectedIndex = tmpValue;
			}
		}

		/// <summary>
		/// GCLK分频系统R更新
		/// </summary>
		private void UpdateGclkFreqR()
		{
			int tmpR = (_scanBdProperty.ChipPropey as ChipSM16399RGBVExtendProperty).RefreshMagnificationR;
			if (this.comboBox_GclkRreqR.Items.Contains(tmpR))
			{
				// R maps to index R − 1; an R outside 1 to 4 falls back to the first item, 1.
				this.comboBox_GclkRreqR.SelectedIndex = tmpR - 1;
			}
			else
			{
				this.comboBox_GclkRreqR.SelectedIndex = 0;
			}
		}
		/// <summary>
		/// 行扫灰阶更新
		/// </summary>
		private void UpdateLineScanGrayScale()
		{
			int iLinegray = (_scanBdProperty.ChipPropey as ChipSM16399RGBVExtendProperty).LineScanGrayScale;
			// Boxed int items compare by value, so Contains and SelectedItem work with the stored
			// int; a value that is not a multiple of 4 up to 512 falls back to 0.
			if (this.comboBox_LineScanGrayScale.Items.Contains(iLinegray))
			{
				this.comboBox_LineScanGrayScale.SelectedItem = iLinegray;
			}
			else
			{
				this.comboBox_LineScanGrayScale.SelectedIndex = 0;
			}
		}
		#endregion update control

		#region Save
		/// <summary>
		/// 保存Dclk
		/// </summary>
		private void SaveShiftClock()
		{
			if (_bInitControl)
			{
				return;
			}
			try
			{
				if (this.comboBox_ShiftClock.SelectedIndex == -1 || this._scanBdProperty == null)
				{
					return;
				}
				// 更新时钟系数
				float tmpclk = float.Parse(comboBox_ShiftClock.Text);
				
				for (int i = 0; i < stc_ShiftClockUnitCycle.Count; i++)
				{
					if (stc_ShiftClockUnitCycle[i].UIValue == tmpclk)
					{
						_scanBdProperty.DclkUnitCycle = stc_ShiftClockUnitCycle[i].Value;
						break;
					}
				}

				//更新相位值
				int tempPhase = this.comboBox_Phase.SelectedIndex;
				InitPhaseControl();
				
				if (tempPhase >= _scanBdProperty.DclkUnitCycle)
                {
                    this.comboBox_Phase.SelectedIndex = this.comboBox_Phase.Items.Count - 1;
                }
				else
                {
                    this.comboBox_Phase.SelectedIndex = tempPhase;
                }
				
				_scanBdProperty.DclkPhase = (byte)this.comboBox_Phase.SelectedIndex;

				//标记控件有效.
				this.SetParametesValid(SBCapNameType.ShiftClockUnitCycle, this.comboBox_ShiftClock, true);
			}
			catch(Exception ex)
			{
				//标记控件无效.
				this.SetParametesValid(SBCapNameType.ShiftClockUnitCycle, this.comboBox_ShiftClock, false);
				SystemLogCtrl.Error("Dclk频率保存异常 >> " + ex.Message);
			}
		}

		/// <summary>
		/// 保存占空比
		/// </summary>
		private void SaveOccupy()
		{
			if (_bInitControl)
			{
				return;
			}
			try
			{
				float iDty;
				if (float.TryParse(this.comboBox_Occupy.Text, out iDty))
				{
					// An out-of-range duty is stored as 75 and flagged; text that is not a number
					// is flagged and nothing is stored.
					if (iDty > 75 || iDty < 25)
					{
						iDty = 75;
						//标记控件无效.
						this.SetParametesValid(SBCapNameType.ShiftClockHigh, this.comboBox_Occupy, false);
					}
					else
					{
						//标记控件有效.
						this.SetParametesValid(SBCapNameType.ShiftClockHigh, this.comboBox_Occupy, true);
					}
				}
				else
				{
					//标记控件无效.
					this.SetParametesValid(SBCapNameType.ShiftClockHigh, this.comboBox_Occupy, false);
					return;
				}
				if (_scanBdProperty != null)
				{
					_scanBdProperty.DclkHighRatio = (byte)iDty;

					// High-time count = duty × cycle / 100, rounded by Convert.ToByte and then
					// kept at most cycle − 1; a duty of 50 with a cycle of 6 gives 3.
					byte tmpDclkHigh = Convert.ToByte((((float)iDty) * ((float)_scanBdProperty.DclkUnitCycle)) / 100);
					
					//占空比不应该大于1.
					tmpDclkHigh = (byte)Math.Min(tmpDclkHigh, _scanBdProperty.DclkUnitCycle -1);
					_scanBdProperty.DclkHigh = tmpDclkHigh;
				}
			}
			catch (Exception ex)
			{
				SystemLogCtrl.Error("Dclk占空比保存异常 >> " + ex.Message);
			}
		}

		/// <summary>
		/// 保存相位
		/// </summary>
		private void SavePhase()
		{
			if (_bInitControl || this._scanBdProperty == null)
			{
				return;
			}
			// The phase is the item index, since the items are "0" to cycle − 1 in order.
			_scanBdProperty.DclkPhase = (byte)this.comboBox_Phase.SelectedIndex;
		}

		/// <summary>
		/// 保存GCLK_P
		/// </summary>
		private void SaveGclkFreqP()
		{
			if (_scanBdProperty == null || this.comboBox_GclkRreqP.SelectedIndex == -1)
			{
				return;
			}
			int selIndex = 1;
			int p1 = 1;
			int p2 = 0;
			int p3 = 1;
			selIndex = this.comboBox_GclkRreqP.SelectedIndex;

			// In preset mode the index picks P1 and P2, with P3 fixed at 1. In manual mode nothing
			// is written here; the stored values are pushed into the manual P1, P2 and P3 controls
			// instead.
			if (!this.checkBox_SettingMySelf.Checked)
			{
				switch (selIndex) 
				{
					case 0://0.5MHz
					{ p1 = 2; p2 = 1; break; }
					case 1://0.75MHz
					{ p1 = 4; p2 = 3; break; }
				    case 2://1MHz
					{ p1 = 1; p2 = 1; break; }
					case 3://1.25MHz
					{ p1 = 4; p2 = 5; break; } 
					case 4://1.5MHz
					{ p1 = 2; p2 = 3; break; }
					case 5://1.75MHz
					{ p1 = 4; p2 = 7; break; }
					case 6://2MHz
					{ p1 = 1; p2 = 2; break; }
					case 7://2.25MHz
					{ p1 = 4; p2 = 9; break; }
					case 8://2.5MHz
					{ p1 = 2; p2 = 5; break; }
					case 9://2.75MHz
					{ p1 = 4; p2 = 11; break; }
					case 10://3MHz
					{ p1 = 1; p2 = 3; break; }
					case 11://3.25MHz
					{ p1 = 4; p2 = 13; break; }
					case 12://3.5MHz
					{ p1 = 2; p2 = 7; break; }
					case 13://3.75MHz
					{ p1 = 4; p2 = 15; break; }
					case 14://4MHz
					{ p1 = 1; p2 = 4; break; }
					case 15://4.25MHz
					{ p1 = 4; p2 = 17; break; }
					case 16://4.5MHz
					{ p1 = 2; p2 = 9; break; }
					case 17://5MHz
					{ p1 = 1; p2 = 5; break; }
					case 18://5.5MHz
					{ p1 = 2; p2 = 11; break; }
					case 19://6MHz
					{ p1 = 1; p2 = 6; break; }
					case 20://7MHz
					{ p1 = 1; p2 = 7; break; }
					case 21://8MHz
					{ p1 = 1; p2 = 8; break; }
					case 22://9MHz
					{ p1 = 1; p2 = 9; break; }
					case 23://10MHz
					{ p1 = 1; p2 = 10; break; }
				}
				(_scanBdProperty.ChipPropey as ChipSM16399RGBVExtendProperty).RefreshMagnificationP1 = (byte)p1;
				(_scanBdProperty.ChipPropey as ChipSM16399RGBVExtendProperty).RefreshMagnificationP2 = (byte)p2;
				(_scanBdProperty.ChipPropey as ChipSM16399RGBVExtendProperty).RefreshMagnificationP3 = (byte)p3;
			}
			else
			{
				SetNumericUpDownControlValue(this.numericUpDown_SettingP1, (int)(_scanBdProperty.ChipPropey as ChipSM16399RGBVExtendProperty).RefreshMagnificationP1);
				SetNumericUpDownControlValue(this.numericUpDown_SettingP2, (int)(_scanBdProperty.ChipPropey as ChipSM16399RGBVExtendProperty).RefreshMagnificationP2);
				this.comboBox_SettingP3.SelectedIndex = this.comboBox_SettingP3.Items.IndexOf((int)(_scanBdProperty.ChipPropey as ChipSM16399RGBVExtendProperty).RefreshMagnificationP3);
			}
		}

		/// <summary>
		/// 保存GCLK_R
		/// </summary>
		private void SaveGclkFreqR()
		{
			// R is the selected index + 1, following the 1-to-4 item order.
			if (_scanBdProperty != null)
			{
				(_scanBdProperty.ChipPropey as ChipSM16399RGBVExtendProperty).RefreshMagnificationR = (byte)(this.comboBox_GclkRreqR.SelectedIndex + 1);
			}
		}

		/// <summary>
		/// 保存行扫灰度
		/// </summary>
		private void SaveLineScanGrayScale()
		{
			if (_scanBdProperty == null)
			{
				return;
			}
			int iLinegray = 1;
			// With nothing selected, the stored value becomes 1.
			if (this.comboBox_LineScanGrayScale.SelectedIndex != -1)
			{
				iLinegray = (int)this.comboBox_LineScanGrayScale.SelectedItem;
			}
			(_scanBdProperty.ChipPropey as ChipSM16399RGBVExtendProperty).LineScanGrayScale = iLinegray;
		}
		#endregion Save
		#endregion

		#region 事件响应

		#region 数据时钟

		/// <summary>
		/// Dclk频率改变响应
		/// </summary>
		private void comboBox_ShiftClock_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Saves first so UpdateCapability reads the new cycle, then the decode control
			// re-reads the ranges that depend on it.
			SaveShiftClock();
			UpdateCapability();
			//同步相关参数范围
			uC_CapabilityDecode1.UpdateParamsRange();
		}

		/// <summary>
		/// Dclk相位改变响应
		/// </summary>
		private void comboBox_Phase_SelectedIndexChanged(object sender, EventArgs e)
		{
			SavePhase();
		}

		/// <summary>
		/// Dclk占空比响应
		/// </summary>
		private void comboBox_Occupy_SelectedIndexChanged(object sender, EventArgs e)
		{
			SaveOccupy();
		}
		#endregion 数据时钟

		#region 灰度时钟

		#region 行扫灰阶
		private void comboBoxWithTooltip2_SelectedIndexChanged(object sender, EventArgs e)
		{
			SaveLineScanGrayScale();
			UpdateCapability();

		}
		#endregion 行扫灰阶

		#region 低灰高刷

		/// <summary>
		/// 低灰高刷倍率改变响应
		/// </summary>
		private void comboBox_LowGrayHighRef_SelectedIndexChanged(object sender, EventArgs e)
		{
			ChipSM16399RGBVExtendProperty p = (_scanBdProperty.ChipPropey as ChipSM16399RGBVExtendProperty);
			// Items are boxed ints; Convert.ToSingle and the byte cast turn the selection into 1,
			// 2 or 4.
			p.LowGrayHigh = (byte)Convert.ToSingle(this.comboBox_LowGrayHighRef.SelectedItem);
			UpdateCapability();
		}

		/// <summary>
		/// 低灰高刷响应
		/// </summary>
		private void checkBox_LowGrayHigh_CheckedChanged(object sender, EventArgs e)
		{
			ChipSM16399RGBVExtendProperty p = (_scanBdProperty.ChipPropey as ChipSM16399RGBVExtendProperty);
			p.LowGrayHighEn = this.checkBox_LowGrayHigh.Checked;
			this.comboBox_LowGrayHighRef.Enabled = this.checkBox_LowGrayHigh.Checked;
			// Turning the feature off resets the multiplier to the first item, 1, and calls its
			// handler directly, so the value is stored even when the index was already 0 and no
			// event fires.
			if (!this.checkBox_LowGrayHigh.Checked)
			{
				this.comboBox_LowGrayHighRef.SelectedIndex = 0;
				comboBox_LowGrayHighRef_SelectedIndexChanged(null, null);
			}
			else
				UpdateCapability();
		}
		#endregion 低灰高刷

		#region GCLK

		/// <summary>
		/// GCLK改变响应
		/// </summary>
		private void comboBox_GclkRreqP_SelectedIndexChanged(object sender, EventArgs e)
		{
            SaveGclkFreqP();
            UpdateCapability();
		}


		/// <summary>
		/// GCLK改变响应
		/// </summary>
		private void comboBox_GclkRreqR_SelectedValueChanged(object sender, EventArgs e)
		{
			SaveGclkFreqR();
			UpdateCapability();
		}

		#endregion GCLK

		#endregion

		#region 手动设置Gclk

		/// <summary>
		/// 手动设置Gclk
		/// </summary>
		private void checkBox_SettingMySelf_CheckedChanged(object sender, EventArgs e)
		{
			//保存属性值
			(_scanBdProperty.ChipPropey as ChipSM16399RGBVExtendProperty).SetGclkFreqPByMySelfToConfigfile = this.checkBox_SettingMySelf.Checked;

			// 更新控件值
			this.panel_SettingGclkFreqP.Visible = this.checkBox_SettingMySelf.Checked;
			// Manual and preset P entry exclude each other: the panel is visible only when the box
			// is checked, and the preset list is disabled then.
			this.comboBox_GclkRreqP.Enabled = !this.checkBox_SettingMySelf.Checked;

			//保存GCLK_P
			SaveGclkFreqP();

			//更新界面
			UpdateCapability();
		}

		#region 自定义GCLK
		/// <summary>
		/// 设置P1
		/// </summary>
		private void numericUpDown_SettingP1_ValueChanged(object sender, EventArgs e)
		{
			// The designer limits this box to 1 to 31, so the byte cast keeps the value and P1
			// never reaches zero in the GCLK division.
			if (_scanBdProperty == null)
			{
				return;
			}
			(_scanBdProperty.ChipPropey as ChipSM16399RGBVExtendProperty).RefreshMagnificationP1 = (byte)this.numericUpDown_SettingP1.Value;
			UpdateCapability();
		}

		/// <summary>
		/// 设置P2
		/// </summary>
		private void numericUpDown_SettingP2_ValueChanged(object sender, EventArgs e)
		{
			// Bounded to 1 to 31 like P1; the new P2 is stored and the GCLK frequency recomputed
			// at once.
			if (_scanBdProperty == null)
			{
				return;
			}
			(_scanBdProperty.ChipPropey as ChipSM16399RGBVExtendProperty).RefreshMagnificationP2 = (byte)this.numericUpDown_SettingP2.Value;
			UpdateCapability();
		}

		/// <summary>
		/// 设置P3
		/// </summary>
		private void comboBox_SettingP3_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Items are the boxed ints 1, 2 and 4, converted through float to a byte.
			if (_scanBdProperty == null)
			{
				return;
			}

			(_scanBdProperty.ChipPropey as ChipSM16399RGBVExtendProperty).RefreshMagnificationP3 = (byte)Convert.ToSingle(this.comboBox_SettingP3.SelectedItem);
			UpdateCapability();
		}

		#endregion 自定义GCLK

		#region Tooltip

		private void pictureBox_refresh_Click(object sender, EventArgs e)
		{
			ShowtoolTipRefresh();
		}

		private void ShowtoolTipRefresh()
		{
			string tipwarn;
			// Looks up the tip under "RefreshTip" in the language table and uses the built-in text
			// when it is missing.
			if (!CustomTransform.GetLanguageString("RefreshTip", this._hsTable, out tipwarn))
			{
				tipwarn = "大于128刷新率时，建议开启低灰高刷并将倍率设置为2以上";
			}
			// Clearing first leaves the picture box with only the current text.
			this.toolTip_refresh.RemoveAll();
			this.toolTip_refresh.SetToolTip(this.pictureBox_refresh, tipwarn); 
		}
		#endregion Tooltip
		#endregion
		#endregion

		#region window窗口自动生成代码
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Created in the constructor rather than in InitializeComponent, with ShowAlways set
		/// there.
		/// </summary>
		private System.Windows.Forms.ToolTip toolTip_refresh;
		private System.Windows.Forms.Label label_lineGrayLeve;
		private System.Windows.Forms.Label label_MHZ50;
		private System.Windows.Forms.Label label_Phase50;
		private System.Windows.Forms.Label label_OccupyPercent50;
		private System.Windows.Forms.Label label_Occupy50;
		private System.Windows.Forms.Label label_ShiftClock50;
		private System.Windows.Forms.Label label_GrayScale50;
		private System.Windows.Forms.Label label_HZ50;
		private System.Windows.Forms.Label label_LEDRefreshRate50;
		private System.Windows.Forms.Label label_BrightEcyValue;
		private System.Windows.Forms.Label label_BrightEfficiency50;
		private Nova.Control.ComboBoxWithTooltip comboBox_ShiftClock;
		private Nova.Control.ComboBoxWithTooltip comboBox_Phase;
		private Nova.Control.ComboBoxWithTooltip comboBox_Occupy;
		private Nova.Control.ComboBoxWithTooltip comboBox_LineScanGrayScale;
		private System.Windows.Forms.TextBox textBox_RefreshRate;
		private System.Windows.Forms.TextBox textBox_GrayLevel;
		private System.Windows.Forms.GroupBox groupBox_DataClock;
		private System.Windows.Forms.GroupBox groupBox_PerformanceParameter;
		/// <summary>
		/// Embedded decode control that shares this board property; its validity counts toward
		/// IsParametersValidate, and its SaveParameter runs with this control's.
		/// </summary>
		private SyveTra.GigabitSystem.UI.NewChip.UC_CapabilityDecode uC_CapabilityDecode1;
		private System.Windows.Forms.CheckBox checkBox_LowGrayHigh;
		private System.Windows.Forms.Label label_LowGrayHighRefs;
		private Nova.Control.ComboBoxWithTooltip comboBox_LowGrayHighRef;
		private System.Windows.Forms.GroupBox groupBox_GrayClock;
		private System.Windows.Forms.Label label_GrayClockR;
		private Nova.Control.ComboBoxWithTooltip comboBox_GclkRreqP;
		private System.Windows.Forms.Label label_GrayClockP;
		private System.Windows.Forms.TextBox textBox_GclkFreq;
		private System.Windows.Forms.Label lb_GCLKMHZ;
		private System.Windows.Forms.Label label_GclkFreq50;
		private Nova.Control.ComboBoxWithTooltip comboBox_GclkRreqR;
		private System.Windows.Forms.Label label_StartRefresh;
		private System.Windows.Forms.Label label_StartRefreshValue;
		private System.Windows.Forms.CheckBox checkBox_SettingMySelf;
		private System.Windows.Forms.NumericUpDown numericUpDown_SettingP1;
		private System.Windows.Forms.Panel panel_SettingGclkFreqP;
		private System.Windows.Forms.Label label_CustomP1;
		private System.Windows.Forms.Label label_CustomP2;
		private System.Windows.Forms.NumericUpDown numericUpDown_SettingP2;
		private Nova.Control.ComboBoxWithTooltip comboBox_SettingP3;
		private System.Windows.Forms.Label label_CustomP3;
		private System.Windows.Forms.PictureBox pictureBox_refresh;

		/// <summary>
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UC_Capability_ChipSM16399));
            this.label_lineGrayLeve = new System.Windows.Forms.Label();
            this.label_MHZ50 = new System.Windows.Forms.Label();
            this.label_Phase50 = new System.Windows.Forms.Label();
            this.label_OccupyPercent50 = new System.Windows.Forms.Label();
            this.label_Occupy50 = new System.Windows.Forms.Label();
            this.label_ShiftClock50 = new System.Windows.Forms.Label();
            this.label_GrayScale50 = new System.Windows.Forms.Label();
            this.label_HZ50 = new System.Windows.Forms.Label();
            this.label_LEDRefreshRate50 = new System.Windows.Forms.Label();
            this.label_BrightEcyValue = new System.Windows.Forms.Label();
            this.label_BrightEfficiency50 = new System.Windows.Forms.Label();
            this.comboBox_ShiftClock = new Nova.Control.ComboBoxWithTooltip();
            this.comboBox_Phase = new Nova.Control.ComboBoxWithTooltip();
            this.comboBox_Occupy = new Nova.Control.ComboBoxWithTooltip();
            this.comboBox_LineScanGrayScale = new Nova.Control.ComboBoxWithTooltip();
            this.textBox_RefreshRate = new System.Windows.Forms.TextBox();
            this.textBox_GrayLevel = new System.Windows.Forms.TextBox();
            this.groupBox_DataClock = new System.Windows.Forms.GroupBox();
            this.groupBox_PerformanceParameter = new System.Windows.Forms.GroupBox();
            this.pictureBox_refresh = new System.Windows.Forms.PictureBox();
            this.label_StartRefresh = new System.Windows.Forms.Label();
            this.label_StartRefreshValue = new System.Windows.Forms.Label();
            this.checkBox_LowGrayHigh = new System.Windows.Forms.CheckBox();
            this.label_LowGrayHighRefs = new System.Windows.Forms.Label();
            this.comboBox_LowGrayHighRef = new Nova.Control.ComboBoxWithTooltip();
            this.uC_CapabilityDecode1 = new SyveTra.GigabitSystem.UI.NewChip.UC_CapabilityDecode();
            this.groupBox_GrayClock = new System.Windows.Forms.GroupBox();
            this.panel_SettingGclkFreqP = new System.Windows.Forms.Panel();
            this.comboBox_SettingP3 = new Nova.Control.ComboBoxWithTooltip();
            this.label_CustomP3 = new System.Windows.Forms.Label();
            this.label_CustomP2 = new System.Windows.Forms.Label();
            this.numericUpDown_SettingP2 = new System.Windows.Forms.NumericUpDown();
            this.label_CustomP1 = new System.Windows.Forms.Label();
            this.numericUpDown_SettingP1 = new System.Windows.Forms.NumericUpDown();
            this.checkBox_SettingMySelf = new System.Windows.Forms.CheckBox();
            this.label_GrayClockR = new System.Windows.Forms.Label();
            this.label_GrayClockP = new System.Windows.Forms.Label();
            this.comboBox_GclkRreqR = new Nova.Control.ComboBoxWithTooltip();
            this.textBox_GclkFreq = new System.Windows.Forms.TextBox();
            this.comboBox_GclkRreqP = new Nova.Control.ComboBoxWithTooltip();
            this.lb_GCLKMHZ = new System.Windows.Forms.Label();
            this.label_GclkFreq50 = new System.Windows.Forms.Label();
            this.groupBox_DataClock.SuspendLayout();
            this.groupBox_PerformanceParameter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_refresh)).BeginInit();
            this.groupBox_GrayClock.SuspendLayout();
            this.panel_SettingGclkFreqP.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SettingP2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SettingP1)).BeginInit();
            this.SuspendLayout();
            // 
            // label_lineGrayLeve
            // 
            this.label_lineGrayLeve.AutoEllipsis = true;
            this.label_lineGrayLeve.Location = new System.Drawing.Point(10, 105);
            this.label_lineGrayLeve.Name = "label_lineGrayLeve";
            this.label_lineGrayLeve.Size = new System.Drawing.Size(84, 20);
            this.label_lineGrayLeve.TabIndex = 242;
            this.label_lineGrayLeve.Text = "行扫灰阶:";
            this.label_lineGrayLeve.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_MHZ50
            // 
            this.label_MHZ50.AutoEllipsis = true;
            this.label_MHZ50.Location = new System.Drawing.Point(183, 26);
            this.label_MHZ50.Name = "label_MHZ50";
            this.label_MHZ50.Size = new System.Drawing.Size(70, 20);
            this.label_MHZ50.TabIndex = 235;
            this.label_MHZ50.Text = "MHz";
            this.label_MHZ50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_Phase50
            // 
            this.label_Phase50.AutoEllipsis = true;
            this.label_Phase50.Location = new System.Drawing.Point(6, 49);
            this.label_Phase50.Name = "label_Phase50";
            this.label_Phase50.Size = new System.Drawing.Size(84, 20);
            this.label_Phase50.TabIndex = 234;
            this.label_Phase50.Text = "DCLK相位:";
            this.label_Phase50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_OccupyPercent50
            // 
            this.label_OccupyPercent50.AutoEllipsis = true;
            this.label_OccupyPercent50.Location = new System.Drawing.Point(183, 78);
            this.label_OccupyPercent50.Name = "label_OccupyPercent50";
            this.label_OccupyPercent50.Size = new System.Drawing.Size(70, 20);
            this.label_OccupyPercent50.TabIndex = 233;
            this.label_OccupyPercent50.Text = "(25~75) %";
            this.label_OccupyPercent50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_Occupy50
            // 
            this.label_Occupy50.AutoEllipsis = true;
            this.label_Occupy50.Location = new System.Drawing.Point(6, 74);
            this.label_Occupy50.Name = "label_Occupy50";
            this.label_Occupy50.Size = new System.Drawing.Size(84, 20);
            this.label_Occupy50.TabIndex = 232;
            this.label_Occupy50.Text = "DCLK占空比:";
            this.label_Occupy50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_ShiftClock50
            // 
            this.label_ShiftClock50.AutoEllipsis = true;
            this.label_ShiftClock50.Location = new System.Drawing.Point(6, 24);
            this.label_ShiftClock50.Name = "label_ShiftClock50";
            this.label_ShiftClock50.Size = new System.Drawing.Size(84, 20);
            this.label_ShiftClock50.TabIndex = 231;
            this.label_ShiftClock50.Text = "DCLK频率:";
            this.label_ShiftClock50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_GrayScale50
            // 
            this.label_GrayScale50.AutoEllipsis = true;
            this.label_GrayScale50.Location = new System.Drawing.Point(10, 76);
            this.label_GrayScale50.Name = "label_GrayScale50";
            this.label_GrayScale50.Size = new System.Drawing.Size(84, 20);
            this.label_GrayScale50.TabIndex = 230;
            this.label_GrayScale50.Text = "灰度级数:";
            this.label_GrayScale50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_HZ50
            // 
            this.label_HZ50.AutoEllipsis = true;
            this.label_HZ50.Location = new System.Drawing.Point(183, 21);
            this.label_HZ50.Name = "label_HZ50";
            this.label_HZ50.Size = new System.Drawing.Size(70, 20);
            this.label_HZ50.TabIndex = 229;
            this.label_HZ50.Text = "Hz";
            this.label_HZ50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_LEDRefreshRate50
            // 
            this.label_LEDRefreshRate50.AutoEllipsis = true;
            this.label_LEDRefreshRate50.Location = new System.Drawing.Point(10, 21);
            this.label_LEDRefreshRate50.Name = "label_LEDRefreshRate50";
            this.label_LEDRefreshRate50.Size = new System.Drawing.Size(84, 20);
            this.label_LEDRefreshRate50.TabIndex = 228;
            this.label_LEDRefreshRate50.Text = "视觉刷新频率:";
            this.label_LEDRefreshRate50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_BrightEcyValue
            // 
            this.label_BrightEcyValue.AutoSize = true;
            this.label_BrightEcyValue.Location = new System.Drawing.Point(96, 52);
            this.label_BrightEcyValue.Name = "label_BrightEcyValue";
            this.label_BrightEcyValue.Size = new System.Drawing.Size(47, 12);
            this.label_BrightEcyValue.TabIndex = 271;
            this.label_BrightEcyValue.Text = "label12";
            // 
            // label_BrightEfficiency50
            // 
            this.label_BrightEfficiency50.AutoEllipsis = true;
            this.label_BrightEfficiency50.Location = new System.Drawing.Point(10, 48);
            this.label_BrightEfficiency50.Name = "label_BrightEfficiency50";
            this.label_BrightEfficiency50.Size = new System.Drawing.Size(84, 20);
            this.label_BrightEfficiency50.TabIndex = 270;
            this.label_BrightEfficiency50.Text = "亮度有效率:";
            this.label_BrightEfficiency50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBox_ShiftClock
            // 
            this.comboBox_ShiftClock.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_ShiftClock.FormattingEnabled = true;
            this.comboBox_ShiftClock.Location = new System.Drawing.Point(96, 24);
            this.comboBox_ShiftClock.Name = "comboBox_ShiftClock";
            this.comboBox_ShiftClock.Size = new System.Drawing.Size(83, 20);
            this.comboBox_ShiftClock.TabIndex = 334;
            this.comboBox_ShiftClock.SelectedIndexChanged += new System.EventHandler(this.comboBox_ShiftClock_SelectedIndexChanged);
            // 
            // comboBox_Phase
            // 
            this.comboBox_Phase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Phase.FormattingEnabled = true;
            this.comboBox_Phase.Location = new System.Drawing.Point(96, 49);
            this.comboBox_Phase.Name = "comboBox_Phase";
            this.comboBox_Phase.Size = new System.Drawing.Size(83, 20);
            this.comboBox_Phase.TabIndex = 335;
            this.comboBox_Phase.SelectedIndexChanged += new System.EventHandler(this.comboBox_Phase_SelectedIndexChanged);
            // 
            // comboBox_Occupy
            // 
            this.comboBox_Occupy.FormattingEnabled = true;
            this.comboBox_Occupy.Items.AddRange(new object[] {
            "25",
            "50",
            "75"});
            this.comboBox_Occupy.Location = new System.Drawing.Point(96, 74);
            this.comboBox_Occupy.Name = "comboBox_Occupy";
            this.comboBox_Occupy.Size = new System.Drawing.Size(83, 20);
            this.comboBox_Occupy.TabIndex = 336;
            this.comboBox_Occupy.SelectedIndexChanged += new System.EventHandler(this.comboBox_Occupy_SelectedIndexChanged);
            // 
            // comboBox_LineScanGrayScale
            // 
            this.comboBox_LineScanGrayScale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_LineScanGrayScale.FormattingEnabled = true;
            this.comboBox_LineScanGrayScale.Location = new System.Drawing.Point(96, 106);
            this.comboBox_LineScanGrayScale.Name = "comboBox_LineScanGrayScale";
            this.comboBox_LineScanGrayScale.Size = new System.Drawing.Size(83, 20);
            this.comboBox_LineScanGrayScale.TabIndex = 367;
            this.comboBox_LineScanGrayScale.SelectedIndexChanged += new System.EventHandler(this.comboBoxWithTooltip2_SelectedIndexChanged);
            // 
            // textBox_RefreshRate
            // 
            this.textBox_RefreshRate.Enabled = false;
            this.textBox_RefreshRate.Location = new System.Drawing.Point(96, 21);
            this.textBox_RefreshRate.Name = "textBox_RefreshRate";
            this.textBox_RefreshRate.ReadOnly = true;
            this.textBox_RefreshRate.Size = new System.Drawing.Size(83, 21);
            this.textBox_RefreshRate.TabIndex = 369;
            // 
            // textBox_GrayLevel
            // 
            this.textBox_GrayLevel.Enabled = false;
            this.textBox_GrayLevel.Location = new System.Drawing.Point(96, 75);
            this.textBox_GrayLevel.Name = "textBox_GrayLevel";
            this.textBox_GrayLevel.ReadOnly = true;
            this.textBox_GrayLevel.Size = new System.Drawing.Size(83, 21);
            this.textBox_GrayLevel.TabIndex = 370;
            // 
            // groupBox_DataClock
            // 
            this.groupBox_DataClock.Controls.Add(this.label_Phase50);
            this.groupBox_DataClock.Controls.Add(this.label_ShiftClock50);
            this.groupBox_DataClock.Controls.Add(this.comboBox_Occupy);
            this.groupBox_DataClock.Controls.Add(this.label_Occupy50);
            this.groupBox_DataClock.Controls.Add(this.comboBox_Phase);
            this.groupBox_DataClock.Controls.Add(this.label_OccupyPercent50);
            this.groupBox_DataClock.Controls.Add(this.comboBox_ShiftClock);
            this.groupBox_DataClock.Controls.Add(this.label_MHZ50);
            this.groupBox_DataClock.Location = new System.Drawing.Point(3, 6);
            this.groupBox_DataClock.Name = "groupBox_DataClock";
            this.groupBox_DataClock.Size = new System.Drawing.Size(289, 108);
            this.groupBox_DataClock.TabIndex = 396;
            this.groupBox_DataClock.TabStop = false;
            this.groupBox_DataClock.Text = "数据时钟";
            // 
            // groupBox_PerformanceParameter
            // 
            this.groupBox_PerformanceParameter.Controls.Add(this.pictureBox_refresh);
            this.groupBox_PerformanceParameter.Controls.Add(this.label_StartRefresh);
            this.groupBox_PerformanceParameter.Controls.Add(this.label_StartRefreshValue);
            this.groupBox_PerformanceParameter.Controls.Add(this.checkBox_LowGrayHigh);
            this.groupBox_PerformanceParameter.Controls.Add(this.textBox_RefreshRate);
            this.groupBox_PerformanceParameter.Controls.Add(this.label_LowGrayHighRefs);
            this.groupBox_PerformanceParameter.Controls.Add(this.comboBox_LowGrayHighRef);
            this.groupBox_PerformanceParameter.Controls.Add(this.label_LEDRefreshRate50);
            this.groupBox_PerformanceParameter.Controls.Add(this.label_HZ50);
            this.groupBox_PerformanceParameter.Controls.Add(this.label_GrayScale50);
            this.groupBox_PerformanceParameter.Controls.Add(this.textBox_GrayLevel);
            this.groupBox_PerformanceParameter.Controls.Add(this.label_lineGrayLeve);
            this.groupBox_PerformanceParameter.Controls.Add(this.comboBox_LineScanGrayScale);
            this.groupBox_PerformanceParameter.Controls.Add(this.label_BrightEfficiency50);
            this.groupBox_PerformanceParameter.Controls.Add(this.label_BrightEcyValue);
            this.groupBox_PerformanceParameter.Location = new System.Drawing.Point(3, 116);
            this.groupBox_PerformanceParameter.Name = "groupBox_PerformanceParameter";
            this.groupBox_PerformanceParameter.Size = new System.Drawing.Size(289, 197);
            this.groupBox_PerformanceParameter.TabIndex = 397;
            this.groupBox_PerformanceParameter.TabStop = false;
            this.groupBox_PerformanceParameter.Text = "性能参数";
            // 
            // pictureBox_refresh
            // 
            this.pictureBox_refresh.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_refresh.Image")));
            this.pictureBox_refresh.Location = new System.Drawing.Point(205, 20);
            this.pictureBox_refresh.Name = "pictureBox_refresh";
            this.pictureBox_refresh.Size = new System.Drawing.Size(23, 23);
            this.pictureBox_refresh.TabIndex = 407;
            this.pictureBox_refresh.TabStop = false;
            this.pictureBox_refresh.Click += new System.EventHandler(this.pictureBox_refresh_Click);
            // 
            // label_StartRefresh
            // 
            this.label_StartRefresh.AutoEllipsis = true;
            this.label_StartRefresh.Location = new System.Drawing.Point(10, 167);
            this.label_StartRefresh.Name = "label_StartRefresh";
            this.label_StartRefresh.Size = new System.Drawing.Size(84, 20);
            this.label_StartRefresh.TabIndex = 402;
            this.label_StartRefresh.Text = "起灰刷新率:";
            this.label_StartRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_StartRefreshValue
            // 
            this.label_StartRefreshValue.AutoSize = true;
            this.label_StartRefreshValue.Location = new System.Drawing.Point(96, 171);
            this.label_StartRefreshValue.Name = "label_StartRefreshValue";
            this.label_StartRefreshValue.Size = new System.Drawing.Size(47, 12);
            this.label_StartRefreshValue.TabIndex = 403;
            this.label_StartRefreshValue.Text = "label12";
            // 
            // checkBox_LowGrayHigh
            // 
            this.checkBox_LowGrayHigh.AutoSize = true;
            this.checkBox_LowGrayHigh.Location = new System.Drawing.Point(185, 143);
            this.checkBox_LowGrayHigh.Name = "checkBox_LowGrayHigh";
            this.checkBox_LowGrayHigh.Size = new System.Drawing.Size(15, 14);
            this.checkBox_LowGrayHigh.TabIndex = 399;
            this.checkBox_LowGrayHigh.UseVisualStyleBackColor = true;
            this.checkBox_LowGrayHigh.CheckedChanged += new System.EventHandler(this.checkBox_LowGrayHigh_CheckedChanged);
            // 
            // label_LowGrayHighRefs
            // 
            this.label_LowGrayHighRefs.AutoEllipsis = true;
            this.label_LowGrayHighRefs.Location = new System.Drawing.Point(10, 136);
            this.label_LowGrayHighRefs.Name = "label_LowGrayHighRefs";
            this.label_LowGrayHighRefs.Size = new System.Drawing.Size(80, 20);
            this.label_LowGrayHighRefs.TabIndex = 401;
            this.label_LowGrayHighRefs.Text = "低灰高刷:";
            this.label_LowGrayHighRefs.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBox_LowGrayHighRef
            // 
            this.comboBox_LowGrayHighRef.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_LowGrayHighRef.FormattingEnabled = true;
            this.comboBox_LowGrayHighRef.Location = new System.Drawing.Point(96, 137);
            this.comboBox_LowGrayHighRef.Name = "comboBox_LowGrayHighRef";
            this.comboBox_LowGrayHighRef.Size = new System.Drawing.Size(82, 20);
            this.comboBox_LowGrayHighRef.TabIndex = 400;
            this.comboBox_LowGrayHighRef.SelectedIndexChanged += new System.EventHandler(this.comboBox_LowGrayHighRef_SelectedIndexChanged);
            // 
            // uC_CapabilityDecode1
            // 
            this.uC_CapabilityDecode1.AutoSize = true;
            this.uC_CapabilityDecode1.DecodeChipType = null;
            this.uC_CapabilityDecode1.IsDclkOrGclk = false;
            this.uC_CapabilityDecode1.IsPWMChip = false;
            this.uC_CapabilityDecode1.Location = new System.Drawing.Point(298, 142);
            this.uC_CapabilityDecode1.Name = "uC_CapabilityDecode1";
            this.uC_CapabilityDecode1.ScanBdProperty = null;
            this.uC_CapabilityDecode1.Size = new System.Drawing.Size(346, 129);
            this.uC_CapabilityDecode1.TabIndex = 398;
            // 
            // groupBox_GrayClock
            // 
            this.groupBox_GrayClock.Controls.Add(this.panel_SettingGclkFreqP);
            this.groupBox_GrayClock.Controls.Add(this.checkBox_SettingMySelf);
            this.groupBox_GrayClock.Controls.Add(this.label_GrayClockR);
            this.groupBox_GrayClock.Controls.Add(this.label_GrayClockP);
            this.groupBox_GrayClock.Controls.Add(this.comboBox_GclkRreqR);
            this.groupBox_GrayClock.Controls.Add(this.textBox_GclkFreq);
            this.groupBox_GrayClock.Controls.Add(this.comboBox_GclkRreqP);
            this.groupBox_GrayClock.Controls.Add(this.lb_GCLKMHZ);
            this.groupBox_GrayClock.Controls.Add(this.label_GclkFreq50);
            this.groupBox_GrayClock.Location = new System.Drawing.Point(305, 6);
            this.groupBox_GrayClock.Name = "groupBox_GrayClock";
            this.groupBox_GrayClock.Size = new System.Drawing.Size(339, 134);
            this.groupBox_GrayClock.TabIndex = 399;
            this.groupBox_GrayClock.TabStop = false;
            this.groupBox_GrayClock.Text = "灰度时钟";
            // 
            // panel_SettingGclkFreqP
            // 
            this.panel_SettingGclkFreqP.Controls.Add(this.comboBox_SettingP3);
            this.panel_SettingGclkFreqP.Controls.Add(this.label_CustomP3);
            this.panel_SettingGclkFreqP.Controls.Add(this.label_CustomP2);
            this.panel_SettingGclkFreqP.Controls.Add(this.numericUpDown_SettingP2);
            this.panel_SettingGclkFreqP.Controls.Add(this.label_CustomP1);
            this.panel_SettingGclkFreqP.Controls.Add(this.numericUpDown_SettingP1);
            this.panel_SettingGclkFreqP.Location = new System.Drawing.Point(11, 95);
            this.panel_SettingGclkFreqP.Name = "panel_SettingGclkFreqP";
            this.panel_SettingGclkFreqP.Size = new System.Drawing.Size(322, 32);
            this.panel_SettingGclkFreqP.TabIndex = 405;
            this.panel_SettingGclkFreqP.Visible = false;
            // 
            // comboBox_SettingP3
            // 
            this.comboBox_SettingP3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_SettingP3.FormattingEnabled = true;
            this.comboBox_SettingP3.Location = new System.Drawing.Point(254, 6);
            this.comboBox_SettingP3.Name = "comboBox_SettingP3";
            this.comboBox_SettingP3.Size = new System.Drawing.Size(62, 20);
            this.comboBox_SettingP3.TabIndex = 406;
            this.comboBox_SettingP3.SelectedIndexChanged += new System.EventHandler(this.comboBox_SettingP3_SelectedIndexChanged);
            // 
            // label_CustomP3
            // 
            this.label_CustomP3.AutoEllipsis = true;
            this.label_CustomP3.Location = new System.Drawing.Point(228, 5);
            this.label_CustomP3.Name = "label_CustomP3";
            this.label_CustomP3.Size = new System.Drawing.Size(28, 20);
            this.label_CustomP3.TabIndex = 403;
            this.label_CustomP3.Text = "P3:";
            this.label_CustomP3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_CustomP2
            // 
            this.label_CustomP2.AutoEllipsis = true;
            this.label_CustomP2.Location = new System.Drawing.Point(117, 5);
            this.label_CustomP2.Name = "label_CustomP2";
            this.label_CustomP2.Size = new System.Drawing.Size(28, 20);
            this.label_CustomP2.TabIndex = 401;
            this.label_CustomP2.Text = "P2:";
            this.label_CustomP2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_SettingP2
            // 
            this.numericUpDown_SettingP2.Location = new System.Drawing.Point(145, 6);
            this.numericUpDown_SettingP2.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numericUpDown_SettingP2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_SettingP2.Name = "numericUpDown_SettingP2";
            this.numericUpDown_SettingP2.Size = new System.Drawing.Size(62, 21);
            this.numericUpDown_SettingP2.TabIndex = 402;
            this.numericUpDown_SettingP2.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDown_SettingP2.ValueChanged += new System.EventHandler(this.numericUpDown_SettingP2_ValueChanged);
            // 
            // label_CustomP1
            // 
            this.label_CustomP1.AutoEllipsis = true;
            this.label_CustomP1.Location = new System.Drawing.Point(3, 5);
            this.label_CustomP1.Name = "label_CustomP1";
            this.label_CustomP1.Size = new System.Drawing.Size(28, 20);
            this.label_CustomP1.TabIndex = 158;
            this.label_CustomP1.Text = "P1:";
            this.label_CustomP1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_SettingP1
            // 
            this.numericUpDown_SettingP1.Location = new System.Drawing.Point(31, 6);
            this.numericUpDown_SettingP1.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numericUpDown_SettingP1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_SettingP1.Name = "numericUpDown_SettingP1";
            this.numericUpDown_SettingP1.Size = new System.Drawing.Size(62, 21);
            this.numericUpDown_SettingP1.TabIndex = 400;
            this.numericUpDown_SettingP1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_SettingP1.ValueChanged += new System.EventHandler(this.numericUpDown_SettingP1_ValueChanged);
            // 
            // checkBox_SettingMySelf
            // 
            this.checkBox_SettingMySelf.AutoEllipsis = true;
            this.checkBox_SettingMySelf.Location = new System.Drawing.Point(254, 78);
            this.checkBox_SettingMySelf.Name = "checkBox_SettingMySelf";
            this.checkBox_SettingMySelf.Size = new System.Drawing.Size(72, 16);
            this.checkBox_SettingMySelf.TabIndex = 404;
            this.checkBox_SettingMySelf.Text = "手动设置";
            this.checkBox_SettingMySelf.UseVisualStyleBackColor = true;
            this.checkBox_SettingMySelf.CheckedChanged += new System.EventHandler(this.checkBox_SettingMySelf_CheckedChanged);
            // 
            // label_GrayClockR
            // 
            this.label_GrayClockR.AutoEllipsis = true;
            this.label_GrayClockR.Location = new System.Drawing.Point(9, 53);
            this.label_GrayClockR.Name = "label_GrayClockR";
            this.label_GrayClockR.Size = new System.Drawing.Size(95, 12);
            this.label_GrayClockR.TabIndex = 151;
            this.label_GrayClockR.Text = "分频系数R:";
            // 
            // label_GrayClockP
            // 
            this.label_GrayClockP.AutoEllipsis = true;
            this.label_GrayClockP.Location = new System.Drawing.Point(9, 74);
            this.label_GrayClockP.Name = "label_GrayClockP";
            this.label_GrayClockP.Size = new System.Drawing.Size(84, 20);
            this.label_GrayClockP.TabIndex = 148;
            this.label_GrayClockP.Text = "分频系数P:";
            this.label_GrayClockP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBox_GclkRreqR
            // 
            this.comboBox_GclkRreqR.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_GclkRreqR.FormattingEnabled = true;
            this.comboBox_GclkRreqR.Location = new System.Drawing.Point(157, 49);
            this.comboBox_GclkRreqR.Name = "comboBox_GclkRreqR";
            this.comboBox_GclkRreqR.Size = new System.Drawing.Size(82, 20);
            this.comboBox_GclkRreqR.TabIndex = 152;
            this.comboBox_GclkRreqR.SelectedValueChanged += new System.EventHandler(this.comboBox_GclkRreqR_SelectedValueChanged);
            // 
            // textBox_GclkFreq
            // 
            this.textBox_GclkFreq.Enabled = false;
            this.textBox_GclkFreq.Location = new System.Drawing.Point(157, 23);
            this.textBox_GclkFreq.Name = "textBox_GclkFreq";
            this.textBox_GclkFreq.ReadOnly = true;
            this.textBox_GclkFreq.Size = new System.Drawing.Size(82, 21);
            this.textBox_GclkFreq.TabIndex = 147;
            // 
            // comboBox_GclkRreqP
            // 
            this.comboBox_GclkRreqP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_GclkRreqP.FormattingEnabled = true;
            this.comboBox_GclkRreqP.Location = new System.Drawing.Point(157, 74);
            this.comboBox_GclkRreqP.Name = "comboBox_GclkRreqP";
            this.comboBox_GclkRreqP.Size = new System.Drawing.Size(82, 20);
            this.comboBox_GclkRreqP.TabIndex = 149;
            this.comboBox_GclkRreqP.SelectedIndexChanged += new System.EventHandler(this.comboBox_GclkRreqP_SelectedIndexChanged);
            // 
            // lb_GCLKMHZ
            // 
            this.lb_GCLKMHZ.AutoEllipsis = true;
            this.lb_GCLKMHZ.Location = new System.Drawing.Point(252, 26);
            this.lb_GCLKMHZ.Name = "lb_GCLKMHZ";
            this.lb_GCLKMHZ.Size = new System.Drawing.Size(65, 18);
            this.lb_GCLKMHZ.TabIndex = 134;
            this.lb_GCLKMHZ.Text = "MHz";
            // 
            // label_GclkFreq50
            // 
            this.label_GclkFreq50.AutoEllipsis = true;
            this.label_GclkFreq50.Location = new System.Drawing.Point(9, 24);
            this.label_GclkFreq50.Name = "label_GclkFreq50";
            this.label_GclkFreq50.Size = new System.Drawing.Size(80, 20);
            this.label_GclkFreq50.TabIndex = 133;
            this.label_GclkFreq50.Text = "GCLK频率:";
            this.label_GclkFreq50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // UC_Capability_ChipSM16399
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.groupBox_GrayClock);
            this.Controls.Add(this.uC_CapabilityDecode1);
            this.Controls.Add(this.groupBox_PerformanceParameter);
            this.Controls.Add(this.groupBox_DataClock);
            this.Name = "UC_Capability_ChipSM16399";
            this.Size = new System.Drawing.Size(648, 314);
            this.groupBox_DataClock.ResumeLayout(false);
            this.groupBox_PerformanceParameter.ResumeLayout(false);
            this.groupBox_PerformanceParameter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_refresh)).EndInit();
            this.groupBox_GrayClock.ResumeLayout(false);
            this.groupBox_GrayClock.PerformLayout();
            this.panel_SettingGclkFreqP.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SettingP2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SettingP1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
	}
}
