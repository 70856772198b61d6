/*
 * Provides the main search window for plant records, where a project, a taxon, and optionally a
 * grid square (TK) and a status are chosen, and the matching records are listed. At startup
 * initForm opens the connection and restores the saved settings. It preselects a project and sets
 * which buttons are visible from the user's database roles. Every change to a filter goes through
 * ResetFund, which clears the results and re-enables the search button. Suchen then widens the
 * chosen taxon by sub-taxa and synonyms into _TaxaURIs and passes them with the other filters to
 * Connection.Funde. Settings are written back when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;


namespace IxreZa
{
    public partial class FormIxreZa : Form
    {
        /// <summary>
        /// Taxon URIs used by the last search: the chosen taxon first, then any sub-taxa and
        /// synonyms added in Suchen, with no duplicates.
        /// </summary>
        private List<string> _TaxaURIs;
        private DataTable _DtMap;
        private System.ComponentModel.IContainer components;
        private Label labelTaxon;
        private ComboBox comboBoxTaxon;
        private CheckBox checkBoxSynonyms;
        private Button buttonSuche;
        private ListBox listBoxTaxa;
        private TableLayoutPanel tableLayoutPanelSuche;
        private Label labelProject;
        private ComboBox comboBoxProject;
        private SplitContainer splitContainerMain;
        private TableLayoutPanel tableLayoutPanelDetails;
        private Label labelTK;
        private ComboBox comboBoxTK;
        private Label labelLocality;
        private TextBox textBoxLocality;
        private Label labelDatum;
        private TextBox textBoxDatumVon;
        private Label labelDatumBis;
        private TextBox textBoxDatumBis;
        private Label labelHabitat;
        private TextBox textBoxHabitat;
        private Label labelQuelle;
        private TextBox textBoxQuelle;
        private Label labelCollector;
        private Label labelReference;
        private TextBox textBoxReference;
        private Label labelNotes;
        private TextBox textBoxNotes;
        private Label labelSammlung;
        private TextBox textBoxSammlung;
        private Label labelIdent1;
        private TextBox textBoxIdent1;
        private Label labelLastIdent;
        private TextBox textBoxLastIdent;
        private Label labelStatus1;
        private Label labelLastStatus;
        private TextBox textBoxStatus1;
        private TextBox textBoxLastStatus;
        private ComboBox comboBoxNewIdent;
        private Button buttonNewIdent;
        private Label labelNewIdentNotes;
        private TextBox textBoxNewIdentNotes;
        private Button buttonStatusNeu;
        private ComboBox comboBoxStatusNeu;
        private Label labelStatusNeuNotes;
        private TextBox textBoxStatusNeuNotes;
        private DataSetFund dataSetFund;
        private BindingSource collectionEventBindingSource;
        private IxreZa.DataSetFundTableAdapters.CollectionEventTableAdapter collectionEventTableAdapter;
        private BindingSource collectionAgentBindingSource;
        private IxreZa.DataSetFundTableAdapters.CollectionAgentTableAdapter collectionAgentTableAdapter;
        private BindingSource collectionSpecimenBindingSource;
        private IxreZa.DataSetFundTableAdapters.CollectionSpecimenTableAdapter collectionSpecimenTableAdapter;
        private BindingSource lastIdentificationBindingSource;
        private IxreZa.DataSetFundTableAdapters.LastIdentificationTableAdapter lastIdentificationTableAdapter;
        private BindingSource identificationBindingSource;
        private IxreZa.DataSetFundTableAdapters.IdentificationTableAdapter identificationTableAdapter;
        private BindingSource collectionBindingSource;
        private IxreZa.DataSetFundTableAdapters.CollectionTableAdapter collectionTableAdapter;
        private BindingSource identificationUnitAnalysis1BindingSource;
        private IxreZa.DataSetFundTableAdapters.IdentificationUnitAnalysis1TableAdapter identificationUnitAnalysis1TableAdapter;
        private BindingSource identificationUnitAnalysisBindingSource;
        private IxreZa.DataSetFundTableAdapters.IdentificationUnitAnalysisTableAdapter identificationUnitAnalysisTableAdapter;
        private TextBox textBoxIdentificationNotes;
        private Label labelLetzteBestimmung;
        private TextBox textBoxAnmerkAktStatus;
        private Label labelAnmerkAktStatus;
        private TableLayoutPanel tableLayoutPanelDaten;
        private GroupBox groupBoxDetails;
        private GroupBox groupBoxNeueBestimmung;
        private TableLayoutPanel tableLayoutPanelNeueBestimmung;
        private GroupBox groupBoxNeuerStatus;
        private TableLayoutPanel tableLayoutPanelNeuerStatus;
        private Label labelResult;
        private TextBox textBoxIdent1Det;
        private TextBox textBoxLastIdentDet;
        private CheckBox checkBoxHierarchy;
        private ToolTip toolTip;
        private Label labelIdent1Responible;
        private Button buttonNewIdentForAll;
        private Button buttonStatusNeuAlle;
        private TextBox textBoxUnitID;
        private LinkLabel linkLabelLinkToBiB;
        private Button buttonInfo;
        private Label labelStatus;
        private ComboBox comboBoxStatus;
        private Label labelTest;
        private ListBox listBoxFinder;
        private Label labelEventNumber;
        private TextBox textBoxEventNumber;
        private Button buttonSippen;
        private Button buttonWartung;
        private Label labelLocationAccuracy;
        private TextBox textBoxLocationAccuracy;
        private BindingSource collectionEventLocalisationBindingSource;
        private IxreZa.DataSetFundTableAdapters.CollectionEventLocalisationTableAdapter collectionEventLocalisationTableAdapter;
        private GroupBox groupBoxFalscheBestimmungKorrigieren;
        private TableLayoutPanel tableLayoutPanelFalscheBestimmungKorrigieren;
        private Button buttonSpreadsheetMap;
        private Button buttonMapColor;
        private ComboBox comboBoxFalscheBestimmungKorrigierenBestimmung;
        private ComboBox comboBoxFalscheBestimmungKorrigierenStatus;
        private Label labelFalscheBestimmungKorrigierenBestimmung;
        private Label labelFalscheBestimmungKorrigierenStatus;
        private Label labelFalscheBestimmungKorrigierenAnmerkung;
        private TextBox textBoxFalscheBestimmungKorrigierenAnmerkungBestimmung;
        private TextBox textBoxAnmerkungStatus;
        private Button buttonFalscheBestimmungKorrigierenEintragen;
        private Button buttonFalscheBestimmungKorrigierenFuerAusgewaehlte;
        private Button buttonMapLegende;
        private BindingSource collectionSpecimenReferenceBindingSource;
        private IxreZa.DataSetFundTableAdapters.CollectionSpecimenReferenceTableAdapter collectionSpecimenReferenceTableAdapter;
        private Button buttonSpecimenReference;
        private Button buttonExportTaxa;
        private NumericUpDown numericUpDownFontSize;
        private Label labelNotes2;
        private Label labelIdent1_b;
        private Label labelLastIdent_b;
        private Label labelToponym;
        private TextBox textBoxToponym;
        private BindingSource collectionEventLocalisationToponymBindingSource;
        private IxreZa.DataSetFundTableAdapters.CollectionEventLocalisationToponymTableAdapter collectionEventLocalisationToponymTableAdapter;
        private Label labelNewIdentifier;
        private TextBox textBoxNewIdentifier;
        private Button buttonDatensatzKopieren;
        private Button buttonLiteratur;
        private Button buttonDataWithhold;
        private Label labelDataWithhold;
        private Label labelQualifier;
        private TextBox textBoxQualifier;
        private Button buttonQualifier;
        private Label labelStatusNeuResponsible;
        private ComboBox comboBoxStatusNeuResponsible;
        private TextBox textBoxStatusResponsible1;
        private TextBox textBoxLastStatusResponsible;
        private Label labelStatusResponsible;
        private Button buttonExportSuche;
        private Button buttonExportSql;
        private Button buttonTimeout;
        private Button buttonStartDC;
        private Button buttonSQL;
        private Button buttonLogin;
        private GroupBox groupBoxStatus;
        private TableLayoutPanel tableLayoutPanelStatus;
        private Button buttonGUC;
        private Button buttonLogins;
        private readonly string BestimmungsNotes = "Bestimmung bearbeitet durch AG Pflanzenkartierung Expertenteam zur Vorbereitung der gedruckten Version der Ixreza, 2020";
        private readonly string StatusNotes = "Status bearbeitet durch AG Pflanzenkartierung Expertenteam zur Vorbereitung der gedruckten Version der Ixreza, 2020";

        public FormIxreZa()
        {
            // The designer controls must exist before initForm, because it reads and sets them.
            InitializeComponent();
            this.initForm();
        }

        /// <summary>
        /// StartUp true lets the connection be chosen on first launch. ChangeLogin forces the
        /// database/login branch even when the test database setting is on. Any exception is logged
        /// and shown, which leaves the form partly initialised.
        /// </summary>
        private void initForm(bool StartUp = true, bool ChangeLogin = false)
        {
            try
            {
                if (!Properties.Settings.Default.UseTestDB || ChangeLogin)
                {
                    // Called with StartUp false from labelTest_Click, which has already switched
                    // the database itself, so it is not asked for a second time.
                    if (StartUp)
                    {
                        Connection.ChangeDatabase();
                    }
                    this.setLabelTest();
                }
                // With no usable connection string the whole working area is disabled and nothing
                // else is loaded. The user cannot search until the database is changed.
                if (Connection.ConnectionString(false, 0).Length == 0)
                {
                    this.splitContainerMain.Enabled = false;
                    return;
                }
                this.checkBoxSynonyms.Checked = Properties.Settings.Default.IncludeSynonyms;
                this.checkBoxHierarchy.Checked = Properties.Settings.Default.IncludeHierarchy;
                List<string> Folders = new List<string>();
                // The module name is set before CopyWorkbenchDirectory, which copies the listed
                // resource folders (here only "Karten").
                DiversityWorkbench.Settings.ModuleName = "IxreZa";
                Folders.Add("Karten");
                DiversityWorkbench.WorkbenchResources.WorkbenchDirectory.CopyWorkbenchDirectory(Folders);
                this.setTitle();
                this.comboBoxProject.DataSource = Connection.dtProjectList();
                this.comboBoxProject.DisplayMember = "Project";
                this.comboBoxProject.ValueMember = "ProjectID";
                // SelectedProject stores a row index into the project list, not a ProjectID; -1
                // means no saved choice. With one project the index becomes 0. With several, the
                // row whose ProjectID matches StartProjectID is used. If no row matches, it stays
                // -1.
                if (Properties.Settings.Default.SelectedProject == -1 && Connection.dtProjectList().Rows.Count > 0)
                {
                    if (Connection.dtProjectList().Rows.Count == 1)
                    {
                        Properties.Settings.Default.SelectedProject = 0;
                    }
                    else
                    {
                        string StartID = Connection.StartProjectID();
                        for (int i = 0; i < Connection.dtProjectList().Rows.Count; i++)
                        {
                            if (Connection.dtProjectList().Rows[i]["ProjectID"].ToString() == StartID)
                            {
                                Properties.Settings.Default.SelectedProject = i;
                                break;
                            }
                        }
                    }

                }
                // Guards against a stale saved index. For example, an index of 5 with only 3
                // projects skips the selection, while index 2 with 3 projects selects the third
                // row.
                if (Connection.dtProjectList().Rows.Count > Properties.Settings.Default.SelectedProject)
                {
                    this.comboBoxProject.SelectedIndex = Properties.Settings.Default.SelectedProject;
                    if (Properties.Settings.Default.SelectedProject > -1)
                    {
                        // Setting SelectedIndex in code does not raise SelectionChangeCommitted,
                        // so the handler is called directly. This pushes the project into
                        // Connection and refreshes the title and the read-only state.
                        this.comboBoxProject_SelectionChangeCommitted(null, null);
                    }
                }
                this.setReadOnlyForControls();
                // Users with the Administrator or db_owner role see the maintenance, timeout and
                // logins buttons and the responsible-person fields for status. Everyone else has
                // them hidden.
                if (Connection.DatabaseRoles().Contains("Administrator") || Connection.DatabaseRoles().Contains("db_owner") || Connection.DatabaseRoles().Contains("db_owner"))
                {
                    this.buttonWartung.Visible = true;
                    this.buttonTimeout.Visible = true;
                    this.setStatusResponsibleVisibility(true);
                    this.buttonLogins.Visible = true;
                }
                else
                {
                    this.buttonWartung.Visible = false;
                    this.buttonTimeout.Visible = false;
                    this.setStatusResponsibleVisibility(false);
                    this.buttonLogins.Visible = false;
                }
                // The GUC button is shown only to users with the Exporter or db_owner role.
                if (Connection.DatabaseRoles().Contains("Exporter") || Connection.DatabaseRoles().Contains("db_owner") || Connection.DatabaseRoles().Contains("db_owner"))
                {
                    this.buttonGUC.Visible = true;
                }
                else
                {
                    this.buttonGUC.Visible = false;
                }
                // A size of 8 is treated as the designer default, so fonts are only rebuilt for
                // other values. Assigning the numeric value may then raise ValueChanged, which
                // stores the same size and applies it again.
                if (Properties.Settings.Default.FontSize != 8)
                {
                    this.initFontSize(null);
                    this.numericUpDownFontSize.Value = Properties.Settings.Default.FontSize;
                }
                // The new-identification author field is prefilled with the connected user's name.
                this.textBoxNewIdentifier.Text = Connection.UserName();
            }
            catch (Exception ex)
            {
                DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
                MessageBox.Show(ex.Message);
            }
        }

        private void FormIxreZa_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Saves the synonym and hierarchy options and the project row index, so that initForm can
        /// restore them on the next start.
        /// </summary>
        private void FormIxreZa_FormClosing(object sender, FormClosingEventArgs e)
        {
            Properties.Settings.Default.IncludeSynonyms = this.checkBoxSynonyms.Checked;
            Properties.Settings.Default.IncludeHierarchy = this.checkBoxHierarchy.Checked;
            Properties.Settings.Default.SelectedProject = this.comboBoxProject.SelectedIndex;
            // The login is stored only when it differs from the saved one and is not empty, so an
            // empty login from a failed connection does not overwrite a good saved value.
            if (Properties.Settings.Default.Login != Connection.Login() && Connection.Login().Length > 0)
            {
                Properties.Settings.Default.Login = Connection.Login(); 
            }
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// On a read-only connection, the new-identification and new-status groups are disabled,
        /// along with copying, maintenance, qualifier and DC start. This runs again after every
        /// project change, because the read-only state can differ between projects.
        /// </summary>
        private void setReadOnlyForControls()
        {
            this.groupBoxNeueBestimmung.Enabled = !Connection.IsReadOnly();
            this.groupBoxNeuerStatus.Enabled = !Connection.IsReadOnly();
            this.buttonDatensatzKopieren.Enabled = !Connection.IsReadOnly();
            this.buttonWartung.Enabled = !Connection.IsReadOnly();
            this.buttonQualifier.Enabled = !Connection.IsReadOnly();
            this.buttonStartDC.Enabled = !Connection.IsReadOnly();
        }

        private void labelTest_Click(object sender, EventArgs e)
        {
            // Only a confirmed database change reinitialises the form. StartUp false stops
            // initForm from asking for the database again.
            if (Connection.ChangeDatabase())
            {
                this.initForm(false, false);
                this.setLabelTest();
            }
        }

        /// <summary>
        /// A database name ending in "Test" gets a red warning label. Any other name gets a green
        /// label. The tooltip in each case offers switching to the other database, which is done by
        /// clicking the label.
        /// </summary>
        private void setLabelTest()
        {
            if (Connection.Database().EndsWith("Test"))
            {
                this.labelTest.Text = "Test-Datenbank";
                this.labelTest.ForeColor = Color.Red;
                this.labelTest.BackColor = Color.Pink;
                this.toolTip.SetToolTip(this.labelTest, "Auf Produktiv-Datenbank wechseln");
                return;
            }
            this.labelTest.Text = "IxreZa";
            this.labelTest.ForeColor = Color.DarkGreen;
            this.labelTest.BackColor = Color.LightGreen;
            this.toolTip.SetToolTip(this.labelTest, "Auf Test-Datenbank wechseln");
        }

        private void setTitle()
        {
            // The title shows the database, user, project and application version, so it has to be
            // rebuilt whenever the project or database changes.
            this.Text = "IxreZa-Editor   DB: " + Connection.Database() + "   Benutzer: " + Connection.UserName() + "   Projekt: " + Connection.Project() + "   Version: " + Application.ProductVersion;
        }

        /// <summary>
        /// Opens only the first row of the loaded specimen references, and only if its ReferenceURI
        /// is not null.
        /// </summary>
        private void buttonSpecimenReference_Click(object sender, EventArgs e)
        {
            if (this.dataSetFund.CollectionSpecimenReference.Rows.Count > 0 && !this.dataSetFund.CollectionSpecimenReference.Rows[0]["ReferenceURI"].Equals(DBNull.Value))
            {
                this.Cursor = Cursors.WaitCursor;
                // The references connection is built from the collection connection string by
                // replacing the collection catalog, test or production, with the references
                // catalog. If neither catalog text appears, the string is passed on unchanged.
                DiversityWorkbench.Reference R = new DiversityWorkbench.Reference(new DiversityWorkbench.ServerConnection(Connection.ConnectionString(false, 0).Replace("Initial Catalog=DiversityCollection_IxreZaTest;", "Initial Catalog=DiversityReferences_IxreZa;").Replace("Initial Catalog=DiversityCollection_IxreZa;", "Initial Catalog=DiversityReferences_IxreZa;")));
                string URI = this.dataSetFund.CollectionSpecimenReference.Rows[0]["ReferenceURI"].ToString();
                // The wait cursor is reset before the modal dialog opens, so it does not stay
                // active while the dialog is shown.
                this.Cursor = Cursors.Default;
                if (URI.Length > 0)
                {
                    using (DiversityWorkbench.FormRemoteQuery f = new DiversityWorkbench.FormRemoteQuery(URI, R))
                    {
                        f.ShowDialog();
                    }
                }
            }
        }

        private void numericUpDownFontSize_ValueChanged(object sender, EventArgs e)
        {
            // The new size is stored in the settings first, because initFontSize reads it from
            // there and not from the control.
            Properties.Settings.Default.FontSize = (int)this.numericUpDownFontSize.Value;
            this.initFontSize(null);
        }

        /// <summary>
        /// With null, walks every top-level control of the form. With a control, replaces its font
        /// by one of the same family and style at the stored size, then recurses into its children.
        /// A size of 8 becomes 8.25, the usual default size of Windows Forms fonts. A control whose
        /// font cannot be set is logged, and its children are still processed.
        /// </summary>
        private void initFontSize(Control C = null)
        {
            if (C != null)
            {
                try
                {
                    Font f = C.Font;
                    float Size = Properties.Settings.Default.FontSize;
                    if (Size == 8f)
                    {
                        Size = 8.25f;
                    }
                    Font NewFont = new Font(f.FontFamily, Size, f.Style);
                    C.Font = NewFont;
                }
                catch (Exception ex)
                {
                    DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
                }
                foreach (Control CC in C.Controls)
                {
                    this.initFontSize(CC);
                }
                return;
            }
            foreach (Control item in this.Controls)
            {
                this.initFontSize(item);
            }
        }

        private void comboBoxTaxon_DropDown(object sender, EventArgs e)
        {
            // The taxa list is queried again on every drop-down using the text typed so far. When
            // nothing matches, the previous list is kept instead of showing an empty one.
            DataTable dtTaxa = Connection.Taxa(this.comboBoxTaxon.Text);
            if (dtTaxa.Rows.Count > 0)
            {
                this.comboBoxTaxon.DataSource = dtTaxa;
                this.comboBoxTaxon.DisplayMember = "TaxonName";
                this.comboBoxTaxon.ValueMember = "NameURI";
            }
        }
        private void comboBoxTK_DropDown(object sender, EventArgs e)
        {
            // A project ID of "-1" means no project is set, and the TK list depends on the
            // project.
            if (Connection.ProjectID() == "-1")
            {
                MessageBox.Show("Bitte ein Projekt auswählen");
                return;
            }
            // The TK list is loaded only once per project.
            // comboBoxProject_SelectionChangeCommitted sets DataSource back to null, so the next
            // drop-down reloads it.
            if (this.comboBoxTK.DataSource == null)
            {
                this.Cursor = Cursors.WaitCursor;
                this.comboBoxTK.DataSource = Connection.dtTkList();
                this.comboBoxTK.DisplayMember = "TK";
                this.comboBoxTK.ValueMember = "TK";
                this.Cursor = Cursors.Default;
            }
        }
        private void comboBoxTaxon_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.ResetFund();
        }

        /// <summary>
        /// Also called with null arguments from initForm. A project row whose ProjectID does not
        /// parse as an int is ignored, and the previous project stays active.
        /// </summary>
        private void comboBoxProject_SelectionChangeCommitted(object sender, EventArgs e)
        {
            int ID;
            if (int.TryParse(((DataRowView)this.comboBoxProject.SelectedItem)["ProjectID"].ToString(), out ID))
            {
                Connection.setProjectID(ID);
                this.setReadOnlyForControls();
                this.setTitle();
                this.comboBoxTK.DataSource = null;
                this.ResetFund();
            }
        }

        private void comboBoxTK_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.ResetFund();
        }

        private void checkBoxSynonyms_CheckedChanged(object sender, EventArgs e)
        {
            this.ResetFund();
        }

        private void checkBoxHierarchy_CheckedChanged(object sender, EventArgs e)
        {
            this.ResetFund();
        }

        /// <summary>
        /// Status values are loaded once and then kept.
        /// </summary>
        private void comboBoxStatus_DropDown(object sender, EventArgs e)
        {
            if (this.comboBoxStatus.DataSource == null)
            {
                DataTable Result = new DataTable();
                // The union adds an empty entry and a 'MISSING' entry, both with a NULL
                // AnalysisResult, next to the status values of analysis 2. Ordering by
                // AnalysisResult puts the two NULL rows first. Suchen passes the displayed text,
                // not the value, to Connection.Funde.
                new System.Data.SqlClient.SqlDataAdapter("SELECT NULL AS AnalysisResult, NULL AS DisplayText UNION SELECT  AnalysisResult, DisplayText FROM AnalysisResult WHERE(AnalysisID = 2) UNION SELECT NULL AS AnalysisResult, 'MISSING' AS DisplayText ORDER BY AnalysisResult", Connection.ConnectionString(false, 0)).Fill(Result);
                this.comboBoxStatus.DataSource = Result;
                this.comboBoxStatus.DisplayMember = "DisplayText";
                this.comboBoxStatus.ValueMember = "AnalysisResult";
            }
        }

        private void comboBoxStatus_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.ResetFund();
        }

        /// <summary>
        /// Every filter change comes here. It drops the loaded record details and the result list.
        /// Searching is allowed again only when both a project and a taxon are selected, which
        /// re-enables the button that Suchen disabled.
        /// </summary>
        private void ResetFund()
        {
            this.dataSetFund.Clear();
            this.listBoxTaxa.DataSource = null;
            this.groupBoxDetails.Text = "Fund";
            if (this.comboBoxProject.SelectedIndex > -1 && this.comboBoxTaxon.SelectedIndex > -1)
            {
                this.buttonSuche.Enabled = true;
            }
            else
            {
                this.buttonSuche.Enabled = false;
            }
            this.labelResult.Text = "";
        }

        private void buttonSuche_Click(object sender, EventArgs e)
        {
            // SelectedItem stays null when the taxon was only typed and not picked from the
            // drop-down, and Suchen needs the selected row.
            if (this.comboBoxTaxon.SelectedItem == null)
            {
                MessageBox.Show("Bitte ein Taxon aus der Liste wählen");
                return;
            }
            this.Suchen(false);
        }

        /// <summary>
        /// With FundAnzeigen true, the record selected before the reload is looked up by
        /// IdentificationUnitID afterwards, so the same record stays selected after a refresh.
        /// </summary>
        private void Suchen(bool FundAnzeigen = false)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                int UnitID = -1;
                if (FundAnzeigen)
                {
                    int.TryParse(((DataRowView)this.listBoxTaxa.SelectedItem)["IdentificationUnitID"].ToString(), out UnitID);
                }
                this.dataSetFund.Clear();
                this.groupBoxDetails.Text = "Fund";
                DataRowView drGewaehlt = (DataRowView)this.comboBoxTaxon.SelectedItem;
                // The old list index is kept as a fallback for when the selected record no longer
                // appears in the new results.
                int SelectedIndex = this.listBoxTaxa.SelectedIndex;
                this._TaxaURIs = new List<string>();
                // The URI is read by column position 1 of the selected taxon row, not by column
                // name, so the column order of Connection.Taxa matters here.
                this._TaxaURIs.Add(drGewaehlt[1].ToString());
                if (this.checkBoxHierarchy.Checked)
                {
                    Dictionary<string, string> SubTaxa = Taxon.SubTaxa(drGewaehlt[1].ToString());
                    foreach (KeyValuePair<string, string> sTaxa in SubTaxa)
                    {
                        if (!this._TaxaURIs.Contains(sTaxa.Key))
                        {
                            this._TaxaURIs.Add(sTaxa.Key);
                        }
                    }
                }
                // Synonyms are first collected for every URI gathered so far, then merged in. This
                // avoids adding to _TaxaURIs while the loop is still walking it.
                if (this.checkBoxSynonyms.Checked)
                {
                    List<string> Synonyms = new List<string>();
                    foreach (string URI in this._TaxaURIs)
                    {
                        Dictionary<string, string> Syns = Taxon.Synonyms(URI);
                        foreach (KeyValuePair<string, string> Syn in Syns)
                        {
                            if (!Synonyms.Contains(Syn.Key))
                            {
                                Synonyms.Add(Syn.Key);
                            }
                        }
                    }
                    foreach (string URI in Synonyms)
                    {
                        if (!this._TaxaURIs.Contains(URI))
                        {
                            this._TaxaURIs.Add(URI);
                        }
                    }
                }
                // With both options set, a second pass takes the sub-taxa of every URI, including
                // synonyms, and then the synonyms of that larger set. Example: taxon A has
                // sub-taxon B and synonym S, and S has sub-taxon T. The first passes give A, B, S;
                // this pass adds T and then any synonyms of T.
                if (this.checkBoxHierarchy.Checked && this.checkBoxSynonyms.Checked)
                {
                    List<string> SubTaxa2 = new List<string>();
                    foreach (string TaxonURI in this._TaxaURIs)
                    {
                        foreach (KeyValuePair<string, string> item in Taxon.SubTaxa(TaxonURI))
                        {
                            if (!this._TaxaURIs.Contains(item.Key))
                            {
                                // SubTaxa2 can hold the same URI twice, because it is only checked
                                // against _TaxaURIs. The Contains check when merging drops the
                                // repeats.
                                SubTaxa2.Add(item.Key);
                            }
                        }
                    }
                    foreach (string URI in SubTaxa2)
                    {
                        if (!this._TaxaURIs.Contains(URI))
                        {
                            this._TaxaURIs.Add(URI);
                        }
                    }
                    List<string> Synonyms = new List<string>();
                    foreach (string TaxonURI in this._TaxaURIs)
                    {
                        Dictionary<string, string> Syns = Taxon.Synonyms(TaxonURI);
                        foreach (KeyValuePair<string, string> Syn in Syns)
                        {
                            if (!Synonyms.Contains(Syn.Key))
                            {
                                Synonyms.Add(Syn.Key);
                            }
                        }
                    }
                    foreach (string URI in Synonyms)
                    {
                        if (!this._TaxaURIs.Contains(URI))
                        {
                            this._TaxaURIs.Add(URI);
                        }
                    }
                }
                // The TK and status filters are passed as the displayed text, so an empty combo
                // box means no restriction for that filter as far as Funde handles it.
                DataTable dtFunde = Connection.Funde(this._TaxaURIs, this.comboBoxTK.Text, this.comboBoxStatus.Text);
                // A null result or a table with no columns counts as failure, and the map export
                // is disabled. A table with columns but no rows still counts as a result, showing
                // "0 Funde".
                if (dtFunde != null && dtFunde.Columns.Count > 0)
                {
                    this.listBoxTaxa.DataSource = dtFunde;
                    this.listBoxTaxa.DisplayMember = "DisplayText";
                    this.listBoxTaxa.ValueMember = "IdentificationUnitID";
                    // German plural: 1 gives "1 Fund", any other count gets "e", as in "3 Funde".
                    this.labelResult.Text = dtFunde.Rows.Count.ToString() + " Fund";
                    if (dtFunde.Rows.Count != 1)
                    {
                        this.labelResult.Text += "e";
                    }
                    this.buttonSpreadsheetMap.Enabled = true;
                }
                else
                {
                    this.buttonSpreadsheetMap.Enabled = false;
                }
                // The button stays disabled until ResetFund runs because a filter changed, so the
                // same search cannot be repeated unchanged.
                this.buttonSuche.Enabled = false;
                bool FundVorhanden = false;
                if (FundAnzeigen)
                {
                    // The selection is cleared first, so that if the ID is not found, the fallback
                    // index set below is applied as a fresh change.
                    this.listBoxTaxa.SelectedIndex = -1;
                    int i = 0;
                    while (i < dtFunde.Rows.Count)
                    {
                        if (dtFunde.Rows[i]["IdentificationUnitID"].ToString() != UnitID.ToString())
                        {
                            i++;
                        }
                        else
                        {
                            this.listBoxTaxa.SelectedIndex = i;
                            FundVorhanden = true;
                            break;
                        }
                    }
                    if (!FundVorhanden)
                    {
                        this.listBoxTaxa.SelectedIndex = SelectedIndex;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // Runs whether or not the search failed, because the exception is caught above, so the
            // wait cursor is always reset.
            this.Cursor = Cursors.Default;
        }
    }
}
