/*
 * Static helpers for a WinForms app built on ComponentOne controls. They locate a config.xml file
 * and read or write attributes in it, grouped by database type. They also pull a value out of a
 * semicolon-separated key=value string, list a directory's files oldest first, push a visual-style
 * name onto controls, set tree icons on flex grids and show a custom message dialog.
 * s_blnCheckConfigExists resolves the config path and caches it in a static field, and
 * s_strReadSecurityString loads from that field, so the check has to run first; the writer takes
 * an explicit path instead. m_mthSetVisualStyle and m_mthSetImage walk the control tree
 * recursively.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Data;
using C1.Win.C1FlexGrid;
using C1.Win.C1List;
using System.Drawing;
using C1.Win.C1SplitContainer;

namespace NorlaLin.PublicTools
{
    /// <summary>
    /// Every member is static, and the only state is the cached config path, so callers use the
    /// class without an instance.
    /// </summary>
    public class CommonFunction
    {
        /// <summary>
        /// 安全设置文件名可能从不同的目录启动所以路径问题回影响到安全设置文件的读取
        /// </summary>
        private static string s_strSecurityFileName = string.Empty;


        /// <summary>
        /// 安全文件是否存在
        /// </summary>
        public static bool s_blnCheckConfigExists()
        {
            bool blnResult = false;

            // The path is resolved only once per process. The first call tries config.xml in the
            // current working directory and, if it is not there, falls back to config.xml beside
            // the executing assembly; later calls go straight to the File.Exists check on
            // whichever path was cached.
            if (string.IsNullOrEmpty(s_strSecurityFileName))
            {
                s_strSecurityFileName = Environment.CurrentDirectory + "\\config.xml";
                blnResult = File.Exists(s_strSecurityFileName);
                // When the working-directory file is missing, the cache is overwritten with the
                // assembly-folder path before that file is known to exist. Later calls therefore
                // report only on that path and never look in the working directory again.
                if (!blnResult)
                {

                    //获取程序集文件
                    string AppFileName = Assembly.GetExecutingAssembly().Location;
                    //获取目录名
                    string DirName = Path.GetDirectoryName(AppFileName);
                    s_strSecurityFileName = DirName + "\\config.xml";
                }
                else
                    return blnResult;
            }

            // This is reached on the fallback path or on any later call. It reports whether the
            // cached file exists now, so a file created after startup is picked up.
            blnResult = File.Exists(s_strSecurityFileName);

            return blnResult;
        }

        /// <summary>
        /// 根据不同的Keyname 确定其安全设置文件安全参数
        /// </summary>
        /// <param name="fileName">文件名称包含路径</param>
        public static string s_strReadSecurityString(string fileName, string keyName, string strAttributeName, enmSecurityStringType enmtype)
        {
            string strNodeName = null;
            string strValue = string.Empty;
            // The enum picks the child element of configuration that holds keys for that database
            // type. For example, SQL_SERVER with keyName "Main" and attribute "value" reads
            // configuration/SQLServerSecurityStrings/Main/@value.
            switch (enmtype)
            {
                case enmSecurityStringType.SQLITE:
                    strNodeName = "SqliteServerSecurityStrings";
                    break;
                case enmSecurityStringType.ORACLE:
                    strNodeName = "OracleServerSecurityStrings";
                    break;
                case enmSecurityStringType.ODBC:
                    strNodeName = "ODBCServerSecurityStrings";
                    break;
                case enmSecurityStringType.SQL_SERVER:
                    strNodeName = "SQLServerSecurityStrings";
                    break;
                case enmSecurityStringType.DB2:
                    strNodeName = "DB2ServerSecurityStrings";
                    break;
                case enmSecurityStringType.OLEDB:
                    strNodeName = "OLEDBServerSecurityStrings";
                    break;
                default:
                    break;
            }
            // Every failure is swallowed and string.Empty is returned. This covers a path still
            // empty because s_blnCheckConfigExists was not called, a missing file, a missing
            // element (SelectSingleNode returns null, so the chained call throws) and a missing
            // attribute (the indexer returns null, so .Value throws).
            try
            {
                XmlDocument XmlDoc = new XmlDocument();
                // This loads the path cached by s_blnCheckConfigExists, so that method must have
                // run earlier in the process.
                XmlDoc.Load(s_strSecurityFileName);

                XmlNode node = XmlDoc.SelectSingleNode("configuration").SelectSingleNode(strNodeName).SelectSingleNode(keyName);

                strValue = node.Attributes[strAttributeName].Value;
            }
            catch
            {
            }
            return strValue;
        }



        /// <summary>
        ///  根据不同的Keyname 确定其安全设置文件安全参数
        /// </summary>
        /// <param name="fileName">文件名称包含路径</param>
        /// <param name="enmtype">串类型</param>
        public static bool s_blnWriteSecurityString(string fileName, string keyName, string strAttributeName, string value, enmSecurityStringType enmtype)
        {
            string strNodeName = null;
            bool blnResult = false;
            // This is the same enum-to-element mapping as the reader. The two switches must stay
            // in step, or a value written under one element would be read back from another.
            switch (enmtype)
            {
                case enmSecurityStringType.SQLITE:
                    strNodeName = "SqliteServerSecurityStrings";
                    break;
                case enmSecurityStringType.ORACLE:
                    strNodeName = "OracleServerSecurityStrings";
                    break;
                case enmSecurityStringType.ODBC:
                    strNodeName = "ODBCServerSecurityStrings";
                    break;
                case enmSecurityStringType.SQL_SERVER:
                    strNodeName = "SQLServerSecurityStrings";
                    break;
                case enmSecurityStringType.DB2:
                    strNodeName = "DB2ServerSecurityStrings";
                    break;
                case enmSecurityStringType.OLEDB:
                    strNodeName = "OLEDBServerSecurityStrings";
                    break;
                default:
                    break;
            }
            // Unlike the reader, this loads and saves the explicit fileName. It only updates an
            // attribute that already exists: a missing element or attribute throws inside the try,
            // and the method returns false without saving anything.
            try
            {
                XmlDocument XmlDoc = new XmlDocument();
                XmlDoc.Load(fileName);

                XmlNode node = XmlDoc.SelectSingleNode("configuration").SelectSingleNode(strNodeName).SelectSingleNode(keyName);

                node.Attributes[strAttributeName].Value = value;

                // Save rewrites the whole file, and true is returned only after it succeeds.
                XmlDoc.Save(fileName);
                blnResult = true;
            }
            catch
            {
            }
            return blnResult;
        }

        /// <summary>
        /// Returns the text after the first '=' of the first segment that matches keyName as a
        /// case-insensitive regular expression. For "Data Source=db1;User ID=sa" with keyName "user
        /// id", the first segment fails, the second matches, and "sa" is returned. The match is
        /// unanchored and covers the whole segment, value included. It returns null for a null or
        /// empty keyName or when no segment matches.
        /// </summary>
        public static String s_strGetPartOfSecurityString(String source, string keyName)
        {
            char[] separators = { ';' };
            if (!string.IsNullOrEmpty(keyName))
            {
                //分析字符串
                string[] SName = source.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                foreach (string tmpStr in SName)
                {
                    if (Regex.IsMatch(tmpStr, keyName, RegexOptions.IgnoreCase))
                    {
                        // For a segment with no '=', IndexOf gives -1, so Index becomes 0 and the
                        // whole segment is returned.
                        int Index = tmpStr.IndexOf("=") + 1;
                        return tmpStr.Remove(0, Index);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the directory's files, not its subdirectories, sorted oldest to newest by last
        /// write time through FileComparer.
        /// </summary>
        public static FileInfo[] GetFiles(string path)
        {

            DirectoryInfo dirInfo = new DirectoryInfo(path);

            FileInfo[] files = dirInfo.GetFiles();

            FileComparer fc = new FileComparer();

            Array.Sort(files, fc);

            return files;

        }
        
        /// <summary>
        /// Applies a style name to a control and, recursively, to all of its children; an empty
        /// name does nothing. The name is parsed into each library's own VisualStyle enum, so it
        /// must be a valid member name for every library the walk meets. Enum.Parse throws
        /// otherwise, and nothing here catches it.
        /// </summary>
        public static void m_mthSetVisualStyle(Control ctrl, string strVSValue)
        {
            if (strVSValue == "") return;

            // A ribbon form gets its style set directly and its children styled here. It then also
            // goes through the general path below, so its children are visited a second time.
            if (ctrl is C1.Win.C1Ribbon.C1RibbonForm)
            {
                ((C1.Win.C1Ribbon.C1RibbonForm)ctrl).VisualStyle = (C1.Win.C1Ribbon.VisualStyle)Enum.Parse(typeof(C1.Win.C1Ribbon.VisualStyle), strVSValue);
                foreach (Control Childctrl in ctrl.Controls)
                {
                    m_mthSetVisualStyle(Childctrl, strVSValue);
                }
            }

            Type obj = ctrl.GetType();

            // Controls without a public VisualStyle property are left as they are but are still
            // recursed into.
            PropertyInfo p = obj.GetProperty("VisualStyle");

            if ((p != null))
            {

                // The prefix of the type's full name decides which enum to parse into. Controls
                // from any other namespace, ribbon controls included, keep their style even when
                // they expose VisualStyle.
                if (ctrl.GetType().ToString().StartsWith("C1.Win.C1SplitContainer"))
                {
                    // Split containers receive the name unchanged, Windows7 included.
                    p.SetValue(ctrl, Enum.Parse(typeof(C1.Win.C1SplitContainer.VisualStyle), strVSValue), null);
                }
                else if (ctrl.GetType().ToString().StartsWith("C1.Win.C1Command"))
                {
                    // These libraries get Office2007Blue in place of Windows7. Because the
                    // parameter itself is rewritten, the replacement is also passed to this
                    // control's children, so a split container nested below one of them receives
                    // Office2007Blue.
                    if (strVSValue == "Windows7") strVSValue = "Office2007Blue";

                    p.SetValue(ctrl, Enum.Parse(typeof(C1.Win.C1Command.VisualStyle), strVSValue), null);
                }
                else if (ctrl.GetType().ToString().StartsWith("C1.Win.C1FlexGrid"))
                {
                    if (strVSValue == "Windows7") strVSValue = "Office2007Blue";

                    p.SetValue(ctrl, Enum.Parse(typeof(C1.Win.C1FlexGrid.VisualStyle), strVSValue), null);
                }
                else if (ctrl.GetType().ToString().StartsWith("C1.Win.C1Input"))
                {
                    if (strVSValue == "Windows7") strVSValue = "Office2007Blue";

                    p.SetValue(ctrl, Enum.Parse(typeof(C1.Win.C1Input.VisualStyle), strVSValue), null);
                }
                else if (ctrl.GetType().ToString().StartsWith("C1.Win.C1List"))
                {
                    if (strVSValue == "Windows7") strVSValue = "Office2007Blue";

                    p.SetValue(ctrl, Enum.Parse(typeof(C1.Win.C1List.VisualStyle), strVSValue), null);
                }
            }
            foreach (Control Childctrl in ctrl.Controls)
            {
                m_mthSetVisualStyle(Childctrl, strVSValue);
            }
        }

        /// <summary>
        /// This overload is chosen when the argument's static type is a ribbon form. It sets the
        /// form's style and styles each child through the Control overload, without visiting the
        /// form a second time.
        /// </summary>
        public static void m_mthSetVisualStyle(C1.Win.C1Ribbon.C1RibbonForm form, string strVSValue)
        {
            if (strVSValue == "") return;

            form.VisualStyle = (C1.Win.C1Ribbon.VisualStyle)Enum.Parse(typeof(C1.Win.C1Ribbon.VisualStyle), strVSValue);
            foreach (Control ctrl in form.Controls)
            {
                m_mthSetVisualStyle(ctrl, strVSValue);
            }
        }



        /// <summary>
        /// Walks the control tree and, for each flex grid found, sets tree-column images. Rows
        /// whose node has no children get 0.bmp and the others get 1.bmp, with -.ico and +.ico as
        /// the expanded and collapsed node images. Controls inside a grid are not searched.
        /// </summary>
        public static void m_mthSetImage(Control ctrl, ImageList imagelist)
        {

            foreach (Control c in ctrl.Controls)
            {

                if (c is C1.Win.C1FlexGrid.C1FlexGrid)
                {
                    C1.Win.C1FlexGrid.C1FlexGrid grid = c as C1.Win.C1FlexGrid.C1FlexGrid;

                    foreach (C1.Win.C1FlexGrid.Row rw in grid.Rows)
                    {
                        // Fixed header rows are skipped, so only data rows get an image.
                        if (rw.Index >= grid.Rows.Fixed)
                        {
                            // A data row without a tree node ends the whole call. That grid's
                            // expand and collapse images, and any later sibling controls, are then
                            // not set.
                            if (rw.Node == null)
                                return;
                            if (rw.Node.Children == 0)
                                grid.SetCellImage(rw.Index, grid.Tree.Column, imagelist.Images["0.bmp"]);
                            else
                                grid.SetCellImage(rw.Index, grid.Tree.Column, imagelist.Images["1.bmp"]);
                        }
                    }
                    grid.Tree.NodeImageExpanded = imagelist.Images["-.ico"];
                    grid.Tree.NodeImageCollapsed = imagelist.Images["+.ico"];
                }
                else
                {
                    m_mthSetImage(c, imagelist);
                }
            }

        }

        /// <summary>
        /// 设置某一个节点的图标值
        /// </summary>
        /// <summary>
        /// The form of the call the grids use; the icons follow each row's delb and lock state, so
        /// the database slot and the row and column arguments are not needed.
        /// </summary>
        public static void m_mthSetTjbImage(int bytDbIndex, C1.Win.C1FlexGrid.C1FlexGrid grid, ImageList imagelist, int intRow, int intCol)
        {
            m_mthSetTjbImage(grid, imagelist);
        }

        public static void m_mthSetTjbImage(C1.Win.C1FlexGrid.C1FlexGrid grid, ImageList imagelist)
        {

            try
            {


                // Only grids with one of these six names are changed; any other grid returns
                // untouched.
                if (grid.Name == "gridJz" ||
                    grid.Name == "gridAz" ||
                    grid.Name == "gridQt" ||
                    grid.Name == "gridJzTjb" ||
                    grid.Name == "gridAzTjb" ||
                    grid.Name == "gridQtTjb")
                {


                    foreach (C1.Win.C1FlexGrid.Row rw in grid.Rows)
                    {

                        if (rw.Index >= grid.Rows.Fixed)
                        {

                            // As in m_mthSetImage, a row without a node stops the loop, leaving
                            // the node images below unset.
                            if (rw.Node == null)
                                return;

                            if (grid.Cols.Contains("delb"))
                            {
                                // A null or empty delb leaves that row's image as it was.
                                if (grid.GetData(rw.Index, "delb") == null || grid.GetData(rw.Index, "delb").ToString() == "")
                                    continue;

                                // delb values 0 to 3 get a leaf or parent icon based on child
                                // count. Any other value chooses by lock state or code: lock.png
                                // when islocked is "1", 11.ico for delb 10, and otherwise delb
                                // plus ".ico", so delb 5 gives 5.ico.
                                if (grid.GetData(rw.Index, "delb").ToString() == "0"
                                    || grid.GetData(rw.Index, "delb").ToString() == "1"
                                    || grid.GetData(rw.Index, "delb").ToString() == "2"
                                    || grid.GetData(rw.Index, "delb").ToString() == "3"
                                    )
                                {
                                    if (rw.Node.Children == 0)
                                    {
                                        grid.SetCellImage(rw.Index, grid.Tree.Column, imagelist.Images["0.ico"]);
                                    }
                                    else
                                    {
                                        grid.SetCellImage(rw.Index, grid.Tree.Column, imagelist.Images["1.ico"]);
                                    }
                                }
                                else
                                {
                                    // The lock check comes first, so a locked row shows lock.png
                                    // whatever its delb value.
                                    if (grid.GetData(rw.Index, "islocked").ToString() == "1")
                                    {
                                        grid.SetCellImage(rw.Index, grid.Tree.Column, imagelist.Images["lock.png"]);
                                    }
                                    else if (grid.GetData(rw.Index, "delb").ToString() == "10")
                                    {
                                        grid.SetCellImage(rw.Index, grid.Tree.Column, imagelist.Images["11.ico"]);
                                    }
                                    else
                                    {
                                        grid.SetCellImage(rw.Index, grid.Tree.Column, imagelist.Images[grid.GetData(rw.Index, "delb").ToString() + ".ico"]);
                                    }
                                }
                            }
                            else
                            {
                                // Grids without a delb column fall back to the leaf or parent icon
                                // based on child count.
                                if (rw.Node.Children == 0)
                                    grid.SetCellImage(rw.Index, grid.Tree.Column, imagelist.Images["0.ico"]);
                                else
                                    grid.SetCellImage(rw.Index, grid.Tree.Column, imagelist.Images["1.ico"]);
                            }
                        }
                    }
                    grid.Tree.NodeImageExpanded = imagelist.Images["-.ico"];
                    grid.Tree.NodeImageCollapsed = imagelist.Images["+.ico"];
                }
            }
            catch (Exception ex)
            {
                // Exceptions are shown only when a debugger is attached; otherwise they are
                // dropped, and any images already set stay.
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }


        public static void m_mthShowMsgBox(string strMsg, C1.Win.C1Ribbon.VisualStyle vs)
        {
            try
            {
                // The message form is shown modally with the given ribbon style, and the call
                // blocks until it closes.
                frmMessageBox m_objForm = new frmMessageBox();
                m_objForm.VisualStyle = vs;
                m_objForm.label1.Text = strMsg;
                m_objForm.ShowDialog();
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }

        /// <summary>
        /// Shows the same dialog with the cancel button visible, moving OK 60 pixels and cancel 5
        /// pixels to the left. It returns the dialog's result, or DialogResult.None if building or
        /// showing the form threw.
        /// </summary>
        public static DialogResult m_AskMsgBox(string strMsg, C1.Win.C1Ribbon.VisualStyle vs)
        {
            DialogResult result = DialogResult.None;

            try
            {
                frmMessageBox m_objForm = new frmMessageBox();
                m_objForm.VisualStyle = vs;
                m_objForm.btnCancel.Visible = true;
                m_objForm.btnOK.Location = new Point(m_objForm.btnOK.Location.X - 60, m_objForm.btnOK.Location.Y);
                m_objForm.btnCancel.Location = new Point(m_objForm.btnCancel.Location.X - 5, m_objForm.btnCancel.Location.Y);
                m_objForm.label1.Text = strMsg;
                result = m_objForm.ShowDialog();
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }


            }
            return result;
        }

    }

    /// <summary>
    /// Orders FileInfo objects by LastWriteTime, earliest first, for Array.Sort in GetFiles.
    /// </summary>
    public class FileComparer : IComparer
    {
        int IComparer.Compare(object o1, object o2)
        {
            FileInfo FileInfo1 = o1 as FileInfo;
            FileInfo FileInfo2 = o2 as FileInfo;

            return FileInfo1.LastWriteTime.CompareTo(FileInfo2.LastWriteTime);
        }
    }
}
