namespace synetec
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class FormMain : Form
    {
        private int selectedUserIndex = -1;
        /// <summary>
        /// 登录过的贴吧账号，UpLoadImg 从中取账号和它的 Cookie
        /// </summary>
        public List<TieBaUser> TieBaUserList = new List<TieBaUser>();
        private string cookieStr = "";
        private string balloonTitle = "";
        private string baseTitle = "";
        public string LastResult = "";
        private IContainer components = null;
        private MenuStrip menuStrip;
        private ToolStripMenuItem fileMenu;
        private ToolStripMenuItem titleMenu;
        private ToolStripMenuItem contentMenu;
        private ToolStripMenuItem accountMenu;
        private ToolStripMenuItem toolMenu;
        private ToolStripMenuItem helpMenu;
        private ToolStripMenuItem importMenuItem;
        private ToolStripMenuItem exportMenuItem;
        private ToolStripMenuItem exitMenuItem;
        private ToolStripMenuItem batchMenuItem;
        private ToolStripMenuItem shuffleMenuItem;
        private ToolStripMenuItem randomMenuItem;
        private ToolStripMenuItem addMenuItem;
        private ToolStripMenuItem editMenuItem;
        private ToolStripMenuItem deleteMenuItem;
        private ToolStripMenuItem clearMenuItem;
        private ToolStripMenuItem resetMenuItem;
        private ToolStripMenuItem loginMenuItem;
        private ToolStripMenuItem copyMenuItem;
        private ToolStripMenuItem pasteAMenuItem;
        private ToolStripMenuItem pasteBMenuItem;
        private ToolStripMenuItem pasteCMenuItem;
        private ToolStripMenuItem homeMenuItem;
        private ToolStripMenuItem editPassMenuItem;
        private ToolStripMenuItem supportMenuItem;
        private ToolStripMenuItem orderMenuItem;
        private ToolStripMenuItem sysMenuItem;
        private ToolStripMenuItem addListMenuItem;
        private ToolStripMenuItem editListMenuItem;
        private ToolStripMenuItem deleteListMenuItem;
        private ToolStrip toolStrip;
        private ToolStripButton startButton;
        private ToolStripButton stopButton;
        private SplitContainer splitContainer;
        private ListView contentListView;
        private ColumnHeader contentColumn;
        private ContextMenuStrip listMenu;
        private DataGridView TitleGrid;
        private TextBox suiJiTextBox;
        private LinkLabel linkLabel;
        private NotifyIcon trayIcon;
        private SaveFileDialog exportDialog;
        private OpenFileDialog importDialog;
        private Timer autoSendTimer;

        public FormMain()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormMain));
            this.menuStrip = new MenuStrip();
            this.fileMenu = new ToolStripMenuItem();
            this.titleMenu = new ToolStripMenuItem();
            this.contentMenu = new ToolStripMenuItem();
            this.accountMenu = new ToolStripMenuItem();
            this.toolMenu = new ToolStripMenuItem();
            this.helpMenu = new ToolStripMenuItem();
            this.importMenuItem = new ToolStripMenuItem();
            this.exportMenuItem = new ToolStripMenuItem();
            this.exitMenuItem = new ToolStripMenuItem();
            this.batchMenuItem = new ToolStripMenuItem();
            this.shuffleMenuItem = new ToolStripMenuItem();
            this.randomMenuItem = new ToolStripMenuItem();
            this.addMenuItem = new ToolStripMenuItem();
            this.editMenuItem = new ToolStripMenuItem();
            this.deleteMenuItem = new ToolStripMenuItem();
            this.clearMenuItem = new ToolStripMenuItem();
            this.resetMenuItem = new ToolStripMenuItem();
            this.loginMenuItem = new ToolStripMenuItem();
            this.copyMenuItem = new ToolStripMenuItem();
            this.pasteAMenuItem = new ToolStripMenuItem();
            this.pasteBMenuItem = new ToolStripMenuItem();
            this.pasteCMenuItem = new ToolStripMenuItem();
            this.homeMenuItem = new ToolStripMenuItem();
            this.editPassMenuItem = new ToolStripMenuItem();
            this.supportMenuItem = new ToolStripMenuItem();
            this.orderMenuItem = new ToolStripMenuItem();
            this.sysMenuItem = new ToolStripMenuItem();
            this.addListMenuItem = new ToolStripMenuItem();
            this.editListMenuItem = new ToolStripMenuItem();
            this.deleteListMenuItem = new ToolStripMenuItem();
            this.toolStrip = new ToolStrip();
            this.startButton = new ToolStripButton();
            this.stopButton = new ToolStripButton();
            this.splitContainer = new SplitContainer();
            this.contentListView = new ListView();
            this.contentColumn = new ColumnHeader();
            this.listMenu = new ContextMenuStrip(this.components);
            this.TitleGrid = new DataGridView();
            this.suiJiTextBox = new TextBox();
            this.linkLabel = new LinkLabel();
            this.trayIcon = new NotifyIcon(this.components);
            this.exportDialog = new SaveFileDialog();
            this.importDialog = new OpenFileDialog();
            this.autoSendTimer = new Timer(this.components);
            this.menuStrip.SuspendLayout();
            this.toolStrip.SuspendLayout();
            ((ISupportInitialize)this.splitContainer).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.listMenu.SuspendLayout();
            ((ISupportInitialize)this.TitleGrid).BeginInit();
            base.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new ToolStripItem[] { this.fileMenu, this.titleMenu, this.contentMenu, this.accountMenu, this.toolMenu, this.helpMenu });
            this.menuStrip.Name = "menuStrip";
            this.fileMenu.DropDownItems.AddRange(new ToolStripItem[] { this.importMenuItem, this.exportMenuItem, this.exitMenuItem });
            this.fileMenu.Text = "文件";
            this.titleMenu.DropDownItems.AddRange(new ToolStripItem[] { this.batchMenuItem, this.shuffleMenuItem, this.randomMenuItem });
            this.titleMenu.Text = "标题";
            this.contentMenu.DropDownItems.AddRange(new ToolStripItem[] { this.addMenuItem, this.editMenuItem, this.deleteMenuItem, this.clearMenuItem, this.resetMenuItem });
            this.contentMenu.Text = "内容";
            this.accountMenu.DropDownItems.AddRange(new ToolStripItem[] { this.loginMenuItem });
            this.accountMenu.Text = "账号";
            this.toolMenu.DropDownItems.AddRange(new ToolStripItem[] { this.copyMenuItem, this.pasteAMenuItem, this.pasteBMenuItem, this.pasteCMenuItem });
            this.toolMenu.Text = "工具";
            this.helpMenu.DropDownItems.AddRange(new ToolStripItem[] { this.homeMenuItem, this.editPassMenuItem, this.supportMenuItem, this.orderMenuItem, this.sysMenuItem });
            this.helpMenu.Text = "帮助";
            this.importMenuItem.Text = "导入标题…";
            this.importMenuItem.Click += new EventHandler(this.OnImportFileClick);
            this.exportMenuItem.Text = "导出标题…";
            this.exportMenuItem.Click += new EventHandler(this.OnExportClick);
            this.exitMenuItem.Text = "退出";
            this.exitMenuItem.Click += new EventHandler(this.OnExitClick);
            this.batchMenuItem.Text = "批量生成标题…";
            this.batchMenuItem.Click += new EventHandler(this.OnBatchImportClick);
            this.shuffleMenuItem.Text = "随机排序";
            this.shuffleMenuItem.Click += new EventHandler(this.OnShuffleClick);
            this.randomMenuItem.Text = "随机文本…";
            this.randomMenuItem.Click += new EventHandler(this.OnRandomClick);
            this.addMenuItem.Text = "添加";
            this.addMenuItem.Click += new EventHandler(this.OnAddClick);
            this.editMenuItem.Text = "修改";
            this.editMenuItem.Click += new EventHandler(this.OnEditClick);
            this.deleteMenuItem.Text = "删除";
            this.deleteMenuItem.Click += new EventHandler(this.OnDeleteClick);
            this.clearMenuItem.Text = "清空";
            this.clearMenuItem.Click += new EventHandler(this.OnClearAllClick);
            this.resetMenuItem.Text = "重置";
            this.resetMenuItem.Click += new EventHandler(this.OnResetClick);
            this.loginMenuItem.Text = "登录百度账号…";
            this.loginMenuItem.Click += new EventHandler(this.OnLoginClick);
            this.copyMenuItem.Text = "复制粘贴";
            this.copyMenuItem.Click += new EventHandler(this.OnCopyClick);
            this.pasteAMenuItem.Text = "粘贴参数一";
            this.pasteAMenuItem.Click += new EventHandler(this.CopyAndPasteA);
            this.pasteBMenuItem.Text = "粘贴参数二";
            this.pasteBMenuItem.Click += new EventHandler(this.CopyAndPasteB);
            this.pasteCMenuItem.Text = "粘贴参数三";
            this.pasteCMenuItem.Click += new EventHandler(this.CopyAndPasteC);
            this.homeMenuItem.Text = "官方网站";
            this.homeMenuItem.Click += new EventHandler(this.OpenHomePage);
            this.editPassMenuItem.Text = "修改密码…";
            this.editPassMenuItem.Click += new EventHandler(this.ShowEditPassDialog);
            this.supportMenuItem.Text = "联系客服…";
            this.supportMenuItem.Click += new EventHandler(this.ShowSupportDialog);
            this.orderMenuItem.Text = "购买授权…";
            this.orderMenuItem.Click += new EventHandler(this.ShowOrderDialog);
            this.sysMenuItem.Text = "系统设置…";
            this.sysMenuItem.Click += new EventHandler(this.ShowSystemDialog);
            this.addListMenuItem.Text = "添加";
            this.addListMenuItem.Click += new EventHandler(this.AddDetail);
            this.editListMenuItem.Text = "修改";
            this.editListMenuItem.Click += new EventHandler(this.EditDetail);
            this.deleteListMenuItem.Text = "删除";
            this.deleteListMenuItem.Click += new EventHandler(this.DeleteSelected);
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new ToolStripItem[] { this.startButton, this.stopButton });
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Paint += new PaintEventHandler(this.OnToolStripPaint);
            this.startButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.startButton.Text = "开始 Ctrl+F9";
            this.startButton.Click += new EventHandler(this.OnStartClick);
            this.stopButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.stopButton.Enabled = false;
            this.stopButton.Text = "停止 Ctrl+F10";
            this.stopButton.Click += new EventHandler(this.OnStopClick);
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = DockStyle.Fill;
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Panel1.Controls.Add(this.contentListView);
            this.splitContainer.Panel2.Controls.Add(this.TitleGrid);
            this.splitContainer.Size = new Size(884, 441);
            this.splitContainer.SplitterDistance = 360;
            // 
            // contentListView
            // 
            this.contentListView.Columns.AddRange(new ColumnHeader[] { this.contentColumn });
            this.contentListView.ContextMenuStrip = this.listMenu;
            this.contentListView.Dock = DockStyle.Fill;
            this.contentListView.FullRowSelect = true;
            this.contentListView.HideSelection = false;
            this.contentListView.Name = "contentListView";
            this.contentListView.View = View.Details;
            this.contentListView.MouseDoubleClick += new MouseEventHandler(this.OnItemDoubleClick);
            this.contentColumn.Text = "内容";
            this.contentColumn.Width = 335;
            this.listMenu.Items.AddRange(new ToolStripItem[] { this.addListMenuItem, this.editListMenuItem, this.deleteListMenuItem });
            this.listMenu.Name = "listMenu";
            // 
            // TitleGrid
            // 
            this.TitleGrid.AllowUserToAddRows = false;
            this.TitleGrid.Dock = DockStyle.Fill;
            this.TitleGrid.Name = "TitleGrid";
            this.TitleGrid.ReadOnly = true;
            // 
            // suiJiTextBox
            // 
            this.suiJiTextBox.Dock = DockStyle.Bottom;
            this.suiJiTextBox.Multiline = true;
            this.suiJiTextBox.Name = "suiJiTextBox";
            this.suiJiTextBox.ReadOnly = true;
            this.suiJiTextBox.ScrollBars = ScrollBars.Vertical;
            this.suiJiTextBox.Size = new Size(884, 60);
            // 
            // linkLabel
            // 
            this.linkLabel.Dock = DockStyle.Bottom;
            this.linkLabel.Name = "linkLabel";
            this.linkLabel.Text = "推广";
            this.linkLabel.Visible = false;
            this.linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.ShowPromoDialog);
            // 
            // trayIcon
            // 
            this.trayIcon.Icon = (Icon)resources.GetObject("trayIcon.Icon");
            this.trayIcon.Text = "synetec";
            this.trayIcon.Visible = true;
            this.trayIcon.DoubleClick += new EventHandler(this.OnTrayRestore);
            // 
            // exportDialog
            // 
            this.exportDialog.Filter = "文本文件|*.txt";
            this.importDialog.Filter = "文本文件|*.txt";
            // 
            // autoSendTimer
            // 
            this.autoSendTimer.Interval = 60000;
            this.autoSendTimer.Tick += new EventHandler(this.CheckAuthorization);
            // 
            // FormMain
            // 
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(884, 561);
            base.Controls.Add(this.splitContainer);
            base.Controls.Add(this.suiJiTextBox);
            base.Controls.Add(this.linkLabel);
            base.Controls.Add(this.toolStrip);
            base.Controls.Add(this.menuStrip);
            this.Font = new Font("宋体", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            base.KeyPreview = true;
            base.MainMenuStrip = this.menuStrip;
            base.Name = "FormMain";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "synetec";
            base.Load += new EventHandler(this.FormMain_Load);
            base.KeyDown += new KeyEventHandler(this.OnKeyDown);
            base.Resize += new EventHandler(this.OnResize);
            base.FormClosing += new FormClosingEventHandler(this.OnFormClosing);
            base.FormClosed += new FormClosedEventHandler(this.UnregisterHotKeys);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((ISupportInitialize)this.splitContainer).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.listMenu.ResumeLayout(false);
            ((ISupportInitialize)this.TitleGrid).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
