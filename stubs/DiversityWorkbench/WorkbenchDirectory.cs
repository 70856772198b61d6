// Replacement of the maker's DiversityWorkbench library for IxreZa: the user's workbench folder
// of the module, <Documents>/DiversityWorkbench/<ModuleName> (on Mono <Documents> is $HOME).
using System;
using System.Collections.Generic;
using System.IO;

namespace DiversityWorkbench.WorkbenchResources
{
    public static class WorkbenchDirectory
    {
        public enum FolderType
        {
            /// <summary>The module's workbench folder.</summary>
            Workbench,
            /// <summary>Its subfolder Results, for files the module writes.</summary>
            Results
        }

        /// <summary>Creates the workbench folder and the given subfolders of it.</summary>
        public static void CopyWorkbenchDirectory(List<string> subfolders)
        {
            string workbench = Folder(FolderType.Workbench);
            Directory.CreateDirectory(workbench);
            foreach (string subfolder in subfolders ?? new List<string>())
                Directory.CreateDirectory(Path.Combine(workbench, subfolder));
        }

        /// <summary>The path of the folder; it is not created here.</summary>
        public static string Folder(FolderType folderType)
        {
            string documents = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            if (documents.Length == 0)
                documents = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            string workbench = Path.Combine(documents, "DiversityWorkbench", Settings.ModuleName ?? "");
            return folderType == FolderType.Results ? Path.Combine(workbench, "Results") : workbench;
        }
    }
}
