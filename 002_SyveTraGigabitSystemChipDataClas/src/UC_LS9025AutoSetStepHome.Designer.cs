namespace SyveTra.GigabitSystem.ChipDataClass
{
    partial class UC_LS9025AutoSetStepHome
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UC_LS9025AutoSetStepHome
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "UC_LS9930AutoSetStepHome";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
