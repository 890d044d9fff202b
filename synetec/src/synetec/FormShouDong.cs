/*
 * Collects three lists of text lines, one per multiline box, plus a title template holding @年龄@,
 * @组名@ and @血型@ placeholders, and turns them into SdItem triples. Lines arrive by typing or
 * through a FormDiMing picker, whose checked tree nodes AddInTextBox flattens into cleaned lines;
 * the isAdding flag holds off the per-edit count refresh until a pick is done. UpdateCount and
 * btnOk_Click share one count formula, and the cbCross checkbox switches it. After checking the
 * counts, btnOk_Click pairs the first two lists and adds the third by cross product or round
 * robin; it has already stored the template in AppState.GlobalState and a database table. TiHuan
 * reads SdItems, so it has data only after btnOk_Click has built them.
 */
namespace synetec {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;

    public class FormShouDong : Form {
        /// <summary>
        /// Result of btnOk_Click: Param1 comes from the names box, Param2 from the keyword box and
        /// Param3 from the sensitive-word box. A new list is made on each accepted click.
        /// </summary>
        public List<SdItem> SdItems;
        /// <summary>
        /// Non-blank lines of the three boxes, in box order, rebuilt on each accepted OK click.
        /// </summary>
        private List<string> firstList;
        private List<string> secondList;
        private List<string> thirdList;
        /// <summary>
        /// Titles made by TiHuan, one per SdItem, in the same order.
        /// </summary>
        public List<string> SdTitles;
        /// <summary>
        /// True while a picker is adding text, so the TextChanged handlers skip UpdateCount on each
        /// intermediate Text assignment. The pick handler refreshes once at the end.
        /// </summary>
        private bool isAdding;
        private IContainer components;
        private SplitContainer splitMain;
        private StatusStrip statusStrip;
        private SplitContainer splitLists;
        private SplitContainer splitWords;
        private SplitContainer splitNames;
        private Button btnPickNames;
        private SplitContainer splitKeyWords;
        private Label lbFormat;
        private Button btnClearNames;
        private Button btnClearKeyWords;
        private Button btnPickKeyWords;
        private SplitContainer splitSensitiveWords;
        private Button btnClearSensitiveWords;
        private Button btnOk;
        private Button btnInsertThird;
        private Button btnInsertSecond;
        private Button btnInsertFirst;
        private GroupBox gpSourceNames;
        private TextBox textboxNames;
        private GroupBox gpKeywords;
        private TextBox textboxKeyWords;
        private GroupBox gpSensitiveWords;
        private TextBox textboxSensitiveWords;
        private ToolStripStatusLabel lbCount;
        private CheckBox cbCross;
        /// <summary>
        /// Its text is replaced from AppState.GlobalState on Load, and TiHuan reads it untrimmed.
        /// </summary>
        public TextBox templateTextBox;

        public FormShouDong() {
            this.components = null;
            this.InitializeComponent();
        }

        private void btnClearNames_Click(object sender, EventArgs e) {
            this.textboxNames.Text = "";
        }

        private void btnClearKeyWords_Click(object sender, EventArgs e) {
            this.textboxKeyWords.Text = "";
        }

        private void btnClearSensitiveWords_Click(object sender, EventArgs e) {
            this.textboxSensitiveWords.Text = "";
        }

        /// <summary>
        /// isAdding is set before the dialog opens, so the two Text assignments inside AddInTextBox
        /// do not each trigger a recount. The flag is cleared and the count refreshed even when the
        /// dialog is cancelled.
        /// </summary>
        private void btnPickNames_Click(object sender, EventArgs e) {
            this.isAdding = true;
            using (FormDiMing picker = new FormDiMing()) {
                if (picker.ShowDialog() == DialogResult.OK) {
                    this.AddInTextBox(this.textboxNames, picker);
                }
            }
            this.isAdding = false;
            this.UpdateCount();
        }

        /// <summary>
        /// Walks three levels of picker.RegionTree and appends one line per checked node to tb. A
        /// checked top node gives its own text without the A, B, O, 型, - and + characters. A
        /// checked child of exactly two characters is kept whole; a longer one loses the listed
        /// fragments. FirstOptionBox prefixes the stripped parent text. Children and grandchildren
        /// are visited whether or not their parents are checked.
        /// </summary>
        public void AddInTextBox(TextBox tb, FormDiMing picker) {
            StringBuilder sbr = new StringBuilder();
            foreach (TreeNode node in picker.RegionTree.Nodes) {
                if (node.Checked) {
                    this.AddText(sbr, node.Text.Replace("B", "").Replace("AB", "").Replace("O", "").Replace("A", "").Replace("型", "").Replace("-", "").Replace("+", ""));
                }
                foreach (TreeNode child in node.Nodes) {
                    if (child.Checked) {
                        if (picker.FirstOptionBox.Checked) {
                            if (child.Text.Length == 2) {
                                // 男 becomes 男生 here, so a child that already reads 男生 turns into
                                // 男生生. The final replace on tb.Text folds that back to 男生.
                                this.AddText(sbr, (node.Text.Replace("B", "").Replace("AB", "").Replace("O", "").Replace("A", "").Replace("型", "").Replace("-", "").Replace("+", "") + child.Text).Replace("男", "男生").Replace("生男", "男生").Replace("女", "女生").Replace("生女", "女生"));
                            } else {
                                this.AddText(sbr, (node.Text.Replace("B", "").Replace("AB", "").Replace("O", "").Replace("A", "").Replace("型", "").Replace("-", "").Replace("+", "") + child.Text.Replace("男", "")).Replace("O型", "").Replace("A型", "").Replace("B型", "").Replace("AB型", "").Replace("Rh阴性", "").Replace("Rh阳性", "").Replace("O", "").Replace("A", "").Replace("B", "").Replace("Rh-", "").Replace("Rh+", "").Replace("-", "").Replace("+", "").Replace("女", "").Replace("血型", "").Replace("男", "男生").Replace("生男", "男生").Replace("女", "女生").Replace("生女", "女生"));
                            }
                        } else if (child.Text.Length == 2) {
                            this.AddText(sbr, child.Text);
                        } else {
                            this.AddText(sbr, child.Text.Replace("男", "").Replace("O型", "").Replace("A型", "").Replace("B型", "").Replace("AB型", "").Replace("Rh阴性", "").Replace("Rh阳性", "").Replace("O", "").Replace("A", "").Replace("B", "").Replace("Rh-", "").Replace("Rh+", "").Replace("-", "").Replace("+", "").Replace("女", "").Replace("血型", ""));
                        }
                    }
                    foreach (TreeNode grandChild in child.Nodes) {
                        if (grandChild.Checked)
                        {
                            string str = grandChild.Text;
                            // Texts of one or two characters skip all stripping. Longer texts
                            // containing 项, 阴性, 阳性, 未知 or 未定 lose only '-'; all others lose every
                            // listed fragment.
                            if (str.Length > 2)
                            {
                                bool keepsWording = ((((str.Contains("项") || str.Contains("阴性")) || str.Contains("阳性")) || str.Contains("未知")) || str.Contains("未定"));
                                if (keepsWording)
                                {
                                    str = str.Replace("-", "");
                                }
                                else
                                {
                                    str = str.Replace("字符数<=32", "").Replace("字符数<=50", "").Replace("帖子数>60", "").Replace("字符数<=20", "").Replace("字符数<=1", "").Replace("（任意择一即可）", "").Replace("但一项则无法结盟", "无法结盟").Replace("发表过的特色话题", "").Replace("需添加小妹", "").Replace("小吧UID", "").Replace("近一月分享吧的次数", "").Replace("前十帖任意一帖", "").Replace("吧务任意", "").Replace("吧务身份", "").Replace(",区分男女", "").Replace("=21", "").Replace(">1000", "").Replace("-", "").Replace("+", "").Replace("AB", "").Replace("A", "").Replace("B", "").Replace("O", "").Replace("Rh阴性", "").Replace("Rh阳性", "").Replace("型", "").Replace("血", "").Replace("男生", "").Replace("女生", "").Replace("男", "").Replace("女", "").Replace("性", "").Replace("0", "");
                                }
                            }
                            // The child prefix is added before the parent prefix, so with both
                            // options checked the line reads parent + child + grandchild.
                            if (picker.SecondOptionBox.Checked)
                            {
                                if (child.Text.Length == 2)
                                {
                                    str = child.Text + str;
                                }
                                else
                                {
                                    str = child.Text.Replace("男", "").Replace("O型", "").Replace("A型", "").Replace("B型", "").Replace("AB型", "").Replace("Rh阴性", "").Replace("Rh阳性", "").Replace("O", "").Replace("A", "").Replace("B", "").Replace("Rh-", "").Replace("Rh+", "").Replace("-", "").Replace("+", "").Replace("女", "").Replace("血型", "") + str;
                                }
                            }
                            if (picker.FirstOptionBox.Checked)
                            {
                                str = node.Text.Replace("B", "").Replace("AB", "").Replace("O", "").Replace("A", "").Replace("型", "").Replace("-", "").Replace("+", "") + str;
                            }
                            str = str.Replace("男", "男生").Replace("生男", "男生").Replace("女", "女生").Replace("生女", "女生");
                            this.AddText(sbr, str);
                        }
                    }
                }
            }
            // An empty box takes the new lines as they are; otherwise they follow a CRLF. A pick
            // that adds nothing therefore leaves a trailing empty line, which the counters ignore
            // because they skip blank lines.
            if (tb.Text == "") {
                tb.Text = sbr.ToString();
            } else {
                tb.Text = tb.Text + "\r\n" + sbr.ToString();
            }
            // Runs over the whole box, earlier lines included, and collapses the doubled 生 left by
            // the per-line gender replacements, e.g. 男生生 to 男生.
            tb.Text = tb.Text.Replace("男生生", "男生").Replace("生男", "男生").Replace("生女", "女生").Replace("女生生", "女生");
        }

        /// <summary>
        /// Appends str as a new line and skips any text containing 不分男女. The separator depends on
        /// what the builder holds: an empty str added first leaves it empty, so the next entry
        /// still gets no leading CRLF. An empty str added later makes a blank line.
        /// </summary>
        public void AddText(StringBuilder sbr, string str) {
            if (!str.Contains("不分男女")) {
                if (sbr.ToString() == "") {
                    sbr.Append(str);
                } else {
                    sbr.Append("\r\n" + str);
                }
            }
        }

        /// <summary>
        /// Same flow as the names picker, but it fills the keyword box.
        /// </summary>
        private void btnPickKeyWords_Click(object sender, EventArgs e) {
            this.isAdding = true;
            using (FormDiMing picker = new FormDiMing()) {
                if (picker.ShowDialog() == DialogResult.OK) {
                    this.AddInTextBox(this.textboxKeyWords, picker);
                }
            }
            this.isAdding = false;
            this.UpdateCount();
        }

        /// <summary>
        /// Inserts the placeholder at the caret, or at the start of a selection, which is kept
        /// rather than replaced. Assigning Text resets the caret, so it is moved past the insert,
        /// e.g. caret 3 in "abcdef" gives "abc@年龄@def" with the caret at 7.
        /// </summary>
        private void btnInsertFirst_Click(object sender, EventArgs e) {
            int selectionStart = this.templateTextBox.SelectionStart;
            this.templateTextBox.Text = this.templateTextBox.Text.Insert(selectionStart, "@年龄@");
            this.templateTextBox.SelectionStart = selectionStart + "@年龄@".Length;
        }

        private void btnInsertSecond_Click(object sender, EventArgs e) {
            int selectionStart = this.templateTextBox.SelectionStart;
            this.templateTextBox.Text = this.templateTextBox.Text.Insert(selectionStart, "@组名@");
            this.templateTextBox.SelectionStart = selectionStart + "@组名@".Length;
        }

        private void btnInsertThird_Click(object sender, EventArgs e) {
            int selectionStart = this.templateTextBox.SelectionStart;
            this.templateTextBox.Text = this.templateTextBox.Text.Insert(selectionStart, "@血型@");
            this.templateTextBox.SelectionStart = selectionStart + "@血型@".Length;
        }

        /// <summary>
        /// Refuses only when all three boxes are blank after trimming.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e) {
            int total;
            if (((this.textboxNames.Text.Trim() == "") && (this.textboxKeyWords.Text.Trim() == "")) && (this.textboxSensitiveWords.Text.Trim() == "")) {
                MessageBox.Show("必须填写贴名，色情词，或者敏感词的内容，否则无法分析", "提示");
                return;
            }
            // The template is stored before the count check, so it is kept even when the count is
            // refused below.
            AppState.GlobalState.TitleTemplate = this.templateTextBox.Text.Trim();
            synetec.Com.DataAccess builder = new synetec.Com.DataAccess();
            // Clears every row of the table, then calls DataAccess's Builder, dr and BuilderClose
            // in that order to put the trimmed template into the 标题 column.
            builder.RunSql("delete from 贴吧标题");
            builder.Builder("select * from 贴吧标题");
            builder.dr["标题"] = AppState.GlobalState.TitleTemplate;
            builder.BuilderClose();
            int nameCount = 0;
            int keyWordCount = 0;
            int sensitiveWordCount = 0;
            foreach (string line in this.textboxNames.Lines) {
                if (line.Trim() != "") {
                    nameCount++;
                }
            }
            foreach (string line in this.textboxKeyWords.Lines) {
                if (line.Trim() != "") {
                    keyWordCount++;
                }
            }
            foreach (string line in this.textboxSensitiveWords.Lines) {
                if (line.Trim() != "") {
                    sensitiveWordCount++;
                }
            }
            // Empty boxes count as 1 so they do not zero the product. E.g. 3 names, no keywords
            // and 4 sensitive words give 12 with cbCross checked and 3 without, because the
            // unchecked formula leaves the third count out.
            if ((nameCount == 0) && ((keyWordCount == 0) && (sensitiveWordCount == 0))) {
                total = 0;
            } else {
                nameCount = (nameCount == 0) ? 1 : nameCount;
                keyWordCount = (keyWordCount == 0) ? 1 : keyWordCount;
                sensitiveWordCount = (sensitiveWordCount == 0) ? 1 : sensitiveWordCount;
                if (this.cbCross.Checked) {
                    total = (nameCount * keyWordCount) * sensitiveWordCount;
                } else {
                    total = nameCount * keyWordCount;
                }
            }
            // Refuses at 200000 or more, e.g. 100 names × 50 keywords × 40 sensitive words =
            // 200000. In that case nothing is rebuilt and DialogResult is not set.
            if (total >= 200000) {
                MessageBox.Show("贴名数量超出标题树数量上限(20W)，无法分析\n解决方案：减少贴名关键词、色情词或敏感词", "提示");
            } else {
                this.firstList = new List<string>();
                this.secondList = new List<string>();
                this.thirdList = new List<string>();
                this.SdItems = new List<SdItem>();
                foreach (string line in this.textboxNames.Lines) {
                    if (line.Trim() != "") {
                        this.firstList.Add(line);
                    }
                }
                foreach (string line in this.textboxKeyWords.Lines) {
                    if (line.Trim() != "") {
                        this.secondList.Add(line);
                    }
                }
                foreach (string line in this.textboxSensitiveWords.Lines) {
                    if (line.Trim() != "") {
                        this.thirdList.Add(line);
                    }
                }
                // When one of the two lists is empty, the other list's lines become items with
                // blank fields. BuildOffsetItems then adds nothing, because one of its loops runs
                // zero times.
                if (this.firstList.Count == 0) {
                    foreach (string item in this.secondList) {
                        this.SdItems.Add(new SdItem("", item, ""));
                    }
                }
                if (this.secondList.Count == 0) {
                    foreach (string item in this.firstList) {
                        this.SdItems.Add(new SdItem(item, "", ""));
                    }
                }
                // Sensitive words become items on their own only when both other lists are empty;
                // cbCross is not consulted here.
                if ((this.firstList.Count == 0) && (this.secondList.Count == 0)) {
                    foreach (string item in this.thirdList) {
                        this.SdItems.Add(new SdItem("", "", item));
                    }
                } else {
                    // With both lists filled this gives names × keywords items, with every pair
                    // present once.
                    this.BuildOffsetItems(this.firstList, this.secondList);
                    if (this.cbCross.Checked) {
                        // Both expansions give rows times words entries; in each, copy i starts the
                        // word index at word i, so every row meets every third word once.
                        if (this.SdItems.Count < this.thirdList.Count) {
                            this.ExpandWithThirdColumn(this.thirdList);
                        } else {
                            this.ExpandWithThirdOffset(this.thirdList);
                        }
                    } else {
                        // Without cbCross the item count stays the same and the third words are
                        // dealt out in turn.
                        this.AssignThirdColumn(this.thirdList);
                    }
                }
                // On a form shown with ShowDialog, this closes it and returns OK to the caller.
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Replaces the designer's default template with the one saved in AppState.GlobalState.
        /// </summary>
        private void FormShouDong_Load(object sender, EventArgs e) {
            this.templateTextBox.Text = AppState.GlobalState.TitleTemplate;
        }

        /// <summary>
        /// Recomputes the title count shown in the status strip with the same formula btnOk_Click
        /// uses. Only lines that are not blank after trimming are counted.
        /// </summary>
        public void UpdateCount() {
            int nameCount = 0;
            int keyWordCount = 0;
            int sensitiveWordCount = 0;
            foreach (string line in this.textboxNames.Lines) {
                if (line.Trim() != "") {
                    nameCount++;
                }
            }
            foreach (string line in this.textboxKeyWords.Lines) {
                if (line.Trim() != "") {
                    keyWordCount++;
                }
            }
            foreach (string line in this.textboxSensitiveWords.Lines) {
                if (line.Trim() != "") {
                    sensitiveWordCount++;
                }
            }
            int total = 0;
            if (((nameCount == 0) && (keyWordCount == 0)) && (sensitiveWordCount == 0)) {
                total = 0;
            } else {
                nameCount = (nameCount == 0) ? 1 : nameCount;
                keyWordCount = (keyWordCount == 0) ? 1 : keyWordCount;
                sensitiveWordCount = (sensitiveWordCount == 0) ? 1 : sensitiveWordCount;
                if (this.cbCross.Checked) {
                    total = (nameCount * keyWordCount) * sensitiveWordCount;
                } else {
                    total = nameCount * keyWordCount;
                }
            }
            this.lbCount.Text = "共计" + total.ToString() + "个标题";
        }

        /// <summary>
        /// Like BuildOffsetItems, but the arr2 index carries over between passes instead of
        /// restarting at i. With 2 and 3 entries this gives
        /// (a0,b0),(a1,b1),(a0,b2),(a1,b0),(a0,b1),(a1,b2). With 2 and 2 entries both passes give
        /// (a0,b0),(a1,b1).
        /// </summary>
        public void BuildCrossItems(List<string> arr1, List<string> arr2) {
            int index = 0;
            for (int i = 0; i < arr2.Count; i++) {
                for (int j = 0; j < arr1.Count; j++) {
                    this.SdItems.Add(new SdItem(arr1[j], arr2[index], ""));
                    index++;
                    if (index >= arr2.Count) {
                        index = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Appends arr1.Count × arr2.Count items to the existing SdItems: pass i pairs arr1[j] with
        /// arr2[(i + j) mod arr2.Count]. With 2 and 3 entries this gives
        /// (a0,b0),(a1,b1),(a0,b1),(a1,b2),(a0,b2),(a1,b0), each pair once. If either list is
        /// empty, nothing is added.
        /// </summary>
        public void BuildOffsetItems(List<string> arr1, List<string> arr2) {
            int index = 0;
            for (int i = 0; i < arr2.Count; i++) {
                index = i;
                for (int j = 0; j < arr1.Count; j++) {
                    this.SdItems.Add(new SdItem(arr1[j], arr2[index], ""));
                    index++;
                    if (index >= arr2.Count) {
                        index = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Gives each existing item a third word in turn, cycling and changing the items in place.
        /// E.g. 5 items with words w0 and w1 get w0, w1, w0, w1, w0. An empty arr3 leaves Param3 as
        /// it was.
        /// </summary>
        public void AssignThirdColumn(List<string> arr3) {
            if (arr3.Count != 0) {
                int index = 0;
                foreach (SdItem item in this.SdItems) {
                    item.Param3 = arr3[index];
                    index++;
                    if (index >= arr3.Count) {
                        index = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds SdItems as arr3.Count copies of the current rows. Copy i starts arr3 at index i,
        /// so each row meets every third word once.
        /// </summary>
        public void ExpandWithThirdColumn(List<string> arr3) {
            // An empty arr3 leaves SdItems untouched. Otherwise new items go into a separate list
            // that replaces SdItems only at the end, so SdItems.Count stays fixed during the loop.
            // E.g. 2 rows and 3 words give r0-w0, r1-w1, r0-w1, r1-w2, r0-w2, r1-w0.
            if (arr3.Count != 0) {
                int index = 0;
                List<SdItem> list = new List<SdItem>();
                for (int i = 0; i < arr3.Count; i++) {
                    index = i;
                    for (int j = 0; j < this.SdItems.Count; j++) {
                        list.Add(new SdItem(this.SdItems[j].Param1, this.SdItems[j].Param2, arr3[index]));
                        index++;
                        if (index >= arr3.Count) {
                            index = 0;
                        }
                    }
                }
                this.SdItems = list;
            }
        }

        /// <summary>
        /// Same as ExpandWithThirdColumn: copy i starts arr3 at index i, so each row meets
        /// every third word once.
        /// </summary>
        public void ExpandWithThirdOffset(List<string> arr3) {
            // Runs the same loop as ExpandWithThirdColumn, so either branch in btnOk_Click yields
            // the same items.
            if (arr3.Count != 0) {
                int index = 0;
                List<SdItem> list = new List<SdItem>();
                for (int i = 0; i < arr3.Count; i++) {
                    index = i;
                    for (int j = 0; j < this.SdItems.Count; j++) {
                        list.Add(new SdItem(this.SdItems[j].Param1, this.SdItems[j].Param2, arr3[index]));
                        index++;
                        if (index >= arr3.Count) {
                            index = 0;
                        }
                    }
                }
                this.SdItems = list;
            }
        }

        /// <summary>
        /// Makes one title per SdItem by replacing every occurrence of each placeholder in the
        /// current template text. SdItems is assigned in this class only by btnOk_Click. A
        /// placeholder whose field is empty simply disappears.
        /// </summary>
        public void TiHuan() {
            string str = this.templateTextBox.Text;
            this.SdTitles = new List<string>();
            foreach (SdItem item in this.SdItems) {
                this.SdTitles.Add(str.Replace("@年龄@", item.Param1).Replace("@组名@", item.Param2).Replace("@血型@", item.Param3));
            }
        }

        /// <summary>
        /// Typing recounts at once; changes made by the picker wait for its single refresh.
        /// </summary>
        private void textboxNames_TextChanged(object sender, EventArgs e) {
            if (!this.isAdding) {
                this.UpdateCount();
            }
        }

        private void textboxKeyWords_TextChanged(object sender, EventArgs e) {
            if (!this.isAdding) {
                this.UpdateCount();
            }
        }

        private void textboxSensitiveWords_TextChanged(object sender, EventArgs e) {
            if (!this.isAdding) {
                this.UpdateCount();
            }
        }

        /// <summary>
        /// The checkbox switches between the three-way and two-way formulas, so the count is
        /// redone.
        /// </summary>
        private void cbCross_CheckedChanged(object sender, EventArgs e) {
            this.UpdateCount();
        }

        /// <summary>
        /// Disposes the designer container when there is one; the base call then disposes the form
        /// and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the top panel of splitMain holds three columns (names, keywords,
        /// sensitive words), each a multiline box above a button row. The bottom panel holds the
        /// template box, the placeholder buttons and the OK button. It wires every event handler
        /// above, and cbCross starts checked, so counts begin with the three-way product.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(FormShouDong));
            this.splitMain = new SplitContainer();
            this.splitLists = new SplitContainer();
            this.splitNames = new SplitContainer();
            this.gpSourceNames = new GroupBox();
            this.textboxNames = new TextBox();
            this.btnClearNames = new Button();
            this.btnPickNames = new Button();
            this.splitWords = new SplitContainer();
            this.splitKeyWords = new SplitContainer();
            this.gpKeywords = new GroupBox();
            this.textboxKeyWords = new TextBox();
            this.btnClearKeyWords = new Button();
            this.btnPickKeyWords = new Button();
            this.splitSensitiveWords = new SplitContainer();
            this.gpSensitiveWords = new GroupBox();
            this.textboxSensitiveWords = new TextBox();
            this.cbCross = new CheckBox();
            this.btnClearSensitiveWords = new Button();
            this.btnOk = new Button();
            this.btnInsertThird = new Button();
            this.btnInsertSecond = new Button();
            this.btnInsertFirst = new Button();
            this.templateTextBox = new TextBox();
            this.lbFormat = new Label();
            this.statusStrip = new StatusStrip();
            this.lbCount = new ToolStripStatusLabel();
            ((ISupportInitialize)this.splitMain).BeginInit();
            this.splitMain.Panel1.SuspendLayout();
            this.splitMain.Panel2.SuspendLayout();
            this.splitMain.SuspendLayout();
            ((ISupportInitialize)this.splitLists).BeginInit();
            this.splitLists.Panel1.SuspendLayout();
            this.splitLists.Panel2.SuspendLayout();
            this.splitLists.SuspendLayout();
            ((ISupportInitialize)this.splitNames).BeginInit();
            this.splitNames.Panel1.SuspendLayout();
            this.splitNames.Panel2.SuspendLayout();
            this.splitNames.SuspendLayout();
            this.gpSourceNames.SuspendLayout();
            ((ISupportInitialize)this.splitWords).BeginInit();
            this.splitWords.Panel1.SuspendLayout();
            this.splitWords.Panel2.SuspendLayout();
            this.splitWords.SuspendLayout();
            ((ISupportInitialize)this.splitKeyWords).BeginInit();
            this.splitKeyWords.Panel1.SuspendLayout();
            this.splitKeyWords.Panel2.SuspendLayout();
            this.splitKeyWords.SuspendLayout();
            this.gpKeywords.SuspendLayout();
            ((ISupportInitialize)this.splitSensitiveWords).BeginInit();
            this.splitSensitiveWords.Panel1.SuspendLayout();
            this.splitSensitiveWords.Panel2.SuspendLayout();
            this.splitSensitiveWords.SuspendLayout();
            this.gpSensitiveWords.SuspendLayout();
            this.statusStrip.SuspendLayout();
            base.SuspendLayout();
            this.splitMain.Dock = DockStyle.Fill;
            this.splitMain.Location = new Point(3, 3);
            this.splitMain.Name = "splitMain";
            this.splitMain.Orientation = Orientation.Horizontal;
            this.splitMain.Panel1.Controls.Add(this.splitLists);
            this.splitMain.Panel2.Controls.Add(this.btnOk);
            this.splitMain.Panel2.Controls.Add(this.btnInsertThird);
            this.splitMain.Panel2.Controls.Add(this.btnInsertSecond);
            this.splitMain.Panel2.Controls.Add(this.btnInsertFirst);
            this.splitMain.Panel2.Controls.Add(this.templateTextBox);
            this.splitMain.Panel2.Controls.Add(this.lbFormat);
            this.splitMain.Size = new Size(761, 470);
            this.splitMain.SplitterDistance = 410;
            this.splitMain.TabIndex = 0;
            this.splitLists.Dock = DockStyle.Fill;
            this.splitLists.Location = new Point(0, 0);
            this.splitLists.Name = "containerKeyWords";
            this.splitLists.Panel1.Controls.Add(this.splitNames);
            this.splitLists.Panel2.Controls.Add(this.splitWords);
            this.splitLists.Size = new Size(761, 410);
            this.splitLists.SplitterDistance = 250;
            this.splitLists.TabIndex = 0;
            this.splitNames.Dock = DockStyle.Fill;
            this.splitNames.Location = new Point(0, 0);
            this.splitNames.Name = "containerNameChecker";
            this.splitNames.Orientation = Orientation.Horizontal;
            this.splitNames.Panel1.Controls.Add(this.gpSourceNames);
            this.splitNames.Panel2.Controls.Add(this.btnClearNames);
            this.splitNames.Panel2.Controls.Add(this.btnPickNames);
            this.splitNames.Size = new Size(250, 410);
            this.splitNames.SplitterDistance = 360;
            this.splitNames.TabIndex = 0;
            this.gpSourceNames.Controls.Add(this.textboxNames);
            this.gpSourceNames.Dock = DockStyle.Fill;
            this.gpSourceNames.Location = new Point(0, 0);
            this.gpSourceNames.Name = "gpSourceNames";
            this.gpSourceNames.Size = new Size(250, 360);
            this.gpSourceNames.TabIndex = 0;
            this.gpSourceNames.TabStop = false;
            this.gpSourceNames.Text = "贴名列表（一行一条）";
            this.textboxNames.Dock = DockStyle.Fill;
            this.textboxNames.Location = new Point(3, 17);
            this.textboxNames.Multiline = true;
            this.textboxNames.Name = "textboxNames";
            this.textboxNames.ScrollBars = ScrollBars.Both;
            this.textboxNames.Size = new Size(244, 340);
            this.textboxNames.TabIndex = 1;
            this.textboxNames.TextChanged += new EventHandler(this.textboxNames_TextChanged);
            this.btnClearNames.Location = new Point(135, 9);
            this.btnClearNames.Name = "btnClearNames";
            this.btnClearNames.Size = new Size(88, 23);
            this.btnClearNames.TabIndex = 9;
            this.btnClearNames.Text = "清除词";
            this.btnClearNames.UseVisualStyleBackColor = true;
            this.btnClearNames.Click += new EventHandler(this.btnClearNames_Click);
            this.btnPickNames.Location = new Point(28, 9);
            this.btnPickNames.Name = "btnClearKeyWords";
            this.btnPickNames.Size = new Size(88, 23);
            this.btnPickNames.TabIndex = 9;
            this.btnPickNames.Text = "清除主题";
            this.btnPickNames.UseVisualStyleBackColor = true;
            this.btnPickNames.Click += new EventHandler(this.btnPickNames_Click);
            this.splitWords.Dock = DockStyle.Fill;
            this.splitWords.Location = new Point(0, 0);
            this.splitWords.Name = "groupContainerKeyWord";
            this.splitWords.Panel1.Controls.Add(this.splitKeyWords);
            this.splitWords.Panel2.Controls.Add(this.splitSensitiveWords);
            this.splitWords.Size = new Size(507, 410);
            this.splitWords.SplitterDistance = 251;
            this.splitWords.TabIndex = 0;
            this.splitKeyWords.Dock = DockStyle.Fill;
            this.splitKeyWords.Location = new Point(0, 0);
            this.splitKeyWords.Name = "containerKeyWord";
            this.splitKeyWords.Orientation = Orientation.Horizontal;
            this.splitKeyWords.Panel1.Controls.Add(this.gpKeywords);
            this.splitKeyWords.Panel2.Controls.Add(this.btnClearKeyWords);
            this.splitKeyWords.Panel2.Controls.Add(this.btnPickKeyWords);
            this.splitKeyWords.Size = new Size(251, 410);
            this.splitKeyWords.SplitterDistance = 361;
            this.splitKeyWords.TabIndex = 1;
            this.gpKeywords.Controls.Add(this.textboxKeyWords);
            this.gpKeywords.Dock = DockStyle.Fill;
            this.gpKeywords.Location = new Point(0, 0);
            this.gpKeywords.Name = "gpKeywords";
            this.gpKeywords.Size = new Size(251, 361);
            this.gpKeywords.TabIndex = 0;
            this.gpKeywords.TabStop = false;
            this.gpKeywords.Text = "色情词/敏感词（一行一条）";
            this.textboxKeyWords.Dock = DockStyle.Fill;
            this.textboxKeyWords.Location = new Point(3, 17);
            this.textboxKeyWords.Multiline = true;
            this.textboxKeyWords.Name = "textboxKeyWords";
            this.textboxKeyWords.ScrollBars = ScrollBars.Both;
            this.textboxKeyWords.Size = new Size(245, 341);
            this.textboxKeyWords.TabIndex = 2;
            this.textboxKeyWords.TextChanged += new EventHandler(this.textboxKeyWords_TextChanged);
            this.btnClearKeyWords.Location = new Point(135, 9);
            this.btnClearKeyWords.Name = "btnClearLmAndWC";
            this.btnClearKeyWords.Size = new Size(88, 23);
            this.btnClearKeyWords.TabIndex = 9;
            this.btnClearKeyWords.Text = "清除词";
            this.btnClearKeyWords.UseVisualStyleBackColor = true;
            this.btnClearKeyWords.Click += new EventHandler(this.btnClearKeyWords_Click);
            this.btnPickKeyWords.Location = new Point(28, 9);
            this.btnPickKeyWords.Name = "btnClearNames";
            this.btnPickKeyWords.Size = new Size(88, 23);
            this.btnPickKeyWords.TabIndex = 9;
            this.btnPickKeyWords.Text = "清除主题";
            this.btnPickKeyWords.UseVisualStyleBackColor = true;
            this.btnPickKeyWords.Click += new EventHandler(this.btnPickKeyWords_Click);
            this.splitSensitiveWords.Dock = DockStyle.Fill;
            this.splitSensitiveWords.Location = new Point(0, 0);
            this.splitSensitiveWords.Name = "containerSensitiveWords";
            this.splitSensitiveWords.Orientation = Orientation.Horizontal;
            this.splitSensitiveWords.Panel1.Controls.Add(this.gpSensitiveWords);
            this.splitSensitiveWords.Panel2.Controls.Add(this.cbCross);
            this.splitSensitiveWords.Panel2.Controls.Add(this.btnClearSensitiveWords);
            this.splitSensitiveWords.Size = new Size(252, 410);
            this.splitSensitiveWords.SplitterDistance = 361;
            this.splitSensitiveWords.TabIndex = 7;
            this.gpSensitiveWords.Controls.Add(this.textboxSensitiveWords);
            this.gpSensitiveWords.Dock = DockStyle.Fill;
            this.gpSensitiveWords.Location = new Point(0, 0);
            this.gpSensitiveWords.Name = "gpSensitiveWords";
            this.gpSensitiveWords.Size = new Size(252, 361);
            this.gpSensitiveWords.TabIndex = 0;
            this.gpSensitiveWords.TabStop = false;
            this.gpSensitiveWords.Text = "敏感词（一行一条）";
            this.textboxSensitiveWords.Dock = DockStyle.Fill;
            this.textboxSensitiveWords.Location = new Point(3, 17);
            this.textboxSensitiveWords.Multiline = true;
            this.textboxSensitiveWords.Name = "textboxSensitiveWords";
            this.textboxSensitiveWords.ScrollBars = ScrollBars.Both;
            this.textboxSensitiveWords.Size = new Size(246, 341);
            this.textboxSensitiveWords.TabIndex = 3;
            this.textboxSensitiveWords.TextChanged += new EventHandler(this.textboxSensitiveWords_TextChanged);
            this.cbCross.AutoSize = true;
            this.cbCross.Checked = true;
            this.cbCross.CheckState = CheckState.Checked;
            this.cbCross.Location = new Point(36, 12);
            this.cbCross.Name = "cbAppendKeyWord";
            this.cbCross.Size = new Size(72, 16);
            this.cbCross.TabIndex = 9;
            this.cbCross.Text = "交叉笛卡儿";
            this.cbCross.UseVisualStyleBackColor = true;
            this.cbCross.CheckedChanged += new EventHandler(this.cbCross_CheckedChanged);
            this.btnClearSensitiveWords.Location = new Point(127, 9);
            this.btnClearSensitiveWords.Name = "btnClearSensitiveWords";
            this.btnClearSensitiveWords.Size = new Size(88, 23);
            this.btnClearSensitiveWords.TabIndex = 9;
            this.btnClearSensitiveWords.Text = "清除词";
            this.btnClearSensitiveWords.UseVisualStyleBackColor = true;
            this.btnClearSensitiveWords.Click += new EventHandler(this.btnClearSensitiveWords_Click);
            this.btnOk.ForeColor = System.Drawing.Color.DarkRed;
            this.btnOk.Location = new Point(622, 16);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(108, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "开始分析";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnInsertThird.Location = new Point(541, 16);
            this.btnInsertThird.Name = "btnTag";
            this.btnInsertThird.Size = new Size(75, 23);
            this.btnInsertThird.TabIndex = 9;
            this.btnInsertThird.Text = "@血型@";
            this.btnInsertThird.UseVisualStyleBackColor = true;
            this.btnInsertThird.Click += new EventHandler(this.btnInsertThird_Click);
            this.btnInsertSecond.Location = new Point(460, 16);
            this.btnInsertSecond.Name = "btnBloodType";
            this.btnInsertSecond.Size = new Size(75, 23);
            this.btnInsertSecond.TabIndex = 9;
            this.btnInsertSecond.Text = "@组名@";
            this.btnInsertSecond.UseVisualStyleBackColor = true;
            this.btnInsertSecond.Click += new EventHandler(this.btnInsertSecond_Click);
            this.btnInsertFirst.Location = new Point(379, 16);
            this.btnInsertFirst.Name = "btnAge";
            this.btnInsertFirst.Size = new Size(75, 23);
            this.btnInsertFirst.TabIndex = 9;
            this.btnInsertFirst.Text = "@年龄@";
            this.btnInsertFirst.UseVisualStyleBackColor = true;
            this.btnInsertFirst.Click += new EventHandler(this.btnInsertFirst_Click);
            this.templateTextBox.Location = new Point(93, 17);
            this.templateTextBox.Name = "textboxGeShi";
            this.templateTextBox.Size = new Size(280, 21);
            this.templateTextBox.TabIndex = 1;
            this.templateTextBox.Text = "@组名@@年龄@级@血型@贴吧";
            this.lbFormat.AutoSize = true;
            this.lbFormat.Location = new Point(31, 21);
            this.lbFormat.Name = "lbName";
            this.lbFormat.Size = new Size(65, 12);
            this.lbFormat.TabIndex = 0;
            this.lbFormat.Text = "贴名格式：";
            this.statusStrip.ImageScalingSize = new Size(20, 20);
            this.statusStrip.Items.AddRange(new ToolStripItem[] { this.lbCount });
            this.statusStrip.Location = new Point(3, 473);
            this.statusStrip.Name = "statusStrip1";
            this.statusStrip.Size = new Size(761, 22);
            this.statusStrip.TabIndex = 1;
            this.statusStrip.Text = "statusStrip1";
            this.lbCount.Name = "toolStripStatusLabel1";
            this.lbCount.Size = new Size(0, 17);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(767, 498);
            base.Controls.Add(this.splitMain);
            base.Controls.Add(this.statusStrip);
            this.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            base.Icon = (Icon)manager.GetObject("$this.Icon");
            base.Name = "FormShouDong";
            base.Padding = new Padding(3);
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "贴名手动处理";
            base.Load += new EventHandler(this.FormShouDong_Load);
            this.splitMain.Panel1.ResumeLayout(false);
            this.splitMain.Panel2.ResumeLayout(false);
            this.splitMain.Panel2.PerformLayout();
            ((ISupportInitialize)this.splitMain).EndInit();
            this.splitMain.ResumeLayout(false);
            this.splitLists.Panel1.ResumeLayout(false);
            this.splitLists.Panel2.ResumeLayout(false);
            ((ISupportInitialize)this.splitLists).EndInit();
            this.splitLists.ResumeLayout(false);
            this.splitNames.Panel1.ResumeLayout(false);
            this.splitNames.Panel2.ResumeLayout(false);
            ((ISupportInitialize)this.splitNames).EndInit();
            this.splitNames.ResumeLayout(false);
            this.gpSourceNames.ResumeLayout(false);
            this.gpSourceNames.PerformLayout();
            this.splitWords.Panel1.ResumeLayout(false);
            this.splitWords.Panel2.ResumeLayout(false);
            ((ISupportInitialize)this.splitWords).EndInit();
            this.splitWords.ResumeLayout(false);
            this.splitKeyWords.Panel1.ResumeLayout(false);
            this.splitKeyWords.Panel2.ResumeLayout(false);
            ((ISupportInitialize)this.splitKeyWords).EndInit();
            this.splitKeyWords.ResumeLayout(false);
            this.gpKeywords.ResumeLayout(false);
            this.gpKeywords.PerformLayout();
            this.splitSensitiveWords.Panel1.ResumeLayout(false);
            this.splitSensitiveWords.Panel2.ResumeLayout(false);
            this.splitSensitiveWords.Panel2.PerformLayout();
            ((ISupportInitialize)this.splitSensitiveWords).EndInit();
            this.splitSensitiveWords.ResumeLayout(false);
            this.gpSensitiveWords.ResumeLayout(false);
            this.gpSensitiveWords.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private delegate void TextBoxUpdateHandler(TextBox tb, string str);
    }
}
