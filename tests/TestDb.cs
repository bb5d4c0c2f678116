/*
 * Creates a throwaway SQLite file for a test. The constructor picks a unique temp path and runs
 * any given statements through DBService, and Dispose deletes the file.
 */
using System;
using System.IO;
using NorlaLin.DBHelper;

namespace DLCOST.Tests
{
    /// <summary>
    /// 测试用的 SQLite 文件：建在临时目录，按给出的SQL建表，测试结束删除
    /// </summary>
    public sealed class TestDb : IDisposable
    {
        /// <summary>
        /// The field is named Path, which hides System.IO.Path inside the class; that is why the
        /// constructor uses the full name.
        /// </summary>
        public readonly string Path;

        public TestDb(params string[] sqls)
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "dlcost-" + Guid.NewGuid().ToString("N") + ".db");
            DBService db = new DBService();
            db.m_strDBPath = Path;
            // With no statements, nothing is run.
            if (sqls.Length > 0)
                db.DoExcuteArr(sqls);
        }

        public void Dispose()
        {
            // Collecting and running pending finalizers lets unreferenced objects that still hold
            // the file release it before the delete.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            File.Delete(Path);
        }
    }
}
