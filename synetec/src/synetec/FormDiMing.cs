/*
 * Loads province, city and area tables when the form loads and fills a checkable TreeView from
 * them across several threads. FormDiMing_Load runs the three queries, then starts a thread for
 * LoadProvinces. LoadProvinces adds each province through a blocking Invoke and hands it to a
 * background LoadCity thread, which filters the city and area tables by the parent's code. The
 * worker threads never add to the TreeView directly: every insertion goes through AddNode or
 * AddTreeNode. Context-menu actions and left clicks change check states and refresh a checked-node
 * count in the status bar, and the OK button ends the dialog with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Data;
using synetec.Com;
using System.Data.SqlClient;
using System.Drawing;


namespace synetec
{
    /// <summary>
    /// Dialog with a three-level checkable tree of provinces, cities and areas. Worker threads
    /// build the tree, but every node insertion is marshalled to the UI thread.
    /// </summary>
    public class FormDiMing : Form
    {
        /// <summary>
        /// LoadArea is the only code here that changes this counter, decrementing it by one per
        /// call.
        /// </summary>
        private int pendingCount = 0;
        /// <summary>
        /// Callbacks the owner may set. Each On* method below calls its delegate only when one is
        /// assigned, so any of these can be left null.
        /// </summary>
        public InvokDelegate.StringHandler OutPutText;
        public InvokDelegate.SetProcessValueHandler SetProcessValue;
        public InvokDelegate.CompleteHandler Complete;
        public InvokDelegate.WaitHandler Wait;
        public InvokDelegate.ErrorProcHandler Error;
        private ProNode rootNode = new ProNode();
        /// <summary>
        /// Assigned in FormDiMing_Load before the loader thread starts and only read afterwards: by
        /// LoadProvinces for provinces and by LoadCity for cities and areas.
        /// </summary>
        private DataTable provinceTable;
        private DataTable cityTable;
        private DataTable areaTable;
        private System.ComponentModel.IContainer components = null;
        private GroupBox regionGroupBox;
        public TreeView RegionTree;
        private Panel bottomPanel;
        public CheckBox SecondOptionBox;
        public CheckBox FirstOptionBox;
        private Button okButton;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel statusLabel;
        private ToolStripStatusLabel extraStatusLabel;
        private ContextMenuStrip treeContextMenu;
        private ToolStripMenuItem checkAllMenuItem;
        private ToolStripMenuItem invertMenuItem;
        private ToolStripMenuItem uncheckAllMenuItem;
        private ToolStripMenuItem checkProvincesMenuItem;
        private ToolStripMenuItem checkCitiesMenuItem;
        private ToolStripMenuItem checkAreasMenuItem;
        private ToolStripMenuItem checkChildrenMenuItem;
        private ToolStripMenuItem uncheckChildrenMenuItem;
        private ToolStripMenuItem checkDescendantsMenuItem;
        private ToolStripMenuItem uncheckDescendantsMenuItem;
        private ToolStripMenuItem uncheckCustomMenuItem;

        //
        // FormDiMing
        //
        public FormDiMing()
        {
            // Builds the controls and wires the Load handler, so no data is queried until the form
            // first loads.
            this.InitializeComponent();
        }

        /// <summary>
        /// Fills the tree on the UI thread, apart from the thread started in FormDiMing_Load.
        /// Nothing clears RegionTree first, so calling it after the form has loaded adds every
        /// province again.
        /// </summary>
        public void LoadTree()
        {
            // BeginInvoke queues the load on the UI thread and returns at once.
            this.BeginInvoke(new MethodInvoker(this.LoadTreeMethod));
        }

        /// <summary>
        /// Runs on the UI thread when queued by LoadTree. There, AddTreeNode's Invoke runs its
        /// delegate directly, because Invoke called on the owning thread does not queue.
        /// </summary>
        public void LoadTreeMethod()
        {
            this.LoadProvinces();
        }


        /// <summary>
        /// Reads provinceTable in row order, so provinces appear in query order even though their
        /// children arrive in any order. Runs either on the thread from FormDiMing_Load or on the
        /// UI thread through LoadTreeMethod.
        /// </summary>
        public void LoadProvinces()
        {
            foreach (DataRow dr in this.provinceTable.Rows)
            {
                TreeNode pNode = new TreeNode();
                // Column names come from the string table. If a name is not a column of the table,
                // the row indexer throws and the loop stops.
                pNode.Text = dr[Resources2.StringTable.GetString(6260)].ToString();
                // Only province nodes get a Tag. LoadCity reads it back as the parent code for the
                // city filter.
                pNode.Tag = dr[Resources2.StringTable.GetString(6280)];

                // Invoke is synchronous, so this loop waits for every province to be added before
                // moving on.
                this.AddTreeNode(this.RegionTree, pNode);

                // Each province gets its own thread for its cities and areas, so branches fill in
                // parallel and their order of completion is not fixed. The province node is
                // already in the tree here because AddTreeNode blocks until the UI thread has
                // added it.
                Thread t = new Thread(new ParameterizedThreadStart(this.LoadCity));
                // Background threads do not keep the process alive, so closing the application
                // does not wait for branches still loading.
                t.IsBackground = true;
                // The province TreeNode is the thread argument. LoadCity receives it as object and
                // casts it back.
                t.Start(pNode);
            }
        }

        /// <summary>
        /// Runs once per province on its own worker thread. It reads the province's Tag, builds new
        /// nodes locally and leaves every insertion to AddNode.
        /// </summary>
        public void LoadCity(object objProvince)
        {
            TreeNode pNode = (TreeNode)objProvince;
            // The code is turned into text because it is concatenated into the DataTable.Select
            // filter expression below.
            string pCode = pNode.Tag.ToString();
            // Select returns the matching rows as an array. When the province has no cities it
            // returns an empty array and nothing is added under the province.
            DataRow[] drs = this.cityTable.Select(
                Resources2.StringTable.GetString(6304) + pCode + Resources2.StringTable.GetString(6324)
                );
            foreach (DataRow dr in drs)
            {
                TreeNode cNode = new TreeNode();
                // The city code lives only in this local and is not stored on cNode, so the areas
                // are looked up here rather than later from the node.
                string cCode = dr[Resources2.StringTable.GetString(6330)].ToString();
                cNode.Text = dr[Resources2.StringTable.GetString(6346)].ToString();
                // The city is attached before its areas are queried, so each area is added under a
                // node that is already in the tree.
                this.AddNode(pNode, cNode);
                // Areas are filtered with the same two string-table fragments as the cities, with
                // the city code in place of the province code.
                DataRow[] areaRows = this.areaTable.Select(
                    Resources2.StringTable.GetString(6304) + cCode + Resources2.StringTable.GetString(6324)
                    );
                foreach (DataRow areaRow in areaRows)
                {
                    TreeNode aNode = new TreeNode();
                    aNode.Text = areaRow[Resources2.StringTable.GetString(6358)].ToString();
                    // Each area is added by its own blocking Invoke, so a city with 10 areas makes
                    // 10 separate round trips to the UI thread.
                    this.AddNode(cNode, aNode);
                }
            }
        }

        /// <summary>
        /// Adds areas from a ProNode held in the city node's Tag instead of querying areaTable. It
        /// then decrements pendingCount and may raise OnComplete.
        /// </summary>
        public void LoadArea(object objCity)
        {
            TreeNode cNode = (TreeNode)objCity;
            // The city node's Tag must be a ProNode whose Nodes hold the areas. Any other Tag
            // makes this cast throw.
            ProNode c = (ProNode)cNode.Tag;
            // Areas are added in the order they appear in c.Nodes.
            foreach (ProNode a in c.Nodes)
            {
                TreeNode aNode = new TreeNode();
                aNode.Text = a.Text;
                this.AddNode(cNode, aNode);
            }
            // Starting from 0, the first call already drops the count to -1 and raises OnComplete.
            // Completion waits for more than one call only if the count was raised beforehand.
            this.pendingCount--;
            if (this.pendingCount <= 0)
            {
                this.OnComplete();
            }
        }

        /// <summary>
        /// Attaches a child under a node that is already in the tree. When the caller is already on
        /// the UI thread, Invoke runs AddNodeMethod immediately.
        /// </summary>
        public void AddNode(TreeNode parentNode, TreeNode subNode)
        {
            // Worker threads must not touch the TreeView directly. Invoke runs the add on the UI
            // thread and blocks the caller until it is done. Once the dialog is closed and
            // disposed, Invoke throws and the node is dropped.
            try
            {
                this.Invoke(new AddNodeHandler(this.AddNodeMethod), new object[] { parentNode, subNode });
            }
            catch (InvalidOperationException) { }
        }

        /// <summary>
        /// Runs on the UI thread. A child added to a node already in the TreeView shows at once.
        /// </summary>
        public void AddNodeMethod(TreeNode parentNode, TreeNode subNode)
        {

            parentNode.Nodes.Add(subNode);
        }

        /// <summary>
        /// Same as AddNode but for top-level nodes, with the same catch. After the form is
        /// disposed, provinces are dropped, yet LoadProvinces still starts a LoadCity thread for
        /// each one.
        /// </summary>
        public void AddTreeNode(TreeView tv, TreeNode subNode)
        {
            try
            {
                this.Invoke(new AddTreeNodeHandler(this.AddTreeNodeMethod), new object[] { tv, subNode });
            }
            catch (InvalidOperationException) { }
        }

        /// <summary>
        /// Runs on the UI thread and appends to the root collection, so provinces keep the order in
        /// which LoadProvinces added them.
        /// </summary>
        public void AddTreeNodeMethod(TreeView tv, TreeNode subNode)
        {
            tv.Nodes.Add(subNode);
        }

        /// <summary>
        /// Counts every checked node on the first three levels, and a parent and its children each
        /// count separately. For example, one province with 2 cities of 3 areas each, all checked,
        /// gives 1 + 2 + 6 = 9.
        /// </summary>
        public void UpdateCheckedCount()
        {
            int checkedCount = 0;
            foreach (TreeNode tnp in this.RegionTree.Nodes)
            {
                if (tnp.Checked) checkedCount++;
                foreach (TreeNode tnc in tnp.Nodes)
                {
                    if (tnc.Checked) checkedCount++;
                    foreach (TreeNode tna in tnc.Nodes)
                    {
                        if (tna.Checked) checkedCount++;
                    }
                }
            }
            // Writes the label directly, so this must run on the UI thread. Every caller here is a
            // UI event handler.
            this.statusLabel.Text = Resources2.StringTable.GetString(6370) + checkedCount.ToString() + Resources2.StringTable.GetString(6388);
        }

        //
        // Form_Load
        //
        private void FormDiMing_Load(object sender, EventArgs e)
        {
            // All three queries run on the UI thread inside Load, so the form does not appear
            // until they return.
            synetec.Com.DataAccess dataAccess = new synetec.Com.DataAccess();
            this.provinceTable = dataAccess.GetTable(
                Resources2.StringTable.GetString(6396)
                );
            this.cityTable = dataAccess.GetTable(
                Resources2.StringTable.GetString(6444)
                );
            this.areaTable = dataAccess.GetTable(
                Resources2.StringTable.GetString(6484)
                );
            // The three tables must be assigned before this thread starts, because LoadProvinces and
            // LoadCity read them without checks.
            new Thread(new ThreadStart(this.LoadProvinces)).Start();
            // Set right after the loader thread starts. It stays until UpdateCheckedCount replaces
            // it on a left click or a menu action, because finishing the load does not update it.
            this.statusLabel.Text =
                Resources2.StringTable.GetString(6524);
        }

        /// <summary>
        /// Each On* method raises its callback on the thread that calls it.
        /// </summary>
        public void OnOutPutText(string str)
        {
            if (OutPutText != null)
            {
                OutPutText(str);
            }
        }

        public void OnSetProcessValue(int value, int maxValue, string str)
        {
            if (SetProcessValue != null)
            {
                SetProcessValue(value, maxValue, str);
            }
        }

        /// <summary>
        /// Reached from LoadArea, so Complete runs on whatever thread called LoadArea, which need
        /// not be the UI thread.
        /// </summary>
        public void OnComplete()
        {
            if (Complete != null)
            {
                Complete();
            }
        }

        public void OnWait()
        {
            if (Wait != null)
            {
                Wait();
            }
        }

        public void OnError(string str)
        {
            if (Error != null)
            {
                Error(str);
            }
        }
        #region 右键菜单
        /// <summary>
        /// TreeView does not cascade Checked to children, so each level is set explicitly. The same
        /// applies to the other bulk actions.
        /// </summary>
        private void checkAllMenuItem_Click(object sender, EventArgs e)
        {
            // SourceControl is the control the menu was opened over. treeContextMenu is assigned
            // only to RegionTree, so tv is RegionTree here and in every handler below.
            TreeView tv = this.treeContextMenu.SourceControl as TreeView;
            foreach (TreeNode tnp in tv.Nodes)
            {
                tnp.Checked = true;
                foreach (TreeNode tnc in tnp.Nodes)
                {
                    tnc.Checked = true;
                    foreach (TreeNode tna in tnc.Nodes)
                    {
                        tna.Checked = true;
                    }
                }
            }
            this.UpdateCheckedCount();
        }

        /// <summary>
        /// Each node is flipped on its own state, not its parent's. A checked province with
        /// unchecked cities ends up unchecked with checked cities.
        /// </summary>
        private void invertMenuItem_Click(object sender, EventArgs e)
        {
            TreeView tv = this.treeContextMenu.SourceControl as TreeView;
            foreach (TreeNode tnp in tv.Nodes)
            {
                tnp.Checked = !tnp.Checked;
                foreach (TreeNode tnc in tnp.Nodes)
                {
                    tnc.Checked = !tnc.Checked;
                    foreach (TreeNode tna in tnc.Nodes)
                    {
                        tna.Checked = !tna.Checked;
                    }
                }
            }
            this.UpdateCheckedCount();
        }

        private void uncheckAllMenuItem_Click(object sender, EventArgs e)
        {
            TreeView tv = this.treeContextMenu.SourceControl as TreeView;
            foreach (TreeNode tnp in tv.Nodes)
            {
                tnp.Checked = false;
                foreach (TreeNode tnc in tnp.Nodes)
                {
                    tnc.Checked = false;
                    foreach (TreeNode tna in tnc.Nodes)
                    {
                        tna.Checked = false;
                    }
                }
            }
            this.UpdateCheckedCount();
        }

        /// <summary>
        /// Only the top level changes. Cities and areas keep their state.
        /// </summary>
        private void checkProvincesMenuItem_Click(object sender, EventArgs e)
        {
            TreeView tv = this.treeContextMenu.SourceControl as TreeView;
            foreach (TreeNode tnp in tv.Nodes)
            {
                tnp.Checked = true;
            }
            this.UpdateCheckedCount();
        }

        /// <summary>
        /// Only the second level changes. Provinces and areas keep their state.
        /// </summary>
        private void checkCitiesMenuItem_Click(object sender, EventArgs e)
        {
            TreeView tv = this.treeContextMenu.SourceControl as TreeView;
            foreach (TreeNode tnp in tv.Nodes)
            {
                foreach (TreeNode tnc in tnp.Nodes)
                {
                    tnc.Checked = true;
                }
            }
            this.UpdateCheckedCount();
        }

        /// <summary>
        /// Only the third level changes. Provinces and cities keep their state.
        /// </summary>
        private void checkAreasMenuItem_Click(object sender, EventArgs e)
        {
            TreeView tv = this.treeContextMenu.SourceControl as TreeView;
            foreach (TreeNode tnp in tv.Nodes)
            {
                foreach (TreeNode tnc in tnp.Nodes)
                {
                    foreach (TreeNode tna in tnc.Nodes)
                    {
                        tna.Checked = true;
                    }
                }
            }
            this.UpdateCheckedCount();
        }

        /// <summary>
        /// Only direct children of the right-clicked node change. If the click hit empty space,
        /// SelectedNode is null and only the count is refreshed.
        /// </summary>
        private void checkChildrenMenuItem_Click(object sender, EventArgs e)
        {
            TreeView tv = this.treeContextMenu.SourceControl as TreeView;
            if (tv.SelectedNode != null)
            {
                foreach (TreeNode tn in tv.SelectedNode.Nodes)
                {
                    tn.Checked = true;
                }
            }
            this.UpdateCheckedCount();
        }

        /// <summary>
        /// Mirror of checkChildrenMenuItem_Click that clears the direct children instead of
        /// checking them.
        /// </summary>
        private void uncheckChildrenMenuItem_Click(object sender, EventArgs e)
        {
            TreeView tv = this.treeContextMenu.SourceControl as TreeView;
            if (tv.SelectedNode != null)
            {
                foreach (TreeNode tn in tv.SelectedNode.Nodes)
                {
                    tn.Checked = false;
                }
            }
            this.UpdateCheckedCount();
        }

        /// <summary>
        /// This reaches three levels below the selection, which covers everything under a province.
        /// For a city it reaches its areas only.
        /// </summary>
        private void checkDescendantsMenuItem_Click(object sender, EventArgs e)
        {
            TreeView tv = this.treeContextMenu.SourceControl as TreeView;
            if (tv.SelectedNode != null)
            {
                foreach (TreeNode tnp in tv.SelectedNode.Nodes)
                {
                    tnp.Checked = true;
                    foreach (TreeNode tnc in tnp.Nodes)
                    {
                        tnc.Checked = true;
                        foreach (TreeNode tna in tnc.Nodes)
                        {
                            tna.Checked = true;
                        }
                    }
                }
            }
            this.UpdateCheckedCount();
        }

        /// <summary>
        /// Same reach as checkDescendantsMenuItem_Click, but clears states. In both handlers the
        /// selected node itself keeps its own state.
        /// </summary>
        private void uncheckDescendantsMenuItem_Click(object sender, EventArgs e)
        {
            TreeView tv = this.treeContextMenu.SourceControl as TreeView;
            if (tv.SelectedNode != null)
            {
                foreach (TreeNode tnp in tv.SelectedNode.Nodes)
                {
                    tnp.Checked = false;
                    foreach (TreeNode tnc in tnp.Nodes)
                    {
                        tnc.Checked = false;
                        foreach (TreeNode tna in tnc.Nodes)
                        {
                            tna.Checked = false;
                        }
                    }
                }
            }
            this.UpdateCheckedCount();
        }

        /// <summary>
        /// Only the area level is examined, and only names ending in the suffix are unchecked.
        /// Nothing is ever checked here.
        /// </summary>
        private void uncheckCustomMenuItem_Click(object sender, EventArgs e)
        {
            TreeView tv = this.treeContextMenu.SourceControl as TreeView;
            foreach (TreeNode tnp in tv.Nodes)
            {
                foreach (TreeNode tnc in tnp.Nodes)
                {
                    foreach (TreeNode tna in tnc.Nodes)
                    {
                        // EndsWith with a plain string argument compares using the current
                        // culture.
                        if (tna.Text.EndsWith(Resources2.StringTable.GetString(6548)))
                        {
                            tna.Checked = false;
                        }
                    }
                }
            }
            this.UpdateCheckedCount();

        }
        #endregion

        /// <summary>
        /// A right-click does not select a node by default. Setting SelectedNode here lets the
        /// children and descendants actions work on the node under the cursor, or on none when
        /// GetNodeAt returns null.
        /// </summary>
        private void RegionTree_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                this.RegionTree.SelectedNode = this.RegionTree.GetNodeAt(e.X, e.Y);
            }
        }

        /// <summary>
        /// Only left clicks refresh the count. Bulk actions refresh it themselves.
        /// </summary>
        private void RegionTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.UpdateCheckedCount();
            }
        }

        /// <summary>
        /// Empty handler. The panel paints with its default behaviour.
        /// </summary>
        private void bottomPanel_Paint(object sender, PaintEventArgs e)
        {

        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the form when it is shown modally.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// components is the container that treeContextMenu was created with, so disposing it
        /// disposes the menu. The controls in Controls are disposed by base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docking is laid out from the last control in Controls to the first. statusStrip, a
        /// StatusStrip that docks to the bottom by default, takes the bottom edge, bottomPanel sits
        /// above it, and regionGroupBox fills the rest. Reordering the Controls.Add calls changes
        /// this layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDiMing));
            this.regionGroupBox = new GroupBox();
            this.RegionTree = new TreeView();
            this.treeContextMenu = new ContextMenuStrip(this.components);
            this.checkAllMenuItem = new ToolStripMenuItem();
            this.invertMenuItem = new ToolStripMenuItem();
            this.uncheckAllMenuItem = new ToolStripMenuItem();
            this.checkProvincesMenuItem = new ToolStripMenuItem();
            this.checkCitiesMenuItem = new ToolStripMenuItem();
            this.checkAreasMenuItem = new ToolStripMenuItem();
            this.checkChildrenMenuItem = new ToolStripMenuItem();
            this.uncheckChildrenMenuItem = new ToolStripMenuItem();
            this.checkDescendantsMenuItem = new ToolStripMenuItem();
            this.uncheckDescendantsMenuItem = new ToolStripMenuItem();
            this.uncheckCustomMenuItem = new ToolStripMenuItem();
            this.bottomPanel = new Panel();
            this.SecondOptionBox = new CheckBox();
            this.FirstOptionBox = new CheckBox();
            this.okButton = new Button();
            this.statusStrip = new StatusStrip();
            this.statusLabel = new ToolStripStatusLabel();
            this.extraStatusLabel = new ToolStripStatusLabel();
            this.regionGroupBox.SuspendLayout();
            this.treeContextMenu.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            //
            // regionGroupBox
            //
            this.regionGroupBox.Controls.Add(this.RegionTree);
            this.regionGroupBox.Dock = DockStyle.Fill;
            this.regionGroupBox.Location = new Point(2, 2);
            this.regionGroupBox.Margin = new Padding(2);
            this.regionGroupBox.Name = Resources2.StringTable.GetString(6554);
            this.regionGroupBox.Padding = new Padding(2);
            this.regionGroupBox.Size = new Size(285, 374);
            this.regionGroupBox.TabIndex = 1;
            this.regionGroupBox.TabStop = false;
            this.regionGroupBox.Text = Resources2.StringTable.GetString(6576);
            //
            // RegionTree
            //
            this.RegionTree.CheckBoxes = true;
            this.RegionTree.ContextMenuStrip = this.treeContextMenu;
            this.RegionTree.Dock = DockStyle.Fill;
            this.RegionTree.Font = new Font(Resources2.StringTable.GetString(4914), 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.RegionTree.Location = new Point(2, 16);
            this.RegionTree.Margin = new Padding(2);
            this.RegionTree.Name = Resources2.StringTable.GetString(6588);
            this.RegionTree.Size = new Size(281, 356);
            this.RegionTree.TabIndex = 0;
            this.RegionTree.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.RegionTree_NodeMouseClick);
            this.RegionTree.MouseDown += new MouseEventHandler(this.RegionTree_MouseDown);
            //
            // treeContextMenu
            //
            this.treeContextMenu.ImageScalingSize = new Size(20, 20);
            this.treeContextMenu.Items.AddRange(new ToolStripItem[] {
                this.checkAllMenuItem,
                this.invertMenuItem,
                this.uncheckAllMenuItem,
                this.checkProvincesMenuItem,
                this.checkCitiesMenuItem,
                this.checkAreasMenuItem,
                this.checkChildrenMenuItem,
                this.uncheckChildrenMenuItem,
                this.checkDescendantsMenuItem,
                this.uncheckDescendantsMenuItem,
                this.uncheckCustomMenuItem });
            this.treeContextMenu.Name = Resources2.StringTable.GetString(6598);
            this.treeContextMenu.Size = new Size(197, 246);
            this.treeContextMenu.Text = Resources2.StringTable.GetString(6610);
            //
            // checkAllMenuItem
            //
            this.checkAllMenuItem.Name = Resources2.StringTable.GetString(6634);
            this.checkAllMenuItem.Size = new Size(196, 22);
            this.checkAllMenuItem.Text = Resources2.StringTable.GetString(6680);
            this.checkAllMenuItem.Click += new EventHandler(this.checkAllMenuItem_Click);
            //
            // invertMenuItem
            //
            this.invertMenuItem.Name = Resources2.StringTable.GetString(6692);
            this.invertMenuItem.Size = new Size(196, 22);
            this.invertMenuItem.Text = Resources2.StringTable.GetString(6738);
            this.invertMenuItem.Click += new EventHandler(this.invertMenuItem_Click);
            //
            // uncheckAllMenuItem
            //
            this.uncheckAllMenuItem.Name = Resources2.StringTable.GetString(6750);
            this.uncheckAllMenuItem.Size = new Size(196, 22);
            this.uncheckAllMenuItem.Text = Resources2.StringTable.GetString(6796);
            this.uncheckAllMenuItem.Click += new EventHandler(this.uncheckAllMenuItem_Click);
            //
            // checkProvincesMenuItem
            //
            this.checkProvincesMenuItem.Name = Resources2.StringTable.GetString(6808);
            this.checkProvincesMenuItem.Size = new Size(196, 22);
            this.checkProvincesMenuItem.Text = Resources2.StringTable.GetString(6856);
            this.checkProvincesMenuItem.Click += new EventHandler(this.checkProvincesMenuItem_Click);
            //
            // checkCitiesMenuItem
            //
            this.checkCitiesMenuItem.Name = Resources2.StringTable.GetString(6870);
            this.checkCitiesMenuItem.Size = new Size(196, 22);
            this.checkCitiesMenuItem.Text = Resources2.StringTable.GetString(6918);
            this.checkCitiesMenuItem.Click += new EventHandler(this.checkCitiesMenuItem_Click);
            //
            // checkAreasMenuItem
            //
            this.checkAreasMenuItem.Name = Resources2.StringTable.GetString(6932);
            this.checkAreasMenuItem.Size = new Size(196, 22);
            this.checkAreasMenuItem.Text = Resources2.StringTable.GetString(6980);
            this.checkAreasMenuItem.Click += new EventHandler(this.checkAreasMenuItem_Click);
            //
            // checkChildrenMenuItem
            //
            this.checkChildrenMenuItem.Name = Resources2.StringTable.GetString(6994);
            this.checkChildrenMenuItem.Size = new Size(196, 22);
            this.checkChildrenMenuItem.Text = Resources2.StringTable.GetString(7044);
            this.checkChildrenMenuItem.Click += new EventHandler(this.checkChildrenMenuItem_Click);
            //
            // uncheckChildrenMenuItem
            //
            this.uncheckChildrenMenuItem.Name = Resources2.StringTable.GetString(7060);
            this.uncheckChildrenMenuItem.Size = new Size(196, 22);
            this.uncheckChildrenMenuItem.Text = Resources2.StringTable.GetString(7114);
            this.uncheckChildrenMenuItem.Click += new EventHandler(this.uncheckChildrenMenuItem_Click);
            //
            // checkDescendantsMenuItem
            //
            this.checkDescendantsMenuItem.Name = Resources2.StringTable.GetString(7134);
            this.checkDescendantsMenuItem.Size = new Size(196, 22);
            this.checkDescendantsMenuItem.Text = Resources2.StringTable.GetString(7186);
            this.checkDescendantsMenuItem.Click += new EventHandler(this.checkDescendantsMenuItem_Click);
            //
            // uncheckDescendantsMenuItem
            //
            this.uncheckDescendantsMenuItem.Name = Resources2.StringTable.GetString(7202);
            this.uncheckDescendantsMenuItem.Size = new Size(196, 22);
            this.uncheckDescendantsMenuItem.Text = Resources2.StringTable.GetString(7258);
            this.uncheckDescendantsMenuItem.Click += new EventHandler(this.uncheckDescendantsMenuItem_Click);
            //
            // uncheckCustomMenuItem
            //
            this.uncheckCustomMenuItem.Name = Resources2.StringTable.GetString(7278);
            this.uncheckCustomMenuItem.Size = new Size(196, 22);
            this.uncheckCustomMenuItem.Text = Resources2.StringTable.GetString(6610);
            this.uncheckCustomMenuItem.Click += new EventHandler(this.uncheckCustomMenuItem_Click);
            //
            // bottomPanel
            //
            this.bottomPanel.Controls.Add(this.SecondOptionBox);
            this.bottomPanel.Controls.Add(this.FirstOptionBox);
            this.bottomPanel.Controls.Add(this.okButton);
            this.bottomPanel.Dock = DockStyle.Bottom;
            this.bottomPanel.Location = new Point(2, 376);
            this.bottomPanel.Margin = new Padding(2);
            this.bottomPanel.Name = Resources2.StringTable.GetString(6106);
            this.bottomPanel.Size = new Size(285, 55);
            this.bottomPanel.TabIndex = 4;
            this.bottomPanel.Paint += new PaintEventHandler(this.bottomPanel_Paint);
            //
            // SecondOptionBox
            //
            this.SecondOptionBox.AutoSize = true;
            this.SecondOptionBox.Location = new Point(154, 8);
            this.SecondOptionBox.Margin = new Padding(2);
            this.SecondOptionBox.Name = Resources2.StringTable.GetString(7332);
            this.SecondOptionBox.Size = new Size(96, 16);
            this.SecondOptionBox.TabIndex = 8;
            this.SecondOptionBox.Text = Resources2.StringTable.GetString(7342);
            this.SecondOptionBox.UseVisualStyleBackColor = true;
            //
            // FirstOptionBox
            //
            this.FirstOptionBox.AutoSize = true;
            this.FirstOptionBox.Location = new Point(35, 8);
            this.FirstOptionBox.Margin = new Padding(2);
            this.FirstOptionBox.Name = Resources2.StringTable.GetString(7358);
            this.FirstOptionBox.Size = new Size(96, 16);
            this.FirstOptionBox.TabIndex = 6;
            this.FirstOptionBox.Text = Resources2.StringTable.GetString(7368);
            this.FirstOptionBox.UseVisualStyleBackColor = true;
            //
            // okButton
            //
            this.okButton.Font = new Font(Resources2.StringTable.GetString(4914), 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.okButton.Location = new Point(38, 27);
            this.okButton.Margin = new Padding(2);
            this.okButton.Name = Resources2.StringTable.GetString(6166);
            this.okButton.Size = new Size(208, 23);
            this.okButton.TabIndex = 0;
            this.okButton.Text = Resources2.StringTable.GetString(7384);
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            //
            // statusStrip
            //
            this.statusStrip.Font = new Font(Resources2.StringTable.GetString(4914), 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.statusStrip.ImageScalingSize = new Size(20, 20);
            this.statusStrip.Items.AddRange(new ToolStripItem[] {
                this.statusLabel,
                this.extraStatusLabel });
            this.statusStrip.Location = new Point(2, 431);
            this.statusStrip.Name = Resources2.StringTable.GetString(7406);
            this.statusStrip.Padding = new Padding(1, 0, 10, 0);
            this.statusStrip.Size = new Size(285, 22);
            this.statusStrip.TabIndex = 5;
            this.statusStrip.Text = Resources2.StringTable.GetString(7406);
            //
            // statusLabel
            //
            this.statusLabel.Name = Resources2.StringTable.GetString(7434);
            this.statusLabel.Size = new Size(0, 17);
            //
            // extraStatusLabel
            //
            this.extraStatusLabel.Name = Resources2.StringTable.GetString(7480);
            this.extraStatusLabel.Size = new Size(0, 17);
            //
            // FormDiMing
            //
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(289, 455);
            this.Controls.Add(this.regionGroupBox);
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.statusStrip);
            this.Font = new Font(Resources2.StringTable.GetString(4914), 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.Icon = (Icon)resources.GetObject(Resources2.StringTable.GetString(4922));
            this.Margin = new Padding(2);
            this.Name = Resources2.StringTable.GetString(7526);
            this.Padding = new Padding(2);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = Resources2.StringTable.GetString(7550);
            this.Load += new EventHandler(this.FormDiMing_Load);
            this.regionGroupBox.ResumeLayout(false);
            this.treeContextMenu.ResumeLayout(false);
            this.bottomPanel.ResumeLayout(false);
            this.bottomPanel.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private delegate void ObjectNodeHandler(object subNode);
        /// <summary>
        /// These signatures must match AddNodeMethod and AddTreeNodeMethod, or Invoke fails at run
        /// time.
        /// </summary>
        private delegate void AddNodeHandler(TreeNode parentNode, TreeNode subNode);
        private delegate void AddTreeNodeHandler(TreeView tv, TreeNode subNode);

    }
}
