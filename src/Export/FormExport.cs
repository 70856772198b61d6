using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DiversityWorkbench.WorkbenchResources;

namespace IxreZa.Export
{
    /// <summary>
    /// "Export - Sippen je Quadrant": for a chosen project one row per TK25 quadrant and Sippe
    /// found there with the number of its finds, shown and saved as a tab-separated file in the
    /// workbench's results folder.
    /// </summary>
    public class FormExport : Form
    {
        /// <summary>
        /// The flat taxon list of the GUC cache.
        /// </summary>
        public const string SqlTaxa = "SELECT NameID, TaxonName, TaxonomicRank, AcceptedNameID, NameParentID FROM TaxonSynonymy";

        /// <summary>
        /// The rank of the accepted names that head a Sippe.
        /// </summary>
        public const string RankSpecies = "sp.";

        private ComboBox comboBoxProject;
        private Button buttonStart;
        private DataGridView dataGridViewResult;
        private Label labelResult;

        public FormExport()
        {
            this.InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            FillProjects(this.comboBoxProject);
        }

        #region Rules

        /// <summary>
        /// The finds on TK25 (localisation system 3) with project (C1_P), unit (E0_U) and last
        /// identification (E1_IL), for both exports.
        /// </summary>
        protected const string SqlFundeFrom =
            "FROM [CollectionEvent] AS A1_E " +
            "INNER JOIN [CollectionEventLocalisation] AS A2_EL ON A2_EL.CollectionEventID = A1_E.CollectionEventID AND A2_EL.LocalisationSystemID = '3' " +
            "INNER JOIN [CollectionSpecimen] AS C0_S ON C0_S.CollectionEventID = A1_E.CollectionEventID " +
            "INNER JOIN [CollectionProject] AS C1_P ON C1_P.CollectionSpecimenID = C0_S.CollectionSpecimenID " +
            "INNER JOIN [IdentificationUnit] AS E0_U ON E0_U.CollectionSpecimenID = C0_S.CollectionSpecimenID " +
            "INNER JOIN [Identification] AS E1_IL ON E1_IL.CollectionSpecimenID = E0_U.CollectionSpecimenID AND E1_IL.IdentificationUnitID = E0_U.IdentificationUnitID " +
            "AND exists (select * from [dbo].[Identification] L where E1_IL.CollectionSpecimenID = L.CollectionSpecimenID and E1_IL.IdentificationUnitID = L.IdentificationUnitID " +
            "group by L.CollectionSpecimenID, L.IdentificationUnitID having E1_IL.IdentificationSequence = max(L.IdentificationSequence)) ";

        /// <summary>
        /// The finds of the project on TK25 (localisation system 3) with the quadrant (first
        /// character of Location2) and the name of the last identification.
        /// </summary>
        public static string SqlFunde(int ProjectID)
        {
            return "SELECT A2_EL.Location1 AS TK25, SUBSTRING(A2_EL.Location2, 1, 1) AS Quadrant, E0_U.IdentificationUnitID, E1_IL.TaxonomicName, E1_IL.NameURI " +
                SqlFundeFrom +
                "WHERE C1_P.ProjectID = " + ProjectID.ToString() + " " +
                "ORDER BY E0_U.IdentificationUnitID";
        }

        /// <summary>
        /// The NameID at the end of a name URI (".../TaxonNames_Plants/101" gives 101), -1 for
        /// none.
        /// </summary>
        public static int NameID(string NameURI)
        {
            int id;
            if (NameURI != null && int.TryParse(NameURI.Substring(NameURI.LastIndexOf('/') + 1).Trim(), out id))
            {
                return id;
            }
            return -1;
        }

        /// <summary>
        /// The Sippen of a taxon list with the columns NameID, AcceptedNameID, TaxonomicRank and
        /// NameParentID: each accepted name at species rank with the names below it (down to,
        /// but not into, another accepted species) and the synonyms of all of these, ordered by
        /// NameID.
        /// </summary>
        public static List<Sippe> Sippen(DataTable Taxa)
        {
            Dictionary<int, List<int>> children = new Dictionary<int, List<int>>();
            Dictionary<int, List<int>> synonyms = new Dictionary<int, List<int>>();
            SortedSet<int> species = new SortedSet<int>();
            foreach (DataRow r in Taxa.Rows)
            {
                int id = Int(r["NameID"]);
                int accepted = Int(r["AcceptedNameID"]);
                int parent = Int(r["NameParentID"]);
                if (id < 0)
                {
                    continue;
                }
                if (accepted >= 0 && accepted != id)
                {
                    Add(synonyms, accepted, id);
                }
                if (parent >= 0)
                {
                    Add(children, parent, id);
                }
                if (accepted == id && r["TaxonomicRank"].ToString().Trim() == RankSpecies)
                {
                    species.Add(id);
                }
            }
            List<Sippe> list = new List<Sippe>();
            foreach (int id in species)
            {
                Sippe s = new Sippe { NameID = id, AcceptedNameID = id, SubNameIDs = new List<int>() };
                HashSet<int> held = new HashSet<int> { id };
                Queue<int> queue = new Queue<int>();
                queue.Enqueue(id);
                while (queue.Count > 0)
                {
                    int n = queue.Dequeue();
                    List<int> below;
                    if (children.TryGetValue(n, out below))
                    {
                        foreach (int c in below)
                        {
                            if (!species.Contains(c) && held.Add(c))
                            {
                                s.SubNameIDs.Add(c);
                                queue.Enqueue(c);
                            }
                        }
                    }
                    List<int> syn;
                    if (synonyms.TryGetValue(n, out syn))
                    {
                        foreach (int c in syn)
                        {
                            if (held.Add(c))
                            {
                                s.SubNameIDs.Add(c);
                                queue.Enqueue(c);
                            }
                        }
                    }
                }
                list.Add(s);
            }
            return list;
        }

        /// <summary>
        /// For each NameID the NameID of the Sippe that holds it: a Sippe holds its own name
        /// first, and otherwise the first Sippe in the list that holds a name keeps it.
        /// </summary>
        public static Dictionary<int, int> SippeJeName(IEnumerable<Sippe> Sippen)
        {
            Dictionary<int, int> map = new Dictionary<int, int>();
            foreach (Sippe s in Sippen)
            {
                map[s.NameID] = s.NameID;
            }
            foreach (Sippe s in Sippen)
            {
                foreach (int id in s.SubNameIDs ?? new List<int>())
                {
                    if (!map.ContainsKey(id))
                    {
                        map.Add(id, s.NameID);
                    }
                }
            }
            return map;
        }

        /// <summary>
        /// One row per TK25 quadrant and Sippe with the number of finds (columns TK25, Quadrant,
        /// Sippe, NameID, Anzahl), ordered by TK25, quadrant and Sippe. Funde has the columns
        /// TK25, Quadrant and NameURI (of the last identification), Taxa those of SqlTaxa.
        /// NotAssigned counts the finds whose name no Sippe holds; they are left out.
        /// </summary>
        public static DataTable SippenJeQuadrant(DataTable Funde, DataTable Taxa, out int NotAssigned)
        {
            Dictionary<int, int> sippeJeName = SippeJeName(Sippen(Taxa));
            Dictionary<int, string> names = new Dictionary<int, string>();
            foreach (DataRow r in Taxa.Rows)
            {
                int id = Int(r["NameID"]);
                if (id >= 0 && !names.ContainsKey(id))
                {
                    names.Add(id, r["TaxonName"].ToString());
                }
            }
            Dictionary<Tuple<string, string, int>, int> counts = new Dictionary<Tuple<string, string, int>, int>();
            NotAssigned = 0;
            foreach (DataRow r in Funde.Rows)
            {
                int sippe;
                if (!sippeJeName.TryGetValue(NameID(r["NameURI"].ToString()), out sippe))
                {
                    NotAssigned++;
                    continue;
                }
                Tuple<string, string, int> key = Tuple.Create(r["TK25"].ToString().Trim(), r["Quadrant"].ToString().Trim(), sippe);
                int n;
                counts.TryGetValue(key, out n);
                counts[key] = n + 1;
            }
            DataTable dt = new DataTable("Sippen_je_Quadrant");
            dt.Columns.Add("TK25", typeof(string));
            dt.Columns.Add("Quadrant", typeof(string));
            dt.Columns.Add("Sippe", typeof(string));
            dt.Columns.Add("NameID", typeof(int));
            dt.Columns.Add("Anzahl", typeof(int));
            foreach (KeyValuePair<Tuple<string, string, int>, int> kv in counts
                .OrderBy(kv => kv.Key.Item1, StringComparer.Ordinal)
                .ThenBy(kv => kv.Key.Item2, StringComparer.Ordinal)
                .ThenBy(kv => names[kv.Key.Item3], StringComparer.Ordinal))
            {
                dt.Rows.Add(kv.Key.Item1, kv.Key.Item2, names[kv.Key.Item3], kv.Key.Item3, kv.Value);
            }
            return dt;
        }

        private static int Int(object Value)
        {
            int i;
            if (Value != null && Value != DBNull.Value && int.TryParse(Value.ToString(), out i))
            {
                return i;
            }
            return -1;
        }

        private static void Add(Dictionary<int, List<int>> Lists, int Key, int Value)
        {
            List<int> list;
            if (!Lists.TryGetValue(Key, out list))
            {
                list = new List<int>();
                Lists.Add(Key, list);
            }
            list.Add(Value);
        }

        #endregion

        #region Saving

        /// <summary>
        /// The table as text: the column names, then one line per row, fields separated by tabs;
        /// tabs and line breaks inside a value become blanks.
        /// </summary>
        public static string TabSeparated(DataTable Table)
        {
            Func<object, string> field = v => (v == null || v == DBNull.Value ? "" : v.ToString()).Replace("\t", " ").Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ');
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Join("\t", Table.Columns.Cast<DataColumn>().Select(c => field(c.ColumnName)))).Append("\r\n");
            foreach (DataRow r in Table.Rows)
            {
                sb.Append(string.Join("\t", r.ItemArray.Select(field))).Append("\r\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Saves the table tab-separated in UTF-8 as Name_yyyyMMdd_HHmmss.txt in the workbench's
        /// results folder (characters not allowed in a file name become '_'); returns the path.
        /// </summary>
        public static string SaveInResults(DataTable Table, string Name)
        {
            string folder = WorkbenchDirectory.Folder(WorkbenchDirectory.FolderType.Results);
            Directory.CreateDirectory(folder);
            string file = new string((Name + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss")).Select(c => Path.GetInvalidFileNameChars().Contains(c) || c == ' ' ? '_' : c).ToArray()) + ".txt";
            string path = Path.Combine(folder, file);
            File.WriteAllText(path, TabSeparated(Table), Encoding.UTF8);
            return path;
        }

        /// <summary>
        /// Lists the user's projects in the box and selects the current one.
        /// </summary>
        public static void FillProjects(ComboBox Box)
        {
            try
            {
                Box.DataSource = Connection.dtProjectList();
                Box.DisplayMember = "Project";
                Box.ValueMember = "ProjectID";
                for (int i = 0; i < Box.Items.Count; i++)
                {
                    if (((DataRowView)Box.Items[i])["ProjectID"].ToString() == Connection.ProjectID())
                    {
                        Box.SelectedIndex = i;
                    }
                }
            }
            catch (Exception ex)
            {
                DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
            }
        }

        #endregion

        /// <summary>
        /// Reads the finds of the project and the cache's taxon list and builds the table.
        /// </summary>
        public DataTable Export(int ProjectID, out int NotAssigned)
        {
            DataTable dtFunde = new DataTable();
            Connection.FillTable(SqlFunde(ProjectID), dtFunde, false);
            DataTable dtTaxa = new DataTable();
            Connection.FillTable(SqlTaxa, dtTaxa, true);
            return SippenJeQuadrant(dtFunde, dtTaxa, out NotAssigned);
        }

        /// <summary>
        /// The window's table for the project, the start of its file name, and a note for the
        /// result line ("" for none); the export for publication has its own.
        /// </summary>
        protected virtual DataTable ExportTable(int ProjectID, out string FileName, out string Note)
        {
            int notAssigned;
            DataTable dt = this.Export(ProjectID, out notAssigned);
            FileName = "Sippen_je_Quadrant_";
            Note = notAssigned > 0 ? "\r\n" + notAssigned.ToString() + " Funde ohne Sippe (z.B. nur Gattung) nicht gezählt" : "";
            return dt;
        }

        protected void buttonStart_Click(object sender, EventArgs e)
        {
            DataRowView project = this.comboBoxProject.SelectedItem as DataRowView;
            if (project == null)
            {
                MessageBox.Show("Bitte ein Projekt wählen");
                return;
            }
            this.Cursor = Cursors.WaitCursor;
            try
            {
                string fileName;
                string note;
                DataTable dt = this.ExportTable(int.Parse(project["ProjectID"].ToString()), out fileName, out note);
                this.dataGridViewResult.DataSource = dt;
                this.dataGridViewResult.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
                string path = SaveInResults(dt, fileName + project["Project"].ToString());
                this.labelResult.Text = dt.Rows.Count.ToString() + " Zeilen gespeichert in " + path + note;
            }
            catch (Exception ex)
            {
                DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
                this.labelResult.Text = "Export fehlgeschlagen: " + ex.Message;
            }
            this.Cursor = Cursors.Default;
        }

        private void InitializeComponent()
        {
            this.comboBoxProject = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill, Name = "comboBoxProject" };
            this.buttonStart = new Button { Text = "Export starten", AutoSize = true, Name = "buttonStart" };
            this.buttonStart.Click += new EventHandler(this.buttonStart_Click);
            this.dataGridViewResult = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells,
                Name = "dataGridViewResult"
            };
            this.labelResult = new Label { AutoSize = true, Name = "labelResult" };
            TableLayoutPanel panel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 3, Padding = new Padding(6) };
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            panel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            panel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            panel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            panel.Controls.Add(new Label { Text = "Projekt:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            panel.Controls.Add(this.comboBoxProject, 1, 0);
            panel.Controls.Add(this.buttonStart, 2, 0);
            panel.Controls.Add(this.dataGridViewResult, 0, 1);
            panel.SetColumnSpan(this.dataGridViewResult, 3);
            panel.Controls.Add(this.labelResult, 0, 2);
            panel.SetColumnSpan(this.labelResult, 3);
            this.ClientSize = new Size(640, 450);
            this.Controls.Add(panel);
            this.Name = "FormExport";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Export - Sippen je Quadrant";
        }
    }
}
