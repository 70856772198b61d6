using System;
using System.Windows.Forms;

namespace IxreZa.Export
{
    /// <summary>
    /// "Export - Sippen je Quadrant".
    /// </summary>
    public class FormExport : Form
    {
        public FormExport()
        {
            throw new NotImplementedException("The three windows that are missing: Generate SQL, Sippen per quadrant, export for publication");
        }
    }
}
