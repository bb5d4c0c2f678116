/*
 * Runs DBService against throwaway SQLite files made by TestDb; a service reaches its file only
 * through m_strDBPath, which Open sets before any call. The tests cover batch and parameter
 * execution, rollback of a failing parameter batch, inserting a DataTable by column name, and the
 * next-id helper.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using NorlaLin.DBHelper;
using Xunit;

namespace DLCOST.Tests
{
    public class DBServiceTests
    {
        /// <summary>
        /// Each call builds a fresh DBService, so a second Open on the same file shows what the
        /// first one has written to disk.
        /// </summary>
        private static DBService Open(TestDb file)
        {
            DBService db = new DBService();
            db.m_strDBPath = file.Path;
            return db;
        }

        [Fact]
        public void WritesAndReadsBackRows()
        {
            using (TestDb file = new TestDb("create table t (id int, mc text)"))
            {
                DBService db = Open(file);
                // DoExcuteArr returns 1 for the whole successful batch, not the two rows it
                // inserted; the Chinese text checks that non-ASCII strings come back unchanged.
                Assert.Equal(1, db.DoExcuteArr(new[] { "insert into t values (1,'电缆')", "insert into t values (2,'铁塔')" }));
                DataTable dt = new DataTable();
                db.lngGetDataTableWithoutParameters("select mc from t order by id", ref dt);
                Assert.Equal(new[] { "电缆", "铁塔" }, new[] { dt.Rows[0][0], dt.Rows[1][0] });
            }
        }

        [Fact]
        public void ParameterSqlKeepsAQuestionMarkInALiteral()
        {
            using (TestDb file = new TestDb("create table t (id int, mc text)"))
            {
                DBService db = Open(file);
                IDataParameter[] p;
                long rows = 0;
                db.CreateDatabaseParameter(1, out p);
                p[0].Value = 1;
                // Only the bare ? takes p[0]; the ? inside the quoted literal stays text, so the
                // row reads back as 1|电缆?.
                db.lngExecuteParameterSQL("insert into t values (?, '电缆?')", ref rows, p);
                DataTable dt = new DataTable();
                db.lngGetDataTableWithoutParameters("select id||'|'||mc from t", ref dt);
                Assert.Equal("1|电缆?", dt.Rows[0][0]);
            }
        }

        [Fact]
        public void ParameterBatchRunsInOneTransaction()
        {
            using (TestDb file = new TestDb("create table t (id int primary key, je numeric)"))
            {
                DBService db = Open(file);
                List<SQLiteParameter[]> rows = new List<SQLiteParameter[]>
                {
                    new[] { new SQLiteParameter("@id", 1), new SQLiteParameter("@je", 1.5) },
                    new[] { new SQLiteParameter("@id", 1), new SQLiteParameter("@je", 2.5) },
                };
                // Both rows use id 1, so the second insert breaks the primary key; the count of 0
                // afterwards shows the first insert was rolled back with it.
                Assert.ThrowsAny<SQLiteException>(() => db.DoExcuteArrWithParam("insert into t values (@id,@je)", rows));
                DataTable dt = new DataTable();
                db.lngGetDataTableWithoutParameters("select count(*) from t", ref dt);
                Assert.Equal(0L, System.Convert.ToInt64(dt.Rows[0][0]));

                rows.RemoveAt(1);
                // With the duplicate removed, the same call commits its one row, reusing the
                // parameter objects from the failed run.
                db.DoExcuteArrWithParam("insert into t values (@id,@je)", rows);
                db.lngGetDataTableWithoutParameters("select je from t", ref dt);
                Assert.Equal(1.5, System.Convert.ToDouble(dt.Rows[0][0]));
            }
        }

        [Fact]
        public void DataTableRowsAreInsertedByColumnName()
        {
            using (TestDb file = new TestDb("create table cost_tj_prj (xmid int, xmmc text, bz text)"))
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("xmmc");
                dt.Columns.Add("xmid", typeof(int));
                dt.Rows.Add("线路工程", 7);
                dt.Rows.Add("变电工程", 8);
                // The DataTable lists xmmc before xmid while the table has them the other way
                // round, so correct values read back prove the columns are matched by name.
                Open(file).MSSQLDoExcuteDataTable(dt, "cost_tj_prj");
                DataTable back = new DataTable();
                Open(file).lngGetDataTableWithoutParameters("select xmid,xmmc from cost_tj_prj order by xmid", ref back);
                Assert.Equal(2, back.Rows.Count);
                Assert.Equal("变电工程", back.Rows[1]["xmmc"]);
            }
        }

        [Fact]
        public void NewIdIsOneAboveTheLargest()
        {
            using (TestDb file = new TestDb("create table cost_tj_hlb (id int)"))
            {
                DBService db = Open(file);
                string id = "";
                // With no rows the new id is 1; after 41 is inserted it is 42, one above the
                // largest id.
                db.DoExcuteProcedureGetId("cost_tj_hlb", "id", ref id, 10);
                Assert.Equal("1", id);
                db.DoExcute("insert into cost_tj_hlb values (41)");
                db.DoExcuteProcedureGetId("cost_tj_hlb", "id", ref id, 10);
                Assert.Equal("42", id);
            }
        }
    }
}
