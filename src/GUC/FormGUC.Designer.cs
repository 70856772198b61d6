namespace IxreZa.GUC
{
    partial class FormGUC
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormGUC));
            this.tabControlMain = new System.Windows.Forms.TabControl();
            this.tabPageGucArten = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelGucArten = new System.Windows.Forms.TableLayoutPanel();
            this.buttonArtenInfo = new System.Windows.Forms.Button();
            this.buttonGucArtenTransferVonTNT = new System.Windows.Forms.Button();
            this.buttonGucArtenTransferVonTNTDetails = new System.Windows.Forms.Button();
            this.comboBoxGucArtenTransferVonTNT = new System.Windows.Forms.ComboBox();
            this.numericUpDownGucArtenTransferVonTNT = new System.Windows.Forms.NumericUpDown();
            this.buttonGucArtenTransferInArtcode = new System.Windows.Forms.Button();
            this.numericUpDownGucArtcode = new System.Windows.Forms.NumericUpDown();
            this.buttonGucArtcode = new System.Windows.Forms.Button();
            this.comboBoxGucArtcode = new System.Windows.Forms.ComboBox();
            this.buttonArtcodeExport = new System.Windows.Forms.Button();
            this.tabPageGucFunde = new System.Windows.Forms.TabPage();
            this.tabControlMain.SuspendLayout();
            this.tabPageGucArten.SuspendLayout();
            this.tableLayoutPanelGucArten.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGucArtenTransferVonTNT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGucArtcode)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControlMain
            // 
            this.tabControlMain.Controls.Add(this.tabPageGucArten);
            this.tabControlMain.Controls.Add(this.tabPageGucFunde);
            this.tabControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlMain.Location = new System.Drawing.Point(0, 0);
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.SelectedIndex = 0;
            this.tabControlMain.Size = new System.Drawing.Size(800, 450);
            this.tabControlMain.TabIndex = 0;
            // 
            // tabPageGucArten
            // 
            this.tabPageGucArten.Controls.Add(this.tableLayoutPanelGucArten);
            this.tabPageGucArten.Location = new System.Drawing.Point(4, 22);
            this.tabPageGucArten.Name = "tabPageGucArten";
            this.tabPageGucArten.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGucArten.Size = new System.Drawing.Size(792, 424);
            this.tabPageGucArten.TabIndex = 1;
            this.tabPageGucArten.Text = "Arten";
            this.tabPageGucArten.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanelGucArten
            // 
            this.tableLayoutPanelGucArten.ColumnCount = 5;
            this.tableLayoutPanelGucArten.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelGucArten.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelGucArten.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelGucArten.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelGucArten.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelGucArten.Controls.Add(this.buttonArtenInfo, 4, 0);
            this.tableLayoutPanelGucArten.Controls.Add(this.buttonGucArtenTransferVonTNT, 0, 0);
            this.tableLayoutPanelGucArten.Controls.Add(this.buttonGucArtenTransferVonTNTDetails, 3, 0);
            this.tableLayoutPanelGucArten.Controls.Add(this.comboBoxGucArtenTransferVonTNT, 1, 0);
            this.tableLayoutPanelGucArten.Controls.Add(this.numericUpDownGucArtenTransferVonTNT, 2, 0);
            this.tableLayoutPanelGucArten.Controls.Add(this.buttonGucArtenTransferInArtcode, 0, 1);
            this.tableLayoutPanelGucArten.Controls.Add(this.numericUpDownGucArtcode, 2, 1);
            this.tableLayoutPanelGucArten.Controls.Add(this.buttonGucArtcode, 3, 1);
            this.tableLayoutPanelGucArten.Controls.Add(this.comboBoxGucArtcode, 1, 1);
            this.tableLayoutPanelGucArten.Controls.Add(this.buttonArtcodeExport, 0, 3);
            this.tableLayoutPanelGucArten.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelGucArten.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanelGucArten.Name = "tableLayoutPanelGucArten";
            this.tableLayoutPanelGucArten.RowCount = 5;
            this.tableLayoutPanelGucArten.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelGucArten.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelGucArten.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelGucArten.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelGucArten.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelGucArten.Size = new System.Drawing.Size(786, 418);
            this.tableLayoutPanelGucArten.TabIndex = 0;
            // 
            // buttonArtenInfo
            // 
            this.buttonArtenInfo.FlatAppearance.BorderSize = 0;
            this.buttonArtenInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonArtenInfo.Image = global::IxreZa.Properties.Resources.Manual;
            this.buttonArtenInfo.Location = new System.Drawing.Point(758, 3);
            this.buttonArtenInfo.Name = "buttonArtenInfo";
            this.buttonArtenInfo.Size = new System.Drawing.Size(25, 23);
            this.buttonArtenInfo.TabIndex = 0;
            this.buttonArtenInfo.UseVisualStyleBackColor = true;
            this.buttonArtenInfo.Click += new System.EventHandler(this.buttonArtenInfo_Click);
            // 
            // buttonGucArtenTransferVonTNT
            // 
            this.buttonGucArtenTransferVonTNT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGucArtenTransferVonTNT.Location = new System.Drawing.Point(3, 3);
            this.buttonGucArtenTransferVonTNT.Name = "buttonGucArtenTransferVonTNT";
            this.buttonGucArtenTransferVonTNT.Size = new System.Drawing.Size(526, 23);
            this.buttonGucArtenTransferVonTNT.TabIndex = 1;
            this.buttonGucArtenTransferVonTNT.Text = "Transfer der Daten von TNT zu GUC";
            this.buttonGucArtenTransferVonTNT.UseVisualStyleBackColor = true;
            this.buttonGucArtenTransferVonTNT.Click += new System.EventHandler(this.buttonGucArtenTransferVonTNT_Click);
            // 
            // buttonGucArtenTransferVonTNTDetails
            // 
            this.buttonGucArtenTransferVonTNTDetails.FlatAppearance.BorderSize = 0;
            this.buttonGucArtenTransferVonTNTDetails.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonGucArtenTransferVonTNTDetails.Image = global::IxreZa.Properties.Resources.Lupe;
            this.buttonGucArtenTransferVonTNTDetails.Location = new System.Drawing.Point(728, 3);
            this.buttonGucArtenTransferVonTNTDetails.Name = "buttonGucArtenTransferVonTNTDetails";
            this.buttonGucArtenTransferVonTNTDetails.Size = new System.Drawing.Size(24, 23);
            this.buttonGucArtenTransferVonTNTDetails.TabIndex = 2;
            this.buttonGucArtenTransferVonTNTDetails.UseVisualStyleBackColor = true;
            this.buttonGucArtenTransferVonTNTDetails.Click += new System.EventHandler(this.buttonGucArtenTransferVonTNTDetails_Click);
            // 
            // comboBoxGucArtenTransferVonTNT
            // 
            this.comboBoxGucArtenTransferVonTNT.FormattingEnabled = true;
            this.comboBoxGucArtenTransferVonTNT.Location = new System.Drawing.Point(535, 3);
            this.comboBoxGucArtenTransferVonTNT.Name = "comboBoxGucArtenTransferVonTNT";
            this.comboBoxGucArtenTransferVonTNT.Size = new System.Drawing.Size(121, 21);
            this.comboBoxGucArtenTransferVonTNT.TabIndex = 3;
            // 
            // numericUpDownGucArtenTransferVonTNT
            // 
            this.numericUpDownGucArtenTransferVonTNT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numericUpDownGucArtenTransferVonTNT.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownGucArtenTransferVonTNT.Location = new System.Drawing.Point(662, 3);
            this.numericUpDownGucArtenTransferVonTNT.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.numericUpDownGucArtenTransferVonTNT.Name = "numericUpDownGucArtenTransferVonTNT";
            this.numericUpDownGucArtenTransferVonTNT.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownGucArtenTransferVonTNT.TabIndex = 4;
            this.numericUpDownGucArtenTransferVonTNT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownGucArtenTransferVonTNT.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // buttonGucArtenTransferInArtcode
            // 
            this.buttonGucArtenTransferInArtcode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGucArtenTransferInArtcode.Location = new System.Drawing.Point(3, 32);
            this.buttonGucArtenTransferInArtcode.Name = "buttonGucArtenTransferInArtcode";
            this.buttonGucArtenTransferInArtcode.Size = new System.Drawing.Size(526, 23);
            this.buttonGucArtenTransferInArtcode.TabIndex = 5;
            this.buttonGucArtenTransferInArtcode.Text = "Transfer der Daten in Tabelle Artcode";
            this.buttonGucArtenTransferInArtcode.UseVisualStyleBackColor = true;
            this.buttonGucArtenTransferInArtcode.Click += new System.EventHandler(this.buttonGucArtenTransferInArtcode_Click);
            // 
            // numericUpDownGucArtcode
            // 
            this.numericUpDownGucArtcode.Location = new System.Drawing.Point(662, 32);
            this.numericUpDownGucArtcode.Name = "numericUpDownGucArtcode";
            this.numericUpDownGucArtcode.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownGucArtcode.TabIndex = 6;
            this.numericUpDownGucArtcode.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownGucArtcode.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // buttonGucArtcode
            // 
            this.buttonGucArtcode.FlatAppearance.BorderSize = 0;
            this.buttonGucArtcode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonGucArtcode.Image = global::IxreZa.Properties.Resources.Lupe;
            this.buttonGucArtcode.Location = new System.Drawing.Point(728, 32);
            this.buttonGucArtcode.Name = "buttonGucArtcode";
            this.buttonGucArtcode.Size = new System.Drawing.Size(24, 23);
            this.buttonGucArtcode.TabIndex = 7;
            this.buttonGucArtcode.UseVisualStyleBackColor = true;
            this.buttonGucArtcode.Click += new System.EventHandler(this.buttonGucArtcode_Click);
            // 
            // comboBoxGucArtcode
            // 
            this.comboBoxGucArtcode.FormattingEnabled = true;
            this.comboBoxGucArtcode.Location = new System.Drawing.Point(535, 32);
            this.comboBoxGucArtcode.Name = "comboBoxGucArtcode";
            this.comboBoxGucArtcode.Size = new System.Drawing.Size(121, 21);
            this.comboBoxGucArtcode.TabIndex = 8;
            // 
            // buttonArtcodeExport
            // 
            this.buttonArtcodeExport.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonArtcodeExport.Image = global::IxreZa.Properties.Resources.Export;
            this.buttonArtcodeExport.Location = new System.Drawing.Point(3, 81);
            this.buttonArtcodeExport.Name = "buttonArtcodeExport";
            this.buttonArtcodeExport.Size = new System.Drawing.Size(161, 23);
            this.buttonArtcodeExport.TabIndex = 9;
            this.buttonArtcodeExport.Text = "Export";
            this.buttonArtcodeExport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonArtcodeExport.UseVisualStyleBackColor = true;
            this.buttonArtcodeExport.Click += new System.EventHandler(this.buttonArtcodeExport_Click);
            // 
            // tabPageGucFunde
            // 
            this.tabPageGucFunde.Location = new System.Drawing.Point(4, 22);
            this.tabPageGucFunde.Name = "tabPageGucFunde";
            this.tabPageGucFunde.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGucFunde.Size = new System.Drawing.Size(792, 424);
            this.tabPageGucFunde.TabIndex = 0;
            this.tabPageGucFunde.Text = "Funde";
            this.tabPageGucFunde.UseVisualStyleBackColor = true;
            // 
            // FormGUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.tabControlMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormGUC";
            this.Text = "Export für GUC";
            this.tabControlMain.ResumeLayout(false);
            this.tabPageGucArten.ResumeLayout(false);
            this.tableLayoutPanelGucArten.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGucArtenTransferVonTNT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGucArtcode)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControlMain;
        private System.Windows.Forms.TabPage tabPageGucFunde;
        private System.Windows.Forms.TabPage tabPageGucArten;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelGucArten;
        private System.Windows.Forms.Button buttonArtenInfo;
        private System.Windows.Forms.Button buttonGucArtenTransferVonTNT;
        private System.Windows.Forms.Button buttonGucArtenTransferVonTNTDetails;
        private System.Windows.Forms.ComboBox comboBoxGucArtenTransferVonTNT;
        private System.Windows.Forms.NumericUpDown numericUpDownGucArtenTransferVonTNT;
        private System.Windows.Forms.Button buttonGucArtenTransferInArtcode;
        private System.Windows.Forms.NumericUpDown numericUpDownGucArtcode;
        private System.Windows.Forms.Button buttonGucArtcode;
        private System.Windows.Forms.ComboBox comboBoxGucArtcode;
        private System.Windows.Forms.Button buttonArtcodeExport;
    }
}
