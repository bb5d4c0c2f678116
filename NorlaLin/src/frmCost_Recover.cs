/*
 * Lists backup files from the temporary-files folder under the application directory in a grid and
 * copies the checked ones back into the project folder. On load, SetHeader builds a one-row
 * header, GetPriceFile adds one tree-node row per non-empty file whose name contains '$', and
 * every data row is then checked. The recover button calls RecoverFiles, which reads each checked
 * row's name from column 1, rebuilds the source and target paths and moves the file, asking before
 * it overwrites. The select-all box sets every node's check state, and both GetPriceFile's row
 * arithmetic and RecoverFiles's loop from row 1 rely on SetHeader leaving exactly one header row.
 */
using System;
using System.Data;
using System.Windows.Forms;
using NorlaLin.PublicTools;
using System.Diagnostics;
using System.IO;

namespace NorlaLin
{
    public partial class frmCost_Recover : C1.Win.C1Ribbon.C1RibbonForm
    {
        private GridOperation  go;
        public frmCost_Recover()
        {
            InitializeComponent();
            go = new GridOperation();
        }

        public string xmid = "";
        public string gcid = "";
        private void frmCost_Recover_Load(object sender, EventArgs e)
        {
            SetHeader();
            GetPriceFile();
            // Runs after GetPriceFile so the new rows exist, and skips rows below Rows.Fixed (the
            // header); every listed file starts checked, matching the select-all box's initial
            // checked state.
            foreach (C1.Win.C1FlexGrid.Row r in c1FlexGrid1.Rows)
            {
                if (r.Index >= c1FlexGrid1.Rows.Fixed)
                {
                    // The icon is set only when the image list holds at least one image, so an
                    // empty list leaves column 1 as text only.
                    if (imageList1.Images.Count > 0) c1FlexGrid1.SetCellImage(r.Index, 1, imageList1.Images[0]);
                    c1FlexGrid1.SetCellCheck(r.Index, 0, C1.Win.C1FlexGrid.CheckEnum.Checked);
                }
            }

            // Puts the node tree in column 0, the same column whose check boxes RecoverFiles reads
            // through Node.Checked.
            this.c1FlexGrid1.Tree.Column = 0;
        }

        private void c1FlexGrid1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 获取临时文件下的定价文件
        /// </summary>
        private void GetPriceFile()
        {
            try
            {
                DirectoryInfo TheFolder = new DirectoryInfo(Path.Combine(Application.StartupPath, "临时文件"));
                FileInfo[] Files = TheFolder.GetFiles("*" + LibComputeTJB.Common.extendName);
                int tmpInt = 0;
                int RowN = 0;
                for (int i = 0; i < Files.Length; i++)
                {
                    #region 循环取出有用文件（备份文件）判断文件名是否带有“~$"，有此标志的为临时文件
                    // Names without '$' are skipped and counted in tmpInt so that the row index
                    // computed below stays contiguous.
                    if (Files[i].Name.IndexOf('$') == -1)
                    {
                        tmpInt++;
                        continue;
                    }
                    #endregion
                    string fileFullName = Files[i].Name;
                    #region 取出文件信息 文件大小 ，后缀，

                    long experimentFileBytes = Files[i].Length;
                    // Empty files are deleted from disk instead of listed, and are counted in RowN
                    // for the same reason.
                    if (experimentFileBytes == 0)
                    {
                        Files[i].Delete();
                        RowN++;
                        continue;
                    }
                    // Integer division rounds down: 1500 bytes shows as "1KB", and anything under
                    // 1024 bytes as "0KB".
                    string fileSize = (experimentFileBytes / 1024).ToString() + "KB";
                    string fileSaveTime = Files[i].LastWriteTime.ToString("yyyy-MM-dd HH:mm:ss");
                    #endregion
                    c1FlexGrid1.Rows.Add(1);
                    // i + 1 - tmpInt - RowN is the row just added, one past the header plus the
                    // files listed so far. Example: a file without '$', then an empty file, then
                    // ~$c at i = 2 gives 2 + 1 - 1 - 1 = 1, the first data row.
                    c1FlexGrid1.Rows[i + 1 - tmpInt - RowN].IsNode = true;
                    // The shown name is the segment between the first and second '$' of the name
                    // without extension, so "~$c" shows "c"; RecoverFiles rebuilds both paths from
                    // this text.
                    c1FlexGrid1.SetData(i + 1 - tmpInt - RowN, 1,
                        Path.GetFileNameWithoutExtension(fileFullName).Split('$')[1]);
                    c1FlexGrid1.SetData(i + 1 - tmpInt - RowN, 2, fileSize);
                    c1FlexGrid1.SetData(i + 1 - tmpInt - RowN, 3, fileSaveTime);
                }
            }
            catch (Exception ex)
            {
                // Outside a debugger the error is swallowed and the grid keeps the rows added
                // before it.
                if (Debugger.IsAttached)
                    MessageBox.Show(ex.StackTrace, ex.Message);

            }
        }

        private void c1Button1_Click(object sender, EventArgs e)
        {
            // The form closes even if some files were not recovered.
            RecoverFiles();
            this.Close();
        }

        private void c1Button2_Click(object sender, EventArgs e)
        {

            this.Close();
        }

        /// <summary>
        /// 恢复文件
        /// </summary>
        private void RecoverFiles()
        {
            try
            {
                string tmpPath = Application.StartupPath + "\\临时文件\\";
                string prjPath = Application.StartupPath + "\\我的工程文件\\";
                System.Data.DataTable dt = new DataTable();
                string sql = "select nr from Cost_sd_set where code='path'";
                LibComputeTJB.Common.m_lngGetDataBySQL(3, sql, out dt);
                // A non-empty nr in the first result row replaces the default project folder; a
                // backslash is appended because file names are concatenated straight onto it.
                if (dt.Rows.Count > 0 && dt.Rows[0][0] != null && dt.Rows[0][0].ToString() != "")//如果没有配置路径则取默认值
                {
                    prjPath = dt.Rows[0][0].ToString() + "\\";
                }

                // Starts at 1 to skip the header row made by SetHeader.
                for (int i = 1; i < c1FlexGrid1.Rows.Count; i++)
                {
                    if (c1FlexGrid1.Rows[i].Node.Checked == C1.Win.C1FlexGrid.CheckEnum.Checked)
                    {

                        string prjpath = prjPath;
                        // The source is taken to be "~$" + shown name + extension; a listed file
                        // named otherwise, such as "x$y", maps to "~$y" and is skipped by the
                        // Exists checks.
                        string filefullName = tmpPath + "~$" + c1FlexGrid1.GetData(i, 1).ToString() + LibComputeTJB.Common.extendName;
                        string aimPath = prjpath + c1FlexGrid1.GetData(i, 1).ToString() + LibComputeTJB.Common.extendName;

                        if (System.IO.File.Exists(aimPath))//如果目标位置存在此文件
                        {
                            // Only an OK answer overwrites; any other answer leaves both files
                            // untouched.
                            if (CommonFunction.m_AskMsgBox("文件《" + c1FlexGrid1.GetData(i, 1).ToString() + "》已存在，恢复文件将覆盖原有文件，是否继续？", this.VisualStyle) == DialogResult.OK)
                            {
                                if (System.IO.File.Exists(filefullName))
                                {
                                    // This inner catch reports a failure for one file and lets the
                                    // loop go on with the rest.
                                    try
                                    {
                                        System.IO.File.Copy(filefullName, aimPath, true);
                                        // Delete runs only after Copy succeeded, so a failed copy
                                        // keeps the backup.
                                        System.IO.File.Delete(filefullName);
                                    }
                                    catch (Exception ex)
                                    {
                                        if (Debugger.IsAttached)
                                            MessageBox.Show(ex.StackTrace, ex.Message);
                                        else
                                            MessageBox.Show(ex.Message);
                                    }
                                }
                            }
                        }
                        else if (System.IO.File.Exists(filefullName))
                        {
                            // With no existing target the move happens without asking; an
                            // exception here reaches the outer handler and stops the remaining
                            // rows.
                            System.IO.File.Copy(filefullName, aimPath, true);
                            System.IO.File.Delete(filefullName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                    MessageBox.Show(ex.StackTrace, ex.Message);
                else
                    MessageBox.Show(ex.Message);
            }
        }

        private void DeleteFiles()
        {
        }


        private void c1CheckBox2_CheckedChanged(object sender, EventArgs e)
        {
            if (c1CheckBox2.Checked)
            {
                // Every data row was made a node in GetPriceFile, so Nodes covers all listed
                // files; this replaces any checks the user set one by one.
                foreach (C1.Win.C1FlexGrid.Node n in c1FlexGrid1.Nodes)
                {
                    n.Checked = C1.Win.C1FlexGrid.CheckEnum.Checked;
                }

            }
            else
            {
                foreach (C1.Win.C1FlexGrid.Node n in c1FlexGrid1.Nodes)
                {
                    n.Checked = C1.Win.C1FlexGrid.CheckEnum.Unchecked;
                }
            }
        }

        private void SetHeader()
        {
            // Rows.Count = 1 below trims the grid back to just the header row, so GetPriceFile's
            // first added row has index 1.
            c1FlexGrid1.Rows.Add(1);

            c1FlexGrid1.Rows.Fixed = 1;
            c1FlexGrid1.Rows.Count = 1;
            c1FlexGrid1.Cols.Count = 5;
            c1FlexGrid1.Cols.Fixed = 5;
            c1FlexGrid1.Rows[0].Height = 30;
            c1FlexGrid1.SetData(0, 0, "");
            // A bool data type makes column 0 show check boxes, which Load and the node checks
            // use.
            c1FlexGrid1.Cols[0].DataType = typeof(bool);
            c1FlexGrid1.Cols[0].Width = 30;
            c1FlexGrid1.SetData(0, 1, "文件名称");
            c1FlexGrid1.Cols[1].Width = 200;
            c1FlexGrid1.Cols[1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            c1FlexGrid1.SetData(0, 2, "大小");
            c1FlexGrid1.Cols[2].Width = 50;
            c1FlexGrid1.SetData(0, 3, "最后修改时间");
            c1FlexGrid1.Cols[3].Width = 130;
            c1FlexGrid1.Cols[3].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            c1FlexGrid1.SetData(0, 4, "备注");
            c1FlexGrid1.Cols[4].Width = 90;
            c1FlexGrid1.Cols[4].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            c1FlexGrid1.Styles.Fixed.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            c1FlexGrid1.Styles.Fixed.WordWrap = true;
        }

    }
}
