/*
 * Wraps a Jet OLE DB database behind one object that opens a connection for each call, runs SQL
 * text or stored procedures, and returns datasets, tables, rows, scalars or readers. It closes the
 * connection itself except where a returned reader or an open transaction must keep it alive. The
 * instance fields carry state between paired calls. Builder or BuilderEdit fills ds through oda
 * and exposes dr, and the matching Close method writes dr back. TranBegin opens cn and sets tran,
 * the Tran methods reuse that connection without opening or closing it, and TranEnd or
 * TranRollback finishes it. The remaining methods are string helpers: Detail copies a row into
 * controls or arrays, CutStr cuts by display width, and GetSpell maps GB2312 text through a
 * code-range table.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
namespace synetec.Com
{
    public   partial class DataAccess
    {
        /// <summary>
        /// Every Open call replaces this with a new connection, so it always refers to the most
        /// recent one. The Tran methods run their commands on whatever it holds at the time.
        /// </summary>
        public   OleDbConnection cn;
        /// <summary>
        /// Set by Builder, BuilderEdit, TranBuilder and TranBuilderEdit, and read by their Close
        /// counterparts. Each Builder call must therefore be finished by its own Close before
        /// another Builder call replaces it.
        /// </summary>
        OleDbDataAdapter oda;
        /// <summary>
        /// Filled with the Builder query's result, and shared with the Close methods that add or
        /// update rows through oda. Cleared by BuilderClose, BuilderEditClose and TranEnd.
        /// </summary>
        DataSet ds;
        /// <summary>
        /// The row the caller fills or edits between a Builder call and its Close. It is a new row
        /// not yet in the table after Builder or TranBuilder, and the first fetched row after
        /// BuilderEdit or TranBuilderEdit.
        /// </summary>
        public DataRow dr;
        /// <summary>
        /// Set by TranBegin and attached to the command of every Tran method. Calling a Tran method
        /// before TranBegin leaves it null or pointing at an already finished transaction.
        /// </summary>
        public   OleDbTransaction tran;
        /// <summary>
        /// Null from the parameterless constructor, which makes Open use the current profile's
        /// database file.
        /// </summary>
        string path;
        // One generator for all calls: Randoms made close together share a time seed and repeat.
        static readonly Random rand = new Random();
        // The Jet provider up to Data Source, and the folder and file that FormLogin.CreateDb makes
        // for each profile under the startup folder.
        const string Provider = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=";
        const string DataBase = "\\system\\";
        const string DataBaseName = "\\plugin.db";

        public DataAccess()
        {
        
        }
        /// <summary>
        /// mdbPath is either a file name taken relative to the system folder under the startup
        /// folder, or, when it contains "Provider", text appended straight after "Data Source=".
        /// Open picks between the two.
        /// </summary>
        public DataAccess(string mdbPath)
        {
 
            path = mdbPath;
        }

        /// <summary>
        /// Chooses the data source from path in one of three ways. For example, path "x.mdb" gives
        /// Data Source=&lt;startup&gt;\system\x.mdb, and an empty path gives
        /// &lt;startup&gt;\system\&lt;ProfileKey&gt;\plugin.db. Each call builds a new connection,
        /// so calling Open twice without Close leaves the first connection unreferenced but still
        /// open.
        /// </summary>
        public   void Open()
        {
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
                // A failed open is shown in a message box and then thrown on to the caller.
                MessageBox.Show(ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Does nothing before the first Open. Closing an OleDbConnection that is already closed
        /// does not throw, so callers may call this freely.
        /// </summary>
        public  void Close()
        {
            if (cn != null) cn.Close();
        }

        /// <summary>
        /// The OLE DB type is inferred from Value, so pass a value of the column's .NET type.
        /// </summary>
        public  OleDbParameter MakeParam(string ParamName, object Value)
        {

            return new OleDbParameter(ParamName, Value);
        }

        /// <summary>
        /// Opens cn as a side effect, and each RunProc variant then decides when the connection
        /// closes. The command is bound to whichever connection Open just created.
        /// </summary>
        private   OleDbCommand MakeProcCmd(string ProcName, OleDbParameter[] prams)
        {


            Open();
            OleDbCommand comm = new OleDbCommand(ProcName, cn);

            comm.CommandType = CommandType.StoredProcedure;
            // OLE DB binds parameters by position, not by name, and the return value comes first,
            // so it is added before the caller's parameters.
            comm.Parameters.Add(
                new OleDbParameter("ReturnValue",
                OleDbType.BigInt, 4, ParameterDirection.ReturnValue,
                false, 0, 0, string.Empty, DataRowVersion.Default, null));
            // prams may be null for procedures that take no arguments, in which case only the
            // return value parameter is present.
            if (prams != null)
            {
                // prams must be in the order the procedure declares them.
                foreach (OleDbParameter parameter in prams)
                    comm.Parameters.Add(parameter);
            }

            return comm;
        }

        /// <summary>
        /// The finally block closes the connection even when the procedure throws, so no connection
        /// is left open on failure.
        /// </summary>
        public   void RunProc(string procName, OleDbParameter[] prams)
        {
            OleDbCommand comm = MakeProcCmd(procName, prams);
            try
            {
                comm.ExecuteNonQuery();
            }
            finally
            {
                Close();
            }
        }
        /// <summary>
        /// The reader is opened with CloseConnection, so cn stays open until the caller closes
        /// dataReader. Callers must close it to release the database.
        /// </summary>
        public   void RunProc(string procName, OleDbParameter[] prams, out OleDbDataReader dataReader)
        {
            OleDbCommand comm = MakeProcCmd(procName, prams);

            dataReader = comm.ExecuteReader(CommandBehavior.CloseConnection);

        }

        /// <summary>
        /// Fill loads every result set the procedure returns into the DataSet. cn is closed in
        /// finally whether or not Fill succeeds.
        /// </summary>
        public  DataSet RunProcGetDs(string procName, OleDbParameter[] prams)
        {
            OleDbCommand comm = MakeProcCmd(procName, prams);
            comm.Connection = cn;

            OleDbDataAdapter da = new OleDbDataAdapter(comm);
            DataSet drs = new DataSet();
            try
            {
                da.Fill(drs);
            }
            finally
            {
                cn.Close();
            }
            return drs;
        }

        /// <summary>
        /// Fill names the resulting tables with the adapter defaults: "Table" for the first result
        /// set, then "Table1" and so on.
        /// </summary>
        public  DataSet GetDs(string str_Sql)
        {
            Open();
            OleDbDataAdapter da = new OleDbDataAdapter(str_Sql, cn);
            DataSet drs = new DataSet();
            try
            {
                da.Fill(drs);
            }
            finally
            {
                cn.Close();
            }
            return drs;
        }

        /// <summary>
        /// Same as the one-argument GetDs, but the first result set is stored under tablename
        /// instead of the default name.
        /// </summary>
        public  DataSet GetDs(string tablename, string str_Sql)
        {
            Open();
            OleDbDataAdapter da = new OleDbDataAdapter(str_Sql, cn);
            DataSet drs = new DataSet();
            try
            {
                da.Fill(drs, tablename);
            }
            finally
            {
                cn.Close();
            }
            return drs;
        }

        /// <summary>
        /// Returns the first result set of the query. A query that returns rows of no interest
        /// still yields a table, possibly with zero rows.
        /// </summary>
        public  DataTable GetTable(string str_Sql)
        {

            return GetDs(str_Sql).Tables[0];
        }

        /// <summary>
        /// Throws IndexOutOfRangeException when the query returns no rows, so callers needing an
        /// optional row should use GetTable and check Rows.Count.
        /// </summary>
        public  DataRow GetRow(string str_Sql)
        {

            return GetTable(str_Sql).Rows[0];
        }

        /// <summary>
        /// An empty or null tablename falls back to the default table name. Otherwise the table is
        /// looked up by the given name, which Fill has just used.
        /// </summary>
        public  DataTable GetTable(string tablename, string str_Sql)
        {
            if (string.IsNullOrEmpty(tablename))
                return GetDs(str_Sql).Tables[0];
            return GetDs(tablename, str_Sql).Tables[tablename];
        }

        /// <summary>
        /// Opened with CloseConnection, so the caller must close the reader to close cn. Detail
        /// relies on this to release the connection after reading.
        /// </summary>
        public  OleDbDataReader GetDataReader(string str_Sql)
        {
            Open();
            OleDbCommand dcmd = new OleDbCommand(str_Sql, cn);
            OleDbDataReader dr = dcmd.ExecuteReader(CommandBehavior.CloseConnection);

            return dr;
        }

        /// <summary>
        /// Runs any non-query statement and closes cn in finally, so the connection is closed even
        /// if the statement fails.
        /// </summary>
        public  void RunSql(string str_Sql)
        {
            Open();
            OleDbCommand dcmd = new OleDbCommand(str_Sql, cn);
            try
            {
                dcmd.ExecuteNonQuery();
            }
            finally
            {
                cn.Close();
            }
        }

        /// <summary>
        /// Copies only the first row of the query into the controls. If the query returns no rows
        /// the loop never runs and the controls keep their current text. Controls that are neither
        /// TextBox nor Label still consume a field name.
        /// </summary>
        public  void Detail(string[] fields, Control[] ctrls, string str_Sql)
        {

            OleDbDataReader dr = GetDataReader(str_Sql);
            int i = 0;
            while (dr.Read())
            {
                foreach (Control conn in ctrls)
                {
                    // i advances once per control, whether it is a TextBox, a Label or neither. So
                    // fields must line up with ctrls position by position and be at least as long.
                    if (conn is TextBox)
                    {
                        try
                        {
                            // A TextBox value is treated as a date only when it holds exactly two
                            // hyphens. Text like "a-b-c" passes this test, fails the conversion,
                            // and falls into the catch, which writes the raw text. How a date
                            // column's value looks here depends on how the current culture formats
                            // it in ToString.
                            if (GetStrAppearTime(dr[fields[i]].ToString(), "-") == 2)
                            {
                                ((TextBox)conn).Text = Convert.ToDateTime(dr[fields[i]].ToString()).ToShortDateString();

                            }
                            else
                            {
                                ((TextBox)conn).Text = dr[fields[i]].ToString();
                            }

                        }
                        catch
                        {
                            ((TextBox)conn).Text = dr[fields[i]].ToString();
                        }

                    }
                    // Every Label value is tried as a date first, with no hyphen check. So any
                    // text that DateTime parsing accepts is shown as its date part only, and
                    // everything else is shown as it is.
                    if (conn is Label)
                    {
                        try
                        {
                            ((Label)conn).Text = Convert.ToDateTime(dr[fields[i]].ToString()).ToShortDateString();

                        }
                        catch
                        {
                            ((Label)conn).Text = dr[fields[i]].ToString();
                        }
                    }

                    i = i + 1;
                }
                // Stops after the first row, so any further rows returned by the query are
                // ignored.
                break;


            }

            // Because the reader came from GetDataReader, closing it also closes cn.
            dr.Close();

        }

        /// <summary>
        /// Same as the first Detail overload, but also copies the ref_fields columns of that first
        /// row into ref_ctrls as strings. On an empty result neither the controls nor the array
        /// change.
        /// </summary>
        public  void Detail(string[] fields, Control[] ctrls, string[] ref_fields, ref string[] ref_ctrls, string str_Sql)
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
                            if (GetStrAppearTime(dr[fields[i]].ToString(), "-") == 2)
                            {
                                ((TextBox)conn).Text = Convert.ToDateTime(dr[fields[i]].ToString()).ToShortDateString();

                            }
                            else
                            {
                                ((TextBox)conn).Text = dr[fields[i]].ToString();
                            }

                        }
                        catch
                        {
                            ((TextBox)conn).Text = dr[fields[i]].ToString();
                        }

                    }
                    if (conn is Label)
                    {
                        try
                        {
                            ((Label)conn).Text = Convert.ToDateTime(dr[fields[i]].ToString()).ToShortDateString();

                        }
                        catch
                        {
                            ((Label)conn).Text = dr[fields[i]].ToString();
                        }
                    }

                    i = i + 1;
                }
                // ref_ctrls must be at least as long as ref_fields. The values are written into
                // the caller's array.
                for (int x = 0; x < ref_fields.Length; x++)
                {

                    ref_ctrls[x] = dr[ref_fields[x]].ToString();
                }
                break;


            }

            dr.Close();

        }

        /// <summary>
        /// Copies the named columns of the first row into ref_Variables as strings, with no
        /// controls involved. If the query returns no rows, the array keeps its previous contents.
        /// </summary>
        public  void Detail( string[] ref_fields, ref string[] ref_Variables, string str_Sql)
        {

            OleDbDataReader dr = GetDataReader(str_Sql);
            while (dr.Read())
            {

                for (int x = 0; x < ref_fields.Length; x++)
                {

                    ref_Variables[x] = dr[ref_fields[x]].ToString();
                }
                break;


            }

            dr.Close();

        }

        /// <summary>
        /// table_name is placed into the SQL text as given, so it may also carry a join or a WHERE
        /// clause after the table name.
        /// </summary>
        public  int GetRsCount(string table_name)
        {
            Open();
            string query = "Select Count(*) From " + table_name;
            int counter;
            OleDbCommand dcmd = new OleDbCommand(query, cn);
            // The unboxing cast succeeds only if the provider returns an Int32. Any other numeric
            // type throws InvalidCastException.
            counter = (int)dcmd.ExecuteScalar();
            cn.Close();
            return counter;
        }

        /// <summary>
        /// Over zero rows SUM yields DBNull, whose ToString is an empty string, so the caller gets
        /// "" rather than "0".
        /// </summary>
        public  string GetFieldSum(string field, string table_name)
        {
            Open();

            string str;
            OleDbCommand dc = new OleDbCommand("Select sum(" + field + ") From " + table_name, cn);
            str = dc.ExecuteScalar().ToString();
            cn.Close();
            return str;
        }

        /// <summary>
        /// Despite the parameter name, field is the whole SQL statement, and the first column of
        /// its first row is returned as text. A query that returns no rows makes ExecuteScalar
        /// return null, and ToString then throws NullReferenceException.
        /// </summary>
        public  string GetFieldSum(string field)
        {
            Open();

            string str;
            OleDbCommand dc = new OleDbCommand(field, cn);
            str = dc.ExecuteScalar().ToString();
            cn.Close();
            return str;
        }

        /// <summary>
        /// Returns "" both when the query returns no rows and when the first value is DBNull, so
        /// the two cases cannot be told apart.
        /// </summary>
        public  string GetFieldValue(string str_Sql)
        {
            string str = "";
            Open();
            OleDbCommand dc = new OleDbCommand(str_Sql, cn);
            if (dc.ExecuteScalar() != null) str = dc.ExecuteScalar().ToString();
            cn.Close();
            return str;
        }

        /// <summary>
        /// Returns the current maximum plus one, or 1 for an empty table. For example, a largest
        /// value of 41 gives 42. The value is read and then used in separate statements, so two
        /// callers can get the same id.
        /// </summary>
        public  int GetMaxId(string field, string table_name)
        {
            Open();
            string query = "Select MAX(" + field + ") From " + table_name;
            int id;
            OleDbCommand dcmd = new OleDbCommand(query, cn);
            object obj = dcmd.ExecuteScalar();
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

        /// <summary>
        /// The command builder attaches itself to oda and generates the INSERT that BuilderClose's
        /// Update runs, which is why cb is kept only as a local. cn stays open and dr is a new row
        /// not yet added to the table until BuilderClose.
        /// </summary>
        public  void Builder(string str_Sql)
        {
            Open();
            oda = new OleDbDataAdapter(str_Sql, cn);
            OleDbCommandBuilder cb = new OleDbCommandBuilder(oda);
            ds = new DataSet();
            oda.Fill(ds);
            dr = ds.Tables[0].NewRow();

        }

        /// <summary>
        /// Must follow Builder. It adds the filled dr to the table, sends it as an INSERT, closes
        /// cn, and empties ds so the fetched rows are not kept.
        /// </summary>
        public  void BuilderClose()
        {
            ds.Tables[0].Rows.Add(dr);
            oda.Update(ds);

            cn.Close();
            ds.Clear();


        }

        /// <summary>
        /// The query must return at least one row, or Rows[0] throws. For Update to build an UPDATE
        /// statement, the select must also include the table's primary key or a unique column. cn
        /// stays open until BuilderEditClose.
        /// </summary>
        public  void BuilderEdit(string str_Sql)
        {
            Open();
            oda = new OleDbDataAdapter(str_Sql, cn);
            OleDbCommandBuilder cb = new OleDbCommandBuilder(oda);
            ds = new DataSet();
            oda.Fill(ds);
            dr = ds.Tables[0].Rows[0];
        }

        /// <summary>
        /// Must follow BuilderEdit. Update writes the changes made to dr, or to any other row in
        /// ds, then closes cn and clears ds.
        /// </summary>
        public  void BuilderEditClose()
        {

            oda.Update(ds);
            cn.Close();
            ds.Clear();


        }

        /// <summary>
        /// Opens a new connection and begins the transaction that every Tran method attaches to its
        /// commands. Nothing is written for good until TranEnd commits.
        /// </summary>
        public  void TranBegin()
        {
            Open();
            tran = cn.BeginTransaction();

        }

        /// <summary>
        /// Commits first, while the connection is still open, then releases cn and clears any
        /// dataset left by a TranBuilder call.
        /// </summary>
        public  void TranEnd()
        {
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

        /// <summary>
        /// Unlike GetDataReader this reader does not close the connection, since the transaction
        /// still needs it. The caller must close the reader before issuing the next command on cn.
        /// </summary>
        public  OleDbDataReader TranGetDataReader(string str_Sql)
        {
            OleDbCommand dcmd = new OleDbCommand(str_Sql, cn);
            dcmd.Transaction = tran;
            OleDbDataReader dr = dcmd.ExecuteReader();

            return dr;
        }

        /// <summary>
        /// Runs the select inside the transaction, so it sees rows written earlier in the same
        /// transaction. The connection is left open.
        /// </summary>
        public  DataSet TranGetDs(string str_Sql)
        {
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

        /// <summary>
        /// Same counting as GetRsCount, including the Int32 cast requirement, but run inside the
        /// transaction and without closing cn.
        /// </summary>
        public  int TranGetRsCount(string table_name)
        {
            string query = "Select Count(*) From " + table_name;
            int counter;
            OleDbCommand dcmd = new OleDbCommand(query, cn);
            dcmd.Transaction = tran;
            counter = (int)dcmd.ExecuteScalar();

            return counter;
        }

        /// <summary>
        /// Same as GetFieldSum, so an empty set gives "", but it runs inside the transaction.
        /// </summary>
        public  string TranGetFieldSum(string field, string table_name)
        {


            string str;
            OleDbCommand dc = new OleDbCommand("Select sum(" + field + ") From " + table_name, cn);
            dc.Transaction = tran;
            str = dc.ExecuteScalar().ToString();


            return str;
        }

        /// <summary>
        /// Unlike GetFieldValue there is no null check. A query returning no rows makes
        /// ExecuteScalar return null, and ToString then throws NullReferenceException.
        /// </summary>
        public  string TranGetFieldValue(string str_Sql)
        {

            string str;
            OleDbCommand dc = new OleDbCommand(str_Sql, cn);
            dc.Transaction = tran;
            str = dc.ExecuteScalar().ToString();
            return str;
        }

        /// <summary>
        /// Runs inside the transaction, so its effect is undone by TranRollback and kept only by
        /// TranEnd.
        /// </summary>
        public  void TranRunSql(string str_Sql)
        {
            OleDbCommand dcmd = new OleDbCommand(str_Sql, cn);
            dcmd.Transaction = tran;
            dcmd.ExecuteNonQuery();

        }


        /// <summary>
        /// The transactional form of Builder. It uses the connection TranBegin opened instead of
        /// opening one, and cn stays open afterwards.
        /// </summary>
        public  void TranBuilder(string str_Sql)
        {

            oda = new OleDbDataAdapter(str_Sql, cn);
            oda.SelectCommand.Transaction = tran;
            OleDbCommandBuilder cb = new OleDbCommandBuilder(oda);
            ds = new DataSet();
            oda.Fill(ds);
            dr = ds.Tables[0].NewRow();

        }

        /// <summary>
        /// Inserts dr through the transaction's connection but neither clears ds nor closes cn, so
        /// more Tran calls can follow before TranEnd.
        /// </summary>
        public  void TranBuilderClose()
        {
            ds.Tables[0].Rows.Add(dr);
            oda.Update(ds);


        }

        /// <summary>
        /// The transactional form of BuilderEdit, with the same need for at least one row and a key
        /// column in the select.
        /// </summary>
        public  void TranBuilderEdit(string str_Sql)
        {

            oda = new OleDbDataAdapter(str_Sql, cn);
            oda.SelectCommand.Transaction = tran;
            OleDbCommandBuilder cb = new OleDbCommandBuilder(oda);
            ds = new DataSet();
            oda.Fill(ds);
            dr = ds.Tables[0].Rows[0];
        }

        /// <summary>
        /// Writes the edited rows but leaves ds and cn as they are. The changes become permanent
        /// only when TranEnd commits.
        /// </summary>
        public  void TranBuilderEditClose()
        {


            oda.Update(ds);



        }

        /// <summary>
        /// Undoes every statement run since TranBegin and releases the connection. ds is not
        /// cleared here, unlike TranEnd.
        /// </summary>
        public  void TranRollback()
        {
            tran.Rollback();
            cn.Dispose();
            cn.Close();
        }

        /// <summary>
        /// Returns the text after the last strSymbol. For example, "a/b/c" with "/" gives "c". When
        /// the symbol is absent, LastIndexOf gives -1, so a one-character symbol returns the whole
        /// string and a three-character symbol skips the first two characters.
        /// </summary>
        public  string GetLastStr(string strOriginal, string strSymbol)
        {
            int index_r = strOriginal.LastIndexOf(strSymbol) + strSymbol.Length;
            strOriginal = strOriginal.Substring(index_r);

            return strOriginal;
        }

        /// <summary>
        /// Returns the text before the first strSymbol, so "a/b/c" with "/" gives "a". When the
        /// symbol is absent, the input comes back unchanged.
        /// </summary>
        public  string GetFirstStr(string strOriginal, string strSymbol)
        {

            int index = strOriginal.IndexOf(strSymbol);
            if (!(index == -1))
                strOriginal = strOriginal.Substring(0, index);

            return strOriginal;
        }

        /// <summary>
        /// Cuts Str to about StrLen display columns, counting characters above 255 as two columns
        /// and all others as one. A "..." is appended only when characters were dropped. A null Str
        /// returns null.
        /// </summary>
        public  string CutStr(string Str, int StrLen)
        {

            if (((Str != null)) && (!(Convert.IsDBNull(StrLen))))
            {
                int width = 0;
                for (int i = 0; i <= StrLen; i++)
                {
                    if (width < StrLen)
                    {
                        if (i < Str.Length)
                        {
                            // Math.Abs has no effect on a char value, which is never negative.
                            // Anything outside the single-byte range counts double.
                            int code = Math.Abs(((int)(Str[i])));
                            if (code > 255)
                                width = width + 2;
                            else
                                width = width + 1;
                        }
                        else
                        {
                            // The string ran out before the width was reached, so it is returned
                            // whole without an ellipsis.
                            Str = Str.Substring(0, i);
                            break;
                        }
                    }
                    else
                    {
                        // Width reached. With StrLen 4, "ab中x" counts 1, 2, 4, so the result is
                        // "ab中...". A string that fills the width exactly is returned whole, so
                        // "abcd" with 4 gives "abcd". A wide character can push the kept width
                        // one past StrLen.
                        Str = Str.Substring(0, i) + (i < Str.Length ? "..." : "");
                        break;
                    }
                }
            }
            else
            {
                Str = null;
            }
            return Str;

        }

        /// <summary>
        /// The result is the 14-digit timestamp followed by 6 padded random digits, so 20
        /// characters in all.
        /// </summary>
        public  string GetId()
        {
            return GetDateRandom(6);
        }

        /// <summary>
        /// The timestamp runs from year to second, so ids made in the same second differ only in
        /// the random tail.
        /// </summary>
        public  string GetDateRandom(int int_Count)
        {

            string nowt = DateTime.Now.ToString("yyyyMMddHHmmss");
            nowt = nowt.Replace("-", "");
            nowt = nowt.Replace(":", "");
            nowt = nowt.Replace(" ", "");
            nowt = nowt + GetRandom(int_Count);
            return nowt;

        }

        /// <summary>
        /// Draws a number below a run of int_Count-2 nines, then pads it with zeros on the right to
        /// int_Count digits. For example, 6 gives rand.Next(9999), say 42, and then "420000".
        /// int_Count must be between 3 and 11. Below 3 the string of nines is empty and Int32.Parse
        /// throws, and above 11 it exceeds Int32 and Parse overflows.
        /// </summary>
        public  string GetRandom(int int_Count)
        {

            string int_str = "";
            for (int i = 0; i < int_Count - 2; i++)
            {
                int_str = int_str + "9";
            }

            // Random is not thread-safe, and rand is shared by every instance, so calls are
            // serialized on it.
            lock (rand)
            {
                int_str = rand.Next(Int32.Parse(int_str)).ToString();
            }

            // Zeros are appended, not prepended, so short draws become larger numbers rather than
            // keeping their value.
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

        /// <summary>
        /// Null becomes an empty string. Single and double quotes are replaced by HTML character
        /// references so the text can sit inside quoted markup or SQL literals.
        /// </summary>
        public  string GetHtmlFormat(string strContent)
        {

            String strTemp = strContent;
            if (strTemp == null)
            {
                strTemp = "";
            }
            strTemp = strTemp.Replace("'", "&#8216;");
            strTemp = strTemp.Replace("\"", "&quot;");

            return strTemp;
        }

        public  string GetSecondStr(string strOriginal, string strSymbol)
        {

            // Splits on strSymbol and returns the second piece, so "a_b_c" with "_" gives "b".
            // Input without strSymbol throws IndexOutOfRangeException.
            string[] splitStrs = strOriginal.Split(new string[] { strSymbol }, StringSplitOptions.None);
            strOriginal = splitStrs[1];

            return strOriginal;
        }

        /// <summary>
        /// Returns the number of characters removed, not the number of matches. For example, "a--b"
        /// with "-" gives 2, but with "--" it gives 2 for a single match.
        /// </summary>
        public   int GetStrAppearTime(string strOriginal, string strSymbol)
        {

            return strOriginal.Length - strOriginal.Replace(strSymbol, "").Length;
        }

        /// <summary>
        /// Builds the lookup table on every call, then walks the GB2312 bytes of the input. Bytes
        /// up to 160 are copied as single characters, and higher bytes start a two-byte code that
        /// is looked up as a range. Any exception, including one from the table or the encoding,
        /// makes the whole result "".
        /// </summary>
        public string GetSpell(string str_Spell)
        {
            try
            {
                System.Collections.Hashtable dictionary = new System.Collections.Hashtable();
                // The downward scan in GetGBValue treats each key as the start of a range, so a
                // new entry splits the range of the key below it. Hashtable.Add throws on a
                // duplicate key, and the catch would then turn every call into an empty result.
                dictionary.Add(-20319, "a");
                dictionary.Add(-20317, "ai");
                dictionary.Add(-20304, "an");
                dictionary.Add(-20295, "ang");
                dictionary.Add(-20292, "ao");
                dictionary.Add(-20283, "ba");
                dictionary.Add(-20265, "bai");
                dictionary.Add(-20257, "ban");
                dictionary.Add(-20242, "bang");
                dictionary.Add(-20230, "bao");
                dictionary.Add(-20051, "bei");
                dictionary.Add(-20036, "ben");
                dictionary.Add(-20032, "beng");
                dictionary.Add(-20026, "bi");
                dictionary.Add(-20002, "bian");
                dictionary.Add(-19990, "biao");
                dictionary.Add(-19986, "bie");
                dictionary.Add(-19982, "bin");
                dictionary.Add(-19976, "bing");
                dictionary.Add(-19805, "bo");
                dictionary.Add(-19784, "bu");
                dictionary.Add(-19775, "ca");
                dictionary.Add(-19774, "cai");
                dictionary.Add(-19763, "can");
                dictionary.Add(-19756, "cang");
                dictionary.Add(-19751, "cao");
                dictionary.Add(-19746, "ce");
                dictionary.Add(-19741, "ceng");
                dictionary.Add(-19739, "cha");
                dictionary.Add(-19728, "chai");
                dictionary.Add(-19725, "chan");
                dictionary.Add(-19715, "chang");
                dictionary.Add(-19540, "chao");
                dictionary.Add(-19531, "che");
                dictionary.Add(-19525, "chen");
                dictionary.Add(-19515, "cheng");
                dictionary.Add(-19500, "chi");
                dictionary.Add(-19484, "chong");
                dictionary.Add(-19479, "chou");
                dictionary.Add(-19467, "chu");
                dictionary.Add(-19289, "chuai");
                dictionary.Add(-19288, "chuan");
                dictionary.Add(-19281, "chuang");
                dictionary.Add(-19275, "chui");
                dictionary.Add(-19270, "chun");
                dictionary.Add(-19263, "chuo");
                dictionary.Add(-19261, "ci");
                dictionary.Add(-19249, "cong");
                dictionary.Add(-19243, "cou");
                dictionary.Add(-19242, "cu");
                dictionary.Add(-19238, "cuan");
                dictionary.Add(-19235, "cui");
                dictionary.Add(-19227, "cun");
                dictionary.Add(-19224, "cuo");
                dictionary.Add(-19218, "da");
                dictionary.Add(-19212, "dai");
                dictionary.Add(-19038, "dan");
                dictionary.Add(-19023, "dang");
                dictionary.Add(-19018, "dao");
                dictionary.Add(-19006, "de");
                dictionary.Add(-19003, "deng");
                dictionary.Add(-18996, "di");
                dictionary.Add(-18977, "dian");
                dictionary.Add(-18961, "diao");
                dictionary.Add(-18952, "die");
                dictionary.Add(-18783, "ding");
                dictionary.Add(-18774, "diu");
                dictionary.Add(-18773, "dong");
                dictionary.Add(-18763, "dou");
                dictionary.Add(-18756, "du");
                dictionary.Add(-18741, "duan");
                dictionary.Add(-18735, "dui");
                dictionary.Add(-18731, "dun");
                dictionary.Add(-18722, "duo");
                dictionary.Add(-18710, "e");
                dictionary.Add(-18697, "en");
                dictionary.Add(-18696, "er");
                dictionary.Add(-18526, "fa");
                dictionary.Add(-18518, "fan");
                dictionary.Add(-18501, "fang");
                dictionary.Add(-18490, "fei");
                dictionary.Add(-18478, "fen");
                dictionary.Add(-18463, "feng");
                dictionary.Add(-18448, "fo");
                dictionary.Add(-18447, "fou");
                dictionary.Add(-18446, "fu");
                dictionary.Add(-18239, "ga");
                dictionary.Add(-18237, "gai");
                dictionary.Add(-18231, "gan");
                dictionary.Add(-18220, "gang");
                dictionary.Add(-18211, "gao");
                dictionary.Add(-18201, "ge");
                dictionary.Add(-18184, "gei");
                dictionary.Add(-18183, "gen");
                dictionary.Add(-18181, "geng");
                dictionary.Add(-18012, "gong");
                dictionary.Add(-17997, "gou");
                dictionary.Add(-17988, "gu");
                dictionary.Add(-17970, "gua");
                dictionary.Add(-17964, "guai");
                dictionary.Add(-17961, "guan");
                dictionary.Add(-17950, "guang");
                dictionary.Add(-17947, "gui");
                dictionary.Add(-17931, "gun");
                dictionary.Add(-17928, "guo");
                dictionary.Add(-17922, "ha");
                dictionary.Add(-17759, "hai");
                dictionary.Add(-17752, "han");
                dictionary.Add(-17733, "hang");
                dictionary.Add(-17730, "hao");
                dictionary.Add(-17721, "he");
                dictionary.Add(-17703, "hei");
                dictionary.Add(-17701, "hen");
                dictionary.Add(-17697, "heng");
                dictionary.Add(-17692, "hong");
                dictionary.Add(-17683, "hou");
                dictionary.Add(-17676, "hu");
                dictionary.Add(-17496, "hua");
                dictionary.Add(-17487, "huai");
                dictionary.Add(-17482, "huan");
                dictionary.Add(-17468, "huang");
                dictionary.Add(-17454, "hui");
                dictionary.Add(-17433, "hun");
                dictionary.Add(-17427, "huo");
                dictionary.Add(-17417, "ji");
                dictionary.Add(-17202, "jia");
                dictionary.Add(-17185, "jian");
                dictionary.Add(-16983, "jiang");
                dictionary.Add(-16970, "jiao");
                dictionary.Add(-16942, "jie");
                dictionary.Add(-16915, "jin");
                dictionary.Add(-16733, "jing");
                dictionary.Add(-16708, "jiong");
                dictionary.Add(-16706, "jiu");
                dictionary.Add(-16689, "ju");
                dictionary.Add(-16664, "juan");
                dictionary.Add(-16657, "jue");
                dictionary.Add(-16647, "jun");
                dictionary.Add(-16474, "ka");
                dictionary.Add(-16470, "kai");
                dictionary.Add(-16465, "kan");
                dictionary.Add(-16459, "kang");
                dictionary.Add(-16452, "kao");
                dictionary.Add(-16448, "ke");
                dictionary.Add(-16433, "ken");
                dictionary.Add(-16429, "keng");
                dictionary.Add(-16427, "kong");
                dictionary.Add(-16423, "kou");
                dictionary.Add(-16419, "ku");
                dictionary.Add(-16412, "kua");
                dictionary.Add(-16407, "kuai");
                dictionary.Add(-16403, "kuan");
                dictionary.Add(-16401, "kuang");
                dictionary.Add(-16393, "kui");
                dictionary.Add(-16220, "kun");
                dictionary.Add(-16216, "kuo");
                dictionary.Add(-16212, "la");
                dictionary.Add(-16205, "lai");
                dictionary.Add(-16202, "lan");
                dictionary.Add(-16187, "lang");
                dictionary.Add(-16180, "lao");
                dictionary.Add(-16171, "le");
                dictionary.Add(-16169, "lei");
                dictionary.Add(-16158, "leng");
                dictionary.Add(-16155, "li");
                dictionary.Add(-15959, "lia");
                dictionary.Add(-15958, "lian");
                dictionary.Add(-15944, "liang");
                dictionary.Add(-15933, "liao");
                dictionary.Add(-15920, "lie");
                dictionary.Add(-15915, "lin");
                dictionary.Add(-15903, "ling");
                dictionary.Add(-15889, "liu");
                dictionary.Add(-15878, "long");
                dictionary.Add(-15707, "lou");
                dictionary.Add(-15701, "lu");
                dictionary.Add(-15681, "lv");
                dictionary.Add(-15667, "luan");
                dictionary.Add(-15661, "lue");
                dictionary.Add(-15659, "lun");
                dictionary.Add(-15652, "luo");
                dictionary.Add(-15640, "ma");
                dictionary.Add(-15631, "mai");
                dictionary.Add(-15625, "man");
                dictionary.Add(-15454, "mang");
                dictionary.Add(-15448, "mao");
                dictionary.Add(-15436, "me");
                dictionary.Add(-15435, "mei");
                dictionary.Add(-15419, "men");
                dictionary.Add(-15416, "meng");
                dictionary.Add(-15408, "mi");
                dictionary.Add(-15394, "mian");
                dictionary.Add(-15385, "miao");
                dictionary.Add(-15377, "mie");
                dictionary.Add(-15375, "min");
                dictionary.Add(-15369, "ming");
                dictionary.Add(-15363, "miu");
                dictionary.Add(-15362, "mo");
                dictionary.Add(-15183, "mou");
                dictionary.Add(-15180, "mu");
                dictionary.Add(-15165, "na");
                dictionary.Add(-15158, "nai");
                dictionary.Add(-15153, "nan");
                dictionary.Add(-15150, "nang");
                dictionary.Add(-15149, "nao");
                dictionary.Add(-15144, "ne");
                dictionary.Add(-15143, "nei");
                dictionary.Add(-15141, "nen");
                dictionary.Add(-15140, "neng");
                dictionary.Add(-15139, "ni");
                dictionary.Add(-15128, "nian");
                dictionary.Add(-15121, "niang");
                dictionary.Add(-15119, "niao");
                dictionary.Add(-15117, "nie");
                dictionary.Add(-15110, "nin");
                dictionary.Add(-15109, "ning");
                dictionary.Add(-14941, "niu");
                dictionary.Add(-14937, "nong");
                dictionary.Add(-14933, "nu");
                dictionary.Add(-14930, "nv");
                dictionary.Add(-14929, "nuan");
                dictionary.Add(-14928, "nue");
                dictionary.Add(-14926, "nuo");
                dictionary.Add(-14922, "o");
                dictionary.Add(-14921, "ou");
                dictionary.Add(-14914, "pa");
                dictionary.Add(-14908, "pai");
                dictionary.Add(-14902, "pan");
                dictionary.Add(-14894, "pang");
                dictionary.Add(-14889, "pao");
                dictionary.Add(-14882, "pei");
                dictionary.Add(-14873, "pen");
                dictionary.Add(-14871, "peng");
                dictionary.Add(-14857, "pi");
                dictionary.Add(-14678, "pian");
                dictionary.Add(-14674, "piao");
                dictionary.Add(-14670, "pie");
                dictionary.Add(-14668, "pin");
                dictionary.Add(-14663, "ping");
                dictionary.Add(-14654, "po");
                dictionary.Add(-14645, "pu");
                dictionary.Add(-14630, "qi");
                dictionary.Add(-14594, "qia");
                dictionary.Add(-14429, "qian");
                dictionary.Add(-14407, "qiang");
                dictionary.Add(-14399, "qiao");
                dictionary.Add(-14384, "qie");
                dictionary.Add(-14379, "qin");
                dictionary.Add(-14368, "qing");
                dictionary.Add(-14355, "qiong");
                dictionary.Add(-14353, "qiu");
                dictionary.Add(-14345, "qu");
                dictionary.Add(-14170, "quan");
                dictionary.Add(-14159, "que");
                dictionary.Add(-14151, "qun");
                dictionary.Add(-14149, "ran");
                dictionary.Add(-14145, "rang");
                dictionary.Add(-14140, "rao");
                dictionary.Add(-14137, "re");
                dictionary.Add(-14135, "ren");
                dictionary.Add(-14125, "reng");
                dictionary.Add(-14123, "ri");
                dictionary.Add(-14122, "rong");
                dictionary.Add(-14112, "rou");
                dictionary.Add(-14109, "ru");
                dictionary.Add(-14099, "ruan");
                dictionary.Add(-14097, "rui");
                dictionary.Add(-14094, "run");
                dictionary.Add(-14092, "ruo");
                dictionary.Add(-14090, "sa");
                dictionary.Add(-14087, "sai");
                dictionary.Add(-14083, "san");
                dictionary.Add(-13917, "sang");
                dictionary.Add(-13914, "sao");
                dictionary.Add(-13910, "se");
                dictionary.Add(-13907, "sen");
                dictionary.Add(-13906, "seng");
                dictionary.Add(-13905, "sha");
                dictionary.Add(-13896, "shai");
                dictionary.Add(-13894, "shan");
                dictionary.Add(-13878, "shang");
                dictionary.Add(-13870, "shao");
                dictionary.Add(-13859, "she");
                dictionary.Add(-13847, "shen");
                dictionary.Add(-13831, "sheng");
                dictionary.Add(-13658, "shi");
                dictionary.Add(-13611, "shou");
                dictionary.Add(-13601, "shu");
                dictionary.Add(-13406, "shua");
                dictionary.Add(-13404, "shuai");
                dictionary.Add(-13400, "shuan");
                dictionary.Add(-13398, "shuang");
                dictionary.Add(-13395, "shui");
                dictionary.Add(-13391, "shun");
                dictionary.Add(-13387, "shuo");
                dictionary.Add(-13383, "si");
                dictionary.Add(-13367, "song");
                dictionary.Add(-13359, "sou");
                dictionary.Add(-13356, "su");
                dictionary.Add(-13343, "suan");
                dictionary.Add(-13340, "sui");
                dictionary.Add(-13329, "sun");
                dictionary.Add(-13326, "suo");
                dictionary.Add(-13318, "ta");
                dictionary.Add(-13147, "tai");
                dictionary.Add(-13138, "tan");
                dictionary.Add(-13120, "tang");
                dictionary.Add(-13107, "tao");
                dictionary.Add(-13096, "te");
                dictionary.Add(-13095, "teng");
                dictionary.Add(-13091, "ti");
                dictionary.Add(-13076, "tian");
                dictionary.Add(-13068, "tiao");
                dictionary.Add(-13063, "tie");
                dictionary.Add(-13060, "ting");
                dictionary.Add(-12888, "tong");
                dictionary.Add(-12875, "tou");
                dictionary.Add(-12871, "tu");
                dictionary.Add(-12860, "tuan");
                dictionary.Add(-12858, "tui");
                dictionary.Add(-12852, "tun");
                dictionary.Add(-12849, "tuo");
                dictionary.Add(-12838, "wa");
                dictionary.Add(-12831, "wai");
                dictionary.Add(-12829, "wan");
                dictionary.Add(-12812, "wang");
                dictionary.Add(-12802, "wei");
                dictionary.Add(-12607, "wen");
                dictionary.Add(-12597, "weng");
                dictionary.Add(-12594, "wo");
                dictionary.Add(-12585, "wu");
                dictionary.Add(-12556, "xi");
                dictionary.Add(-12359, "xia");
                dictionary.Add(-12346, "xian");
                dictionary.Add(-12320, "xiang");
                dictionary.Add(-12300, "xiao");
                dictionary.Add(-12120, "xie");
                dictionary.Add(-12099, "xin");
                dictionary.Add(-12089, "xing");
                dictionary.Add(-12074, "xiong");
                dictionary.Add(-12067, "xiu");
                dictionary.Add(-12058, "xu");
                dictionary.Add(-12039, "xuan");
                dictionary.Add(-11867, "xue");
                dictionary.Add(-11861, "xun");
                dictionary.Add(-11847, "ya");
                dictionary.Add(-11831, "yan");
                dictionary.Add(-11798, "yang");
                dictionary.Add(-11781, "yao");
                dictionary.Add(-11604, "ye");
                dictionary.Add(-11589, "yi");
                dictionary.Add(-11536, "yin");
                dictionary.Add(-11358, "ying");
                dictionary.Add(-11340, "yo");
                dictionary.Add(-11339, "yong");
                dictionary.Add(-11324, "you");
                dictionary.Add(-11303, "yu");
                dictionary.Add(-11097, "yuan");
                dictionary.Add(-11077, "yue");
                dictionary.Add(-11067, "yun");
                dictionary.Add(-11055, "za");
                dictionary.Add(-11052, "zai");
                dictionary.Add(-11045, "zan");
                dictionary.Add(-11041, "zang");
                dictionary.Add(-11038, "zao");
                dictionary.Add(-11024, "ze");
                dictionary.Add(-11020, "zei");
                dictionary.Add(-11019, "zen");
                dictionary.Add(-11018, "zeng");
                dictionary.Add(-11014, "zha");
                dictionary.Add(-10838, "zhai");
                dictionary.Add(-10832, "zhan");
                dictionary.Add(-10815, "zhang");
                dictionary.Add(-10800, "zhao");
                dictionary.Add(-10790, "zhe");
                dictionary.Add(-10780, "zhen");
                dictionary.Add(-10764, "zheng");
                dictionary.Add(-10587, "zhi");
                dictionary.Add(-10544, "zhong");
                dictionary.Add(-10533, "zhou");
                dictionary.Add(-10519, "zhu");
                dictionary.Add(-10331, "zhua");
                dictionary.Add(-10329, "zhuai");
                dictionary.Add(-10328, "zhuan");
                dictionary.Add(-10322, "zhuang");
                dictionary.Add(-10315, "zhui");
                dictionary.Add(-10309, "zhun");
                dictionary.Add(-10307, "zhuo");
                dictionary.Add(-10296, "zi");
                dictionary.Add(-10281, "zong");
                dictionary.Add(-10274, "zou");
                dictionary.Add(-10270, "zu");
                dictionary.Add(-10262, "zuan");
                dictionary.Add(-10260, "zui");
                dictionary.Add(-10256, "zun");
                dictionary.Add(-10254, "zuo");
                dictionary.Add(-10247, "zuo");

                // The keys are GB2312 codes, so the text is encoded as GB2312 whatever the
                // machine's ANSI code page.
                byte[] bytes = System.Text.Encoding.GetEncoding("gb2312").GetBytes(str_Spell);
                // i is advanced inside the loop as well, when a two-byte code consumes its second
                // byte.
                int i;
                System.Text.StringBuilder chineseName = new System.Text.StringBuilder();
                for (i = 0; i < bytes.Length; i++)
                {
                    int chineseAsc = bytes[i];
                    // A lead byte above 160 marks a two-byte character. If it is the last byte,
                    // bytes[++i] throws and the catch returns "".
                    if (chineseAsc > 160)
                    {
                        // Combines lead and trail bytes into a negative code matching the table
                        // keys. For example, 200 and 161 give 200*256+161-65536 = -14175.
                        chineseAsc = chineseAsc * 256 + bytes[++i] - 65536;
                        chineseName.Append(GetGBValue(dictionary, chineseAsc));
                    }
                    else
                    {
                        // Single-byte characters such as ASCII letters and digits pass through
                        // unchanged.
                        chineseName.Append((char)chineseAsc);
                    }
                }

                // The table is local to this call, so clearing it only frees its entries early.
                dictionary.Clear();
                return chineseName.ToString();
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Finds the nearest key at or below chineseAsc and returns its syllable. Continuing the
        /// example above, -14175 steps down until -14345 is reached and returns "qu".
        /// </summary>
        private string GetGBValue(System.Collections.Hashtable dictionary, int chineseAsc)
        {

            // Codes outside the table's span map to "", so characters beyond the covered range
            // vanish from the output.
            if (chineseAsc < -20319 || chineseAsc > -10247)
                return "";

            // The loop always ends: the range check guarantees chineseAsc is at least -20319, the
            // smallest key, so stepping down reaches a key.
            while (!dictionary.ContainsKey(chineseAsc))
                chineseAsc--;
            return dictionary[chineseAsc].ToString();

        }
    }
}
