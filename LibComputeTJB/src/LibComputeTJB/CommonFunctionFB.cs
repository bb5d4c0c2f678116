/*
 * Reads and writes database connection settings kept in an XML configuration file, and offers
 * helpers for connection strings and sorted file listings. s_blnCheckConfigExists settles the
 * config.xml path in a static field, looking first in the current directory and then beside the
 * assembly. s_strReadSecurityString decrypts the loaded document in memory with XmlMD5 before
 * reading an attribute at configuration, then the connection-type element, then the key.
 * s_blnWriteSecurityString edits and saves the file as stored. Both map the connection-type enum
 * to the same element names, and both report failure with an empty string or false rather than an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Text.RegularExpressions;
using LibComputeEVRIVEX;

namespace LibComputeTJB
{
    public class CommonFunctionFB
    {
        /// <summary>
        /// Config.XML是否存在
        /// </summary>
        /// <returns></returns>
        public static bool s_blnCheckConfigExists()
        {
            // The path is resolved once. On the first call, the current directory wins if
            // config.xml exists there; otherwise the assembly folder is chosen. Later calls only
            // re-check the stored path.
            bool tmpResult = false;
            if (String.IsNullOrEmpty(s_strSecurityFileName))
            {
                s_strSecurityFileName = Environment.CurrentDirectory + "\\config.xml";
                tmpResult = File.Exists(s_strSecurityFileName);
                if (!tmpResult)
                {
                    string fullpath = Assembly.GetExecutingAssembly().Location;
                    string exepath = Path.GetDirectoryName(fullpath);
                    s_strSecurityFileName = exepath + "\\config.xml";
                }
                else
                    return tmpResult;
            }

            tmpResult = File.Exists(s_strSecurityFileName);
            return tmpResult;
        }

        /// <summary>
        /// Stays empty until s_blnCheckConfigExists fills it.
        /// </summary>
        private static string s_strSecurityFileName = String.Empty;
        /// <summary>
        /// 从配置文件中读取数据库连接字符串
        /// </summary>
        /// <param name="fileName">XML路径</param>
        /// <param name="keyName">数据库连接类型</param>
        /// <param name="strAttributeName">Security,如果要读取ip，就填ip，如果要读取port,就填port</param>
        /// <param name="enmtype">连接类型</param>
        /// <returns>连接字符串</returns>
        public static string s_strReadSecurityString(string fileName, string keyName, string strAttributeName, enmSecurityStringType enmtype)
        {
            // A missing file returns "" at once, with no message.
            if (!File.Exists(fileName))
                return "";

            string tmpElementName = null;
            string tmpValue = string.Empty;
            switch (enmtype)
            {
                case enmSecurityStringType.SQLITE:
                    tmpElementName = "SqliteServerSecurityStrings";
                    break;
                case enmSecurityStringType.ORACLE:
                    tmpElementName = "OracleServerSecurityStrings";
                    break;
                case enmSecurityStringType.ODBC:
                    tmpElementName = "ODBCServerSecurityStrings";
                    break;
                case enmSecurityStringType.SQL_SERVER:
                    tmpElementName = "SQLServerSecurityStrings";
                    break;
                case enmSecurityStringType.DB2:
                    tmpElementName = "DB2ServerSecurityStrings";
                    break;
                case enmSecurityStringType.OLEDB:
                    tmpElementName = "OLEDBServerSecurityStrings";
                    break;
            }
            try
            {
                XmlDocument objDoc = new XmlDocument();    //创建对象
                // With no resolver, external resources referenced by the XML are not fetched.
                objDoc.XmlResolver = null;
                XmlMD5 objXmlMD5 = new XmlMD5();
                if (fileName != "")
                {
                    objDoc.Load(fileName);                //载入文档
                    // Decrypt replaces the first EncryptedData element with its plaintext, in
                    // memory only. A file without one makes Decrypt throw, and the method then
                    // returns "".
                    objXmlMD5.Decrypt(objDoc);
                }
                else
                {
                    objDoc.Load(s_strSecurityFileName);    //载入文档
                    objXmlMD5.Decrypt(objDoc);
                }

                // A missing configuration or type element throws and ends in "", as does a missing
                // attribute; only a missing key node shows the notice box.
                XmlNode tmpXmlNode = objDoc.SelectSingleNode("configuration").SelectSingleNode(tmpElementName).SelectSingleNode(keyName);
                if (tmpXmlNode == null)
                {
                    MessageBox.Show("数据库配置没有" + keyName, "请注意");
                }
                else
                {
                    tmpValue = tmpXmlNode.Attributes[strAttributeName].Value;      //读取到的值
                }
            }
            catch (Exception ex)
            {
                // Errors are swallowed, and the stack trace is shown only when a debugger is
                // attached.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
            return tmpValue;
        }
        /// <summary>
        /// 将指定key的值写入配置文件
        /// </summary>
        /// <param name="fileName">XML路径</param>
        /// <param name="keyName">KEY</param>
        /// <param name="value">Attribute对应的值</param>
        /// <param name="strAttributeName">属性的名称（Security,"server"等）</param>
        /// <param name="enmtype">连接类型</param>
        /// <returns>是否写入成功</returns>
        public static bool s_blnWriteSecurityString(string fileName, string keyName, string strAttributeName, string value, enmSecurityStringType enmtype)
        {
            string tmpElementName = null;
            bool tmpResult = false;
            switch (enmtype)
            {
                case enmSecurityStringType.SQLITE:
                    tmpElementName = "SqliteServerSecurityStrings";
                    break;
                case enmSecurityStringType.ORACLE:
                    tmpElementName = "OracleServerSecurityStrings";
                    break;
                case enmSecurityStringType.ODBC:
                    tmpElementName = "ODBCServerSecurityStrings";
                    break;
                case enmSecurityStringType.SQL_SERVER:
                    tmpElementName = "SQLServerSecurityStrings";
                    break;
                case enmSecurityStringType.DB2:
                    tmpElementName = "DB2ServerSecurityStrings";
                    break;
                case enmSecurityStringType.OLEDB:
                    tmpElementName = "OLEDBServerSecurityStrings";
                    break;
            }
            try
            {
                XmlDocument objDoc = new XmlDocument();    //创建对象
                objDoc.XmlResolver = null;
                // Loads fileName and saves back to fileName. The
                // document is not decrypted, so the node must exist in plain text.
                objDoc.Load(fileName);    //载入文档
                XmlNode tmpNode = objDoc.SelectSingleNode("configuration").SelectSingleNode(tmpElementName).SelectSingleNode(keyName);
                // A missing node or attribute throws here, so the method returns false and the
                // file is not saved.
                tmpNode.Attributes[strAttributeName].Value = value;

                objDoc.Save(fileName);
                // Set to true only after Save completes.
                tmpResult = true;

            }
            catch (Exception ex)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
            return tmpResult;
        }

        /// <summary>
        /// 从连接字符串中读取指定的一部分
        /// </summary>
        /// <param name="source">数据库连接字符串</param>
        /// <param name="keyName">想要读取的部分</param>
        /// <returns>string</returns>
        public static string s_strGetPartOfSecurityString(string source, string keyName)
        {
            char[] semicolon = { ';' };
            string[] parts;
            // Scans the ';'-separated parts and returns the text after the first '=' in the first
            // part that keyName matches. keyName is a case-insensitive regex that may match
            // anywhere in the part. Example: for "Data Source=x;User ID=y", keyName "source" gives
            // "x". A matching part with no '=' is returned whole. Returns null when keyName is
            // empty or nothing matches.
            if (!String.IsNullOrEmpty(keyName))
            {
                parts = source.Split(semicolon, StringSplitOptions.RemoveEmptyEntries);
                foreach (string part in parts)
                {
                    if (Regex.IsMatch(part, keyName, RegexOptions.IgnoreCase))
                    {
                        int i = part.IndexOf("=") + 1;
                        return part.Remove(0, i);
                    }
                }
            }
            return null;
        }

        public static FileInfo[] GetFiles(string path)
        {
            DirectoryInfo di = new DirectoryInfo(path);
            FileInfo[] files = di.GetFiles();

            FileComparer comp = new FileComparer();
            // Sorted oldest first by last write time; Array.Sort is unstable, so files with equal
            // times can come in any order.
            Array.Sort(files, comp);

            return files;
        }
    }

    /// <summary>
    /// 文件排序中需要使用的比较方法提供类
    /// </summary>
    public class FileComparer : System.Collections.IComparer
    {
        #region IComparer Members

        int System.Collections.IComparer.Compare(object o1, object o2)
        {
            // Arguments that are not FileInfo become null and throw on the LastWriteTime access.
            FileInfo fi1 = o1 as FileInfo;
            FileInfo fi2 = o2 as FileInfo;
            return fi1.LastWriteTime.CompareTo(fi2.LastWriteTime);
        }

        #endregion
    }
}
