namespace Restaurant.Reports
{
    partial class frmhorlysalereport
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmhorlysalereport));
            this.btnposhelp = new System.Windows.Forms.Button();
            this.cbopos = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnclose = new System.Windows.Forms.Button();
            this.btnok = new System.Windows.Forms.Button();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.opttimeslot = new System.Windows.Forms.RadioButton();
            this.opthourly = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.optcategory = new System.Windows.Forms.RadioButton();
            this.optsummary = new System.Windows.Forms.RadioButton();
            this.optdetail = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnposhelp
            // 
            this.btnposhelp.BackColor = System.Drawing.Color.White;
            this.btnposhelp.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnposhelp.ForeColor = System.Drawing.Color.Black;
            this.btnposhelp.Location = new System.Drawing.Point(305, 68);
            this.btnposhelp.Name = "btnposhelp";
            this.btnposhelp.Size = new System.Drawing.Size(32, 25);
            this.btnposhelp.TabIndex = 112;
            this.btnposhelp.Text = "...";
            this.btnposhelp.UseVisualStyleBackColor = false;
            // 
            // cbopos
            // 
            this.cbopos.FormattingEnabled = true;
            this.cbopos.Location = new System.Drawing.Point(138, 70);
            this.cbopos.Name = "cbopos";
            this.cbopos.Size = new System.Drawing.Size(166, 25);
            this.cbopos.TabIndex = 111;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(54, 74);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(43, 17);
            this.label4.TabIndex = 110;
            this.label4.Text = "Outlet";
            // 
            // btnclose
            // 
            this.btnclose.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnclose.Image = ((System.Drawing.Image)(resources.GetObject("btnclose.Image")));
            this.btnclose.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnclose.Location = new System.Drawing.Point(201, 385);
            this.btnclose.Name = "btnclose";
            this.btnclose.Size = new System.Drawing.Size(100, 44);
            this.btnclose.TabIndex = 107;
            this.btnclose.Text = "&Close";
            this.btnclose.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnclose.UseVisualStyleBackColor = true;
            this.btnclose.Click += new System.EventHandler(this.btnclose_Click);
            // 
            // btnok
            // 
            this.btnok.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnok.Image = ((System.Drawing.Image)(resources.GetObject("btnok.Image")));
            this.btnok.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnok.Location = new System.Drawing.Point(100, 385);
            this.btnok.Name = "btnok";
            this.btnok.Size = new System.Drawing.Size(100, 44);
            this.btnok.TabIndex = 106;
            this.btnok.Text = "&OK";
            this.btnok.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnok.UseVisualStyleBackColor = true;
            this.btnok.Click += new System.EventHandler(this.btnok_Click);
            // 
            // dateTimePicker2
            // 
            this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker2.Location = new System.Drawing.Point(138, 129);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.Size = new System.Drawing.Size(119, 25);
            this.dateTimePicker2.TabIndex = 105;
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker1.Location = new System.Drawing.Point(138, 101);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(119, 25);
            this.dateTimePicker1.TabIndex = 104;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(54, 129);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 17);
            this.label2.TabIndex = 109;
            this.label2.Text = "To Date";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(54, 101);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 17);
            this.label1.TabIndex = 108;
            this.label1.Text = "From Date";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.opttimeslot);
            this.groupBox1.Controls.Add(this.opthourly);
            this.groupBox1.Location = new System.Drawing.Point(13, 235);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(361, 58);
            this.groupBox1.TabIndex = 113;
            this.groupBox1.TabStop = false;
            // 
            // opttimeslot
            // 
            this.opttimeslot.AutoSize = true;
            this.opttimeslot.Location = new System.Drawing.Point(211, 22);
            this.opttimeslot.Name = "opttimeslot";
            this.opttimeslot.Size = new System.Drawing.Size(84, 21);
            this.opttimeslot.TabIndex = 1;
            this.opttimeslot.Text = "Time Slot ";
            this.opttimeslot.UseVisualStyleBackColor = true;
            this.opttimeslot.CheckedChanged += new System.EventHandler(this.opttimeslot_CheckedChanged);
            // 
            // opthourly
            // 
            this.opthourly.AutoSize = true;
            this.opthourly.Checked = true;
            this.opthourly.Location = new System.Drawing.Point(44, 22);
            this.opthourly.Name = "opthourly";
            this.opthourly.Size = new System.Drawing.Size(64, 21);
            this.opthourly.TabIndex = 0;
            this.opthourly.TabStop = true;
            this.opthourly.Text = "Hourly";
            this.opthourly.UseVisualStyleBackColor = true;
            this.opthourly.CheckedChanged += new System.EventHandler(this.opthourly_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.optcategory);
            this.panel1.Controls.Add(this.optsummary);
            this.panel1.Controls.Add(this.optdetail);
            this.panel1.Location = new System.Drawing.Point(41, 308);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(307, 37);
            this.panel1.TabIndex = 114;
            // 
            // optcategory
            // 
            this.optcategory.AutoSize = true;
            this.optcategory.Location = new System.Drawing.Point(225, 8);
            this.optcategory.Name = "optcategory";
            this.optcategory.Size = new System.Drawing.Size(51, 21);
            this.optcategory.TabIndex = 2;
            this.optcategory.Text = "Item";
            this.optcategory.UseVisualStyleBackColor = true;
            // 
            // optsummary
            // 
            this.optsummary.AutoSize = true;
            this.optsummary.Location = new System.Drawing.Point(110, 8);
            this.optsummary.Name = "optsummary";
            this.optsummary.Size = new System.Drawing.Size(80, 21);
            this.optsummary.TabIndex = 1;
            this.optsummary.Text = "Summary";
            this.optsummary.UseVisualStyleBackColor = true;
            // 
            // optdetail
            // 
            this.optdetail.AutoSize = true;
            this.optdetail.Checked = true;
            this.optdetail.Location = new System.Drawing.Point(11, 7);
            this.optdetail.Name = "optdetail";
            this.optdetail.Size = new System.Drawing.Size(59, 21);
            this.optdetail.TabIndex = 0;
            this.optdetail.TabStop = true;
            this.optdetail.Text = "Detail";
            this.optdetail.UseVisualStyleBackColor = true;
            // 
            // frmhorlysalereport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(391, 437);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnposhelp);
            this.Controls.Add(this.cbopos);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnclose);
            this.Controls.Add(this.btnok);
            this.Controls.Add(this.dateTimePicker2);
            this.Controls.Add(this.dateTimePicker1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmhorlysalereport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Hourly Sale Report";
            this.Load += new System.EventHandler(this.frmhorlysalereport_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmhorlysalereport_Paint);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnposhelp;
        private System.Windows.Forms.ComboBox cbopos;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnclose;
        private System.Windows.Forms.Button btnok;
        private System.Windows.Forms.DateTimePicker dateTimePicker2;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton opttimeslot;
        private System.Windows.Forms.RadioButton opthourly;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton optsummary;
        private System.Windows.Forms.RadioButton optdetail;
        private System.Windows.Forms.RadioButton optcategory;
    }
}
