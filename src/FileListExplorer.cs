/*
 * A Windows Forms user control that browses a directory tree from a `path` string that is expected
 * to end with a directory separator. It lists an up entry, the subfolders and the `*.pwi` files
 * there, and uses each item's image index to tell folders, files and the up entry apart.
 * Activating a folder or the up entry rewrites `path` and calls `FillList` again; activating a
 * file raises `FileLoadNotify`. A context menu copies, cuts, pastes, creates, renames and deletes
 * items, keeping a one-entry clipboard in private fields between the copy or cut and the paste.
 */
namespace AgileNotes
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Summary description for FileListExplorer.
    /// </summary>
    public class FileListExplorer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Text of the up entry; handlers compare item text against it to recognise that row.
        /// </summary>
        private const string UPDIR = "..";
        /// <summary>
        /// Current folder; every handler builds full paths as `path` plus the item text, so it must
        /// end with a separator.
        /// </summary>
        public string path;
        /// <summary>
        /// Set by each handler from the item's image index just before use, so it only holds the
        /// state of the last item handled.
        /// </summary>
        private bool isFolder = false;

        /// <summary>
        /// Name of the last activated file, without its extension, because it comes from the
        /// displayed item text.
        /// </summary>
        public string fileName = string.Empty;
        /// <summary>
        /// Full path stored by Copy or Cut and read by Paste; it is reset to empty after each
        /// paste.
        /// </summary>
        private string clipboardFileName = string.Empty;
        private ClipboardAction clipboardAction = ClipboardAction.None;
        #region Control members

        private System.Windows.Forms.ListView listView;
        private System.Windows.Forms.ImageList imageList16;
        private System.Windows.Forms.ImageList imageList32;
        private System.Windows.Forms.ColumnHeader itemsColumnHeader;
        private System.Windows.Forms.ContextMenu localMenu;
        public System.Windows.Forms.MenuItem mnuCopy;
        public System.Windows.Forms.MenuItem mnuCut;
        public System.Windows.Forms.MenuItem mnuPaste;
        public System.Windows.Forms.MenuItem mnuNewFolder;
        public System.Windows.Forms.MenuItem mnuRename;
        public System.Windows.Forms.MenuItem mnuDelete;
        private System.Windows.Forms.TextBox txtDir;
        private System.ComponentModel.IContainer components;

        #endregion

        public FileListExplorer()
        {
            // This call is required by the Windows.Forms Designer.
            this.InitializeComponent();
        }
        /// <summary>
        /// Exposes the inner list view; the setter discards any assigned value.
        /// </summary>
        public ListView List
        {
            get { return this.listView; }
            set { }
        }
        /// <summary>
        /// Orders paths without regard to case by wrapping `CaseInsensitiveComparer`; it creates a
        /// new comparer for each comparison.
        /// </summary>
        private class SimpleComparer : IComparer
        { 
            int IComparer.Compare( Object x, Object y )
            {
                return( (new CaseInsensitiveComparer()).Compare( x, y ));
            }

        }
        /// <summary>
        /// Rebuilds the list in three groups: the up entry (image 2), sorted folders (image 0),
        /// then sorted `.pwi` files (image 1). The first item ends up selected and focused.
        /// `GetDirectories` and `GetFiles` can throw for a missing or unreadable path, which would
        /// skip `EndUpdate` and the cursor reset.
        /// </summary>
        public void FillList()
        {
            Cursor.Current = Cursors.WaitCursor;
            listView.BeginUpdate();

            listView.Items.Clear();

            // A root such as a single separator has length 1, so no up entry is shown there.
            if (this.path.Length > 1)
            {
                ListViewItem lvi = new ListViewItem(UPDIR);
                lvi.ImageIndex = 2;
                this.listView.Items.Add(lvi);
            }

            string[] arr = Directory.GetDirectories(this.path);
            ArrayList sortedList = new ArrayList(arr.Length);
            for (int i = 0; i < arr.Length; i++)
            {
                sortedList.Add(arr[i]);
            }
            // Sorting the full paths groups by name, because every entry shares the same folder
            // prefix.
            sortedList.Sort(new SimpleComparer()); 

            foreach (string arrDir in sortedList)
            {
                ListViewItem lvi = new ListViewItem(Path.GetFileName(arrDir));
                lvi.ImageIndex = 0;
                this.listView.Items.Add(lvi);
            }
            arr = Directory.GetFiles(this.path, "*.pwi");
            sortedList = new ArrayList(arr.Length);
            for (int i = 0; i < arr.Length; i++)
            {
                sortedList.Add(arr[i]);
            }
            sortedList.Sort(new SimpleComparer());
            foreach (string arrDir in sortedList)
            {
                // Files show without the extension, so item text is the bare name and later path
                // building omits `.pwi`.
                ListViewItem lvi = new ListViewItem(Path.GetFileNameWithoutExtension(arrDir));
                lvi.ImageIndex = 1;
                this.listView.Items.Add(lvi);
            }
            

            listView.EndUpdate();
            // Selecting the first item lets keyboard activation work at once after each refill.
            if (listView.Items.Count > 0)
            {
                listView.Items[0].Selected = true;
                listView.Items[0].Focused = true;
            }


            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Index of the first selected item, or 0 when nothing is selected, so the handlers then
        /// act on the top row.
        /// </summary>
        private int SelectedIdx
        {
            get
            {
                int i = 0;
                if ((listView.SelectedIndices != null) && (listView.SelectedIndices.Count > 0))
                {
                    i = listView.SelectedIndices[0];
                }
                return i;
            }
            set { }
        }

        private void listView_ItemActivate(object sender, EventArgs e)
        {
            ListViewItem lvi = listView.Items[SelectedIdx];

            isFolder = (lvi.ImageIndex == 0);
            if (lvi.Text == UPDIR)
            {
                // Drops the last folder. For "\a\b\": trimming the final separator gives "\a\b",
                // whose last separator is at index 2, so `Substring(0, 3)` yields "\a\".
                path = path.Substring(0, path.Substring(0, path.Length - 1).LastIndexOf(Path.DirectorySeparatorChar) + 1);
                txtDir.Text = path;
                this.FillList();
                return;
            }

            if (isFolder)
            {
                // Appending the separator keeps `path` in the trailing-separator form that the
                // other code relies on.
                path = path + lvi.Text + Path.DirectorySeparatorChar;
                txtDir.Text = path;
                this.FillList();
            }
            else
            {
                // The event reports `path` plus this field as the sender, so listeners receive the
                // full path without the extension.
                fileName = lvi.Text;
                this.OnFileLoadNotify();
            }
        }

        private void FileManager_Resize(object sender, EventArgs e)
        {
            // Keeps the single column as wide as the control, so item text is not cut short.
            this.itemsColumnHeader.Width = this.ClientSize.Width;
        }

        /// <summary>
        /// Private backing delegate behind the public `FileLoadNotify` event with custom accessors.
        /// </summary>
        event EventHandler FileLoadNotifyEvent;
        public event EventHandler FileLoadNotify
        {
            add { FileLoadNotifyEvent += value; }
            remove { FileLoadNotifyEvent -= value; }
        }
        /// <summary>
        /// Passes the combined path string as the sender argument instead of the control itself.
        /// </summary>
        protected void OnFileLoadNotify()
        {
            if (FileLoadNotifyEvent != null)
            {
                FileLoadNotifyEvent(this.path + this.fileName, EventArgs.Empty);
            }
        }
        event EventHandler FileDeleteNotifyEvent;
        public event EventHandler FileDeleteNotify
        {
            add { FileDeleteNotifyEvent += value; }
            remove { FileDeleteNotifyEvent -= value; }
        }
        /// <summary>
        /// Like `OnFileLoadNotify`, it reports `path` plus the `fileName` field, which holds the
        /// last activated file rather than the item just deleted.
        /// </summary>
        protected void OnFileDeleteNotify()
        {
            if (FileDeleteNotifyEvent != null)
            {
                FileDeleteNotifyEvent(this.path + this.fileName, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Call after setting `path`; it shows the folder, fills the list and picks 32-pixel icons
        /// when the current DPI is 192, else 16-pixel icons.
        /// </summary>
        public void Load()
        {
            txtDir.Text = path;
            FillList();
           
            SizeF f = this.CurrentAutoScaleDimensions;
            if (f.Height == 192F)
            {
                listView.SmallImageList = imageList32;
            }
            else
            {
                listView.SmallImageList = imageList16;
            }
        }
        /// <summary>
        /// Selects the top item (the up entry when not at the root) and clears the file name; it
        /// throws if the list is empty.
        /// </summary>
        public void SelectCurrentDirectory()
        {
            listView.Items[0].Selected = true;
            listView.Items[0].Focused = true;
            this.fileName = string.Empty;
        }

        /// <summary>
        /// Only files can be copied; folders and the up entry leave the clipboard unchanged.
        /// </summary>
        private void mnuCopy_Click(object sender, EventArgs e)
        {
            ListViewItem lvi = listView.Items[SelectedIdx];
            isFolder = (lvi.ImageIndex == 0);
            if (lvi.Text == UPDIR || isFolder)
            {
                return;
            }
            this.clipboardFileName = this.path + lvi.Text;
            this.clipboardAction = ClipboardAction.Copy;
        }

        /// <summary>
        /// Marks the stored file for a move instead of a copy when pasted.
        /// </summary>
        private void mnuCut_Click(object sender, EventArgs e)
        {
            ListViewItem lvi = listView.Items[SelectedIdx];
            isFolder = (lvi.ImageIndex == 0);
            if (lvi.Text == UPDIR || isFolder)
            {
                return;
            }
            this.clipboardFileName = this.path + lvi.Text;
            this.clipboardAction = ClipboardAction.Cut;
        }

        private void mnuPaste_Click(object sender, EventArgs e)
        {
            // The target keeps the source's file name but moves it into the current folder.
            string targetFile = this.path + Path.GetFileName(this.clipboardFileName);
            // Pasting into the source's own folder would target the source file itself, so it is
            // refused.
            if (targetFile == this.clipboardFileName)
            {
                MessageBox.Show("Файл не может быть скопирован сам в себя!", "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);

                return;
            }
            if (File2.Exists(targetFile))
            {
                // The default button is No, so pressing Enter keeps the existing file.
                DialogResult res = MessageBox.Show("Файл с таким именем уже существует, заменить?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (res == DialogResult.Yes)
                {
                    File2.Delete(targetFile);
                }
                else
                {
                    return;
                }
            }
            // When the action is `None`, nothing is moved or copied, but the clipboard is still
            // cleared and the list refreshed.
            switch (this.clipboardAction)
            {
                case ClipboardAction.Cut:
                    File2.Move(this.clipboardFileName, targetFile);
                    break;
                case ClipboardAction.Copy:
                    File2.Copy(this.clipboardFileName, targetFile, false);
                    break;
            }
            this.clipboardAction = ClipboardAction.None;
            this.clipboardFileName = string.Empty;

            FillList();
        }

        private void mnuNewFolder_Click(object sender, EventArgs e)
        {
            // The input box calls the callback with the typed name; the list is refreshed only
            // when the dialog returns OK.
            InputBox d = new InputBox(Program.MainForm, "Новая папка:", "", new ActionDelegate(callbackNewFolderName));
            if (d.ShowDialog() == DialogResult.OK)
            {
                this.FillList();
            }
            listView.Focus();
        }
        /// <summary>
        /// Returns false and creates nothing when the folder already exists; otherwise it creates
        /// the folder under `path` and returns true.
        /// </summary>
        public bool callbackNewFolderName(string name)
        {
            if (Directory.Exists(path + name))
            {
                MessageBox.Show("Папка с именем" + path + name + " уже существует!", "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                return false;
            }
            Directory.CreateDirectory(path + name);
            return true;
        }

        private void mnuRename_Click(object sender, EventArgs e)
        {
            ListViewItem lvi = listView.Items[SelectedIdx];
            if (lvi.Text == UPDIR)
            {
                return;
            }
            string itemKind;
            isFolder = (lvi.ImageIndex == 0);
            if (isFolder)
            {
                itemKind = "папки:";
            }
            else
            {
                itemKind = "файла:"; 
            }
            
            // The current name is passed in as the starting text for the new name.
            InputBox d = new InputBox(Program.MainForm, "Новое имя " + itemKind, lvi.Text, new ActionDelegate(callbackRename));
            if (d.ShowDialog() == DialogResult.OK)
            {
                this.FillList();
            }
            listView.Focus();
        }
        /// <summary>
        /// Reads the selected item again and moves either the folder or the file. It returns false
        /// when the full paths are equal as strings, which is a case-sensitive test.
        /// </summary>
        public bool callbackRename(string name)
        {
            ListViewItem lvi = listView.Items[SelectedIdx];

            isFolder = (lvi.ImageIndex == 0);

            string fileName = this.path + lvi.Text;
            string newFileName = this.path + name;

            if (fileName == newFileName)
            {
                if (isFolder)
                {
                    MessageBox.Show("Папка не может быть переименована сама в себя.", "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    MessageBox.Show("Файл не может быть переименован сам в себя.", "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }
                return false;
            }

            if (isFolder)
            {
                Directory.Move(fileName, newFileName);
            }
            else
            {
                File2.Move(fileName, newFileName);
            }

            return true;
        }
        /// <summary>
        /// Folders are deleted recursively. Any exception from the dialog or the deletion shows a
        /// message about missing rights, and the list is then not refreshed.
        /// </summary>
        private void mnuDelete_Click(object sender, EventArgs e)
        {
            ListViewItem lvi = listView.Items[SelectedIdx];
            if (lvi.Text == UPDIR)
            {
                return;
            }
            isFolder = (lvi.ImageIndex == 0);
            
            string prompt = "Вы хотите удалить файл " + lvi.Text;
            if (isFolder)
            {
                prompt += " и все его содержимое?";
            }
            string title = "Предупреждение";
            prompt += "?";
            try
            {
                if (MessageBox.Show(prompt, title, MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    if (isFolder)
                    {
                        Directory.Delete(path + lvi.Text, true);
                    }
                    else
                    {
                        File2.Delete(path + lvi.Text);
                        OnFileDeleteNotify();
                    }
                    FillList();
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Не хватает прав для завершения операции удаления.", "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
           
        }

        #region Код, автоматически созданный конструктором компонентов
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released, and only when called from `Dispose()` rather
            // than a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        /// <summary>
        /// Images are added to both lists in the same order, so `ImageIndex` values 0, 1 and 2 from
        /// `FillList` pick matching icons at either size.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileListExplorer));
            this.listView = new System.Windows.Forms.ListView();
            this.itemsColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.localMenu = new System.Windows.Forms.ContextMenu();
            this.mnuCopy = new System.Windows.Forms.MenuItem();
            this.mnuCut = new System.Windows.Forms.MenuItem();
            this.mnuPaste = new System.Windows.Forms.MenuItem();
            this.mnuNewFolder = new System.Windows.Forms.MenuItem();
            this.mnuRename = new System.Windows.Forms.MenuItem();
            this.mnuDelete = new System.Windows.Forms.MenuItem();
            this.imageList32 = new System.Windows.Forms.ImageList();
            this.imageList16 = new System.Windows.Forms.ImageList();
            this.txtDir = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.listView.Columns.Add(this.itemsColumnHeader);
            this.listView.ContextMenu = this.localMenu;
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.listView.FullRowSelect = true;
            this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView.LargeImageList = this.imageList32;
            this.listView.Location = new System.Drawing.Point(0, 18);
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(150, 132);
            this.listView.SmallImageList = this.imageList16;
            this.listView.TabIndex = 0;
            this.listView.View = System.Windows.Forms.View.List;
            this.listView.ItemActivate += new System.EventHandler(this.listView_ItemActivate);
            // 
            // itemsColumnHeader
            // 
            this.itemsColumnHeader.Text = "Items";
            this.itemsColumnHeader.Width = 170;
            // 
            // localMenu
            // 
            this.localMenu.MenuItems.Add(this.mnuCopy);
            this.localMenu.MenuItems.Add(this.mnuCut);
            this.localMenu.MenuItems.Add(this.mnuPaste);
            this.localMenu.MenuItems.Add(this.mnuNewFolder);
            this.localMenu.MenuItems.Add(this.mnuRename);
            this.localMenu.MenuItems.Add(this.mnuDelete);
            // 
            // mnuCopy
            // 
            this.mnuCopy.Text = "Копировать";
            this.mnuCopy.Click += new System.EventHandler(this.mnuCopy_Click);
            // 
            // mnuCut
            // 
            this.mnuCut.Text = "Вырезать";
            this.mnuCut.Click += new System.EventHandler(this.mnuCut_Click);
            // 
            // mnuPaste
            // 
            this.mnuPaste.Text = "Вставить";
            this.mnuPaste.Click += new System.EventHandler(this.mnuPaste_Click);
            // 
            // mnuNewFolder
            // 
            this.mnuNewFolder.Text = "Новая папка";
            this.mnuNewFolder.Click += new System.EventHandler(this.mnuNewFolder_Click);
            // 
            // mnuRename
            // 
            this.mnuRename.Text = "Переименовать";
            this.mnuRename.Click += new System.EventHandler(this.mnuRename_Click);
            // 
            // mnuDelete
            // 
            this.mnuDelete.Text = "Удалить";
            this.mnuDelete.Click += new System.EventHandler(this.mnuDelete_Click);
            // 
            // imageList32
            // 
            this.imageList32.ImageSize = new System.Drawing.Size(32, 32);
            this.imageList32.Images.Clear();
            this.imageList32.Images.Add((System.Drawing.Icon)(resources.GetObject("resource")));
            this.imageList32.Images.Add((System.Drawing.Icon)(resources.GetObject("resource1")));
            this.imageList32.Images.Add((System.Drawing.Icon)(resources.GetObject("resource2")));
            // 
            // imageList16
            // 
            this.imageList16.Images.Clear();
            this.imageList16.Images.Add((System.Drawing.Icon)(resources.GetObject("resource3")));
            this.imageList16.Images.Add((System.Drawing.Icon)(resources.GetObject("resource4")));
            this.imageList16.Images.Add((System.Drawing.Icon)(resources.GetObject("resource5")));
            // 
            // txtDir
            // 
            this.txtDir.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(128)), ((System.Byte)(255)));
            this.txtDir.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtDir.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.txtDir.ForeColor = System.Drawing.Color.White;
            this.txtDir.Location = new System.Drawing.Point(0, 0);
            this.txtDir.Name = "txtDir";
            this.txtDir.ReadOnly = true;
            this.txtDir.Size = new System.Drawing.Size(150, 18);
            this.txtDir.TabIndex = 1;
            this.txtDir.WordWrap = false;
            // 
            // FileListExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.listView);
            this.Controls.Add(this.txtDir);
            this.Name = "FileListExplorer";
            this.Resize += new System.EventHandler(this.FileManager_Resize);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Tells Paste whether the stored file is to be moved (`Cut`) or copied (`Copy`); `None`
        /// makes Paste do nothing.
        /// </summary>
        private enum ClipboardAction
        {
            None,
            Cut,
            Copy
        }
    }
}
