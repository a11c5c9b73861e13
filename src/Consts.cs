/*
 * Holds the user-visible text of the notes application as public static string fields, grouped
 * into main-menu captions, file-explorer menu captions, save-format choices with their notes, web
 * addresses, dialog titles, and prompt and error messages. The class has no behaviour of its own:
 * other classes read these fields directly, as SaveBox does when it fills its format list and its
 * note label. Because the fields are static but neither const nor readonly, any code can reassign
 * them at runtime, and the new text shows up wherever a field is read afterwards.
 */
namespace AgileNotes
{
	class Consts
	{
		/// <summary>
		/// Empty constructor; every member is static, so no instance is needed to reach the
		/// strings.
		/// </summary>
		public Consts()
		{
		}

        /// <summary>
        /// Message explaining that saving notes to files is unavailable in this edition of the
        /// product.
        /// </summary>
        public static string sDemo                          = "This is a DEMO VERSION. To be able to save notes to files please buy a FULL version of the product.";

        /// <summary>
        /// Captions for the main menu, including entries that open the online pages held in
        /// sHomeSite and sHomeSiteFAQ.
        /// </summary>
        public static string sMnuMain                       = "Menu";
        public static string sMnuAbout                      = "About";
        public static string sMnuSite                       = "AgileNotes Web-site (online)";
        public static string sMnuSiteFAQ                    = "AgileNotes FAQ (online)";
        public static string sMnuSetHome                    = "Set as Home folder";
        public static string sMnuGoHome                     = "Go Home";
        public static string sMnuExit                       = "Exit";

        /// <summary>
        /// Captions for the file-explorer context menu operations.
        /// </summary>
        public static string sFEMnuCopy                     = "Copy";
        public static string sFEMnuCut                      = "Cut";
        public static string sFEMnuPaste                    = "Paste";
        public static string sFEMnuNewFolder                = "Create folder";
        public static string sFEMnuRename                   = "Rename";
        public static string sFEMnuDelete                   = "Delete";

        /// <summary>
        /// Order matters: SaveBox writes these into comboExt slots 0, 1 and 2, and its handlers map
        /// those same indexes to ".pwi", ".rtf" and ".txt".
        /// </summary>
        public static string sSavePWI                       = ".pwi (Pocket Notes)";
        public static string sSaveRTF                       = ".rtf (Rich Text)";
        public static string sSaveTXT                       = ".txt (Plain Text)";

        /// <summary>
        /// Each note starts with a line break, so in SaveBox's note label the text begins one line
        /// below the top edge.
        /// </summary>
        public static string sSavePWInote                   = "\nAll text formatting and drawing attributes will be properly saved.";
        public static string sSaveRTFnote                   = "\nAll drawings will be lost.";
        public static string sSaveTXTnote                   = "\nOnly text will be saved. All formatting attributes and drawings will be lost.";

        public static string sHomeSite                      = "http://www.notesvendor.example";
        public static string sHomeSiteFAQ                   = "http://www.notesvendor.example/faq.html";
        
        public static string sWarning                       = "Warning";
        public static string sAttention                     = "Attention";

        /// <summary>
        /// Messages shown when file operations fail or would clash with an existing name.
        /// </summary>
        public static string sCantOpenFile                  = "Can not open file! Please, check is it opened or moved by another application.";
        public static string sFileCantBeCopied              = "File can not be copied with the same name.";
        public static string sFileExists_OverwriteIt        = "File with the same name already exists, do you want to replace an existing file?";
        public static string sNewFolderName                 = "New folder name:";
        
        public static string sFolderAlreadyExists           = "Folder with such name already exixts.";

        public static string sFolderCantBeRenamed           = "Folder can not be renamed with the same name.";
        public static string sFileCantBeRenamed             = "File can not be renamed with the same name.";
        public static string sNewNameToRename               = "New name:";

        /// <summary>
        /// Ends with a space so the name of the object to delete can be appended directly.
        /// </summary>
        public static string sToDelete                      = "Do you really want to delete ";
        public static string sCantDelete                    = "Can not proceed the delete operation. Has no rights, object was moved or is opened by another application.";

        public static string sCancel                        = "Cancel";

        public static string sAbout                         = "AgileNotes for PocketPC.\n\nCopyright © Notes Vendor, 2006-2007, Sample City.";
        public static string sAboutTitle                    = "AgileNotes 2.0 (build 200)";

        public static string sFileWasModified_ToSave        = "File was modified, do you want to save changes?";

        public static string sCantOverwriteFile             = "Can not overwrite file.";
        public static string sFileNameCantBeEmpty           = "File name can not be empty.";

        public static string sNewFileName                   = "File name to save document";

        public static string sCurrentFolderIsRoot           = "Selected folder is already Home folder.";
        /// <summary>
        /// Ends with two line breaks, leaving a blank line before any text appended after it.
        /// </summary>
        public static string sSetCurrentFolderAsRoot        = "Do you want to set current selected folder as Home folder\n\n";


        public static string s                              = "";
    }
}
