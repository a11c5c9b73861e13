/*
 * Shows a text prompt that hides its parent form while it is open and shows the parent again when
 * it closes. The question goes in a label, and any initial text goes in the text box. OK passes
 * the typed text to the ActionDelegate, and only a true return closes the form with
 * DialogResult.OK. Cancel always closes with DialogResult.Cancel. The Closing handler refuses any
 * close unless m_DoClosing was set to true by OK or Cancel.
 */
using System;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace AgileNotes
{
/// <summary>
/// Receives the typed text. Returning true lets the box close; returning false keeps it open.
/// </summary>
public delegate bool ActionDelegate(string text);

public class InputBox : System.Windows.Forms.Form
{
    private Form m_ParentForm = null;
    private string m_InputText;
    private ActionDelegate m_ActionCallback;
    /// <summary>
    /// Read by InputForm_Closing; it starts false, so any close attempted before OK or Cancel is
    /// cancelled.
    /// </summary>
    private bool m_DoClosing;

    private System.Windows.Forms.Label lblQuestion;
    private System.Windows.Forms.MainMenu mainMenu;
    private System.Windows.Forms.MenuItem miOk;
    private System.Windows.Forms.MenuItem miCancel;
    private InputPanel inputPanel;
    private TextBox txtInput;
    public InputBox(Form parentForm, string question, string inputText, ActionDelegate actionCallback)
	{
        m_ParentForm = parentForm;
        m_InputText = inputText;
        m_ActionCallback = actionCallback;
        //
        // Required for Windows Form Designer support
        //
        InitializeComponent();
        this.lblQuestion.Text = question;
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.mainMenu = new System.Windows.Forms.MainMenu();
        this.miOk = new System.Windows.Forms.MenuItem();
        this.miCancel = new System.Windows.Forms.MenuItem();
        this.lblQuestion = new System.Windows.Forms.Label();
        this.txtInput = new System.Windows.Forms.TextBox();
        this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel();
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
        this.miCancel.Text = "Отмена";
        this.miCancel.Click += new System.EventHandler(this.miCancel_Click);
        // 
        // lblQuestion
        // 
        this.lblQuestion.Dock = System.Windows.Forms.DockStyle.Top;
        this.lblQuestion.Location = new System.Drawing.Point(0, 0);
        this.lblQuestion.Name = "lblQuestion";
        this.lblQuestion.Size = new System.Drawing.Size(209, 22);
        this.lblQuestion.Text = "Name:";
        // 
        // txtInput
        // 
        this.txtInput.Dock = System.Windows.Forms.DockStyle.Top;
        this.txtInput.Location = new System.Drawing.Point(0, 22);
        this.txtInput.Name = "txtInput";
        this.txtInput.Size = new System.Drawing.Size(209, 21);
        this.txtInput.TabIndex = 1;
        // 
        // inputPanel
        // 
        this.inputPanel.Enabled = true;
        // 
        // InputBox
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
        this.ClientSize = new System.Drawing.Size(209, 188);
        this.Controls.Add(this.txtInput);
        this.Controls.Add(this.lblQuestion);
        this.Menu = this.mainMenu;
        this.MinimizeBox = false;
        this.Name = "InputBox";
        this.Text = "AgileNotes";
        this.TopMost = true;
        this.Closing += new System.ComponentModel.CancelEventHandler(this.InputForm_Closing);
        this.Load += new System.EventHandler(this.NameForm_Load);
        this.ResumeLayout(false);
    }

    private void NameForm_Load(object sender, EventArgs e)
    {
        this.txtInput.Height = 22;
        // m_InputText must not be null, because calling Equals on null throws.
        if (!m_InputText.Equals(string.Empty))
        {
            txtInput.Text = m_InputText;    
        }
        // The parent stays hidden until an allowed close calls Show in InputForm_Closing.
        m_ParentForm.Hide();
    }

    private void miOk_Click(object sender, EventArgs e)
    {
        // The callback's result is stored before Close because the Closing handler reads it; a
        // false result leaves the form open for another try.
        m_DoClosing = m_ActionCallback(txtInput.Text);
        if (m_DoClosing)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }

    private void miCancel_Click(object sender, EventArgs e)
    {
        m_DoClosing = true;
        this.DialogResult = DialogResult.Cancel;
        this.Close();
    }

    private void InputForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
        if (m_DoClosing == false)
        {
            e.Cancel = true;
        }
        else
        {
            e.Cancel = false;
            // Disabling the soft input panel hides it before control returns to the parent.
            this.inputPanel.Enabled = false;
            m_ParentForm.Show();
        }
    }
#endregion
}
}
