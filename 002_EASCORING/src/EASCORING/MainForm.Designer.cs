using ObnoMex;

namespace EASCORING
{
	partial class MainForm
	{
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			MelvoVik.NameTagState nameTagState1 = new MelvoVik.NameTagState();
			MelvoVik.NameTagState nameTagState2 = new MelvoVik.NameTagState();
			MelvoVik.NameTagState nameTagState3 = new MelvoVik.NameTagState();
			this.menuStrip = new System.Windows.Forms.MenuStrip();
			this.menuScore = new System.Windows.Forms.ToolStripMenuItem();
			this.menuDoTest = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOpenFile = new System.Windows.Forms.ToolStripMenuItem();
			this.menuExport = new System.Windows.Forms.ToolStripMenuItem();
			this.menuQnA = new System.Windows.Forms.ToolStripMenuItem();
			this.menuUpdate = new System.Windows.Forms.ToolStripMenuItem();
			this.menuHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.menuAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.resultView = new MelvoVik.BufferedTreeView();
			this.nodeImageList = new System.Windows.Forms.ImageList(this.components);
			this.commentPanel = new System.Windows.Forms.Panel();
			this.commentView = new System.Windows.Forms.WebBrowser();
			this.panelProgress = new System.Windows.Forms.Panel();
			this.lblWarningComment = new System.Windows.Forms.Label();
			this.lblProgress = new System.Windows.Forms.Label();
			this.indicatorImage = new System.Windows.Forms.PictureBox();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.panelUpdate = new System.Windows.Forms.Panel();
			this.btnWarningClose = new System.Windows.Forms.Button();
			this.btnUpdate = new System.Windows.Forms.Button();
			this.lblUpdateDesc = new System.Windows.Forms.Label();
			this.warningPicture = new System.Windows.Forms.PictureBox();
			this.backgroundChecker = new System.ComponentModel.BackgroundWorker();
			this.panelWarning = new System.Windows.Forms.Panel();
			this.lblWarning = new System.Windows.Forms.Label();
			this.picWarning = new System.Windows.Forms.PictureBox();
			this.iconList = new System.Windows.Forms.ImageList(this.components);
			this.mainSplitContainer = new System.Windows.Forms.SplitContainer();
			this.InfoPanel = new System.Windows.Forms.Panel();
			this.panelReport = new System.Windows.Forms.Panel();
			this.lblReportComment = new System.Windows.Forms.Label();
			this.picWait = new System.Windows.Forms.PictureBox();
			this.NameTagFlowPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.examInfoPanel = new System.Windows.Forms.Panel();
			this.resultPicture = new System.Windows.Forms.PictureBox();
			this.lblScore = new System.Windows.Forms.Label();
			this.lblSourceName = new System.Windows.Forms.Label();
			this.lblFilename = new System.Windows.Forms.Label();
			this.rightShadow = new MelvoVik.TransparentPanel();
			this.NameTagReference = new MelvoVik.NameTag();
			this.disablePanel = new MelvoVik.TransparentPanel();
			this.mainShadowPanel = new MelvoVik.TransparentPanel();
			this.infoPanelShadow = new MelvoVik.TransparentPanel();
			this.resultPanelShadow = new MelvoVik.TransparentPanel();
			this.panelDoTest = new System.Windows.Forms.Panel();
			this.label4 = new System.Windows.Forms.Label();
			this.lstExam = new System.Windows.Forms.ListBox();
			this.btnExamClose = new System.Windows.Forms.Button();
			this.btnExamStart = new System.Windows.Forms.Button();
			this.numericTime = new System.Windows.Forms.NumericUpDown();
			this.panelTitle = new System.Windows.Forms.Panel();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.radioAccess = new System.Windows.Forms.RadioButton();
			this.radioExcel = new System.Windows.Forms.RadioButton();
			this.lblRunComment = new System.Windows.Forms.Label();
			this.panelExam = new System.Windows.Forms.Panel();
			this.label5 = new System.Windows.Forms.Label();
			this.lblTimeComment = new System.Windows.Forms.Label();
			this.picExam = new System.Windows.Forms.PictureBox();
			this.panelAccdb = new System.Windows.Forms.Panel();
			this.btnDownloadAccdb = new System.Windows.Forms.Button();
			this.label6 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.panelAccdb12 = new System.Windows.Forms.Panel();
			this.btnAccdbDown = new System.Windows.Forms.Button();
			this.label7 = new System.Windows.Forms.Label();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.panelForceCheck = new System.Windows.Forms.Panel();
			this.lstSource = new System.Windows.Forms.ListBox();
			this.btnCloseForce = new System.Windows.Forms.Button();
			this.btnCheckForce = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label10 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.radioAccessForce = new System.Windows.Forms.RadioButton();
			this.radioExcelForce = new System.Windows.Forms.RadioButton();
			this.label12 = new System.Windows.Forms.Label();
			this.forceChecker = new System.ComponentModel.BackgroundWorker();
			this.menuStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.commentPanel.SuspendLayout();
			this.panelProgress.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.indicatorImage)).BeginInit();
			this.panelUpdate.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.warningPicture)).BeginInit();
			this.panelWarning.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picWarning)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mainSplitContainer)).BeginInit();
			this.mainSplitContainer.Panel1.SuspendLayout();
			this.mainSplitContainer.Panel2.SuspendLayout();
			this.mainSplitContainer.SuspendLayout();
			this.InfoPanel.SuspendLayout();
			this.panelReport.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picWait)).BeginInit();
			this.examInfoPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.resultPicture)).BeginInit();
			this.panelDoTest.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericTime)).BeginInit();
			this.panelTitle.SuspendLayout();
			this.panelExam.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picExam)).BeginInit();
			this.panelAccdb.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.panelAccdb12.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.panelForceCheck.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip
			// 
			this.menuStrip.BackgroundImage = global::EASCORING.Properties.Resources.toolbar_bg;
			this.menuStrip.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.menuStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
			this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuScore,
			this.menuDoTest,
			this.menuOpenFile,
			this.menuExport,
			this.menuQnA,
			this.menuUpdate,
			this.menuHelp,
			this.menuAbout});
			this.menuStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.menuStrip.Location = new System.Drawing.Point(0, 0);
			this.menuStrip.Name = DialogContext.CheckQueue(8258);
			this.menuStrip.Padding = new System.Windows.Forms.Padding(6, 2, 0, 5);
			this.menuStrip.ShowItemToolTips = true;
			this.menuStrip.Size = new System.Drawing.Size(640, 58);
			this.menuStrip.TabIndex = 1;
			this.menuStrip.Text = DialogContext.CheckQueue(8277);
			// 
			// menuScore
			// 
			this.menuScore.Image = global::EASCORING.Properties.Resources.icon;
			this.menuScore.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.menuScore.Name = DialogContext.CheckQueue(8288);
			this.menuScore.Size = new System.Drawing.Size(67, 51);
			this.menuScore.Text = DialogContext.CheckQueue(4848);
			this.menuScore.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.menuScore.ToolTipText = DialogContext.CheckQueue(8307);
			this.menuScore.Click += new System.EventHandler(this.OpenFile);
			// 
			// menuDoTest
			// 
			this.menuDoTest.Image = global::EASCORING.Properties.Resources.test;
			this.menuDoTest.Name = DialogContext.CheckQueue(8352);
			this.menuDoTest.Size = new System.Drawing.Size(67, 51);
			this.menuDoTest.Text = DialogContext.CheckQueue(8144);
			this.menuDoTest.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.menuDoTest.Click += new System.EventHandler(this.ShowExamPanel);
			// 
			// menuOpenFile
			// 
			this.menuOpenFile.Image = ((System.Drawing.Image)(resources.GetObject(DialogContext.CheckQueue(8373))));
			this.menuOpenFile.Name = DialogContext.CheckQueue(8410);
			this.menuOpenFile.Size = new System.Drawing.Size(71, 51);
			this.menuOpenFile.Text = DialogContext.CheckQueue(8435);
			this.menuOpenFile.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.menuOpenFile.ToolTipText = DialogContext.CheckQueue(8446);
			this.menuOpenFile.Visible = false;
			this.menuOpenFile.Click += new System.EventHandler(this.OpenTargetFile);
			// 
			// menuExport
			// 
			this.menuExport.Image = global::EASCORING.Properties.Resources.save_as;
			this.menuExport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.menuExport.Name = DialogContext.CheckQueue(8483);
			this.menuExport.Size = new System.Drawing.Size(67, 51);
			this.menuExport.Text = DialogContext.CheckQueue(8504);
			this.menuExport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.menuExport.ToolTipText = DialogContext.CheckQueue(8513);
			this.menuExport.Visible = false;
			this.menuExport.Click += new System.EventHandler(this.DoExport);
			// 
			// menuQnA
			// 
			this.menuQnA.Image = global::EASCORING.Properties.Resources.qnaico;
			this.menuQnA.Name = DialogContext.CheckQueue(8548);
			this.menuQnA.Size = new System.Drawing.Size(83, 51);
			this.menuQnA.Text = DialogContext.CheckQueue(8563);
			this.menuQnA.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.menuQnA.Click += new System.EventHandler(this.GoQnA);
			// 
			// menuUpdate
			// 
			this.menuUpdate.Image = global::EASCORING.Properties.Resources.gilbutupdate;
			this.menuUpdate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.menuUpdate.Name = DialogContext.CheckQueue(8576);
			this.menuUpdate.Size = new System.Drawing.Size(67, 51);
			this.menuUpdate.Text = DialogContext.CheckQueue(8597);
			this.menuUpdate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.menuUpdate.ToolTipText = DialogContext.CheckQueue(8606);
			this.menuUpdate.Click += new System.EventHandler(this.UpdateLatestFiles);
			// 
			// menuHelp
			// 
			this.menuHelp.Image = global::EASCORING.Properties.Resources.help;
			this.menuHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.menuHelp.Name = DialogContext.CheckQueue(8641);
			this.menuHelp.Size = new System.Drawing.Size(55, 51);
			this.menuHelp.Text = DialogContext.CheckQueue(8246);
			this.menuHelp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.menuHelp.ToolTipText = DialogContext.CheckQueue(8658);
			this.menuHelp.Click += new System.EventHandler(this.ShowHelp);
			// 
			// menuAbout
			// 
			this.menuAbout.Font = new System.Drawing.Font(DialogContext.CheckQueue(8691), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.menuAbout.Image = global::EASCORING.Properties.Resources.information;
			this.menuAbout.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.menuAbout.Name = DialogContext.CheckQueue(8702);
			this.menuAbout.Size = new System.Drawing.Size(95, 51);
			this.menuAbout.Text = DialogContext.CheckQueue(2921);
			this.menuAbout.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.menuAbout.ToolTipText = DialogContext.CheckQueue(8721);
			this.menuAbout.Click += new System.EventHandler(this.ShowAbout);
			// 
			// splitContainer
			// 
			this.splitContainer.BackColor = System.Drawing.Color.White;
			this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.splitContainer.Location = new System.Drawing.Point(0, 0);
			this.splitContainer.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
			this.splitContainer.Name = DialogContext.CheckQueue(8752);
			this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer.Panel1
			// 
			this.splitContainer.Panel1.Controls.Add(this.resultView);
			this.splitContainer.Panel1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
			// 
			// splitContainer.Panel2
			// 
			this.splitContainer.Panel2.Controls.Add(this.commentPanel);
			this.splitContainer.Panel2.Padding = new System.Windows.Forms.Padding(2, 2, 8, 8);
			this.splitContainer.Size = new System.Drawing.Size(391, 582);
			this.splitContainer.SplitterDistance = 436;
			this.splitContainer.SplitterWidth = 2;
			this.splitContainer.TabIndex = 2;
			// 
			// resultView
			// 
			this.resultView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.resultView.BackColor = System.Drawing.Color.White;
			this.resultView.Font = new System.Drawing.Font(DialogContext.CheckQueue(8781), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.resultView.ImageIndex = 0;
			this.resultView.ImageList = this.nodeImageList;
			this.resultView.Indent = 32;
			this.resultView.ItemHeight = 26;
			this.resultView.Location = new System.Drawing.Point(3, 11);
			this.resultView.Margin = new System.Windows.Forms.Padding(5, 0, 5, 3);
			this.resultView.Name = DialogContext.CheckQueue(8786);
			this.resultView.SelectedImageIndex = 0;
			this.resultView.ShowRootLines = false;
			this.resultView.Size = new System.Drawing.Size(379, 420);
			this.resultView.TabIndex = 0;
			this.resultView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.SelectResultItem);
			// 
			// nodeImageList
			// 
			this.nodeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(DialogContext.CheckQueue(8807))));
			this.nodeImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.nodeImageList.Images.SetKeyName(0, DialogContext.CheckQueue(8858));
			this.nodeImageList.Images.SetKeyName(1, DialogContext.CheckQueue(8881));
			this.nodeImageList.Images.SetKeyName(2, DialogContext.CheckQueue(8906));
			this.nodeImageList.Images.SetKeyName(3, DialogContext.CheckQueue(8935));
			this.nodeImageList.Images.SetKeyName(4, DialogContext.CheckQueue(8974));
			this.nodeImageList.Images.SetKeyName(5, DialogContext.CheckQueue(9017));
			this.nodeImageList.Images.SetKeyName(6, DialogContext.CheckQueue(9064));
			this.nodeImageList.Images.SetKeyName(7, DialogContext.CheckQueue(9115));
			this.nodeImageList.Images.SetKeyName(8, DialogContext.CheckQueue(9142));
			this.nodeImageList.Images.SetKeyName(9, DialogContext.CheckQueue(9165));
			this.nodeImageList.Images.SetKeyName(10, DialogContext.CheckQueue(9220));
			this.nodeImageList.Images.SetKeyName(11, DialogContext.CheckQueue(9279));
			this.nodeImageList.Images.SetKeyName(12, DialogContext.CheckQueue(9326));
			// 
			// commentPanel
			// 
			this.commentPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.commentPanel.Controls.Add(this.commentView);
			this.commentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.commentPanel.Location = new System.Drawing.Point(2, 2);
			this.commentPanel.Name = DialogContext.CheckQueue(9377);
			this.commentPanel.Size = new System.Drawing.Size(381, 134);
			this.commentPanel.TabIndex = 0;
			// 
			// commentView
			// 
			this.commentView.AllowWebBrowserDrop = false;
			this.commentView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.commentView.Location = new System.Drawing.Point(0, 0);
			this.commentView.MinimumSize = new System.Drawing.Size(20, 20);
			this.commentView.Name = DialogContext.CheckQueue(9402);
			this.commentView.ScrollBarsEnabled = false;
			this.commentView.Size = new System.Drawing.Size(379, 132);
			this.commentView.TabIndex = 1;
			this.commentView.WebBrowserShortcutsEnabled = false;
			// 
			// panelProgress
			// 
			this.panelProgress.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.panelProgress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelProgress.Controls.Add(this.lblWarningComment);
			this.panelProgress.Controls.Add(this.lblProgress);
			this.panelProgress.Controls.Add(this.indicatorImage);
			this.panelProgress.Controls.Add(this.progressBar);
			this.panelProgress.Location = new System.Drawing.Point(100, 274);
			this.panelProgress.Name = DialogContext.CheckQueue(9425);
			this.panelProgress.Padding = new System.Windows.Forms.Padding(8);
			this.panelProgress.Size = new System.Drawing.Size(440, 92);
			this.panelProgress.TabIndex = 3;
			this.panelProgress.Visible = false;
			// 
			// lblWarningComment
			// 
			this.lblWarningComment.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(230)))), ((int)(((byte)(240)))));
			this.lblWarningComment.Font = new System.Drawing.Font(DialogContext.CheckQueue(8781), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.lblWarningComment.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(96)))), ((int)(((byte)(96)))), ((int)(((byte)(96)))));
			this.lblWarningComment.Location = new System.Drawing.Point(-1, 69);
			this.lblWarningComment.Name = DialogContext.CheckQueue(9452);
			this.lblWarningComment.Size = new System.Drawing.Size(440, 22);
			this.lblWarningComment.TabIndex = 3;
			this.lblWarningComment.Text = DialogContext.CheckQueue(9487);
			this.lblWarningComment.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblProgress
			// 
			this.lblProgress.Location = new System.Drawing.Point(74, 11);
			this.lblProgress.Name = DialogContext.CheckQueue(9572);
			this.lblProgress.Size = new System.Drawing.Size(353, 28);
			this.lblProgress.TabIndex = 2;
			this.lblProgress.Text = DialogContext.CheckQueue(3439);
			this.lblProgress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// indicatorImage
			// 
			this.indicatorImage.Image = global::EASCORING.Properties.Resources.indicator50_50;
			this.indicatorImage.Location = new System.Drawing.Point(11, 11);
			this.indicatorImage.Margin = new System.Windows.Forms.Padding(4, 4, 8, 4);
			this.indicatorImage.Name = DialogContext.CheckQueue(9595);
			this.indicatorImage.Size = new System.Drawing.Size(50, 50);
			this.indicatorImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.indicatorImage.TabIndex = 1;
			this.indicatorImage.TabStop = false;
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(74, 42);
			this.progressBar.MarqueeAnimationSpeed = 0;
			this.progressBar.Maximum = 10000;
			this.progressBar.Name = DialogContext.CheckQueue(9624);
			this.progressBar.Size = new System.Drawing.Size(353, 17);
			this.progressBar.Step = 100;
			this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			this.progressBar.TabIndex = 0;
			// 
			// panelUpdate
			// 
			this.panelUpdate.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.panelUpdate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelUpdate.Controls.Add(this.btnWarningClose);
			this.panelUpdate.Controls.Add(this.btnUpdate);
			this.panelUpdate.Controls.Add(this.lblUpdateDesc);
			this.panelUpdate.Controls.Add(this.warningPicture);
			this.panelUpdate.Location = new System.Drawing.Point(100, 276);
			this.panelUpdate.Name = DialogContext.CheckQueue(9647);
			this.panelUpdate.Padding = new System.Windows.Forms.Padding(8);
			this.panelUpdate.Size = new System.Drawing.Size(440, 88);
			this.panelUpdate.TabIndex = 4;
			this.panelUpdate.Visible = false;
			// 
			// btnWarningClose
			// 
			this.btnWarningClose.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.btnWarningClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnWarningClose.Location = new System.Drawing.Point(348, 53);
			this.btnWarningClose.Margin = new System.Windows.Forms.Padding(0);
			this.btnWarningClose.Name = DialogContext.CheckQueue(9670);
			this.btnWarningClose.Size = new System.Drawing.Size(79, 22);
			this.btnWarningClose.TabIndex = 4;
			this.btnWarningClose.TabStop = false;
			this.btnWarningClose.Text = DialogContext.CheckQueue(9701);
			this.btnWarningClose.UseVisualStyleBackColor = true;
			this.btnWarningClose.Click += new System.EventHandler(this.CloseApplication);
			// 
			// btnUpdate
			// 
			this.btnUpdate.BackColor = System.Drawing.Color.White;
			this.btnUpdate.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
			this.btnUpdate.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.btnUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnUpdate.Location = new System.Drawing.Point(266, 53);
			this.btnUpdate.Name = DialogContext.CheckQueue(9706);
			this.btnUpdate.Size = new System.Drawing.Size(79, 22);
			this.btnUpdate.TabIndex = 3;
			this.btnUpdate.TabStop = false;
			this.btnUpdate.Text = DialogContext.CheckQueue(8597);
			this.btnUpdate.UseVisualStyleBackColor = false;
			this.btnUpdate.Click += new System.EventHandler(this.UpdateServicePack);
			// 
			// lblUpdateDesc
			// 
			this.lblUpdateDesc.Location = new System.Drawing.Point(85, 13);
			this.lblUpdateDesc.Name = DialogContext.CheckQueue(9725);
			this.lblUpdateDesc.Size = new System.Drawing.Size(342, 39);
			this.lblUpdateDesc.TabIndex = 2;
			this.lblUpdateDesc.Text = DialogContext.CheckQueue(9752);
			this.lblUpdateDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// warningPicture
			// 
			this.warningPicture.Image = global::EASCORING.Properties.Resources.warning;
			this.warningPicture.Location = new System.Drawing.Point(13, 13);
			this.warningPicture.Margin = new System.Windows.Forms.Padding(4, 4, 8, 4);
			this.warningPicture.Name = DialogContext.CheckQueue(9960);
			this.warningPicture.Size = new System.Drawing.Size(62, 62);
			this.warningPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.warningPicture.TabIndex = 1;
			this.warningPicture.TabStop = false;
			// 
			// backgroundChecker
			// 
			this.backgroundChecker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.checkOnBackground);
			this.backgroundChecker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.checkEnd);
			// 
			// panelWarning
			// 
			this.panelWarning.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.panelWarning.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelWarning.Controls.Add(this.lblWarning);
			this.panelWarning.Controls.Add(this.picWarning);
			this.panelWarning.Location = new System.Drawing.Point(100, 283);
			this.panelWarning.Name = DialogContext.CheckQueue(9989);
			this.panelWarning.Padding = new System.Windows.Forms.Padding(8);
			this.panelWarning.Size = new System.Drawing.Size(440, 74);
			this.panelWarning.TabIndex = 5;
			this.panelWarning.Visible = false;
			// 
			// lblWarning
			// 
			this.lblWarning.Location = new System.Drawing.Point(72, 12);
			this.lblWarning.Name = DialogContext.CheckQueue(10014);
			this.lblWarning.Size = new System.Drawing.Size(355, 48);
			this.lblWarning.TabIndex = 2;
			this.lblWarning.Text = DialogContext.CheckQueue(5191);
			this.lblWarning.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// picWarning
			// 
			this.picWarning.Image = global::EASCORING.Properties.Resources.warning;
			this.picWarning.Location = new System.Drawing.Point(12, 12);
			this.picWarning.Margin = new System.Windows.Forms.Padding(4, 4, 8, 4);
			this.picWarning.Name = DialogContext.CheckQueue(10035);
			this.picWarning.Size = new System.Drawing.Size(48, 48);
			this.picWarning.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picWarning.TabIndex = 1;
			this.picWarning.TabStop = false;
			// 
			// iconList
			// 
			this.iconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(DialogContext.CheckQueue(10056))));
			this.iconList.TransparentColor = System.Drawing.Color.Transparent;
			this.iconList.Images.SetKeyName(0, DialogContext.CheckQueue(8881));
			this.iconList.Images.SetKeyName(1, DialogContext.CheckQueue(8858));
			// 
			// mainSplitContainer
			// 
			this.mainSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.mainSplitContainer.IsSplitterFixed = true;
			this.mainSplitContainer.Location = new System.Drawing.Point(0, 58);
			this.mainSplitContainer.Name = DialogContext.CheckQueue(10097);
			// 
			// mainSplitContainer.Panel1
			// 
			this.mainSplitContainer.Panel1.Controls.Add(this.InfoPanel);
			this.mainSplitContainer.Panel1.Controls.Add(this.rightShadow);
			// 
			// mainSplitContainer.Panel2
			// 
			this.mainSplitContainer.Panel2.Controls.Add(this.splitContainer);
			this.mainSplitContainer.Size = new System.Drawing.Size(640, 582);
			this.mainSplitContainer.SplitterDistance = 248;
			this.mainSplitContainer.SplitterWidth = 1;
			this.mainSplitContainer.TabIndex = 6;
			this.mainSplitContainer.TabStop = false;
			this.mainSplitContainer.Visible = false;
			// 
			// InfoPanel
			// 
			this.InfoPanel.Controls.Add(this.panelReport);
			this.InfoPanel.Controls.Add(this.NameTagFlowPanel);
			this.InfoPanel.Controls.Add(this.examInfoPanel);
			this.InfoPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.InfoPanel.Location = new System.Drawing.Point(0, 0);
			this.InfoPanel.Name = DialogContext.CheckQueue(10134);
			this.InfoPanel.Padding = new System.Windows.Forms.Padding(4, 6, 4, 4);
			this.InfoPanel.Size = new System.Drawing.Size(240, 582);
			this.InfoPanel.TabIndex = 0;
			// 
			// panelReport
			// 
			this.panelReport.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.panelReport.Controls.Add(this.lblReportComment);
			this.panelReport.Controls.Add(this.picWait);
			this.panelReport.Location = new System.Drawing.Point(7, 554);
			this.panelReport.Name = DialogContext.CheckQueue(10153);
			this.panelReport.Size = new System.Drawing.Size(226, 21);
			this.panelReport.TabIndex = 2;
			this.panelReport.Visible = false;
			// 
			// lblReportComment
			// 
			this.lblReportComment.Font = new System.Drawing.Font(DialogContext.CheckQueue(8781), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.lblReportComment.ForeColor = System.Drawing.Color.DimGray;
			this.lblReportComment.Location = new System.Drawing.Point(26, 0);
			this.lblReportComment.Name = DialogContext.CheckQueue(10176);
			this.lblReportComment.Size = new System.Drawing.Size(201, 21);
			this.lblReportComment.TabIndex = 1;
			this.lblReportComment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// picWait
			// 
			this.picWait.Image = global::EASCORING.Properties.Resources.indicator50_50;
			this.picWait.Location = new System.Drawing.Point(4, 2);
			this.picWait.Name = DialogContext.CheckQueue(10209);
			this.picWait.Size = new System.Drawing.Size(16, 16);
			this.picWait.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picWait.TabIndex = 0;
			this.picWait.TabStop = false;
			// 
			// NameTagFlowPanel
			// 
			this.NameTagFlowPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.NameTagFlowPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.NameTagFlowPanel.Location = new System.Drawing.Point(7, 119);
			this.NameTagFlowPanel.Name = DialogContext.CheckQueue(10224);
			this.NameTagFlowPanel.Size = new System.Drawing.Size(226, 429);
			this.NameTagFlowPanel.TabIndex = 1;
			// 
			// examInfoPanel
			// 
			this.examInfoPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.examInfoPanel.Controls.Add(this.resultPicture);
			this.examInfoPanel.Controls.Add(this.lblScore);
			this.examInfoPanel.Controls.Add(this.lblSourceName);
			this.examInfoPanel.Controls.Add(this.lblFilename);
			this.examInfoPanel.Location = new System.Drawing.Point(7, 9);
			this.examInfoPanel.Name = DialogContext.CheckQueue(10257);
			this.examInfoPanel.Size = new System.Drawing.Size(226, 104);
			this.examInfoPanel.TabIndex = 0;
			// 
			// resultPicture
			// 
			this.resultPicture.Image = global::EASCORING.Properties.Resources.failed;
			this.resultPicture.Location = new System.Drawing.Point(121, 52);
			this.resultPicture.Name = DialogContext.CheckQueue(10284);
			this.resultPicture.Size = new System.Drawing.Size(101, 47);
			this.resultPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.resultPicture.TabIndex = 3;
			this.resultPicture.TabStop = false;
			// 
			// lblScore
			// 
			this.lblScore.BackColor = System.Drawing.Color.White;
			this.lblScore.Font = new System.Drawing.Font(DialogContext.CheckQueue(10311), 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.lblScore.Location = new System.Drawing.Point(4, 52);
			this.lblScore.Margin = new System.Windows.Forms.Padding(4);
			this.lblScore.Name = DialogContext.CheckQueue(10318);
			this.lblScore.Size = new System.Drawing.Size(110, 47);
			this.lblScore.TabIndex = 2;
			this.lblScore.Text = DialogContext.CheckQueue(10335);
			this.lblScore.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblSourceName
			// 
			this.lblSourceName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
			this.lblSourceName.Location = new System.Drawing.Point(0, 26);
			this.lblSourceName.Margin = new System.Windows.Forms.Padding(0);
			this.lblSourceName.Name = DialogContext.CheckQueue(10344);
			this.lblSourceName.Padding = new System.Windows.Forms.Padding(4);
			this.lblSourceName.Size = new System.Drawing.Size(224, 22);
			this.lblSourceName.TabIndex = 1;
			this.lblSourceName.Text = DialogContext.CheckQueue(10371);
			this.lblSourceName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblFilename
			// 
			this.lblFilename.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(230)))), ((int)(((byte)(240)))));
			this.lblFilename.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblFilename.Font = new System.Drawing.Font(DialogContext.CheckQueue(8781), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.lblFilename.Location = new System.Drawing.Point(0, 0);
			this.lblFilename.Margin = new System.Windows.Forms.Padding(0);
			this.lblFilename.Name = DialogContext.CheckQueue(10402);
			this.lblFilename.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
			this.lblFilename.Size = new System.Drawing.Size(224, 26);
			this.lblFilename.TabIndex = 0;
			this.lblFilename.Text = DialogContext.CheckQueue(10425);
			this.lblFilename.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rightShadow
			// 
			this.rightShadow.BackColor = System.Drawing.Color.Transparent;
			this.rightShadow.BackImage = global::EASCORING.Properties.Resources.shadow_right;
			this.rightShadow.Dock = System.Windows.Forms.DockStyle.Right;
			this.rightShadow.FillColor = System.Drawing.Color.Transparent;
			this.rightShadow.Location = new System.Drawing.Point(240, 0);
			this.rightShadow.Name = DialogContext.CheckQueue(10450);
			this.rightShadow.Opacity = 70;
			this.rightShadow.Padding = new System.Windows.Forms.Padding(0, 0, 4, 0);
			this.rightShadow.Size = new System.Drawing.Size(8, 582);
			this.rightShadow.TabIndex = 8;
			this.rightShadow.TranspKey = System.Drawing.Color.White;
			// 
			// NameTagReference
			// 
			this.NameTagReference.BackColor = System.Drawing.Color.White;
			this.NameTagReference.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.NameTagReference.Comment = DialogContext.CheckQueue(10473);
			nameTagState1.ArrowColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			nameTagState1.ArrowOpcaity = 1F;
			nameTagState1.CommentBackColor = System.Drawing.Color.White;
			nameTagState1.CommentFont = new System.Drawing.Font(DialogContext.CheckQueue(10484), 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			nameTagState1.CommentForeColor = System.Drawing.Color.Black;
			nameTagState1.CommentPadding = new System.Windows.Forms.Padding(3);
			nameTagState1.NameTagBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(230)))), ((int)(((byte)(240)))));
			nameTagState1.NameTagFont = new System.Drawing.Font(DialogContext.CheckQueue(10484), 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			nameTagState1.NameTagForeColor = System.Drawing.Color.Black;
			nameTagState1.NameTagPadding = new System.Windows.Forms.Padding(3);
			this.NameTagReference.DefaultState = nameTagState1;
			this.NameTagReference.IsVisibleArrow = true;
			this.NameTagReference.Location = new System.Drawing.Point(207, 290);
			this.NameTagReference.Margin = new System.Windows.Forms.Padding(0, 4, 0, 4);
			this.NameTagReference.MinimumSize = new System.Drawing.Size(96, 48);
			nameTagState2.ArrowColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			nameTagState2.ArrowOpcaity = 1F;
			nameTagState2.CommentBackColor = System.Drawing.Color.LightSkyBlue;
			nameTagState2.CommentFont = new System.Drawing.Font(DialogContext.CheckQueue(10484), 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			nameTagState2.CommentForeColor = System.Drawing.Color.Black;
			nameTagState2.CommentPadding = new System.Windows.Forms.Padding(3);
			nameTagState2.NameTagBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(230)))), ((int)(((byte)(240)))));
			nameTagState2.NameTagFont = new System.Drawing.Font(DialogContext.CheckQueue(10484), 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			nameTagState2.NameTagForeColor = System.Drawing.Color.Black;
			nameTagState2.NameTagPadding = new System.Windows.Forms.Padding(3);
			this.NameTagReference.MouseOverState = nameTagState2;
			this.NameTagReference.Name = DialogContext.CheckQueue(10525);
			this.NameTagReference.Selected = false;
			nameTagState3.ArrowColor = System.Drawing.Color.White;
			nameTagState3.ArrowOpcaity = 1F;
			nameTagState3.CommentBackColor = System.Drawing.Color.LightSkyBlue;
			nameTagState3.CommentFont = new System.Drawing.Font(DialogContext.CheckQueue(10484), 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			nameTagState3.CommentForeColor = System.Drawing.Color.White;
			nameTagState3.CommentPadding = new System.Windows.Forms.Padding(3);
			nameTagState3.NameTagBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(230)))), ((int)(((byte)(240)))));
			nameTagState3.NameTagFont = new System.Drawing.Font(DialogContext.CheckQueue(10484), 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			nameTagState3.NameTagForeColor = System.Drawing.Color.Black;
			nameTagState3.NameTagPadding = new System.Windows.Forms.Padding(3);
			this.NameTagReference.SelectedState = nameTagState3;
			this.NameTagReference.Size = new System.Drawing.Size(226, 60);
			this.NameTagReference.TabIndex = 10;
			this.NameTagReference.TabStop = false;
			this.NameTagReference.TagName = DialogContext.CheckQueue(10558);
			this.NameTagReference.Visible = false;
			this.NameTagReference.Click += new System.EventHandler(this.NameTagClick);
			// 
			// disablePanel
			// 
			this.disablePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.disablePanel.BackColor = System.Drawing.Color.Transparent;
			this.disablePanel.BackImage = null;
			this.disablePanel.FillColor = System.Drawing.Color.Black;
			this.disablePanel.Location = new System.Drawing.Point(0, 58);
			this.disablePanel.Name = DialogContext.CheckQueue(10563);
			this.disablePanel.Opacity = 70;
			this.disablePanel.Size = new System.Drawing.Size(640, 602);
			this.disablePanel.TabIndex = 1;
			this.disablePanel.TranspKey = System.Drawing.Color.White;
			this.disablePanel.Visible = false;
			// 
			// mainShadowPanel
			// 
			this.mainShadowPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.mainShadowPanel.BackColor = System.Drawing.Color.Transparent;
			this.mainShadowPanel.BackImage = global::EASCORING.Properties.Resources.shadow;
			this.mainShadowPanel.FillColor = System.Drawing.Color.Transparent;
			this.mainShadowPanel.Location = new System.Drawing.Point(0, 58);
			this.mainShadowPanel.Name = DialogContext.CheckQueue(10588);
			this.mainShadowPanel.Opacity = 100;
			this.mainShadowPanel.Size = new System.Drawing.Size(640, 8);
			this.mainShadowPanel.TabIndex = 7;
			this.mainShadowPanel.TranspKey = System.Drawing.Color.White;
			// 
			// infoPanelShadow
			// 
			this.infoPanelShadow.BackColor = System.Drawing.Color.Transparent;
			this.infoPanelShadow.BackImage = global::EASCORING.Properties.Resources.shadow;
			this.infoPanelShadow.FillColor = System.Drawing.Color.Transparent;
			this.infoPanelShadow.Location = new System.Drawing.Point(0, 58);
			this.infoPanelShadow.Name = DialogContext.CheckQueue(10619);
			this.infoPanelShadow.Opacity = 100;
			this.infoPanelShadow.Size = new System.Drawing.Size(240, 4);
			this.infoPanelShadow.TabIndex = 9;
			this.infoPanelShadow.TranspKey = System.Drawing.Color.White;
			this.infoPanelShadow.Visible = false;
			// 
			// resultPanelShadow
			// 
			this.resultPanelShadow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.resultPanelShadow.BackColor = System.Drawing.Color.Transparent;
			this.resultPanelShadow.BackImage = global::EASCORING.Properties.Resources.shadow;
			this.resultPanelShadow.FillColor = System.Drawing.Color.Transparent;
			this.resultPanelShadow.Location = new System.Drawing.Point(240, 58);
			this.resultPanelShadow.Name = DialogContext.CheckQueue(10650);
			this.resultPanelShadow.Opacity = 100;
			this.resultPanelShadow.Size = new System.Drawing.Size(400, 8);
			this.resultPanelShadow.TabIndex = 8;
			this.resultPanelShadow.TranspKey = System.Drawing.Color.White;
			this.resultPanelShadow.Visible = false;
			// 
			// panelDoTest
			// 
			this.panelDoTest.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.panelDoTest.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelDoTest.Controls.Add(this.label4);
			this.panelDoTest.Controls.Add(this.lstExam);
			this.panelDoTest.Controls.Add(this.btnExamClose);
			this.panelDoTest.Controls.Add(this.btnExamStart);
			this.panelDoTest.Controls.Add(this.numericTime);
			this.panelDoTest.Controls.Add(this.panelTitle);
			this.panelDoTest.Controls.Add(this.radioAccess);
			this.panelDoTest.Controls.Add(this.radioExcel);
			this.panelDoTest.Controls.Add(this.lblRunComment);
			this.panelDoTest.Location = new System.Drawing.Point(160, 160);
			this.panelDoTest.Name = DialogContext.CheckQueue(10685);
			this.panelDoTest.Padding = new System.Windows.Forms.Padding(8);
			this.panelDoTest.Size = new System.Drawing.Size(320, 320);
			this.panelDoTest.TabIndex = 11;
			this.panelDoTest.Visible = false;
			this.panelDoTest.VisibleChanged += new System.EventHandler(this.ExamVisible);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font(DialogContext.CheckQueue(8781), 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.label4.Location = new System.Drawing.Point(251, 227);
			this.label4.Name = DialogContext.CheckQueue(10708);
			this.label4.Size = new System.Drawing.Size(34, 15);
			this.label4.TabIndex = 12;
			this.label4.Text = DialogContext.CheckQueue(10721);
			// 
			// lstExam
			// 
			this.lstExam.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lstExam.FormattingEnabled = true;
			this.lstExam.ItemHeight = 12;
			this.lstExam.Location = new System.Drawing.Point(100, 45);
			this.lstExam.Name = DialogContext.CheckQueue(10728);
			this.lstExam.Size = new System.Drawing.Size(185, 170);
			this.lstExam.TabIndex = 2;
			// 
			// btnExamClose
			// 
			this.btnExamClose.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.btnExamClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSkyBlue;
			this.btnExamClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnExamClose.Location = new System.Drawing.Point(198, 260);
			this.btnExamClose.Name = DialogContext.CheckQueue(10743);
			this.btnExamClose.Size = new System.Drawing.Size(87, 22);
			this.btnExamClose.TabIndex = 11;
			this.btnExamClose.TabStop = false;
			this.btnExamClose.Text = DialogContext.CheckQueue(10768);
			this.btnExamClose.UseVisualStyleBackColor = true;
			this.btnExamClose.Click += new System.EventHandler(this.CloseExamPanel);
			// 
			// btnExamStart
			// 
			this.btnExamStart.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.btnExamStart.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSkyBlue;
			this.btnExamStart.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnExamStart.Location = new System.Drawing.Point(100, 260);
			this.btnExamStart.Name = DialogContext.CheckQueue(10773);
			this.btnExamStart.Size = new System.Drawing.Size(92, 22);
			this.btnExamStart.TabIndex = 10;
			this.btnExamStart.TabStop = false;
			this.btnExamStart.Text = DialogContext.CheckQueue(10798);
			this.btnExamStart.UseVisualStyleBackColor = true;
			this.btnExamStart.Click += new System.EventHandler(this.DoTest);
			// 
			// numericTime
			// 
			this.numericTime.Location = new System.Drawing.Point(100, 225);
			this.numericTime.Minimum = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this.numericTime.Name = DialogContext.CheckQueue(10803);
			this.numericTime.Size = new System.Drawing.Size(145, 21);
			this.numericTime.TabIndex = 9;
			this.numericTime.Value = new decimal(new int[] {
			45,
			0,
			0,
			0});
			// 
			// panelTitle
			// 
			this.panelTitle.BackColor = System.Drawing.Color.AliceBlue;
			this.panelTitle.Controls.Add(this.label3);
			this.panelTitle.Controls.Add(this.label2);
			this.panelTitle.Controls.Add(this.label1);
			this.panelTitle.Location = new System.Drawing.Point(-1, -1);
			this.panelTitle.Margin = new System.Windows.Forms.Padding(0);
			this.panelTitle.Name = DialogContext.CheckQueue(10826);
			this.panelTitle.Size = new System.Drawing.Size(88, 297);
			this.panelTitle.TabIndex = 8;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(26, 228);
			this.label3.Name = DialogContext.CheckQueue(10847);
			this.label3.Size = new System.Drawing.Size(57, 12);
			this.label3.TabIndex = 7;
			this.label3.Text = DialogContext.CheckQueue(10860);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(54, 48);
			this.label2.Name = DialogContext.CheckQueue(10871);
			this.label2.Size = new System.Drawing.Size(29, 12);
			this.label2.TabIndex = 6;
			this.label2.Text = DialogContext.CheckQueue(10884);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(54, 24);
			this.label1.Name = DialogContext.CheckQueue(2856);
			this.label1.Size = new System.Drawing.Size(29, 12);
			this.label1.TabIndex = 5;
			this.label1.Text = DialogContext.CheckQueue(10889);
			// 
			// radioAccess
			// 
			this.radioAccess.AutoSize = true;
			this.radioAccess.Location = new System.Drawing.Point(183, 21);
			this.radioAccess.Name = DialogContext.CheckQueue(10894);
			this.radioAccess.Size = new System.Drawing.Size(59, 16);
			this.radioAccess.TabIndex = 2;
			this.radioAccess.Text = DialogContext.CheckQueue(2976);
			this.radioAccess.UseVisualStyleBackColor = true;
			this.radioAccess.CheckedChanged += new System.EventHandler(this.ExamClassSelected);
			// 
			// radioExcel
			// 
			this.radioExcel.AutoSize = true;
			this.radioExcel.Location = new System.Drawing.Point(100, 21);
			this.radioExcel.Name = DialogContext.CheckQueue(10917);
			this.radioExcel.Size = new System.Drawing.Size(47, 16);
			this.radioExcel.TabIndex = 1;
			this.radioExcel.Text = DialogContext.CheckQueue(2971);
			this.radioExcel.UseVisualStyleBackColor = true;
			this.radioExcel.CheckedChanged += new System.EventHandler(this.ExamClassSelected);
			// 
			// lblRunComment
			// 
			this.lblRunComment.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(230)))), ((int)(((byte)(240)))));
			this.lblRunComment.Font = new System.Drawing.Font(DialogContext.CheckQueue(8781), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.lblRunComment.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(96)))), ((int)(((byte)(96)))), ((int)(((byte)(96)))));
			this.lblRunComment.Location = new System.Drawing.Point(-1, 296);
			this.lblRunComment.Name = DialogContext.CheckQueue(10938);
			this.lblRunComment.Size = new System.Drawing.Size(320, 23);
			this.lblRunComment.TabIndex = 4;
			this.lblRunComment.Text = DialogContext.CheckQueue(10965);
			this.lblRunComment.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// panelExam
			// 
			this.panelExam.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.panelExam.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelExam.Controls.Add(this.label5);
			this.panelExam.Controls.Add(this.lblTimeComment);
			this.panelExam.Controls.Add(this.picExam);
			this.panelExam.Location = new System.Drawing.Point(100, 274);
			this.panelExam.Name = DialogContext.CheckQueue(11016);
			this.panelExam.Padding = new System.Windows.Forms.Padding(8);
			this.panelExam.Size = new System.Drawing.Size(440, 92);
			this.panelExam.TabIndex = 4;
			this.panelExam.Visible = false;
			// 
			// label5
			// 
			this.label5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(230)))), ((int)(((byte)(240)))));
			this.label5.Font = new System.Drawing.Font(DialogContext.CheckQueue(8781), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.label5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(96)))), ((int)(((byte)(96)))), ((int)(((byte)(96)))));
			this.label5.Location = new System.Drawing.Point(-1, 69);
			this.label5.Name = DialogContext.CheckQueue(11035);
			this.label5.Size = new System.Drawing.Size(440, 22);
			this.label5.TabIndex = 3;
			this.label5.Text = DialogContext.CheckQueue(11048);
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblTimeComment
			// 
			this.lblTimeComment.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.lblTimeComment.Location = new System.Drawing.Point(74, 11);
			this.lblTimeComment.Name = DialogContext.CheckQueue(11117);
			this.lblTimeComment.Size = new System.Drawing.Size(353, 50);
			this.lblTimeComment.TabIndex = 2;
			this.lblTimeComment.Text = DialogContext.CheckQueue(11146);
			this.lblTimeComment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// picExam
			// 
			this.picExam.BackColor = System.Drawing.Color.White;
			this.picExam.Image = global::EASCORING.Properties.Resources.indicator50_50;
			this.picExam.Location = new System.Drawing.Point(11, 11);
			this.picExam.Margin = new System.Windows.Forms.Padding(4, 4, 8, 4);
			this.picExam.Name = DialogContext.CheckQueue(11175);
			this.picExam.Size = new System.Drawing.Size(50, 50);
			this.picExam.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picExam.TabIndex = 1;
			this.picExam.TabStop = false;
			// 
			// panelAccdb
			// 
			this.panelAccdb.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.panelAccdb.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelAccdb.Controls.Add(this.btnDownloadAccdb);
			this.panelAccdb.Controls.Add(this.label6);
			this.panelAccdb.Controls.Add(this.pictureBox1);
			this.panelAccdb.Location = new System.Drawing.Point(100, 276);
			this.panelAccdb.Name = DialogContext.CheckQueue(11190);
			this.panelAccdb.Padding = new System.Windows.Forms.Padding(8);
			this.panelAccdb.Size = new System.Drawing.Size(440, 88);
			this.panelAccdb.TabIndex = 12;
			this.panelAccdb.Visible = false;
			// 
			// btnDownloadAccdb
			// 
			this.btnDownloadAccdb.BackColor = System.Drawing.Color.White;
			this.btnDownloadAccdb.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
			this.btnDownloadAccdb.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.btnDownloadAccdb.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDownloadAccdb.Location = new System.Drawing.Point(298, 55);
			this.btnDownloadAccdb.Name = DialogContext.CheckQueue(11211);
			this.btnDownloadAccdb.Size = new System.Drawing.Size(129, 22);
			this.btnDownloadAccdb.TabIndex = 3;
			this.btnDownloadAccdb.TabStop = false;
			this.btnDownloadAccdb.Text = DialogContext.CheckQueue(11244);
			this.btnDownloadAccdb.UseVisualStyleBackColor = false;
			this.btnDownloadAccdb.Click += new System.EventHandler(this.DownlaodAccdb);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(85, 13);
			this.label6.Name = DialogContext.CheckQueue(11263);
			this.label6.Size = new System.Drawing.Size(342, 39);
			this.label6.TabIndex = 2;
			this.label6.Text = DialogContext.CheckQueue(11276);
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = global::EASCORING.Properties.Resources.warning;
			this.pictureBox1.Location = new System.Drawing.Point(13, 13);
			this.pictureBox1.Margin = new System.Windows.Forms.Padding(4, 4, 8, 4);
			this.pictureBox1.Name = DialogContext.CheckQueue(11387);
			this.pictureBox1.Size = new System.Drawing.Size(62, 62);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			// 
			// panelAccdb12
			// 
			this.panelAccdb12.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.panelAccdb12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelAccdb12.Controls.Add(this.btnAccdbDown);
			this.panelAccdb12.Controls.Add(this.label7);
			this.panelAccdb12.Controls.Add(this.pictureBox2);
			this.panelAccdb12.Location = new System.Drawing.Point(19, 262);
			this.panelAccdb12.Name = DialogContext.CheckQueue(11410);
			this.panelAccdb12.Padding = new System.Windows.Forms.Padding(8);
			this.panelAccdb12.Size = new System.Drawing.Size(601, 150);
			this.panelAccdb12.TabIndex = 13;
			this.panelAccdb12.Visible = false;
			// 
			// btnAccdbDown
			// 
			this.btnAccdbDown.BackColor = System.Drawing.Color.White;
			this.btnAccdbDown.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
			this.btnAccdbDown.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.btnAccdbDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAccdbDown.Location = new System.Drawing.Point(376, 115);
			this.btnAccdbDown.Name = DialogContext.CheckQueue(11435);
			this.btnAccdbDown.Size = new System.Drawing.Size(212, 22);
			this.btnAccdbDown.TabIndex = 3;
			this.btnAccdbDown.TabStop = false;
			this.btnAccdbDown.Text = DialogContext.CheckQueue(11460);
			this.btnAccdbDown.UseVisualStyleBackColor = false;
			this.btnAccdbDown.Click += new System.EventHandler(this.DownlaodAccdb12);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(85, 13);
			this.label7.Name = DialogContext.CheckQueue(11491);
			this.label7.Size = new System.Drawing.Size(503, 98);
			this.label7.TabIndex = 2;
			this.label7.Text = resources.GetString(DialogContext.CheckQueue(11504));
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = global::EASCORING.Properties.Resources.warning;
			this.pictureBox2.Location = new System.Drawing.Point(13, 13);
			this.pictureBox2.Margin = new System.Windows.Forms.Padding(4, 4, 8, 4);
			this.pictureBox2.Name = DialogContext.CheckQueue(11527);
			this.pictureBox2.Size = new System.Drawing.Size(62, 62);
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox2.TabIndex = 1;
			this.pictureBox2.TabStop = false;
			// 
			// panelForceCheck
			// 
			this.panelForceCheck.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.panelForceCheck.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelForceCheck.Controls.Add(this.lstSource);
			this.panelForceCheck.Controls.Add(this.btnCloseForce);
			this.panelForceCheck.Controls.Add(this.btnCheckForce);
			this.panelForceCheck.Controls.Add(this.panel2);
			this.panelForceCheck.Controls.Add(this.radioAccessForce);
			this.panelForceCheck.Controls.Add(this.radioExcelForce);
			this.panelForceCheck.Controls.Add(this.label12);
			this.panelForceCheck.Location = new System.Drawing.Point(161, 160);
			this.panelForceCheck.Name = DialogContext.CheckQueue(11550);
			this.panelForceCheck.Padding = new System.Windows.Forms.Padding(8);
			this.panelForceCheck.Size = new System.Drawing.Size(320, 320);
			this.panelForceCheck.TabIndex = 14;
			this.panelForceCheck.Visible = false;
			this.panelForceCheck.VisibleChanged += new System.EventHandler(this.ForceCheckVisible);
			// 
			// lstSource
			// 
			this.lstSource.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lstSource.FormattingEnabled = true;
			this.lstSource.ItemHeight = 12;
			this.lstSource.Location = new System.Drawing.Point(100, 45);
			this.lstSource.Name = DialogContext.CheckQueue(11581);
			this.lstSource.Size = new System.Drawing.Size(185, 206);
			this.lstSource.TabIndex = 2;
			// 
			// btnCloseForce
			// 
			this.btnCloseForce.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.btnCloseForce.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSkyBlue;
			this.btnCloseForce.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCloseForce.Location = new System.Drawing.Point(198, 260);
			this.btnCloseForce.Name = DialogContext.CheckQueue(11600);
			this.btnCloseForce.Size = new System.Drawing.Size(87, 22);
			this.btnCloseForce.TabIndex = 11;
			this.btnCloseForce.TabStop = false;
			this.btnCloseForce.Text = DialogContext.CheckQueue(10768);
			this.btnCloseForce.UseVisualStyleBackColor = true;
			this.btnCloseForce.Click += new System.EventHandler(this.CloseForceCheck);
			// 
			// btnCheckForce
			// 
			this.btnCheckForce.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.btnCheckForce.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSkyBlue;
			this.btnCheckForce.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCheckForce.Location = new System.Drawing.Point(100, 260);
			this.btnCheckForce.Name = DialogContext.CheckQueue(11627);
			this.btnCheckForce.Size = new System.Drawing.Size(92, 22);
			this.btnCheckForce.TabIndex = 10;
			this.btnCheckForce.TabStop = false;
			this.btnCheckForce.Text = DialogContext.CheckQueue(11654);
			this.btnCheckForce.UseVisualStyleBackColor = true;
			this.btnCheckForce.Click += new System.EventHandler(this.DoForceCheck);
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.AliceBlue;
			this.panel2.Controls.Add(this.label10);
			this.panel2.Controls.Add(this.label11);
			this.panel2.Location = new System.Drawing.Point(-1, -1);
			this.panel2.Margin = new System.Windows.Forms.Padding(0);
			this.panel2.Name = DialogContext.CheckQueue(11659);
			this.panel2.Size = new System.Drawing.Size(88, 297);
			this.panel2.TabIndex = 8;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(54, 48);
			this.label10.Name = DialogContext.CheckQueue(11672);
			this.label10.Size = new System.Drawing.Size(29, 12);
			this.label10.TabIndex = 6;
			this.label10.Text = DialogContext.CheckQueue(10884);
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(54, 24);
			this.label11.Name = DialogContext.CheckQueue(11687);
			this.label11.Size = new System.Drawing.Size(29, 12);
			this.label11.TabIndex = 5;
			this.label11.Text = DialogContext.CheckQueue(10889);
			// 
			// radioAccessForce
			// 
			this.radioAccessForce.AutoSize = true;
			this.radioAccessForce.Location = new System.Drawing.Point(183, 21);
			this.radioAccessForce.Name = DialogContext.CheckQueue(11702);
			this.radioAccessForce.Size = new System.Drawing.Size(59, 16);
			this.radioAccessForce.TabIndex = 2;
			this.radioAccessForce.Text = DialogContext.CheckQueue(2976);
			this.radioAccessForce.UseVisualStyleBackColor = true;
			this.radioAccessForce.CheckedChanged += new System.EventHandler(this.ForceCheckClassSelected);
			// 
			// radioExcelForce
			// 
			this.radioExcelForce.AutoSize = true;
			this.radioExcelForce.Location = new System.Drawing.Point(100, 21);
			this.radioExcelForce.Name = DialogContext.CheckQueue(11735);
			this.radioExcelForce.Size = new System.Drawing.Size(47, 16);
			this.radioExcelForce.TabIndex = 1;
			this.radioExcelForce.Text = DialogContext.CheckQueue(2971);
			this.radioExcelForce.UseVisualStyleBackColor = true;
			this.radioExcelForce.CheckedChanged += new System.EventHandler(this.ForceCheckClassSelected);
			// 
			// label12
			// 
			this.label12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(230)))), ((int)(((byte)(240)))));
			this.label12.Font = new System.Drawing.Font(DialogContext.CheckQueue(8781), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.label12.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(96)))), ((int)(((byte)(96)))), ((int)(((byte)(96)))));
			this.label12.Location = new System.Drawing.Point(-1, 296);
			this.label12.Name = DialogContext.CheckQueue(11766);
			this.label12.Size = new System.Drawing.Size(320, 23);
			this.label12.TabIndex = 4;
			this.label12.Text = DialogContext.CheckQueue(11781);
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// forceChecker
			// 
			this.forceChecker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.onForceCheck);
			this.forceChecker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.onForceCheckEnd);
			// 
			// MainForm
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject(DialogContext.CheckQueue(11820))));
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.ClientSize = new System.Drawing.Size(640, 640);
			this.Controls.Add(this.panelForceCheck);
			this.Controls.Add(this.panelAccdb12);
			this.Controls.Add(this.panelAccdb);
			this.Controls.Add(this.panelExam);
			this.Controls.Add(this.panelDoTest);
			this.Controls.Add(this.panelProgress);
			this.Controls.Add(this.panelWarning);
			this.Controls.Add(this.panelUpdate);
			this.Controls.Add(this.disablePanel);
			this.Controls.Add(this.mainShadowPanel);
			this.Controls.Add(this.infoPanelShadow);
			this.Controls.Add(this.resultPanelShadow);
			this.Controls.Add(this.mainSplitContainer);
			this.Controls.Add(this.menuStrip);
			this.Controls.Add(this.NameTagReference);
			this.DoubleBuffered = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject(DialogContext.CheckQueue(11863))));
			this.MainMenuStrip = this.menuStrip;
			this.MinimumSize = new System.Drawing.Size(640, 640);
			this.Name = DialogContext.CheckQueue(11884);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = DialogContext.CheckQueue(11901);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Terminate);
			this.Load += new System.EventHandler(this.FormLoad);
			this.Shown += new System.EventHandler(this.FormShown);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.FileDragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.FileDragEnter);
			this.menuStrip.ResumeLayout(false);
			this.menuStrip.PerformLayout();
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
			this.splitContainer.ResumeLayout(false);
			this.commentPanel.ResumeLayout(false);
			this.panelProgress.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.indicatorImage)).EndInit();
			this.panelUpdate.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.warningPicture)).EndInit();
			this.panelWarning.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picWarning)).EndInit();
			this.mainSplitContainer.Panel1.ResumeLayout(false);
			this.mainSplitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.mainSplitContainer)).EndInit();
			this.mainSplitContainer.ResumeLayout(false);
			this.InfoPanel.ResumeLayout(false);
			this.panelReport.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picWait)).EndInit();
			this.examInfoPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.resultPicture)).EndInit();
			this.panelDoTest.ResumeLayout(false);
			this.panelDoTest.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericTime)).EndInit();
			this.panelTitle.ResumeLayout(false);
			this.panelTitle.PerformLayout();
			this.panelExam.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picExam)).EndInit();
			this.panelAccdb.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.panelAccdb12.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.panelForceCheck.ResumeLayout(false);
			this.panelForceCheck.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.MenuStrip menuStrip;
		private System.Windows.Forms.ToolStripMenuItem menuScore;
		private System.Windows.Forms.ToolStripMenuItem menuExport;
		private System.Windows.Forms.ToolStripMenuItem menuUpdate;
		private System.Windows.Forms.ToolStripMenuItem menuHelp;
		private System.Windows.Forms.ToolStripMenuItem menuAbout;
		private System.Windows.Forms.SplitContainer splitContainer;
		private MelvoVik.BufferedTreeView resultView;
		private System.Windows.Forms.Panel panelProgress;
		private System.Windows.Forms.PictureBox indicatorImage;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Label lblProgress;
		private System.ComponentModel.BackgroundWorker backgroundChecker;
		private System.Windows.Forms.Panel commentPanel;
		private System.Windows.Forms.WebBrowser commentView;
		private System.Windows.Forms.ImageList nodeImageList;
		private System.Windows.Forms.Panel panelUpdate;
		private System.Windows.Forms.Label lblUpdateDesc;
		private System.Windows.Forms.PictureBox warningPicture;
		private System.Windows.Forms.Button btnWarningClose;
		private System.Windows.Forms.Button btnUpdate;
		private System.Windows.Forms.Panel panelWarning;
		private System.Windows.Forms.Label lblWarning;
		private System.Windows.Forms.PictureBox picWarning;
		private System.Windows.Forms.ImageList iconList;
		private System.Windows.Forms.ToolStripMenuItem menuOpenFile;
		private MelvoVik.TransparentPanel disablePanel;
		private System.Windows.Forms.SplitContainer mainSplitContainer;
		private MelvoVik.TransparentPanel mainShadowPanel;
		private System.Windows.Forms.Panel InfoPanel;
		private MelvoVik.TransparentPanel rightShadow;
		private MelvoVik.TransparentPanel resultPanelShadow;
		private MelvoVik.TransparentPanel infoPanelShadow;
		private System.Windows.Forms.Panel examInfoPanel;
		private System.Windows.Forms.Label lblFilename;
		private System.Windows.Forms.Label lblSourceName;
		private System.Windows.Forms.PictureBox resultPicture;
		private System.Windows.Forms.Label lblScore;
		private System.Windows.Forms.FlowLayoutPanel NameTagFlowPanel;
		private MelvoVik.NameTag NameTagReference;
		private System.Windows.Forms.ToolStripMenuItem menuDoTest;
		private System.Windows.Forms.Label lblWarningComment;
		private System.Windows.Forms.Panel panelDoTest;
		private System.Windows.Forms.Label lblRunComment;
		private System.Windows.Forms.Panel panelTitle;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton radioAccess;
		private System.Windows.Forms.RadioButton radioExcel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown numericTime;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnExamStart;
		private System.Windows.Forms.Button btnExamClose;
		private System.Windows.Forms.ListBox lstExam;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Panel panelExam;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label lblTimeComment;
		private System.Windows.Forms.PictureBox picExam;
		private System.Windows.Forms.Panel panelReport;
		private System.Windows.Forms.Label lblReportComment;
		private System.Windows.Forms.PictureBox picWait;
		private System.Windows.Forms.ToolStripMenuItem menuQnA;
		private System.Windows.Forms.Panel panelAccdb;
		private System.Windows.Forms.Button btnDownloadAccdb;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Panel panelAccdb12;
		private System.Windows.Forms.Button btnAccdbDown;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Panel panelForceCheck;
		private System.Windows.Forms.ListBox lstSource;
		private System.Windows.Forms.Button btnCloseForce;
		private System.Windows.Forms.Button btnCheckForce;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.RadioButton radioAccessForce;
		private System.Windows.Forms.RadioButton radioExcelForce;
		private System.Windows.Forms.Label label12;
		private System.ComponentModel.BackgroundWorker forceChecker;
	}
}
