/*
 * Provides two small modal-style input dialogs: SaveBox asks for a file name and a save format,
 * and RenameBox asks for a new name while keeping a fixed extension. Each dialog hides its parent
 * form when it loads and shows the parent again once closing is allowed. OK hands the typed text
 * to a delegate supplied by the caller, and the delegate's bool result decides whether the dialog
 * closes. Cancel always closes. The Closing handler blocks every other close attempt unless
 * m_DoClosing has been set first, so either a successful OK or a Cancel is needed to dismiss the
 * dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace AgileNotes
{
    /// <summary>
    /// Receives the base name and the extension separately; returning true lets RenameBox close,
    /// false keeps it open so the user can edit the name and try again.
    /// </summary>
    public delegate bool ActionDelegateRename(string name, string ext);
    /// <summary>
    /// Receives the typed name with the chosen extension already appended; returning true closes
    /// SaveBox.
    /// </summary>
    public delegate bool ActionDelegateSave(string name);

    public class SaveBox : Form
    {
        /// <summary>
        /// Hidden in the Load handler and shown again in the Closing handler.
        /// </summary>
        Form m_ParentForm;
        string m_InputText;
        /// <summary>
        /// Updated by the combo handler and set again in miOk_Click from the selected index, so the
        /// value sent to the callback always matches the current selection.
        /// </summary>
        string m_Ext;
        ActionDelegateSave m_ActionCallback;
        /// <summary>
        /// Starts as false, so every close attempt is cancelled until OK succeeds or Cancel is
        /// chosen.
        /// </summary>
        bool m_DoClosing;


        Label lblQuestion;
        private MainMenu mainMenu;
        private MenuItem miOk;
        private MenuItem miCancel;
        private InputPanel inputPanel;
        public ComboBox comboExt;
        private Label lblNote;
        private TextBox lblPath;
        private Panel panel1;
        private TextBox txtInput;

        public SaveBox(Form parentForm, string question, string inputText, ActionDelegateSave actionCallback)
        {
            this.m_ParentForm = parentForm;
            this.m_InputText = inputText;
            this.m_Ext = "";
            this.m_ActionCallback = actionCallback;
            InitializeComponent();
            this.lblQuestion.Text = question;
            // Overwrites the three placeholder items that InitializeComponent added; those items
            // must already exist or the indexer throws.
            this.comboExt.Items[0] = Consts.sSavePWI;
            this.comboExt.Items[1] = Consts.sSaveRTF;
            this.comboExt.Items[2] = Consts.sSaveTXT;
            // Changing the selection from -1 to 0 raises SelectedIndexChanged, which fills lblNote
            // with the .pwi note before the form is shown.
            this.comboExt.SelectedIndex = 0;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.miOk = new System.Windows.Forms.MenuItem();
            this.miCancel = new System.Windows.Forms.MenuItem();
            this.lblQuestion = new System.Windows.Forms.Label();
            this.txtInput = new System.Windows.Forms.TextBox();
            this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel();
            this.comboExt = new System.Windows.Forms.ComboBox();
            this.lblNote = new System.Windows.Forms.Label();
            this.lblPath = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.Add(this.miOk);
            this.mainMenu.MenuItems.Add(this.miCancel);
            // 
            // miOk
            // 
            this.miOk.Text = "OK";
            this.miOk.Click += new System.EventHandler(this.miOk_Click);
            // 
            // miCancel
            // 
            this.miCancel.Text = "Cancel";
            this.miCancel.Click += new System.EventHandler(this.miCancel_Click);
            // 
            // lblQuestion
            // 
            this.lblQuestion.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblQuestion.Location = new System.Drawing.Point(0, 12);
            this.lblQuestion.Name = "lblQuestion";
            this.lblQuestion.Size = new System.Drawing.Size(209, 22);
            // 
            // txtInput
            // 
            this.txtInput.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtInput.Location = new System.Drawing.Point(0, 53);
            this.txtInput.Name = "txtInput";
            this.txtInput.Size = new System.Drawing.Size(209, 21);
            this.txtInput.TabIndex = 1;
            // 
            // inputPanel
            // 
            this.inputPanel.Enabled = true;
            // 
            // comboExt
            // 
            this.comboExt.BackColor = System.Drawing.Color.White;
            this.comboExt.Dock = System.Windows.Forms.DockStyle.Top;
            this.comboExt.Items.Add("pwi");
            this.comboExt.Items.Add("rtf");
            this.comboExt.Items.Add("txt");
            this.comboExt.Location = new System.Drawing.Point(0, 74);
            this.comboExt.Name = "comboExt";
            this.comboExt.Size = new System.Drawing.Size(209, 22);
            this.comboExt.TabIndex = 2;
            this.comboExt.SelectedIndexChanged += new System.EventHandler(this.comboExt_SelectedIndexChanged);
            // 
            // lblNote
            // 
            this.lblNote.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.lblNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblNote.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblNote.Location = new System.Drawing.Point(0, 96);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(209, 92);
            // 
            // lblPath
            // 
            this.lblPath.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.lblPath.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblPath.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblPath.Location = new System.Drawing.Point(0, 0);
            this.lblPath.Name = "lblPath";
            this.lblPath.ReadOnly = true;
            this.lblPath.Size = new System.Drawing.Size(209, 19);
            this.lblPath.TabIndex = 3;
            this.lblPath.WordWrap = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.panel1.Controls.Add(this.lblQuestion);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 19);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(209, 34);
            // 
            // SaveBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.ClientSize = new System.Drawing.Size(209, 188);
            this.ControlBox = false;
            this.Controls.Add(this.lblNote);
            this.Controls.Add(this.comboExt);
            this.Controls.Add(this.txtInput);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblPath);
            this.Menu = this.mainMenu;
            this.MinimizeBox = false;
            this.Name = "SaveBox";
            this.Text = "AgileNotes";
            this.TopMost = true;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.InputForm_Closing);
            this.Load += new System.EventHandler(this.NameForm_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #region Methods
        private void NameForm_Load(object sender, EventArgs e)
        {
            this.txtInput.Height = 22;
            // Shows the current folder, read from the main form, in a read-only box above the
            // question.
            this.lblPath.Text = Program.frmMain.GetCurrentPath();
            if (!m_InputText.Equals(string.Empty))
            {
                this.txtInput.Text = m_InputText;
            }
            // The parent stays hidden until InputForm_Closing shows it again.
            this.m_ParentForm.Hide();
        }

        private void miOk_Click(object sender, EventArgs e)
        {
            // Index 2, and any other value, falls through to ".txt". For example, the name "notes"
            // with index 1 is sent as "notes.rtf"; an empty name with index 1 is sent as ".rtf"
            // alone, and the callback must decide whether to accept it.
            switch (this.comboExt.SelectedIndex)
            {
                case 0:
                    this.m_Ext = ".pwi";
                    break;
                case 1:
                    this.m_Ext = ".rtf";
                    break;
                default:
                    this.m_Ext = ".txt";
                    break;
            }
            //append extension to filename
            m_DoClosing = this.m_ActionCallback(this.txtInput.Text + this.m_Ext);
            // When the callback returns false the dialog stays open with the typed text intact.
            if (m_DoClosing)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void miCancel_Click(object sender, EventArgs e)
        {
            // The flag must be set before Close, otherwise InputForm_Closing cancels the close.
            m_DoClosing = true;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        // InputForm_Closing
        //
        // Handling closing events.
        //
        private void InputForm_Closing(object sender, CancelEventArgs e)
        {
            // m_DoClosing is used to determine if the user filled in
            // the visible form fields within the parameters instituted
            // by the developer. If yes, let the form close. Otherwise,
            // ignore close and let the user try again. However, user may
            // also do an Ok.
            if (!m_DoClosing)
            {
                e.Cancel = true;
            }
            else
            {
                e.Cancel = false;
                // by disabling the input panel, we can now acces teh entire
                // form. i.e., otherwise the input form would block the
                // buttons.
                this.inputPanel.Enabled = false;
                // re-show the parent form since we are now freeing down
                // to it.
                this.m_ParentForm.Show();
            }
        }



        #endregion

        /// <summary>
        /// Keeps the note text in step with the chosen format; miOk_Click works out the extension
        /// again, so m_Ext here matters only for display consistency.
        /// </summary>
        private void comboExt_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (comboExt.SelectedIndex)
            {
                case 0:
                    this.lblNote.Text = Consts.sSavePWInote;
                    this.m_Ext = ".pwi";
                    break;
                case 1:
                    this.lblNote.Text = Consts.sSaveRTFnote;
                    this.m_Ext = ".rtf";
                    break;
                default:
                    this.lblNote.Text = Consts.sSaveTXTnote;
                    this.m_Ext = ".txt";
                    break;
            }
        }
    }


    /// <summary>
    /// Same dialog flow as SaveBox, but the extension is fixed at construction, shown in a bold
    /// label under the text box, and the user cannot edit it.
    /// </summary>
    public class RenameBox : Form
    {
        Form m_ParentForm;
        string m_InputText;
        string m_Ext;
        ActionDelegateRename m_ActionCallback;
        bool m_DoClosing;


        Label lblQuestion;
        private MainMenu mainMenu;
        private MenuItem miOk;
        private MenuItem miCancel;
        private InputPanel inputPanel;
        private Panel panel1;
        private Label lblExt;
        private TextBox txtInput;

        public RenameBox(Form parentForm, string question, string inputText, string ext, ActionDelegateRename actionCallback)
        {
            this.m_ParentForm = parentForm;
            this.m_InputText = inputText;
            // Passed back to the callback unchanged, even if the user types an extension into the
            // name.
            this.m_Ext = ext;
            this.m_ActionCallback = actionCallback;
            InitializeComponent();
            this.lblQuestion.Text = question;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.miOk = new System.Windows.Forms.MenuItem();
            this.miCancel = new System.Windows.Forms.MenuItem();
            this.lblQuestion = new System.Windows.Forms.Label();
            this.txtInput = new System.Windows.Forms.TextBox();
            this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblExt = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.Add(this.miOk);
            this.mainMenu.MenuItems.Add(this.miCancel);
            // 
            // miOk
            // 
            this.miOk.Text = "OK";
            this.miOk.Click += new System.EventHandler(this.miOk_Click);
            // 
            // miCancel
            // 
            this.miCancel.Text = "Cancel";
            this.miCancel.Click += new System.EventHandler(this.miCancel_Click);
            // 
            // lblQuestion
            // 
            this.lblQuestion.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblQuestion.Location = new System.Drawing.Point(0, 0);
            this.lblQuestion.Name = "lblQuestion";
            this.lblQuestion.Size = new System.Drawing.Size(209, 22);
            // 
            // txtInput
            // 
            this.txtInput.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtInput.Location = new System.Drawing.Point(0, 0);
            this.txtInput.Name = "txtInput";
            this.txtInput.Size = new System.Drawing.Size(209, 21);
            this.txtInput.TabIndex = 1;
            // 
            // inputPanel
            // 
            this.inputPanel.Enabled = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.lblExt);
            this.panel1.Controls.Add(this.txtInput);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 22);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(209, 44);
            // 
            // lblExt
            // 
            this.lblExt.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblExt.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblExt.Location = new System.Drawing.Point(0, 21);
            this.lblExt.Name = "lblExt";
            this.lblExt.Size = new System.Drawing.Size(209, 20);
            // 
            // RenameBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.ClientSize = new System.Drawing.Size(209, 188);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblQuestion);
            this.Menu = this.mainMenu;
            this.MinimizeBox = false;
            this.Name = "RenameBox";
            this.Text = "AgileNotes";
            this.TopMost = true;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.InputForm_Closing);
            this.Load += new System.EventHandler(this.NameForm_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #region Methods
        private void NameForm_Load(object sender, EventArgs e)
        {
            this.txtInput.Height = 22;
            if (!m_InputText.Equals(string.Empty))
            {
                this.txtInput.Text = m_InputText;
            }
            // Shown as plain label text below the name box.
            this.lblExt.Text = m_Ext;
            this.m_ParentForm.Hide();
        }

        private void miOk_Click(object sender, EventArgs e)
        {
            // For example, the text "draft" with m_Ext ".txt" calls the callback with ("draft",
            // ".txt"); joining the two parts is left to the callback.
            m_DoClosing = this.m_ActionCallback(this.txtInput.Text, m_Ext);
            if (m_DoClosing)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void miCancel_Click(object sender, EventArgs e)
        {
            // Required before Close so the Closing handler lets the form close and shows the
            // parent again.
            m_DoClosing = true;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        // InputForm_Closing
        //
        // Handling closing events.
        //
        private void InputForm_Closing(object sender, CancelEventArgs e)
        {
            // m_DoClosing is used to determine if the user filled in
            // the visible form fields within the parameters instituted
            // by the developer. If yes, let the form close. Otherwise,
            // ignore close and let the user try again. However, user may
            // also do an Ok.
            if (!m_DoClosing)
            {
                e.Cancel = true;
            }
            else
            {
                e.Cancel = false;
                // by disabling the input panel, we can now acces teh entire
                // form. i.e., otherwise the input form would block the
                // buttons.
                this.inputPanel.Enabled = false;
                // re-show the parent form since we are now freeing down
                // to it.
                this.m_ParentForm.Show();
            }
        }


        #endregion


    }


}
