namespace SpiEepromFlasher
{
    partial class HexForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Be.Windows.Forms.HexBox hex;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tb_info;
        private System.Windows.Forms.Button makefullflash;
        public System.Windows.Forms.ProgressBar pb;
        private System.Windows.Forms.Button gotooffset;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tb_offset;
        private System.Windows.Forms.Button insert_file;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button sch;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.tb_info = new System.Windows.Forms.TextBox();
            this.makefullflash = new System.Windows.Forms.Button();
            this.pb = new System.Windows.Forms.ProgressBar();
            this.gotooffset = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tb_offset = new System.Windows.Forms.TextBox();
            this.insert_file = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.sch = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.hex = new Be.Windows.Forms.HexBox();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(28, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Info:";
            // 
            // tb_info
            // 
            this.tb_info.Location = new System.Drawing.Point(6, 24);
            this.tb_info.Multiline = true;
            this.tb_info.Name = "tb_info";
            this.tb_info.ReadOnly = true;
            this.tb_info.Size = new System.Drawing.Size(252, 45);
            this.tb_info.TabIndex = 3;
            // 
            // makefullflash
            // 
            this.makefullflash.Location = new System.Drawing.Point(6, 75);
            this.makefullflash.Name = "makefullflash";
            this.makefullflash.Size = new System.Drawing.Size(252, 23);
            this.makefullflash.TabIndex = 4;
            this.makefullflash.Text = "Скачать фулфлеш";
            this.makefullflash.UseVisualStyleBackColor = true;
            this.makefullflash.Click += new System.EventHandler(this.makefullflash_Click);
            // 
            // pb
            // 
            this.pb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pb.Location = new System.Drawing.Point(6, 397);
            this.pb.Name = "pb";
            this.pb.Size = new System.Drawing.Size(252, 23);
            this.pb.TabIndex = 5;
            this.pb.Visible = false;
            // 
            // gotooffset
            // 
            this.gotooffset.Location = new System.Drawing.Point(179, 17);
            this.gotooffset.Name = "gotooffset";
            this.gotooffset.Size = new System.Drawing.Size(68, 23);
            this.gotooffset.TabIndex = 6;
            this.gotooffset.Text = "Перейти";
            this.gotooffset.UseVisualStyleBackColor = true;
            this.gotooffset.Click += new System.EventHandler(this.gotooffset_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tb_offset);
            this.groupBox1.Controls.Add(this.gotooffset);
            this.groupBox1.Location = new System.Drawing.Point(6, 104);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(252, 50);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Переход на offset";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Дестич.офф.";
            // 
            // tb_offset
            // 
            this.tb_offset.Location = new System.Drawing.Point(84, 19);
            this.tb_offset.Name = "tb_offset";
            this.tb_offset.Size = new System.Drawing.Size(89, 20);
            this.tb_offset.TabIndex = 7;
            // 
            // insert_file
            // 
            this.insert_file.Location = new System.Drawing.Point(6, 160);
            this.insert_file.Name = "insert_file";
            this.insert_file.Size = new System.Drawing.Size(252, 23);
            this.insert_file.TabIndex = 8;
            this.insert_file.Text = "Вставить файл в текущую позицию";
            this.insert_file.UseVisualStyleBackColor = true;
            this.insert_file.Click += new System.EventHandler(this.insert_file_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.sch);
            this.panel1.Controls.Add(this.tb_info);
            this.panel1.Controls.Add(this.insert_file);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.makefullflash);
            this.panel1.Controls.Add(this.pb);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(804, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(266, 461);
            this.panel1.TabIndex = 9;
            // 
            // sch
            // 
            this.sch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.sch.Location = new System.Drawing.Point(6, 426);
            this.sch.Name = "sch";
            this.sch.Size = new System.Drawing.Size(252, 23);
            this.sch.TabIndex = 9;
            this.sch.Text = "Скачать схему программатора";
            this.sch.UseVisualStyleBackColor = true;
            this.sch.Click += new System.EventHandler(this.sch_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.hex);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(804, 461);
            this.panel2.TabIndex = 1;
            // 
            // hex
            // 
            this.hex.ColumnInfoVisible = true;
            this.hex.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hex.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.hex.GroupSeparatorVisible = true;
            this.hex.GroupSize = 8;
            this.hex.HexCasing = Be.Windows.Forms.HexCasing.Lower;
            this.hex.LineInfoVisible = true;
            this.hex.Location = new System.Drawing.Point(0, 0);
            this.hex.Name = "hex";
            this.hex.ShadowSelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(60)))), ((int)(((byte)(188)))), ((int)(((byte)(255)))));
            this.hex.Size = new System.Drawing.Size(804, 461);
            this.hex.StringViewVisible = true;
            this.hex.TabIndex = 1;
            this.hex.UseFixedBytesPerLine = true;
            this.hex.VScrollBarVisible = true;
            // 
            // HexForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1070, 461);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.MaximumSize = new System.Drawing.Size(1089, 5000);
            this.MinimumSize = new System.Drawing.Size(1086, 500);
            this.Name = "HexForm";
            this.Text = "SPI Flash программатор на Arduino";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.HexForm_FormClosed);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
