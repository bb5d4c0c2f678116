/*
 * Reads and writes the t_setting table and other data through DBService, creating one DBService
 * per call and disposing it in finally. Three methods take a database path from the caller: the
 * free SQL read, m_UpdateData and the file insert. The t_setting methods set no path. The insert,
 * update and file writes bind values by position and require both the returned status and the ref
 * result of lngExecuteParameterSQL to be 1. Otherwise they vote to abort the COM+ transaction
 * through ContextUtil.SetAbort and return -1. An exception in any method makes the result -1.
 */
using System;
using System.Data;
using System.EnterpriseServices;
using NorlaLin.DBHelper;
/// <summary>
/// 程序名称   : Mainformdata.cs
/// 创建时间   : 2010-5-10
/// 描述       : 从数据库中读取信息和存储信息，业务类Mainform对应的COM+组件业务逻辑，被COM+组件引用
/// </summary>
namespace NorlaLin.DataProcess
{    
    /// <summary>
    /// Mainform类，封装业务逻辑。读取数据库中数据 
    /// </summary>
    public class MainformData
    {
        /// <summary>
        /// 读取TiffFileData表信息
        /// </summary>
        /// <param name="sql">Sql语句</param>
        /// <param name="dtResult">结果集，出参</param>
        /// <param name="connectString">连接字符串</param>
        /// <returns>执行结果</returns>
        /// 使用格式: 
        /// output:执行成功:0;执行失败:-1
        public long m_lngGetTestData(string sql, out DataTable dtResult,string connectString)
        {
            // Set to -1 if DBService throws, so callers see the failure code when nothing was
            // read.
            long lngRes    = 0;
            // dtResult starts null, so after an exception the caller gets null unless DBService
            // had already assigned it through the ref argument.
            DataTable dtTemp=null;
            dtResult = dtTemp;

            //创建数据库访问类对象
            DBService objDBService = new DBService();
            try
            {
                // connectString becomes the database path for this call only.
                objDBService.m_strDBPath = connectString;
                lngRes = objDBService.lngGetDataTableWithoutParameters(sql, ref dtResult);
            }
            catch (System.Exception )
            {
                lngRes = -1L;
            }
            finally
            {
                objDBService.Dispose();
                objDBService = null;
            }
            return lngRes;
        }

        /// <summary>
        /// 读取t_setting表信息
        /// </summary>
        /// <param name="dtResult">结果集，出参</param>
        /// <returns>执行结果</returns>
        /// 使用格式: 
        /// output:执行成功:0;执行失败:-1
        public long m_lngGetTestData(out DataTable dtResult)
        {
            long lngRes = 0;
            DataTable dtTemp = null;
            dtResult = dtTemp;

            //创建数据库访问类对象
            DBService objDBService = new DBService();
            try
            {
                // rowid is selected along with all columns, so each returned row carries the key
                // that the update and delete methods match on.
                string sql = string.Empty;
                //查询设置记录
                sql = "select *,rowid from t_setting";
                // No database path is set before this query, so it runs against the DBService
                // default, as the write methods do.
                lngRes = objDBService.lngGetDataTableWithoutParameters(sql, ref dtResult);             
            }
            catch (System.Exception )
            {
                lngRes = -1L;
            }
            finally
            {
                objDBService.Dispose();
                objDBService = null;
            }
            return lngRes;
        }
       
        /// <summary>
        /// 修改t_setting表信息
        /// </summary>
        /// <param name="dr">设置信息行</param>
        /// <returns>执行结果</returns>
        /// 使用格式: 
        /// output:执行成功:0;执行失败:-1
        public long m_lngEditTestData(DataRow dr)
        {
            long lngRes = 0;
            long lngExcuteRes = -1L;

            //创建数据库访问类对象
            DBService objDBService = new DBService();
            try
            {
                //update语句
                string sql = string.Empty;
                // Four placeholders are bound by position: setid, setname and setvalue, then the
                // rowid that picks the row.
                sql = "update t_setting set setid = ?,setname = ?,setvalue = ? where rowid = ?";


                //创建Parameter
                IDataParameter[] parameters;
                // The count must match the placeholders in sql. dr needs at least four columns,
                // since indexes 0 to 3 are read, and a missing index throws, which the catch turns
                // into -1.
                objDBService.CreateDatabaseParameter(4, out parameters);

                // Column positions in dr are used exactly as they are: 0 goes to setid, 1 to
                // setname, 2 to setvalue and 3 to rowid.
                parameters[0].Value = dr[0];
                parameters[1].Value = dr[1];
                parameters[2].Value = dr[2];
                parameters[3].Value = dr[3];

                //执行语句：将设置信息存入表中
                lngRes = objDBService.lngExecuteParameterSQL(sql, ref lngExcuteRes, parameters);

                // Both values must equal 1. For example, lngRes 1 with lngExcuteRes 0 leads to
                // SetAbort and -1, and the return inside try still runs finally, so DBService is
                // disposed.
                if (lngExcuteRes != 1 || lngRes != 1)
                {
                    ContextUtil.SetAbort();
                    return -1L;//事物中止
                }
            }
            catch (System.Exception )
            {
                lngRes = -1L;
            }
            finally
            {
                objDBService.Dispose();
                objDBService = null;
            }
            // A passing check leaves lngRes at 1, so a successful update returns 1.
            return lngRes;
        }

        /// <summary>
        /// 新增t_setting表信息
        /// </summary>
        /// <param name="dr">设置信息行</param>
        /// <returns>执行结果</returns>
        /// 使用格式: 
        /// output:执行成功:0;执行失败:-1
        public long m_lngAddTestData(DataRow dr)
        {
            long lngRes = 0;
            long lngExcuteRes = -1L;

            //创建数据库访问类对象
            DBService objDBService = new DBService();
            try
            {
                //insert语句
                string sql = string.Empty;
                // No rowid is supplied; only the three value columns are inserted.
                sql = "insert into t_setting (setid,setname,setvalue) values(?,?,?)";
               

                //创建Parameter
                IDataParameter[] parameters;
                objDBService.CreateDatabaseParameter(3, out parameters);

                // Only columns 0 to 2 of dr are read, so a row from the read that includes rowid
                // can be passed in with its rowid column ignored.
                parameters[0].Value = dr[0];
                parameters[1].Value = dr[1];
                parameters[2].Value = dr[2];

                //执行语句：将设置信息存入表中
                lngRes = objDBService.lngExecuteParameterSQL(sql, ref lngExcuteRes, parameters);

                // The same rule as the update applies: anything other than 1 from either value
                // aborts and returns -1.
                if (lngExcuteRes != 1 || lngRes != 1)
                {
                    ContextUtil.SetAbort();
                    return -1L;//事物中止
                }
            }
            catch (System.Exception )
            {
                lngRes = -1L;
            }
            finally
            {
                objDBService.Dispose();
                objDBService = null;
            }
            return lngRes;
        }

        /// <summary>
        /// 修改T_SETTING表信息
        /// </summary>
        /// <param name="dtResult">设置信息表</param>       
        /// <returns>执行结果</returns>
        /// 使用格式: 
        /// output:执行成功:0;执行失败:-1
        public long m_lngUpdateTestData(DataTable dtResult)
        {
            long lngRes=0;
            long lngExcuteRes=-1L;

            //创建数据库访问类对象
            DBService objDBService = new DBService();
            try
            {
                //insert语句
                string sqlAdd = string.Empty;
                //update语句
                string sqlModify = string.Empty;
                // These are the same statements as the single-row insert and update, and each row
                // of dtResult is routed to one of them.
                sqlAdd = "insert into t_setting (setid,setname,setvalue) values(?,?,?)";
                sqlModify = "update t_setting set setid = ?,setname = ?,setvalue = ? where rowid = ?";

                //创建Parameter
                IDataParameter[] parameters = null;

                // Rows are written one at a time on the same DBService. The first failure returns
                // at once, and later rows are not written.
                foreach (DataRow dr in dtResult.Rows)
                { 
                    // An empty rowid marks a new row, because DBNull and an empty string both give
                    // a zero-length string here. For example, a row whose rowid is DBNull is
                    // inserted from columns 0 to 2, while a row whose rowid is 7 updates the
                    // record with rowid 7.
                    if (dr[3].ToString().Length == 0)
                    { 
                        // Parameters are rebuilt for each row because the insert needs three and
                        // the update needs four.
                        objDBService.CreateDatabaseParameter(3, out parameters);
                        parameters[0].Value = dr[0];
                        parameters[1].Value = dr[1];
                        parameters[2].Value = dr[2];
                        lngRes = objDBService.lngExecuteParameterSQL(sqlAdd, ref lngExcuteRes, parameters);


                        // One failing row votes to abort the whole COM+ transaction and returns
                        // -1.
                        if (lngRes != 1 || lngExcuteRes != 1)
                        {
                            ContextUtil.SetAbort();
                            return -1L;//事物中止
                        }
                    }
                    else
                    {
                        objDBService.CreateDatabaseParameter(4, out parameters);
                        parameters[0].Value = dr[0];
                        parameters[1].Value = dr[1];
                        parameters[2].Value = dr[2];
                        parameters[3].Value = dr[3];
                        lngRes = objDBService.lngExecuteParameterSQL(sqlModify, ref lngExcuteRes, parameters);

                        if (lngRes != 1 || lngExcuteRes != 1)
                        {
                            ContextUtil.SetAbort();
                            return -1L;//事物中止
                        }
                    }                
                }
            }
            catch (System.Exception )
            {
                lngRes = -1L;
            }
            finally
            {
                objDBService.Dispose();
                objDBService = null;
            }
            // Holds the result of the last row written, or -1 after an exception; an empty table skips the loop and returns
            // 0.
            return lngRes;
        }

        /// <summary>
        /// 删除t_setting表信息
        /// </summary>
        /// <param name="strRowid">主键信息</param>
        /// <returns>执行结果</returns>
        /// 使用格式: 
        /// output:执行成功:0;执行失败:-1
        public long m_lngDeleteTestData(string strRowid)
        {
            long lngRes = 0;
            long lngExcuteRes = -1L;

            //创建数据库访问类对象
            DBService objDBService = new DBService();
            try
            {
                //delete语句
                string sql = string.Empty;
                // Unlike the insert and update, the result is not checked here and no abort is
                // voted. Whatever lngExecuteParameterSQL returns is passed back unchanged.
                sql = "delete from t_setting where rowid = ?";

                //创建Parameter
                IDataParameter[] parameters;
                objDBService.CreateDatabaseParameter(1, out parameters);
                // strRowid is bound exactly as given, with no conversion and no empty-string
                // check.
                parameters[0].Value = strRowid;

                //执行语句：删除t_setting表信息
                lngRes = objDBService.lngExecuteParameterSQL(sql, ref lngExcuteRes, parameters);
            }
            catch (System.Exception)
            {
                lngRes = -1L;
            }
            finally
            {
                objDBService.Dispose();
                objDBService = null;
            }
            return lngRes;
        }
        /// <summary>
        /// 修改数据库中信息
        /// </summary>
        /// <param name="strSQL">修改sql语句</param>
        /// <param name="connectString">连接字符串</param>
        /// <returns>执行结果</returns>
        /// 使用格式: 
        /// output:执行成功:0;执行失败:-1
        public long m_UpdateData(string strSQL,string connectString)
        {
            long lngRes = 0;
            long lngExcuteRes = -1L;

            //创建数据库访问类对象
            DBService objDBService = new DBService();
            try
            {
                objDBService.m_strDBPath = connectString;
                // An empty parameter array sends the caller's statement through the parameterized
                // call with nothing bound, so strSQL is expected to be complete.
                IDataParameter[] parameters = new IDataParameter[0];
                // As with delete, the status is returned without the both-equal-1 check and
                // without an abort vote.
                lngRes = objDBService.lngExecuteParameterSQL(strSQL, ref lngExcuteRes, parameters);
            }
            catch (System.Exception )
            {
                lngRes = -1L;
            }
            finally
            {
                objDBService.Dispose();
                objDBService = null;
            }
            return lngRes;
        }

        #region  TIF文件存储相关

        /// <summary>
        /// 读取文件的Byte，存入数据库中
        /// </summary>
        /// <param name="strCon">连接字符串</param>
        /// <param name="bytValue">文件的Byte</param>
        /// <param name="sql">存储语句</param>
        /// <returns>执行结果</returns>
        /// 使用格式: 
        /// output:执行成功:0;执行失败:-1
        public long m_lngInsertFileData(string strCon, byte[] bytValue,string sql)
        {
            long lngRes = 0;
            long lngExcuteRes = -1L;

            //创建数据库访问类对象
            DBService objDBService = new DBService();
            try
            {
                objDBService.m_strDBPath = strCon;
                //insert语句
                string strSql = string.Empty;
                // sql comes from the caller and needs one placeholder for the binary value bound
                // below.
                strSql = sql;

                //创建Parameter
                IDataParameter[] parameters;
                objDBService.CreateDatabaseParameter(1, out parameters);
                parameters[0].Value = bytValue;
                // DbType.Binary is set explicitly, so the byte array is passed with a binary type
                // rather than a type inferred from the value.
                parameters[0].DbType = DbType.Binary;
                
                //执行语句
                lngRes = objDBService.lngExecuteParameterSQL(strSql, ref lngExcuteRes, parameters);

                // The same both-equal-1 rule as the t_setting writes applies; anything else aborts
                // the COM+ transaction and returns -1.
                if (lngExcuteRes != 1 || lngRes != 1)
                {
                    ContextUtil.SetAbort();
                    return -1L;//事物中止
                }
            }
            catch (System.Exception )
            {
                // Exceptions yield -1 without logging, unlike the binary write in the grid data
                // class.
                lngRes = -1L;
            }
            finally
            {
                objDBService.Dispose();
                objDBService = null;
            }
            // Returns 1 after a passing check, and -1 on abort or exception.
            return lngRes;
        }
        #endregion
    }
}
