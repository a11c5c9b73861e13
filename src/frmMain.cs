/*
 * Main window of a pen-input note editor for Windows CE devices: a file list explorer sits above
 * or beside a rich ink editor, with a two-row tool area and a file bar at the bottom. On load it
 * picks 16- or 32-pixel icons and a starting zoom from the device DPI, then points the file list
 * at a root folder kept in Settings. Toolbar handlers pass formatting, colors, zoom, undo and
 * pointer changes to the editor, and SetAction and the Smart and Draw buttons swap the writing and
 * drawing tool panels. Program.CurrentFile holds the open note's path without its extension. New,
 * load, exit and close first offer to save through btnSave_Click, and they stop if IsModified is
 * still set afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Resources;
using System.IO;

namespace AgileNotes
{
	public class frmMain : Form
	{
		#region Components

		private System.ComponentModel.IContainer components ;

		#endregion Components

		#region Declarations

		private MainMenu mainMenu;
		private MenuItem miMain;
		private Panel pnlMain;
		private Panel pnlFile;
		private Panel pnlEdit;
		private InputPanel inputPanel;
		private Panel pnlExplorer;
		private Panel pnlSplit;
		private ImageButton btnFileExplorer;
		private ImageButton btnNew;
		private ImageButton btnSave;
		private ImageButton btnSaveAs;
        private RichInkControl richEdit;
		private Panel pnlToolbar;
		private Panel pnlWriting;
		private ImageButton btnStrikeout;
		private ImageButton btnBold;
		private ImageButton btnItalic;
		private ImageButton btnUnderline;
		private ColorButton colorButton1;
		private ImageButton btnRed;
		private ImageButton btnGreen;
		private ImageButton btnBlue;
		private ImageButton btnBlack;
		private ImageButton btnBullet;
		private Panel pnlTool;
		private ImageButton btnSmart;
		private ImageButton btnDraw;
		private ImageButton btnZoomIn;
		private ImageButton btnRedo;
		private ImageButton btnUndo;
		private ImageButton btnWrapToPage;
		private ImageButton btnZoomOut;
		private ImageButton btnZoomNo;
		private ColorButton colorButton3;
		private Panel pnlDraw;
		private ImageButton btnPenRed;
		private ImageButton btnPenGreen;
		private ImageButton btnPenBlue;
		private ImageButton btnPenBlack;
		private ImageButton btnSelect;
		private ImageButton btnPenW1;
		private ImageButton btnPenW2;
		private FileListExplorer fileManager;
		private MenuItem mnuAbout;
		private MenuItem mnuExit;
		private ImageButton btnFillGreen;
		private ImageButton btnFillBlue;
		private ImageButton btnFillBlack;
		private ImageButton btnFillRed;
		private ImageButton btnFillNone;
		private ColorButton colorButton4;
		private ImageButton btnDetails;
		private ImageButton btnList;
		private ImageButton btnVoice;
		private ColorButton colorButton2;
		private ColorButton colorButton5;
		private ImageButton btnFillYellow;
		private MenuItem mnuOptDefaultRoot;

		/// <summary>
		/// Current editing mode. Load sets it to Smart, and the Smart and Draw handlers compare
		/// against it so that a click on the mode already active does nothing.
		/// </summary>
		private ActionMode m_Action;
		private OneInstance m_Instance;

		#endregion Declarations

		#region Setups

		/// <summary>
		/// Releases the component container only on an explicit dispose, not during finalization,
		/// then lets the base form release its child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the control tree. pnlMain holds pnlSplit, which fills it and contains the
		/// explorer docked at the top and the editor filling the rest, plus pnlToolbar and pnlFile,
		/// both docked at the bottom. Layout is suspended on every panel while children are added.
		/// The 1-pixel-wide disabled grey ColorButtons sit between button groups. pnlDraw starts
		/// hidden. The form's Activated event is wired to the same handler as the input panel's
		/// EnabledChanged.
		/// </summary>
		private void InitializeComponent()
		{
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.miMain = new System.Windows.Forms.MenuItem();
            this.mnuAbout = new System.Windows.Forms.MenuItem();
            this.mnuOptDefaultRoot = new System.Windows.Forms.MenuItem();
            this.mnuExit = new System.Windows.Forms.MenuItem();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlSplit = new System.Windows.Forms.Panel();
            this.pnlEdit = new System.Windows.Forms.Panel();
            this.richEdit = new AgileNotes.RichInkControl();
            this.pnlExplorer = new System.Windows.Forms.Panel();
            this.fileManager = new AgileNotes.FileListExplorer();
            this.pnlToolbar = new System.Windows.Forms.Panel();
            this.pnlDraw = new System.Windows.Forms.Panel();
            this.btnFillYellow = new AgileNotes.ImageButton();
            this.btnFillNone = new AgileNotes.ImageButton();
            this.btnFillBlack = new AgileNotes.ImageButton();
            this.btnFillRed = new AgileNotes.ImageButton();
            this.btnFillGreen = new AgileNotes.ImageButton();
            this.btnFillBlue = new AgileNotes.ImageButton();
            this.btnPenRed = new AgileNotes.ImageButton();
            this.btnPenGreen = new AgileNotes.ImageButton();
            this.btnPenBlue = new AgileNotes.ImageButton();
            this.btnPenBlack = new AgileNotes.ImageButton();
            this.btnSelect = new AgileNotes.ImageButton();
            this.btnPenW1 = new AgileNotes.ImageButton();
            this.btnPenW2 = new AgileNotes.ImageButton();
            this.pnlWriting = new System.Windows.Forms.Panel();
            this.colorButton2 = new AgileNotes.ColorButton();
            this.btnVoice = new AgileNotes.ImageButton();
            this.btnBullet = new AgileNotes.ImageButton();
            this.btnRed = new AgileNotes.ImageButton();
            this.btnGreen = new AgileNotes.ImageButton();
            this.btnBlue = new AgileNotes.ImageButton();
            this.btnBlack = new AgileNotes.ImageButton();
            this.btnStrikeout = new AgileNotes.ImageButton();
            this.btnBold = new AgileNotes.ImageButton();
            this.btnItalic = new AgileNotes.ImageButton();
            this.btnUnderline = new AgileNotes.ImageButton();
            this.pnlTool = new System.Windows.Forms.Panel();
            this.colorButton5 = new AgileNotes.ColorButton();
            this.btnWrapToPage = new AgileNotes.ImageButton();
            this.btnSmart = new AgileNotes.ImageButton();
            this.btnDraw = new AgileNotes.ImageButton();
            this.pnlFile = new System.Windows.Forms.Panel();
            this.colorButton4 = new AgileNotes.ColorButton();
            this.btnDetails = new AgileNotes.ImageButton();
            this.btnList = new AgileNotes.ImageButton();
            this.colorButton3 = new AgileNotes.ColorButton();
            this.btnZoomOut = new AgileNotes.ImageButton();
            this.btnZoomNo = new AgileNotes.ImageButton();
            this.btnRedo = new AgileNotes.ImageButton();
            this.btnUndo = new AgileNotes.ImageButton();
            this.btnZoomIn = new AgileNotes.ImageButton();
            this.colorButton1 = new AgileNotes.ColorButton();
            this.btnNew = new AgileNotes.ImageButton();
            this.btnSave = new AgileNotes.ImageButton();
            this.btnSaveAs = new AgileNotes.ImageButton();
            this.btnFileExplorer = new AgileNotes.ImageButton();
            this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel();
            this.pnlMain.SuspendLayout();
            this.pnlSplit.SuspendLayout();
            this.pnlEdit.SuspendLayout();
            this.pnlExplorer.SuspendLayout();
            this.pnlToolbar.SuspendLayout();
            this.pnlDraw.SuspendLayout();
            this.pnlWriting.SuspendLayout();
            this.pnlTool.SuspendLayout();
            this.pnlFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.Add(this.miMain);
            // 
            // miMain
            // 
            this.miMain.MenuItems.Add(this.mnuAbout);
            this.miMain.MenuItems.Add(this.mnuOptDefaultRoot);
            this.miMain.MenuItems.Add(this.mnuExit);
            this.miMain.Text = "Меню";
            // 
            // mnuAbout
            // 
            this.mnuAbout.Text = "О программе";
            this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
            // 
            // mnuOptDefaultRoot
            // 
            this.mnuOptDefaultRoot.Text = "Корневая папка по-умолчанию";
            this.mnuOptDefaultRoot.Click += new System.EventHandler(this.mnuOptDefaultRoot_Click);
            // 
            // mnuExit
            // 
            this.mnuExit.Text = "Выход";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.pnlSplit);
            this.pnlMain.Controls.Add(this.pnlToolbar);
            this.pnlMain.Controls.Add(this.pnlFile);
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(240, 268);
            // 
            // pnlSplit
            // 
            this.pnlSplit.Controls.Add(this.pnlEdit);
            this.pnlSplit.Controls.Add(this.pnlExplorer);
            this.pnlSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSplit.Location = new System.Drawing.Point(0, 0);
            this.pnlSplit.Name = "pnlSplit";
            this.pnlSplit.Size = new System.Drawing.Size(240, 202);
            // 
            // pnlEdit
            // 
            this.pnlEdit.Controls.Add(this.richEdit);
            this.pnlEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlEdit.Location = new System.Drawing.Point(0, 109);
            this.pnlEdit.Name = "pnlEdit";
            this.pnlEdit.Size = new System.Drawing.Size(240, 93);
            // 
            // richEdit
            // 
            this.richEdit.BackColor = System.Drawing.Color.White;
            this.richEdit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.richEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richEdit.Location = new System.Drawing.Point(0, 0);
            this.richEdit.Name = "richEdit";
            this.richEdit.Size = new System.Drawing.Size(240, 93);
            this.richEdit.TabIndex = 0;
            // 
            // pnlExplorer
            // 
            this.pnlExplorer.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(128)));
            this.pnlExplorer.Controls.Add(this.fileManager);
            this.pnlExplorer.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlExplorer.Location = new System.Drawing.Point(0, 0);
            this.pnlExplorer.Name = "pnlExplorer";
            this.pnlExplorer.Size = new System.Drawing.Size(240, 109);
            // 
            // fileManager
            // 
            this.fileManager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fileManager.Location = new System.Drawing.Point(0, 0);
            this.fileManager.Name = "fileManager";
            this.fileManager.Size = new System.Drawing.Size(240, 109);
            this.fileManager.TabIndex = 0;
            this.fileManager.FileLoadNotify += new System.EventHandler(this.fileManager_FileLoadNotify);
            this.fileManager.FileDeleteNotify += new System.EventHandler(this.fileManager_FileDeleteNotify);
            // 
            // pnlToolbar
            // 
            this.pnlToolbar.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(224)), ((System.Byte)(255)));
            this.pnlToolbar.Controls.Add(this.pnlDraw);
            this.pnlToolbar.Controls.Add(this.pnlWriting);
            this.pnlToolbar.Controls.Add(this.pnlTool);
            this.pnlToolbar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlToolbar.Location = new System.Drawing.Point(0, 202);
            this.pnlToolbar.Name = "pnlToolbar";
            this.pnlToolbar.Size = new System.Drawing.Size(240, 44);
            // 
            // pnlDraw
            // 
            this.pnlDraw.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(224)), ((System.Byte)(255)));
            this.pnlDraw.Controls.Add(this.btnFillYellow);
            this.pnlDraw.Controls.Add(this.btnFillNone);
            this.pnlDraw.Controls.Add(this.btnFillBlack);
            this.pnlDraw.Controls.Add(this.btnFillRed);
            this.pnlDraw.Controls.Add(this.btnFillGreen);
            this.pnlDraw.Controls.Add(this.btnFillBlue);
            this.pnlDraw.Controls.Add(this.btnPenRed);
            this.pnlDraw.Controls.Add(this.btnPenGreen);
            this.pnlDraw.Controls.Add(this.btnPenBlue);
            this.pnlDraw.Controls.Add(this.btnPenBlack);
            this.pnlDraw.Controls.Add(this.btnSelect);
            this.pnlDraw.Controls.Add(this.btnPenW1);
            this.pnlDraw.Controls.Add(this.btnPenW2);
            this.pnlDraw.Location = new System.Drawing.Point(66, 22);
            this.pnlDraw.Name = "pnlDraw";
            this.pnlDraw.Size = new System.Drawing.Size(174, 22);
            this.pnlDraw.Visible = false;
            // 
            // btnFillYellow
            // 
            this.btnFillYellow.Location = new System.Drawing.Point(143, 1);
            this.btnFillYellow.Name = "btnFillYellow";
            this.btnFillYellow.Size = new System.Drawing.Size(14, 20);
            this.btnFillYellow.TabIndex = 23;
            this.btnFillYellow.Click += new System.EventHandler(this.btnFillYellow_Click);
            // 
            // btnFillNone
            // 
            this.btnFillNone.Location = new System.Drawing.Point(157, 1);
            this.btnFillNone.Name = "btnFillNone";
            this.btnFillNone.Size = new System.Drawing.Size(14, 20);
            this.btnFillNone.TabIndex = 22;
            this.btnFillNone.Click += new System.EventHandler(this.btnFillNone_Click);
            // 
            // btnFillBlack
            // 
            this.btnFillBlack.Location = new System.Drawing.Point(129, 1);
            this.btnFillBlack.Name = "btnFillBlack";
            this.btnFillBlack.Size = new System.Drawing.Size(14, 20);
            this.btnFillBlack.TabIndex = 21;
            this.btnFillBlack.Click += new System.EventHandler(this.btnFillBlack_Click);
            // 
            // btnFillRed
            // 
            this.btnFillRed.Location = new System.Drawing.Point(115, 1);
            this.btnFillRed.Name = "btnFillRed";
            this.btnFillRed.Size = new System.Drawing.Size(14, 20);
            this.btnFillRed.TabIndex = 20;
            this.btnFillRed.Click += new System.EventHandler(this.btnFillRed_Click);
            // 
            // btnFillGreen
            // 
            this.btnFillGreen.Location = new System.Drawing.Point(101, 1);
            this.btnFillGreen.Name = "btnFillGreen";
            this.btnFillGreen.Size = new System.Drawing.Size(14, 20);
            this.btnFillGreen.TabIndex = 19;
            this.btnFillGreen.Click += new System.EventHandler(this.btnFillGreen_Click);
            // 
            // btnFillBlue
            // 
            this.btnFillBlue.Location = new System.Drawing.Point(87, 1);
            this.btnFillBlue.Name = "btnFillBlue";
            this.btnFillBlue.Size = new System.Drawing.Size(14, 20);
            this.btnFillBlue.TabIndex = 18;
            this.btnFillBlue.Click += new System.EventHandler(this.btnFillBlue_Click);
            // 
            // btnPenRed
            // 
            this.btnPenRed.Location = new System.Drawing.Point(66, 1);
            this.btnPenRed.Name = "btnPenRed";
            this.btnPenRed.Size = new System.Drawing.Size(10, 20);
            this.btnPenRed.TabIndex = 17;
            this.btnPenRed.Click += new System.EventHandler(this.btnPenRed_Click);
            // 
            // btnPenGreen
            // 
            this.btnPenGreen.Location = new System.Drawing.Point(56, 1);
            this.btnPenGreen.Name = "btnPenGreen";
            this.btnPenGreen.Size = new System.Drawing.Size(10, 20);
            this.btnPenGreen.TabIndex = 16;
            this.btnPenGreen.Click += new System.EventHandler(this.btnPenGreen_Click);
            // 
            // btnPenBlue
            // 
            this.btnPenBlue.Location = new System.Drawing.Point(46, 1);
            this.btnPenBlue.Name = "btnPenBlue";
            this.btnPenBlue.Size = new System.Drawing.Size(10, 20);
            this.btnPenBlue.TabIndex = 15;
            this.btnPenBlue.Click += new System.EventHandler(this.btnPenBlue_Click);
            // 
            // btnPenBlack
            // 
            this.btnPenBlack.Location = new System.Drawing.Point(76, 1);
            this.btnPenBlack.Name = "btnPenBlack";
            this.btnPenBlack.Size = new System.Drawing.Size(10, 20);
            this.btnPenBlack.TabIndex = 14;
            this.btnPenBlack.Click += new System.EventHandler(this.btnPenBlack_Click);
            // 
            // btnSelect
            // 
            this.btnSelect.Checked = true;
            this.btnSelect.Location = new System.Drawing.Point(1, 1);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(16, 20);
            this.btnSelect.TabIndex = 9;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // btnPenW1
            // 
            this.btnPenW1.Location = new System.Drawing.Point(17, 1);
            this.btnPenW1.Name = "btnPenW1";
            this.btnPenW1.Size = new System.Drawing.Size(14, 20);
            this.btnPenW1.TabIndex = 5;
            this.btnPenW1.Click += new System.EventHandler(this.btnPenW1_Click);
            // 
            // btnPenW2
            // 
            this.btnPenW2.Location = new System.Drawing.Point(31, 1);
            this.btnPenW2.Name = "btnPenW2";
            this.btnPenW2.Size = new System.Drawing.Size(14, 20);
            this.btnPenW2.TabIndex = 7;
            this.btnPenW2.Click += new System.EventHandler(this.btnPenW2_Click);
            // 
            // pnlWriting
            // 
            this.pnlWriting.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(224)), ((System.Byte)(255)));
            this.pnlWriting.Controls.Add(this.colorButton2);
            this.pnlWriting.Controls.Add(this.btnVoice);
            this.pnlWriting.Controls.Add(this.btnBullet);
            this.pnlWriting.Controls.Add(this.btnRed);
            this.pnlWriting.Controls.Add(this.btnGreen);
            this.pnlWriting.Controls.Add(this.btnBlue);
            this.pnlWriting.Controls.Add(this.btnBlack);
            this.pnlWriting.Controls.Add(this.btnStrikeout);
            this.pnlWriting.Controls.Add(this.btnBold);
            this.pnlWriting.Controls.Add(this.btnItalic);
            this.pnlWriting.Controls.Add(this.btnUnderline);
            this.pnlWriting.Location = new System.Drawing.Point(66, 0);
            this.pnlWriting.Name = "pnlWriting";
            this.pnlWriting.Size = new System.Drawing.Size(174, 22);
            // 
            // colorButton2
            // 
            this.colorButton2.BackColor = System.Drawing.Color.Gray;
            this.colorButton2.Enabled = false;
            this.colorButton2.ForeColor = System.Drawing.Color.Gray;
            this.colorButton2.Location = new System.Drawing.Point(144, 2);
            this.colorButton2.Name = "colorButton2";
            this.colorButton2.SelectBorderColor = System.Drawing.Color.Gray;
            this.colorButton2.Size = new System.Drawing.Size(1, 18);
            this.colorButton2.TabIndex = 28;
            // 
            // btnVoice
            // 
            this.btnVoice.Checked = false;
            this.btnVoice.Location = new System.Drawing.Point(146, 1);
            this.btnVoice.Name = "btnVoice";
            this.btnVoice.Size = new System.Drawing.Size(20, 20);
            this.btnVoice.TabIndex = 22;
            this.btnVoice.Click += new System.EventHandler(this.btnVoice_Click);
            // 
            // btnBullet
            // 
            this.btnBullet.Location = new System.Drawing.Point(81, 1);
            this.btnBullet.Name = "btnBullet";
            this.btnBullet.Size = new System.Drawing.Size(20, 20);
            this.btnBullet.TabIndex = 18;
            this.btnBullet.Click += new System.EventHandler(this.btnBullet_Click);
            // 
            // btnRed
            // 
            this.btnRed.Location = new System.Drawing.Point(122, 1);
            this.btnRed.Name = "btnRed";
            this.btnRed.Size = new System.Drawing.Size(10, 20);
            this.btnRed.TabIndex = 17;
            this.btnRed.Click += new System.EventHandler(this.btnRed_Click);
            // 
            // btnGreen
            // 
            this.btnGreen.Location = new System.Drawing.Point(112, 1);
            this.btnGreen.Name = "btnGreen";
            this.btnGreen.Size = new System.Drawing.Size(10, 20);
            this.btnGreen.TabIndex = 16;
            this.btnGreen.Click += new System.EventHandler(this.btnGreen_Click);
            // 
            // btnBlue
            // 
            this.btnBlue.Location = new System.Drawing.Point(102, 1);
            this.btnBlue.Name = "btnBlue";
            this.btnBlue.Size = new System.Drawing.Size(10, 20);
            this.btnBlue.TabIndex = 15;
            this.btnBlue.Click += new System.EventHandler(this.btnBlue_Click);
            // 
            // btnBlack
            // 
            this.btnBlack.Location = new System.Drawing.Point(132, 1);
            this.btnBlack.Name = "btnBlack";
            this.btnBlack.Size = new System.Drawing.Size(10, 20);
            this.btnBlack.TabIndex = 14;
            this.btnBlack.Click += new System.EventHandler(this.btnBlack_Click);
            // 
            // btnStrikeout
            // 
            this.btnStrikeout.Location = new System.Drawing.Point(61, 1);
            this.btnStrikeout.Name = "btnStrikeout";
            this.btnStrikeout.Size = new System.Drawing.Size(20, 20);
            this.btnStrikeout.TabIndex = 9;
            this.btnStrikeout.Click += new System.EventHandler(this.btnStrikeout_Click);
            // 
            // btnBold
            // 
            this.btnBold.Location = new System.Drawing.Point(1, 1);
            this.btnBold.Name = "btnBold";
            this.btnBold.Size = new System.Drawing.Size(20, 20);
            this.btnBold.TabIndex = 5;
            this.btnBold.Click += new System.EventHandler(this.btnBold_Click);
            // 
            // btnItalic
            // 
            this.btnItalic.Location = new System.Drawing.Point(21, 1);
            this.btnItalic.Name = "btnItalic";
            this.btnItalic.Size = new System.Drawing.Size(20, 20);
            this.btnItalic.TabIndex = 7;
            this.btnItalic.Click += new System.EventHandler(this.btnItalic_Click);
            // 
            // btnUnderline
            // 
            this.btnUnderline.Location = new System.Drawing.Point(41, 1);
            this.btnUnderline.Name = "btnUnderline";
            this.btnUnderline.Size = new System.Drawing.Size(20, 20);
            this.btnUnderline.TabIndex = 8;
            this.btnUnderline.Click += new System.EventHandler(this.btnUnderline_Click);
            // 
            // pnlTool
            // 
            this.pnlTool.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(192)), ((System.Byte)(255)));
            this.pnlTool.Controls.Add(this.colorButton5);
            this.pnlTool.Controls.Add(this.btnWrapToPage);
            this.pnlTool.Controls.Add(this.btnSmart);
            this.pnlTool.Controls.Add(this.btnDraw);
            this.pnlTool.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlTool.Location = new System.Drawing.Point(0, 0);
            this.pnlTool.Name = "pnlTool";
            this.pnlTool.Size = new System.Drawing.Size(66, 44);
            // 
            // colorButton5
            // 
            this.colorButton5.BackColor = System.Drawing.Color.Gray;
            this.colorButton5.Enabled = false;
            this.colorButton5.ForeColor = System.Drawing.Color.Gray;
            this.colorButton5.Location = new System.Drawing.Point(42, 2);
            this.colorButton5.Name = "colorButton5";
            this.colorButton5.SelectBorderColor = System.Drawing.Color.Gray;
            this.colorButton5.Size = new System.Drawing.Size(1, 18);
            this.colorButton5.TabIndex = 28;
            // 
            // btnWrapToPage
            // 
            this.btnWrapToPage.Checked = true;
            this.btnWrapToPage.Location = new System.Drawing.Point(44, 1);
            this.btnWrapToPage.Name = "btnWrapToPage";
            this.btnWrapToPage.Size = new System.Drawing.Size(20, 20);
            this.btnWrapToPage.TabIndex = 21;
            this.btnWrapToPage.Click += new System.EventHandler(this.btnWrapToPage_Click);
            // 
            // btnSmart
            // 
            this.btnSmart.Checked = true;
            this.btnSmart.Location = new System.Drawing.Point(1, 1);
            this.btnSmart.Name = "btnSmart";
            this.btnSmart.Pushed = true;
            this.btnSmart.Size = new System.Drawing.Size(20, 20);
            this.btnSmart.TabIndex = 18;
            this.btnSmart.Click += new System.EventHandler(this.btnSmart_Click);
            // 
            // btnDraw
            // 
            this.btnDraw.Checked = true;
            this.btnDraw.Location = new System.Drawing.Point(21, 1);
            this.btnDraw.Name = "btnDraw";
            this.btnDraw.Size = new System.Drawing.Size(20, 20);
            this.btnDraw.TabIndex = 19;
            this.btnDraw.Click += new System.EventHandler(this.btnDraw_Click);
            // 
            // pnlFile
            // 
            this.pnlFile.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(128)), ((System.Byte)(255)));
            this.pnlFile.Controls.Add(this.colorButton4);
            this.pnlFile.Controls.Add(this.btnDetails);
            this.pnlFile.Controls.Add(this.btnList);
            this.pnlFile.Controls.Add(this.colorButton3);
            this.pnlFile.Controls.Add(this.btnZoomOut);
            this.pnlFile.Controls.Add(this.btnZoomNo);
            this.pnlFile.Controls.Add(this.btnRedo);
            this.pnlFile.Controls.Add(this.btnUndo);
            this.pnlFile.Controls.Add(this.btnZoomIn);
            this.pnlFile.Controls.Add(this.colorButton1);
            this.pnlFile.Controls.Add(this.btnNew);
            this.pnlFile.Controls.Add(this.btnSave);
            this.pnlFile.Controls.Add(this.btnSaveAs);
            this.pnlFile.Controls.Add(this.btnFileExplorer);
            this.pnlFile.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFile.Location = new System.Drawing.Point(0, 246);
            this.pnlFile.Name = "pnlFile";
            this.pnlFile.Size = new System.Drawing.Size(240, 22);
            // 
            // colorButton4
            // 
            this.colorButton4.BackColor = System.Drawing.Color.Gray;
            this.colorButton4.Enabled = false;
            this.colorButton4.ForeColor = System.Drawing.Color.Gray;
            this.colorButton4.Location = new System.Drawing.Point(188, 2);
            this.colorButton4.Name = "colorButton4";
            this.colorButton4.SelectBorderColor = System.Drawing.Color.Gray;
            this.colorButton4.Size = new System.Drawing.Size(1, 18);
            this.colorButton4.TabIndex = 27;
            // 
            // btnDetails
            // 
            this.btnDetails.Checked = true;
            this.btnDetails.Location = new System.Drawing.Point(210, 1);
            this.btnDetails.Name = "btnDetails";
            this.btnDetails.Pushed = false;
            this.btnDetails.Size = new System.Drawing.Size(20, 20);
            this.btnDetails.TabIndex = 26;
            this.btnDetails.Click += new System.EventHandler(this.btnDetails_Click);
            // 
            // btnList
            // 
            this.btnList.Checked = true;
            this.btnList.Location = new System.Drawing.Point(190, 1);
            this.btnList.Name = "btnList";
            this.btnList.Pushed = true;
            this.btnList.Size = new System.Drawing.Size(20, 20);
            this.btnList.TabIndex = 25;
            this.btnList.Click += new System.EventHandler(this.btnList_Click);
            // 
            // colorButton3
            // 
            this.colorButton3.BackColor = System.Drawing.Color.Gray;
            this.colorButton3.Enabled = false;
            this.colorButton3.ForeColor = System.Drawing.Color.Gray;
            this.colorButton3.Location = new System.Drawing.Point(145, 2);
            this.colorButton3.Name = "colorButton3";
            this.colorButton3.SelectBorderColor = System.Drawing.Color.Gray;
            this.colorButton3.Size = new System.Drawing.Size(1, 18);
            this.colorButton3.TabIndex = 24;
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.Location = new System.Drawing.Point(124, 1);
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.Size = new System.Drawing.Size(20, 20);
            this.btnZoomOut.TabIndex = 23;
            this.btnZoomOut.Click += new System.EventHandler(this.btnZoomOut_Click);
            // 
            // btnZoomNo
            // 
            this.btnZoomNo.Location = new System.Drawing.Point(104, 1);
            this.btnZoomNo.Name = "btnZoomNo";
            this.btnZoomNo.Size = new System.Drawing.Size(20, 20);
            this.btnZoomNo.TabIndex = 22;
            this.btnZoomNo.Click += new System.EventHandler(this.btnZoomNo_Click);
            // 
            // btnRedo
            // 
            this.btnRedo.Location = new System.Drawing.Point(167, 1);
            this.btnRedo.Name = "btnRedo";
            this.btnRedo.Size = new System.Drawing.Size(20, 20);
            this.btnRedo.TabIndex = 21;
            this.btnRedo.Click += new System.EventHandler(this.btnRedo_Click);
            // 
            // btnUndo
            // 
            this.btnUndo.Location = new System.Drawing.Point(147, 1);
            this.btnUndo.Name = "btnUndo";
            this.btnUndo.Size = new System.Drawing.Size(20, 20);
            this.btnUndo.TabIndex = 20;
            this.btnUndo.Click += new System.EventHandler(this.btnUndo_Click);
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.Location = new System.Drawing.Point(84, 1);
            this.btnZoomIn.Name = "btnZoomIn";
            this.btnZoomIn.Size = new System.Drawing.Size(20, 20);
            this.btnZoomIn.TabIndex = 18;
            this.btnZoomIn.Click += new System.EventHandler(this.btnZoomIn_Click);
            // 
            // colorButton1
            // 
            this.colorButton1.BackColor = System.Drawing.Color.Gray;
            this.colorButton1.Enabled = false;
            this.colorButton1.ForeColor = System.Drawing.Color.Gray;
            this.colorButton1.Location = new System.Drawing.Point(82, 2);
            this.colorButton1.Name = "colorButton1";
            this.colorButton1.SelectBorderColor = System.Drawing.Color.Gray;
            this.colorButton1.Size = new System.Drawing.Size(1, 18);
            this.colorButton1.TabIndex = 12;
            // 
            // btnNew
            // 
            this.btnNew.Location = new System.Drawing.Point(21, 1);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(20, 20);
            this.btnNew.TabIndex = 5;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(41, 1);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(20, 20);
            this.btnSave.TabIndex = 6;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.Location = new System.Drawing.Point(61, 1);
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Size = new System.Drawing.Size(20, 20);
            this.btnSaveAs.TabIndex = 7;
            this.btnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
            // 
            // btnFileExplorer
            // 
            this.btnFileExplorer.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.btnFileExplorer.Checked = true;
            this.btnFileExplorer.Location = new System.Drawing.Point(1, 1);
            this.btnFileExplorer.Name = "btnFileExplorer";
            this.btnFileExplorer.Pushed = true;
            this.btnFileExplorer.Size = new System.Drawing.Size(20, 20);
            this.btnFileExplorer.TabIndex = 1;
            this.btnFileExplorer.Click += new System.EventHandler(this.btnFileExplorer_Click);
            // 
            // inputPanel
            // 
            this.inputPanel.EnabledChanged += new System.EventHandler(this.inputPanel_EnabledChanged);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.pnlMain);
            this.Menu = this.mainMenu;
            this.Name = "frmMain";
            this.Text = "AgileNotes";
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.Activated += new System.EventHandler(this.inputPanel_EnabledChanged);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMain_Closing);
            this.Load += new System.EventHandler(this.mainForm_Load);
            this.pnlMain.ResumeLayout(false);
            this.pnlSplit.ResumeLayout(false);
            this.pnlEdit.ResumeLayout(false);
            this.pnlExplorer.ResumeLayout(false);
            this.pnlToolbar.ResumeLayout(false);
            this.pnlDraw.ResumeLayout(false);
            this.pnlWriting.ResumeLayout(false);
            this.pnlTool.ResumeLayout(false);
            this.pnlFile.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		/// <summary>
		/// The components must exist before the OneInstance object is created with this form.
		/// </summary>
		public frmMain()
		{
			InitializeComponent();

			m_Instance = new OneInstance(this);
		}

		#endregion Setups

		#region Handlers

		private void mainForm_Load(object sender, System.EventArgs e)
		{
			// Matches the initial Pushed state that the designer gives the Smart button.
			m_Action = ActionMode.Smart;

			// Layout is suspended for all of the sizing and image assignment below and resumed
			// once at the end of this method.
			pnlMain.SuspendLayout();
			pnlMain.Height = this.ClientRectangle.Height;

			// The tool strip is docked left, and the writing and drawing panels both fill the rest
			// of the toolbar, so they overlap and only their Visible flags decide which one shows.
			pnlTool.Dock = DockStyle.Left;
			pnlWriting.Dock = DockStyle.Fill;
			pnlDraw.Dock = DockStyle.Fill;


			// Only the eight color-swatch buttons turn UseColorKey off. All other image buttons
			// keep their default.
			btnBlack.UseColorKey = false;
			btnBlue.UseColorKey = false;
			btnGreen.UseColorKey = false;
			btnRed.UseColorKey = false;
			btnPenBlack.UseColorKey = false;
			btnPenBlue.UseColorKey = false;
			btnPenGreen.UseColorKey = false;
			btnPenRed.UseColorKey = false;


			// AutoScaleDimensions is fixed at 96 DPI, and CurrentAutoScaleDimensions reports the
			// device's value. The test is an exact match: a 192-DPI screen gets the 44-pixel
			// toolbar, the 32-pixel icons and 75% zoom. Any other DPI, including 96, gets 22
			// pixels, the 16-pixel icons and 100%.
			SizeF size = this.CurrentAutoScaleDimensions;
			if(size.Height == 192)
			{
				pnlToolbar.Height = 44;

				btnFileExplorer.Image = AgileNotes.Resources.AgileNotes.explorer32;
				btnList.Image = AgileNotes.Resources.AgileNotes.list32;
				btnDetails.Image = AgileNotes.Resources.AgileNotes.details32;

				btnNew.Image = AgileNotes.Resources.AgileNotes.new32;
				btnSave.Image = AgileNotes.Resources.AgileNotes.save32;
				btnSaveAs.Image = AgileNotes.Resources.AgileNotes.saveas32;

				btnZoomIn.Image = AgileNotes.Resources.AgileNotes.zoomin32;
				btnZoomNo.Image = AgileNotes.Resources.AgileNotes.zoomno32;
				btnZoomOut.Image = AgileNotes.Resources.AgileNotes.zoomout32;

				btnUndo.Image = AgileNotes.Resources.AgileNotes.undo32;
				btnRedo.Image = AgileNotes.Resources.AgileNotes.redo32;

				btnSmart.Image = AgileNotes.Resources.AgileNotes.write32;
				btnDraw.Image = AgileNotes.Resources.AgileNotes.draw32;
				btnWrapToPage.Image = AgileNotes.Resources.AgileNotes.wraptopage32;

				btnBold.Image = AgileNotes.Resources.AgileNotes.bold32;
				btnItalic.Image = AgileNotes.Resources.AgileNotes.italic32;
				btnUnderline.Image = AgileNotes.Resources.AgileNotes.underline32;
				btnStrikeout.Image = AgileNotes.Resources.AgileNotes.strikeout32;
				btnBullet.Image = AgileNotes.Resources.AgileNotes.bullet32;

				btnBlack.Image = AgileNotes.Resources.AgileNotes.black32;
				btnBlue.Image = AgileNotes.Resources.AgileNotes.blue32;
				btnGreen.Image = AgileNotes.Resources.AgileNotes.green32;
				btnRed.Image = AgileNotes.Resources.AgileNotes.red32;

				btnVoice.Image = AgileNotes.Resources.AgileNotes.voice32;

				btnPenBlack.Image = AgileNotes.Resources.AgileNotes.black32;
				btnPenBlue.Image = AgileNotes.Resources.AgileNotes.blue32;
				btnPenGreen.Image = AgileNotes.Resources.AgileNotes.green32;
				btnPenRed.Image = AgileNotes.Resources.AgileNotes.red32;

				btnFillBlack.Image = AgileNotes.Resources.AgileNotes.fillblack32;
				btnFillBlue.Image = AgileNotes.Resources.AgileNotes.fillblue32;
				btnFillGreen.Image = AgileNotes.Resources.AgileNotes.fillgreen32;
				btnFillRed.Image = AgileNotes.Resources.AgileNotes.fillred32;
				btnFillYellow.Image = AgileNotes.Resources.AgileNotes.fillyellow32;
				btnFillNone.Image = AgileNotes.Resources.AgileNotes.fillnone32;

				btnSelect.Image = AgileNotes.Resources.AgileNotes.select32;
				btnPenW1.Image = AgileNotes.Resources.AgileNotes.penone32;
				btnPenW2.Image = AgileNotes.Resources.AgileNotes.pentwo32;

				this.richEdit.Zoom = 75;
			}
			else
			{
				pnlToolbar.Height = 22;

				btnFileExplorer.Image = AgileNotes.Resources.AgileNotes.explorer16;
				btnList.Image = AgileNotes.Resources.AgileNotes.list16;
				btnDetails.Image = AgileNotes.Resources.AgileNotes.details16;

				btnNew.Image = AgileNotes.Resources.AgileNotes.new16;
				btnSave.Image = AgileNotes.Resources.AgileNotes.save16;
				btnSaveAs.Image = AgileNotes.Resources.AgileNotes.saveas16;

				btnZoomIn.Image = AgileNotes.Resources.AgileNotes.zoomin16;
				btnZoomNo.Image = AgileNotes.Resources.AgileNotes.zoomno16;
				btnZoomOut.Image = AgileNotes.Resources.AgileNotes.zoomout16;

				btnUndo.Image = AgileNotes.Resources.AgileNotes.undo16;
				btnRedo.Image = AgileNotes.Resources.AgileNotes.redo16;

				btnSmart.Image = AgileNotes.Resources.AgileNotes.write16;
				btnDraw.Image = AgileNotes.Resources.AgileNotes.draw16;
				btnWrapToPage.Image = AgileNotes.Resources.AgileNotes.wraptopage16;

				btnBold.Image = AgileNotes.Resources.AgileNotes.bold16;
				btnItalic.Image = AgileNotes.Resources.AgileNotes.italic16;
				btnUnderline.Image = AgileNotes.Resources.AgileNotes.underline16;
				btnStrikeout.Image = AgileNotes.Resources.AgileNotes.strikeout16;
				btnBullet.Image = AgileNotes.Resources.AgileNotes.bullet16;

				btnBlack.Image = AgileNotes.Resources.AgileNotes.black16;
				btnBlue.Image = AgileNotes.Resources.AgileNotes.blue16;
				btnGreen.Image = AgileNotes.Resources.AgileNotes.green16;
				btnRed.Image = AgileNotes.Resources.AgileNotes.red16;

				btnVoice.Image = AgileNotes.Resources.AgileNotes.voice16;

				btnPenBlack.Image = AgileNotes.Resources.AgileNotes.black16;
				btnPenBlue.Image = AgileNotes.Resources.AgileNotes.blue16;
				btnPenGreen.Image = AgileNotes.Resources.AgileNotes.green16;
				btnPenRed.Image = AgileNotes.Resources.AgileNotes.red16;

				btnFillBlack.Image = AgileNotes.Resources.AgileNotes.fillblack16;
				btnFillBlue.Image = AgileNotes.Resources.AgileNotes.fillblue16;
				btnFillGreen.Image = AgileNotes.Resources.AgileNotes.fillgreen16;
				btnFillRed.Image = AgileNotes.Resources.AgileNotes.fillred16;
				btnFillYellow.Image = AgileNotes.Resources.AgileNotes.fillyellow16;
				btnFillNone.Image = AgileNotes.Resources.AgileNotes.fillnone16;

				btnSelect.Image = AgileNotes.Resources.AgileNotes.select16;
				btnPenW1.Image = AgileNotes.Resources.AgileNotes.penone16;
				btnPenW2.Image = AgileNotes.Resources.AgileNotes.pentwo16;

				this.richEdit.Zoom = 100;
			}

			// An empty setting means no root has been saved yet. In that case the device root (the
			// C# literal "\\" is a single backslash) is used and also stored, so later starts read
			// it back.
			string rootf = DefaultRootFolder;
			if (rootf == String.Empty)
			{
				rootf = "\\";
				DefaultRootFolder = rootf;
			}
			// The path must be set before Load so that the list opens in that folder.
			this.fileManager.path = rootf;
			this.fileManager.Load();

			pnlMain.ResumeLayout();
		}

		private void mnuAbout_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("AgileNotes for PocketPC, Русская редакция.\n\nВсе права защищены © Иван Петров, 2006-2007, Москва, Россия.\n\nТолько для использования гражданами России и СНГ.\n\nnotes@mail.example",
				"AgileNotes 1.0 (сборка 101)", MessageBoxButtons.OK,
				MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
		}

		/// <summary>
		/// Also runs on form activation. While the soft keyboard is shown, pnlMain is shortened by
		/// the keyboard's height so the bottom bars stay above it. For example, a client height of
		/// 268 and a keyboard of 80 give pnlMain a height of 188. In portrait, judged here by the
		/// form's own size, the explorer is reset to half of pnlSplit's height.
		/// </summary>
		private void inputPanel_EnabledChanged(object sender, System.EventArgs e)
		{
			if(inputPanel.Enabled)
			{
				pnlMain.Height = this.ClientRectangle.Height - inputPanel.Bounds.Height;
			}
			else
			{
				pnlMain.Height = this.ClientRectangle.Height;
			}

			if(this.Height >= this.Width)
			{
				pnlExplorer.Height = pnlSplit.ClientRectangle.Height / 2;
			}
		}

		/// <summary>
		/// pnlMain follows the client area. Orientation is taken from the primary screen's bounds.
		/// A 240x320 screen docks the explorer at the top with half of pnlSplit's height. A 320x240
		/// screen docks it to the left with half of the width.
		/// </summary>
		private void MainForm_Resize(object sender, System.EventArgs e)
		{
			this.SuspendLayout();

			pnlMain.Height = this.ClientRectangle.Height;
			pnlMain.Width = this.ClientRectangle.Width;

			if( System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height >= System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width)
			{
				pnlExplorer.Dock = DockStyle.Top;
				pnlExplorer.Height = pnlSplit.ClientRectangle.Height / 2;
			}
			else
			{
				pnlExplorer.Dock = DockStyle.Left;
				pnlExplorer.Width = pnlSplit.ClientRectangle.Width / 2;
			}

			this.ResumeLayout();
		}

		/// <summary>
		/// Bold, italic, underline, strikeout and text color act only on a selection. With nothing
		/// selected, the click does nothing.
		/// </summary>
		private void btnBold_Click(object sender, System.EventArgs e)
		{
			if(richEdit.IsSelected())
			{
				richEdit.ChangeBold();
			}
		}

		private void btnItalic_Click(object sender, System.EventArgs e)
		{
			if(richEdit.IsSelected())
			{
				richEdit.ChangeItalic();
			}
		}

		private void btnUnderline_Click(object sender, System.EventArgs e)
		{
			if(richEdit.IsSelected())
			{
				richEdit.ChangeUnderline();
			}
		}

		private void btnStrikeout_Click(object sender, System.EventArgs e)
		{
			if(richEdit.IsSelected())
			{
				richEdit.ChangeStrikeout();
			}
		}

		private void btnBlue_Click(object sender, System.EventArgs e)
		{
			if(richEdit.IsSelected())
			{
				richEdit.FontColor = InkFontColor.Blue;
			}
		}

		private void btnGreen_Click(object sender, System.EventArgs e)
		{
			if(richEdit.IsSelected())
			{
				richEdit.FontColor = InkFontColor.Green;
			}
		}

		private void btnRed_Click(object sender, System.EventArgs e)
		{
			if(richEdit.IsSelected())
			{
				richEdit.FontColor = InkFontColor.Red;
			}
		}

		private void btnBlack_Click(object sender, System.EventArgs e)
		{
			if(richEdit.IsSelected())
			{
				richEdit.FontColor = InkFontColor.Black;
			}
		}

		/// <summary>
		/// Fill buttons apply with or without a selection. The blue and black buttons map to Aqua
		/// and LightGray rather than the plain colors.
		/// </summary>
		private void btnFillBlue_Click(object sender, System.EventArgs e)
		{
			richEdit.FillColor = InkFontColor.Aqua;
		}

		private void btnFillGreen_Click(object sender, System.EventArgs e)
		{
			richEdit.FillColor = InkFontColor.LightGreen;
		}

		private void btnFillRed_Click(object sender, System.EventArgs e)
		{
			richEdit.FillColor = InkFontColor.Red;
		}

		private void btnFillBlack_Click(object sender, System.EventArgs e)
		{
			richEdit.FillColor = InkFontColor.LightGray;
		}

		private void btnFillYellow_Click(object sender, System.EventArgs e)
		{
			richEdit.FillColor = InkFontColor.Yellow;
		}

		/// <summary>
		/// This button writes White to the separate FillColorNone property instead of FillColor.
		/// </summary>
		private void btnFillNone_Click(object sender, System.EventArgs e)
		{
			richEdit.FillColorNone = InkFontColor.White;
		}

		private void btnBullet_Click(object sender, System.EventArgs e)
		{
			richEdit.ChangeBullet();
		}

		/// <summary>
		/// Toggles the voice bar. btnDraw_Click and new or loaded notes force it off.
		/// </summary>
		private void btnVoice_Click(object sender, System.EventArgs e)
		{
			richEdit.VoiceBar = !richEdit.VoiceBar;
		}

		/// <summary>
		/// Steps through 50, 75, 100, 150, 200 and 300. At 300 it returns without touching the
		/// editor. A zoom not on the list, such as 125, falls through the switch and is written
		/// back unchanged.
		/// </summary>
		private void btnZoomIn_Click(object sender, System.EventArgs e)
		{
			int zoom = richEdit.Zoom;
			switch (zoom)
			{
				case 50:
					zoom = 75;
					break;
				case 75:
					zoom = 100;
					break;
				case 100:
					zoom = 150;
					break;
				case 150:
					zoom = 200;
					break;
				case 200:
					zoom = 300;
					break;
				case 300:
					return;
			}
			richEdit.Zoom = zoom;
		}

		private void btnZoomNo_Click(object sender, System.EventArgs e)
		{
			richEdit.Zoom = 100;
		}

		/// <summary>
		/// Same ladder downward. At 50 it returns, and an unlisted value is written back unchanged.
		/// </summary>
		private void btnZoomOut_Click(object sender, System.EventArgs e)
		{
			int zoom = richEdit.Zoom;
			switch (zoom)
			{
				case 50:
					return;
				case 75:
					zoom = 50;
					break;
				case 100:
					zoom = 75;
					break;
				case 150:
					zoom = 100;
					break;
				case 200:
					zoom = 150;
					break;
				case 300:
					zoom = 200;
					break;
			}
			richEdit.Zoom = zoom;
		}

		private void btnUndo_Click(object sender, System.EventArgs e)
		{
			richEdit.Undo();
		}

		private void btnRedo_Click(object sender, System.EventArgs e)
		{
			richEdit.Redo();
		}

		/// <summary>
		/// Pen color buttons on the drawing panel set FontColor with no selection check, unlike the
		/// text color buttons.
		/// </summary>
		private void btnPenBlue_Click(object sender, System.EventArgs e)
		{
			richEdit.FontColor = InkFontColor.Blue;
		}

		private void btnPenGreen_Click(object sender, System.EventArgs e)
		{
			richEdit.FontColor = InkFontColor.Green;
		}

		private void btnPenRed_Click(object sender, System.EventArgs e)
		{
			richEdit.FontColor = InkFontColor.Red;
		}

		private void btnPenBlack_Click(object sender, System.EventArgs e)
		{
			richEdit.FontColor = InkFontColor.Black;
		}

		/// <summary>
		/// Visibility and the Pushed flag flip together. The designer starts both as true, so a
		/// pushed button means the explorer is shown.
		/// </summary>
		private void btnFileExplorer_Click(object sender, System.EventArgs e)
		{
			if(!pnlExplorer.Visible)
			{
				pnlExplorer.Visible = true;
			}
			else
			{
				pnlExplorer.Visible = false;
			}
			btnFileExplorer.Pushed = !btnFileExplorer.Pushed;
		}

		/// <summary>
		/// btnNew_Click and a file load set Window wrap with the button unpushed, so after those a
		/// pushed button means Page wrap.
		/// </summary>
		private void btnWrapToPage_Click(object sender, System.EventArgs e)
		{
			if(richEdit.Wrap == WrapMode.Page)
			{
				richEdit.Wrap = WrapMode.Window;
			}
			else
			{
				richEdit.Wrap = WrapMode.Page;
			}
			btnWrapToPage.Pushed = !btnWrapToPage.Pushed;
		}

		/// <summary>
		/// Pen width is expressed through FontBold: false for the thin pen, true for the thick one.
		/// </summary>
		private void btnPenW1_Click(object sender, System.EventArgs e)
		{
			richEdit.FontBold = false;
		}

		private void btnPenW2_Click(object sender, System.EventArgs e)
		{
			richEdit.FontBold = true;
		}

		/// <summary>
		/// The button's state flips first, then the pointer alternates between Select and Pen based
		/// on the editor's current pointer.
		/// </summary>
		private void btnSelect_Click(object sender, System.EventArgs e)
		{
			btnSelect.Pushed = !btnSelect.Pushed;
			if(richEdit.Pointer == PointerMode.Select)
			{
				richEdit.Pointer = PointerMode.Pen;
			}
			else
			{
				richEdit.Pointer = PointerMode.Select;
			}
		}

		/// <summary>
		/// Acts only when the other view is active, so the two buttons keep opposite Pushed states.
		/// Clicking the view already shown changes nothing.
		/// </summary>
		private void btnList_Click(object sender, System.EventArgs e)
		{
			if(fileManager.List.View == View.Details)
			{
				fileManager.List.View = View.List;
				btnList.Pushed = !btnList.Pushed;
				btnDetails.Pushed = !btnDetails.Pushed;
			}
		}

		private void btnDetails_Click(object sender, System.EventArgs e)
		{
			if(fileManager.List.View == View.List)
			{
				fileManager.List.View = View.Details;
				btnList.Pushed = !btnList.Pushed;
				btnDetails.Pushed = !btnDetails.Pushed;
			}
		}

		/// <summary>
		/// Sets the editor's Action before the switch, so an unknown value reaches the editor
		/// before the exception is thrown. Writing keeps the writing panel but leaves both mode
		/// buttons unpushed. Drawing switches to the pen, removes the page lines and shows the
		/// drawing panel.
		/// </summary>
		private void SetAction(ActionMode action)
		{
			pnlToolbar.SuspendLayout();

			richEdit.Action = action;

			switch (action)
			{
				case ActionMode.Smart:
					m_Action = ActionMode.Smart;
					btnSmart.Pushed = true;
					btnDraw.Pushed = false;
					btnSelect.Pushed = false;
					richEdit.Pointer = PointerMode.Select;
					richEdit.PageStyle = PageStyleMode.DottedLines;
					pnlWriting.Visible = true;
					pnlDraw.Visible = false;
					break;
				case ActionMode.Writing:
					m_Action = ActionMode.Writing;
					btnSmart.Pushed = false;
					btnDraw.Pushed = false;
					btnSelect.Pushed = false;
					richEdit.Pointer = PointerMode.Select;
					richEdit.PageStyle = PageStyleMode.DottedLines;
					pnlWriting.Visible = true;
					pnlDraw.Visible = false;
					break;
				case ActionMode.Drawing:
					m_Action = ActionMode.Drawing;
					btnSmart.Pushed = false;
					btnDraw.Pushed = true;
					btnSelect.Pushed = false;
					richEdit.Pointer = PointerMode.Pen;
					richEdit.PageStyle = PageStyleMode.None;
					pnlWriting.Visible = false;
					pnlDraw.Visible = true;
					break;
				default:
					throw new ArgumentOutOfRangeException("Unknown Action Mode.");
			}

			pnlToolbar.ResumeLayout();
		}

		/// <summary>
		/// Runs only when the mode is not already Smart. It repeats the Smart branch of SetAction
		/// but leaves btnSelect.Pushed as it is.
		/// </summary>
		private void btnSmart_Click(object sender, System.EventArgs e)
		{
			if(m_Action != ActionMode.Smart)
			{
				pnlToolbar.SuspendLayout();

				richEdit.Action = ActionMode.Smart;
				m_Action = ActionMode.Smart;
				btnSmart.Pushed = false;
				btnDraw.Pushed = false;
				pnlWriting.Visible = true;
				pnlDraw.Visible = false;
				richEdit.Pointer = PointerMode.Select;
				richEdit.PageStyle = PageStyleMode.DottedLines;
				pnlToolbar.ResumeLayout();
			}
		}
		/// <summary>
		/// Runs only when the mode is not already Drawing. It also hides the voice bar, whose
		/// button lives on the writing panel that is hidden here.
		/// </summary>
		private void btnDraw_Click(object sender, System.EventArgs e)
		{
			if(m_Action != ActionMode.Drawing)
			{
				pnlToolbar.SuspendLayout();

				richEdit.Action = ActionMode.Drawing;
				m_Action = ActionMode.Drawing;
				btnSmart.Pushed = false;
				btnDraw.Pushed = false;
				pnlWriting.Visible = false;
				pnlDraw.Visible = true;
				btnSelect.Pushed = false;
				richEdit.Pointer = PointerMode.Pen;
				richEdit.PageStyle = PageStyleMode.None;
				richEdit.VoiceBar = false;
				pnlToolbar.ResumeLayout();
			}
		}

		private void btnNew_Click(object sender, System.EventArgs e)
		{
			if(richEdit.IsModified)
			{
				DialogResult result = MessageBox.Show("Файл был модифицирован, сохранить?",
					"Запрос", MessageBoxButtons.YesNoCancel,
					MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);

				// Yes saves before the note is cleared, and keeps it when it was not saved. Cancel
				// returns with the note untouched, and No discards the changes.
				if(result == DialogResult.Yes)
				{
					btnSave_Click(sender, e);
					if(richEdit.IsModified)
					{
						return;
					}
				}
				else if(result == DialogResult.Cancel)
				{
					return;
				}
			}

			// Resets the editor to the same state Load gives it: window wrap, Smart mode and the
			// DPI-based zoom.
			richEdit.ClearAll();
			richEdit.VoiceBar = false;
			richEdit.Wrap = WrapMode.Window;
			btnWrapToPage.Pushed = false;

			SetAction(ActionMode.Smart);

			SizeF size = this.CurrentAutoScaleDimensions;
			if(size.Height == 192)
			{
				richEdit.Zoom = 75;
			}
			else
			{
				richEdit.Zoom = 100;
			}

			// Cleared after every reset above, so the blank note starts unmodified.
			richEdit.IsModified = false;

			// With an empty CurrentFile, the next Save goes through Save As.
			this.fileManager.SelectCurrentDirectory();
			Program.CurrentFile = String.Empty;
		}

		/// <summary>
		/// Clearing the flag first makes btnNew_Click blank the editor without asking to save.
		/// </summary>
		private void fileManager_FileDeleteNotify(object sender, System.EventArgs e)
		{
			richEdit.IsModified = false;
			btnNew_Click(sender, e);
		}

		/// <summary>
		/// The sender is the file path as a string, without the note extension. The extension is
		/// added for reading, and the bare path becomes CurrentFile, so that btnSave_Click can add
		/// the extension again.
		/// </summary>
		private void fileManager_FileLoadNotify(object sender, System.EventArgs e)
		{
			if(richEdit.IsModified)
			{
				DialogResult result = MessageBox.Show("Файл был модифицирован, сохранить?",
					"Запрос", MessageBoxButtons.YesNoCancel,
					MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

				if(result == DialogResult.Yes)
				{
					btnSave_Click(sender, e);
					if(richEdit.IsModified)
					{
						return;
					}
				}
				else if(result == DialogResult.Cancel)
				{
					return;
				}
			}

			// The editor is emptied and marked clean before reading. The flag is cleared again at
			// the end, after the view settings are reset.
			richEdit.ClearAll();
			richEdit.IsModified = false;
			richEdit.ReadFile((String)sender + File2.PWIEXT);

			richEdit.VoiceBar = false;
			richEdit.Wrap = WrapMode.Window;
			btnWrapToPage.Pushed = false;

			SetAction(ActionMode.Smart);

			SizeF size = this.CurrentAutoScaleDimensions;
			if(size.Height == 192)
			{
				richEdit.Zoom = 75;
			}
			else
			{
				richEdit.Zoom = 100;
			}

			richEdit.IsModified = false;

			Program.CurrentFile = (String)sender;
		}

		/// <summary>
		/// Called by the InputBox with the typed name, and returns true only after the note is
		/// written. The name is joined to the list's folder by plain concatenation, so that path
		/// needs a trailing separator, as the default root has. An empty name shows a warning and
		/// returns false.
		/// </summary>
		public bool callbackSaveFile(String name)
		{
			if(name != String.Empty)
			{
				name = fileManager.path + name;
				if(File2.Exists(name))
				{
					// The overwrite prompt defaults to No. If the old file cannot be deleted, a
					// warning is shown and false is returned, and declining also returns false. In
					// both cases nothing is written.
					if (MessageBox.Show("Файл с таким именем уже существует, заменить?",
						"Запрос", MessageBoxButtons.YesNo,
						MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
					{
						try
						{
							File2.Delete(name);
						}
						catch (Exception)
						{
							MessageBox.Show("Не могу перезаписать файл!", "Предупреждение", MessageBoxButtons.OK,
								MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
							return false;
						}
					}
					else
					{
						return false;
					}
				}

				String fname = name;
				if(System.IO.Path.GetExtension(fname) != File2.PWIEXT)
				{
					fname += File2.PWIEXT;
				}

				// The file is written while the editor is in Smart mode, and the caller's mode is
				// restored afterwards.
				ActionMode mode = richEdit.Action;

				richEdit.Action = ActionMode.Smart;
				richEdit.WriteFileAs(fname);

				richEdit.Action = mode;
				richEdit.IsModified = false;
				// CurrentFile holds the name without ".pwi", as after a load, and the Save button
				// adds ".pwi" to it when it writes.
				Program.CurrentFile = System.IO.Path.ChangeExtension(fname, null);

				return true;
			}

			MessageBox.Show("Имя файла не может быть пустым!", "Предупреждение", MessageBoxButtons.OK,
			MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);

			return false;
		}

		/// <summary>
		/// A modified note with a known file is written to CurrentFile plus the extension. With no
		/// known file it goes to Save As, whether modified or not. An unmodified note with a file
		/// does nothing. Callers read IsModified afterwards, and a cancelled Save As leaves it set.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			if(richEdit.IsModified && Program.CurrentFile != String.Empty)
			{
				// Same temporary switch to Smart mode around the write as in callbackSaveFile.
				ActionMode action = richEdit.Action;

				richEdit.Action = ActionMode.Smart;
				richEdit.WriteFileAs(Program.CurrentFile + File2.PWIEXT);

				richEdit.Action = action;
				richEdit.IsModified = false;
			}
			else if(Program.CurrentFile == String.Empty)
			{
				this.btnSaveAs_Click(sender, e);
			}
		}

		private void btnSaveAs_Click(object sender, System.EventArgs e)
		{
			// The InputBox does the saving through callbackSaveFile. On OK the file list is
			// refilled so the new file shows up.
			InputBox ib = new InputBox(Program.MainForm, "Имя файла заметки для сохранения:", "", new ActionDelegate(callbackSaveFile));
			if(ib.ShowDialog() == DialogResult.OK)
			{
				fileManager.FillList();
			}
		}

		/// <summary>
		/// The same Yes/No/Cancel rule as btnNew_Click, except that the final step ends the
		/// application.
		/// </summary>
		private void mnuExit_Click(object sender, System.EventArgs e)
		{
			if(richEdit.IsModified)
			{
				DialogResult result = MessageBox.Show("Текущая заметка была модифицирована. Хотите ли вы сохранить ее перед выходом?",
					"Запрос", MessageBoxButtons.YesNoCancel,
					MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

				if(result == DialogResult.Yes)
				{
					btnSave_Click(sender, e);
					if(richEdit.IsModified)
					{
						return;
					}
				}
				else if(result == DialogResult.Cancel)
				{
					return;
				}
			}
			Application.Exit();
		}

		/// <summary>
		/// No lets the window close and discards the edits. Yes closes only if the save cleared the
		/// modified flag, and Cancel keeps the form open.
		/// </summary>
		private void frmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(richEdit.IsModified)
			{
				DialogResult result = MessageBox.Show("Текущая заметка была модифицирована. Хотите ли вы сохранить ее перед выходом?",
					"Запрос", MessageBoxButtons.YesNoCancel,
					MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

				if(result == DialogResult.Yes)
				{
					btnSave_Click(sender, e);
					// A note that is still modified was not saved, so the form stays open.
					e.Cancel = richEdit.IsModified;
				}
				else if(result == DialogResult.Cancel)
				{
					e.Cancel = true;
				}
			}
		}

		#endregion Handlers

		#region Settings

		/// <summary>
		/// Each get and set opens a new Settings object. The getter returns an empty string when
		/// nothing is stored, which Load treats as unset.
		/// </summary>
		public String DefaultRootFolder
		{
			get
			{
				Settings settings = new Settings();
				return settings.GetSetting("DefaultRootFolder", String.Empty);
			}
			set
			{
				Settings settings = new Settings();
				settings.PutSetting("DefaultRootFolder", value);
			}
		}

		/// <summary>
		/// If the folder shown in the list is already the stored root, the user is told so and
		/// nothing changes. Otherwise the prompt shows the old root, and only OK replaces it.
		/// </summary>
		private void mnuOptDefaultRoot_Click(object sender, System.EventArgs e)
		{
			if (DefaultRootFolder == this.fileManager.path)
			{
				MessageBox.Show("Текущая выбранная папка уже является корневой.");
				return;
			}

			DialogResult result = MessageBox.Show("Установить текущую выбранную папку в качестве корневой вместо\n\n" +
				DefaultRootFolder + "?",
				"Запрос", MessageBoxButtons.OKCancel,
				MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

			if(result == DialogResult.OK)
			{
				this.DefaultRootFolder = this.fileManager.path;
			}
		}

		#endregion Settings
	}
}
