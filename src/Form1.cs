/*
 * Builds and drives a borderless wizard window that installs or removes a printer driver through
 * the Windows print spooler. InitializeComponent creates the controls, including seven tab pages.
 * On Load, UI_InitMainWindow loads the two string tables, reads the spooler's ports and fills the
 * model list. Next and Back move between pages by setting MenuTabControl.SelectedTab, and each
 * change runs UI_MenuTabControlIndexChangeHandler, which resets the header, the button texts and
 * the enabled states for the new page. Installing, removing, adding a TCP/IP port and reading
 * versions call spooler functions through WinSpool on the UI thread, with Application.DoEvents
 * letting the window repaint first. UI_ResourceManager and UI_SelectedLanguage feed every method
 * that shows text, so both must be set before any of those methods runs.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Resources;
using Microsoft.Win32;

namespace LanneVan
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Controls created and laid out by InitializeComponent. Their texts there are placeholders
        /// until UI_ChangeLanguage and the per-page handler replace them from the string tables.
        /// </summary>
        private Label NWPortConfigCaptionLabel;
        private TableLayoutPanel IPTableLayoutPanel;
        private TextBox HostNameTextBox;
        private Label PCIPCaptionLabel;
        private Label HostNameLabel;
        private Label PCIPAddrLabel;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label3;
        private Label label2;
        private TextBox IPTextBox2;
        private TextBox IPTextBox1;
        private Label label4;
        private TextBox IPTextBox3;
        private TextBox IPTextBox4;
        private Label IPAddrLabel;
        private TabPage PortTabPage;
        private Panel PortPagePanel;
        private TableLayoutPanel tableLayoutPanel4;
        private RadioButton NewPortRadioButton;
        private Panel PortListPanel;
        private Label PortListLabel;
        private ComboBox PortComboBox;
        private Button PortRefreshButton;
        private RadioButton CurrentPortRadioButton;
        private TabPage UninstallTabPage;
        private Label UninstallStatusLabel;
        private Label CopyRightLabel;
        private TabPage InstallTabPage;
        private Label InstallStatusLabel;
        private TableLayoutPanel tableLayoutPanel2;
        private Label ToolVersionTextLabel;
        private Label InstalledDriverVerNumLabel;
        private Label ToolVersionNumberLabel;
        private Label OSVersionNumberLabel;
        private Label InstalledDriverVerTextLabel;
        private Label OSVersionTextLabel;
        private Label OSVersionNameLabel;
        private Panel TopToolPanel;
        private PictureBox IconPicBox;
        private Label AppWindowCaptionLabel;
        private PictureBox LogoPicBox;
        private TabPage WelcomeTabPage;
        private Panel WelcomePagePanel;
        private TableLayoutPanel InstallTableLayoutPanel;
        private RadioButton UnInstallRadioButton;
        private RadioButton InstallAndAddPrinterRadioButton;
        private RadioButton InstallRadioButton;
        private Button CancelButton;
        private Button BackButton;
        private TabControl MenuTabControl;
        private TabPage IPTabPage;
        private TabPage LanguageTabPage;
        private TabPage AboutTabPage;
        private Button NextButton;
        private Panel NavigationPanel;
        private TableLayoutPanel MainTabLayoutPanel;
        private Panel panel1;
        private Button AboutButton;
        private Label TopHeading2Label;
        private Panel BottomPanel;
        private ComboBox ModelComboBox;
        private Label ModelSelectLabel;
        private Button LanguageChangeButton;
        private ComboBox LanguageComboBox;
        private Label LangSelectLabel;
        private Label DriverPackageVersionLabel;
        private Label ModelCheckingLabel;
        /// <summary>
        /// Component container that Dispose releases if one exists. InitializeComponent does not
        /// assign it, so it is null unless set elsewhere.
        /// </summary>
        private System.ComponentModel.Container components;
        /// <summary>
        /// One string table per entry of LanguageComboBox, in the same order, so a combo index can
        /// be used directly as an index here.
        /// </summary>
        private ResourceManager[] UI_ResourceManager;
        /// <summary>
        /// Index into UI_ResourceManager for every text lookup. It must stay within the array, or
        /// each GetString call throws.
        /// </summary>
        private int UI_SelectedLanguage;
        /// <summary>
        /// True from a mouse press on the title area until release. While it is true, mouse moves
        /// drag the window.
        /// </summary>
        private bool FormMoveActivated;
        /// <summary>
        /// Window position at the start of the drag. Each move updates it, so the next offset is
        /// added to the newest position.
        /// </summary>
        private Point FormLocation;
        /// <summary>
        /// Cursor position, relative to the pressed control, at mouse down. It stays fixed for the
        /// whole drag.
        /// </summary>
        private Point MouseStartLocation;

        /// <summary>
        /// Only builds the controls. The language texts, port list and model list are filled later
        /// by the Load handler.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Skips the call when no container was ever created.
        /// </summary>
        private void DisposeComponents()
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }

        /// <summary>
        /// With disposing true, managed parts are released first. base.Dispose sits in finally, so
        /// the form and its child controls are still disposed if the container throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Creates every control, suspends layout while setting positions, fonts, images from the
        /// form's resource file and event hookups, then resumes layout. The tab pages are added in
        /// the order Welcome, Port, Uninstall, Install, IP, Language, About. Next starts disabled
        /// and Back starts disabled, and the first of each radio pair starts checked. Handlers are
        /// attached after the initial Text values, so setting "0" in the IP boxes here does not run
        /// UI_AutofillTCPPortName.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            NWPortConfigCaptionLabel = new Label();
            label3 = new Label();
            IPTextBox2 = new TextBox();
            PortTabPage = new TabPage();
            PortPagePanel = new Panel();
            tableLayoutPanel4 = new TableLayoutPanel();
            CurrentPortRadioButton = new RadioButton();
            NewPortRadioButton = new RadioButton();
            PortListPanel = new Panel();
            PortListLabel = new Label();
            PortComboBox = new ComboBox();
            PortRefreshButton = new Button();
            HostNameTextBox = new TextBox();
            label2 = new Label();
            UninstallTabPage = new TabPage();
            UninstallStatusLabel = new Label();
            IPTextBox1 = new TextBox();
            CopyRightLabel = new Label();
            InstallTabPage = new TabPage();
            InstallStatusLabel = new Label();
            label4 = new Label();
            IPTextBox3 = new TextBox();
            IPTextBox4 = new TextBox();
            tableLayoutPanel2 = new TableLayoutPanel();
            ToolVersionTextLabel = new Label();
            InstalledDriverVerNumLabel = new Label();
            ToolVersionNumberLabel = new Label();
            OSVersionNumberLabel = new Label();
            InstalledDriverVerTextLabel = new Label();
            OSVersionTextLabel = new Label();
            OSVersionNameLabel = new Label();
            TopToolPanel = new Panel();
            IconPicBox = new PictureBox();
            AppWindowCaptionLabel = new Label();
            LogoPicBox = new PictureBox();
            PCIPAddrLabel = new Label();
            tableLayoutPanel1 = new TableLayoutPanel();
            IPAddrLabel = new Label();
            WelcomeTabPage = new TabPage();
            WelcomePagePanel = new Panel();
            ModelCheckingLabel = new Label();
            ModelSelectLabel = new Label();
            ModelComboBox = new ComboBox();
            InstallTableLayoutPanel = new TableLayoutPanel();
            UnInstallRadioButton = new RadioButton();
            InstallAndAddPrinterRadioButton = new RadioButton();
            InstallRadioButton = new RadioButton();
            IPTableLayoutPanel = new TableLayoutPanel();
            PCIPCaptionLabel = new Label();
            HostNameLabel = new Label();
            CancelButton = new Button();
            BackButton = new Button();
            MenuTabControl = new TabControl();
            IPTabPage = new TabPage();
            LanguageTabPage = new TabPage();
            LanguageComboBox = new ComboBox();
            LangSelectLabel = new Label();
            AboutTabPage = new TabPage();
            DriverPackageVersionLabel = new Label();
            NextButton = new Button();
            NavigationPanel = new Panel();
            MainTabLayoutPanel = new TableLayoutPanel();
            panel1 = new Panel();
            LanguageChangeButton = new Button();
            AboutButton = new Button();
            TopHeading2Label = new Label();
            BottomPanel = new Panel();
            PortTabPage.SuspendLayout();
            PortPagePanel.SuspendLayout();
            tableLayoutPanel4.SuspendLayout();
            PortListPanel.SuspendLayout();
            UninstallTabPage.SuspendLayout();
            InstallTabPage.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            TopToolPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)IconPicBox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)LogoPicBox).BeginInit();
            tableLayoutPanel1.SuspendLayout();
            WelcomeTabPage.SuspendLayout();
            WelcomePagePanel.SuspendLayout();
            InstallTableLayoutPanel.SuspendLayout();
            IPTableLayoutPanel.SuspendLayout();
            MenuTabControl.SuspendLayout();
            IPTabPage.SuspendLayout();
            LanguageTabPage.SuspendLayout();
            AboutTabPage.SuspendLayout();
            NavigationPanel.SuspendLayout();
            MainTabLayoutPanel.SuspendLayout();
            panel1.SuspendLayout();
            BottomPanel.SuspendLayout();
            this.SuspendLayout();

            NWPortConfigCaptionLabel.AutoSize = true;
            IPTableLayoutPanel.SetColumnSpan(NWPortConfigCaptionLabel, 2);
            NWPortConfigCaptionLabel.Dock = DockStyle.Fill;
            NWPortConfigCaptionLabel.Font = new Font("Segoe UI", 14.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            NWPortConfigCaptionLabel.Location = new Point(6, 79);
            NWPortConfigCaptionLabel.Margin = new Padding(4, 0, 4, 0);
            NWPortConfigCaptionLabel.Name = "NWPortConfigCaptionLabel";
            NWPortConfigCaptionLabel.Size = new Size(1078, 75);
            NWPortConfigCaptionLabel.TabIndex = 19;
            NWPortConfigCaptionLabel.Text = "Configure new port";
            NWPortConfigCaptionLabel.TextAlign = ContentAlignment.MiddleLeft;

            label3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            label3.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            label3.Location = new Point(412, 1);
            label3.Margin = new Padding(4, 0, 4, 0);
            label3.Name = "label3";
            label3.Size = new Size(13, 65);
            label3.TabIndex = 23;
            label3.Text = ".";
            label3.TextAlign = ContentAlignment.MiddleCenter;

            IPTextBox2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            IPTextBox2.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            IPTextBox2.Location = new Point(148, 16);
            IPTextBox2.Margin = new Padding(4, 15, 4, 6);
            IPTextBox2.MaxLength = 3;
            IPTextBox2.Name = "IPTextBox2";
            IPTextBox2.Size = new Size(112, 37);
            IPTextBox2.TabIndex = 3;
            IPTextBox2.Text = "0";
            IPTextBox2.TextChanged += new EventHandler(IPTextBox2_TextChanged);

            PortTabPage.Controls.Add(PortPagePanel);
            PortTabPage.Location = new Point(4, 41);
            PortTabPage.Name = "PortTabPage";
            PortTabPage.Padding = new Padding(3);
            PortTabPage.Size = new Size(1146, 451);
            PortTabPage.TabIndex = 1;
            PortTabPage.Text = "Port";
            PortTabPage.UseVisualStyleBackColor = true;

            PortPagePanel.BackColor = Color.White;
            PortPagePanel.Controls.Add(tableLayoutPanel4);
            PortPagePanel.Dock = DockStyle.Fill;
            PortPagePanel.Location = new Point(3, 3);
            PortPagePanel.Name = "PortPagePanel";
            PortPagePanel.Size = new Size(1140, 445);
            PortPagePanel.TabIndex = 0;

            tableLayoutPanel4.ColumnCount = 1;
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel4.Controls.Add(CurrentPortRadioButton, 0, 0);
            tableLayoutPanel4.Controls.Add(NewPortRadioButton, 0, 1);
            tableLayoutPanel4.Controls.Add(PortListPanel, 0, 2);
            tableLayoutPanel4.Location = new Point(30, 45);
            tableLayoutPanel4.Margin = new Padding(4);
            tableLayoutPanel4.Name = "tableLayoutPanel4";
            tableLayoutPanel4.Padding = new Padding(8);
            tableLayoutPanel4.RowCount = 3;
            tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 28.02548F));
            tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 27.38853F));
            tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 43.94904F));
            tableLayoutPanel4.Size = new Size(1090, 250);
            tableLayoutPanel4.TabIndex = 5;

            CurrentPortRadioButton.AutoSize = true;
            CurrentPortRadioButton.BackColor = Color.WhiteSmoke;
            CurrentPortRadioButton.Checked = true;
            CurrentPortRadioButton.Dock = DockStyle.Fill;
            CurrentPortRadioButton.Location = new Point(23, 11);
            CurrentPortRadioButton.Margin = new Padding(15, 3, 3, 3);
            CurrentPortRadioButton.Name = "CurrentPortRadioButton";
            CurrentPortRadioButton.Size = new Size(1056, 60);
            CurrentPortRadioButton.TabIndex = 0;
            CurrentPortRadioButton.TabStop = true;
            CurrentPortRadioButton.Text = "Select port from list";
            CurrentPortRadioButton.UseVisualStyleBackColor = false;
            CurrentPortRadioButton.CheckedChanged += new EventHandler(CurrentPortRadioButton_CheckedChanged);

            NewPortRadioButton.AutoSize = true;
            NewPortRadioButton.Dock = DockStyle.Fill;
            NewPortRadioButton.Location = new Point(23, 77);
            NewPortRadioButton.Margin = new Padding(15, 3, 3, 3);
            NewPortRadioButton.Name = "NewPortRadioButton";
            NewPortRadioButton.Size = new Size(1056, 58);
            NewPortRadioButton.TabIndex = 1;
            NewPortRadioButton.Text = "Create new network port";
            NewPortRadioButton.UseVisualStyleBackColor = true;
            NewPortRadioButton.CheckedChanged += new EventHandler(NewPortRadioButton_CheckedChanged);

            PortListPanel.BackColor = Color.White;
            PortListPanel.Controls.Add(PortListLabel);
            PortListPanel.Controls.Add(PortComboBox);
            PortListPanel.Controls.Add(PortRefreshButton);
            PortListPanel.Dock = DockStyle.Fill;
            PortListPanel.Location = new Point(11, 141);
            PortListPanel.Name = "PortListPanel";
            PortListPanel.Size = new Size(1068, 98);
            PortListPanel.TabIndex = 4;

            PortListLabel.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            PortListLabel.Location = new Point(528, 10);
            PortListLabel.Name = "PortListLabel";
            PortListLabel.Size = new Size(538, 34);
            PortListLabel.TabIndex = 2;
            PortListLabel.Text = "Port list";
            PortListLabel.TextAlign = ContentAlignment.MiddleCenter;
            PortListLabel.Visible = false;

            PortComboBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            PortComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            PortComboBox.Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            PortComboBox.FormattingEnabled = true;
            PortComboBox.Location = new Point(526, 47);
            PortComboBox.Name = "PortComboBox";
            PortComboBox.Size = new Size(540, 34);
            PortComboBox.TabIndex = 1;
            PortComboBox.SelectedIndexChanged += new EventHandler(PortComboBox_SelectedIndexChanged);

            PortRefreshButton.BackgroundImage = (Image)resources.GetObject("PortRefreshButton.BackgroundImage");
            PortRefreshButton.BackgroundImageLayout = ImageLayout.Zoom;
            PortRefreshButton.DialogResult = DialogResult.Cancel;
            PortRefreshButton.FlatAppearance.BorderColor = Color.White;
            PortRefreshButton.FlatAppearance.BorderSize = 0;
            PortRefreshButton.FlatAppearance.MouseDownBackColor = Color.White;
            PortRefreshButton.FlatAppearance.MouseOverBackColor = Color.White;
            PortRefreshButton.FlatStyle = FlatStyle.Flat;
            PortRefreshButton.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            PortRefreshButton.Location = new Point(472, 38);
            PortRefreshButton.Name = "PortRefreshButton";
            PortRefreshButton.Size = new Size(50, 50);
            PortRefreshButton.TabIndex = 3;
            PortRefreshButton.UseVisualStyleBackColor = true;
            PortRefreshButton.Click += new EventHandler(PortRefreshButton_Click);

            HostNameTextBox.BackColor = SystemColors.Window;
            HostNameTextBox.Dock = DockStyle.Fill;
            HostNameTextBox.Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            HostNameTextBox.Location = new Point(530, 237);
            HostNameTextBox.Margin = new Padding(4);
            HostNameTextBox.MaxLength = 63;
            HostNameTextBox.Multiline = true;
            HostNameTextBox.Name = "HostNameTextBox";
            HostNameTextBox.ScrollBars = ScrollBars.Horizontal;
            HostNameTextBox.Size = new Size(554, 69);
            HostNameTextBox.TabIndex = 1;

            label2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            label2.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            label2.Location = new Point(269, 1);
            label2.Margin = new Padding(4, 0, 4, 0);
            label2.Name = "label2";
            label2.Size = new Size(13, 65);
            label2.TabIndex = 22;
            label2.Text = ".";
            label2.TextAlign = ContentAlignment.MiddleCenter;

            UninstallTabPage.BackColor = Color.White;
            UninstallTabPage.Controls.Add(UninstallStatusLabel);
            UninstallTabPage.Location = new Point(4, 41);
            UninstallTabPage.Name = "UninstallTabPage";
            UninstallTabPage.Size = new Size(1146, 451);
            UninstallTabPage.TabIndex = 2;
            UninstallTabPage.Text = "Uninstall";

            UninstallStatusLabel.Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            UninstallStatusLabel.Location = new Point(30, 45);
            UninstallStatusLabel.Name = "UninstallStatusLabel";
            UninstallStatusLabel.Size = new Size(1088, 381);
            UninstallStatusLabel.TabIndex = 0;
            UninstallStatusLabel.Text = "...........";

            IPTextBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            IPTextBox1.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            IPTextBox1.Location = new Point(5, 16);
            IPTextBox1.Margin = new Padding(4, 15, 4, 6);
            IPTextBox1.MaxLength = 3;
            IPTextBox1.Name = "IPTextBox1";
            IPTextBox1.Size = new Size(112, 37);
            IPTextBox1.TabIndex = 2;
            IPTextBox1.Text = "0";
            IPTextBox1.TextChanged += new EventHandler(IPTextBox1_TextChanged);

            CopyRightLabel.Font = new Font("Segoe UI", 9F, FontStyle.Italic, GraphicsUnit.Point, (byte)0);
            CopyRightLabel.ImageAlign = ContentAlignment.MiddleLeft;
            CopyRightLabel.Location = new Point(14, 94);
            CopyRightLabel.Name = "CopyRightLabel";
            CopyRightLabel.Size = new Size(1090, 62);
            CopyRightLabel.TabIndex = 5;
            CopyRightLabel.Text = "Copyright 2021 Norrifen GmbH.\r\nAll rights reserved.";
            CopyRightLabel.TextAlign = ContentAlignment.MiddleCenter;

            InstallTabPage.BackColor = Color.White;
            InstallTabPage.Controls.Add(InstallStatusLabel);
            InstallTabPage.Location = new Point(4, 41);
            InstallTabPage.Name = "InstallTabPage";
            InstallTabPage.Size = new Size(1146, 451);
            InstallTabPage.TabIndex = 3;
            InstallTabPage.Text = "Install";

            InstallStatusLabel.Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            InstallStatusLabel.Location = new Point(30, 45);
            InstallStatusLabel.Name = "InstallStatusLabel";
            InstallStatusLabel.Size = new Size(1088, 381);
            InstallStatusLabel.TabIndex = 0;
            InstallStatusLabel.Text = "...........";

            label4.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            label4.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            label4.Location = new Point(126, 1);
            label4.Margin = new Padding(4, 0, 4, 0);
            label4.Name = "label4";
            label4.Size = new Size(13, 65);
            label4.TabIndex = 18;
            label4.Text = ".";
            label4.TextAlign = ContentAlignment.MiddleCenter;

            IPTextBox3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            IPTextBox3.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            IPTextBox3.Location = new Point(291, 16);
            IPTextBox3.Margin = new Padding(4, 15, 4, 6);
            IPTextBox3.MaxLength = 3;
            IPTextBox3.Name = "IPTextBox3";
            IPTextBox3.Size = new Size(112, 37);
            IPTextBox3.TabIndex = 4;
            IPTextBox3.Text = "0";
            IPTextBox3.TextChanged += new EventHandler(IPTextBox3_TextChanged);

            IPTextBox4.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            IPTextBox4.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            IPTextBox4.Location = new Point(434, 16);
            IPTextBox4.Margin = new Padding(4, 15, 4, 6);
            IPTextBox4.MaxLength = 3;
            IPTextBox4.Name = "IPTextBox4";
            IPTextBox4.Size = new Size(115, 37);
            IPTextBox4.TabIndex = 5;
            IPTextBox4.Text = "0";
            IPTextBox4.TextChanged += new EventHandler(IPTextBox4_TextChanged);

            tableLayoutPanel2.CellBorderStyle = TableLayoutPanelCellBorderStyle.Outset;
            tableLayoutPanel2.ColumnCount = 2;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 41.48045F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 58.51955F));
            tableLayoutPanel2.Controls.Add(ToolVersionTextLabel, 0, 0);
            tableLayoutPanel2.Controls.Add(InstalledDriverVerNumLabel, 1, 3);
            tableLayoutPanel2.Controls.Add(ToolVersionNumberLabel, 1, 0);
            tableLayoutPanel2.Controls.Add(OSVersionNumberLabel, 1, 2);
            tableLayoutPanel2.Controls.Add(InstalledDriverVerTextLabel, 0, 3);
            tableLayoutPanel2.Controls.Add(OSVersionTextLabel, 0, 1);
            tableLayoutPanel2.Controls.Add(OSVersionNameLabel, 1, 1);
            tableLayoutPanel2.Location = new Point(4, 218);
            tableLayoutPanel2.Margin = new Padding(4);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.Padding = new Padding(8);
            tableLayoutPanel2.RowCount = 4;
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            tableLayoutPanel2.Size = new Size(1114, 207);
            tableLayoutPanel2.TabIndex = 17;

            ToolVersionTextLabel.AutoSize = true;
            ToolVersionTextLabel.Dock = DockStyle.Fill;
            ToolVersionTextLabel.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            ToolVersionTextLabel.Location = new Point(13, 10);
            ToolVersionTextLabel.Name = "ToolVersionTextLabel";
            ToolVersionTextLabel.Size = new Size(446, 45);
            ToolVersionTextLabel.TabIndex = 7;
            ToolVersionTextLabel.Text = "Software Version:";
            ToolVersionTextLabel.TextAlign = ContentAlignment.MiddleLeft;

            InstalledDriverVerNumLabel.AutoSize = true;
            InstalledDriverVerNumLabel.Dock = DockStyle.Fill;
            InstalledDriverVerNumLabel.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            InstalledDriverVerNumLabel.Location = new Point(467, 151);
            InstalledDriverVerNumLabel.Name = "InstalledDriverVerNumLabel";
            InstalledDriverVerNumLabel.Size = new Size(634, 46);
            InstalledDriverVerNumLabel.TabIndex = 16;
            InstalledDriverVerNumLabel.Text = "Norrifen";
            InstalledDriverVerNumLabel.TextAlign = ContentAlignment.MiddleLeft;

            ToolVersionNumberLabel.AutoSize = true;
            ToolVersionNumberLabel.Dock = DockStyle.Fill;
            ToolVersionNumberLabel.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            ToolVersionNumberLabel.Location = new Point(467, 10);
            ToolVersionNumberLabel.Name = "ToolVersionNumberLabel";
            ToolVersionNumberLabel.Size = new Size(634, 45);
            ToolVersionNumberLabel.TabIndex = 8;
            ToolVersionNumberLabel.Text = "1.0 (64 bit)";
            ToolVersionNumberLabel.TextAlign = ContentAlignment.MiddleLeft;

            OSVersionNumberLabel.AutoSize = true;
            OSVersionNumberLabel.Dock = DockStyle.Fill;
            OSVersionNumberLabel.Font = new Font("Segoe UI", 9F, FontStyle.Italic, GraphicsUnit.Point, (byte)0);
            OSVersionNumberLabel.Location = new Point(467, 104);
            OSVersionNumberLabel.Name = "OSVersionNumberLabel";
            OSVersionNumberLabel.Size = new Size(634, 45);
            OSVersionNumberLabel.TabIndex = 14;
            OSVersionNumberLabel.Text = "Windows NT 6.1";
            OSVersionNumberLabel.TextAlign = ContentAlignment.MiddleLeft;

            InstalledDriverVerTextLabel.AutoSize = true;
            InstalledDriverVerTextLabel.Dock = DockStyle.Fill;
            InstalledDriverVerTextLabel.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            InstalledDriverVerTextLabel.Location = new Point(13, 151);
            InstalledDriverVerTextLabel.Name = "InstalledDriverVerTextLabel";
            InstalledDriverVerTextLabel.Size = new Size(446, 46);
            InstalledDriverVerTextLabel.TabIndex = 15;
            InstalledDriverVerTextLabel.Text = "Installed driver version:";
            InstalledDriverVerTextLabel.TextAlign = ContentAlignment.MiddleLeft;

            OSVersionTextLabel.AutoSize = true;
            OSVersionTextLabel.Dock = DockStyle.Fill;
            OSVersionTextLabel.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            OSVersionTextLabel.Location = new Point(13, 57);
            OSVersionTextLabel.Name = "OSVersionTextLabel";
            OSVersionTextLabel.Size = new Size(446, 45);
            OSVersionTextLabel.TabIndex = 13;
            OSVersionTextLabel.Text = "Local OS Version:";
            OSVersionTextLabel.TextAlign = ContentAlignment.MiddleLeft;

            OSVersionNameLabel.AutoSize = true;
            OSVersionNameLabel.Dock = DockStyle.Fill;
            OSVersionNameLabel.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            OSVersionNameLabel.Location = new Point(468, 57);
            OSVersionNameLabel.Margin = new Padding(4, 0, 4, 0);
            OSVersionNameLabel.Name = "OSVersionNameLabel";
            OSVersionNameLabel.Size = new Size(632, 45);
            OSVersionNameLabel.TabIndex = 17;
            OSVersionNameLabel.Text = "Windows 7";
            OSVersionNameLabel.TextAlign = ContentAlignment.MiddleLeft;

            TopToolPanel.AutoSize = true;
            TopToolPanel.BackColor = Color.White;
            TopToolPanel.Controls.Add(IconPicBox);
            TopToolPanel.Controls.Add(AppWindowCaptionLabel);
            TopToolPanel.Dock = DockStyle.Fill;
            TopToolPanel.Location = new Point(0, 0);
            TopToolPanel.Margin = new Padding(0);
            TopToolPanel.Name = "TopToolPanel";
            TopToolPanel.Size = new Size(1154, 64);
            TopToolPanel.TabIndex = 0;
            TopToolPanel.MouseDown += new MouseEventHandler(TopToolPanel_MouseDown);
            TopToolPanel.MouseMove += new MouseEventHandler(TopToolPanel_MouseMove);
            TopToolPanel.MouseUp += new MouseEventHandler(TopToolPanel_MouseUp);

            IconPicBox.BackColor = Color.Transparent;
            IconPicBox.BackgroundImage = (Image)resources.GetObject("IconPicBox.BackgroundImage");
            IconPicBox.BackgroundImageLayout = ImageLayout.Zoom;
            IconPicBox.Location = new Point(6, 4);
            IconPicBox.Name = "IconPicBox";
            IconPicBox.Size = new Size(72, 50);
            IconPicBox.TabIndex = 5;
            IconPicBox.TabStop = false;

            AppWindowCaptionLabel.Anchor = AnchorStyles.Top;
            AppWindowCaptionLabel.AutoSize = true;
            AppWindowCaptionLabel.Font = new Font("Segoe UI", 14.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            AppWindowCaptionLabel.ForeColor = Color.Black;
            AppWindowCaptionLabel.Location = new Point(178, 16);
            AppWindowCaptionLabel.Margin = new Padding(4, 0, 4, 0);
            AppWindowCaptionLabel.Name = "AppWindowCaptionLabel";
            AppWindowCaptionLabel.Size = new Size(458, 40);
            AppWindowCaptionLabel.TabIndex = 0;
            AppWindowCaptionLabel.Text = "Norrifen Printer Driver Installer";
            AppWindowCaptionLabel.TextAlign = ContentAlignment.MiddleCenter;
            AppWindowCaptionLabel.MouseDown += new MouseEventHandler(AppWindowCaptionLabel_MouseDown);
            AppWindowCaptionLabel.MouseMove += new MouseEventHandler(AppWindowCaptionLabel_MouseMove);
            AppWindowCaptionLabel.MouseUp += new MouseEventHandler(AppWindowCaptionLabel_MouseUp);

            LogoPicBox.BackgroundImage = (Image)resources.GetObject("LogoPicBox.BackgroundImage");
            LogoPicBox.BackgroundImageLayout = ImageLayout.Zoom;
            LogoPicBox.Location = new Point(380, 34);
            LogoPicBox.Name = "LogoPicBox";
            LogoPicBox.Size = new Size(376, 57);
            LogoPicBox.TabIndex = 6;
            LogoPicBox.TabStop = false;

            PCIPAddrLabel.AutoSize = true;
            PCIPAddrLabel.BackColor = Color.Transparent;
            PCIPAddrLabel.Dock = DockStyle.Fill;
            PCIPAddrLabel.Font = new Font("Segoe UI", 11.25F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, (byte)0);
            PCIPAddrLabel.ForeColor = Color.FromArgb(0, 50, 100);
            PCIPAddrLabel.Location = new Point(530, 6);
            PCIPAddrLabel.Margin = new Padding(4);
            PCIPAddrLabel.Name = "PCIPAddrLabel";
            PCIPAddrLabel.Size = new Size(554, 67);
            PCIPAddrLabel.TabIndex = 7;
            PCIPAddrLabel.Text = "IP123455667677";
            PCIPAddrLabel.TextAlign = ContentAlignment.MiddleLeft;

            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            tableLayoutPanel1.ColumnCount = 7;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 21F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 21F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 21F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            tableLayoutPanel1.Controls.Add(label3, 5, 0);
            tableLayoutPanel1.Controls.Add(label2, 3, 0);
            tableLayoutPanel1.Controls.Add(IPTextBox2, 2, 0);
            tableLayoutPanel1.Controls.Add(IPTextBox1, 0, 0);
            tableLayoutPanel1.Controls.Add(label4, 1, 0);
            tableLayoutPanel1.Controls.Add(IPTextBox3, 4, 0);
            tableLayoutPanel1.Controls.Add(IPTextBox4, 6, 0);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Font = new Font("Calibri", 12F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            tableLayoutPanel1.Location = new Point(530, 160);
            tableLayoutPanel1.Margin = new Padding(4);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new Size(554, 67);
            tableLayoutPanel1.TabIndex = 17;

            IPAddrLabel.AutoSize = true;
            IPAddrLabel.BackColor = Color.Transparent;
            IPAddrLabel.Dock = DockStyle.Fill;
            IPAddrLabel.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            IPAddrLabel.Location = new Point(6, 160);
            IPAddrLabel.Margin = new Padding(4);
            IPAddrLabel.Name = "IPAddrLabel";
            IPAddrLabel.Size = new Size(514, 67);
            IPAddrLabel.TabIndex = 14;
            IPAddrLabel.Text = "IPv4 IP Address";
            IPAddrLabel.TextAlign = ContentAlignment.MiddleLeft;

            WelcomeTabPage.BackColor = Color.White;
            WelcomeTabPage.Controls.Add(WelcomePagePanel);
            WelcomeTabPage.Location = new Point(4, 41);
            WelcomeTabPage.Margin = new Padding(0);
            WelcomeTabPage.Name = "WelcomeTabPage";
            WelcomeTabPage.Size = new Size(1146, 451);
            WelcomeTabPage.TabIndex = 0;
            WelcomeTabPage.Text = "Welcome";

            WelcomePagePanel.Controls.Add(ModelCheckingLabel);
            WelcomePagePanel.Controls.Add(ModelSelectLabel);
            WelcomePagePanel.Controls.Add(ModelComboBox);
            WelcomePagePanel.Controls.Add(InstallTableLayoutPanel);
            WelcomePagePanel.Dock = DockStyle.Fill;
            WelcomePagePanel.Location = new Point(0, 0);
            WelcomePagePanel.Name = "WelcomePagePanel";
            WelcomePagePanel.Size = new Size(1146, 451);
            WelcomePagePanel.TabIndex = 4;

            ModelCheckingLabel.AutoSize = true;
            ModelCheckingLabel.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, (byte)0);
            ModelCheckingLabel.ForeColor = SystemColors.HotTrack;
            ModelCheckingLabel.Location = new Point(483, 51);
            ModelCheckingLabel.Margin = new Padding(4, 0, 4, 0);
            ModelCheckingLabel.Name = "ModelCheckingLabel";
            ModelCheckingLabel.Size = new Size(116, 28);
            ModelCheckingLabel.TabIndex = 5;
            ModelCheckingLabel.Text = "Checking ...";
            ModelCheckingLabel.Visible = false;

            ModelSelectLabel.AutoSize = true;
            ModelSelectLabel.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            ModelSelectLabel.Location = new Point(48, 16);
            ModelSelectLabel.Margin = new Padding(4, 0, 4, 0);
            ModelSelectLabel.Name = "ModelSelectLabel";
            ModelSelectLabel.Size = new Size(135, 28);
            ModelSelectLabel.TabIndex = 4;
            ModelSelectLabel.Text = "Select Model";

            ModelComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            ModelComboBox.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            ModelComboBox.FormattingEnabled = true;
            ModelComboBox.Items.AddRange(new object[] {
                "iFP-X"});
            ModelComboBox.Location = new Point(52, 46);
            ModelComboBox.Margin = new Padding(4);
            ModelComboBox.Name = "ModelComboBox";
            ModelComboBox.Size = new Size(396, 36);
            ModelComboBox.TabIndex = 3;
            ModelComboBox.SelectedIndexChanged += new EventHandler(ModelComboBox_SelectedIndexChanged);

            InstallTableLayoutPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            InstallTableLayoutPanel.ColumnCount = 1;
            InstallTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            InstallTableLayoutPanel.Controls.Add(UnInstallRadioButton, 0, 2);
            InstallTableLayoutPanel.Controls.Add(InstallAndAddPrinterRadioButton, 0, 1);
            InstallTableLayoutPanel.Controls.Add(InstallRadioButton, 0, 0);
            InstallTableLayoutPanel.Location = new Point(30, 110);
            InstallTableLayoutPanel.Margin = new Padding(4);
            InstallTableLayoutPanel.Name = "InstallTableLayoutPanel";
            InstallTableLayoutPanel.Padding = new Padding(8);
            InstallTableLayoutPanel.RowCount = 3;
            InstallTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            InstallTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            InstallTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            InstallTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            InstallTableLayoutPanel.Size = new Size(1090, 225);
            InstallTableLayoutPanel.TabIndex = 2;

            UnInstallRadioButton.AutoSize = true;
            UnInstallRadioButton.Dock = DockStyle.Fill;
            UnInstallRadioButton.Location = new Point(23, 149);
            UnInstallRadioButton.Margin = new Padding(15, 3, 3, 3);
            UnInstallRadioButton.Name = "UnInstallRadioButton";
            UnInstallRadioButton.Size = new Size(1056, 65);
            UnInstallRadioButton.TabIndex = 0;
            UnInstallRadioButton.Text = "Uninstall current driver ";
            UnInstallRadioButton.UseVisualStyleBackColor = true;
            UnInstallRadioButton.CheckedChanged += new EventHandler(UnInstallRadioButton_CheckedChanged);

            InstallAndAddPrinterRadioButton.AutoSize = true;
            InstallAndAddPrinterRadioButton.BackColor = Color.White;
            InstallAndAddPrinterRadioButton.Dock = DockStyle.Fill;
            InstallAndAddPrinterRadioButton.Location = new Point(23, 80);
            InstallAndAddPrinterRadioButton.Margin = new Padding(15, 3, 3, 3);
            InstallAndAddPrinterRadioButton.Name = "InstallAndAddPrinterRadioButton";
            InstallAndAddPrinterRadioButton.Size = new Size(1056, 63);
            InstallAndAddPrinterRadioButton.TabIndex = 2;
            InstallAndAddPrinterRadioButton.Text = "Install printer driver and add printer";
            InstallAndAddPrinterRadioButton.UseVisualStyleBackColor = false;
            InstallAndAddPrinterRadioButton.CheckedChanged += new EventHandler(InstallAndAddPrinterRadioButton_CheckedChanged);

            InstallRadioButton.AutoSize = true;
            InstallRadioButton.BackColor = Color.WhiteSmoke;
            InstallRadioButton.Checked = true;
            InstallRadioButton.Dock = DockStyle.Fill;
            InstallRadioButton.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            InstallRadioButton.Location = new Point(23, 11);
            InstallRadioButton.Margin = new Padding(15, 3, 3, 3);
            InstallRadioButton.Name = "InstallRadioButton";
            InstallRadioButton.Size = new Size(1056, 63);
            InstallRadioButton.TabIndex = 1;
            InstallRadioButton.TabStop = true;
            InstallRadioButton.Text = "Install Plug'n'Play printer driver";
            InstallRadioButton.UseVisualStyleBackColor = false;
            InstallRadioButton.CheckedChanged += new EventHandler(InstallRadioButton_CheckedChanged);

            IPTableLayoutPanel.CellBorderStyle = TableLayoutPanelCellBorderStyle.Outset;
            IPTableLayoutPanel.ColumnCount = 2;
            IPTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 48.17321F));
            IPTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 51.82679F));
            IPTableLayoutPanel.Controls.Add(NWPortConfigCaptionLabel, 0, 1);
            IPTableLayoutPanel.Controls.Add(HostNameTextBox, 1, 3);
            IPTableLayoutPanel.Controls.Add(PCIPCaptionLabel, 0, 0);
            IPTableLayoutPanel.Controls.Add(HostNameLabel, 0, 3);
            IPTableLayoutPanel.Controls.Add(PCIPAddrLabel, 1, 0);
            IPTableLayoutPanel.Controls.Add(tableLayoutPanel1, 1, 2);
            IPTableLayoutPanel.Controls.Add(IPAddrLabel, 0, 2);
            IPTableLayoutPanel.Location = new Point(30, 45);
            IPTableLayoutPanel.Margin = new Padding(4);
            IPTableLayoutPanel.Name = "IPTableLayoutPanel";
            IPTableLayoutPanel.RowCount = 4;
            IPTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            IPTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            IPTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            IPTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            IPTableLayoutPanel.Size = new Size(1090, 312);
            IPTableLayoutPanel.TabIndex = 20;

            PCIPCaptionLabel.AutoSize = true;
            PCIPCaptionLabel.Dock = DockStyle.Fill;
            PCIPCaptionLabel.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            PCIPCaptionLabel.Location = new Point(6, 6);
            PCIPCaptionLabel.Margin = new Padding(4);
            PCIPCaptionLabel.Name = "PCIPCaptionLabel";
            PCIPCaptionLabel.Size = new Size(514, 67);
            PCIPCaptionLabel.TabIndex = 18;
            PCIPCaptionLabel.Text = "PC IP address";
            PCIPCaptionLabel.TextAlign = ContentAlignment.MiddleLeft;

            HostNameLabel.AutoSize = true;
            HostNameLabel.Dock = DockStyle.Fill;
            HostNameLabel.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            HostNameLabel.Location = new Point(6, 237);
            HostNameLabel.Margin = new Padding(4);
            HostNameLabel.Name = "HostNameLabel";
            HostNameLabel.Size = new Size(514, 69);
            HostNameLabel.TabIndex = 13;
            HostNameLabel.Text = "Port name";
            HostNameLabel.TextAlign = ContentAlignment.MiddleLeft;

            CancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            CancelButton.DialogResult = DialogResult.Cancel;
            CancelButton.Location = new Point(949, 4);
            CancelButton.Name = "CancelButton";
            CancelButton.Size = new Size(200, 64);
            CancelButton.TabIndex = 1;
            CancelButton.Text = "Cancel";
            CancelButton.UseVisualStyleBackColor = true;
            CancelButton.Click += new EventHandler(CancelButton_Click);

            BackButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            BackButton.Enabled = false;
            BackButton.Location = new Point(514, 4);
            BackButton.Name = "BackButton";
            BackButton.Size = new Size(200, 64);
            BackButton.TabIndex = 0;
            BackButton.Text = "Back";
            BackButton.UseVisualStyleBackColor = true;
            BackButton.Click += new EventHandler(BackButton_Click);

            MenuTabControl.Controls.Add(WelcomeTabPage);
            MenuTabControl.Controls.Add(PortTabPage);
            MenuTabControl.Controls.Add(UninstallTabPage);
            MenuTabControl.Controls.Add(InstallTabPage);
            MenuTabControl.Controls.Add(IPTabPage);
            MenuTabControl.Controls.Add(LanguageTabPage);
            MenuTabControl.Controls.Add(AboutTabPage);
            MenuTabControl.Dock = DockStyle.Fill;
            MenuTabControl.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            MenuTabControl.Location = new Point(0, 108);
            MenuTabControl.Margin = new Padding(0);
            MenuTabControl.Name = "MenuTabControl";
            MenuTabControl.Padding = new Point(0, 0);
            MenuTabControl.SelectedIndex = 0;
            MenuTabControl.Size = new Size(1154, 496);
            MenuTabControl.TabIndex = 5;
            MenuTabControl.SelectedIndexChanged += new EventHandler(MenuTabControl_SelectedIndexChanged);

            IPTabPage.BackColor = Color.White;
            IPTabPage.Controls.Add(IPTableLayoutPanel);
            IPTabPage.Location = new Point(4, 41);
            IPTabPage.Name = "IPTabPage";
            IPTabPage.Size = new Size(1146, 451);
            IPTabPage.TabIndex = 6;
            IPTabPage.Text = "IP";

            LanguageTabPage.BackColor = Color.White;
            LanguageTabPage.Controls.Add(LanguageComboBox);
            LanguageTabPage.Controls.Add(LangSelectLabel);
            LanguageTabPage.Location = new Point(4, 41);
            LanguageTabPage.Name = "LanguageTabPage";
            LanguageTabPage.Size = new Size(1146, 451);
            LanguageTabPage.TabIndex = 5;
            LanguageTabPage.Text = "Lang";

            LanguageComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            LanguageComboBox.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LanguageComboBox.FormattingEnabled = true;
            LanguageComboBox.Items.AddRange(new object[] {
                "DEUTSCH",
                "ENGLISH"});
            LanguageComboBox.Location = new Point(52, 46);
            LanguageComboBox.Margin = new Padding(4);
            LanguageComboBox.Name = "LanguageComboBox";
            LanguageComboBox.Size = new Size(396, 36);
            LanguageComboBox.TabIndex = 4;
            LanguageComboBox.SelectedIndexChanged += new EventHandler(LanguageComboBox_SelectedIndexChanged);

            LangSelectLabel.AutoSize = true;
            LangSelectLabel.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            LangSelectLabel.Location = new Point(48, 16);
            LangSelectLabel.Margin = new Padding(4, 0, 4, 0);
            LangSelectLabel.Name = "LangSelectLabel";
            LangSelectLabel.Size = new Size(162, 28);
            LangSelectLabel.TabIndex = 0;
            LangSelectLabel.Text = "Select language";
            LangSelectLabel.TextAlign = ContentAlignment.MiddleCenter;

            AboutTabPage.BackColor = Color.White;
            AboutTabPage.Controls.Add(DriverPackageVersionLabel);
            AboutTabPage.Controls.Add(tableLayoutPanel2);
            AboutTabPage.Controls.Add(CopyRightLabel);
            AboutTabPage.Controls.Add(LogoPicBox);
            AboutTabPage.Location = new Point(4, 41);
            AboutTabPage.Name = "AboutTabPage";
            AboutTabPage.Size = new Size(1146, 451);
            AboutTabPage.TabIndex = 4;
            AboutTabPage.Text = "About";

            DriverPackageVersionLabel.AutoSize = true;
            DriverPackageVersionLabel.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            DriverPackageVersionLabel.ForeColor = Color.FromArgb(0, 50, 100);
            DriverPackageVersionLabel.Location = new Point(18, 183);
            DriverPackageVersionLabel.Margin = new Padding(4, 0, 4, 0);
            DriverPackageVersionLabel.Name = "DriverPackageVersionLabel";
            DriverPackageVersionLabel.Size = new Size(285, 32);
            DriverPackageVersionLabel.TabIndex = 18;
            DriverPackageVersionLabel.Text = "Driver Package Version:";

            NextButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            NextButton.Enabled = false;
            NextButton.Location = new Point(731, 4);
            NextButton.Name = "NextButton";
            NextButton.Size = new Size(200, 64);
            NextButton.TabIndex = 2;
            NextButton.Text = "Install";
            NextButton.UseVisualStyleBackColor = true;
            NextButton.Click += new EventHandler(NextButton_Click);

            NavigationPanel.AutoSize = true;
            NavigationPanel.Controls.Add(NextButton);
            NavigationPanel.Controls.Add(CancelButton);
            NavigationPanel.Controls.Add(BackButton);
            NavigationPanel.Dock = DockStyle.Fill;
            NavigationPanel.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            NavigationPanel.Location = new Point(0, 0);
            NavigationPanel.Margin = new Padding(0);
            NavigationPanel.Name = "NavigationPanel";
            NavigationPanel.Size = new Size(1154, 70);
            NavigationPanel.TabIndex = 4;

            MainTabLayoutPanel.BackColor = Color.White;
            MainTabLayoutPanel.ColumnCount = 1;
            MainTabLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            MainTabLayoutPanel.Controls.Add(panel1, 0, 1);
            MainTabLayoutPanel.Controls.Add(BottomPanel, 0, 3);
            MainTabLayoutPanel.Controls.Add(MenuTabControl, 0, 2);
            MainTabLayoutPanel.Controls.Add(TopToolPanel, 0, 0);
            MainTabLayoutPanel.Dock = DockStyle.Fill;
            MainTabLayoutPanel.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            MainTabLayoutPanel.Location = new Point(8, 8);
            MainTabLayoutPanel.Margin = new Padding(0);
            MainTabLayoutPanel.Name = "MainTabLayoutPanel";
            MainTabLayoutPanel.RowCount = 4;
            MainTabLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 9.653465F));
            MainTabLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 6.683168F));
            MainTabLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 73.84306F));
            MainTabLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 10.06036F));
            MainTabLayoutPanel.Size = new Size(1154, 674);
            MainTabLayoutPanel.TabIndex = 2;

            panel1.BackColor = Color.FromArgb(0, 155, 220);
            panel1.Controls.Add(LanguageChangeButton);
            panel1.Controls.Add(AboutButton);
            panel1.Controls.Add(TopHeading2Label);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 64);
            panel1.Margin = new Padding(0);
            panel1.Name = "panel1";
            panel1.Size = new Size(1154, 44);
            panel1.TabIndex = 2;

            LanguageChangeButton.BackgroundImage = (Image)resources.GetObject("LanguageChangeButton.BackgroundImage");
            LanguageChangeButton.BackgroundImageLayout = ImageLayout.Zoom;
            LanguageChangeButton.Location = new Point(1032, 3);
            LanguageChangeButton.Name = "LanguageChangeButton";
            LanguageChangeButton.Size = new Size(44, 38);
            LanguageChangeButton.TabIndex = 5;
            LanguageChangeButton.UseVisualStyleBackColor = true;
            LanguageChangeButton.Click += new EventHandler(LanguageChangeButton_Click);

            AboutButton.BackgroundImage = (Image)resources.GetObject("AboutButton.BackgroundImage");
            AboutButton.BackgroundImageLayout = ImageLayout.Zoom;
            AboutButton.Enabled = false;
            AboutButton.Location = new Point(1082, 3);
            AboutButton.Name = "AboutButton";
            AboutButton.Size = new Size(44, 38);
            AboutButton.TabIndex = 2;
            AboutButton.UseVisualStyleBackColor = true;
            AboutButton.Click += new EventHandler(AboutButton_Click);

            TopHeading2Label.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            TopHeading2Label.BackColor = Color.Transparent;
            TopHeading2Label.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            TopHeading2Label.ForeColor = Color.White;
            TopHeading2Label.ImageAlign = ContentAlignment.MiddleLeft;
            TopHeading2Label.Location = new Point(0, 0);
            TopHeading2Label.Margin = new Padding(0);
            TopHeading2Label.Name = "TopHeading2Label";
            TopHeading2Label.Size = new Size(1029, 47);
            TopHeading2Label.TabIndex = 4;
            TopHeading2Label.Text = "Pick an installation option";
            TopHeading2Label.TextAlign = ContentAlignment.MiddleLeft;

            BottomPanel.AutoSize = true;
            BottomPanel.BackColor = Color.FromArgb(100, 135, 159);
            BottomPanel.Controls.Add(NavigationPanel);
            BottomPanel.Dock = DockStyle.Fill;
            BottomPanel.Location = new Point(0, 604);
            BottomPanel.Margin = new Padding(0);
            BottomPanel.Name = "BottomPanel";
            BottomPanel.Size = new Size(1154, 70);
            BottomPanel.TabIndex = 6;

            this.AutoScaleDimensions = new SizeF(144F, 144F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.BackColor = Color.FromArgb(255, 128, 0);
            this.ClientSize = new Size(1170, 690);
            this.Controls.Add(MainTabLayoutPanel);
            this.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Margin = new Padding(4);
            this.Name = "Form1";
            this.Padding = new Padding(8);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Form1";
            this.Load += new EventHandler(Form1_Load);
            PortTabPage.ResumeLayout(false);
            PortPagePanel.ResumeLayout(false);
            tableLayoutPanel4.ResumeLayout(false);
            tableLayoutPanel4.PerformLayout();
            PortListPanel.ResumeLayout(false);
            UninstallTabPage.ResumeLayout(false);
            InstallTabPage.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            TopToolPanel.ResumeLayout(false);
            TopToolPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)IconPicBox).EndInit();
            ((System.ComponentModel.ISupportInitialize)LogoPicBox).EndInit();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            WelcomeTabPage.ResumeLayout(false);
            WelcomePagePanel.ResumeLayout(false);
            WelcomePagePanel.PerformLayout();
            InstallTableLayoutPanel.ResumeLayout(false);
            InstallTableLayoutPanel.PerformLayout();
            IPTableLayoutPanel.ResumeLayout(false);
            IPTableLayoutPanel.PerformLayout();
            MenuTabControl.ResumeLayout(false);
            IPTabPage.ResumeLayout(false);
            LanguageTabPage.ResumeLayout(false);
            LanguageTabPage.PerformLayout();
            AboutTabPage.ResumeLayout(false);
            AboutTabPage.PerformLayout();
            NavigationPanel.ResumeLayout(false);
            MainTabLayoutPanel.ResumeLayout(false);
            MainTabLayoutPanel.PerformLayout();
            panel1.ResumeLayout(false);
            BottomPanel.ResumeLayout(false);
            BottomPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Returns 1 when the folder does not exist afterwards and 0 on any exception. A path that
        /// never existed also yields 1. For example, a folder under the temp path named with "Temp"
        /// is deleted with its contents and 1 comes back.
        /// </summary>
        public int UI_DeleteDriverUnpackFolder(String param_UnpackDirectoryPathStr)
        {
            int return_DeleteFolder = 0;
            try
            {
                // Deletion is limited to non-empty paths whose text contains "Temp", with
                // case-sensitive matching. A path without it is left alone, and the method then
                // returns 0 if that path exists.
                if ( (String.IsNullOrEmpty(param_UnpackDirectoryPathStr) == false) && (param_UnpackDirectoryPathStr.Contains("Temp") == true) )
                {
                    if(Directory.Exists(param_UnpackDirectoryPathStr) == true)
                    { 
                        Directory.Delete(param_UnpackDirectoryPathStr, true);
                    }
                }

                // Checked whether or not the delete ran, so the result reports the folder's actual
                // state rather than whether this call removed it.
                if (Directory.Exists(param_UnpackDirectoryPathStr) == false)
                {
                    return_DeleteFolder = 1;
                }
            }
            catch (Exception exc)
            {
                // The error shows under the window's caption text, which matches the selected
                // language.
                MessageBox.Show(exc.Message, AppWindowCaptionLabel.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }
            return return_DeleteFolder;
        }

        /// <summary>
        /// Maps each page to its predecessor: Port, Uninstall, About and Language lead back to
        /// Welcome, while Install and IP lead back to Port. Setting SelectedTab raises
        /// SelectedIndexChanged, which reconfigures the buttons for the page reached.
        /// </summary>
        public void UI_BackButtonHandler()
        {
            if (MenuTabControl.SelectedTab != WelcomeTabPage)
            {
                if (MenuTabControl.SelectedTab == PortTabPage)
                {
                    MenuTabControl.SelectedTab = WelcomeTabPage;
                }
                else if (MenuTabControl.SelectedTab == UninstallTabPage)
                {
                    MenuTabControl.SelectedTab = WelcomeTabPage;
                }
                else if (MenuTabControl.SelectedTab == InstallTabPage)
                {
                    MenuTabControl.SelectedTab = PortTabPage;
                }
                else if (MenuTabControl.SelectedTab == AboutTabPage)
                {
                    MenuTabControl.SelectedTab = WelcomeTabPage;
                }
                else if (MenuTabControl.SelectedTab == IPTabPage)
                {
                    MenuTabControl.SelectedTab = PortTabPage;
                }
                else if (MenuTabControl.SelectedTab == LanguageTabPage)
                {
                    MenuTabControl.SelectedTab = WelcomeTabPage;
                }
            }
            // Lets the newly selected page paint before control returns to the click handler.
            Application.DoEvents();
        }

        /// <summary>
        /// Acts on the page currently shown. On Welcome, the checked option decides between
        /// installing at once, choosing a port, or uninstalling. On Port, it installs with a
        /// printer or moves to IP. On IP, it creates a port.
        /// </summary>
        public void UI_NextButtonHandler()
        {
            if (MenuTabControl.SelectedTab == WelcomeTabPage)
            {
                if (InstallRadioButton.Checked == true)
                {
                    // Switching to the Install page runs the tab handler, which disables every
                    // button. DoEvents then shows the page before the installation blocks the UI
                    // thread.
                    MenuTabControl.SelectedTab = InstallTabPage;
                    Application.DoEvents();
                    UI_InstallDriver(false);
                    // Re-enabled after the work finishes, because the Install page disabled it.
                    // Its text is now the Finish label, and clicking it closes the window.
                    CancelButton.Enabled = true;
                }
                else if (InstallAndAddPrinterRadioButton.Checked == true)
                {
                    // The driver is installed only after a port is chosen on the Port page.
                    MenuTabControl.SelectedTab = PortTabPage;
                }
                else if (UnInstallRadioButton.Checked == true)
                {
                    MenuTabControl.SelectedTab = UninstallTabPage;
                    Application.DoEvents();
                    UI_UnInstallDriver();
                    CancelButton.Enabled = true;
                }
            }
            else if (MenuTabControl.SelectedTab == PortTabPage)
            {
                if (CurrentPortRadioButton.Checked)
                {
                    // With no port selected nothing happens here, though Cancel is still
                    // re-enabled below.
                    if (PortComboBox.SelectedIndex != -1)
                    {
                        MenuTabControl.SelectedTab = InstallTabPage;
                        Application.DoEvents();
                        // true asks UI_InstallDriver to add a printer on the port shown in
                        // PortComboBox after installing the driver.
                        UI_InstallDriver(true);
                    }
                }
                else if ((NewPortRadioButton.Visible == true) && NewPortRadioButton.Checked)
                {
                    MenuTabControl.SelectedTab = IPTabPage;
                    Application.DoEvents();
                }
                // Runs after any installation on this page, so Cancel, now reading Finish, is
                // usable once the work ends.
                CancelButton.Enabled = true;
            }
            else if (MenuTabControl.SelectedTab == IPTabPage)
            {
                // On success UI_CreateTCPPort returns to the Port page with the new port selected.
                // On failure the IP page stays.
                UI_CreateTCPPort();
            }
        }

        /// <summary>
        /// Runs on every tab change and is called directly by UI_InitMainWindow and
        /// UI_ModelComboBoxHandler. For the page now shown, it sets the header, the Back, Next and
        /// Cancel texts, and which buttons and the language button are enabled.
        /// </summary>
        public void UI_MenuTabControlIndexChangeHandler()
        {
            if (MenuTabControl.SelectedTab == WelcomeTabPage)
            {
                TopHeading2Label.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_TopHeading2Label_WelcomePage");
                BackButton.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_BackButton");
                CancelButton.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_CancelButton_Cancel");
                BackButton.Enabled = false;
                CancelButton.Enabled = true;
                LanguageChangeButton.Enabled = true;
                // Next is offered on Welcome only once a model is chosen. Its text follows the
                // checked option: Install, Next or Uninstall.
                if (ModelComboBox.SelectedIndex != -1)
                {
                    if (InstallRadioButton.Checked == true)
                    {
                        NextButton.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_NextButton_Install");
                    }
                    else if (InstallAndAddPrinterRadioButton.Checked == true)
                    {
                        NextButton.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_NextButton_Next");
                    }
                    else if (UnInstallRadioButton.Checked == true)
                    {
                        NextButton.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_NextButton_Uninstall");
                    }
                    NextButton.Enabled = true;
                }
                else
                {
                    NextButton.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_NextButton_Next");
                    NextButton.Enabled = false;
                }
            }
            else if (MenuTabControl.SelectedTab == PortTabPage)
            {
                // Makes the new-port option visible, since UI_NextButtonHandler and this handler
                // check Visible before acting on it.
                NewPortRadioButton.Visible = true;
                BackButton.Enabled = true;
                LanguageChangeButton.Enabled = false;
                // When choosing from the list, Next is enabled only while a port is selected.
                if (CurrentPortRadioButton.Checked == true)
                {
                    if (PortComboBox.SelectedIndex != -1)
                    {
                        NextButton.Enabled = true;
                    }
                    else
                    {
                        NextButton.Enabled = false;
                    }
                    NextButton.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_NextButton_Install");
                    TopHeading2Label.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_TopHeading2Label_SelectPort");
                }
                else if ((NewPortRadioButton.Visible == true) && NewPortRadioButton.Checked)
                {
                    NextButton.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_NextButton_Next");
                    TopHeading2Label.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_TopHeading2Label_CreatePort");
                    NextButton.Enabled = true;
                }
                CancelButton.Enabled = true;
            }
            else if (MenuTabControl.SelectedTab == UninstallTabPage)
            {
                // While uninstalling, every button is disabled. Cancel is renamed to Finish and
                // re-enabled by UI_NextButtonHandler after the work.
                BackButton.Enabled = false;
                NextButton.Enabled = false;
                CancelButton.Enabled = false;
                LanguageChangeButton.Enabled = false;
                CancelButton.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_CancelButton_Finish");
                TopHeading2Label.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_TopHeading2Label_UninstallPage");
            }
            else if (MenuTabControl.SelectedTab == InstallTabPage)
            {
                // Same lockout as the Uninstall page. Installation runs right after this switch,
                // and Cancel comes back as Finish once it ends.
                BackButton.Enabled = false;
                NextButton.Enabled = false;
                CancelButton.Enabled = false;
                LanguageChangeButton.Enabled = false;
                CancelButton.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_CancelButton_Finish");
                TopHeading2Label.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_TopHeading2Label_InstallPage");
            }
            else if (MenuTabControl.SelectedTab == AboutTabPage)
            {
                // Back from About returns to Welcome through UI_BackButtonHandler.
                BackButton.Enabled = true;
                NextButton.Enabled = false;
                CancelButton.Enabled = true;
                CancelButton.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_CancelButton_Cancel");
                LanguageChangeButton.Enabled = false;
                TopHeading2Label.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_TopHeading2Label_AboutPage");
            }
            else if (MenuTabControl.SelectedTab == IPTabPage)
            {
                // Refreshed on every visit, so the shown address follows the current network
                // state. It includes the subnet mask.
                PCIPAddrLabel.Text = UI_GetLocalIPAddressAndSubnetMask(true);
                BackButton.Enabled = true;
                NextButton.Enabled = true;
                CancelButton.Enabled = true;
                LanguageChangeButton.Enabled = false;
                NextButton.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_NextButton_Next");
                TopHeading2Label.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_TopHeading2Label_IPPage");
            }
            else if (MenuTabControl.SelectedTab == LanguageTabPage)
            {
                // Next is disabled here because a language takes effect as soon as it is picked in
                // LanguageComboBox.
                BackButton.Enabled = true;
                NextButton.Enabled = false;
                CancelButton.Enabled = true;
                LanguageChangeButton.Enabled = false;
                TopHeading2Label.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_TopHeading2Label_LanguagePage");
            }
            else
            {
                LanguageChangeButton.Enabled = false;
            }
        }

        /// <summary>
        /// CheckedChanged fires for both checking and unchecking, so only the newly checked button
        /// updates the Next text and the highlight.
        /// </summary>
        public void UI_InstallPnPRadioButtonHandler()
        {
            if (InstallRadioButton.Checked == true)
            {
                NextButton.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_NextButton_Install");
                InstallRadioButton.BackColor = Color.WhiteSmoke;
                InstallAndAddPrinterRadioButton.BackColor = Color.White;
                UnInstallRadioButton.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Sets the Next text and moves the WhiteSmoke highlight to this option.
        /// </summary>
        public void UI_InstallAndAddPrinterRadioButtonHandler()
        {
            NextButton.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_NextButton_Next");
            InstallAndAddPrinterRadioButton.BackColor = Color.WhiteSmoke;
            InstallRadioButton.BackColor = Color.White;
            UnInstallRadioButton.BackColor = Color.White;
        }
        /// <summary>
        /// Reacts only when this option becomes checked. It labels Next as Uninstall and highlights
        /// the option.
        /// </summary>
        public void UI_UnInstallRadioButtonHandler()
        {
            if (UnInstallRadioButton.Checked == true)
            {
                NextButton.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_NextButton_Uninstall");
                UnInstallRadioButton.BackColor = Color.WhiteSmoke;
                InstallRadioButton.BackColor = Color.White;
                InstallAndAddPrinterRadioButton.BackColor = Color.White;
            }
        }
        /// <summary>
        /// Shows the port list and labels Next as Install. Next stays disabled until a port is
        /// selected.
        /// </summary>
        public void UI_CurrentPortRadioButtonHandler()
        {
            if (CurrentPortRadioButton.Checked == true)
            {
                PortListPanel.Visible = true;
                IPTableLayoutPanel.Visible = false;
                NextButton.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_NextButton_Install");
                TopHeading2Label.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_TopHeading2Label_SelectPort");
                CurrentPortRadioButton.BackColor = Color.WhiteSmoke;
                NewPortRadioButton.BackColor = Color.White;
                if (PortComboBox.SelectedIndex != -1)
                {
                    NextButton.Enabled = true;
                }
                else
                {
                    NextButton.Enabled = false;
                }
                Application.DoEvents();
            }
        }
        /// <summary>
        /// Hides the port list. Next moves on to the IP page, where the address and port name are
        /// entered.
        /// </summary>
        public void UI_NewPortRadioButtonHandler()
        {
            if (NewPortRadioButton.Checked == true)
            {
                PortListPanel.Visible = false;
                IPTableLayoutPanel.Visible = true;
                NextButton.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_NextButton_Next");
                TopHeading2Label.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_TopHeading2Label_CreatePort");
                NewPortRadioButton.BackColor = Color.WhiteSmoke;
                CurrentPortRadioButton.BackColor = Color.White;
                NextButton.Enabled = true;
                Application.DoEvents();
            }
            else
            {
                IPTableLayoutPanel.Visible = false;
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Keeps Next enabled exactly while a port is selected, including after UI_GeneratePortList
        /// clears the list.
        /// </summary>
        public void UI_PortComboBoxHandler()
        {
            if (PortComboBox.SelectedIndex != -1)
            {
                NextButton.Enabled = true;
            }
            else
            {
                NextButton.Enabled = false;
            }
        }

        /// <summary>
        /// Writes each UTF-16 char of the string and then a terminating zero, so the destination
        /// must have room for Length + 1 chars. For example, "P_1" fills four chars: P, _, 1, \0.
        /// </summary>
        public unsafe void UI_CopyManagedStringToWcharArray(String param_ManagedStr, Char *param_WcharArray)
        {
            int loop = 0;

            for (loop = 0; loop < param_ManagedStr.Length; ++loop)
            {
                param_WcharArray[loop] = param_ManagedStr[loop];
            }
            param_WcharArray[loop] = '\0';
        }

        /// <summary>
        /// The window has no border, so the title panel and caption label act as the drag handle.
        /// This records where the drag starts.
        /// </summary>
        public void UI_FormMouseDownHandler(MouseEventArgs e)
        {
            FormMoveActivated = true;
            FormLocation = this.Location;
            MouseStartLocation = e.Location;
        }
        /// <summary>
        /// Ends the drag. Later moves change nothing until the next press.
        /// </summary>
        public void UI_FormMouseUpHandler()
        {
            FormMoveActivated = false;
        }
        /// <summary>
        /// e is relative to the pressed control, which moves with the window, so the offset from
        /// the press point is the distance to move. For example, with the press at (100,20), the
        /// window at (300,200) and the mouse at (110,25), the window goes to (310,205). The cursor
        /// is then again at (100,20) on the control, so MouseStartLocation stays valid.
        /// </summary>
        public void UI_FormMouseMoveHandler(MouseEventArgs e)
        {
            int diff_XAxis = e.X - MouseStartLocation.X;
            int diff_YAxis = e.Y - MouseStartLocation.Y;

            if (FormMoveActivated == true)
            {
                var loc = new Point(FormLocation.X + diff_XAxis, FormLocation.Y + diff_YAxis);
                this.Location = loc;
                FormLocation = loc;
                Application.DoEvents();
            }
        }
        /// <summary>
        /// Fills the About table with the installer version from the string table plus the process
        /// bitness, and the OS version string plus the OS bitness. For example, a 32-bit process on
        /// a 64-bit OS shows " [32 bit application]" and " [64 bit OS]".
        /// </summary>
        public void UI_GetSystemInformation()
        {
            try
            {
                String Architecture;
                if (Environment.Is64BitProcess == true)
                {
                    Architecture = " [64 bit application]";
                }
                else
                {
                    Architecture = " [32 bit application]";
                }
                ToolVersionNumberLabel.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_InstallerVersion") + Architecture;

                if (Environment.Is64BitOperatingSystem == true)
                {
                    Architecture = " [64 bit OS]";
                }
                else
                {
                    Architecture = " [32 bit OS]";
                }

                // VersionString is the runtime's text for the OS version. The product name shown
                // beside it is read separately in UI_AboutButtonHandler.
                OperatingSystem os = Environment.OSVersion;
                OSVersionNumberLabel.Text = os.VersionString + Architecture;
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, AppWindowCaptionLabel.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Each IP box's TextChanged calls this, so the port name follows the address. For example,
        /// 192, 168, 0 and 10 give "192_168_0_10". Any name typed by hand is replaced on the next
        /// address edit.
        /// </summary>
        public void UI_AutofillTCPPortName()
        {
            HostNameTextBox.Text = IPTextBox1.Text + "_" + IPTextBox2.Text + "_" + IPTextBox3.Text + "_" + IPTextBox4.Text;
            Application.DoEvents();
        }

        public String UI_GetLocalIPAddressAndSubnetMask(bool param_Subnet)
        {
            String return_Info_Str = "";
            bool GetValidIPAndSubnetMask = false;

            try
            {
                NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
                for (int loop = 0; loop < nics.Length; loop++)
                {
                    if ((nics[loop].OperationalStatus == OperationalStatus.Up) && (nics[loop].NetworkInterfaceType != NetworkInterfaceType.Loopback) && (nics[loop].NetworkInterfaceType != NetworkInterfaceType.Tunnel))
                    {
                        UnicastIPAddressInformationCollection UnicastIPInfo = nics[loop].GetIPProperties().UnicastAddresses;
                        IEnumerator ienum = UnicastIPInfo.GetEnumerator();
                        // An interface with only IPv6 addresses passes this check but leaves the
                        // flag false, so the outer loop moves on.
                        if (UnicastIPInfo.Count > 0)
                        {
                            while (ienum.MoveNext())
                            {
                                UnicastIPAddressInformation ip = (UnicastIPAddressInformation)ienum.Current;

                                if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                                {
                                    if (param_Subnet)
                                    {
                                        return_Info_Str = "IP: " + ip.Address.ToString() + " ,Subnet: " + ip.IPv4Mask.ToString();
                                    }
                                    else
                                    {
                                        return_Info_Str = ip.Address.ToString();
                                    }
                                    GetValidIPAndSubnetMask = true;
                                    // Leaves only the address loop. The flag below then stops the
                                    // interface loop.
                                    break;
                                }
                            }
                        }
                    }

                    if (GetValidIPAndSubnetMask == true)
                    {
                        break;
                    }
                }
            }
            catch (Exception exc)
            {
                // On failure the caller gets an empty string, so the IP page shows a blank
                // address.
                return_Info_Str = "";
                MessageBox.Show(exc.Message, AppWindowCaptionLabel.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return return_Info_Str;
        }
        /// <summary>
        /// Replaces the designer's model entries with the models of the product named in the string
        /// table. An unknown name leaves the list empty, so Next stays disabled.
        /// </summary>
        public void UI_CreateModelList(string param_ProductNameStr)
        {
            ModelComboBox.Items.Clear();
            if (String.Equals(param_ProductNameStr, "ZENDANEX IDP2100"))
            {
                ModelComboBox.Items.Add("ZENDANEX IDP2101");
                ModelComboBox.Items.Add("ZENDANEX IDP2102");
                ModelComboBox.Items.Add("ZENDANEX IDP2103");              
                ModelComboBox.Items.Add("ZENDANEX IDP2104");
            }
            else if (String.Equals(param_ProductNameStr, "ZENDANEX IlP2100"))
            {
                ModelComboBox.Items.Add("ZENDANEX IDl2101");
            }
            else if (String.Equals(param_ProductNameStr, "norrifen iFP-X"))
            {
                ModelComboBox.Items.Add("norrifen iFP-X");
                // Only this product has its single model preselected. That raises
                // SelectedIndexChanged, so UI_ModelComboBoxHandler reads the driver version and
                // shows the install options without user action.
                ModelComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// A selected index is used directly as the string-table index: 0 for DEUTSCH and 1 for
        /// ENGLISH. Switching to Welcome then runs the tab handler, which sets the page-dependent
        /// texts in the new language.
        /// </summary>
        public void UI_LanguageComboBoxHandler()
        {
            if (LanguageComboBox.SelectedIndex != -1)
            {
                UI_SelectedLanguage = LanguageComboBox.SelectedIndex;
                UI_ChangeLanguage();
                MenuTabControl.SelectedTab = WelcomeTabPage;
            }
        }

        /// <summary>
        /// Runs once on Load. The window starts in ENGLISH on the Welcome page, with the spooler's
        /// ports read and the models of the product that the string tables name.
        /// </summary>
        public void UI_InitMainWindow()
        {
            // In the order of LanguageComboBox: DEUTSCH, ENGLISH.
            UI_ResourceManager = new ResourceManager[] {
                new ResourceManager("LanneVan.StrRes_DE", typeof(Form1).Assembly),
                new ResourceManager("LanneVan.StrRes_EN", typeof(Form1).Assembly)};
            // Index 1 is ENGLISH.
            UI_SelectedLanguage = 1;
            UI_ChangeLanguage();
            // Fills the port list early, so it is ready when the Port page is first shown.
            UI_GeneratePortList();
            // The install options show once a model is chosen. They are hidden here, after the
            // first layout, since Mono does not move a hidden anchored control with its page.
            InstallTableLayoutPanel.Visible = false;
            // Must follow the string tables, since the product name comes from them. A preselected
            // model triggers its handler from inside this call.
            UI_CreateModelList(UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_ProductName"));
            // The Welcome page is shown already, so no tab change sets its texts.
            UI_MenuTabControlIndexChangeHandler();
            // Enabled only now, because its handler reads the string tables created above.
            AboutButton.Enabled = true;
        }

        /// <summary>
        /// Sets every fixed text of the window in the language of UI_SelectedLanguage. The header
        /// and the Back, Next and Cancel texts depend on the page and are set on each tab change.
        /// </summary>
        public void UI_ChangeLanguage()
        {
            AppWindowCaptionLabel.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_AppWindowCaptionLabel");
            // The form's Text mirrors the caption, because the borderless window shows no title
            // bar of its own.
            this.Text = AppWindowCaptionLabel.Text;
            ModelSelectLabel.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_ModelSelectLabel");
            ModelCheckingLabel.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_ModelCheckingLabel");
            InstallRadioButton.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_InstallRadioButton");
            InstallAndAddPrinterRadioButton.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_InstallAndAddPrinterRadioButton");
            UnInstallRadioButton.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_UnInstallRadioButton");
            CurrentPortRadioButton.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_CurrentPortRadioButton");
            NewPortRadioButton.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_NewPortRadioButton");
            PortListLabel.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_PortListLabel");
            NWPortConfigCaptionLabel.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_NWPortConfigCaptionLabel");
            PCIPCaptionLabel.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_PCIPCaptionLabel");
            IPAddrLabel.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_IPAddrLabel");
            HostNameLabel.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_HostNameLabel");
            LangSelectLabel.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_LangSelectLabel");
            ToolVersionTextLabel.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_ToolVersionTextLabel");
            OSVersionTextLabel.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_OSVersionTextLabel");
            InstalledDriverVerTextLabel.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_InstalledDriverVerTextLabel");
            DriverPackageVersionLabel.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_DriverPackageVersionLabel");
            CopyRightLabel.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_CopyRightLabel");
            WelcomeTabPage.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_WelcomeTabPage");
            PortTabPage.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_PortTabPage");
            UninstallTabPage.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_UninstallTabPage");
            InstallTabPage.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_InstallTabPage");
            IPTabPage.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_IPTabPage");
            LanguageTabPage.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_LanguageTabPage");
            AboutTabPage.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_AboutTabPage");
        }

        /// <summary>
        /// With a model chosen, reads its installed driver version while "Checking ..." shows, then
        /// shows the install options and sets Next as the Welcome page does.
        /// </summary>
        public void UI_ModelComboBoxHandler()
        {
            // Clearing the list also reports index -1, and nothing is done then.
            if (ModelComboBox.SelectedIndex != -1)
            {
                ModelCheckingLabel.Visible = true;
                // Paints "Checking ..." before the spooler query blocks the UI thread.
                Application.DoEvents();
                UI_ReadInstalledDriverVersion();
                ModelCheckingLabel.Visible = false;
                InstallTableLayoutPanel.Visible = true;
                // Sets the Next text and enables Next now that a model is chosen.
                UI_MenuTabControlIndexChangeHandler();
            }
        }

        /// <summary>
        /// Shows in InstalledDriverVerNumLabel the version of the chosen model's installed driver,
        /// as "major.minor.build.revision", or that none is installed.
        /// </summary>
        public void UI_ReadInstalledDriverVersion()
        {
            try
            {
                // Stays "not installed" unless a driver's name equals the model name exactly, with
                // case-sensitive matching.
                InstalledDriverVerNumLabel.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_DriverNotInstalled");
                // Level 6 driver entries for the local machine and the current environment. These
                // carry the packed version number.
                foreach (WinSpool.DRIVER_INFO_6 Driver in UI_EnumSpooler<WinSpool.DRIVER_INFO_6>(delegate (IntPtr param_Buffer, uint param_BufferSize, out uint param_BytesNeeded, out uint param_Returned)
                {
                    return WinSpool.EnumPrinterDriversW(null, null, 6, param_Buffer, param_BufferSize, out param_BytesNeeded, out param_Returned);
                }))
                {
                    if (String.Equals(Driver.pName, ModelComboBox.Text) == true)
                    {
                        ulong Version = Driver.dwlDriverVersion;
                        // The 64-bit version holds four 16-bit fields, high to low. For example,
                        // 0x000300000011_0002 gives 3.0.17.2.
                        InstalledDriverVerNumLabel.Text = (Version >> 48) + "." + ((Version >> 32) & 0xFFFF) + "." + ((Version >> 16) & 0xFFFF) + "." + (Version & 0xFFFF);
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, AppWindowCaptionLabel.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The shape of a spooler enumeration call: buffer, its size, the bytes it needs, and the
        /// count of entries written.
        /// </summary>
        private delegate bool UI_SpoolerEnumFunction(IntPtr param_Buffer, uint param_BufferSize, out uint param_BytesNeeded, out uint param_Returned);

        /// <summary>
        /// Runs a spooler enumeration twice: with no buffer it fails and tells the size needed,
        /// then it fills a buffer of that size. Returns the structures in the spooler's order.
        /// </summary>
        private List<T> UI_EnumSpooler<T>(UI_SpoolerEnumFunction param_EnumFunction)
        {
            List<T> return_List = new List<T>();
            uint BytesNeeded = 0;
            uint Returned = 0;

            // Only BytesNeeded from this call is used. The buffer is then sized to exactly that.
            param_EnumFunction(IntPtr.Zero, 0, out BytesNeeded, out Returned);
            IntPtr Buffer = Marshal.AllocHGlobal((int)BytesNeeded);
            try
            {
                // A false return is turned into an exception built from the last Win32 error, and
                // finally still frees the buffer.
                if (param_EnumFunction(Buffer, BytesNeeded, out BytesNeeded, out Returned) == false)
                {
                    throw new Win32Exception();
                }
                for (int loop = 0; loop < Returned; loop++)
                {
                    // Entries lie back to back at Marshal.SizeOf<T>() intervals. For example, 3
                    // entries of 40 bytes are read at offsets 0, 40 and 80. Each one is copied
                    // into a managed structure before finally frees the buffer.
                    return_List.Add(Marshal.PtrToStructure<T>(Buffer + loop * Marshal.SizeOf<T>()));
                }
            }
            finally
            {
                Marshal.FreeHGlobal(Buffer);
            }
            return return_List;
        }

        /// <summary>
        /// Opens the About page with the versions of this program and the OS, the chosen model's
        /// installed driver and the driver package inside this program.
        /// </summary>
        public void UI_AboutButtonHandler()
        {
            // Switching pages first runs the tab handler, which sets the About header and buttons
            // before the versions are filled in.
            MenuTabControl.SelectedTab = AboutTabPage;
            UI_GetSystemInformation();
            UI_ReadInstalledDriverVersion();
            try
            {
                // Windows names itself in the registry. Where that key is absent, as under Mono,
                // the platform's name stands in.
                Object ProductName = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName", null);
                // A missing value gives null, so the platform name is shown instead.
                if (ProductName != null)
                {
                    OSVersionNameLabel.Text = ProductName.ToString();
                }
                else
                {
                    OSVersionNameLabel.Text = Environment.OSVersion.Platform.ToString();
                }

                // Reset to the bare label each time, so opening About again does not keep
                // appending versions.
                DriverPackageVersionLabel.Text = UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_DriverPackageVersionLabel");
                // The INF is embedded in this assembly. A missing resource gives a null stream,
                // the reader's constructor throws, and the message box below reports it.
                using (StreamReader Package = new StreamReader(typeof(Form1).Assembly.GetManifestResourceStream("LanneVan.DriverPackage.inf")))
                {
                    String Line;
                    while ((Line = Package.ReadLine()) != null)
                    {
                        // The version follows the date: "DriverVer=08/01/2026,1.2.5.10".
                        if (Line.StartsWith("DriverVer") == true)
                        {
                            // Takes everything after the first comma, trimmed, and appends it for
                            // each matching line. A line with no comma gets index 0, so the whole
                            // line is appended.
                            DriverPackageVersionLabel.Text += " " + Line.Substring(Line.IndexOf(',') + 1).Trim();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, AppWindowCaptionLabel.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Fills PortComboBox with the names of the spooler's ports, in the spooler's order, with
        /// none chosen.
        /// </summary>
        public void UI_GeneratePortList()
        {
            // Clearing drops any selected port, so Next becomes disabled on the Port page. The
            // refresh button also goes through here.
            try
            {
                PortComboBox.Items.Clear();
                foreach (WinSpool.PORT_INFO_1 Port in UI_EnumSpooler<WinSpool.PORT_INFO_1>(delegate (IntPtr param_Buffer, uint param_BufferSize, out uint param_BytesNeeded, out uint param_Returned)
                {
                    // Level 1 returns only port names, for the local machine.
                    return WinSpool.EnumPortsW(null, 1, param_Buffer, param_BufferSize, out param_BytesNeeded, out param_Returned);
                }))
                {
                    PortComboBox.Items.Add(Port.pName);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, AppWindowCaptionLabel.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Adds a raw Standard TCP/IP port on 9100, named by HostNameTextBox, for the address in
        /// the four boxes. On success the Port page shows it chosen in the port list; on failure
        /// the error's message shows and the IP page stays.
        /// </summary>
        public unsafe void UI_CreateTCPPort()
        {
            // Holds the monitor handle, so finally closes it only if OpenPrinterW gave one.
            IntPtr PortMonitor = IntPtr.Zero;
            try
            {
                WinSpool.PORT_DATA_1 PortData = new WinSpool.PORT_DATA_1();
                UI_CopyManagedStringToWcharArray(HostNameTextBox.Text, PortData.sztPortName);
                UI_CopyManagedStringToWcharArray(IPTextBox1.Text + "." + IPTextBox2.Text + "." + IPTextBox3.Text + "." + IPTextBox4.Text, PortData.sztHostAddress);
                PortData.dwVersion = 1;
                // A raw TCP port. The byte stream goes unchanged to port 9100 on the host.
                PortData.dwProtocol = WinSpool.PROTOCOL_RAWTCP_TYPE;
                // cbSize is the structure's full size, and the same value is passed as the input
                // length to XcvDataW.
                PortData.cbSize = (uint)sizeof(WinSpool.PORT_DATA_1);
                PortData.dwPortNumber = 9100;

                WinSpool.PRINTER_DEFAULTS Defaults = new WinSpool.PRINTER_DEFAULTS();
                // Adding a port through the monitor needs administer access to the print server.
                Defaults.DesiredAccess = WinSpool.SERVER_ACCESS_ADMINISTER;
                uint OutputNeeded = 0;
                uint Status = 0;
                // Opens the transceiver interface of the standard TCP/IP port monitor and sends it
                // "AddPort" with PortData. If the open fails, the send is skipped, and either
                // failure raises the last Win32 error.
                if ((WinSpool.OpenPrinterW(",XcvMonitor Standard TCP/IP Port", out PortMonitor, ref Defaults) == false)
                    || (WinSpool.XcvDataW(PortMonitor, "AddPort", (IntPtr)(&PortData), PortData.cbSize, IntPtr.Zero, 0, out OutputNeeded, out Status) == false))
                {
                    throw new Win32Exception();
                }
                // The call itself can succeed while the monitor reports its own error code in
                // Status, which is raised as its own exception.
                if (Status != 0)
                {
                    throw new Win32Exception((int)Status);
                }

                UI_GeneratePortList();
                // Selects the new port by its exact name. If the name is not in the list, IndexOf
                // gives -1 and nothing is selected.
                PortComboBox.SelectedIndex = PortComboBox.Items.IndexOf(HostNameTextBox.Text);
                CurrentPortRadioButton.Checked = true;
                // Back on the Port page the tab handler enables Next, since a port is now
                // selected.
                MenuTabControl.SelectedTab = PortTabPage;
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, AppWindowCaptionLabel.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (PortMonitor != IntPtr.Zero)
                {
                    WinSpool.ClosePrinter(PortMonitor);
                }
            }
        }

        /// <summary>
        /// Unpacks the driver package into a folder under the temp path, hands it to the spooler
        /// and installs the chosen model's driver from it; with param_AddPrinter it also adds a
        /// printer named after the model on the port chosen in PortComboBox. InstallStatusLabel
        /// tells each step and any failure, and the unpacked folder is deleted afterwards.
        /// </summary>
        public void UI_InstallDriver(bool param_AddPrinter)
        {
            // The model name is also the driver name in the INF and the name of any printer added.
            String ModelNameStr = ModelComboBox.Text;
            // The name holds "Temp", which UI_DeleteDriverUnpackFolder requires.
            String UnpackDirectoryPathStr = Path.Combine(Path.GetTempPath(), "LanneVanDriverTemp");
            // The string-table text takes the model name as {0}. DoEvents shows it before the long
            // calls below.
            InstallStatusLabel.Text = String.Format(UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_InstallStatus_Installing"), ModelNameStr);
            Application.DoEvents();
            try
            {
                // CreateDirectory also returns an existing folder, and File.Create overwrites an
                // old copy of the INF with a fixed file name.
                String InfPathStr = Path.Combine(Directory.CreateDirectory(UnpackDirectoryPathStr).FullName, "norrifen.inf");
                using (Stream Package = typeof(Form1).Assembly.GetManifestResourceStream("LanneVan.DriverPackage.inf"))
                using (FileStream InfFile = File.Create(InfPathStr))
                {
                    Package.CopyTo(InfFile);
                }

                // The store path comes back in this buffer. Its length is passed in as the
                // capacity and updated by the call.
                StringBuilder DriverStoreInfPath = new StringBuilder(260);
                uint DriverStoreInfPathLength = (uint)DriverStoreInfPath.Capacity;
                // Copies the package into the driver store for the local machine and the current
                // environment, and returns an HRESULT, where 0 is success.
                int Result = WinSpool.UploadPrinterDriverPackageW(null, InfPathStr, null, 0, IntPtr.Zero, DriverStoreInfPath, ref DriverStoreInfPathLength);
                if (Result == 0)
                {
                    // Installs the model's driver from the store copy, and only after the upload
                    // succeeded. Result then holds whichever call failed.
                    Result = WinSpool.InstallPrinterDriverFromPackageW(null, DriverStoreInfPath.ToString(), ModelNameStr, null, 0);
                }
                // For example, 0x80070002 masked with 0xFFFF gives 2.
                if (Result != 0)
                {
                    // The spooler's HRESULTs wrap Win32 error codes in their low 16 bits.
                    throw new Win32Exception(Result & 0xFFFF);
                }
                // This replaces the "installing" line, so later lines append to it.
                InstallStatusLabel.Text = String.Format(UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_InstallStatus_DriverInstalled"), ModelNameStr);

                if (param_AddPrinter == true)
                {
                    WinSpool.PRINTER_INFO_2 PrinterInfo = new WinSpool.PRINTER_INFO_2();
                    PrinterInfo.pPrinterName = ModelNameStr;
                    // The port comes from the Port page's list. UI_NextButtonHandler sends true
                    // only when one is selected.
                    PrinterInfo.pPortName = PortComboBox.Text;
                    PrinterInfo.pDriverName = ModelNameStr;
                    PrinterInfo.pPrintProcessor = "winprint";
                    PrinterInfo.pDatatype = "RAW";
                    // A zero handle means the printer was not added. The handle is only closed
                    // afterwards.
                    IntPtr Printer = WinSpool.AddPrinterW(null, 2, ref PrinterInfo);
                    if (Printer == IntPtr.Zero)
                    {
                        throw new Win32Exception();
                    }
                    WinSpool.ClosePrinter(Printer);
                    InstallStatusLabel.Text += Environment.NewLine + String.Format(UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_InstallStatus_PrinterAdded"), ModelNameStr, PrinterInfo.pPortName);
                }
            }
            catch (Exception exc)
            {
                // Appended below any step already reported, so the label shows how far the
                // installation got.
                InstallStatusLabel.Text += Environment.NewLine + String.Format(UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_InstallStatus_Failed"), exc.Message);
            }
            // Reached after both success and failure, because the catch does not rethrow.
            UI_DeleteDriverUnpackFolder(UnpackDirectoryPathStr);
        }

        /// <summary>
        /// Removes the printer named after the chosen model where there is one, then the model's
        /// driver. UninstallStatusLabel tells what was removed, or why nothing was.
        /// </summary>
        public void UI_UnInstallDriver()
        {
            // Both the printer and the driver are looked up by the model name.
            String ModelNameStr = ModelComboBox.Text;
            IntPtr Printer = IntPtr.Zero;
            // Starts empty, because both outcomes below append to it.
            UninstallStatusLabel.Text = "";
            try
            {
                WinSpool.PRINTER_DEFAULTS Defaults = new WinSpool.PRINTER_DEFAULTS();
                // Deleting a printer needs full access to it.
                Defaults.DesiredAccess = WinSpool.PRINTER_ALL_ACCESS;
                // A model with no printer fails to open, and only its driver is removed.
                if (WinSpool.OpenPrinterW(ModelNameStr, out Printer, ref Defaults) == true)
                {
                    try
                    {
                        if (WinSpool.DeletePrinter(Printer) == false)
                        {
                            throw new Win32Exception();
                        }
                    }
                    finally
                    {
                        // Closed even when the delete throws, before the catch reports the error.
                        WinSpool.ClosePrinter(Printer);
                    }
                    // The newline lets the driver line follow on its own line.
                    UninstallStatusLabel.Text = String.Format(UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_UninstallStatus_PrinterRemoved"), ModelNameStr) + Environment.NewLine;
                }

                // Removes the driver for the local machine and the current environment, along with
                // its files that no other driver uses.
                if (WinSpool.DeletePrinterDriverExW(null, null, ModelNameStr, WinSpool.DPD_DELETE_UNUSED_FILES, 0) == true)
                {
                    UninstallStatusLabel.Text += String.Format(UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_UninstallStatus_DriverRemoved"), ModelNameStr);
                }
                else if (Marshal.GetLastWin32Error() == WinSpool.ERROR_UNKNOWN_PRINTER_DRIVER)
                {
                    UninstallStatusLabel.Text += String.Format(UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_UninstallStatus_NotInstalled"), ModelNameStr);
                }
                else
                {
                    throw new Win32Exception();
                }
            }
            catch (Exception exc)
            {
                UninstallStatusLabel.Text += String.Format(UI_ResourceManager[UI_SelectedLanguage].GetString("StrRes_UninstallStatus_Failed"), exc.Message);
            }
        }

        /// <summary>
        /// Load runs once the window exists and before it is first shown.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            UI_InitMainWindow();
        }

        /// <summary>
        /// Forwards the drag to the shared handlers. The caption label does the same, so dragging
        /// works on either.
        /// </summary>
        private void TopToolPanel_MouseDown(object sender, MouseEventArgs e)
        {
            UI_FormMouseDownHandler(e);
        }

        private void TopToolPanel_MouseMove(object sender, MouseEventArgs e)
        {
            UI_FormMouseMoveHandler(e);
        }

        private void TopToolPanel_MouseUp(object sender, MouseEventArgs e)
        {
            UI_FormMouseUpHandler();
        }

        /// <summary>
        /// e is relative to the label here, and mouse down and move come from the same control, so
        /// the offsets match.
        /// </summary>
        private void AppWindowCaptionLabel_MouseDown(object sender, MouseEventArgs e)
        {
            UI_FormMouseDownHandler(e);
        }

        private void AppWindowCaptionLabel_MouseMove(object sender, MouseEventArgs e)
        {
            UI_FormMouseMoveHandler(e);
        }

        private void AppWindowCaptionLabel_MouseUp(object sender, MouseEventArgs e)
        {
            UI_FormMouseUpHandler();
        }

        /// <summary>
        /// Also fires when code sets SelectedTab, and that is how every page switch reconfigures
        /// the buttons.
        /// </summary>
        private void MenuTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            UI_MenuTabControlIndexChangeHandler();
        }

        /// <summary>
        /// AboutButton stays disabled until UI_InitMainWindow has loaded the string tables.
        /// </summary>
        private void AboutButton_Click(object sender, EventArgs e)
        {
            UI_AboutButtonHandler();
        }

        /// <summary>
        /// The tab change runs the handler that sets the Language page header and buttons.
        /// </summary>
        private void LanguageChangeButton_Click(object sender, EventArgs e)
        {
            MenuTabControl.SelectedTab = LanguageTabPage;
        }

        private void BackButton_Click(object sender, EventArgs e)
        {
            UI_BackButtonHandler();
        }

        private void NextButton_Click(object sender, EventArgs e)
        {
            UI_NextButtonHandler();
        }

        /// <summary>
        /// Serves as both Cancel and Finish, and closes the window.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ModelComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UI_ModelComboBoxHandler();
        }

        private void InstallRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UI_InstallPnPRadioButtonHandler();
        }

        private void InstallAndAddPrinterRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UI_InstallAndAddPrinterRadioButtonHandler();
        }

        private void UnInstallRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UI_UnInstallRadioButtonHandler();
        }

        private void CurrentPortRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UI_CurrentPortRadioButtonHandler();
        }

        private void NewPortRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UI_NewPortRadioButtonHandler();
        }

        private void PortComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UI_PortComboBoxHandler();
        }

        /// <summary>
        /// Reloads the spooler's ports and clears any selected port.
        /// </summary>
        private void PortRefreshButton_Click(object sender, EventArgs e)
        {
            UI_GeneratePortList();
        }

        /// <summary>
        /// Each of the four IP boxes refreshes the proposed port name in the same way.
        /// </summary>
        private void IPTextBox1_TextChanged(object sender, EventArgs e)
        {
            UI_AutofillTCPPortName();
        }

        private void IPTextBox2_TextChanged(object sender, EventArgs e)
        {
            UI_AutofillTCPPortName();
        }

        private void IPTextBox3_TextChanged(object sender, EventArgs e)
        {
            UI_AutofillTCPPortName();
        }

        private void IPTextBox4_TextChanged(object sender, EventArgs e)
        {
            UI_AutofillTCPPortName();
        }

        /// <summary>
        /// Picking a language applies it at once and returns to Welcome.
        /// </summary>
        private void LanguageComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UI_LanguageComboBoxHandler();
        }
    }
}
