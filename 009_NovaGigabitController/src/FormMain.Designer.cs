namespace Nova.GigabitController
{
    partial class FormMain
    {
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip_Main = new System.Windows.Forms.MenuStrip();
            this.statusStrip_Main = new System.Windows.Forms.StatusStrip();
            this.toolStripMenuItem_system = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_control = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_setting = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_help = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_plugIn = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripStatusLabel_ServerInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_ServerStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripMenuItem_Reconnect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_CommuMessageList = new System.Windows.Forms.ToolStripMenuItem();
            this.timer_countDown = new System.Windows.Forms.Timer(this.components);
            this.label_ControlSystem = new System.Windows.Forms.Label();
            this.label_ControlSystemCount = new System.Windows.Forms.Label();
            this.label_OtherDevice = new System.Windows.Forms.Label();
            this.label_OtherDeviceCount = new System.Windows.Forms.Label();
            this.groupBox_connectInfo = new System.Windows.Forms.GroupBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.ToolStripMenuItem_caculator = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_graphicControl = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_aboutFrom = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.label_sysTpeyInfo = new System.Windows.Forms.Label();
            this.label_sysTpey = new System.Windows.Forms.Label();
            this.linkLabel_changeSystem = new System.Windows.Forms.LinkLabel();
            this.label_connectedStatus = new System.Windows.Forms.Label();
            this.label_connectedStatusInfo = new System.Windows.Forms.Label();
            this.label_remoteAddr = new System.Windows.Forms.Label();
            this.label_remoteAddrInfo = new System.Windows.Forms.Label();
            this.ToolStripMenuItem_device = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox_MonitorInfo = new System.Windows.Forms.GroupBox();
            this.ToolStripMenuItem_user = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_AdvanceLogin = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_AdvanceLogout = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_language = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_china_zhcn = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_english_en = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_Information = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_libManage = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_CreateDB = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_selectDB = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_calibration = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_monitor = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_globalParams = new System.Windows.Forms.ToolStripMenuItem();
            this.panel_noScreenInfo = new System.Windows.Forms.Panel();
            this.panel_GapAfterTool = new System.Windows.Forms.Panel();
            this.panel_GapAfterConnect = new System.Windows.Forms.Panel();
            this.panel_GapBeforeStatus = new System.Windows.Forms.Panel();
            this.panel_Syn = new System.Windows.Forms.Panel();
            this.panel_Asyn = new System.Windows.Forms.Panel();
            this.label_AsynType = new System.Windows.Forms.Label();
            this.label_AsynComInfo = new System.Windows.Forms.Label();
            this.label_AsynTypeInfo = new System.Windows.Forms.Label();
            this.label_AsynCom = new System.Windows.Forms.Label();
            this.label_AsynTypeCount = new System.Windows.Forms.Label();
            this.label_AsynTypeCountInfo = new System.Windows.Forms.Label();
            this.ToolStripMenuItem_managerLib = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_debugerLogin = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_debugPage = new System.Windows.Forms.ToolStripMenuItem();
            this.linkLabel_DetailInfo = new System.Windows.Forms.LinkLabel();
            this.label_noScreenInfo = new System.Windows.Forms.LinkLabel();
            this.ToolStripMenuItem_pointDetect = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_enterDemo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItem_userDocument = new System.Windows.Forms.ToolStripMenuItem();
            this.linkLabel_LastCtrlInfo = new System.Windows.Forms.LinkLabel();
            this.EToolStripMenuItem_externalProgram = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_settingSender660 = new System.Windows.Forms.ToolStripMenuItem();
            this.MultiBatch_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_LoadProgram = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_SetStart = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_ConfigImpExp = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_Demo = new System.Windows.Forms.ToolStripMenuItem();
            this.timer_PointCheck = new System.Windows.Forms.Timer(this.components);
            this.ToolStripMenuItem_UpdatePassWord = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_QuicklyAdjustLines = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_VideoControl = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_SystemSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_UpdateInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_screenConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_brightness = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_funcCard = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_hwInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_combineManager = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_prestorePicture = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_expertConfigure = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_ScanBoardRelay = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_NovaiCare = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItem_screenEffectAdjust = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_MouduelId = new System.Windows.Forms.ToolStripMenuItem();
            this.timer_heartbitWithMonitor = new System.Windows.Forms.Timer(this.components);
            this.ToolStripMenuItem_LoginAsynDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_testTool = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_More = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_CLDClear = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_LightspotCorrection = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_ERB = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_DHCP = new System.Windows.Forms.ToolStripMenuItem();
            this.SenderRelayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_AutoUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.EquiSetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ThresholdToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButton_CareRegistrationNew = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator_QuickScreenConfig = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_LED = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_Brightness = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_dataBaseManager = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator_cabinet = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_correction = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator_correction = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_screenCotrol = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_sysMonitor = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_functionCard = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator_funcCard = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonTestTool = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_QuickScreenConfig = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_globalControl = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_pointDetect = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_ImagequalityEngine = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator_ImagequalityEngine = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_SysCfg = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_selfConfig = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_selfTest = new System.Windows.Forms.ToolStripButton();
            this.toolStrip_Main = new System.Windows.Forms.ToolStrip();
            this.ToolStripMenuItem_HWSaveCfg = new System.Windows.Forms.ToolStripMenuItem();
            this.timerRefrshScanCard = new System.Windows.Forms.Timer(this.components);
            this.toolStripSeparator_CareRegistration = new System.Windows.Forms.ToolStripSeparator();
            this.SmartAIToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_GreenUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButton_NCPSender = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_PingBossPrivatization = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_BoxDehumid = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_BlackScreen = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_ThermalCompensation = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_TestToolSet = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_exportLog = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_logExport = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_deviceCommu = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_CabinetsMaintenance = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButton_ProgramUpgrade = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator_ProgramUpgrade = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItem_VoltageDetection = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_BlackField = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_PingDrLogin = new System.Windows.Forms.ToolStripMenuItem();
            System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_AdjustLines = new System.Windows.Forms.ToolStripMenuItem();
            System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_NewAdjustLine = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip_Main.SuspendLayout();
            this.toolStrip_Main.SuspendLayout();
            this.statusStrip_Main.SuspendLayout();
            this.groupBox_connectInfo.SuspendLayout();
            this.panel_Syn.SuspendLayout();
            this.panel_Asyn.SuspendLayout();
            this.groupBox_MonitorInfo.SuspendLayout();
            this.panel_noScreenInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip_Main
            // 
            this.menuStrip_Main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_user,
            this.toolStripMenuItem_system,
            this.toolStripMenuItem_setting,
            this.toolStripMenuItem_control,
            this.toolStripMenuItem_plugIn,
            this.ToolStripMenuItem_language,
            this.toolStripMenuItem_help});
            this.menuStrip_Main.Location = new System.Drawing.Point(0, 0);
            this.menuStrip_Main.Size = new System.Drawing.Size(984, 25);
            this.menuStrip_Main.TabIndex = 0;
            this.menuStrip_Main.Name = "menuStrip_Main";
            this.menuStrip_Main.MouseMove += new System.Windows.Forms.MouseEventHandler(this.menuStrip_Main_MouseMove);
            // 
            // ToolStripMenuItem_user
            // 
            this.ToolStripMenuItem_user.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_AdvanceLogin,
            this.ToolStripMenuItem_AdvanceLogout,
            this.ToolStripMenuItem_UpdatePassWord,
            this.ToolStripMenuItem_debugerLogin,
            this.ToolStripMenuItem_debugPage,
            this.ToolStripMenuItem_LoginAsynDevice,
            this.ToolStripMenuItem_PingDrLogin,
            this.ToolStripMenuItem_Demo});
            this.ToolStripMenuItem_user.Name = "ToolStripMenuItem_user";
            this.ToolStripMenuItem_user.Text = "User";
            // 
            // ToolStripMenuItem_AdvanceLogin
            // 
            this.ToolStripMenuItem_AdvanceLogin.Name = "ToolStripMenuItem_AdvanceLogin";
            this.ToolStripMenuItem_AdvanceLogin.Text = "Advanced Login";
            this.ToolStripMenuItem_AdvanceLogin.Click += new System.EventHandler(this.ToolStripMenuItem_AdvanceLogin_Click);
            // 
            // ToolStripMenuItem_AdvanceLogout
            // 
            this.ToolStripMenuItem_AdvanceLogout.Name = "ToolStripMenuItem_AdvanceLogout";
            this.ToolStripMenuItem_AdvanceLogout.Text = "Logout";
            this.ToolStripMenuItem_AdvanceLogout.Visible = false;
            this.ToolStripMenuItem_AdvanceLogout.Click += new System.EventHandler(this.ToolStripMenuItem_AdvanceLogout_Click);
            // 
            // ToolStripMenuItem_UpdatePassWord
            // 
            this.ToolStripMenuItem_UpdatePassWord.Name = "ToolStripMenuItem_UpdatePassWord";
            this.ToolStripMenuItem_UpdatePassWord.Text = "Change Password";
            this.ToolStripMenuItem_UpdatePassWord.Visible = false;
            this.ToolStripMenuItem_UpdatePassWord.Click += new System.EventHandler(this.ToolStripMenuItem_UpdatePassWord_Click);
            // 
            // ToolStripMenuItem_debugerLogin
            // 
            this.ToolStripMenuItem_debugerLogin.Name = "ToolStripMenuItem_debugerLogin";
            this.ToolStripMenuItem_debugerLogin.Text = "Debugger Login";
            this.ToolStripMenuItem_debugerLogin.Click += new System.EventHandler(this.ToolStripMenuItem_debugerLogin_Click);
            // 
            // ToolStripMenuItem_debugPage
            // 
            this.ToolStripMenuItem_debugPage.Name = "ToolStripMenuItem_debugPage";
            this.ToolStripMenuItem_debugPage.Text = "Debug Page";
            this.ToolStripMenuItem_debugPage.Click += new System.EventHandler(this.ToolStripMenuItem_debugPage_Click);
            // 
            // ToolStripMenuItem_LoginAsynDevice
            // 
            this.ToolStripMenuItem_LoginAsynDevice.Name = "ToolStripMenuItem_LoginAsynDevice";
            this.ToolStripMenuItem_LoginAsynDevice.Text = "Login Async Device";
            this.ToolStripMenuItem_LoginAsynDevice.Click += new System.EventHandler(this.ToolStripMenuItem_LoginAsynDevice_Click);
            // 
            // ToolStripMenuItem_PingDrLogin
            // 
            this.ToolStripMenuItem_PingDrLogin.Name = "ToolStripMenuItem_PingDrLogin";
            this.ToolStripMenuItem_PingDrLogin.Text = "PingDr Login";
            this.ToolStripMenuItem_PingDrLogin.Click += new System.EventHandler(this.ToolStripMenuItem_PingDrLogin_Click);
            // 
            // ToolStripMenuItem_Demo
            // 
            this.ToolStripMenuItem_Demo.Name = "ToolStripMenuItem_Demo";
            this.ToolStripMenuItem_Demo.Text = "Demo Login";
            this.ToolStripMenuItem_Demo.Click += new System.EventHandler(this.ToolStripMenuItem_Demo_Click);
            // 
            // toolStripMenuItem_system
            // 
            this.toolStripMenuItem_system.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_Reconnect,
            this.toolStripMenuItem_CommuMessageList,
            this.toolStripSeparator6,
            this.ToolStripMenuItem_enterDemo,
            this.ToolStripMenuItem_device,
            this.ToolStripMenuItem_SystemSetting,
            this.ToolStripMenuItem_exportLog,
            this.toolStripMenuItem_LoadProgram,
            this.toolStripButton_NCPSender});
            this.toolStripMenuItem_system.Name = "toolStripMenuItem_system";
            this.toolStripMenuItem_system.Text = "System";
            // 
            // toolStripMenuItem_Reconnect
            // 
            this.toolStripMenuItem_Reconnect.Name = "toolStripMenuItem_Reconnect";
            this.toolStripMenuItem_Reconnect.Text = "Reconnect";
            this.toolStripMenuItem_Reconnect.Click += new System.EventHandler(this.toolStripMenuItem_Reconnect_Click);
            // 
            // toolStripMenuItem_CommuMessageList
            // 
            this.toolStripMenuItem_CommuMessageList.Name = "toolStripMenuItem_CommuMessageList";
            this.toolStripMenuItem_CommuMessageList.Text = "Communication Messages";
            this.toolStripMenuItem_CommuMessageList.Click += new System.EventHandler(this.toolStripMenuItem_CommuMessageList_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            // 
            // ToolStripMenuItem_enterDemo
            // 
            this.ToolStripMenuItem_enterDemo.Name = "ToolStripMenuItem_enterDemo";
            this.ToolStripMenuItem_enterDemo.Text = "Enter Demo Mode";
            this.ToolStripMenuItem_enterDemo.Click += new System.EventHandler(this.ToolStripMenuItem_enterDemo_Click);
            // 
            // ToolStripMenuItem_device
            // 
            this.ToolStripMenuItem_device.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_deviceCommu,
            this.ToolStripMenuItem_DHCP,
            this.ToolStripMenuItem_hwInfo});
            this.ToolStripMenuItem_device.Name = "ToolStripMenuItem_device";
            this.ToolStripMenuItem_device.Text = "Device";
            // 
            // ToolStripMenuItem_deviceCommu
            // 
            this.ToolStripMenuItem_deviceCommu.Name = "ToolStripMenuItem_deviceCommu";
            this.ToolStripMenuItem_deviceCommu.Text = "Device Communication";
            this.ToolStripMenuItem_deviceCommu.Click += new System.EventHandler(this.ToolStripMenuItem_deviceCommu_Click);
            // 
            // ToolStripMenuItem_DHCP
            // 
            this.ToolStripMenuItem_DHCP.Name = "ToolStripMenuItem_DHCP";
            this.ToolStripMenuItem_DHCP.Text = "DHCP Server";
            this.ToolStripMenuItem_DHCP.Click += new System.EventHandler(this.ToolStripMenuItem_DHCP_Click);
            // 
            // ToolStripMenuItem_hwInfo
            // 
            this.ToolStripMenuItem_hwInfo.Name = "ToolStripMenuItem_hwInfo";
            this.ToolStripMenuItem_hwInfo.Text = "Hardware Information";
            this.ToolStripMenuItem_hwInfo.Click += new System.EventHandler(this.ToolStripMenuItem_hwInfo_Click);
            // 
            // ToolStripMenuItem_SystemSetting
            // 
            this.ToolStripMenuItem_SystemSetting.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_ConfigImpExp,
            this.ToolStripMenuItem_SetStart});
            this.ToolStripMenuItem_SystemSetting.Name = "ToolStripMenuItem_SystemSetting";
            this.ToolStripMenuItem_SystemSetting.Text = "System Setting";
            // 
            // ToolStripMenuItem_ConfigImpExp
            // 
            this.ToolStripMenuItem_ConfigImpExp.Name = "ToolStripMenuItem_ConfigImpExp";
            this.ToolStripMenuItem_ConfigImpExp.Text = "Import/Export Configuration";
            this.ToolStripMenuItem_ConfigImpExp.Click += new System.EventHandler(this.ToolStripMenuItem_ConfigImpExp_Click);
            // 
            // ToolStripMenuItem_SetStart
            // 
            this.ToolStripMenuItem_SetStart.Name = "ToolStripMenuItem_SetStart";
            this.ToolStripMenuItem_SetStart.Text = "Start Position";
            this.ToolStripMenuItem_SetStart.Click += new System.EventHandler(this.ToolStripMenuItem_SetStart_Click);
            // 
            // ToolStripMenuItem_exportLog
            // 
            this.ToolStripMenuItem_exportLog.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_logExport});
            this.ToolStripMenuItem_exportLog.Name = "ToolStripMenuItem_exportLog";
            this.ToolStripMenuItem_exportLog.Text = "Log";
            // 
            // toolStripMenuItem_logExport
            // 
            this.toolStripMenuItem_logExport.Name = "toolStripMenuItem_logExport";
            this.toolStripMenuItem_logExport.Text = "Export Log";
            this.toolStripMenuItem_logExport.Click += new System.EventHandler(this.toolStripMenuItem_logExport_Click);
            // 
            // toolStripMenuItem_LoadProgram
            // 
            this.toolStripMenuItem_LoadProgram.Name = "toolStripMenuItem_LoadProgram";
            this.toolStripMenuItem_LoadProgram.Text = "Load Program";
            this.toolStripMenuItem_LoadProgram.Click += new System.EventHandler(this.toolStripMenuItem_LoadProgram_Click);
            // 
            // toolStripButton_NCPSender
            // 
            this.toolStripButton_NCPSender.Name = "toolStripButton_NCPSender";
            this.toolStripButton_NCPSender.Text = "NCP Sender";
            // 
            // toolStripMenuItem_setting
            // 
            this.toolStripMenuItem_setting.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_screenConfig,
            this.ToolStripMenuItem_brightness,
            this.ToolStripMenuItem_calibration,
            this.ToolStripMenuItem_graphicControl,
            this.ToolStripMenuItem_globalParams,
            this.ToolStripMenuItem_monitor,
            this.ToolStripMenuItem_funcCard,
            this.ToolStripMenuItem_combineManager,
            this.toolStripSeparator3,
            this.ToolStripMenuItem_prestorePicture,
            this.ToolStripMenuItem_expertConfigure,
            this.ToolStripMenuItem_screenEffectAdjust,
            this.ToolStripMenuItem_pointDetect,
            this.ToolStripMenuItem_MouduelId,
            this.ToolStripMenuItem_QuicklyAdjustLines,
            this.ToolStripMenuItem_LightspotCorrection,
            this.ToolStripMenuItem_ThermalCompensation,
            this.toolStripSeparator4,
            this.ToolStripMenuItem_ScanBoardRelay,
            this.ToolStripMenuItem_settingSender660,
            this.ToolStripMenuItem_CLDClear});
            this.toolStripMenuItem_setting.Name = "toolStripMenuItem_setting";
            this.toolStripMenuItem_setting.Text = "Settings";
            // 
            // ToolStripMenuItem_screenConfig
            // 
            this.ToolStripMenuItem_screenConfig.Name = "ToolStripMenuItem_screenConfig";
            this.ToolStripMenuItem_screenConfig.Text = "Screen Configuration";
            this.ToolStripMenuItem_screenConfig.Visible = false;
            this.ToolStripMenuItem_screenConfig.Click += new System.EventHandler(this.ToolStripMenuItem_screenConfig_Click);
            // 
            // ToolStripMenuItem_brightness
            // 
            this.ToolStripMenuItem_brightness.Name = "ToolStripMenuItem_brightness";
            this.ToolStripMenuItem_brightness.Text = "Brightness";
            this.ToolStripMenuItem_brightness.Click += new System.EventHandler(this.ToolStripMenuItem_brightness_Click);
            // 
            // ToolStripMenuItem_calibration
            // 
            this.ToolStripMenuItem_calibration.Name = "ToolStripMenuItem_calibration";
            this.ToolStripMenuItem_calibration.Text = "Calibration";
            this.ToolStripMenuItem_calibration.Visible = false;
            this.ToolStripMenuItem_calibration.Click += new System.EventHandler(this.ToolStripMenuItem_calibration_Click);
            // 
            // ToolStripMenuItem_graphicControl
            // 
            this.ToolStripMenuItem_graphicControl.Name = "ToolStripMenuItem_graphicControl";
            this.ToolStripMenuItem_graphicControl.Text = "Screen Control";
            this.ToolStripMenuItem_graphicControl.Click += new System.EventHandler(this.ToolStripMenuItem_graphicControl_Click);
            // 
            // ToolStripMenuItem_globalParams
            // 
            this.ToolStripMenuItem_globalParams.Name = "ToolStripMenuItem_globalParams";
            this.ToolStripMenuItem_globalParams.Text = "Global Parameters";
            this.ToolStripMenuItem_globalParams.Click += new System.EventHandler(this.ToolStripMenuItem_globalParams_Click);
            // 
            // ToolStripMenuItem_monitor
            // 
            this.ToolStripMenuItem_monitor.Name = "ToolStripMenuItem_monitor";
            this.ToolStripMenuItem_monitor.Text = "Monitoring";
            this.ToolStripMenuItem_monitor.Click += new System.EventHandler(this.ToolStripMenuItem_monitor_Click);
            // 
            // ToolStripMenuItem_funcCard
            // 
            this.ToolStripMenuItem_funcCard.Name = "ToolStripMenuItem_funcCard";
            this.ToolStripMenuItem_funcCard.Text = "Function Card";
            this.ToolStripMenuItem_funcCard.Click += new System.EventHandler(this.ToolStripMenuItem_funcCard_Click);
            // 
            // ToolStripMenuItem_combineManager
            // 
            this.ToolStripMenuItem_combineManager.Name = "ToolStripMenuItem_combineManager";
            this.ToolStripMenuItem_combineManager.Text = "Combine Manager";
            this.ToolStripMenuItem_combineManager.Visible = false;
            this.ToolStripMenuItem_combineManager.Click += new System.EventHandler(this.ToolStripMenuItem_combineManager_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // ToolStripMenuItem_prestorePicture
            // 
            this.ToolStripMenuItem_prestorePicture.Name = "ToolStripMenuItem_prestorePicture";
            this.ToolStripMenuItem_prestorePicture.Text = "Prestore Picture";
            this.ToolStripMenuItem_prestorePicture.Click += new System.EventHandler(this.ToolStripMenuItem_prestorePicture_Click);
            // 
            // ToolStripMenuItem_expertConfigure
            // 
            this.ToolStripMenuItem_expertConfigure.Name = "ToolStripMenuItem_expertConfigure";
            this.ToolStripMenuItem_expertConfigure.Text = "Expert Configure";
            this.ToolStripMenuItem_expertConfigure.Visible = false;
            this.ToolStripMenuItem_expertConfigure.Click += new System.EventHandler(this.ToolStripMenuItem_colorRestore_Click);
            // 
            // ToolStripMenuItem_screenEffectAdjust
            // 
            this.ToolStripMenuItem_screenEffectAdjust.Name = "ToolStripMenuItem_screenEffectAdjust";
            this.ToolStripMenuItem_screenEffectAdjust.Text = "Screen Effect Adjust";
            this.ToolStripMenuItem_screenEffectAdjust.Visible = false;
            this.ToolStripMenuItem_screenEffectAdjust.Click += new System.EventHandler(this.ToolStripMenuItem_screenEffectAdjust_Click);
            // 
            // ToolStripMenuItem_pointDetect
            // 
            this.ToolStripMenuItem_pointDetect.Name = "ToolStripMenuItem_pointDetect";
            this.ToolStripMenuItem_pointDetect.Text = "Point Detect";
            this.ToolStripMenuItem_pointDetect.Click += new System.EventHandler(this.ToolStripMenuItem_pointDetect_Click);
            // 
            // ToolStripMenuItem_MouduelId
            // 
            this.ToolStripMenuItem_MouduelId.Name = "ToolStripMenuItem_MouduelId";
            this.ToolStripMenuItem_MouduelId.Text = "Module ID";
            this.ToolStripMenuItem_MouduelId.Visible = false;
            this.ToolStripMenuItem_MouduelId.Click += new System.EventHandler(this.ToolStripMenuItem_MouduelId_Click);
            // 
            // ToolStripMenuItem_QuicklyAdjustLines
            // 
            this.ToolStripMenuItem_QuicklyAdjustLines.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            ToolStripMenuItem_AdjustLines,
            ToolStripMenuItem_NewAdjustLine});
            this.ToolStripMenuItem_QuicklyAdjustLines.Name = "ToolStripMenuItem_QuicklyAdjustLines";
            this.ToolStripMenuItem_QuicklyAdjustLines.Text = "Quickly Adjust Lines";
            // 
            // ToolStripMenuItem_AdjustLines
            // 
            ToolStripMenuItem_AdjustLines.Name = "ToolStripMenuItem_AdjustLines";
            ToolStripMenuItem_AdjustLines.Text = "Adjust Lines";
            ToolStripMenuItem_AdjustLines.Click += new System.EventHandler(this.ToolStripMenuItem_AdjustLines_Click);
            // 
            // ToolStripMenuItem_NewAdjustLine
            // 
            ToolStripMenuItem_NewAdjustLine.Name = "ToolStripMenuItem_NewAdjustLine";
            ToolStripMenuItem_NewAdjustLine.Text = "New Adjust Line";
            ToolStripMenuItem_NewAdjustLine.Click += new System.EventHandler(this.ToolStripMenuItem_NewAdjustLine_Click);
            // 
            // ToolStripMenuItem_LightspotCorrection
            // 
            this.ToolStripMenuItem_LightspotCorrection.Name = "ToolStripMenuItem_LightspotCorrection";
            this.ToolStripMenuItem_LightspotCorrection.Text = "Lightspot Correction";
            this.ToolStripMenuItem_LightspotCorrection.Click += new System.EventHandler(this.ToolStripMenuItem_LightspotCorrection_Click);
            // 
            // ToolStripMenuItem_ThermalCompensation
            // 
            this.ToolStripMenuItem_ThermalCompensation.Name = "ToolStripMenuItem_ThermalCompensation";
            this.ToolStripMenuItem_ThermalCompensation.Text = "Thermal Compensation";
            this.ToolStripMenuItem_ThermalCompensation.Visible = false;
            this.ToolStripMenuItem_ThermalCompensation.Click += new System.EventHandler(this.ToolStripMenuItem_ThermalCompensation_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // ToolStripMenuItem_ScanBoardRelay
            // 
            this.ToolStripMenuItem_ScanBoardRelay.Name = "ToolStripMenuItem_ScanBoardRelay";
            this.ToolStripMenuItem_ScanBoardRelay.Text = "Scan Board Relay";
            this.ToolStripMenuItem_ScanBoardRelay.Visible = false;
            this.ToolStripMenuItem_ScanBoardRelay.Click += new System.EventHandler(this.ToolStripMenuItem_ScanBoardRelay_Click);
            // 
            // ToolStripMenuItem_settingSender660
            // 
            this.ToolStripMenuItem_settingSender660.Name = "ToolStripMenuItem_settingSender660";
            this.ToolStripMenuItem_settingSender660.Text = "Sender 660 Setting";
            this.ToolStripMenuItem_settingSender660.Click += new System.EventHandler(this.ToolStripMenuItem_settingSender660_Click);
            // 
            // ToolStripMenuItem_CLDClear
            // 
            this.ToolStripMenuItem_CLDClear.Name = "ToolStripMenuItem_CLDClear";
            this.ToolStripMenuItem_CLDClear.Text = "LCD Clear";
            this.ToolStripMenuItem_CLDClear.Click += new System.EventHandler(this.ToolStripMenuItem_option_Click);
            // 
            // toolStripMenuItem_control
            // 
            this.toolStripMenuItem_control.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MultiBatch_ToolStripMenuItem,
            this.ToolStripMenuItem_VideoControl,
            this.ToolStripMenuItem_BlackScreen,
            this.ToolStripMenuItem_BlackField,
            this.ToolStripMenuItem_BoxDehumid,
            this.ToolStripMenuItem_CabinetsMaintenance,
            this.ToolStripMenuItem_VoltageDetection,
            this.ToolStripMenuItem_ERB,
            this.ToolStripMenuItem_More});
            this.toolStripMenuItem_control.Name = "toolStripMenuItem_control";
            this.toolStripMenuItem_control.Text = "Control";
            // 
            // MultiBatch_ToolStripMenuItem
            // 
            this.MultiBatch_ToolStripMenuItem.Name = "MultiBatch_ToolStripMenuItem";
            this.MultiBatch_ToolStripMenuItem.Text = "Multi Batch";
            this.MultiBatch_ToolStripMenuItem.Click += new System.EventHandler(this.MultiBatch_ToolStripMenuItem_Click);
            // 
            // ToolStripMenuItem_VideoControl
            // 
            this.ToolStripMenuItem_VideoControl.Name = "ToolStripMenuItem_VideoControl";
            this.ToolStripMenuItem_VideoControl.Text = "Video Control";
            this.ToolStripMenuItem_VideoControl.Click += new System.EventHandler(this.ToolStripMenuItem_VideoControl_Click);
            // 
            // ToolStripMenuItem_BlackScreen
            // 
            this.ToolStripMenuItem_BlackScreen.Name = "ToolStripMenuItem_BlackScreen";
            this.ToolStripMenuItem_BlackScreen.Text = "Black Screen";
            this.ToolStripMenuItem_BlackScreen.Click += new System.EventHandler(this.ToolStripMenuItem_BlackScreen_Click);
            // 
            // ToolStripMenuItem_BlackField
            // 
            this.ToolStripMenuItem_BlackField.Name = "ToolStripMenuItem_BlackField";
            this.ToolStripMenuItem_BlackField.Text = "Black Field";
            this.ToolStripMenuItem_BlackField.Click += new System.EventHandler(this.ToolStripMenuItem_BlackField_Click);
            // 
            // ToolStripMenuItem_BoxDehumid
            // 
            this.ToolStripMenuItem_BoxDehumid.Name = "ToolStripMenuItem_BoxDehumid";
            this.ToolStripMenuItem_BoxDehumid.Text = "Box Dehumidification";
            this.ToolStripMenuItem_BoxDehumid.Visible = false;
            this.ToolStripMenuItem_BoxDehumid.Click += new System.EventHandler(this.ToolStripMenuItem_BoxDehumid_Click);
            // 
            // ToolStripMenuItem_CabinetsMaintenance
            // 
            this.ToolStripMenuItem_CabinetsMaintenance.Name = "ToolStripMenuItem_CabinetsMaintenance";
            this.ToolStripMenuItem_CabinetsMaintenance.Text = "Cabinets Maintenance";
            this.ToolStripMenuItem_CabinetsMaintenance.Click += new System.EventHandler(this.ToolStripMenuItem_CabinetsMaintenance_Click);
            // 
            // ToolStripMenuItem_VoltageDetection
            // 
            this.ToolStripMenuItem_VoltageDetection.Name = "ToolStripMenuItem_VoltageDetection";
            this.ToolStripMenuItem_VoltageDetection.Text = "Voltage Detection";
            this.ToolStripMenuItem_VoltageDetection.Click += new System.EventHandler(this.ToolStripMenuItem_VoltageDetection_Click);
            // 
            // ToolStripMenuItem_ERB
            // 
            this.ToolStripMenuItem_ERB.Name = "ToolStripMenuItem_ERB";
            this.ToolStripMenuItem_ERB.Text = "Bit Error Rate";
            this.ToolStripMenuItem_ERB.Click += new System.EventHandler(this.ToolStripMenuItem_ERB_Click);
            // 
            // ToolStripMenuItem_More
            // 
            this.ToolStripMenuItem_More.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SenderRelayToolStripMenuItem,
            this.LightToolStripMenuItem,
            this.ThresholdToolStripMenuItem,
            this.EquiSetToolStripMenuItem});
            this.ToolStripMenuItem_More.Name = "ToolStripMenuItem_More";
            this.ToolStripMenuItem_More.Text = "More";
            // 
            // SenderRelayToolStripMenuItem
            // 
            this.SenderRelayToolStripMenuItem.Name = "SenderRelayToolStripMenuItem";
            this.SenderRelayToolStripMenuItem.Text = "Sender Relay";
            this.SenderRelayToolStripMenuItem.Visible = false;
            this.SenderRelayToolStripMenuItem.Click += new System.EventHandler(this.SenderRelayToolStripMenuItem_Click);
            // 
            // LightToolStripMenuItem
            // 
            this.LightToolStripMenuItem.Name = "LightToolStripMenuItem";
            this.LightToolStripMenuItem.Text = "Light";
            this.LightToolStripMenuItem.Visible = false;
            this.LightToolStripMenuItem.Click += new System.EventHandler(this.LightToolStripMenuItem_Click);
            // 
            // ThresholdToolStripMenuItem
            // 
            this.ThresholdToolStripMenuItem.Name = "ThresholdToolStripMenuItem";
            this.ThresholdToolStripMenuItem.Text = "Threshold";
            this.ThresholdToolStripMenuItem.Click += new System.EventHandler(this.ThresholdToolStripMenuItem_Click);
            // 
            // EquiSetToolStripMenuItem
            // 
            this.EquiSetToolStripMenuItem.Name = "EquiSetToolStripMenuItem";
            this.EquiSetToolStripMenuItem.Text = "Equipment Setting";
            this.EquiSetToolStripMenuItem.Click += new System.EventHandler(this.EquiSetToolStripMenuItem_Click);
            // 
            // toolStripMenuItem_plugIn
            // 
            this.toolStripMenuItem_plugIn.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_managerLib,
            this.ToolStripMenuItem_libManage,
            this.ToolStripMenuItem_CreateDB,
            this.ToolStripMenuItem_selectDB,
            this.ToolStripMenuItem_testTool,
            this.ToolStripMenuItem_TestToolSet,
            this.ToolStripMenuItem_caculator,
            this.EToolStripMenuItem_externalProgram,
            this.ToolStripMenuItem_Information,
            this.toolStripSeparator9,
            this.ToolStripMenuItem_NovaiCare,
            this.ToolStripMenuItem_HWSaveCfg,
            this.ToolStripMenuItem_PingBossPrivatization});
            this.toolStripMenuItem_plugIn.Name = "toolStripMenuItem_plugIn";
            this.toolStripMenuItem_plugIn.Text = "Plug-in";
            this.toolStripMenuItem_plugIn.Click += new System.EventHandler(this.toolStripMenuItem_plugIn_Click);
            // 
            // ToolStripMenuItem_managerLib
            // 
            this.ToolStripMenuItem_managerLib.Name = "ToolStripMenuItem_managerLib";
            this.ToolStripMenuItem_managerLib.Text = "Library Manager";
            this.ToolStripMenuItem_managerLib.Click += new System.EventHandler(this.ToolStripMenuItem_managerLib_Click);
            // 
            // ToolStripMenuItem_libManage
            // 
            this.ToolStripMenuItem_libManage.Name = "ToolStripMenuItem_libManage";
            this.ToolStripMenuItem_libManage.Text = "Library Manage";
            this.ToolStripMenuItem_libManage.Click += new System.EventHandler(this.ToolStripMenuItem_libManage_Click);
            // 
            // ToolStripMenuItem_CreateDB
            // 
            this.ToolStripMenuItem_CreateDB.Name = "ToolStripMenuItem_CreateDB";
            this.ToolStripMenuItem_CreateDB.Text = "Create Database";
            // 
            // ToolStripMenuItem_selectDB
            // 
            this.ToolStripMenuItem_selectDB.Name = "ToolStripMenuItem_selectDB";
            this.ToolStripMenuItem_selectDB.Text = "Select Database";
            // 
            // ToolStripMenuItem_testTool
            // 
            this.ToolStripMenuItem_testTool.Name = "ToolStripMenuItem_testTool";
            this.ToolStripMenuItem_testTool.Text = "Test Tool";
            this.ToolStripMenuItem_testTool.Click += new System.EventHandler(this.ToolStripMenuItem_testTool_Click);
            // 
            // ToolStripMenuItem_TestToolSet
            // 
            this.ToolStripMenuItem_TestToolSet.Name = "ToolStripMenuItem_TestToolSet";
            this.ToolStripMenuItem_TestToolSet.Text = "Test Tool Setting";
            this.ToolStripMenuItem_TestToolSet.Click += new System.EventHandler(this.ToolStripMenuItem_TestToolSet_Click);
            // 
            // ToolStripMenuItem_caculator
            // 
            this.ToolStripMenuItem_caculator.Name = "ToolStripMenuItem_caculator";
            this.ToolStripMenuItem_caculator.Text = "Calculator";
            this.ToolStripMenuItem_caculator.Click += new System.EventHandler(this.ToolStripMenuItem_caculator_Click);
            // 
            // EToolStripMenuItem_externalProgram
            // 
            this.EToolStripMenuItem_externalProgram.Name = "EToolStripMenuItem_externalProgram";
            this.EToolStripMenuItem_externalProgram.Text = "External Program";
            this.EToolStripMenuItem_externalProgram.Click += new System.EventHandler(this.EToolStripMenuItem_externalProgram_Click);
            // 
            // ToolStripMenuItem_Information
            // 
            this.ToolStripMenuItem_Information.Name = "ToolStripMenuItem_Information";
            this.ToolStripMenuItem_Information.Text = "User Commands";
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            // 
            // ToolStripMenuItem_NovaiCare
            // 
            this.ToolStripMenuItem_NovaiCare.Name = "ToolStripMenuItem_NovaiCare";
            this.ToolStripMenuItem_NovaiCare.Text = "NovaiCare";
            this.ToolStripMenuItem_NovaiCare.Click += new System.EventHandler(this.ToolStripMenuItem_MyNovaiCare_Click);
            // 
            // ToolStripMenuItem_HWSaveCfg
            // 
            this.ToolStripMenuItem_HWSaveCfg.Name = "ToolStripMenuItem_HWSaveCfg";
            this.ToolStripMenuItem_HWSaveCfg.Text = "Hardware Save Configuration";
            this.ToolStripMenuItem_HWSaveCfg.Click += new System.EventHandler(this.ToolStripMenuItem_HWSaveCfg_Click);
            // 
            // ToolStripMenuItem_PingBossPrivatization
            // 
            this.ToolStripMenuItem_PingBossPrivatization.Name = "ToolStripMenuItem_PingBossPrivatization";
            this.ToolStripMenuItem_PingBossPrivatization.Text = "PingBoss Privatization";
            this.ToolStripMenuItem_PingBossPrivatization.Click += new System.EventHandler(this.ToolStripMenuItem_PingBossPrivatization_Click);
            // 
            // ToolStripMenuItem_language
            // 
            this.ToolStripMenuItem_language.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_china_zhcn,
            this.ToolStripMenuItem_english_en});
            this.ToolStripMenuItem_language.Name = "ToolStripMenuItem_language";
            this.ToolStripMenuItem_language.Text = "Language";
            // 
            // ToolStripMenuItem_china_zhcn
            // 
            this.ToolStripMenuItem_china_zhcn.Name = "ToolStripMenuItem_china_zhcn";
            this.ToolStripMenuItem_china_zhcn.Text = "中文";
            // 
            // ToolStripMenuItem_english_en
            // 
            this.ToolStripMenuItem_english_en.Name = "ToolStripMenuItem_english_en";
            this.ToolStripMenuItem_english_en.Text = "English";
            // 
            // toolStripMenuItem_help
            // 
            this.toolStripMenuItem_help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_userDocument,
            this.ToolStripMenuItem_UpdateInfo,
            this.ToolStripMenuItem_AutoUpdate,
            this.ToolStripMenuItem_GreenUpdate,
            this.SmartAIToolStripMenuItem,
            this.toolStripMenuItem2,
            this.toolStripSeparator10,
            this.ToolStripMenuItem_aboutFrom});
            this.toolStripMenuItem_help.Name = "toolStripMenuItem_help";
            this.toolStripMenuItem_help.Text = "Help";
            this.toolStripMenuItem_help.Click += new System.EventHandler(this.toolStripMenuItem_help_Click);
            // 
            // ToolStripMenuItem_userDocument
            // 
            this.ToolStripMenuItem_userDocument.Name = "ToolStripMenuItem_userDocument";
            this.ToolStripMenuItem_userDocument.Text = "User Manual";
            this.ToolStripMenuItem_userDocument.Click += new System.EventHandler(this.ToolStripMenuItem_userDocument_Click);
            // 
            // ToolStripMenuItem_UpdateInfo
            // 
            this.ToolStripMenuItem_UpdateInfo.Name = "ToolStripMenuItem_UpdateInfo";
            this.ToolStripMenuItem_UpdateInfo.Text = "Update Information";
            this.ToolStripMenuItem_UpdateInfo.Click += new System.EventHandler(this.ToolStripMenuItem_UpdateInfo_Click);
            // 
            // ToolStripMenuItem_AutoUpdate
            // 
            this.ToolStripMenuItem_AutoUpdate.Name = "ToolStripMenuItem_AutoUpdate";
            this.ToolStripMenuItem_AutoUpdate.Text = "Auto Update";
            this.ToolStripMenuItem_AutoUpdate.Click += new System.EventHandler(this.ToolStripMenuItem_AutoUpdate_Click);
            // 
            // ToolStripMenuItem_GreenUpdate
            // 
            this.ToolStripMenuItem_GreenUpdate.Name = "ToolStripMenuItem_GreenUpdate";
            this.ToolStripMenuItem_GreenUpdate.Text = "Green Update";
            this.ToolStripMenuItem_GreenUpdate.Click += new System.EventHandler(this.ToolStripMenuItem_GreenUpdate_Click);
            // 
            // SmartAIToolStripMenuItem
            // 
            this.SmartAIToolStripMenuItem.Name = "SmartAIToolStripMenuItem";
            this.SmartAIToolStripMenuItem.Text = "Smart AI";
            this.SmartAIToolStripMenuItem.Click += new System.EventHandler(this.SmartAIToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Text = "toolStripMenuItem2";
            this.toolStripMenuItem2.Visible = false;
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            // 
            // ToolStripMenuItem_aboutFrom
            // 
            this.ToolStripMenuItem_aboutFrom.Name = "ToolStripMenuItem_aboutFrom";
            this.ToolStripMenuItem_aboutFrom.Text = "About";
            this.ToolStripMenuItem_aboutFrom.Click += new System.EventHandler(this.ToolStripMenuItem_aboutFrom_Click);
            // 
            // toolStrip_Main
            // 
            this.toolStrip_Main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton_QuickScreenConfig,
            this.toolStripSeparator_QuickScreenConfig,
            this.toolStripButton_LED,
            this.toolStripSeparator1,
            this.toolStripButton_Brightness,
            this.toolStripSeparator2,
            this.toolStripButton_dataBaseManager,
            this.toolStripSeparator_cabinet,
            this.toolStripButton_correction,
            this.toolStripSeparator_correction,
            this.toolStripButton_screenCotrol,
            this.toolStripSeparator8,
            this.toolStripButton_sysMonitor,
            this.toolStripSeparator5,
            this.toolStripButton_functionCard,
            this.toolStripSeparator_funcCard,
            this.toolStripButton_globalControl,
            this.toolStripButton_pointDetect,
            this.toolStripButtonTestTool,
            this.toolStripButton_ImagequalityEngine,
            this.toolStripSeparator_ImagequalityEngine,
            this.toolStripButton_ProgramUpgrade,
            this.toolStripSeparator_ProgramUpgrade,
            this.toolStripSeparator_CareRegistration,
            this.toolStripButton_CareRegistrationNew,
            this.toolStripButton_selfConfig,
            this.toolStripButton_SysCfg,
            this.toolStripButton1,
            this.toolStripButton_selfTest});
            this.toolStrip_Main.Location = new System.Drawing.Point(0, 25);
            this.toolStrip_Main.Size = new System.Drawing.Size(984, 25);
            this.toolStrip_Main.TabIndex = 1;
            this.toolStrip_Main.Name = "toolStrip_Main";
            // 
            // toolStripButton_QuickScreenConfig
            // 
            this.toolStripButton_QuickScreenConfig.Name = "toolStripButton_QuickScreenConfig";
            this.toolStripButton_QuickScreenConfig.Text = "Quick Screen Config";
            this.toolStripButton_QuickScreenConfig.Click += new System.EventHandler(this.toolStripButton_QuickScreenConfig_Click);
            // 
            // toolStripSeparator_QuickScreenConfig
            // 
            this.toolStripSeparator_QuickScreenConfig.Name = "toolStripSeparator_QuickScreenConfig";
            this.toolStripSeparator_QuickScreenConfig.Visible = false;
            // 
            // toolStripButton_LED
            // 
            this.toolStripButton_LED.Name = "toolStripButton_LED";
            this.toolStripButton_LED.Text = "Screen";
            this.toolStripButton_LED.Visible = false;
            this.toolStripButton_LED.Click += new System.EventHandler(this.toolStripButton_LED_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // toolStripButton_Brightness
            // 
            this.toolStripButton_Brightness.Name = "toolStripButton_Brightness";
            this.toolStripButton_Brightness.Text = "Brightness";
            this.toolStripButton_Brightness.Click += new System.EventHandler(this.toolStripButton_Brightness_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // toolStripButton_dataBaseManager
            // 
            this.toolStripButton_dataBaseManager.Name = "toolStripButton_dataBaseManager";
            this.toolStripButton_dataBaseManager.Text = "Library";
            this.toolStripButton_dataBaseManager.Click += new System.EventHandler(this.toolStripButton_dataBaseManager_Click);
            // 
            // toolStripSeparator_cabinet
            // 
            this.toolStripSeparator_cabinet.Name = "toolStripSeparator_cabinet";
            // 
            // toolStripButton_correction
            // 
            this.toolStripButton_correction.Name = "toolStripButton_correction";
            this.toolStripButton_correction.Text = "Calibration";
            this.toolStripButton_correction.Visible = false;
            this.toolStripButton_correction.Click += new System.EventHandler(this.toolStripButton_correction_Click);
            // 
            // toolStripSeparator_correction
            // 
            this.toolStripSeparator_correction.Name = "toolStripSeparator_correction";
            this.toolStripSeparator_correction.Visible = false;
            // 
            // toolStripButton_screenCotrol
            // 
            this.toolStripButton_screenCotrol.Name = "toolStripButton_screenCotrol";
            this.toolStripButton_screenCotrol.Text = "Screen Control";
            this.toolStripButton_screenCotrol.Click += new System.EventHandler(this.toolStripButton_screenCotrol_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            // 
            // toolStripButton_sysMonitor
            // 
            this.toolStripButton_sysMonitor.Name = "toolStripButton_sysMonitor";
            this.toolStripButton_sysMonitor.Text = "Monitoring";
            this.toolStripButton_sysMonitor.Click += new System.EventHandler(this.toolStripButton_sysMonitor_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            // 
            // toolStripButton_functionCard
            // 
            this.toolStripButton_functionCard.Name = "toolStripButton_functionCard";
            this.toolStripButton_functionCard.Text = "Function Card";
            this.toolStripButton_functionCard.Click += new System.EventHandler(this.toolStripButton_functionCard_Click);
            // 
            // toolStripSeparator_funcCard
            // 
            this.toolStripSeparator_funcCard.Name = "toolStripSeparator_funcCard";
            // 
            // toolStripButton_globalControl
            // 
            this.toolStripButton_globalControl.Name = "toolStripButton_globalControl";
            this.toolStripButton_globalControl.Text = "Global Control";
            this.toolStripButton_globalControl.Click += new System.EventHandler(this.toolStripButton_globalControl_Click);
            // 
            // toolStripButton_pointDetect
            // 
            this.toolStripButton_pointDetect.Name = "toolStripButton_pointDetect";
            this.toolStripButton_pointDetect.Text = "Point Detect";
            this.toolStripButton_pointDetect.Click += new System.EventHandler(this.toolStripButton_pointDetect_Click);
            // 
            // toolStripButtonTestTool
            // 
            this.toolStripButtonTestTool.Name = "toolStripButtonTestTool";
            this.toolStripButtonTestTool.Text = "Test Tool";
            this.toolStripButtonTestTool.Click += new System.EventHandler(this.toolStripButtonTestTool_Click);
            // 
            // toolStripButton_ImagequalityEngine
            // 
            this.toolStripButton_ImagequalityEngine.Name = "toolStripButton_ImagequalityEngine";
            this.toolStripButton_ImagequalityEngine.Text = "Image Quality Engine";
            this.toolStripButton_ImagequalityEngine.Visible = false;
            this.toolStripButton_ImagequalityEngine.Click += new System.EventHandler(this.toolStripButton_ImagequalityEngine_Click);
            // 
            // toolStripSeparator_ImagequalityEngine
            // 
            this.toolStripSeparator_ImagequalityEngine.Name = "toolStripSeparator_ImagequalityEngine";
            this.toolStripSeparator_ImagequalityEngine.Visible = false;
            // 
            // toolStripButton_ProgramUpgrade
            // 
            this.toolStripButton_ProgramUpgrade.Name = "toolStripButton_ProgramUpgrade";
            this.toolStripButton_ProgramUpgrade.Text = "Program Upgrade";
            this.toolStripButton_ProgramUpgrade.Visible = false;
            this.toolStripButton_ProgramUpgrade.Click += new System.EventHandler(this.toolStripButton_ProgramUpgrade_Click);
            // 
            // toolStripSeparator_ProgramUpgrade
            // 
            this.toolStripSeparator_ProgramUpgrade.Name = "toolStripSeparator_ProgramUpgrade";
            this.toolStripSeparator_ProgramUpgrade.Visible = false;
            // 
            // toolStripSeparator_CareRegistration
            // 
            this.toolStripSeparator_CareRegistration.Name = "toolStripSeparator_CareRegistration";
            // 
            // toolStripButton_CareRegistrationNew
            // 
            this.toolStripButton_CareRegistrationNew.Name = "toolStripButton_CareRegistrationNew";
            this.toolStripButton_CareRegistrationNew.Text = "Vnnox";
            this.toolStripButton_CareRegistrationNew.Click += new System.EventHandler(this.toolStripButton_CareRegistration_Click);
            // 
            // toolStripButton_selfConfig
            // 
            this.toolStripButton_selfConfig.Name = "toolStripButton_selfConfig";
            this.toolStripButton_selfConfig.Text = "Self Config";
            this.toolStripButton_selfConfig.Visible = false;
            this.toolStripButton_selfConfig.Click += new System.EventHandler(this.toolStripButton_selfConfig_Click);
            // 
            // toolStripButton_SysCfg
            // 
            this.toolStripButton_SysCfg.Name = "toolStripButton_SysCfg";
            this.toolStripButton_SysCfg.Text = "System Config";
            this.toolStripButton_SysCfg.Visible = false;
            this.toolStripButton_SysCfg.Click += new System.EventHandler(this.toolStripButton_SysCfg_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Text = "Soft Space Test";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton_selfTest
            // 
            this.toolStripButton_selfTest.Name = "toolStripButton_selfTest";
            this.toolStripButton_selfTest.Text = "Self Test";
            this.toolStripButton_selfTest.Visible = false;
            this.toolStripButton_selfTest.Click += new System.EventHandler(this.toolStripButton_selfTest_Click);
            // 
            // statusStrip_Main
            // 
            this.statusStrip_Main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel_ServerInfo,
            this.toolStripStatusLabel_ServerStatus});
            this.statusStrip_Main.Location = new System.Drawing.Point(0, 639);
            this.statusStrip_Main.Size = new System.Drawing.Size(984, 22);
            this.statusStrip_Main.TabIndex = 7;
            this.statusStrip_Main.Name = "statusStrip_Main";
            // 
            // toolStripStatusLabel_ServerInfo
            // 
            this.toolStripStatusLabel_ServerInfo.Name = "toolStripStatusLabel_ServerInfo";
            this.toolStripStatusLabel_ServerInfo.Text = "Service:";
            // 
            // toolStripStatusLabel_ServerStatus
            // 
            this.toolStripStatusLabel_ServerStatus.Name = "toolStripStatusLabel_ServerStatus";
            this.toolStripStatusLabel_ServerStatus.Text = "";
            // 
            // panel_GapAfterTool
            // 
            this.panel_GapAfterTool.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_GapAfterTool.Size = new System.Drawing.Size(984, 4);
            this.panel_GapAfterTool.Name = "panel_GapAfterTool";
            this.panel_GapAfterTool.TabIndex = 2;
            // 
            // groupBox_connectInfo
            // 
            this.groupBox_connectInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox_connectInfo.Size = new System.Drawing.Size(984, 96);
            this.groupBox_connectInfo.Controls.Add(this.panel_Asyn);
            this.groupBox_connectInfo.Controls.Add(this.panel_Syn);
            this.groupBox_connectInfo.Controls.Add(this.linkLabel_changeSystem);
            this.groupBox_connectInfo.Controls.Add(this.label_sysTpey);
            this.groupBox_connectInfo.Controls.Add(this.label_sysTpeyInfo);
            this.groupBox_connectInfo.Name = "groupBox_connectInfo";
            this.groupBox_connectInfo.TabIndex = 3;
            this.groupBox_connectInfo.Text = "System Connection Information";
            // 
            // label_sysTpeyInfo
            // 
            this.label_sysTpeyInfo.AutoSize = true;
            this.label_sysTpeyInfo.Location = new System.Drawing.Point(12, 22);
            this.label_sysTpeyInfo.Name = "label_sysTpeyInfo";
            this.label_sysTpeyInfo.TabIndex = 0;
            this.label_sysTpeyInfo.Text = "System type:";
            // 
            // label_sysTpey
            // 
            this.label_sysTpey.AutoSize = true;
            this.label_sysTpey.Location = new System.Drawing.Point(140, 22);
            this.label_sysTpey.Name = "label_sysTpey";
            this.label_sysTpey.TabIndex = 1;
            this.label_sysTpey.Text = "Local system";
            // 
            // linkLabel_changeSystem
            // 
            this.linkLabel_changeSystem.AutoSize = true;
            this.linkLabel_changeSystem.Location = new System.Drawing.Point(300, 22);
            this.linkLabel_changeSystem.Name = "linkLabel_changeSystem";
            this.linkLabel_changeSystem.TabIndex = 2;
            this.linkLabel_changeSystem.Text = "Change system";
            this.linkLabel_changeSystem.TabStop = true;
            // 
            // panel_Syn
            // 
            this.panel_Syn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_Syn.Location = new System.Drawing.Point(6, 44);
            this.panel_Syn.Size = new System.Drawing.Size(972, 46);
            this.panel_Syn.Controls.Add(this.linkLabel1);
            this.panel_Syn.Controls.Add(this.linkLabel_DetailInfo);
            this.panel_Syn.Controls.Add(this.label_OtherDeviceCount);
            this.panel_Syn.Controls.Add(this.label_OtherDevice);
            this.panel_Syn.Controls.Add(this.label_ControlSystemCount);
            this.panel_Syn.Controls.Add(this.label_ControlSystem);
            this.panel_Syn.Name = "panel_Syn";
            this.panel_Syn.TabIndex = 3;
            // 
            // label_ControlSystem
            // 
            this.label_ControlSystem.AutoSize = true;
            this.label_ControlSystem.Location = new System.Drawing.Point(6, 6);
            this.label_ControlSystem.Name = "label_ControlSystem";
            this.label_ControlSystem.TabIndex = 0;
            this.label_ControlSystem.Text = "Control systems:";
            // 
            // label_ControlSystemCount
            // 
            this.label_ControlSystemCount.AutoSize = true;
            this.label_ControlSystemCount.Location = new System.Drawing.Point(134, 6);
            this.label_ControlSystemCount.Name = "label_ControlSystemCount";
            this.label_ControlSystemCount.TabIndex = 1;
            this.label_ControlSystemCount.Text = "0";
            // 
            // label_OtherDevice
            // 
            this.label_OtherDevice.AutoSize = true;
            this.label_OtherDevice.Location = new System.Drawing.Point(220, 6);
            this.label_OtherDevice.Name = "label_OtherDevice";
            this.label_OtherDevice.TabIndex = 2;
            this.label_OtherDevice.Text = "Other devices:";
            // 
            // label_OtherDeviceCount
            // 
            this.label_OtherDeviceCount.AutoSize = true;
            this.label_OtherDeviceCount.Location = new System.Drawing.Point(348, 6);
            this.label_OtherDeviceCount.Name = "label_OtherDeviceCount";
            this.label_OtherDeviceCount.TabIndex = 3;
            this.label_OtherDeviceCount.Text = "0";
            // 
            // linkLabel_DetailInfo
            // 
            this.linkLabel_DetailInfo.AutoSize = true;
            this.linkLabel_DetailInfo.Location = new System.Drawing.Point(440, 6);
            this.linkLabel_DetailInfo.Name = "linkLabel_DetailInfo";
            this.linkLabel_DetailInfo.TabIndex = 4;
            this.linkLabel_DetailInfo.Text = "Details";
            this.linkLabel_DetailInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_DetailInfo_LinkClicked);
            this.linkLabel_DetailInfo.TabStop = true;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(560, 6);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabIndex = 5;
            this.linkLabel1.Text = "linkLabel1";
            this.linkLabel1.Visible = false;
            this.linkLabel1.TabStop = true;
            // 
            // panel_Asyn
            // 
            this.panel_Asyn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_Asyn.Location = new System.Drawing.Point(6, 44);
            this.panel_Asyn.Size = new System.Drawing.Size(972, 46);
            this.panel_Asyn.Visible = false;
            this.panel_Asyn.Controls.Add(this.label_AsynTypeCountInfo);
            this.panel_Asyn.Controls.Add(this.label_AsynTypeCount);
            this.panel_Asyn.Controls.Add(this.label_AsynComInfo);
            this.panel_Asyn.Controls.Add(this.label_AsynCom);
            this.panel_Asyn.Controls.Add(this.label_AsynTypeInfo);
            this.panel_Asyn.Controls.Add(this.label_AsynType);
            this.panel_Asyn.Controls.Add(this.label_remoteAddr);
            this.panel_Asyn.Controls.Add(this.label_remoteAddrInfo);
            this.panel_Asyn.Controls.Add(this.label_connectedStatus);
            this.panel_Asyn.Controls.Add(this.label_connectedStatusInfo);
            this.panel_Asyn.Name = "panel_Asyn";
            this.panel_Asyn.TabIndex = 4;
            // 
            // label_connectedStatusInfo
            // 
            this.label_connectedStatusInfo.AutoSize = true;
            this.label_connectedStatusInfo.Location = new System.Drawing.Point(6, 4);
            this.label_connectedStatusInfo.Name = "label_connectedStatusInfo";
            this.label_connectedStatusInfo.TabIndex = 0;
            this.label_connectedStatusInfo.Text = "Connection status:";
            // 
            // label_connectedStatus
            // 
            this.label_connectedStatus.AutoSize = true;
            this.label_connectedStatus.Location = new System.Drawing.Point(134, 4);
            this.label_connectedStatus.Name = "label_connectedStatus";
            this.label_connectedStatus.TabIndex = 1;
            this.label_connectedStatus.Text = "Unconnected";
            // 
            // label_remoteAddrInfo
            // 
            this.label_remoteAddrInfo.AutoSize = true;
            this.label_remoteAddrInfo.Location = new System.Drawing.Point(300, 4);
            this.label_remoteAddrInfo.Name = "label_remoteAddrInfo";
            this.label_remoteAddrInfo.TabIndex = 2;
            this.label_remoteAddrInfo.Text = "Remote address:";
            // 
            // label_remoteAddr
            // 
            this.label_remoteAddr.AutoSize = true;
            this.label_remoteAddr.Location = new System.Drawing.Point(428, 4);
            this.label_remoteAddr.Name = "label_remoteAddr";
            this.label_remoteAddr.TabIndex = 3;
            this.label_remoteAddr.Text = "Unknown";
            // 
            // label_AsynType
            // 
            this.label_AsynType.AutoSize = true;
            this.label_AsynType.Location = new System.Drawing.Point(6, 24);
            this.label_AsynType.Name = "label_AsynType";
            this.label_AsynType.TabIndex = 4;
            this.label_AsynType.Text = "Card type:";
            // 
            // label_AsynTypeInfo
            // 
            this.label_AsynTypeInfo.AutoSize = true;
            this.label_AsynTypeInfo.Location = new System.Drawing.Point(134, 24);
            this.label_AsynTypeInfo.Name = "label_AsynTypeInfo";
            this.label_AsynTypeInfo.TabIndex = 5;
            this.label_AsynTypeInfo.Text = "";
            // 
            // label_AsynCom
            // 
            this.label_AsynCom.AutoSize = true;
            this.label_AsynCom.Location = new System.Drawing.Point(300, 24);
            this.label_AsynCom.Name = "label_AsynCom";
            this.label_AsynCom.TabIndex = 6;
            this.label_AsynCom.Text = "Port:";
            // 
            // label_AsynComInfo
            // 
            this.label_AsynComInfo.AutoSize = true;
            this.label_AsynComInfo.Location = new System.Drawing.Point(428, 24);
            this.label_AsynComInfo.Name = "label_AsynComInfo";
            this.label_AsynComInfo.TabIndex = 7;
            this.label_AsynComInfo.Text = "";
            // 
            // label_AsynTypeCount
            // 
            this.label_AsynTypeCount.AutoSize = true;
            this.label_AsynTypeCount.Location = new System.Drawing.Point(600, 24);
            this.label_AsynTypeCount.Name = "label_AsynTypeCount";
            this.label_AsynTypeCount.TabIndex = 8;
            this.label_AsynTypeCount.Text = "Devices:";
            // 
            // label_AsynTypeCountInfo
            // 
            this.label_AsynTypeCountInfo.AutoSize = true;
            this.label_AsynTypeCountInfo.Location = new System.Drawing.Point(728, 24);
            this.label_AsynTypeCountInfo.Name = "label_AsynTypeCountInfo";
            this.label_AsynTypeCountInfo.TabIndex = 9;
            this.label_AsynTypeCountInfo.Text = "0";
            // 
            // panel_GapAfterConnect
            // 
            this.panel_GapAfterConnect.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_GapAfterConnect.Size = new System.Drawing.Size(984, 4);
            this.panel_GapAfterConnect.Name = "panel_GapAfterConnect";
            this.panel_GapAfterConnect.TabIndex = 4;
            // 
            // groupBox_MonitorInfo
            // 
            this.groupBox_MonitorInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox_MonitorInfo.Controls.Add(this.panel_noScreenInfo);
            this.groupBox_MonitorInfo.Name = "groupBox_MonitorInfo";
            this.groupBox_MonitorInfo.TabIndex = 5;
            this.groupBox_MonitorInfo.Text = "Monitoring Information";
            // 
            // panel_noScreenInfo
            // 
            this.panel_noScreenInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_noScreenInfo.Controls.Add(this.linkLabel_LastCtrlInfo);
            this.panel_noScreenInfo.Controls.Add(this.label_noScreenInfo);
            this.panel_noScreenInfo.Name = "panel_noScreenInfo";
            this.panel_noScreenInfo.TabIndex = 0;
            // 
            // label_noScreenInfo
            // 
            this.label_noScreenInfo.AutoSize = true;
            this.label_noScreenInfo.Location = new System.Drawing.Point(20, 20);
            this.label_noScreenInfo.Name = "label_noScreenInfo";
            this.label_noScreenInfo.TabIndex = 0;
            this.label_noScreenInfo.Text = "No screen is configured.";
            this.label_noScreenInfo.TabStop = true;
            // 
            // linkLabel_LastCtrlInfo
            // 
            this.linkLabel_LastCtrlInfo.AutoSize = true;
            this.linkLabel_LastCtrlInfo.Location = new System.Drawing.Point(20, 50);
            this.linkLabel_LastCtrlInfo.Name = "linkLabel_LastCtrlInfo";
            this.linkLabel_LastCtrlInfo.TabIndex = 1;
            this.linkLabel_LastCtrlInfo.Text = "Last control information";
            this.linkLabel_LastCtrlInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_LastCtrlInfo_LinkClicked);
            this.linkLabel_LastCtrlInfo.TabStop = true;
            // 
            // panel_GapBeforeStatus
            // 
            this.panel_GapBeforeStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel_GapBeforeStatus.Size = new System.Drawing.Size(984, 4);
            this.panel_GapBeforeStatus.Name = "panel_GapBeforeStatus";
            this.panel_GapBeforeStatus.TabIndex = 6;
            // 
            // timer_countDown
            // 
            this.timer_countDown.Interval = 1000;
            this.timer_countDown.Tick += new System.EventHandler(this.timer_countDown_Tick);
            // 
            // timer_PointCheck
            // 
            this.timer_PointCheck.Enabled = true;
            this.timer_PointCheck.Interval = 30000;
            this.timer_PointCheck.Tick += new System.EventHandler(this.timer_PointCheck_Tick);
            // 
            // timer_heartbitWithMonitor
            // 
            this.timer_heartbitWithMonitor.Enabled = true;
            this.timer_heartbitWithMonitor.Interval = 5000;
            this.timer_heartbitWithMonitor.Tick += new System.EventHandler(this.timer_heartbitWithMonitor_Tick);
            // 
            // timerRefrshScanCard
            // 
            this.timerRefrshScanCard.Interval = 3000;
            this.timerRefrshScanCard.Tick += new System.EventHandler(this.timerRefrshScanCard_Tick);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 661);
            this.Controls.Add(this.groupBox_MonitorInfo);
            this.Controls.Add(this.panel_GapAfterConnect);
            this.Controls.Add(this.groupBox_connectInfo);
            this.Controls.Add(this.panel_GapAfterTool);
            this.Controls.Add(this.panel_GapBeforeStatus);
            this.Controls.Add(this.statusStrip_Main);
            this.Controls.Add(this.toolStrip_Main);
            this.Controls.Add(this.menuStrip_Main);
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip_Main;
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LCT";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.Click += new System.EventHandler(this.FormMain_Click);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormMain_KeyPress);
            this.menuStrip_Main.ResumeLayout(false);
            this.menuStrip_Main.PerformLayout();
            this.toolStrip_Main.ResumeLayout(false);
            this.toolStrip_Main.PerformLayout();
            this.statusStrip_Main.ResumeLayout(false);
            this.statusStrip_Main.PerformLayout();
            this.groupBox_connectInfo.ResumeLayout(false);
            this.groupBox_connectInfo.PerformLayout();
            this.panel_Syn.ResumeLayout(false);
            this.panel_Syn.PerformLayout();
            this.panel_Asyn.ResumeLayout(false);
            this.panel_Asyn.PerformLayout();
            this.groupBox_MonitorInfo.ResumeLayout(false);
            this.panel_noScreenInfo.ResumeLayout(false);
            this.panel_noScreenInfo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
