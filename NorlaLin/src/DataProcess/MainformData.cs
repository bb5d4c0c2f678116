/*
 * Reads and writes rows of the t_setting table, and runs SQL from the caller, against a SQLite
 * database through DBService. Each method creates a DBService, binds positional ? parameters
 * through CreateDatabaseParameter where needed, runs one or more statements, and disposes the
 * service in finally. m_lngEditTestData, m_lngAddTestData, m_lngUpdateTestData and
 * m_lngInsertFileData count a result code of 1 with exactly one affected record as success. On any
 * other outcome they call ContextUtil.SetAbort and return -1. Exceptions are caught and discarded,
 * so callers get whatever lngRes held when one was thrown.
 */
using LibComputeTJB;
using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace NorlaLin.DataProcess
{
    public class MainformData
    {
        /// <summary>
        /// Runs the query in sql against the database path in connectString and passes the table
        /// back through dtResult. The return is DBService's result code, or 0 if the call never
        /// completed.
        /// </summary>
        public long m_lngGetTestData(string sql, out DataTable dtResult,string connectString)
        {
            long lngRes = 0;
            dtResult = null;
            DBService pobjCon = new DBService();
            try
            {
                pobjCon.m_strDBPath = connectString;
                lngRes = pobjCon.lngGetDataTableWithoutParameters(sql, ref dtResult);
            }
            catch (System.Exception ex)
            {
            }
            finally
            {
                pobjCon.Dispose();
                pobjCon = null;
            }
            return lngRes;
        }

        /// <summary>
        /// Reads every t_setting row with its rowid added after the table's own columns.
        /// m_strDBPath is never assigned here, so the query runs against whatever path DBService
        /// starts with.
        /// </summary>
        public long m_lngGetTestData(out DataTable dtResult)
        {
            long lngRes = 0;
            dtResult = null;
            DBService pobjCon = new DBService();
            try
            {
                string sql = string.Empty;
                sql = "select *,rowid from t_setting";
                lngRes = pobjCon.lngGetDataTableWithoutParameters(sql, ref dtResult);
            }
            catch (System.Exception ex)
            {
            }
            finally
            {
                pobjCon.Dispose();
                pobjCon = null;
            }
            return lngRes;
        }

        /// <summary>
        /// Updates one existing row. Columns 0 to 2 of dr bind to setid, setname and setvalue, and
        /// column 3 binds to the rowid that selects the row.
        /// </summary>
        public long m_lngEditTestData(DataRow dr)
        {
            long lngRes = 0;
            long RetLen = -1;
            DBService pobjCon = new DBService();
            try
            {
                pobjCon.m_strDBPath = @"D:\norlalin\norlalin\norlalin\bin\Debug\test.db";

                string sql = string.Empty;
                sql = "update t_setting set setid = ?,setname = ?,setvalue = ? where rowid = ?";

                IDataParameter[] dataparas = null;
                pobjCon.CreateDatabaseParameter(4, ref dataparas);
                dataparas[0].Value = dr[0];
                dataparas[1].Value = dr[1];
                dataparas[2].Value = dr[2];
                dataparas[3].Value = dr[3];

                lngRes = pobjCon.lngExecuteParameterSQL(sql, ref RetLen, dataparas);
                // Zero affected rows, for example a rowid that no longer exists, fails the same
                // way an error code does.
                if (!(lngRes == 1 && RetLen == 1))
                {
                    lngRes = -1;
                    System.EnterpriseServices.ContextUtil.SetAbort();
                    return -1;
                }
            }
            catch (System.Exception ex)
            {
            }
            finally
            {
                pobjCon.Dispose();
                pobjCon = null;
            }
            return lngRes;
        }

        /// <summary>
        /// Inserts dr's first three columns as a new row. dr[3] is not read, because SQLite assigns
        /// the rowid.
        /// </summary>
        public long m_lngAddTestData(DataRow dr)
        {
            long lngRes = 0;
            long RetLen = -1;
            DBService pobjCon = new DBService();
            try
            {
                pobjCon.m_strDBPath = @"D:\norlalin\norlalin\norlalin\bin\Debug\test.db";

                string sql = string.Empty;
                sql = "insert into t_setting (setid,setname,setvalue) values(?,?,?)";

                IDataParameter[] dataparas = null;
                pobjCon.CreateDatabaseParameter(3, ref dataparas);
                dataparas[0].Value = dr[0];
                dataparas[1].Value = dr[1];
                dataparas[2].Value = dr[2];

                lngRes = pobjCon.lngExecuteParameterSQL(sql, ref RetLen, dataparas);
                if (!(lngRes == 1 && RetLen == 1))
                {
                    System.EnterpriseServices.ContextUtil.SetAbort();
                    return -1;
                }
            }
            catch (System.Exception ex)
            {
            }
            finally
            {
                pobjCon.Dispose();
                pobjCon = null;
            }
            return lngRes;
        }

        /// <summary>
        /// Saves every row of a table. A row whose column 3 (rowid) is empty is inserted, and any
        /// other row updates the row with that rowid. For example, rowid "" inserts and rowid "7"
        /// updates row 7. The first failing row returns -1 at once, and rows before it have already
        /// been executed. When all rows succeed, the result is the last row's result; an empty
        /// table returns 0.
        /// </summary>
        public long m_lngUpdateTestData(DataTable dtResult)
        {
            long lngRes = 0;
            long RetLen = -1;
            DBService pobjCon = new DBService();
            try
            {
                pobjCon.m_strDBPath = @"D:\norlalin\norlalin\norlalin\bin\Debug\test.db";
                string insertSql = string.Empty;
                string updateSql = string.Empty;

                insertSql = "insert into t_setting (setid,setname,setvalue) values(?,?,?)";
                updateSql = "update t_setting set setid = ?,setname = ?,setvalue = ? where rowid = ?";

                IDataParameter[] Allparas = null;
                foreach (DataRow dr in dtResult.Rows)
                {
                    lngRes = 0;
                    // DBNull.ToString() yields an empty string, so a row with a DBNull rowid also
                    // takes the insert path.
                    if (dr[3].ToString().Length == 0)
                    {
                        // Each branch rebuilds Allparas at the size its statement needs: three
                        // values for the insert, four for the update.
                        pobjCon.CreateDatabaseParameter(3, ref Allparas);
                        Allparas[0].Value = dr[0];
                        Allparas[1].Value = dr[1];
                        Allparas[2].Value = dr[2];
                        lngRes = pobjCon.lngExecuteParameterSQL(insertSql, ref RetLen, Allparas);
                        if (!(lngRes == 1 && RetLen == 1))
                        {
                            System.EnterpriseServices.ContextUtil.SetAbort();
                            return -1;
                        }
                        // Skips the update branch once the insert has succeeded.
                        continue;
                    }

                    pobjCon.CreateDatabaseParameter(4, ref Allparas);
                    Allparas[0].Value = dr[0];
                    Allparas[1].Value = dr[1];
                    Allparas[2].Value = dr[2];
                    Allparas[3].Value = dr[3];
                    lngRes = pobjCon.lngExecuteParameterSQL(updateSql, ref RetLen, Allparas);
                    if (!(lngRes == 1 && RetLen == 1))
                    {
                        lngRes = -1;
                        System.EnterpriseServices.ContextUtil.SetAbort();
                        return -1;
                    }
                }
            }
            catch (System.Exception ex)
            {
            }
            finally
            {
                pobjCon.Dispose();
                pobjCon = null;
            }
            return lngRes;
        }

        /// <summary>
        /// Deletes the row with the given rowid. RetLen is never checked, so deleting a rowid that
        /// matches nothing still returns the result code rather than -1.
        /// </summary>
        public long m_lngDeleteTestData(string strRowid)
        {
            long lngRes = 0;
            long RetLen = -1;
            DBService pobjCon = new DBService();
            try
            {
                pobjCon.m_strDBPath = @"D:\norlalin\norlalin\norlalin\bin\Debug\test.db";

                string sql = string.Empty;
                sql = "delete from t_setting where rowid = ?";

                IDataParameter[] dataparas = null;
                pobjCon.CreateDatabaseParameter(1, ref dataparas);
                dataparas[0].Value = strRowid;

                lngRes = pobjCon.lngExecuteParameterSQL(sql, ref RetLen, dataparas);
            }
            catch (System.Exception ex)
            {
            }
            finally
            {
                pobjCon.Dispose();
                pobjCon = null;
            }
            return lngRes;
        }

        /// <summary>
        /// Runs the statement in strSQL against connectString with an empty parameter array. The
        /// affected count in dlngRecords is ignored, and the result code is returned as it is.
        /// </summary>
        public long m_UpdateData(string strSQL,string connectString)
        {
            long lngRes = 0;
            long dlngRecords = -1;
            DBService pobjCon = new DBService();
            try
            {
                pobjCon.m_strDBPath = connectString;
                lngRes = pobjCon.lngExecuteParameterSQL(strSQL, ref dlngRecords, new IDataParameter[0]);
            }
            catch (System.Exception ex)
            {
            }
            finally
            {
                pobjCon.Dispose();
                pobjCon = null;
            }
            return lngRes;
        }

        /// <summary>
        /// Runs the statement in sql, despite its being copied into tableName, against the database
        /// path in strCon. The statement is given a single parameter, which receives bytValue.
        /// </summary>
        public long m_lngInsertFileData(string strCon, byte[] bytValue,string sql)
        {
            long lngRes = 0;
            long dlngRecords = -1;
            DBService pobjCon = new DBService();
            try
            {
                pobjCon.m_strDBPath = strCon;
                string tableName = string.Empty;
                tableName = sql;

                IDataParameter[] dataparas = null;
                pobjCon.CreateDatabaseParameter(1, ref dataparas);
                dataparas[0].Value = bytValue;
                // Marks the parameter as binary so the bytes are bound as a blob value.
                dataparas[0].DbType = DbType.Binary;

                lngRes = pobjCon.lngExecuteParameterSQL(tableName, ref dlngRecords, dataparas);
                // Success needs exactly one affected record, so a statement that changes no rows
                // or several rows returns -1.
                if (!(lngRes == 1 && dlngRecords == 1))
                {
                    lngRes = -1;
                    System.EnterpriseServices.ContextUtil.SetAbort();
                    return -1;
                }
            }
            catch (System.Exception ex)
            {
            }
            finally
            {
                pobjCon.Dispose();
                pobjCon = null;
            }
            return lngRes;
        }
    }
}
