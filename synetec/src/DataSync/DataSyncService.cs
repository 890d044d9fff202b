/*
 * Fills one database table with generated text rows and reports progress through caller-supplied
 * delegates. Each public operation follows the same pattern. It opens a fresh DataAccess and loads
 * the table with the query in entry 2194. It then adds rows built from inputs set beforehand:
 * SourceItems and TargetItems, SourceFilePath, or the item list and template set through SetItems
 * and SetTemplate. In a finally block it writes the table back through an OleDbDataAdapter, closes
 * the connection and raises completion. StatusCallback must be assigned before any operation runs,
 * because the operations call it directly instead of going through the null check in RaiseStatus.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace DataSync
{
    /// <summary>
    /// 数据处理类
    /// </summary>
    class DataSyncService
    {
        /// <summary>
        /// 状态文本 委托
        /// </summary>
        public synetec.InvokDelegate.StringHandler StatusCallback;
        /// <summary>
        /// 进度条 委托
        /// </summary>
        public synetec.InvokDelegate.SetProcessValueHandler ProgressCallback;
        /// <summary>
        /// 完成 委托
        /// </summary>
        public synetec.InvokDelegate.CompleteHandler CompletedCallback;
        /// <summary>
        /// 等待 委托
        /// </summary>
        public synetec.InvokDelegate.WaitHandler BusyCallback;
        /// <summary>
        /// 发生错误 委托
        /// </summary>
        public synetec.InvokDelegate.ErrorProcHandler ErrorCallback;
        /// <summary>
        /// 用于处理的序列值
        /// </summary>
        public List<string> SourceItems;
        /// <summary>
        /// 用于处理的条件值
        /// </summary>
        public List<string> TargetItems;
        /// <summary>
        /// 用于处理的文件地址
        /// </summary>
        public string SourceFilePath;
        /// <summary>
        /// 用于处理的List值
        /// </summary>
        public List<string> PendingItems;

        /// <summary>
        /// 用于处理的数据列表
        /// </summary>
        private List<synetec.SdItem> itemList;

        /// <summary>
        /// Template text read only by ApplyTemplate; its placeholders are replaced per item.
        /// </summary>
        private string templateText;

        /// <summary>
        /// Returns the same list object passed to SetItems, not a copy.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<synetec.SdItem> GetItems() => itemList;

        /// <summary>
        /// Must be called before ApplyTemplate, which enumerates this list and fails if it is null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetItems(List<synetec.SdItem> items) => itemList = items;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetTemplate() => templateText;

        /// <summary>
        /// Must be set before ApplyTemplate when the item list is non-empty, since Replace is
        /// called on this value for each item.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetTemplate(string value) => templateText = value;

        /// <summary>
        /// 排列组合
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SaveMergedItems()
        {
            // Each run opens its own connection; the adapter in the finally block reuses it
            // through dataAccess.cn.
            var dataAccess = new synetec.Com.DataAccess();
            // The same query later builds the adapter, so the generated insert commands match the
            // columns loaded here.
            var dt = dataAccess.GetTable(Resources2.StringTable.Get(2194));
            StatusCallback(Resources2.StringTable.Get(2238));
            RaiseBusy();
            // Holds every value added so far; Contains is a linear scan, so duplicate checks cost
            // more as the list grows.
            var seen = new System.Collections.ArrayList();
            try
            {
                // With no targets, each distinct source becomes one row with column 2280 set to
                // false. If both lists are empty, no rows are added, but the finally block still
                // saves and raises completion.
                if (TargetItems.Count == 0)
                {
                    foreach (string source in SourceItems)
                    {
                        if (seen.Contains(source)) continue;

                        seen.Add(source);
                        var row = dt.NewRow();
                        row[Resources2.StringTable.Get(2266)] = source;
                        row[Resources2.StringTable.Get(2280)] = false;
                        dt.Rows.Add(row);
                    }
                    // Returning inside try still runs the finally block, so the rows are saved
                    // before the method exits.
                    return;
                }
                // The mirror case: with no sources, each distinct target becomes its own row.
                if (SourceItems.Count == 0)
                {
                    foreach (string target in TargetItems)
                    {
                        if (seen.Contains(target)) continue;

                        seen.Add(target);
                        var row = dt.NewRow();
                        row[Resources2.StringTable.Get(2266)] = target;
                        row[Resources2.StringTable.Get(2280)] = false;
                        dt.Rows.Add(row);
                    }
                    return;
                }

                // Builds the cross product. For example, sources {a, b} and targets {a, c} give
                // a+sep+c, b+sep+a and b+sep+c, where sep is entry 2296; the pair a, a is skipped.
                foreach (string source in SourceItems)
                {
                    foreach (string target in TargetItems)
                    {
                        if (source == target) continue;
                        // Checks the joined text, so a pair already produced, or the same pair
                        // repeated in the input lists, is stored only once.
                        if (seen.Contains(source + Resources2.StringTable.Get(2296) + target)) continue;

                        seen.Add(source + Resources2.StringTable.Get(2296) + target);
                        var row = dt.NewRow();
                        row[Resources2.StringTable.Get(2266)] = source + Resources2.StringTable.Get(2296) + target;
                        row[Resources2.StringTable.Get(2280)] = false;
                        dt.Rows.Add(row);
                    }
                }
            }
            finally
            {
                // Runs even if building rows threw, so the rows added so far are saved and
                // completion is raised before the exception propagates.
                StatusCallback(Resources2.StringTable.Get(2302));
                RaiseBusy();
                System.Data.OleDb.OleDbCommand selectCommand = new System.Data.OleDb.OleDbCommand(Resources2.StringTable.Get(2194), dataAccess.cn);
                System.Data.OleDb.OleDbDataAdapter oleDbDataAdapter = new System.Data.OleDb.OleDbDataAdapter(selectCommand);
                // Never read, but constructing it attaches the builder to the adapter, which lets
                // Update generate the INSERT commands for the new rows.
                System.Data.OleDb.OleDbCommandBuilder oleDbCommandBuilder = new System.Data.OleDb.OleDbCommandBuilder(oleDbDataAdapter);
                // Only rows added during this run are in the Added state, so only they are
                // inserted.
                oleDbDataAdapter.Update(dt);
                dataAccess.Close();
                StatusCallback(Resources2.StringTable.Get(2338));
                RaiseCompleted();
            }
        }
        /// <summary>
        /// 随机排序
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ShuffleRows()
        {
            RaiseBusy();
            StatusCallback(Resources2.StringTable.Get(2360));
            var dataAccess = new synetec.Com.DataAccess();
            var dataTable = dataAccess.GetTable(Resources2.StringTable.Get(2194));
            var rows = new List<object[]>();
            // Copies each row's values first; marking a loaded row Deleted keeps it in the
            // collection, so this foreach is not disturbed.
            foreach (DataRow dataRow in dataTable.Rows)
            {
                rows.Add(dataRow.ItemArray);
                dataRow.Delete();
            }

            // The statement in entry 2396 runs straight against the database, and the table is
            // then reloaded. The first table, with its rows marked Deleted, is never saved.
            dataAccess.RunSql(Resources2.StringTable.Get(2396));
            var dt = dataAccess.GetTable(Resources2.StringTable.Get(2194));

            try
            {
                int i;
                while (rows.Count > 0)
                {
                    // rows[i] needs the returned index to be below rows.Count. Each pass moves one
                    // row, so the loop runs once per original row.
                    i = synetec.Com.HelperUtils.GetARandNum(rows.Count);

                    var values = rows[i];
                    var row = dt.NewRow();
                    row.ItemArray = values;
                    dt.Rows.Add(row);
                    // Remove compares by reference, and each ItemArray read is its own array, so
                    // exactly the picked entry is removed.
                    rows.Remove(values);
                }

            }
            finally
            {
                // The reshuffled rows are all new in this table, so Update writes each one as an
                // insert.
                StatusCallback(Resources2.StringTable.Get(2302));
                System.Data.OleDb.OleDbCommand selectCommand = new System.Data.OleDb.OleDbCommand(Resources2.StringTable.Get(2194), dataAccess.cn);
                System.Data.OleDb.OleDbDataAdapter oleDbDataAdapter = new System.Data.OleDb.OleDbDataAdapter(selectCommand);
                System.Data.OleDb.OleDbCommandBuilder oleDbCommandBuilder = new System.Data.OleDb.OleDbCommandBuilder(oleDbDataAdapter);
                oleDbDataAdapter.Update(dt);
                dataAccess.Close();
                StatusCallback(Resources2.StringTable.Get(2436));
                RaiseCompleted();
            }

        }
        /// <summary>
        /// 导入文本行
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ImportFileLines()
        {
            var dataAccess = new synetec.Com.DataAccess();
            var dt = dataAccess.GetTable(Resources2.StringTable.Get(2194));

            StatusCallback(Resources2.StringTable.Get(2238));
            RaiseBusy();
            try
            {
                // Reads the whole file into memory, using the encoding that
                // FileEncoding.EncodingType.GetType returns for this path.
                var array = File.ReadAllLines(SourceFilePath, FileEncoding.EncodingType.GetType(SourceFilePath));
                // Lines that are empty or only whitespace are skipped, and the rest are stored
                // trimmed, so "  abc  " becomes "abc". Repeated lines are not filtered out.
                foreach (string text in array)
                    if (text.Trim() != "")
                    {
                        var dataRow = dt.NewRow();
                        dataRow[Resources2.StringTable.Get(2266)] = text.Trim();
                        dataRow[Resources2.StringTable.Get(2280)] = false;
                        dt.Rows.Add(dataRow);
                    }
            }
            finally
            {
                // If reading the file throws, the unchanged table is still saved and completion is
                // raised before the exception propagates.
                StatusCallback(Resources2.StringTable.Get(2302));
                RaiseBusy();
                System.Data.OleDb.OleDbCommand selectCommand = new System.Data.OleDb.OleDbCommand(Resources2.StringTable.Get(2194), dataAccess.cn);
                System.Data.OleDb.OleDbDataAdapter oleDbDataAdapter = new System.Data.OleDb.OleDbDataAdapter(selectCommand);
                System.Data.OleDb.OleDbCommandBuilder oleDbCommandBuilder = new System.Data.OleDb.OleDbCommandBuilder(oleDbDataAdapter);
                oleDbDataAdapter.Update(dt);
                dataAccess.Close();
                StatusCallback(Resources2.StringTable.Get(2338));
                RaiseCompleted();
            }

        }
        /// <summary>
        /// 按模板替换参数
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ApplyTemplate()
        {
            var dataAccess = new synetec.Com.DataAccess();
            var dt = dataAccess.GetTable(Resources2.StringTable.Get(2194));
            StatusCallback(Resources2.StringTable.Get(2238));
            RaiseBusy();
            try
            {
                // Each item produces exactly one row.
                foreach (synetec.SdItem sdItem in itemList)
                {
                    DataRow dataRow = dt.NewRow();
                    // The three placeholders in entries 2458, 2472 and 2486 are replaced in that
                    // order. If Param1 contains the second placeholder's text, Param2 then
                    // replaces it too. A null Param removes its placeholder.
                    dataRow[Resources2.StringTable.Get(2266)] = templateText.Replace(Resources2.StringTable.Get(2458), sdItem.Param1).Replace(Resources2.StringTable.Get(2472), sdItem.Param2).Replace(Resources2.StringTable.Get(2486), sdItem.Param3);
                    // The raw parameters are also stored in their own columns, next to the
                    // filled-in text.
                    dataRow[Resources2.StringTable.Get(2500)] = sdItem.Param1;
                    dataRow[Resources2.StringTable.Get(2516)] = sdItem.Param2;
                    dataRow[Resources2.StringTable.Get(2532)] = sdItem.Param3;
                    dataRow[Resources2.StringTable.Get(2280)] = false;
                    dt.Rows.Add(dataRow);
                }
            }
            finally
            {
                StatusCallback(Resources2.StringTable.Get(2302));
                RaiseBusy();
                System.Data.OleDb.OleDbCommand selectCommand = new System.Data.OleDb.OleDbCommand(Resources2.StringTable.Get(2194), dataAccess.cn);
                System.Data.OleDb.OleDbDataAdapter oleDbDataAdapter = new System.Data.OleDb.OleDbDataAdapter(selectCommand);
                System.Data.OleDb.OleDbCommandBuilder oleDbCommandBuilder = new System.Data.OleDb.OleDbCommandBuilder(oleDbDataAdapter);
                oleDbDataAdapter.Update(dt);
                dataAccess.Close();
                StatusCallback(Resources2.StringTable.Get(2338));
                RaiseCompleted();
            }
        }

        #region 辅助函数
        /// <summary>
        /// 设置处理中文本
        /// </summary>
        /// <param name="text">文本</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RaiseStatus(string text)
        {
            // The null check lets callers leave this delegate unassigned.
            if (StatusCallback != null)
            {
                StatusCallback(text);
            }
        }
        
        /// <summary>
        /// 设置进度条值 委托
        /// </summary>
        /// <param name="value">当前值</param>
        /// <param name="maximum">最大值</param>
        /// <param name="text">文本</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RaiseProgress(int value, int maximum, string text)
        {
            // Passes the values through unchanged; nothing in this class calls it.
            if (ProgressCallback != null)
            {
                ProgressCallback(value, maximum, text);
            }
        }
        
        /// <summary>
        /// 完成 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RaiseCompleted()
        {
            // Called last in every operation's finally block, after the connection is closed.
            if (CompletedCallback != null)
            {
                CompletedCallback();
            }
        }
        
        /// <summary>
        /// 等待
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RaiseBusy()
        {
            // Raised at the start of each operation and, except in ShuffleRows, again before
            // saving.
            if (BusyCallback != null)
            {
                BusyCallback();
            }
        }
        
        /// <summary>
        /// 错误
        /// </summary>
        /// <param name="message">错误信息</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RaiseError(string message)
        {
            // Not called by the operations, which let exceptions propagate to the caller instead.
            if (ErrorCallback != null)
            {
                ErrorCallback(message);
            }
        }
        #endregion

    }
}
