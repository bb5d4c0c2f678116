/*
 * Loads a host executable from the startup folder by reflection, creates an instance of one of its
 * types and forwards XML import requests to it; the constructor resolves the field and import
 * method once, and each import call sets that field and invokes a method on the shared instance.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Runtime.CompilerServices;
using LibComputeTJB;

namespace LibXml
{
    /// <summary>
    /// xml数据交换类
    /// </summary>
    public class XmlOperation
    {
        /// <summary>
        /// Import overload chosen in the constructor from Common.strMBID; the import methods invoke
        /// it on obj.
        /// </summary>
        MethodInfo methodInfo = null;
        Object obj = null;
        FieldInfo fieldInfo = null;
        public XmlOperation()
        {
            // LoadFile needs an absolute path, so the startup path is prefixed.
            Assembly asem = System.Reflection.Assembly.LoadFile(System.Windows.Forms.Application.StartupPath + "\\DLCOST.exe");//加载主程序文件
            //asem.CreateInstance获得程序文件中的一个类对象
            obj = asem.CreateInstance("NorlaLin.OperateXml");//创建从XML中取数据的类对象
            Type objType = asem.GetType("NorlaLin.OperateXml");
            //objType.GetField获得类中成员变量 fieldInfo.SetValue为类赋值
            fieldInfo = objType.GetField("userid");
            //objType.GetMethod获得类中的方法 methodInfo.Invoke执行该方法
            if (Common.strMBID == "4")//省调
            {
                // The parameter type array selects the three-string overload by exact signature.
                Type[] types = { typeof(string), typeof(string), typeof(string) };//获取导入方法参数
                methodInfo = objType.GetMethod("GetXmlDataTest", types);
            }
            else//地市
            {
                Type[] types = { typeof(string), typeof(int) };//获取导入方法参数
                methodInfo = objType.GetMethod("GetXmlData", types);
            }
            
        }

        /// <summary>
        /// 导入xml
        /// </summary>
        public void importXmlByPath(string userid, int bopen)
        {
            // Imports run only when a file name has been set; with an empty name the call does
            // nothing.
            if (Common.XmlFileName != "")
            {
                // The user id must be set on the same instance before invoking, because the import
                // runs on that object.
                fieldInfo.SetValue(obj, userid);
                methodInfo.Invoke(obj, new Object[] { Common.XmlFileName, bopen});
            }
        }
        /// <summary>
        /// 导入xml
        /// </summary>
        public void importXmlByPathTest(string userid, string xmid, string gcid)
        {
            if (Common.XmlFileName != "")
            {
                fieldInfo.SetValue(obj, userid);
                // Looks up the three-string method on every call rather than using the cached
                // methodInfo; arguments go as xmid, gcid, then the file name.
                obj.GetType().GetMethod("GetXmlDataTest", new Type[] { typeof(string), typeof(string), typeof(string) }).Invoke(obj, new Object[] { xmid, gcid, Common.XmlFileName });
            }
        }
        /// <summary>
        /// 导入xml
        /// </summary>
        public void importXmlByByte(byte[] files,int bopen)
        {
           
                // The bytes are written to a fixed temp file name, so each call overwrites the
                // previous file.
                string xmldesktop=Path.Combine(Path.GetTempPath(), "xmldatazz.xml");
                BinaryWriter bw = new BinaryWriter(File.Open(xmldesktop, FileMode.Create), Encoding.UTF8);
                bw.Write(files);
                // Closing the writer before invoking flushes all bytes, so the import reads a
                // complete file.
                bw.Close();
                methodInfo.Invoke(obj, new Object[] { xmldesktop, bopen });
           
        }

    }
}
