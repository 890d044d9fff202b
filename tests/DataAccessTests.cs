/*
 * Runs DataAccess against the profile database and its 贴吧标题 table, whose rows have an ID and a 标题
 * text. A new Profile is made for each test and disposed after it. CountsAndValues expects the
 * table to be empty at its start, so no test sees another test's rows. AddTitle and Titles wrap
 * the write and read paths that the other tests build on.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AppState;
using synetec;
using synetec.Com;
using Xunit;

namespace Tests
{
    public class DataAccessTests : IDisposable
    {
        /// <summary>
        /// xUnit creates the class once per test, so each test gets a fresh profile.
        /// </summary>
        private readonly Profile profile = new Profile();

        public void Dispose()
        {
            profile.Dispose();
        }

        private static void AddTitle(string title)
        {
            // Builder opens the table for a new row in dr and BuilderClose writes that row, so the
            // value must be set between the two calls.
            DataAccess access = new DataAccess();
            access.Builder("select * from 贴吧标题");
            access.dr["标题"] = title;
            access.BuilderClose();
        }

        private static string[] Titles()
        {
            // Titles come back in ID order, so they can be compared with the order they were
            // inserted.
            return new DataAccess().GetTable("select * from 贴吧标题 order by ID").Rows.Cast<DataRow>().Select(r => r["标题"].ToString()).ToArray();
        }

        [Fact]
        public void ProfileDatabaseIsCopiedOnceAndOpenedForTheProfile()
        {
            Assert.True(File.Exists(Path.Combine(profile.Folder, "plugin.db")));
            AddTitle("保留");
            using (FormLogin login = new FormLogin())
            {
                // CreateDb on a profile that already has plugin.db must keep that database, so the
                // title added before it survives.
                login.CreateDb();
            }
            Assert.Equal(new[] { "保留" }, Titles());
        }

        [Fact]
        public void BuilderInsertsEditsAndRunSqlDeletes()
        {
            AddTitle("一");
            AddTitle("二");
            Assert.Equal("一", new DataAccess().GetRow("select * from 贴吧标题 order by ID")["标题"]);

            DataAccess edit = new DataAccess();
            // BuilderEdit loads the row the query matches into dr, and BuilderEditClose saves the
            // change in place; the edited row keeps its place in ID order.
            edit.BuilderEdit("select * from 贴吧标题 where 标题 = '二'");
            edit.dr["标题"] = "改";
            edit.BuilderEditClose();
            Assert.Equal(new[] { "一", "改" }, Titles());

            new DataAccess().RunSql("delete from 贴吧标题 where 标题 = '一'");
            Assert.Equal(new[] { "改" }, Titles());
        }

        [Fact]
        public void CountsAndValues()
        {
            DataAccess access = new DataAccess();
            Assert.Equal(0, access.GetRsCount("贴吧标题"));
            // On an empty table the next ID is 1; with IDs 1 and 2 it is 3.
            Assert.Equal(1, access.GetMaxId("ID", "贴吧标题"));
            Assert.Equal("", access.GetFieldValue("select 标题 from 贴吧标题"));
            // With no rows, both the field value and the sum come back as empty strings; with IDs
            // 1 and 2 the sum is the text "3".
            Assert.Equal("", access.GetFieldSum("ID", "贴吧标题"));
            AddTitle("一");
            AddTitle("二");
            Assert.Equal(2, access.GetRsCount("贴吧标题"));
            Assert.Equal(3, access.GetMaxId("ID", "贴吧标题"));
            Assert.Equal("二", access.GetFieldValue("select 标题 from 贴吧标题 where ID = 2"));
            Assert.Equal("3", access.GetFieldSum("ID", "贴吧标题"));
            Assert.Equal(2, access.GetTable("", "select * from 贴吧标题").Rows.Count);
        }

        [Fact]
        public void TransactionKeepsOrDropsItsWrites()
        {
            DataAccess access = new DataAccess();
            // Writes made inside the transaction, through TranRunSql and through TranBuilder, are
            // visible to the transaction's own count, table and reader before TranEnd commits
            // them.
            access.TranBegin();
            access.TranRunSql("insert into 贴吧标题 (标题) values ('保留')");
            access.TranBuilder("select * from 贴吧标题");
            access.dr["标题"] = "也保留";
            access.TranBuilderClose();
            Assert.Equal(2, access.TranGetRsCount("贴吧标题"));
            Assert.Equal(2, access.TranGetTable("select * from 贴吧标题").Rows.Count);
            var reader = access.TranGetDataReader("select 标题 from 贴吧标题 where 标题 = '也保留'");
            Assert.True(reader.Read());
            // The reader is closed before TranEnd ends the transaction.
            reader.Close();
            access.TranEnd();

            access.TranBegin();
            access.TranRunSql("delete from 贴吧标题");
            // The rollback drops the delete, so both committed titles remain.
            access.TranRollback();
            Assert.Equal(new[] { "保留", "也保留" }, Titles());
        }

        [Fact]
        public void DetailFillsTextBoxAndLabelFromTheFirstRow()
        {
            AddTitle("2020-01-02");
            AddTitle("后一行");
            TextBox box = new TextBox();
            Label label = new Label();
            // Detail reads only the first row and fills each control from the column at the same
            // position. A text that parses as a date is written as the current culture's short
            // date.
            new DataAccess().Detail(new[] { "标题", "标题" }, new Control[] { box, label }, "select * from 贴吧标题 order by ID");
            string date = new DateTime(2020, 1, 2).ToShortDateString();
            Assert.Equal(date, box.Text);
            Assert.Equal(date, label.Text);

            // A text that is not a date is written unchanged.
            new DataAccess().RunSql("update 贴吧标题 set 标题 = 'a-b-c' where ID = 1");
            new DataAccess().Detail(new[] { "标题", "标题" }, new Control[] { box, label }, "select * from 贴吧标题 order by ID");
            Assert.Equal("a-b-c", box.Text);
            Assert.Equal("a-b-c", label.Text);
        }

        [Fact]
        public void TextHelpersFollowTheirStatedRules()
        {
            DataAccess access = new DataAccess();
            // CutStr counts 中 as two, so "ab中" fills the length of 4 and "..." marks the cut. A
            // text that fits is returned as is, and null stays null.
            Assert.Equal("ab中...", access.CutStr("ab中x", 4));
            Assert.Equal("abcd", access.CutStr("abcd", 4));
            Assert.Equal("ab", access.CutStr("ab", 4));
            Assert.Null(access.CutStr(null, 4));
            // GetRandom(6) gives exactly six digits.
            Assert.Matches("^[0-9]{6}$", access.GetRandom(6));
            Assert.Throws<FormatException>(() => access.GetRandom(2));
            Assert.Equal(2, access.GetStrAppearTime("a-b-c", "-"));
            Assert.Equal(4, access.GetStrAppearTime("abab", "ab"));
            Assert.Equal("c", access.GetLastStr("a_b_c", "_"));
            Assert.Equal("cdef", access.GetLastStr("abcdef", "xyz"));
            // GetFirstStr returns the text before the first separator, or the whole text when the
            // separator is absent.
            Assert.Equal("a", access.GetFirstStr("a_b_c", "_"));
            Assert.Equal("abc", access.GetFirstStr("abc", "_"));
            // Quotes become HTML entities, a single quote as &#8216; and a double quote as &quot;;
            // null gives an empty string.
            Assert.Equal("a&#8216;b&quot;c", access.GetHtmlFormat("a'b\"c"));
            Assert.Equal("", access.GetHtmlFormat(null));
            // GetSpell turns Chinese characters into lowercase pinyin and keeps every other
            // character, including the space.
            Assert.Equal("zhongguo a", access.GetSpell("中国 a"));
        }
    }
}
