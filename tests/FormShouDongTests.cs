/*
 * Tests the form that builds items from three line lists (names, keywords, third words) and saves
 * a title template, plus the region picker's node adding after it closes. Each test gets its own
 * Profile database and a shown form, and Dispose removes both. Ok fills the private controls
 * through the Ui reflection helpers, clears SdItems and clicks OK. It returns the text of each
 * modal box that opened, so an empty result means the click raised no message. Items flattens
 * SdItems to "Param1|Param2|Param3" strings so whole item lists can be compared.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AppState;
using synetec;
using synetec.Com;
using Xunit;

namespace Tests
{
    public class FormShouDongTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the profile database exists
        /// before the form is built.
        /// </summary>
        private readonly Profile profile = new Profile();
        private readonly FormShouDong form;

        public FormShouDongTests()
        {
            // GlobalState is static, so this template is shared by every test that runs in the
            // same process.
            GlobalState.TitleTemplate = "@组名@@年龄@级@血型@贴吧";
            form = new FormShouDong();
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
            profile.Dispose();
        }

        private string[] Ok(string names, string keyWords, string sensitiveWords, bool cross)
        {
            Ui.Field<TextBox>(form, "textboxNames").Text = names;
            Ui.Field<TextBox>(form, "textboxKeyWords").Text = keyWords;
            Ui.Field<TextBox>(form, "textboxSensitiveWords").Text = sensitiveWords;
            Ui.Field<CheckBox>(form, "cbCross").Checked = cross;
            // Cleared on each call so that a refused click leaves null here and a successful click
            // is seen to build new items.
            form.SdItems = null;
            return Ui.Answering(Ui.Field<Button>(form, "btnOk").PerformClick).ToArray();
        }

        private string[] Items()
        {
            // A missing parameter leaves an empty field, as in "|x|".
            return form.SdItems.Select(i => i.Param1 + "|" + i.Param2 + "|" + i.Param3).ToArray();
        }

        [Fact]
        public void OkSavesTheTemplateAsTheOnlyRowAndBuildsCrossedItems()
        {
            form.templateTextBox.Text = "@年龄@岁@组名@";
            Assert.Empty(Ok("a\r\nb", "x\r\ny", "s1\r\ns2\r\ns3", true));
            // The second click checks that saving again replaces the row rather than adding one:
            // the table must still hold only the template.
            Assert.Empty(Ok("a\r\nb", "x\r\ny", "s1\r\ns2\r\ns3", true));

            DataTable saved = new DataAccess().GetTable("select * from 贴吧标题");
            Assert.Equal(new[] { "@年龄@岁@组名@" }, saved.Rows.Cast<DataRow>().Select(r => r["标题"].ToString()));
            Assert.Equal(DialogResult.OK, form.DialogResult);
            string[] items = Items();
            // Crossing 2 names with 2 keywords makes 4 pairs, and each pair meets all 3 third
            // words: 4 × 3 = 12.
            Assert.Equal(12, items.Length);
            foreach (string pair in new[] { "a|x", "a|y", "b|x", "b|y" })
            {
                Assert.Equal(new[] { "s1", "s2", "s3" }, items.Where(i => i.StartsWith(pair + "|")).Select(i => i.Split('|')[2]).OrderBy(s => s));
            }

            // Fewer rows than third words: every row still meets every third word once.
            Assert.Empty(Ok("18岁\r\n20岁", "北京", "A型\r\nB型\r\nO型\r\nAB型", true));
            // 2 names with 1 keyword make 2 pairs, and each meets 4 third words, giving 8 items
            // with none repeated.
            items = Items();
            Assert.Equal(8, items.Distinct().Count());
            Assert.Equal(8, items.Length);
            Assert.Contains("18岁|北京|B型", items);
            Assert.Contains("18岁|北京|AB型", items);
        }

        [Fact]
        public void PlaceholdersGoInAtTheCaretOneAfterAnother()
        {
            form.templateTextBox.Text = "交友吧";
            form.templateTextBox.SelectionStart = 0;
            Ui.Field<Button>(form, "btnInsertFirst").PerformClick();
            Ui.Field<Button>(form, "btnInsertSecond").PerformClick();
            Ui.Field<Button>(form, "btnInsertThird").PerformClick();
            // Each insert goes in at the caret and moves the caret past it, so the three
            // placeholders come out in click order.
            Assert.Equal("@年龄@@组名@@血型@交友吧", form.templateTextBox.Text);
            // Each placeholder is 4 characters long, so the caret ends at 3 × 4 = 12.
            Assert.Equal(12, form.templateTextBox.SelectionStart);
        }

        [Fact]
        public void ItemsFollowTheListRules()
        {
            Ok("a\r\nb", "x\r\ny", "s1\r\ns2\r\ns3", false);
            // Without crossing, each name–keyword pair still appears once, and the third words are
            // handed out in turn: s1, s2, s3, then back to s1.
            Assert.Equal(new[] { "a|x|s1", "b|y|s2", "a|y|s3", "b|x|s1" }, Items());

            // The blank middle line is dropped, and the empty name and third-word lists leave
            // those fields empty.
            Ok("", "x\r\n \r\ny", "", true);
            Assert.Equal(new[] { "|x|", "|y|" }, Items());

            // Even with empty names and keywords, one item is made for each third word.
            Ok("", "", "s1", true);
            Assert.Equal(new[] { "||s1" }, Items());
        }

        [Fact]
        public void ClosedRegionPickerDropsTheNodesItsWorkersStillAdd()
        {
            FormDiMing picker = new FormDiMing();
            picker.CreateControl();
            picker.Dispose();
            Exception error = null;
            // Record.Exception catches the call's exception on the worker thread, so the assertion
            // runs on the test thread where a failure counts.
            Thread worker = new Thread(() => error = Record.Exception(() => picker.AddNode(new TreeNode(), new TreeNode())));
            worker.Start();
            worker.Join();
            Assert.Null(error);
        }

        [Fact]
        public void EmptyListsAndTooManyTitlesAreRefused()
        {
            // A name list holding only a space is treated as empty.
            Assert.Equal(new[] { "必须填写贴名，色情词，或者敏感词的内容，否则无法分析" }, Ok(" ", "", "", true));
            // 500 names × 400 keywords make 200,000 crossed titles, which must be refused with the
            // title-limit message.
            string names = string.Join("\r\n", Enumerable.Range(0, 500).Select(i => "n" + i));
            string keyWords = string.Join("\r\n", Enumerable.Range(0, 400).Select(i => "k" + i));
            Assert.Equal(new[] { "贴名数量超出标题树数量上限(20W)，无法分析\n解决方案：减少贴名关键词、色情词或敏感词" }, Ok(names, keyWords, "", true));
            // After a refusal the click builds no items and does not close the form with OK.
            Assert.Null(form.SdItems);
            Assert.NotEqual(DialogResult.OK, form.DialogResult);
        }
    }
}
