namespace SelfMadeControls
{
    public partial class SmartTableControl : System.Windows.Forms.UserControl
    {
        System.ComponentModel.IContainer components = null;
        System.Windows.Forms.PageSetupDialog pageSetupDialog1;
        public System.Windows.Forms.PictureBox HPageBrkRuler;
        System.Windows.Forms.PictureBox VPageBrkRuler;

        // ==================================================================================
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // ==================================================================================
        private void InitializeComponent()
        {
            this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
            this.HPageBrkRuler = new System.Windows.Forms.PictureBox();
            this.VPageBrkRuler = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.HPageBrkRuler)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.VPageBrkRuler)).BeginInit();
            this.SuspendLayout();
            // 
            // HPageBrkRuler
            // 
            this.HPageBrkRuler.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.HPageBrkRuler.Location = new System.Drawing.Point(3, 43);
            this.HPageBrkRuler.Name = "HPageBrkRuler";
            this.HPageBrkRuler.Size = new System.Drawing.Size(16, 52);
            this.HPageBrkRuler.TabIndex = 0;
            this.HPageBrkRuler.TabStop = false;
            this.HPageBrkRuler.MouseMove += new System.Windows.Forms.MouseEventHandler(this.HPageBrkRuler_MouseMove);
            this.HPageBrkRuler.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HPageBrkRuler_MouseDown);
            this.HPageBrkRuler.Paint += new System.Windows.Forms.PaintEventHandler(this.HPageBrkRuler_Paint);
            this.HPageBrkRuler.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HPageBrkRuler_MouseUp);
            // 
            // VPageBrkRuler
            // 
            this.VPageBrkRuler.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.VPageBrkRuler.Location = new System.Drawing.Point(21, 25);
            this.VPageBrkRuler.Name = "VPageBrkRuler";
            this.VPageBrkRuler.Size = new System.Drawing.Size(151, 16);
            this.VPageBrkRuler.TabIndex = 1;
            this.VPageBrkRuler.TabStop = false;
            this.VPageBrkRuler.MouseMove += new System.Windows.Forms.MouseEventHandler(this.VPageBrkRuler_MouseMove);
            this.VPageBrkRuler.MouseDown += new System.Windows.Forms.MouseEventHandler(this.VPageBrkRuler_MouseDown);
            this.VPageBrkRuler.Paint += new System.Windows.Forms.PaintEventHandler(this.VPageBrkRuler_Paint);
            this.VPageBrkRuler.MouseUp += new System.Windows.Forms.MouseEventHandler(this.VPageBrkRuler_MouseUp);
            // 
            // SmartTableControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.VPageBrkRuler);
            this.Controls.Add(this.HPageBrkRuler);
            this.Name = "SmartTableControl";
            this.Size = new System.Drawing.Size(175, 98);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SmartTableControl_Paint);
            this.Resize += new System.EventHandler(this.SmartTableControl_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.HPageBrkRuler)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.VPageBrkRuler)).EndInit();
            this.ResumeLayout(false);

        }

        // ==================================================================================
    } // End partial class

} // End namespace
