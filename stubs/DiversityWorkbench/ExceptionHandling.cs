// Replacement of the maker's DiversityWorkbench library for IxreZa: the error log. Entries are
// appended to ErrorLog.txt in the module's workbench folder (see WorkbenchDirectory), or, if that
// cannot be written, in <local application data>/DiversityWorkbench/<ModuleName>/.
using System;
using System.IO;
using System.Windows.Forms;
using DiversityWorkbench.WorkbenchResources;

namespace DiversityWorkbench
{
    public static class ExceptionHandling
    {
        private const string LogFileName = "ErrorLog.txt";

        /// <summary>Appends the exception (type, message, stack trace, inner exceptions).</summary>
        public static void WriteToErrorLogFile(Exception exception)
        {
            Append(exception == null ? "(no exception)" : exception.ToString());
        }

        /// <summary>Appends the message; with showMessage it is also shown in a message box.</summary>
        public static void WriteToErrorLogFile(string message, bool showMessage)
        {
            Append(message ?? "");
            if (showMessage)
                MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private static void Append(string text)
        {
            string entry = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "  " + Settings.ModuleName
                + Environment.NewLine + text + Environment.NewLine + Environment.NewLine;
            string appData = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "DiversityWorkbench", Settings.ModuleName);
            foreach (string folder in new[] { WorkbenchDirectory.Folder(WorkbenchDirectory.FolderType.Workbench), appData })
            {
                try
                {
                    Directory.CreateDirectory(folder);
                    File.AppendAllText(Path.Combine(folder, LogFileName), entry);
                    return;
                }
                catch (Exception)
                {
                    // try the next folder; an error log that cannot be written is dropped
                }
            }
        }
    }
}
