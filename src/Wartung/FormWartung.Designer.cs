using System.Drawing;
namespace IxreZa.Wartung
{
    partial class FormWartung
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormWartung));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageSperren = new System.Windows.Forms.TabPage();
            this.splitContainerSperren = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanelSperren = new System.Windows.Forms.TableLayoutPanel();
            this.buttonSucheNichtBayern = new System.Windows.Forms.Button();
            this.labelSperrgrund = new System.Windows.Forms.Label();
            this.buttonSperreEintragen = new System.Windows.Forms.Button();
            this.textBoxSperrgrund = new System.Windows.Forms.TextBox();
            this.dataGridViewSperren = new System.Windows.Forms.DataGridView();
            this.tabPageStatus = new System.Windows.Forms.TabPage();
            this.splitContainerStatus = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanelStatus = new System.Windows.Forms.TableLayoutPanel();
            this.labelStatusProject = new System.Windows.Forms.Label();
            this.comboBoxStatusProject = new System.Windows.Forms.ComboBox();
            this.dataGridViewStatus = new System.Windows.Forms.DataGridView();
            this.buttonStatusStartQuery = new System.Windows.Forms.Button();
            this.buttonStatusInsert = new System.Windows.Forms.Button();
            this.checkBoxStatusIncludeSynonyms = new System.Windows.Forms.CheckBox();
            this.labelStatusHeader = new System.Windows.Forms.Label();
            this.tabPageQuadranten = new System.Windows.Forms.TabPage();
            this.splitContainerQuadranten = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanelQuadranten = new System.Windows.Forms.TableLayoutPanel();
            this.buttonQuadrantenEinlesen = new System.Windows.Forms.Button();
            this.buttonQuadrantenZuordnungEintragen = new System.Windows.Forms.Button();
            this.buttonQuadrantenSuchen = new System.Windows.Forms.Button();
            this.comboBoxQuadrantenProjekt = new System.Windows.Forms.ComboBox();
            this.textBoxQuadrantenFile = new System.Windows.Forms.TextBox();
            this.labelQuadrantenProjekt = new System.Windows.Forms.Label();
            this.toolStripQuadrantenProjektAusschluss = new System.Windows.Forms.ToolStrip();
            this.toolStripLabelQuadrantenProjektAusschluss = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonQuadrantenProjektAusschlussAdd = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonQuadrantenProjektAusschlussDelete = new System.Windows.Forms.ToolStripButton();
            this.listBoxQuadrantenProjektAusschluss = new System.Windows.Forms.ListBox();
            this.dataGridViewQuadranten = new System.Windows.Forms.DataGridView();
            this.ColumnTK = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnQ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.labelQuadrantenProjektQuelle = new System.Windows.Forms.Label();
            this.comboBoxQuadrantenProjektQuelle = new System.Windows.Forms.ComboBox();
            this.tabControl.SuspendLayout();
            this.tabPageSperren.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerSperren)).BeginInit();
            this.splitContainerSperren.Panel1.SuspendLayout();
            this.splitContainerSperren.Panel2.SuspendLayout();
            this.splitContainerSperren.SuspendLayout();
            this.tableLayoutPanelSperren.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSperren)).BeginInit();
            this.tabPageStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerStatus)).BeginInit();
            this.splitContainerStatus.Panel1.SuspendLayout();
            this.splitContainerStatus.SuspendLayout();
            this.tableLayoutPanelStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewStatus)).BeginInit();
            this.tabPageQuadranten.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerQuadranten)).BeginInit();
            this.splitContainerQuadranten.Panel1.SuspendLayout();
            this.splitContainerQuadranten.Panel2.SuspendLayout();
            this.splitContainerQuadranten.SuspendLayout();
            this.tableLayoutPanelQuadranten.SuspendLayout();
            this.toolStripQuadrantenProjektAusschluss.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewQuadranten)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageSperren);
            this.tabControl.Controls.Add(this.tabPageStatus);
            this.tabControl.Controls.Add(this.tabPageQuadranten);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(618, 483);
            this.tabControl.TabIndex = 0;
            // 
            // tabPageSperren
            // 
            this.tabPageSperren.Controls.Add(this.splitContainerSperren);
            this.tabPageSperren.Location = new System.Drawing.Point(4, 22);
            this.tabPageSperren.Name = "tabPageSperren";
            this.tabPageSperren.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSperren.Size = new System.Drawing.Size(508, 457);
            this.tabPageSperren.TabIndex = 0;
            this.tabPageSperren.Text = "Sperren";
            this.tabPageSperren.UseVisualStyleBackColor = true;
            // 
            // splitContainerSperren
            // 
            this.splitContainerSperren.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerSperren.Location = new System.Drawing.Point(3, 3);
            this.splitContainerSperren.Name = "splitContainerSperren";
            // 
            // splitContainerSperren.Panel1
            // 
            this.splitContainerSperren.Panel1.Controls.Add(this.tableLayoutPanelSperren);
            // 
            // splitContainerSperren.Panel2
            // 
            this.splitContainerSperren.Panel2.Controls.Add(this.dataGridViewSperren);
            this.splitContainerSperren.Size = new System.Drawing.Size(502, 451);
            this.splitContainerSperren.SplitterDistance = 167;
            this.splitContainerSperren.TabIndex = 0;
            // 
            // tableLayoutPanelSperren
            // 
            this.tableLayoutPanelSperren.ColumnCount = 1;
            this.tableLayoutPanelSperren.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelSperren.Controls.Add(this.buttonSucheNichtBayern, 0, 0);
            this.tableLayoutPanelSperren.Controls.Add(this.labelSperrgrund, 0, 1);
            this.tableLayoutPanelSperren.Controls.Add(this.buttonSperreEintragen, 0, 3);
            this.tableLayoutPanelSperren.Controls.Add(this.textBoxSperrgrund, 0, 2);
            this.tableLayoutPanelSperren.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelSperren.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelSperren.Name = "tableLayoutPanelSperren";
            this.tableLayoutPanelSperren.RowCount = 4;
            this.tableLayoutPanelSperren.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelSperren.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanelSperren.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelSperren.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tableLayoutPanelSperren.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelSperren.Size = new System.Drawing.Size(167, 451);
            this.tableLayoutPanelSperren.TabIndex = 0;
            // 
            // buttonSucheNichtBayern
            // 
            this.buttonSucheNichtBayern.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSucheNichtBayern.Location = new System.Drawing.Point(3, 3);
            this.buttonSucheNichtBayern.Name = "buttonSucheNichtBayern";
            this.buttonSucheNichtBayern.Size = new System.Drawing.Size(161, 63);
            this.buttonSucheNichtBayern.TabIndex = 0;
            this.buttonSucheNichtBayern.Text = "Suche nach Funden mit TK/Quadrant ausserhalb Bayerns";
            this.buttonSucheNichtBayern.UseVisualStyleBackColor = true;
            this.buttonSucheNichtBayern.Click += new System.EventHandler(this.buttonSucheNichtBayern_Click);
            // 
            // labelSperrgrund
            // 
            this.labelSperrgrund.AutoSize = true;
            this.labelSperrgrund.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelSperrgrund.Location = new System.Drawing.Point(3, 162);
            this.labelSperrgrund.Name = "labelSperrgrund";
            this.labelSperrgrund.Size = new System.Drawing.Size(161, 13);
            this.labelSperrgrund.TabIndex = 1;
            this.labelSperrgrund.Text = "Grund für Sperrung";
            // 
            // buttonSperreEintragen
            // 
            this.buttonSperreEintragen.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonSperreEintragen.Image = global::IxreZa.Properties.Resources.Stop3;
            this.buttonSperreEintragen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonSperreEintragen.Location = new System.Drawing.Point(3, 425);
            this.buttonSperreEintragen.Name = "buttonSperreEintragen";
            this.buttonSperreEintragen.Size = new System.Drawing.Size(161, 23);
            this.buttonSperreEintragen.TabIndex = 3;
            this.buttonSperreEintragen.Text = "Sperre eintragen";
            this.buttonSperreEintragen.UseVisualStyleBackColor = true;
            this.buttonSperreEintragen.Click += new System.EventHandler(this.buttonSperreEintragen_Click);
            // 
            // textBoxSperrgrund
            // 
            this.textBoxSperrgrund.BackColor = System.Drawing.Color.Pink;
            this.textBoxSperrgrund.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSperrgrund.Location = new System.Drawing.Point(3, 178);
            this.textBoxSperrgrund.Name = "textBoxSperrgrund";
            this.textBoxSperrgrund.Size = new System.Drawing.Size(161, 20);
            this.textBoxSperrgrund.TabIndex = 2;
            this.textBoxSperrgrund.Text = "Ausserhalb Bayerns";
            // 
            // dataGridViewSperren
            // 
            this.dataGridViewSperren.AllowUserToAddRows = false;
            this.dataGridViewSperren.AllowUserToDeleteRows = false;
            this.dataGridViewSperren.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewSperren.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewSperren.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewSperren.Name = "dataGridViewSperren";
            this.dataGridViewSperren.RowHeadersVisible = false;
            this.dataGridViewSperren.Size = new System.Drawing.Size(331, 451);
            this.dataGridViewSperren.TabIndex = 0;
            // 
            // tabPageStatus
            // 
            this.tabPageStatus.Controls.Add(this.splitContainerStatus);
            this.tabPageStatus.Location = new System.Drawing.Point(4, 22);
            this.tabPageStatus.Name = "tabPageStatus";
            this.tabPageStatus.Size = new System.Drawing.Size(508, 457);
            this.tabPageStatus.TabIndex = 1;
            this.tabPageStatus.Text = "Status";
            this.tabPageStatus.UseVisualStyleBackColor = true;
            // 
            // splitContainerStatus
            // 
            this.splitContainerStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerStatus.Location = new System.Drawing.Point(0, 0);
            this.splitContainerStatus.Name = "splitContainerStatus";
            // 
            // splitContainerStatus.Panel1
            // 
            this.splitContainerStatus.Panel1.Controls.Add(this.tableLayoutPanelStatus);
            this.splitContainerStatus.Panel2Collapsed = true;
            this.splitContainerStatus.Size = new System.Drawing.Size(508, 457);
            this.splitContainerStatus.SplitterDistance = 169;
            this.splitContainerStatus.TabIndex = 0;
            // 
            // tableLayoutPanelStatus
            // 
            this.tableLayoutPanelStatus.ColumnCount = 3;
            this.tableLayoutPanelStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelStatus.Controls.Add(this.labelStatusProject, 0, 1);
            this.tableLayoutPanelStatus.Controls.Add(this.comboBoxStatusProject, 1, 1);
            this.tableLayoutPanelStatus.Controls.Add(this.dataGridViewStatus, 0, 3);
            this.tableLayoutPanelStatus.Controls.Add(this.buttonStatusStartQuery, 0, 2);
            this.tableLayoutPanelStatus.Controls.Add(this.buttonStatusInsert, 0, 4);
            this.tableLayoutPanelStatus.Controls.Add(this.checkBoxStatusIncludeSynonyms, 2, 1);
            this.tableLayoutPanelStatus.Controls.Add(this.labelStatusHeader, 0, 0);
            this.tableLayoutPanelStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelStatus.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelStatus.Name = "tableLayoutPanelStatus";
            this.tableLayoutPanelStatus.RowCount = 5;
            this.tableLayoutPanelStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelStatus.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelStatus.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelStatus.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelStatus.Size = new System.Drawing.Size(508, 457);
            this.tableLayoutPanelStatus.TabIndex = 0;
            this.tableLayoutPanelStatus.SetColumnSpan(this.dataGridViewStatus, 3);
            this.tableLayoutPanelStatus.SetColumnSpan(this.buttonStatusStartQuery, 2);
            this.tableLayoutPanelStatus.SetColumnSpan(this.buttonStatusInsert, 2);
            this.tableLayoutPanelStatus.SetColumnSpan(this.labelStatusHeader, 3);
            // 
            // labelStatusProject
            // 
            this.labelStatusProject.AutoSize = true;
            this.labelStatusProject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelStatusProject.Location = new System.Drawing.Point(3, 20);
            this.labelStatusProject.Name = "labelStatusProject";
            this.labelStatusProject.Size = new System.Drawing.Size(43, 27);
            this.labelStatusProject.TabIndex = 0;
            this.labelStatusProject.Text = "Project:";
            this.labelStatusProject.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBoxStatusProject
            // 
            this.comboBoxStatusProject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxStatusProject.FormattingEnabled = true;
            this.comboBoxStatusProject.Location = new System.Drawing.Point(52, 23);
            this.comboBoxStatusProject.Name = "comboBoxStatusProject";
            this.comboBoxStatusProject.Size = new System.Drawing.Size(306, 21);
            this.comboBoxStatusProject.TabIndex = 1;
            this.comboBoxStatusProject.SelectionChangeCommitted += new System.EventHandler(this.comboBoxStatusProject_SelectionChangeCommitted);
            // 
            // dataGridViewStatus
            // 
            this.dataGridViewStatus.AllowUserToAddRows = false;
            this.dataGridViewStatus.AllowUserToDeleteRows = false;
            this.dataGridViewStatus.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridViewStatus.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewStatus.Location = new System.Drawing.Point(3, 79);
            this.dataGridViewStatus.Name = "dataGridViewStatus";
            this.dataGridViewStatus.RowHeadersVisible = false;
            this.dataGridViewStatus.Size = new System.Drawing.Size(502, 345);
            this.dataGridViewStatus.TabIndex = 3;
            // 
            // buttonStatusStartQuery
            // 
            this.buttonStatusStartQuery.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonStatusStartQuery.Enabled = false;
            this.buttonStatusStartQuery.Image = global::IxreZa.Properties.Resources.Find;
            this.buttonStatusStartQuery.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonStatusStartQuery.Location = new System.Drawing.Point(3, 50);
            this.buttonStatusStartQuery.Name = "buttonStatusStartQuery";
            this.buttonStatusStartQuery.Size = new System.Drawing.Size(119, 23);
            this.buttonStatusStartQuery.TabIndex = 2;
            this.buttonStatusStartQuery.Text = "Suche starten";
            this.buttonStatusStartQuery.UseVisualStyleBackColor = true;
            this.buttonStatusStartQuery.Click += new System.EventHandler(this.buttonStatusStartQuery_Click);
            // 
            // buttonStatusInsert
            // 
            this.buttonStatusInsert.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonStatusInsert.Enabled = false;
            this.buttonStatusInsert.Image = global::IxreZa.Properties.Resources.Insert;
            this.buttonStatusInsert.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonStatusInsert.Location = new System.Drawing.Point(3, 430);
            this.buttonStatusInsert.Name = "buttonStatusInsert";
            this.buttonStatusInsert.Size = new System.Drawing.Size(119, 24);
            this.buttonStatusInsert.TabIndex = 4;
            this.buttonStatusInsert.Text = "Eintragen";
            this.buttonStatusInsert.UseVisualStyleBackColor = true;
            this.buttonStatusInsert.Click += new System.EventHandler(this.buttonStatusInsert_Click);
            // 
            // checkBoxStatusIncludeSynonyms
            // 
            this.checkBoxStatusIncludeSynonyms.AutoSize = true;
            this.checkBoxStatusIncludeSynonyms.Checked = true;
            this.checkBoxStatusIncludeSynonyms.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxStatusIncludeSynonyms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxStatusIncludeSynonyms.Location = new System.Drawing.Point(364, 23);
            this.checkBoxStatusIncludeSynonyms.Name = "checkBoxStatusIncludeSynonyms";
            this.checkBoxStatusIncludeSynonyms.Size = new System.Drawing.Size(141, 21);
            this.checkBoxStatusIncludeSynonyms.TabIndex = 5;
            this.checkBoxStatusIncludeSynonyms.Text = "Synonyme einschliessen";
            this.checkBoxStatusIncludeSynonyms.UseVisualStyleBackColor = true;
            // 
            // labelStatusHeader
            // 
            this.labelStatusHeader.AutoSize = true;
            this.labelStatusHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelStatusHeader.Location = new System.Drawing.Point(3, 0);
            this.labelStatusHeader.Name = "labelStatusHeader";
            this.labelStatusHeader.Size = new System.Drawing.Size(502, 20);
            this.labelStatusHeader.TabIndex = 6;
            this.labelStatusHeader.Text = "Eintrag des Status aus DTN falls bilslang kein Status eingetragen wurde";
            this.labelStatusHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPageQuadranten
            // 
            this.tabPageQuadranten.Controls.Add(this.splitContainerQuadranten);
            this.tabPageQuadranten.Location = new System.Drawing.Point(4, 22);
            this.tabPageQuadranten.Name = "tabPageQuadranten";
            this.tabPageQuadranten.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageQuadranten.Size = new System.Drawing.Size(610, 457);
            this.tabPageQuadranten.TabIndex = 2;
            this.tabPageQuadranten.Text = "Quadranten zuordnen";
            this.tabPageQuadranten.UseVisualStyleBackColor = true;
            // 
            // splitContainerQuadranten
            // 
            this.splitContainerQuadranten.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerQuadranten.Location = new System.Drawing.Point(3, 3);
            this.splitContainerQuadranten.Name = "splitContainerQuadranten";
            // 
            // splitContainerQuadranten.Panel1
            // 
            this.splitContainerQuadranten.Panel1.Controls.Add(this.tableLayoutPanelQuadranten);
            // 
            // splitContainerQuadranten.Panel2
            // 
            this.splitContainerQuadranten.Panel2.Controls.Add(this.dataGridViewQuadranten);
            this.splitContainerQuadranten.Size = new System.Drawing.Size(604, 451);
            this.splitContainerQuadranten.SplitterDistance = 200;
            this.splitContainerQuadranten.TabIndex = 1;
            // 
            // tableLayoutPanelQuadranten
            // 
            this.tableLayoutPanelQuadranten.ColumnCount = 1;
            this.tableLayoutPanelQuadranten.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelQuadranten.Controls.Add(this.buttonQuadrantenEinlesen, 0, 0);
            this.tableLayoutPanelQuadranten.Controls.Add(this.buttonQuadrantenZuordnungEintragen, 0, 9);
            this.tableLayoutPanelQuadranten.Controls.Add(this.buttonQuadrantenSuchen, 0, 8);
            this.tableLayoutPanelQuadranten.Controls.Add(this.comboBoxQuadrantenProjekt, 0, 7);
            this.tableLayoutPanelQuadranten.Controls.Add(this.textBoxQuadrantenFile, 0, 1);
            this.tableLayoutPanelQuadranten.Controls.Add(this.labelQuadrantenProjekt, 0, 6);
            this.tableLayoutPanelQuadranten.Controls.Add(this.toolStripQuadrantenProjektAusschluss, 0, 2);
            this.tableLayoutPanelQuadranten.Controls.Add(this.listBoxQuadrantenProjektAusschluss, 0, 3);
            this.tableLayoutPanelQuadranten.Controls.Add(this.labelQuadrantenProjektQuelle, 0, 4);
            this.tableLayoutPanelQuadranten.Controls.Add(this.comboBoxQuadrantenProjektQuelle, 0, 5);
            this.tableLayoutPanelQuadranten.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelQuadranten.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelQuadranten.Name = "tableLayoutPanelQuadranten";
            this.tableLayoutPanelQuadranten.RowCount = 10;
            this.tableLayoutPanelQuadranten.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelQuadranten.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelQuadranten.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelQuadranten.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tableLayoutPanelQuadranten.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelQuadranten.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelQuadranten.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelQuadranten.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelQuadranten.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelQuadranten.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanelQuadranten.Size = new System.Drawing.Size(200, 451);
            this.tableLayoutPanelQuadranten.TabIndex = 0;
            // 
            // buttonQuadrantenEinlesen
            // 
            this.buttonQuadrantenEinlesen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonQuadrantenEinlesen.Image = global::IxreZa.Properties.Resources.Copy2;
            this.buttonQuadrantenEinlesen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonQuadrantenEinlesen.Location = new System.Drawing.Point(3, 3);
            this.buttonQuadrantenEinlesen.Name = "buttonQuadrantenEinlesen";
            this.buttonQuadrantenEinlesen.Size = new System.Drawing.Size(194, 23);
            this.buttonQuadrantenEinlesen.TabIndex = 0;
            this.buttonQuadrantenEinlesen.Text = "Datei einlesen";
            this.buttonQuadrantenEinlesen.UseVisualStyleBackColor = true;
            this.buttonQuadrantenEinlesen.Click += new System.EventHandler(this.buttonQuadrantenEinlesen_Click);
            // 
            // buttonQuadrantenZuordnungEintragen
            // 
            this.buttonQuadrantenZuordnungEintragen.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonQuadrantenZuordnungEintragen.Image = global::IxreZa.Properties.Resources.Project;
            this.buttonQuadrantenZuordnungEintragen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonQuadrantenZuordnungEintragen.Location = new System.Drawing.Point(3, 425);
            this.buttonQuadrantenZuordnungEintragen.Name = "buttonQuadrantenZuordnungEintragen";
            this.buttonQuadrantenZuordnungEintragen.Size = new System.Drawing.Size(194, 23);
            this.buttonQuadrantenZuordnungEintragen.TabIndex = 3;
            this.buttonQuadrantenZuordnungEintragen.Text = "Projekt eintragen";
            this.buttonQuadrantenZuordnungEintragen.UseVisualStyleBackColor = true;
            this.buttonQuadrantenZuordnungEintragen.Click += new System.EventHandler(this.buttonQuadrantenZuordnungEintragen_Click);
            // 
            // buttonQuadrantenSuchen
            // 
            this.buttonQuadrantenSuchen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonQuadrantenSuchen.Image = global::IxreZa.Properties.Resources.Find;
            this.buttonQuadrantenSuchen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonQuadrantenSuchen.Location = new System.Drawing.Point(3, 346);
            this.buttonQuadrantenSuchen.Name = "buttonQuadrantenSuchen";
            this.buttonQuadrantenSuchen.Size = new System.Drawing.Size(194, 23);
            this.buttonQuadrantenSuchen.TabIndex = 4;
            this.buttonQuadrantenSuchen.Text = "Quadranten suchen";
            this.buttonQuadrantenSuchen.UseVisualStyleBackColor = true;
            this.buttonQuadrantenSuchen.Click += new System.EventHandler(this.buttonQuadrantenSuchen_Click);
            // 
            // comboBoxQuadrantenProjekt
            // 
            this.comboBoxQuadrantenProjekt.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.comboBoxQuadrantenProjekt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxQuadrantenProjekt.FormattingEnabled = true;
            this.comboBoxQuadrantenProjekt.Location = new System.Drawing.Point(3, 319);
            this.comboBoxQuadrantenProjekt.Name = "comboBoxQuadrantenProjekt";
            this.comboBoxQuadrantenProjekt.Size = new System.Drawing.Size(194, 21);
            this.comboBoxQuadrantenProjekt.TabIndex = 5;
            // 
            // textBoxQuadrantenFile
            // 
            this.textBoxQuadrantenFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxQuadrantenFile.Location = new System.Drawing.Point(3, 32);
            this.textBoxQuadrantenFile.Name = "textBoxQuadrantenFile";
            this.textBoxQuadrantenFile.ReadOnly = true;
            this.textBoxQuadrantenFile.Size = new System.Drawing.Size(194, 20);
            this.textBoxQuadrantenFile.TabIndex = 6;
            this.textBoxQuadrantenFile.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelQuadrantenProjekt
            // 
            this.labelQuadrantenProjekt.AutoSize = true;
            this.labelQuadrantenProjekt.Location = new System.Drawing.Point(3, 303);
            this.labelQuadrantenProjekt.Name = "labelQuadrantenProjekt";
            this.labelQuadrantenProjekt.Size = new System.Drawing.Size(60, 13);
            this.labelQuadrantenProjekt.TabIndex = 7;
            this.labelQuadrantenProjekt.Text = "Ziel-Projekt";
            // 
            // toolStripQuadrantenProjektAusschluss
            // 
            this.toolStripQuadrantenProjektAusschluss.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripQuadrantenProjektAusschluss.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelQuadrantenProjektAusschluss,
            this.toolStripButtonQuadrantenProjektAusschlussAdd,
            this.toolStripButtonQuadrantenProjektAusschlussDelete});
            this.toolStripQuadrantenProjektAusschluss.Location = new System.Drawing.Point(0, 55);
            this.toolStripQuadrantenProjektAusschluss.Name = "toolStripQuadrantenProjektAusschluss";
            this.toolStripQuadrantenProjektAusschluss.Size = new System.Drawing.Size(200, 25);
            this.toolStripQuadrantenProjektAusschluss.TabIndex = 8;
            this.toolStripQuadrantenProjektAusschluss.Text = "toolStrip1";
            // 
            // toolStripLabelQuadrantenProjektAusschluss
            // 
            this.toolStripLabelQuadrantenProjektAusschluss.Name = "toolStripLabelQuadrantenProjektAusschluss";
            this.toolStripLabelQuadrantenProjektAusschluss.Size = new System.Drawing.Size(124, 22);
            this.toolStripLabelQuadrantenProjektAusschluss.Text = "Projekte ausschliessen";
            // 
            // toolStripButtonQuadrantenProjektAusschlussAdd
            // 
            this.toolStripButtonQuadrantenProjektAusschlussAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonQuadrantenProjektAusschlussAdd.Image = global::IxreZa.Properties.Resources.Add;
            this.toolStripButtonQuadrantenProjektAusschlussAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonQuadrantenProjektAusschlussAdd.Name = "toolStripButtonQuadrantenProjektAusschlussAdd";
            this.toolStripButtonQuadrantenProjektAusschlussAdd.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonQuadrantenProjektAusschlussAdd.Text = "toolStripButton1";
            this.toolStripButtonQuadrantenProjektAusschlussAdd.Click += new System.EventHandler(this.toolStripButtonQuadrantenProjektAusschlussAdd_Click);
            // 
            // toolStripButtonQuadrantenProjektAusschlussDelete
            // 
            this.toolStripButtonQuadrantenProjektAusschlussDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonQuadrantenProjektAusschlussDelete.Image = global::IxreZa.Properties.Resources.Delete;
            this.toolStripButtonQuadrantenProjektAusschlussDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonQuadrantenProjektAusschlussDelete.Name = "toolStripButtonQuadrantenProjektAusschlussDelete";
            this.toolStripButtonQuadrantenProjektAusschlussDelete.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonQuadrantenProjektAusschlussDelete.Text = "toolStripButton1";
            this.toolStripButtonQuadrantenProjektAusschlussDelete.Click += new System.EventHandler(this.toolStripButtonQuadrantenProjektAusschlussDelete_Click);
            // 
            // listBoxQuadrantenProjektAusschluss
            // 
            this.listBoxQuadrantenProjektAusschluss.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxQuadrantenProjektAusschluss.FormattingEnabled = true;
            this.listBoxQuadrantenProjektAusschluss.Location = new System.Drawing.Point(3, 83);
            this.listBoxQuadrantenProjektAusschluss.Name = "listBoxQuadrantenProjektAusschluss";
            this.listBoxQuadrantenProjektAusschluss.Size = new System.Drawing.Size(194, 177);
            this.listBoxQuadrantenProjektAusschluss.TabIndex = 9;
            // 
            // dataGridViewQuadranten
            // 
            this.dataGridViewQuadranten.AllowUserToAddRows = false;
            this.dataGridViewQuadranten.AllowUserToDeleteRows = false;
            this.dataGridViewQuadranten.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridViewQuadranten.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewQuadranten.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnTK,
            this.ColumnQ,
            this.ColumnStatus});
            this.dataGridViewQuadranten.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewQuadranten.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewQuadranten.Name = "dataGridViewQuadranten";
            this.dataGridViewQuadranten.RowHeadersVisible = false;
            this.dataGridViewQuadranten.Size = new System.Drawing.Size(400, 451);
            this.dataGridViewQuadranten.TabIndex = 0;
            // 
            // ColumnTK
            // 
            this.ColumnTK.HeaderText = "TK";
            this.ColumnTK.Name = "ColumnTK";
            this.ColumnTK.ReadOnly = true;
            this.ColumnTK.Width = 46;
            // 
            // ColumnQ
            // 
            this.ColumnQ.HeaderText = "Quadrant";
            this.ColumnQ.Name = "ColumnQ";
            this.ColumnQ.ReadOnly = true;
            this.ColumnQ.Width = 76;
            // 
            // ColumnStatus
            // 
            this.ColumnStatus.HeaderText = "Status";
            this.ColumnStatus.Name = "ColumnStatus";
            this.ColumnStatus.ReadOnly = true;
            this.ColumnStatus.Width = 62;
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog";
            // 
            // labelQuadrantenProjektQuelle
            // 
            this.labelQuadrantenProjektQuelle.AutoSize = true;
            this.labelQuadrantenProjektQuelle.Location = new System.Drawing.Point(3, 263);
            this.labelQuadrantenProjektQuelle.Name = "labelQuadrantenProjektQuelle";
            this.labelQuadrantenProjektQuelle.Size = new System.Drawing.Size(173, 13);
            this.labelQuadrantenProjektQuelle.TabIndex = 10;
            this.labelQuadrantenProjektQuelle.Text = "Auf ein Quell-Projekt einschränken:";
            // 
            // comboBoxQuadrantenProjektQuelle
            // 
            this.comboBoxQuadrantenProjektQuelle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxQuadrantenProjektQuelle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxQuadrantenProjektQuelle.FormattingEnabled = true;
            this.comboBoxQuadrantenProjektQuelle.Location = new System.Drawing.Point(3, 279);
            this.comboBoxQuadrantenProjektQuelle.Name = "comboBoxQuadrantenProjektQuelle";
            this.comboBoxQuadrantenProjektQuelle.Size = new System.Drawing.Size(194, 21);
            this.comboBoxQuadrantenProjektQuelle.TabIndex = 11;
            // 
            // FormWartung
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(618, 483);
            this.Controls.Add(this.tabControl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormWartung";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wartung";
            this.tabControl.ResumeLayout(false);
            this.tabPageSperren.ResumeLayout(false);
            this.splitContainerSperren.Panel1.ResumeLayout(false);
            this.splitContainerSperren.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerSperren)).EndInit();
            this.splitContainerSperren.ResumeLayout(false);
            this.tableLayoutPanelSperren.ResumeLayout(false);
            this.tableLayoutPanelSperren.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSperren)).EndInit();
            this.tabPageStatus.ResumeLayout(false);
            this.splitContainerStatus.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerStatus)).EndInit();
            this.splitContainerStatus.ResumeLayout(false);
            this.tableLayoutPanelStatus.ResumeLayout(false);
            this.tableLayoutPanelStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewStatus)).EndInit();
            this.tabPageQuadranten.ResumeLayout(false);
            this.splitContainerQuadranten.Panel1.ResumeLayout(false);
            this.splitContainerQuadranten.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerQuadranten)).EndInit();
            this.splitContainerQuadranten.ResumeLayout(false);
            this.tableLayoutPanelQuadranten.ResumeLayout(false);
            this.tableLayoutPanelQuadranten.PerformLayout();
            this.toolStripQuadrantenProjektAusschluss.ResumeLayout(false);
            this.toolStripQuadrantenProjektAusschluss.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewQuadranten)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageSperren;
        private System.Windows.Forms.SplitContainer splitContainerSperren;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelSperren;
        private System.Windows.Forms.Button buttonSucheNichtBayern;
        private System.Windows.Forms.Label labelSperrgrund;
        private System.Windows.Forms.Button buttonSperreEintragen;
        private System.Windows.Forms.TextBox textBoxSperrgrund;
        private System.Windows.Forms.DataGridView dataGridViewSperren;
        private System.Windows.Forms.TabPage tabPageStatus;
        private System.Windows.Forms.SplitContainer splitContainerStatus;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelStatus;
        private System.Windows.Forms.Label labelStatusProject;
        private System.Windows.Forms.ComboBox comboBoxStatusProject;
        private System.Windows.Forms.Button buttonStatusStartQuery;
        private System.Windows.Forms.DataGridView dataGridViewStatus;
        private System.Windows.Forms.Button buttonStatusInsert;
        private System.Windows.Forms.CheckBox checkBoxStatusIncludeSynonyms;
        private System.Windows.Forms.Label labelStatusHeader;
        private System.Windows.Forms.TabPage tabPageQuadranten;
        private System.Windows.Forms.SplitContainer splitContainerQuadranten;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelQuadranten;
        private System.Windows.Forms.Button buttonQuadrantenEinlesen;
        private System.Windows.Forms.Button buttonQuadrantenZuordnungEintragen;
        private System.Windows.Forms.DataGridView dataGridViewQuadranten;
        private System.Windows.Forms.Button buttonQuadrantenSuchen;
        private System.Windows.Forms.ComboBox comboBoxQuadrantenProjekt;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.TextBox textBoxQuadrantenFile;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTK;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnQ;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnStatus;
        private System.Windows.Forms.Label labelQuadrantenProjekt;
        private System.Windows.Forms.ToolStrip toolStripQuadrantenProjektAusschluss;
        private System.Windows.Forms.ToolStripButton toolStripButtonQuadrantenProjektAusschlussAdd;
        private System.Windows.Forms.ListBox listBoxQuadrantenProjektAusschluss;
        private System.Windows.Forms.ToolStripLabel toolStripLabelQuadrantenProjektAusschluss;
        private System.Windows.Forms.ToolStripButton toolStripButtonQuadrantenProjektAusschlussDelete;
        private System.Windows.Forms.Label labelQuadrantenProjektQuelle;
        private System.Windows.Forms.ComboBox comboBoxQuadrantenProjektQuelle;
    }
}
