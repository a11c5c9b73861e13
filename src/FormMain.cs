/*
 * Builds the main window of a note editor for a small Windows CE screen: a file list above or
 * beside a rich ink editor, two rows of tool buttons below, and a menu. Button clicks set
 * formatting, zoom, wrap, pointer and mode on the editor. The private m_Action field tracks the
 * mode, so the toolbar shows either the writing tools or the drawing tools. The open note's name
 * lives in Program.CurrentFile, which FileSave reads to choose between a direct write and the Save
 * As dialog. New, opening another note, Exit and closing the window each ask before dropping
 * unsaved edits, and stop if the note is still modified after saving.
 */
namespace AgileNotes
{
	using System;
	using System.IO;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Microsoft;
	using Microsoft.WindowsCE.Forms;
    using AgileNotes.Resources;

    public class FormMain : Form
    {
        IContainer components;
        MainMenu mainMenu;
        MenuItem mnuMain;
        MenuItem mnuAbout;
        Panel pnlMain;
        Panel pnlFile;
        Panel pnlEdit;
        InputPanel inputPanel;
        Panel pnlExplorer;
        Panel pnlSplit;
        ImageButton btnFileExplorer;
        ImageButton btnNew;
        ImageButton btnSave;
        ImageButton btnSaveAs;
        RichInkControl richEdit;
        Panel pnlToolbar;
        Panel pnlWriting;
        ImageButton btnStrikeout;
        ImageButton btnBold;
        ImageButton btnItalic;
        ImageButton btnUnderline;
        ColorButton colorButton1;
        MenuItem mnuExit;
        ImageButton btnRed;
        ImageButton btnGreen;
        ImageButton btnBlue;
        ImageButton btnBlack;
        ImageButton btnBullet;
        Panel pnlTool;
        ImageButton btnSmart;
        ImageButton btnDraw;
        ImageButton btnZoomIn;
        ImageButton btnRedo;
        ImageButton btnUndo;
        ImageButton btnWrapToPage;
        ImageButton btnZoomOut;
        ImageButton btnZoomNo;
        ColorButton colorButton3;
        /// <summary>
        /// Mode the toolbar currently shows. btnSmart_Click and btnDraw_Click compare against it to
        /// ignore a click on the mode already in use, so it must change together with
        /// richEdit.Action.
        /// </summary>
        ActionMode m_Action;
        Panel pnlDraw;
        ImageButton btnPenRed;
        ImageButton btnPenGreen;
        ImageButton btnPenBlue;
        ImageButton btnPenBlack;
        ImageButton btnSelect;
        ImageButton btnPenW1;
        ImageButton btnPenW2;
        OneInstance m_Instance;
        ColorButton colorButton4;
        ImageButton btnDetails;
        ImageButton btnList;
        MenuItem mnuSetHome;
        MenuItem mnuGoHome;
        MenuItem mnuSite;
        MenuItem mnuSiteFAQ;
        MenuItem menuItem1;
        MenuItem menuItem2;
        ImageButton btnFillGreen;
        ImageButton btnFillBlue;
        ImageButton btnFillBlack;
        ImageButton btnFillRed;
        ImageButton btnFillNone;
        ImageButton btnVoice;
        ColorButton colorButton2;
        ColorButton colorButton5;
        FileListExplorer fileManager;
        ImageButton btnFillYellow;


        public FormMain()
        {
            InitializeComponent();

            // Created only after InitializeComponent, so it receives a form whose controls already
            // exist.
            m_Instance = new OneInstance(this);
        }

        /// <summary>
        /// Docking is laid out from the last added control backward. So pnlFile docks at the very
        /// bottom, pnlToolbar above it, and pnlSplit fills the rest. Inside pnlSplit, pnlExplorer
        /// takes the top and pnlEdit fills what is left. Reordering the Add calls changes this
        /// stacking. Menu texts are placeholders until LoadMenuStrings runs. The disabled 1-pixel
        /// gray ColorButtons sit between button groups. The form's Activated event reuses the input
        /// panel handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu = new MainMenu();
            this.mnuMain = new MenuItem();
            this.mnuAbout = new MenuItem();
            this.mnuSite = new MenuItem();
            this.mnuSiteFAQ = new MenuItem();
            this.menuItem1 = new MenuItem();
            this.mnuSetHome = new MenuItem();
            this.mnuGoHome = new MenuItem();
            this.menuItem2 = new MenuItem();
            this.mnuExit = new MenuItem();
            this.pnlMain = new Panel();
            this.pnlSplit = new Panel();
            this.pnlEdit = new Panel();
            this.richEdit = new RichInkControl();
            this.pnlExplorer = new Panel();
            this.fileManager = new FileListExplorer();
            this.pnlToolbar = new Panel();
            this.pnlDraw = new Panel();
            this.btnFillYellow = new ImageButton();
            this.btnFillNone = new ImageButton();
            this.btnFillBlack = new ImageButton();
            this.btnFillRed = new ImageButton();
            this.btnFillGreen = new ImageButton();
            this.btnFillBlue = new ImageButton();
            this.btnPenRed = new ImageButton();
            this.btnPenGreen = new ImageButton();
            this.btnPenBlue = new ImageButton();
            this.btnPenBlack = new ImageButton();
            this.btnSelect = new ImageButton();
            this.btnPenW1 = new ImageButton();
            this.btnPenW2 = new ImageButton();
            this.pnlWriting = new Panel();
            this.colorButton2 = new ColorButton();
            this.btnVoice = new ImageButton();
            this.btnBullet = new ImageButton();
            this.btnRed = new ImageButton();
            this.btnGreen = new ImageButton();
            this.btnBlue = new ImageButton();
            this.btnBlack = new ImageButton();
            this.btnStrikeout = new ImageButton();
            this.btnBold = new ImageButton();
            this.btnItalic = new ImageButton();
            this.btnUnderline = new ImageButton();
            this.pnlTool = new Panel();
            this.colorButton5 = new ColorButton();
            this.btnWrapToPage = new ImageButton();
            this.btnSmart = new ImageButton();
            this.btnDraw = new ImageButton();
            this.pnlFile = new Panel();
            this.colorButton4 = new ColorButton();
            this.btnDetails = new ImageButton();
            this.btnList = new ImageButton();
            this.colorButton3 = new ColorButton();
            this.btnZoomOut = new ImageButton();
            this.btnZoomNo = new ImageButton();
            this.btnRedo = new ImageButton();
            this.btnUndo = new ImageButton();
            this.btnZoomIn = new ImageButton();
            this.colorButton1 = new ColorButton();
            this.btnNew = new ImageButton();
            this.btnSave = new ImageButton();
            this.btnSaveAs = new ImageButton();
            this.btnFileExplorer = new ImageButton();
            this.inputPanel = new InputPanel();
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
            this.mainMenu.MenuItems.Add(this.mnuMain);
            // 
            // mnuMain
            // 
            this.mnuMain.MenuItems.Add(this.mnuAbout);
            this.mnuMain.MenuItems.Add(this.mnuSite);
            this.mnuMain.MenuItems.Add(this.mnuSiteFAQ);
            this.mnuMain.MenuItems.Add(this.menuItem1);
            this.mnuMain.MenuItems.Add(this.mnuSetHome);
            this.mnuMain.MenuItems.Add(this.mnuGoHome);
            this.mnuMain.MenuItems.Add(this.menuItem2);
            this.mnuMain.MenuItems.Add(this.mnuExit);
            this.mnuMain.Text = "mnuMenu";
            // 
            // mnuAbout
            // 
            this.mnuAbout.Text = "mnuAbout";
            this.mnuAbout.Click += new EventHandler(this.mnuAbout_Click);
            // 
            // mnuSite
            // 
            this.mnuSite.Text = "mnuSite";
            this.mnuSite.Click += new EventHandler(this.mnuSite_Click);
            // 
            // mnuSiteFAQ
            // 
            this.mnuSiteFAQ.Text = "mnuSiteFAQ";
            this.mnuSiteFAQ.Click += new EventHandler(this.mnuSiteFAQ_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "-";
            // 
            // mnuSetHome
            // 
            this.mnuSetHome.Text = "mnuSetHome";
            this.mnuSetHome.Click += new EventHandler(this.mnuSetHome_Click);
            // 
            // mnuGoHome
            // 
            this.mnuGoHome.Text = "mnuGoHome";
            this.mnuGoHome.Click += new EventHandler(this.mnuGoHome_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "-";
            // 
            // mnuExit
            // 
            this.mnuExit.Text = "mnuExit";
            this.mnuExit.Click += new EventHandler(this.mnuExit_Click);
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.pnlSplit);
            this.pnlMain.Controls.Add(this.pnlToolbar);
            this.pnlMain.Controls.Add(this.pnlFile);
            this.pnlMain.Location = new Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new Size(240, 268);
            // 
            // pnlSplit
            // 
            this.pnlSplit.Controls.Add(this.pnlEdit);
            this.pnlSplit.Controls.Add(this.pnlExplorer);
            this.pnlSplit.Dock = DockStyle.Fill;
            this.pnlSplit.Location = new Point(0, 0);
            this.pnlSplit.Name = "pnlSplit";
            this.pnlSplit.Size = new Size(240, 202);
            // 
            // pnlEdit
            // 
            this.pnlEdit.Controls.Add(this.richEdit);
            this.pnlEdit.Dock = DockStyle.Fill;
            this.pnlEdit.Location = new Point(0, 109);
            this.pnlEdit.Name = "pnlEdit";
            this.pnlEdit.Size = new Size(240, 93);
            // 
            // richEdit
            // 
            this.richEdit.BackColor = Color.White;
            this.richEdit.BorderStyle = BorderStyle.FixedSingle;
            this.richEdit.Dock = DockStyle.Fill;
            this.richEdit.Location = new Point(0, 0);
            this.richEdit.Name = "richEdit";
            this.richEdit.Size = new Size(240, 93);
            this.richEdit.TabIndex = 0;
            // 
            // pnlExplorer
            // 
            this.pnlExplorer.BackColor = Color.FromArgb(255, 255, 128);
            this.pnlExplorer.Controls.Add(this.fileManager);
            this.pnlExplorer.Dock = DockStyle.Top;
            this.pnlExplorer.Location = new Point(0, 0);
            this.pnlExplorer.Name = "pnlExplorer";
            this.pnlExplorer.Size = new Size(240, 109);
            // 
            // fileManager
            // 
            this.fileManager.Dock = DockStyle.Fill;
            this.fileManager.Location = new Point(0, 0);
            this.fileManager.Name = "fileManager";
            this.fileManager.Size = new Size(240, 109);
            this.fileManager.TabIndex = 0;
            this.fileManager.FileLoadNotify += new EventHandler(this.fileManager_FileLoadNotify);
            this.fileManager.FileDeleteNotify += new EventHandler(this.fileManager_FileDeleteNotify);
            // 
            // pnlToolbar
            // 
            this.pnlToolbar.BackColor = Color.FromArgb(192, 224, 255);
            this.pnlToolbar.Controls.Add(this.pnlDraw);
            this.pnlToolbar.Controls.Add(this.pnlWriting);
            this.pnlToolbar.Controls.Add(this.pnlTool);
            this.pnlToolbar.Dock = DockStyle.Bottom;
            this.pnlToolbar.Location = new Point(0, 202);
            this.pnlToolbar.Name = "pnlToolbar";
            this.pnlToolbar.Size = new Size(240, 44);
            // 
            // pnlDraw
            // 
            this.pnlDraw.BackColor = Color.FromArgb(192, 224, 255);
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
            this.pnlDraw.Location = new Point(66, 22);
            this.pnlDraw.Name = "pnlDraw";
            this.pnlDraw.Size = new Size(174, 22);
            this.pnlDraw.Visible = false;
            // 
            // btnFillYellow
            // 
            this.btnFillYellow.Location = new Point(143, 1);
            this.btnFillYellow.Name = "btnFillYellow";
            this.btnFillYellow.Size = new Size(14, 20);
            this.btnFillYellow.TabIndex = 23;
            this.btnFillYellow.Click += new EventHandler(this.btnFillYellow_Click);
            // 
            // btnFillNone
            // 
            this.btnFillNone.Location = new Point(157, 1);
            this.btnFillNone.Name = "btnFillNone";
            this.btnFillNone.Size = new Size(14, 20);
            this.btnFillNone.TabIndex = 22;
            this.btnFillNone.Click += new EventHandler(this.btnFillNone_Click);
            // 
            // btnFillBlack
            // 
            this.btnFillBlack.Location = new Point(129, 1);
            this.btnFillBlack.Name = "btnFillBlack";
            this.btnFillBlack.Size = new Size(14, 20);
            this.btnFillBlack.TabIndex = 21;
            this.btnFillBlack.Click += new EventHandler(this.btnFillBlack_Click);
            // 
            // btnFillRed
            // 
            this.btnFillRed.Location = new Point(115, 1);
            this.btnFillRed.Name = "btnFillRed";
            this.btnFillRed.Size = new Size(14, 20);
            this.btnFillRed.TabIndex = 20;
            this.btnFillRed.Click += new EventHandler(this.btnFillRed_Click);
            // 
            // btnFillGreen
            // 
            this.btnFillGreen.Location = new Point(101, 1);
            this.btnFillGreen.Name = "btnFillGreen";
            this.btnFillGreen.Size = new Size(14, 20);
            this.btnFillGreen.TabIndex = 19;
            this.btnFillGreen.Click += new EventHandler(this.btnFillGreen_Click);
            // 
            // btnFillBlue
            // 
            this.btnFillBlue.Location = new Point(87, 1);
            this.btnFillBlue.Name = "btnFillBlue";
            this.btnFillBlue.Size = new Size(14, 20);
            this.btnFillBlue.TabIndex = 18;
            this.btnFillBlue.Click += new EventHandler(this.btnFillBlue_Click);
            // 
            // btnPenRed
            // 
            this.btnPenRed.Location = new Point(66, 1);
            this.btnPenRed.Name = "btnPenRed";
            this.btnPenRed.Size = new Size(10, 20);
            this.btnPenRed.TabIndex = 17;
            this.btnPenRed.Click += new EventHandler(this.btnPenRed_Click);
            // 
            // btnPenGreen
            // 
            this.btnPenGreen.Location = new Point(56, 1);
            this.btnPenGreen.Name = "btnPenGreen";
            this.btnPenGreen.Size = new Size(10, 20);
            this.btnPenGreen.TabIndex = 16;
            this.btnPenGreen.Click += new EventHandler(this.btnPenGreen_Click);
            // 
            // btnPenBlue
            // 
            this.btnPenBlue.Location = new Point(46, 1);
            this.btnPenBlue.Name = "btnPenBlue";
            this.btnPenBlue.Size = new Size(10, 20);
            this.btnPenBlue.TabIndex = 15;
            this.btnPenBlue.Click += new EventHandler(this.btnPenBlue_Click);
            // 
            // btnPenBlack
            // 
            this.btnPenBlack.Location = new Point(76, 1);
            this.btnPenBlack.Name = "btnPenBlack";
            this.btnPenBlack.Size = new Size(10, 20);
            this.btnPenBlack.TabIndex = 14;
            this.btnPenBlack.Click += new EventHandler(this.btnPenBlack_Click);
            // 
            // btnSelect
            // 
            this.btnSelect.Checked = true;
            this.btnSelect.Location = new Point(1, 1);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new Size(16, 20);
            this.btnSelect.TabIndex = 9;
            this.btnSelect.Click += new EventHandler(this.btnSelect_Click);
            // 
            // btnPenW1
            // 
            this.btnPenW1.Location = new Point(17, 1);
            this.btnPenW1.Name = "btnPenW1";
            this.btnPenW1.Size = new Size(14, 20);
            this.btnPenW1.TabIndex = 5;
            this.btnPenW1.Click += new EventHandler(this.btnPenW1_Click);
            // 
            // btnPenW2
            // 
            this.btnPenW2.Location = new Point(31, 1);
            this.btnPenW2.Name = "btnPenW2";
            this.btnPenW2.Size = new Size(14, 20);
            this.btnPenW2.TabIndex = 7;
            this.btnPenW2.Click += new EventHandler(this.btnPenW2_Click);
            // 
            // pnlWriting
            // 
            this.pnlWriting.BackColor = Color.FromArgb(192, 224, 255);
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
            this.pnlWriting.Location = new Point(66, 0);
            this.pnlWriting.Name = "pnlWriting";
            this.pnlWriting.Size = new Size(174, 22);
            // 
            // colorButton2
            // 
            this.colorButton2.BackColor = Color.Gray;
            this.colorButton2.Enabled = false;
            this.colorButton2.ForeColor = Color.Gray;
            this.colorButton2.Location = new Point(144, 2);
            this.colorButton2.Name = "colorButton2";
            this.colorButton2.SelectBorderColor = Color.Gray;
            this.colorButton2.Size = new Size(1, 18);
            this.colorButton2.TabIndex = 28;
            // 
            // btnVoice
            // 
            this.btnVoice.Checked = false;
            this.btnVoice.Location = new Point(146, 1);
            this.btnVoice.Name = "btnVoice";
            this.btnVoice.Size = new Size(20, 20);
            this.btnVoice.TabIndex = 22;
            this.btnVoice.Click += new EventHandler(this.btnVoice_Click);
            // 
            // btnBullet
            // 
            this.btnBullet.Location = new Point(81, 1);
            this.btnBullet.Name = "btnBullet";
            this.btnBullet.Size = new Size(20, 20);
            this.btnBullet.TabIndex = 18;
            this.btnBullet.Click += new EventHandler(this.btnBullet_Click);
            // 
            // btnRed
            // 
            this.btnRed.Location = new Point(122, 1);
            this.btnRed.Name = "btnRed";
            this.btnRed.Size = new Size(10, 20);
            this.btnRed.TabIndex = 17;
            this.btnRed.Click += new EventHandler(this.btnRed_Click);
            // 
            // btnGreen
            // 
            this.btnGreen.Location = new Point(112, 1);
            this.btnGreen.Name = "btnGreen";
            this.btnGreen.Size = new Size(10, 20);
            this.btnGreen.TabIndex = 16;
            this.btnGreen.Click += new EventHandler(this.btnGreen_Click);
            // 
            // btnBlue
            // 
            this.btnBlue.Location = new Point(102, 1);
            this.btnBlue.Name = "btnBlue";
            this.btnBlue.Size = new Size(10, 20);
            this.btnBlue.TabIndex = 15;
            this.btnBlue.Click += new EventHandler(this.btnBlue_Click);
            // 
            // btnBlack
            // 
            this.btnBlack.Location = new Point(132, 1);
            this.btnBlack.Name = "btnBlack";
            this.btnBlack.Size = new Size(10, 20);
            this.btnBlack.TabIndex = 14;
            this.btnBlack.Click += new EventHandler(this.btnBlack_Click);
            // 
            // btnStrikeout
            // 
            this.btnStrikeout.Location = new Point(61, 1);
            this.btnStrikeout.Name = "btnStrikeout";
            this.btnStrikeout.Size = new Size(20, 20);
            this.btnStrikeout.TabIndex = 9;
            this.btnStrikeout.Click += new EventHandler(this.btnStrikeout_Click);
            // 
            // btnBold
            // 
            this.btnBold.Location = new Point(1, 1);
            this.btnBold.Name = "btnBold";
            this.btnBold.Size = new Size(20, 20);
            this.btnBold.TabIndex = 5;
            this.btnBold.Click += new EventHandler(this.btnBold_Click);
            // 
            // btnItalic
            // 
            this.btnItalic.Location = new Point(21, 1);
            this.btnItalic.Name = "btnItalic";
            this.btnItalic.Size = new Size(20, 20);
            this.btnItalic.TabIndex = 7;
            this.btnItalic.Click += new EventHandler(this.btnItalic_Click);
            // 
            // btnUnderline
            // 
            this.btnUnderline.Location = new Point(41, 1);
            this.btnUnderline.Name = "btnUnderline";
            this.btnUnderline.Size = new Size(20, 20);
            this.btnUnderline.TabIndex = 8;
            this.btnUnderline.Click += new EventHandler(this.btnUnderline_Click);
            // 
            // pnlTool
            // 
            this.pnlTool.BackColor = Color.FromArgb(128, 192, 255);
            this.pnlTool.Controls.Add(this.colorButton5);
            this.pnlTool.Controls.Add(this.btnWrapToPage);
            this.pnlTool.Controls.Add(this.btnSmart);
            this.pnlTool.Controls.Add(this.btnDraw);
            this.pnlTool.Dock = DockStyle.Left;
            this.pnlTool.Location = new Point(0, 0);
            this.pnlTool.Name = "pnlTool";
            this.pnlTool.Size = new Size(66, 44);
            // 
            // colorButton5
            // 
            this.colorButton5.BackColor = Color.Gray;
            this.colorButton5.Enabled = false;
            this.colorButton5.ForeColor = Color.Gray;
            this.colorButton5.Location = new Point(42, 2);
            this.colorButton5.Name = "colorButton5";
            this.colorButton5.SelectBorderColor = Color.Gray;
            this.colorButton5.Size = new Size(1, 18);
            this.colorButton5.TabIndex = 28;
            // 
            // btnWrapToPage
            // 
            this.btnWrapToPage.Checked = true;
            this.btnWrapToPage.Location = new Point(44, 1);
            this.btnWrapToPage.Name = "btnWrapToPage";
            this.btnWrapToPage.Size = new Size(20, 20);
            this.btnWrapToPage.TabIndex = 21;
            this.btnWrapToPage.Click += new EventHandler(this.btnWrapToPage_Click);
            // 
            // btnSmart
            // 
            this.btnSmart.Checked = true;
            this.btnSmart.Location = new Point(1, 1);
            this.btnSmart.Name = "btnSmart";
            this.btnSmart.Pushed = true;
            this.btnSmart.Size = new Size(20, 20);
            this.btnSmart.TabIndex = 18;
            this.btnSmart.Click += new EventHandler(this.btnSmart_Click);
            // 
            // btnDraw
            // 
            this.btnDraw.Checked = true;
            this.btnDraw.Location = new Point(21, 1);
            this.btnDraw.Name = "btnDraw";
            this.btnDraw.Size = new Size(20, 20);
            this.btnDraw.TabIndex = 19;
            this.btnDraw.Click += new EventHandler(this.btnDraw_Click);
            // 
            // pnlFile
            // 
            this.pnlFile.BackColor = Color.FromArgb(0, 128, 255);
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
            this.pnlFile.Dock = DockStyle.Bottom;
            this.pnlFile.Location = new Point(0, 246);
            this.pnlFile.Name = "pnlFile";
            this.pnlFile.Size = new Size(240, 22);
            // 
            // colorButton4
            // 
            this.colorButton4.BackColor = Color.Gray;
            this.colorButton4.Enabled = false;
            this.colorButton4.ForeColor = Color.Gray;
            this.colorButton4.Location = new Point(188, 2);
            this.colorButton4.Name = "colorButton4";
            this.colorButton4.SelectBorderColor = Color.Gray;
            this.colorButton4.Size = new Size(1, 18);
            this.colorButton4.TabIndex = 27;
            // 
            // btnDetails
            // 
            this.btnDetails.Checked = true;
            this.btnDetails.Location = new Point(210, 1);
            this.btnDetails.Name = "btnDetails";
            this.btnDetails.Pushed = false;
            this.btnDetails.Size = new Size(20, 20);
            this.btnDetails.TabIndex = 26;
            this.btnDetails.Click += new EventHandler(this.btnDetails_Click);
            // 
            // btnList
            // 
            this.btnList.Checked = true;
            this.btnList.Location = new Point(190, 1);
            this.btnList.Name = "btnList";
            this.btnList.Pushed = true;
            this.btnList.Size = new Size(20, 20);
            this.btnList.TabIndex = 25;
            this.btnList.Click += new EventHandler(this.btnList_Click);
            // 
            // colorButton3
            // 
            this.colorButton3.BackColor = Color.Gray;
            this.colorButton3.Enabled = false;
            this.colorButton3.ForeColor = Color.Gray;
            this.colorButton3.Location = new Point(145, 2);
            this.colorButton3.Name = "colorButton3";
            this.colorButton3.SelectBorderColor = Color.Gray;
            this.colorButton3.Size = new Size(1, 18);
            this.colorButton3.TabIndex = 24;
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.Location = new Point(124, 1);
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.Size = new Size(20, 20);
            this.btnZoomOut.TabIndex = 23;
            this.btnZoomOut.Click += new EventHandler(this.btnZoomOut_Click);
            // 
            // btnZoomNo
            // 
            this.btnZoomNo.Location = new Point(104, 1);
            this.btnZoomNo.Name = "btnZoomNo";
            this.btnZoomNo.Size = new Size(20, 20);
            this.btnZoomNo.TabIndex = 22;
            this.btnZoomNo.Click += new EventHandler(this.btnZoomNo_Click);
            // 
            // btnRedo
            // 
            this.btnRedo.Location = new Point(167, 1);
            this.btnRedo.Name = "btnRedo";
            this.btnRedo.Size = new Size(20, 20);
            this.btnRedo.TabIndex = 21;
            this.btnRedo.Click += new EventHandler(this.btnRedo_Click);
            // 
            // btnUndo
            // 
            this.btnUndo.Location = new Point(147, 1);
            this.btnUndo.Name = "btnUndo";
            this.btnUndo.Size = new Size(20, 20);
            this.btnUndo.TabIndex = 20;
            this.btnUndo.Click += new EventHandler(this.btnUndo_Click);
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.Location = new Point(84, 1);
            this.btnZoomIn.Name = "btnZoomIn";
            this.btnZoomIn.Size = new Size(20, 20);
            this.btnZoomIn.TabIndex = 18;
            this.btnZoomIn.Click += new EventHandler(this.btnZoomIn_Click);
            // 
            // colorButton1
            // 
            this.colorButton1.BackColor = Color.Gray;
            this.colorButton1.Enabled = false;
            this.colorButton1.ForeColor = Color.Gray;
            this.colorButton1.Location = new Point(82, 2);
            this.colorButton1.Name = "colorButton1";
            this.colorButton1.SelectBorderColor = Color.Gray;
            this.colorButton1.Size = new Size(1, 18);
            this.colorButton1.TabIndex = 12;
            // 
            // btnNew
            // 
            this.btnNew.Location = new Point(21, 1);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new Size(20, 20);
            this.btnNew.TabIndex = 5;
            this.btnNew.Click += new EventHandler(this.btnNew_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new Point(41, 1);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(20, 20);
            this.btnSave.TabIndex = 6;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.Location = new Point(61, 1);
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Size = new Size(20, 20);
            this.btnSaveAs.TabIndex = 7;
            this.btnSaveAs.Click += new EventHandler(this.btnSaveAs_Click);
            // 
            // btnFileExplorer
            // 
            this.btnFileExplorer.BackColor = Color.FromArgb(255, 255, 255);
            this.btnFileExplorer.Checked = true;
            this.btnFileExplorer.Location = new Point(1, 1);
            this.btnFileExplorer.Name = "btnFileExplorer";
            this.btnFileExplorer.Pushed = true;
            this.btnFileExplorer.Size = new Size(20, 20);
            this.btnFileExplorer.TabIndex = 1;
            this.btnFileExplorer.Click += new EventHandler(this.btnFileExplorer_Click);
            // 
            // inputPanel
            // 
            this.inputPanel.EnabledChanged += new EventHandler(this.inputPanel_EnabledChanged);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(240, 268);
            this.Controls.Add(this.pnlMain);
            this.Menu = this.mainMenu;
            this.Name = "FormMain";
            this.Text = "AgileNotes";
            this.Resize += new EventHandler(this.MainForm_Resize);
            this.Activated += new EventHandler(this.inputPanel_EnabledChanged);
            this.Closing += new CancelEventHandler(this.frmMain_Closing);
            this.Load += new EventHandler(this.mainForm_Load);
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
        /// Returns the folder the file list shows. callbackSaveFile also prefixes this folder onto
        /// new note names.
        /// </summary>
        public string GetCurrentPath()
        {
            return fileManager.path;
        }

        /// <summary>
        /// Replaces the placeholder texts set in InitializeComponent with the strings from Consts.
        /// This includes the file list's own context menu items, which the form reaches through
        /// public fields.
        /// </summary>
        private void LoadMenuStrings() {
            mnuMain.Text = Consts.sMnuMain;
            mnuAbout.Text = Consts.sMnuAbout;
            mnuExit.Text = Consts.sMnuExit;
            mnuSetHome.Text = Consts.sMnuSetHome;
            mnuGoHome.Text = Consts.sMnuGoHome;
            mnuSite.Text = Consts.sMnuSite;
            mnuSiteFAQ.Text = Consts.sMnuSiteFAQ;
            fileManager.mnuCopy.Text = Consts.sFEMnuCopy;
            fileManager.mnuCut.Text = Consts.sFEMnuCut;
            fileManager.mnuPaste.Text = Consts.sFEMnuPaste;
            fileManager.mnuNewFolder.Text = Consts.sFEMnuNewFolder;
            fileManager.mnuRename.Text = Consts.sFEMnuRename;
            fileManager.mnuDelete.Text = Consts.sFEMnuDelete;
        }

        /// <summary>
        /// Runs once before the form is shown: it localizes the menus, picks image sizes for the
        /// screen density, and opens the home folder in the file list. The mode is written straight
        /// to m_Action rather than through SetAction. The designer already starts with the writing
        /// row visible, the drawing row hidden and btnSmart pushed.
        /// </summary>
        private void mainForm_Load(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            LoadMenuStrings();

            m_Action = ActionMode.Smart;

            pnlMain.SuspendLayout();

            pnlMain.Height = ClientRectangle.Height;

            pnlTool.Dock = System.Windows.Forms.DockStyle.Left;
			// Both tool rows fill the space to the right of pnlTool and overlap. Only the Visible
			// flags chosen by the mode decide which one is seen.
			pnlWriting.Dock = DockStyle.Fill;
			pnlDraw.Dock = DockStyle.Fill;

            // The color key is switched off only for the eight color swatch buttons; every other
            // button keeps its default.
            btnBlack.UseColorKey = false;
            btnBlue.UseColorKey = false;
            btnGreen.UseColorKey = false;
            btnRed.UseColorKey = false;

            btnPenBlack.UseColorKey = false;
            btnPenBlue.UseColorKey = false;
            btnPenGreen.UseColorKey = false;
            btnPenRed.UseColorKey = false;

            // At 192 DPI, twice the 96 DPI the layout was designed for, the form uses the 32-pixel
            // images and a 44-pixel toolbar, and the editor opens at 75% zoom. At any other value
            // it uses the 16-pixel set, a 22-pixel toolbar and 100%.
            SizeF scale = this.CurrentAutoScaleDimensions;
            if ( scale.Height == 192f )
            { 
                pnlToolbar.Height = 44;

                btnFileExplorer.Image = Resources.AgileNotes.explorer32;
                btnList.Image = Resources.AgileNotes.list32;
                btnDetails.Image = Resources.AgileNotes.details32;

                btnNew.Image = Resources.AgileNotes.new32;
                btnSave.Image = Resources.AgileNotes.save32;
                btnSaveAs.Image = Resources.AgileNotes.saveas32;
                btnZoomIn.Image = Resources.AgileNotes.zoomin32; 
                btnZoomNo.Image = Resources.AgileNotes.zoomno32;
                btnZoomOut.Image = Resources.AgileNotes.zoomout32;
                btnUndo.Image = Resources.AgileNotes.undo32;
                btnRedo.Image = Resources.AgileNotes.redo32;
                
                btnSmart.Image = Resources.AgileNotes.write32;
                btnDraw.Image = Resources.AgileNotes.draw32;
                btnWrapToPage.Image = Resources.AgileNotes.wraptopage32;

                btnBold.Image = Resources.AgileNotes.bold32;
                btnItalic.Image = Resources.AgileNotes.italic32;
                btnUnderline.Image = Resources.AgileNotes.underline32;
                btnStrikeout.Image = Resources.AgileNotes.strikeout32;
                btnBullet.Image = Resources.AgileNotes.bullet32;
                btnBlack.Image = Resources.AgileNotes.black32;
                btnBlue.Image = Resources.AgileNotes.blue32;
                btnGreen.Image = Resources.AgileNotes.green32;
                btnRed.Image = Resources.AgileNotes.red32;

                btnVoice.Image = Resources.AgileNotes.voice32;
 
                btnPenBlack.Image = Resources.AgileNotes.black32;
                btnPenBlue.Image = Resources.AgileNotes.blue32;
                btnPenGreen.Image = Resources.AgileNotes.green32;
                btnPenRed.Image = Resources.AgileNotes.red32;

                btnFillBlack.Image = Resources.AgileNotes.fillblack32;
                btnFillBlue.Image = Resources.AgileNotes.fillblue32;
                btnFillGreen.Image = Resources.AgileNotes.fillgreen32;
                btnFillRed.Image = Resources.AgileNotes.fillred32;
                btnFillYellow.Image = Resources.AgileNotes.fillyellow32;
                btnFillNone.Image = Resources.AgileNotes.fillnone32;

                btnSelect.Image = Resources.AgileNotes.select32;
                btnPenW1.Image = Resources.AgileNotes.penone32;
                btnPenW2.Image = Resources.AgileNotes.pentwo32;

                richEdit.Zoom = 75;
            } 
            else
            {
                pnlToolbar.Height = 22;

                btnFileExplorer.Image = Resources.AgileNotes.explorer16;
                btnList.Image = Resources.AgileNotes.list16;
                btnDetails.Image = Resources.AgileNotes.details16;

                btnNew.Image = Resources.AgileNotes.new16;
                btnSave.Image = Resources.AgileNotes.save16;
                btnSaveAs.Image = Resources.AgileNotes.saveas16;
                btnZoomIn.Image = Resources.AgileNotes.zoomin16;
                btnZoomNo.Image = Resources.AgileNotes.zoomno16;
                btnZoomOut.Image = Resources.AgileNotes.zoomout16;
                btnUndo.Image = Resources.AgileNotes.undo16;
                btnRedo.Image = Resources.AgileNotes.redo16;

                btnSmart.Image = Resources.AgileNotes.write16;
                btnDraw.Image = Resources.AgileNotes.draw16;
                btnWrapToPage.Image = Resources.AgileNotes.wraptopage16;

                btnBold.Image = Resources.AgileNotes.bold16;
                btnItalic.Image = Resources.AgileNotes.italic16;
                btnUnderline.Image = Resources.AgileNotes.underline16;
                btnStrikeout.Image = Resources.AgileNotes.strikeout16;
                btnBullet.Image = Resources.AgileNotes.bullet16;
                btnBlack.Image = Resources.AgileNotes.black16;
                btnBlue.Image = Resources.AgileNotes.blue16;
                btnGreen.Image = Resources.AgileNotes.green16;
                btnRed.Image = Resources.AgileNotes.red16;
                
                btnVoice.Image = Resources.AgileNotes.voice16;

                btnPenBlack.Image = Resources.AgileNotes.black16;
                btnPenBlue.Image = Resources.AgileNotes.blue16;
                btnPenGreen.Image = Resources.AgileNotes.green16;
                btnPenRed.Image = Resources.AgileNotes.red16;

                btnFillBlack.Image = Resources.AgileNotes.fillblack16;
                btnFillBlue.Image = Resources.AgileNotes.fillblue16;
                btnFillGreen.Image = Resources.AgileNotes.fillgreen16;
                btnFillRed.Image = Resources.AgileNotes.fillred16;
                btnFillYellow.Image = Resources.AgileNotes.fillyellow16;
                btnFillNone.Image = Resources.AgileNotes.fillnone16;

                btnSelect.Image = Resources.AgileNotes.select16;
                btnPenW1.Image = Resources.AgileNotes.penone16;
                btnPenW2.Image = Resources.AgileNotes.pentwo16;

                richEdit.Zoom = 100;
            }

            // An empty setting means no home folder was ever stored. A lone directory separator,
            // the root of the file system, is used instead.
            string path = this.DefaultRootFolder; 

            if (path == string.Empty ) {
                path = Path.DirectorySeparatorChar.ToString();

                // The root is written back, so later reads of the home folder find the root instead
                // of an empty value.
                this.DefaultRootFolder = path;
            }

            // Same order as mnuGoHome_Click: the path is set first, then the list is loaded.
            fileManager.path = path;
            fileManager.Load();

            pnlMain.ResumeLayout();

            Cursor.Current = Cursors.Default;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    
        private void mnuAbout_Click(object sender, System.EventArgs e)
        {
            MessageBox.Show( Consts.sAbout, Consts.sAboutTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1 );
        }

        /// <summary>
        /// Also handles the form's Activated event, so heights are recomputed whenever the form
        /// regains focus as well as when the soft keyboard opens or closes. With the keyboard up,
        /// pnlMain shrinks by the keyboard's height so the toolbars stay visible. For example, a
        /// 268-pixel client area and an 80-pixel keyboard leave 188 pixels.
        /// </summary>
        private void inputPanel_EnabledChanged(object sender, System.EventArgs e)
        {
            if ( inputPanel.Enabled )
            {
                pnlMain.Height = ClientRectangle.Height - inputPanel.Bounds.Height;
            }
            else
            {
                pnlMain.Height = ClientRectangle.Height;
            }

            // In portrait the explorer is reset to half the split area's height. Orientation here
            // comes from the form's own size, while MainForm_Resize uses the screen's.
            if ( this.Height >= this.Width ) {
                this.pnlExplorer.Height = this.pnlSplit.ClientRectangle.Height/2;
            }

        }

        /// <summary>
        /// Stretches pnlMain over the client area and reorients the explorer. On a portrait screen
        /// such as 240x320 it docks on top at half the split panel's height. On a landscape screen
        /// it docks left at half the split panel's width, and the editor fills the other half.
        /// </summary>
        private void MainForm_Resize(object sender, System.EventArgs e)
        {
            this.SuspendLayout();
            pnlMain.Height = ClientRectangle.Height;
            pnlMain.Width = ClientRectangle.Width;

            if (Screen.PrimaryScreen.Bounds.Height >= Screen.PrimaryScreen.Bounds.Width)
            {
                this.pnlExplorer.Dock = System.Windows.Forms.DockStyle.Top;
                this.pnlExplorer.Height = this.pnlSplit.ClientRectangle.Height/2;
            }
            else
            {
                this.pnlExplorer.Dock = System.Windows.Forms.DockStyle.Left;
                this.pnlExplorer.Width = this.pnlSplit.ClientRectangle.Width/2;
            }
            this.ResumeLayout();
        }

        #region TOOL CONTROLS
        /// <summary>
        /// Style buttons act only on a selection; with nothing selected the click does nothing. The
        /// same rule holds for the next three handlers and for the four text color buttons.
        /// </summary>
        private void btnBold_Click(object sender, System.EventArgs e)
        {
            if (richEdit.IsSelected() ) {
                richEdit.ChangeBold();
            }
        }

        private void btnItalic_Click(object sender, System.EventArgs e)
        {
            if (richEdit.IsSelected() ) {
                richEdit.ChangeItalic();
            }
        }

        private void btnUnderline_Click(object sender, System.EventArgs e)
        {
            if (richEdit.IsSelected() ) {
                richEdit.ChangeUnderline();
            }
        }

        private void btnStrikeout_Click(object sender, System.EventArgs e)
        {
            if (richEdit.IsSelected() ) {
                richEdit.ChangeStrikeout();
            }
        }

        private void btnBlue_Click(object sender, System.EventArgs e)
        {
            if (richEdit.IsSelected() ) {
                richEdit.FontColor = InkFontColor.Blue;
            }
        }

        private void btnGreen_Click(object sender, System.EventArgs e)
        {
            if (richEdit.IsSelected() ) {
                richEdit.FontColor = InkFontColor.Green;
            }
        }

        private void btnRed_Click(object sender, System.EventArgs e)
        {
            if (richEdit.IsSelected() ) {
                richEdit.FontColor = InkFontColor.Red;
            }
        }
		
        private void btnBlack_Click(object sender, System.EventArgs e)
        {
            if (richEdit.IsSelected() ) {
                richEdit.FontColor = InkFontColor.Black;
            }
        }


        /// <summary>
        /// Fill buttons set the fill color without any selection check. The applied color is not
        /// always the one in the button's name: the blue button gives Aqua, the green one
        /// LightGreen and the black one LightGray.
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
        /// Removing the fill goes through a separate property, FillColorNone, which is given White.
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
        /// Toggles the voice bar. New, file load and switching to drawing all turn it off again.
        /// </summary>
        private void btnVoice_Click(object sender, System.EventArgs e)
        {
            richEdit.VoiceBar = !richEdit.VoiceBar;
        }


        #endregion
                              

        #region TOOLS CONTROLS
        /// <summary>
        /// Steps up the fixed zoom ladder 50, 75, 90, 100, 110, 125, 150, 200, 300; for example,
        /// 100 becomes 110. At 300 the handler returns without change. A value off the ladder, such
        /// as 80, matches no case and is written back unchanged, so neither zoom button can move
        /// it.
        /// </summary>
        private void btnZoomIn_Click(object sender, System.EventArgs e)
        {
            int zoom = richEdit.Zoom;
            switch ( zoom )
            {
                case 50 : zoom = 75; break;
                case 75 : zoom = 90; break;
                case 90 : zoom = 100; break;
                case 100 : zoom = 110; break;
                case 110 : zoom = 125; break;
                case 125 : zoom = 150; break;
                case 150 : zoom = 200; break;
                case 200 : zoom = 300; break;
                case 300 : return;
            }
            richEdit.Zoom = zoom;
        }

        /// <summary>
        /// Resets to 100% even on a 192 DPI screen, where New and file load start at 75%.
        /// </summary>
        private void btnZoomNo_Click(object sender, System.EventArgs e)
        {
            richEdit.Zoom = 100;
        }

        /// <summary>
        /// Steps down the same ladder that btnZoomIn_Click climbs; for example, 110 becomes 100. At
        /// 50 it stops.
        /// </summary>
        private void btnZoomOut_Click(object sender, System.EventArgs e)
        {
            int zoom = richEdit.Zoom;
            switch ( zoom )
            {
                case 50 : return;
                case 75 : zoom = 50; break;
                case 90 : zoom = 75; break;
                case 100 : zoom = 90; break;
                case 110 : zoom = 100; break;
                case 125 : zoom = 110; break;
                case 150 : zoom = 125; break;
                case 200 : zoom = 150; break;
                case 300 : zoom = 200; break;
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

        #endregion

        #region DRAW CONTROLS

        /// <summary>
        /// Pen color buttons set the color without the selection check that the text color buttons
        /// use.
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

        #endregion

        #region FILEMNG CONTROLS
        /// <summary>
        /// Shows or hides the file list; because pnlEdit is docked to fill, the editor takes over
        /// the freed space. Pushed is flipped separately and stays in step with visibility only
        /// because both start true.
        /// </summary>
        private void btnFileExplorer_Click(object sender, System.EventArgs e)
        {
            if ( !pnlExplorer.Visible )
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
        /// Flips between page wrap and window wrap. The button's Pushed flag is flipped on its own,
        /// so New and FileLoad set Wrap to Window and Pushed to false together to keep them
        /// matched.
        /// </summary>
        private void btnWrapToPage_Click(object sender, System.EventArgs e)
        {
            if ( richEdit.Wrap == WrapMode.Page ) {
                richEdit.Wrap = WrapMode.Window;
            }
            else
            {
                richEdit.Wrap = WrapMode.Page;
            }
            btnWrapToPage.Pushed = !btnWrapToPage.Pushed;
            
        }

        #endregion

        #region Pen Select Mode

        /// <summary>
        /// Pen width is expressed through the editor's bold flag: W1 clears it and W2 sets it.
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
        /// Switches the drawing pointer between selecting and the pen. Pushed is flipped first,
        /// independently of the pointer, and SetAction and btnDraw_Click reset it to false.
        /// </summary>
        private void btnSelect_Click(object sender, System.EventArgs e)
        {
            btnSelect.Pushed = !btnSelect.Pushed;
            if ( richEdit.Pointer == PointerMode.Select )
            { 
                richEdit.Pointer = PointerMode.Pen;
            }
            else
            { 
                richEdit.Pointer = PointerMode.Select;
            }
        }

        #endregion


		#region LIST CONTROLS

        /// <summary>
        /// Acts only while the list is in Details view, so a repeated click does nothing. Both
        /// buttons' Pushed flags are flipped together; since they start opposite, exactly one stays
        /// pushed.
        /// </summary>
        private void btnList_Click(object sender, System.EventArgs e)
        {
			if ( fileManager.List.View == View.Details )
            {
                fileManager.List.View = View.List;
                btnList.Pushed = !btnList.Pushed;
                btnDetails.Pushed = !btnDetails.Pushed;
            }
        }

        private void btnDetails_Click(object sender, System.EventArgs e)
        {
			if ( fileManager.List.View == View.List )
            {
			    fileManager.List.View = View.Details;
                btnList.Pushed = !btnList.Pushed;
                btnDetails.Pushed = !btnDetails.Pushed;
            }
        }


        #endregion

        /// <summary>
        /// Puts the toolbar and editor into one mode in a single step: the editor's action,
        /// m_Action, the three mode buttons, the pointer, the page lines and which tool row is
        /// visible. Smart and Writing differ only in btnSmart's flag. Any other value throws
        /// ArgumentOutOfRangeException; the shown callers pass only Smart.
        /// </summary>
        private void SetAction( ActionMode action )
        {
            pnlToolbar.SuspendLayout();
            richEdit.Action = action;
            switch ( action )
            {
                case ActionMode.Smart :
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
                default: throw new ArgumentOutOfRangeException("Unknown Action Mode.");
            }
            
            pnlToolbar.ResumeLayout();
        }

        /// <summary>
        /// Ignores the click while already in Smart mode. Otherwise it sets most of what
        /// SetAction(Smart) sets, but leaves btnSmart and btnDraw both unpushed and does not touch
        /// btnSelect.
        /// </summary>
        private void btnSmart_Click(object sender, System.EventArgs e)
        {
            if ( m_Action != ActionMode.Smart )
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
        /// Ignores the click while already drawing. Besides showing the drawing row and switching
        /// to the pen with no page lines, it hides the voice bar.
        /// </summary>
        private void btnDraw_Click(object sender, System.EventArgs e)
        {
            if ( m_Action != ActionMode.Drawing )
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

        /// <summary>
        /// Clears the editor for a new note. The prompt is skipped when nothing changed, and No
        /// discards the edits. After clearing, the view is reset as in FileLoad.
        /// Program.CurrentFile is then emptied, so the next save goes through FileSaveAs.
        /// </summary>
        private void btnNew_Click(object sender, System.EventArgs e)
        {
            if ( richEdit.IsModified ) {
				DialogResult result = MessageBox.Show( Consts.sFileWasModified_ToSave, Consts.sAttention, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1 );
                if ( result == DialogResult.Yes ) {
                    // Yes goes through FileSave, so an unnamed note opens the Save As dialog. A
                    // note left modified was not saved, and is kept.
                    btnSave_Click( sender,e);
                    if ( richEdit.IsModified ) {
                        return;
                    }
                }
                else if ( result == DialogResult.Cancel ) {
                    return;
                }
            }
            richEdit.ClearAll();
            richEdit.VoiceBar = false;
            richEdit.Wrap = WrapMode.Window;
            btnWrapToPage.Pushed = false;
            SetAction( ActionMode.Smart );
            if ( CurrentAutoScaleDimensions.Height == 192f ) {
                richEdit.Zoom = 75;
            }
            else {
                richEdit.Zoom = 100;
            }
            // Cleared last, after the view resets, so the new note starts unmodified.
            richEdit.IsModified = false;

            fileManager.SelectCurrentDirectory();

            Program.CurrentFile = string.Empty;
        }

        /// <summary>
        /// Runs after the file list deletes a note. Clearing IsModified first makes btnNew_Click
        /// skip its save prompt, so any unsaved edits are dropped and the editor starts empty.
        /// </summary>
        private void fileManager_FileDeleteNotify(object sender, System.EventArgs e)
        {
            richEdit.IsModified = false;
            btnNew_Click( sender,e);
        }

        #region File Managment
        /// <summary>
        /// Loads a note by full file name into a cleared editor; richEdit.GetFileFormat picks the
        /// format from the name. The view then returns to window wrap, Smart mode and the density's
        /// default zoom.
        /// </summary>
        public void FileLoad(string fname)
        {
            richEdit.ClearAll();
            richEdit.IsModified = false;
            richEdit.ReadFile( fname, richEdit.GetFileFormat( fname ));
            richEdit.VoiceBar = false;
            richEdit.Wrap = WrapMode.Window;
            btnWrapToPage.Pushed = false;
            SetAction( ActionMode.Smart );
            if ( CurrentAutoScaleDimensions.Height == 192f ) {
                richEdit.Zoom = 75;
            }
            else {
                richEdit.Zoom = 100;
            }
            // Cleared again after the view is reset, so the note opens as unmodified.
            richEdit.IsModified = false;
            // Recorded so FileSave writes back to this file.
            Program.CurrentFile = fname;
        }    
        
        /// <summary>
        /// Handles three cases. A modified note with a name is written to that name. A note with no
        /// name always goes to FileSaveAs, modified or not. An unmodified named note is left alone.
        /// The editor is held in Smart mode for the write and its previous mode is restored
        /// afterwards, the same way callbackSaveFile writes.
        /// </summary>
        public void FileSave()
        {
            if ( richEdit.IsModified && Program.CurrentFile != string.Empty ) 
            {
                ActionMode action = richEdit.Action;
                richEdit.Action = ActionMode.Smart;
                richEdit.WriteFileAs( Program.CurrentFile, richEdit.GetFileFormat( Program.CurrentFile ));
                richEdit.Action = action;
                richEdit.IsModified = false;
            }
            else if ( Program.CurrentFile == string.Empty ) 
            {
                FileSaveAs();
            }
        }

        /// <summary>
        /// Opens SaveBox with a default name and hands it callbackSaveFile. Only when the dialog
        /// returns OK is the file list refilled, so the new note shows up.
        /// </summary>
        private void FileSaveAs()
        {
			SaveBox frmSaveBox = new SaveBox( Program.frmMain, Consts.sNewFileName, "", new ActionDelegateSave( callbackSaveFile ) );
            if ( frmSaveBox.ShowDialog() == DialogResult.OK ) {
                fileManager.FillList();
            }

        }

        /// <summary>
        /// Asks the same save question as btnNew_Click before another note replaces the current
        /// one.
        /// </summary>
        private void fileManager_FileLoadNotify(object sender, System.EventArgs e)
        {
            if ( richEdit.IsModified ) {
				DialogResult result = MessageBox.Show( Consts.sFileWasModified_ToSave, Consts.sAttention, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1 );
                if ( result == DialogResult.Yes ) {
                    btnSave_Click( sender,e);
                    if ( richEdit.IsModified ) {
                        return;
                    }
                }
                else if ( result == DialogResult.Cancel ) {
                    return;
                }
            }
            // For this event the sender is the path of the chosen note without its extension, not a
            // control.
            FileLoad((string)sender + File2.PWIEXT);
        }

        /// <summary>
        /// Writes the note under a name entered in SaveBox and reports whether it did. A name whose
        /// part before the extension is empty, such as ".txt", returns false at once. The name is
        /// joined to fileManager.path by plain concatenation, so that path is expected to end with
        /// a directory separator.
        /// </summary>
        public bool callbackSaveFile( string name )
        {
            string fn = System.IO.Path.GetFileNameWithoutExtension(name);
            if ( fn == string.Empty ) {
                return false;
            }
            if (name != String.Empty) 
            {
                name = fileManager.path + name;
                // An existing file is deleted before the write, and only after a Yes; the default
                // button is No. If the delete fails, a message is shown and false is returned,
                // leaving both the old file and the note unchanged.
                if (File.Exists(name)) {
                    if ( MessageBox.Show( Consts.sFileExists_OverwriteIt, Consts.sAttention, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 ) == DialogResult.Yes ) {
                        try 
                        {
                            File.Delete(name);
                        }
                        catch (Exception) 
                        {
                            MessageBox.Show( Consts.sCantOverwriteFile, Consts.sWarning, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1 );
                            return false;
                        }
                    }
                    else { 
                        return false;
                    }
                }
                // Writes in Smart mode, the same way FileSave does. On success the note is
                // unmodified and Program.CurrentFile names the new file, so later saves go
                // straight to it.
                ActionMode mode = richEdit.Action;
                richEdit.Action = ActionMode.Smart;
                richEdit.WriteFileAs( name, richEdit.GetFileFormat( name ));
                richEdit.Action = mode;
                richEdit.IsModified = false;
                Program.CurrentFile = name;
                return true;
            } else {
                MessageBox.Show( Consts.sFileNameCantBeEmpty, Consts.sAttention, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1 );
                return false;
            }
        }

        #endregion


        #region File Menu Actions
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            FileSave();
        }

        private void btnSaveAs_Click(object sender, System.EventArgs e)
        {
            FileSaveAs();
        }


        #endregion

        #region Main Menu Actions
        /// <summary>
        /// Exit asks the same question as New, but Yes opens the Save As dialog directly, even for
        /// a note that already has a name. If the note is still modified afterwards, for example
        /// after the dialog was cancelled, the app stays open.
        /// </summary>
        private void mnuExit_Click(object sender, System.EventArgs e)
        {
            if ( richEdit.IsModified ) {
				DialogResult result = MessageBox.Show( Consts.sFileWasModified_ToSave, Consts.sAttention, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question,MessageBoxDefaultButton.Button1 );
                if ( result == DialogResult.Yes ) {
                    FileSaveAs();
                    if ( richEdit.IsModified ) {
                        return;
                    }
                }
                else if ( result == DialogResult.Cancel ) {
                    return;
                }
            }
            Application.Exit();
            
        }

        /// <summary>
        /// Closing the window asks the same question. Cancel sets e.Cancel to keep the form open,
        /// and No lets it close with the edits dropped.
        /// </summary>
        private void frmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if ( richEdit.IsModified ) {
				DialogResult result = MessageBox.Show( Consts.sFileWasModified_ToSave, Consts.sAttention, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question,MessageBoxDefaultButton.Button1 );
                if ( result == DialogResult.Yes ) {
                    btnSave_Click(sender,e);
                    // A note that is still modified was not saved, so the form stays open.
                    e.Cancel = richEdit.IsModified;
                }
                else if ( result == DialogResult.Cancel ) {
                    e.Cancel = true;
                }
            }

        }


        #endregion

        /// <summary>
        /// Home folder kept in Settings under the key DefaultRootFolder. Each read and write goes
        /// through a new Settings object, and an absent value reads as an empty string.
        /// </summary>
        public string DefaultRootFolder
        {
            get {
                Settings settings = new Settings();
                return settings.GetSetting( "DefaultRootFolder", string.Empty );
            }
            set {
                Settings settings = new Settings();
                settings.PutSetting( "DefaultRootFolder", value );
            }
        }

        /// <summary>
        /// Stores the folder now shown as home, after confirmation; if it already equals the stored
        /// value, only a notice is shown. The comparison is plain string equality, so the same
        /// folder spelled differently counts as a new one.
        /// </summary>
        private void mnuSetHome_Click(object sender, System.EventArgs e)
        {
            string path = this.DefaultRootFolder; 
            if ( path == fileManager.path )
            {
                MessageBox.Show( Consts.sCurrentFolderIsRoot );
                return;
            }
            DialogResult result = MessageBox.Show( Consts.sSetCurrentFolderAsRoot + fileManager.path + " ?", Consts.sAttention, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1 );

            if ( result == DialogResult.OK ) {
                this.DefaultRootFolder = fileManager.path;
            }
        }

        /// <summary>
        /// Returns the file list to the home folder. If none is stored, it falls back to the root
        /// and stores it, the same way mainForm_Load does.
        /// </summary>
        private void mnuGoHome_Click(object sender, System.EventArgs e)
        {
            string path = this.DefaultRootFolder; 

            if (path == string.Empty ) {
                path = Path.DirectorySeparatorChar.ToString();

                this.DefaultRootFolder = path;
            }

            fileManager.path = path;
            fileManager.Load();
        }

        private void mnuSite_Click(object sender, System.EventArgs e)
        {
            OpenAddress( Consts.sHomeSite );
        }

        private void mnuSiteFAQ_Click(object sender, System.EventArgs e)
        {
            OpenAddress( Consts.sHomeSiteFAQ );
        }

        private void OpenAddress( string address )
        {
            // Mono's shell execute finds xdg-open but never starts it, so off the device the address
            // goes to xdg-open itself, which hands it to the desktop's browser.
            if ( Environment.OSVersion.Platform == PlatformID.Unix ) {
                System.Diagnostics.Process.Start( "xdg-open", address );
            }
            else {
                // On the device the address itself is passed as the file to start, with empty
                // arguments, so the shell opens it with its registered handler.
                System.Diagnostics.Process.Start( address,"" );
            }
        }

    }
}
