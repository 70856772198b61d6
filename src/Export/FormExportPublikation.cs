using System;
using System.Windows.Forms;

namespace IxreZa.Export
{
    /// <summary>
    /// "Export für Publikation".
    /// </summary>
    public class FormExportPublikation : Form
    {
        public FormExportPublikation()
        {
            throw new NotImplementedException("The three windows that are missing: Generate SQL, Sippen per quadrant, export for publication");
        }
    }
}
