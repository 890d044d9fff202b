using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
namespace synetec.Com
{
    public   partial class DataAccess
    {
        /// <summary>
        /// Each instance holds one connection, adapter, dataset, row and transaction in fields.
        /// Paired calls such as Builder and BuilderClose, or TranBegin and TranEnd, must run on the
        /// same instance, and an instance cannot serve two such sequences at once.
        /// </summary>
        public   OleDbConnection cn;
        OleDbDataAdapter oda;
        DataSet ds;
        public DataRow dr;
        public   OleDbTransaction tran;
        string path;
        // The Jet provider up to Data Source, and the folder and file that FormLogin.CreateDb makes
        // for each profile under the startup folder.
        const string Provider = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=";
        const string DataBase = "\\system\\";
        const string DataBaseName = "\\plugin.db";

        public DataAccess()
        {
        
        }
        public DataAccess(string mdbPath)
        {
 
            path = mdbPath;
        }

        public   void Open()
        {
            // An empty path builds the location from the startup folder and the current profile
            // key. A path containing "Provider" is appended directly after Provider. Any other
            // path is joined with the startup folder.
            if (string.IsNullOrEmpty(path))
            {
                cn = new OleDbConnection(Provider + Application.StartupPath + DataBase + AppState.GlobalState.ProfileKey + DataBaseName);
            }
            else if (path.Contains("Provider"))
            {
                cn = new OleDbConnection(Provider + path);
            }
            else
            {
                cn = new OleDbConnection(Provider + Application.StartupPath + DataBase + path);
            }

            try
            {
                cn.Open();
            }

            catch(Exception ex)
            {
                // A failed open is only shown in a message box. cn stays assigned but closed, so
                // the caller carries on and the next command execution throws.
                MessageBox.Show(ex.ToString());
            }
        }

        public  void Close()
        {
            if (cn != null) cn.Close();
        }

        public  OleDbParameter MakeParam(string ParamName, object Value)
        {

            return new OleDbParameter(ParamName, Value);
        }

        private   OleDbCommand MakeProcCmd(string ProcName, OleDbParameter[] prams)
        {


            Open();
            OleDbCommand comm = new OleDbCommand(ProcName, cn);

            comm.CommandType = CommandType.StoredProcedure;
            if (prams != null)
            {
                // OLE DB binds parameters by position, not by name, so prams must be in the order
                // the procedure declares them.
                foreach (OleDbParameter parameter in prams)
                    comm.Parameters.Add(parameter);
            }

            // The return value parameter is added after the caller's parameters.
            comm.Parameters.Add(
                new OleDbParameter("ReturnValue",
                OleDbType.BigInt, 4, ParameterDirection.ReturnValue,
                false, 0, 0, string.Empty, DataRowVersion.Default, null));
            return comm;
        }

        public   void RunProc(string procName, OleDbParameter[] prams)
        {
            OleDbCommand comm = MakeProcCmd(procName, prams);
            comm.ExecuteNonQuery();

            Close();
        }
        public   void RunProc(string procName, OleDbParameter[] prams, out OleDbDataReader dataReader)
        {
            OleDbCommand comm = MakeProcCmd(procName, prams);

            // With CloseConnection, the caller must close the reader, and closing it also closes
            // cn.
            dataReader = comm.ExecuteReader(CommandBehavior.CloseConnection);

        }

        public  DataSet RunProcGetDs(string procName, OleDbParameter[] prams)
        {
            Open();
            OleDbCommand comm = MakeProcCmd(procName, prams);
            comm.Connection = cn;

            OleDbDataAdapter da = new OleDbDataAdapter(comm);
            DataSet drs = new DataSet();
            // The connection is closed after the fill. The DataSet stays usable because it holds
            // the rows itself.
            da.Fill(drs);

            cn.Close();
            return drs;
        }

        public  DataSet GetDs(string str_Sql)
        {
            Open();
            OleDbDataAdapter da = new OleDbDataAdapter(str_Sql, cn);
            DataSet drs = new DataSet();
            da.Fill(drs);

            cn.Close();
            return drs;
        }

        public  DataSet GetDs(string tablename, string str_Sql)
        {
            Open();
            OleDbDataAdapter da = new OleDbDataAdapter(str_Sql, cn);
            DataSet drs = new DataSet();
            da.Fill(drs, tablename);

            cn.Close();
            return drs;
        }

        public  DataTable GetTable(string str_Sql)
        {

            // Throws if the query yields no result set.
            return GetDs(str_Sql).Tables[0];
        }

        public  DataRow GetRow(string str_Sql)
        {

            // Throws when the query returns no rows.
            return GetTable(str_Sql).Rows[0];
        }

        public  DataTable GetTable(string tablename, string str_Sql)
        {
            if (string.IsNullOrEmpty(tablename))
                return GetDs(str_Sql).Tables[tablename];
            return GetDs(tablename, str_Sql).Tables[tablename];
        }

        public  OleDbDataReader GetDataReader(string str_Sql)
        {
            Open();
            OleDbCommand dcmd = new OleDbCommand(str_Sql, cn);
            // The caller must close the returned reader. Closing it also closes cn.
            OleDbDataReader dr = dcmd.ExecuteReader(CommandBehavior.CloseConnection);

            return dr;
        }

        public  void RunSql(string str_Sql)
        {
            Open();
            OleDbCommand dcmd = new OleDbCommand(str_Sql, cn);
            dcmd.ExecuteNonQuery();
            cn.Close();
        }

        public  void Detail(string[] fileds, Control[] ctrls, string str_Sql)
        {

            OleDbDataReader dr = GetDataReader(str_Sql);
            int i = 0;
            while (dr.Read())
            {
                foreach (Control conn in ctrls)
                {
                    // i advances once per control, whether it is a TextBox, a Label or neither. So
                    // fileds must line up with ctrls position by position and be at least as long.
                    if (conn is TextBox)
                    {
                        try
                        {
                            // A TextBox value with exactly two '-' characters is shown as a short
                            // date when it parses. A parse failure falls back to the raw text.
                            if (GetStrAppearTime(dr[fileds[i]].ToString(), "-") == 2)
                            {
                                ((TextBox)conn).Text = Convert.ToDateTime(dr[fileds[i]].ToString()).ToShortDateString();

                            }
                            else
                            {
                                ((TextBox)conn).Text = dr[fileds[i]].ToString();
                            }

                        }
                        catch
                        {
                            ((TextBox)conn).Text = dr[fileds[i]].ToString();
                        }

                    }
                    // A Label always tries the date conversion, so any value Convert.ToDateTime
                    // accepts is shown as a short date.
                    if (conn is Label)
                    {
                        try
                        {
                            ((Label)conn).Text = Convert.ToDateTime(dr[fileds[i]].ToString()).ToShortDateString();

                        }
                        catch
                        {
                            ((Label)conn).Text = dr[fileds[i]].ToString();
                        }
                    }

                    i = i + 1;
                }
                // Only the first row is used. With no rows, the controls keep their current text.
                break;


            }

            dr.Close();

        }

        public  void Detail(string[] fileds, Control[] ctrls, string[] ref_fileds, ref string[] ref_ctrls, string str_Sql)
        {

            OleDbDataReader dr = GetDataReader(str_Sql);
            int i = 0;
            while (dr.Read())
            {
                foreach (Control conn in ctrls)
                {
                    if (conn is TextBox)
                    {
                        try
                        {
                            if (GetStrAppearTime(dr[fileds[i]].ToString(), "-") == 2)
                            {
                                ((TextBox)conn).Text = Convert.ToDateTime(dr[fileds[i]].ToString()).ToShortDateString();

                            }
                            else
                            {
                                ((TextBox)conn).Text = dr[fileds[i]].ToString();
                            }

                        }
                        catch
                        {
                            ((TextBox)conn).Text = dr[fileds[i]].ToString();
                        }

                    }
                    if (conn is Label)
                    {
                        try
                        {
                            ((Label)conn).Text = Convert.ToDateTime(dr[fileds[i]].ToString()).ToShortDateString();

                        }
                        catch
                        {
                            ((Label)conn).Text = dr[fileds[i]].ToString();
                        }
                    }

                    i = i + 1;
                }
                // ref_ctrls must be at least as long as ref_fileds. The values are written into
                // the caller's array.
                for (int x = 0; x < ref_fileds.Length; x++)
                {

                    ref_ctrls[x] = dr[ref_fileds[x]].ToString();
                }
                break;


            }

            dr.Close();

        }

        public  void Detail( string[] ref_fileds, ref string[] ref_Variables, string str_Sql)
        {

            OleDbDataReader dr = GetDataReader(str_Sql);
            while (dr.Read())
            {

                for (int x = 0; x < ref_fileds.Length; x++)
                {

                    ref_Variables[x] = dr[ref_fileds[x]].ToString();
                }
                // Only the first row is used. With no rows, the array is left unchanged.
                break;


            }

            dr.Close();

        }

        public  int GetRsCount(string table_name)
        {
            Open();
            string query = "Select Count(*) From " + table_name;
            int counter;
            OleDbCommand dcmd = new OleDbCommand(query, cn);
            // The unboxing cast requires the provider to return Int32 for Count(*). Any other type
            // throws InvalidCastException.
            counter = (int)dcmd.ExecuteScalar();
            cn.Close();
            return counter;
        }

        public  string GetFiledSum(string field, string table_name)
        {
            Open();

            string str;
            OleDbCommand dc = new OleDbCommand("Select sum(" + field + ") From " + table_name, cn);
            // A sum over no rows is DBNull, whose ToString gives an empty string.
            str = dc.ExecuteScalar().ToString();
            cn.Close();
            return str;
        }

        public  string GetFiledSum(string field)
        {
            Open();

            string str;
            // The argument is a complete SQL statement. If the query returns no rows,
            // ExecuteScalar returns null and ToString throws.
            OleDbCommand dc = new OleDbCommand(field, cn);
            str = dc.ExecuteScalar().ToString();
            cn.Close();
            return str;
        }

        public  string GetFiledValue(string str_Sql)
        {
            string str = "";
            Open();
            OleDbCommand dc = new OleDbCommand(str_Sql, cn);
            // No row gives an empty string, and a DBNull value also gives an empty string.
            if (dc.ExecuteScalar() != null) str = dc.ExecuteScalar().ToString();
            cn.Close();
            return str;
        }

        public  int GetMaxId(string filed, string table_name)
        {
            Open();
            string query = "Select MAX(" + filed + ") From " + table_name;
            int id;
            OleDbCommand dcmd = new OleDbCommand(query, cn);
            object obj = dcmd.ExecuteScalar();
            // MAX over an empty table is DBNull, so the first id is 1. Otherwise the result is max
            // + 1, e.g. 41 gives 42.
            if (obj == DBNull.Value)
            {
                id = 1;
            }

            else
            {
                id = Convert.ToInt32(dcmd.ExecuteScalar()) + 1;
            }

            cn.Close();
            return id;
        }

        public  void Builder(string str_Sql)
        {
            Open();
            oda = new OleDbDataAdapter(str_Sql, cn);
            // cb is never read again but must be created. Creating it attaches it to oda and
            // supplies the insert and update commands that Update needs.
            OleDbCommandBuilder cb = new OleDbCommandBuilder(oda);
            ds = new DataSet();
            oda.Fill(ds);
            // dr is a new, detached row with the table's columns. The caller sets its fields and
            // then calls BuilderClose, which adds and inserts it. The connection stays open in
            // between.
            dr = ds.Tables[0].NewRow();

        }

        public  void BuilderClose()
        {
            // Must follow Builder on the same instance. dr must still be the row NewRow created,
            // and it can be added only once.
            ds.Tables[0].Rows.Add(dr);
            oda.Update(ds);

            cn.Close();
            // Clears the rows after the write. The adapter and dr fields keep their references.
            ds.Clear();


        }

        public  void BuilderEdit(string str_Sql)
        {
            Open();
            oda = new OleDbDataAdapter(str_Sql, cn);
            // For updates, the command builder can only generate commands when the query returns a
            // primary key or unique column.
            OleDbCommandBuilder cb = new OleDbCommandBuilder(oda);
            ds = new DataSet();
            oda.Fill(ds);
            // Throws when the query returns no rows. Only the first row is exposed through dr, but
            // Update writes every changed row in ds.
            dr = ds.Tables[0].Rows[0];
        }

        public  void BuilderEditClose()
        {

            oda.Update(ds);
            cn.Close();
            ds.Clear();


        }

        public  void TranBegin()
        {
            Open();
            // Every command run inside the transaction must be given tran as its Transaction. OLE
            // DB refuses to run a command on a connection with a pending transaction unless it is
            // enlisted.
            tran = cn.BeginTransaction();

        }

        public  void TranEnd()
        {
            // Requires TranBegin first, otherwise tran is null and this throws.
            tran.Commit();
            if (cn != null)
            {
                cn.Dispose();
                cn.Close();
            }
            if (ds != null)
            {
                ds.Clear();
            }

        }

        public  OleDbDataReader TranGetDataReader(string str_Sql)
        {
            Open();
            OleDbCommand dcmd = new OleDbCommand(str_Sql, cn);
            OleDbDataReader dr = dcmd.ExecuteReader();

            return dr;
        }

        public  DataSet TranGetDs(string str_Sql)
        {
            Open();
            OleDbDataAdapter da = new OleDbDataAdapter(str_Sql, cn);
            da.SelectCommand.Transaction = tran;
            DataSet drs = new DataSet();
            da.Fill(drs);

            return drs;
        }

        public  DataTable TranGetTable(string str_Sql)
        {

            return TranGetDs(str_Sql).Tables[0];
        }

        public  int TranGetRsCount(string table_name)
        {
            string query = "Select Count(*) From " + table_name;
            int counter;
            OleDbCommand dcmd = new OleDbCommand(query, cn);
            dcmd.Transaction = tran;
            counter = (int)dcmd.ExecuteScalar();

            return counter;
        }

        public  string TranGetFiledSum(string field, string table_name)
        {


            string str;
            OleDbCommand dc = new OleDbCommand("Select sum(" + field + ") From " + table_name, cn);
            dc.Transaction = tran;
            // A sum over no rows is DBNull and gives an empty string.
            str = dc.ExecuteScalar().ToString();


            return str;
        }

        public  string TranGetFiledValue(string str_Sql)
        {

            string str;
            OleDbCommand dc = new OleDbCommand(str_Sql, cn);
            dc.Transaction = tran;
            // Throws when the query returns no rows.
            str = dc.ExecuteScalar().ToString();
            return str;
        }

        public  void TranRunSql(string str_Sql)
        {
            OleDbCommand dcmd = new OleDbCommand(str_Sql, cn);
            dcmd.Transaction = tran;
            dcmd.ExecuteNonQuery();

        }


        public  void TranBuilder(string str_Sql)
        {

            oda = new OleDbDataAdapter(str_Sql, cn);
            oda.SelectCommand.Transaction = tran;
            OleDbCommandBuilder cb = new OleDbCommandBuilder(oda);
            ds = new DataSet();
            oda.Fill(ds);
            dr = ds.Tables[0].NewRow();

        }

        public  void TranBuilderClose()
        {
            ds.Tables[0].Rows.Add(dr);
            // Nothing is closed or committed here. The write stays part of tran until TranEnd or
            // TranRollback.
            oda.Update(ds);


        }

        public  void TranBuilderEdit(string str_Sql)
        {

            oda = new OleDbDataAdapter(str_Sql, cn);
            oda.SelectCommand.Transaction = tran;
            OleDbCommandBuilder cb = new OleDbCommandBuilder(oda);
            ds = new DataSet();
            oda.Fill(ds);
            // Throws when the query returns no rows.
            dr = ds.Tables[0].Rows[0];
        }

        public  void TranBuilderEditClose()
        {


            oda.Update(ds);



        }

        public  void TranRollback()
        {
            // Discards the changes made through tran since TranBegin. Requires TranBegin first.
            tran.Rollback();
            cn.Dispose();
            cn.Close();
        }

        public  string GetLastStr(string strOriginal, string strSymbol)
        {
            // When the symbol is absent, LastIndexOf gives -1 and the cut starts at the symbol
            // length minus 1. "a_b_c" with "_" gives "c", but "abcdef" with "xyz" gives "cdef". An
            // absent one-character symbol returns the whole string.
            int index_r = strOriginal.LastIndexOf(strSymbol) + strSymbol.Length;
            strOriginal = strOriginal.Substring(index_r);

            return strOriginal;
        }

        public  string GetFirstStr(string strOriginal, string strSymbol)
        {

            int index = strOriginal.IndexOf(strSymbol);
            // An absent symbol returns the input unchanged.
            if (!(index == -1))
                strOriginal = strOriginal.Substring(0, index);

            return strOriginal;
        }

        public  string CutStr(string Str, int StrLen)
        {

            if (((Str != null)) && (!(Convert.IsDBNull(StrLen))))
            {
                int TP = 0;
                for (int i = 0; i <= StrLen; i++)
                {
                    if (TP < StrLen)
                    {
                        if (i < Str.Length)
                        {
                            // Characters above 255 count as two width units, others as one.
                            int OC = Math.Abs(((int)(Str[i])));
                            if (OC > 255)
                                TP = TP + 2;
                            else
                                TP = TP + 1;
                        }
                        else
                        {
                            // A string narrower than StrLen is returned whole, without "...".
                            Str = Str.Substring(0, i);
                            break;
                        }
                    }
                    else
                    {
                        // Width reached. With StrLen 4, "ab中x" counts 1, 2, 4, so the result is
                        // "ab中...". A string that fills the width exactly still gets "...", so
                        // "abcd" with 4 gives "abcd...". A wide character can push the kept width
                        // one past StrLen.
                        Str = Str.Substring(0, i) + "...";
                        break;
                    }
                }
            }
            else
            {
                // Null input returns null.
                Str = null;
            }
            return Str;

        }

        public  string GetId()
        {
            // Gives 14 timestamp digits followed by 6 random digits, 20 characters in all.
            return GetDateRandom(6);
        }

        public  string GetDateRandom(int int_Count)
        {

            string nowt = DateTime.Now.ToString("yyyyMMddhhmmss");
            nowt = nowt.Replace("-", "");
            nowt = nowt.Replace(":", "");
            nowt = nowt.Replace(" ", "");
            nowt = nowt + GetRandom(int_Count);
            return nowt;

        }

        public  string GetRandom(int int_Count)
        {

            string int_str = "";
            // The int_Count - 2 nines set the upper bound: 6 gives "9999", so Next returns 0 to
            // 9998. An int_Count of 2 or less leaves an empty string and Int32.Parse throws. Above
            // 11, the nines exceed Int32 and Parse throws.
            for (int i = 0; i < int_Count - 2; i++)
            {
                int_str = int_str + "9";
            }

            Random rand = new Random();
            int_str = rand.Next(Int32.Parse(int_str)).ToString();

            // Pads on the right with zeros to int_Count digits, e.g. 57 with 6 becomes "570000".
            // This changes the number itself, not only its length.
            int int_sub = int_Count - int_str.Length;
            if (int_sub > 0)
            {
                for (int i = 0; i < int_sub; i++)
                {
                    int_str = int_str + "0";

                }

            }

            return int_str;
        }

        public  string GetHtmlFormat(string strContent)
        {

            String strTemp = strContent;
            // Null input gives an empty string.
            if (strTemp == null)
            {
                strTemp = "";
            }
            strTemp = strTemp.Replace("'", "&#8216;'");
            strTemp = strTemp.Replace("\"", "&quot;");

            return strTemp;
        }

        public  string GetSecondStr(string strOriginal, string strSymbol)
        {

            // Splits on '_' and returns the second piece, so "a_b_c" gives "b". Input without '_'
            // throws IndexOutOfRangeException.
            string[] splitStrs = strOriginal.Split('_');
            strOriginal = splitStrs[1];

            return strOriginal;
        }

        public   int GetStrAppearTime(string strOriginal, string strSymbol)
        {

            // Counts removed characters, so it equals the number of occurrences only for a
            // one-character symbol. "abab" with "ab" gives 4. An empty symbol makes Replace throw.
            return strOriginal.Length - strOriginal.Replace(strSymbol, "").Length;
        }

        public string GetSpell(string str_Spell)
        {
            try
            {
                System.Collections.Hashtable dictionary = new System.Collections.Hashtable();
                // The downward scan in p_getGBValue treats each key as the start of a range, so a
                // new entry splits the range of the key below it. Hashtable.Add throws on a
                // duplicate key, and the catch would then turn every call into an empty result.
                dictionary.Add(-20319, "uang");
                dictionary.Add(-20317, "ao");
                dictionary.Add(-20304, "ai");
                dictionary.Add(-20295, "an");
                dictionary.Add(-20292, "ang");
                dictionary.Add(-20283, "ao");
                dictionary.Add(-20265, "ba");
                dictionary.Add(-20257, "bai");
                dictionary.Add(-20242, "ban");
                dictionary.Add(-20230, "bang");
                dictionary.Add(-20051, "bao");
                dictionary.Add(-20036, "bei");
                dictionary.Add(-20032, "ben");
                dictionary.Add(-20026, "beng");
                dictionary.Add(-20002, "bi");
                dictionary.Add(-19990, "bian");
                dictionary.Add(-19986, "biao");
                dictionary.Add(-19982, "bie");
                dictionary.Add(-19976, "bin");
                dictionary.Add(-19805, "bing");
                dictionary.Add(-19784, "bo");
                dictionary.Add(-19775, "bu");
                dictionary.Add(-19774, "ca");
                dictionary.Add(-19763, "cai");
                dictionary.Add(-19756, "can");
                dictionary.Add(-19751, "cang");
                dictionary.Add(-19746, "cao");
                dictionary.Add(-19741, "ce");
                dictionary.Add(-19739, "ceng");
                dictionary.Add(-19728, "cha");
                dictionary.Add(-19725, "chai");
                dictionary.Add(-19715, "chan");
                dictionary.Add(-19540, "chang");
                dictionary.Add(-19531, "chao");
                dictionary.Add(-19525, "che");
                dictionary.Add(-19515, "chen");
                dictionary.Add(-19500, "cheng");
                dictionary.Add(-19484, "chi");
                dictionary.Add(-19479, "chong");
                dictionary.Add(-19467, "chou");
                dictionary.Add(-19289, "chu");
                dictionary.Add(-19288, "chuai");
                dictionary.Add(-19281, "chuan");
                dictionary.Add(-19275, "chuang");
                dictionary.Add(-19270, "chui");
                dictionary.Add(-19263, "chun");
                dictionary.Add(-19261, "chuo");
                dictionary.Add(-19249, "ci");
                dictionary.Add(-19243, "cong");
                dictionary.Add(-19242, "cou");
                dictionary.Add(-19238, "cu");
                dictionary.Add(-19235, "cuan");
                dictionary.Add(-19227, "cui");
                dictionary.Add(-19224, "cun");
                dictionary.Add(-19218, "cuo");
                dictionary.Add(-19212, "da");
                dictionary.Add(-19038, "dai");
                dictionary.Add(-19023, "dan");
                dictionary.Add(-19018, "dang");
                dictionary.Add(-19006, "dao");
                dictionary.Add(-19003, "de");
                dictionary.Add(-18996, "deng");
                dictionary.Add(-18977, "di");
                dictionary.Add(-18961, "dian");
                dictionary.Add(-18952, "diao");
                dictionary.Add(-18783, "die");
                dictionary.Add(-18774, "ding");
                dictionary.Add(-18773, "diu");
                dictionary.Add(-18763, "dong");
                dictionary.Add(-18756, "dou");
                dictionary.Add(-18741, "du");
                dictionary.Add(-18735, "duan");
                dictionary.Add(-18731, "dui");
                dictionary.Add(-18722, "dun");
                dictionary.Add(-18710, "duo");
                dictionary.Add(-18697, "e");
                dictionary.Add(-18696, "en");
                dictionary.Add(-18526, "er");
                dictionary.Add(-18518, "fa");
                dictionary.Add(-18501, "fan");
                dictionary.Add(-18490, "fang");
                dictionary.Add(-18478, "fei");
                dictionary.Add(-18463, "fen");
                dictionary.Add(-18448, "feng");
                dictionary.Add(-18447, "fo");
                dictionary.Add(-18446, "fou");
                dictionary.Add(-18239, "fu");
                dictionary.Add(-18237, "ga");
                dictionary.Add(-18231, "gai");
                dictionary.Add(-18220, "gan");
                dictionary.Add(-18211, "gang");
                dictionary.Add(-18201, "gao");
                dictionary.Add(-18184, "ge");
                dictionary.Add(-18183, "gei");
                dictionary.Add(-18181, "gen");
                dictionary.Add(-18012, "geng");
                dictionary.Add(-17997, "gong");
                dictionary.Add(-17988, "gou");
                dictionary.Add(-17970, "gu");
                dictionary.Add(-17964, "gua");
                dictionary.Add(-17961, "guai");
                dictionary.Add(-17950, "guan");
                dictionary.Add(-17947, "guang");
                dictionary.Add(-17931, "gui");
                dictionary.Add(-17928, "gun");
                dictionary.Add(-17922, "guo");
                dictionary.Add(-17759, "ha");
                dictionary.Add(-17752, "hai");
                dictionary.Add(-17733, "han");
                dictionary.Add(-17730, "hang");
                dictionary.Add(-17721, "hao");
                dictionary.Add(-17703, "he");
                dictionary.Add(-17701, "hei");
                dictionary.Add(-17697, "hen");
                dictionary.Add(-17692, "heng");
                dictionary.Add(-17683, "hong");
                dictionary.Add(-17676, "hou");
                dictionary.Add(-17496, "hu");
                dictionary.Add(-17487, "hua");
                dictionary.Add(-17482, "huai");
                dictionary.Add(-17468, "huan");
                dictionary.Add(-17454, "huang");
                dictionary.Add(-17433, "hui");
                dictionary.Add(-17427, "hun");
                dictionary.Add(-17417, "huo");
                dictionary.Add(-17202, "ji");
                dictionary.Add(-17185, "jia");
                dictionary.Add(-16983, "jian");
                dictionary.Add(-16970, "jiang");
                dictionary.Add(-16942, "jiao");
                dictionary.Add(-16915, "jie");
                dictionary.Add(-16733, "jin");
                dictionary.Add(-16708, "jing");
                dictionary.Add(-16706, "jiong");
                dictionary.Add(-16689, "jiu");
                dictionary.Add(-16664, "ju");
                dictionary.Add(-16657, "juan");
                dictionary.Add(-16647, "jue");
                dictionary.Add(-16474, "jun");
                dictionary.Add(-16470, "ka");
                dictionary.Add(-16465, "kai");
                dictionary.Add(-16459, "kan");
                dictionary.Add(-16452, "kang");
                dictionary.Add(-16448, "kao");
                dictionary.Add(-16433, "ke");
                dictionary.Add(-16429, "ken");
                dictionary.Add(-16427, "keng");
                dictionary.Add(-16423, "kong");
                dictionary.Add(-16419, "kou");
                dictionary.Add(-16412, "ku");
                dictionary.Add(-16407, "kua");
                dictionary.Add(-16403, "kuai");
                dictionary.Add(-16401, "kuan");
                dictionary.Add(-16393, "kuang");
                dictionary.Add(-16220, "kui");
                dictionary.Add(-16216, "kun");
                dictionary.Add(-16212, "kuo");
                dictionary.Add(-16205, "la");
                dictionary.Add(-16202, "lai");
                dictionary.Add(-16187, "lan");
                dictionary.Add(-16180, "lang");
                dictionary.Add(-16171, "lao");
                dictionary.Add(-16169, "le");
                dictionary.Add(-16158, "lei");
                dictionary.Add(-16155, "leng");
                dictionary.Add(-15959, "li");
                dictionary.Add(-15958, "lia");
                dictionary.Add(-15944, "lian");
                dictionary.Add(-15933, "liang");
                dictionary.Add(-15920, "liao");
                dictionary.Add(-15915, "lie");
                dictionary.Add(-15903, "lin");
                dictionary.Add(-15889, "ling");
                dictionary.Add(-15878, "liu");
                dictionary.Add(-15707, "long");
                dictionary.Add(-15701, "lou");
                dictionary.Add(-15681, "lu");
                dictionary.Add(-15667, "lv");
                dictionary.Add(-15661, "luan");
                dictionary.Add(-15659, "lue");
                dictionary.Add(-15652, "lun");
                dictionary.Add(-15640, "luo");
                dictionary.Add(-15631, "ma");
                dictionary.Add(-15625, "mai");
                dictionary.Add(-15454, "man");
                dictionary.Add(-15448, "mang");
                dictionary.Add(-15436, "mao");
                dictionary.Add(-15435, "me");
                dictionary.Add(-15419, "mei");
                dictionary.Add(-15416, "men");
                dictionary.Add(-15408, "meng");
                dictionary.Add(-15394, "mi");
                dictionary.Add(-15385, "mian");
                dictionary.Add(-15377, "miao");
                dictionary.Add(-15375, "mie");
                dictionary.Add(-15369, "min");
                dictionary.Add(-15363, "ming");
                dictionary.Add(-15362, "miu");
                dictionary.Add(-15183, "mo");
                dictionary.Add(-15180, "mou");
                dictionary.Add(-15165, "mu");
                dictionary.Add(-15158, "na");
                dictionary.Add(-15153, "nai");
                dictionary.Add(-15150, "nan");
                dictionary.Add(-15149, "nang");
                dictionary.Add(-15144, "nao");
                dictionary.Add(-15143, "ne");
                dictionary.Add(-15141, "nei");
                dictionary.Add(-15140, "nen");
                dictionary.Add(-15139, "neng");
                dictionary.Add(-15128, "ni");
                dictionary.Add(-15121, "nian");
                dictionary.Add(-15119, "niang");
                dictionary.Add(-15117, "niao");
                dictionary.Add(-15110, "nie");
                dictionary.Add(-15109, "nin");
                dictionary.Add(-14941, "ning");
                dictionary.Add(-14937, "niu");
                dictionary.Add(-14933, "nong");
                dictionary.Add(-14930, "nu");
                dictionary.Add(-14929, "nv");
                dictionary.Add(-14928, "nuan");
                dictionary.Add(-14926, "nue");
                dictionary.Add(-14922, "nuo");
                dictionary.Add(-14921, "o");
                dictionary.Add(-14914, "ou");
                dictionary.Add(-14908, "pa");
                dictionary.Add(-14902, "pai");
                dictionary.Add(-14894, "pan");
                dictionary.Add(-14889, "pang");
                dictionary.Add(-14882, "pao");
                dictionary.Add(-14873, "pei");
                dictionary.Add(-14871, "pen");
                dictionary.Add(-14857, "peng");
                dictionary.Add(-14678, "pi");
                dictionary.Add(-14674, "pian");
                dictionary.Add(-14670, "piao");
                dictionary.Add(-14668, "pie");
                dictionary.Add(-14663, "pin");
                dictionary.Add(-14654, "ping");
                dictionary.Add(-14645, "po");
                dictionary.Add(-14630, "pu");
                dictionary.Add(-14594, "qi");
                dictionary.Add(-14429, "qia");
                dictionary.Add(-14407, "qian");
                dictionary.Add(-14399, "qiang");
                dictionary.Add(-14384, "qiao");
                dictionary.Add(-14379, "qie");
                dictionary.Add(-14368, "qin");
                dictionary.Add(-14355, "qing");
                dictionary.Add(-14353, "qiong");
                dictionary.Add(-14345, "qiu");
                dictionary.Add(-14170, "qu");
                dictionary.Add(-14159, "quan");
                dictionary.Add(-14151, "que");
                dictionary.Add(-14149, "qun");
                dictionary.Add(-14145, "ran");
                dictionary.Add(-14140, "rang");
                dictionary.Add(-14137, "rao");
                dictionary.Add(-14135, "re");
                dictionary.Add(-14125, "ren");
                dictionary.Add(-14123, "reng");
                dictionary.Add(-14122, "ri");
                dictionary.Add(-14112, "rong");
                dictionary.Add(-14109, "rou");
                dictionary.Add(-14099, "ru");
                dictionary.Add(-14097, "ruan");
                dictionary.Add(-14094, "rui");
                dictionary.Add(-14092, "run");
                dictionary.Add(-14090, "ruo");
                dictionary.Add(-14087, "sa");
                dictionary.Add(-14083, "sai");
                dictionary.Add(-13917, "san");
                dictionary.Add(-13914, "sang");
                dictionary.Add(-13910, "sao");
                dictionary.Add(-13907, "se");
                dictionary.Add(-13906, "sen");
                dictionary.Add(-13905, "seng");
                dictionary.Add(-13896, "sha");
                dictionary.Add(-13894, "shai");
                dictionary.Add(-13878, "shan");
                dictionary.Add(-13870, "shang");
                dictionary.Add(-13859, "shao");
                dictionary.Add(-13847, "she");
                dictionary.Add(-13831, "shen");
                dictionary.Add(-13658, "sheng");
                dictionary.Add(-13611, "shi");
                dictionary.Add(-13601, "shou");
                dictionary.Add(-13406, "shu");
                dictionary.Add(-13404, "shua");
                dictionary.Add(-13400, "shuai");
                dictionary.Add(-13398, "shuan");
                dictionary.Add(-13395, "shuang");
                dictionary.Add(-13391, "shui");
                dictionary.Add(-13387, "shun");
                dictionary.Add(-13383, "shuo");
                dictionary.Add(-13367, "si");
                dictionary.Add(-13359, "song");
                dictionary.Add(-13356, "sou");
                dictionary.Add(-13343, "su");
                dictionary.Add(-13340, "suan");
                dictionary.Add(-13329, "sui");
                dictionary.Add(-13326, "sun");
                dictionary.Add(-13318, "suo");
                dictionary.Add(-13147, "ta");
                dictionary.Add(-13138, "tai");
                dictionary.Add(-13120, "tan");
                dictionary.Add(-13107, "tang");
                dictionary.Add(-13096, "tao");
                dictionary.Add(-13095, "te");
                dictionary.Add(-13091, "teng");
                dictionary.Add(-13076, "ti");
                dictionary.Add(-13068, "tian");
                dictionary.Add(-13063, "tiao");
                dictionary.Add(-13060, "tie");
                dictionary.Add(-12888, "ting");
                dictionary.Add(-12875, "tong");
                dictionary.Add(-12871, "tou");
                dictionary.Add(-12860, "tu");
                dictionary.Add(-12858, "tuan");
                dictionary.Add(-12852, "tui");
                dictionary.Add(-12849, "tun");
                dictionary.Add(-12838, "tuo");
                dictionary.Add(-12831, "wa");
                dictionary.Add(-12829, "wai");
                dictionary.Add(-12812, "wan");
                dictionary.Add(-12802, "wang");
                dictionary.Add(-12607, "wei");
                dictionary.Add(-12597, "wen");
                dictionary.Add(-12594, "weng");
                dictionary.Add(-12585, "wo");
                dictionary.Add(-12556, "wu");
                dictionary.Add(-12359, "xi");
                dictionary.Add(-12346, "xia");
                dictionary.Add(-12320, "xian");
                dictionary.Add(-12300, "xiang");
                dictionary.Add(-12120, "xiao");
                dictionary.Add(-12099, "xie");
                dictionary.Add(-12089, "xin");
                dictionary.Add(-12074, "xing");
                dictionary.Add(-12067, "xiong");
                dictionary.Add(-12058, "xiu");
                dictionary.Add(-12039, "xu");
                dictionary.Add(-11867, "xuan");
                dictionary.Add(-11861, "xue");
                dictionary.Add(-11847, "xun");
                dictionary.Add(-11831, "ya");
                dictionary.Add(-11798, "yan");
                dictionary.Add(-11781, "yang");
                dictionary.Add(-11604, "yao");
                dictionary.Add(-11589, "ye");
                dictionary.Add(-11536, "yi");
                dictionary.Add(-11358, "yin");
                dictionary.Add(-11340, "ying");
                dictionary.Add(-11339, "yo");
                dictionary.Add(-11324, "yong");
                dictionary.Add(-11303, "you");
                dictionary.Add(-11097, "yu");
                dictionary.Add(-11077, "yuan");
                dictionary.Add(-11067, "yue");
                dictionary.Add(-11055, "yun");
                dictionary.Add(-11052, "za");
                dictionary.Add(-11045, "zai");
                dictionary.Add(-11041, "zan");
                dictionary.Add(-11038, "zang");
                dictionary.Add(-11024, "zao");
                dictionary.Add(-11020, "ze");
                dictionary.Add(-11019, "zei");
                dictionary.Add(-11018, "zen");
                dictionary.Add(-11014, "zeng");
                dictionary.Add(-10838, "zha");
                dictionary.Add(-10832, "zhai");
                dictionary.Add(-10815, "zhan");
                dictionary.Add(-10800, "zhang");
                dictionary.Add(-10790, "zhao");
                dictionary.Add(-10780, "zhe");
                dictionary.Add(-10764, "zhen");
                dictionary.Add(-10587, "zheng");
                dictionary.Add(-10544, "zhi");
                dictionary.Add(-10533, "zhong");
                dictionary.Add(-10519, "zhou");
                dictionary.Add(-10331, "zhu");
                dictionary.Add(-10329, "zhua");
                dictionary.Add(-10328, "zhuai");
                dictionary.Add(-10322, "zhuan");
                dictionary.Add(-10315, "zhuang");
                dictionary.Add(-10309, "zhui");
                dictionary.Add(-10307, "zhun");
                dictionary.Add(-10296, "zhuo");
                dictionary.Add(-10281, "zi");
                dictionary.Add(-10274, "zong");
                dictionary.Add(-10270, "zou");
                dictionary.Add(-10262, "zu");
                dictionary.Add(-10260, "zuan");
                dictionary.Add(-10256, "zui");
                dictionary.Add(-10254, "zun");
                dictionary.Add(-10247, "zuo");

                // Encoding.Default is the machine's ANSI code page, so the bytes, and with them
                // the lookup result, depend on the system locale.
                byte[] bytes = System.Text.Encoding.Default.GetBytes(str_Spell);
                int i;
                System.Text.StringBuilder chineseName = new System.Text.StringBuilder();
                for (i = 0; i < bytes.Length; i++)
                {
                    int chineseAsc = bytes[i];
                    if (chineseAsc > 160)
                    {
                        // A byte above 160 is taken as the lead of a two-byte pair and combined
                        // with the next byte as lead * 256 + trail - 65536, so the result is
                        // always negative. For example, bytes 200 and 200 give 51200 + 200 - 65536
                        // = -14136. A lead byte at the very end has no partner, so the index
                        // throws and the catch returns an empty string for the whole input.
                        chineseAsc = chineseAsc * 256 + bytes[++i] - 65536;
                        chineseName.Append(p_getGBValue(dictionary, chineseAsc));
                    }
                    else
                    {
                        // Bytes of 160 or less pass through as single characters.
                        chineseName.Append((char)chineseAsc);
                    }
                }

                dictionary.Clear();
                return chineseName.ToString();
            }
            catch
            {
                return "";
            }
        }

        private string p_getGBValue(System.Collections.Hashtable dictionary, int chineseAsc)
        {

            // A value outside the first and last key adds no text for that character.
            if (chineseAsc < -20319 || chineseAsc > -10247)
                return "";

            // The range check above guarantees this loop stops, because -20319 is itself a key.
            // Any value in range walks down to the nearest key at or below it, so each key stands
            // for every value up to the next key.
            while (!dictionary.ContainsKey(chineseAsc))
                chineseAsc--;
            return dictionary[chineseAsc].ToString();

        }
    }
}
