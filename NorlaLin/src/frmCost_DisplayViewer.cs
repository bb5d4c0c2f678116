/*
 * Hosts the Grid++ report designer control in a ribbon form and keeps one GridppReport object
 * bound to it. AttachReport fills that report from a string or a file and records the database key
 * nid. The designer's open and save events are routed to file dialogs, while closing with unsaved
 * changes can write the report text back to table cost_tj_bb. The close save converts Tag to a
 * byte database index, so the owner must set Tag and call AttachReport before the form closes, and
 * set m_strVisualStyle before it loads.
 */
using System;
using System.Windows.Forms;
using grproLib;
using LibComputeTJB;
using NorlaLin.PublicTools;
using C1.Win.C1Ribbon;

namespace NorlaLin
{
    /// <summary>
    /// 报表设计窗体
    /// </summary>
    public class frmCost_DisplayViewer : C1RibbonForm
    {
        private SaveFileDialog saveFileDialog1;
        private OpenFileDialog openFileDialog1;
        private AxgrdesLib.AxGRDesigner axGRDesigner1;
        /// <summary>
        /// Optional callback run after the report is saved to the database on close, so the owner
        /// can refresh its view.
        /// </summary>
        public ReflashHander reflash;
        private GridppReport Report = new grproLib.GridppReportClass();
        private string path = "";                           // 查找报表的相对路径（事先约定好）
        private string connectString = "";
        private string xdlj = "";
        public string m_strVisualStyle = "";
        public frmCost_DisplayViewer(string strpath)
        {
            InitializeComponent();
            mfo = new MainformOpr();
            connectString = strpath;
        }
        /// <summary>
        /// 载入报表到设计器
        /// </summary>
        /// <param name="Report1">空报表，可以为null</param>
        /// <param name="path1">报表文件相对路径，xml或者grf文件（相对主程序）</param>
        /// <param name="nid1">数据库报表记录的主键</param>
        /// <param name="xdpath">最相对路径</param>
        public void AttachReport(GridppReport Report1, string path1, int nid1, string xdpath)
        {
            // path赋值
            path = path1;
            nid = nid1;
            xdlj = xdpath;
            try
            {
                // A non-empty xdpath is passed to LoadFromVariant as the report itself rather than
                // opened as a file, and path1 is then only kept in path.
                if (false == string.IsNullOrEmpty(xdpath))
                {
                    Report.LoadFromVariant(xdpath);
                }
                else
                {
                    // GetFullPath resolves path1 against the current directory. If no file is
                    // there, path becomes StartupPath with path1 appended by plain concatenation,
                    // so path1 needs a leading backslash, e.g. \reports\a.grf.
                    string tempPath = "";
                    // getfullpath 相对路径给定为绝对路径
                    if (System.IO.File.Exists(System.IO.Path.GetFullPath(path1)))                                   // 寻找到
                    {
                        tempPath = path;                                                // 等待读取
                    }
                    else                                                                // 找不到
                    {
                        // 改为相对于主程序路径
                        tempPath = path;
                        path = Application.StartupPath + tempPath;
                    }

                    // When neither location holds a file, Report keeps its current content and the
                    // designer is still bound and reloaded.
                    if (System.IO.File.Exists(path))
                    {
                        Report.LoadFromFile(path);
                    }
                }
                axGRDesigner1.Report = Report;
                axGRDesigner1.Reload();
            }
            catch (Exception ex)
            {
                // Load errors are reported only under a debugger; otherwise the form stays open
                // with whatever report it had.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }
        public delegate void ReflashHander();
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCost_DisplayViewer));
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.axGRDesigner1 = new AxgrdesLib.AxGRDesigner();
            ((System.ComponentModel.ISupportInitialize)(this.axGRDesigner1)).BeginInit();
            this.SuspendLayout();
            // 
            // axGRDesigner1
            // 
            this.axGRDesigner1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axGRDesigner1.Enabled = true;
            this.axGRDesigner1.Location = new System.Drawing.Point(0, 0);
            this.axGRDesigner1.Name = "axGRDesigner1";
            this.axGRDesigner1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axGRDesigner1.OcxState")));
            this.axGRDesigner1.Size = new System.Drawing.Size(674, 504);
            this.axGRDesigner1.TabIndex = 0;
            this.axGRDesigner1.UseWaitCursor = true;
            this.axGRDesigner1.OpenReport += new System.EventHandler(this.axGRDesigner1_OpenReport);
            this.axGRDesigner1.SaveReport += new System.EventHandler(this.axGRDesigner1_SaveReport);
            // 
            // frmCost_DisplayViewer
            // 
            this.ClientSize = new System.Drawing.Size(674, 504);
            this.Controls.Add(this.axGRDesigner1);
            this.Name = "frmCost_DisplayViewer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "报表设计";
            this.Load += new System.EventHandler(this.frmCost_DisplayViewer_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmCost_DisplayViewer_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.axGRDesigner1)).EndInit();
            this.ResumeLayout(false);

        }

        private void btn_Open_Click(object sender, EventArgs e)
        {
            openFileDialog1.Filter = "报表文件|*.grf";
            openFileDialog1.FileName = "";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                Report.LoadFromFile(openFileDialog1.FileName);
                axGRDesigner1.Reload();
            }
        }
        private void btn_Save_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.FileName != "")
            {
                axGRDesigner1.Post();
                Report.SaveToFile(openFileDialog1.FileName);
                if (null != reflash)
                {
                    reflash();
                }
            }
            else
            {
                axGRDesigner1.Post();
                Report.SaveToFile(path);
                if (null != reflash)
                {
                    reflash();
                }
            }
        }
        private void btn_Saveas_Click(object sender, EventArgs e)
        {
            saveFileDialog1.FileName = openFileDialog1.FileName;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                axGRDesigner1.Post();
                Report.SaveToFile(saveFileDialog1.FileName);
            }
        }
        private void axGRDesigner1_OpenReport(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                Report.LoadFromFile(openFileDialog1.FileName);
                axGRDesigner1.Report = Report;
                axGRDesigner1.Reload();
            }
            // DefaultAction is cleared whether or not a file was picked.
            axGRDesigner1.DefaultAction = false;
        }
        private void axGRDesigner1_SaveReport(object sender, EventArgs e)
        {
            bool result = true;
            saveFileDialog1.FileName = openFileDialog1.FileName;
            saveFileDialog1.Filter = "报表文件|*.sgbb";
            saveFileDialog1.FilterIndex = 1;
            saveFileDialog1.RestoreDirectory = true;
            saveFileDialog1.InitialDirectory = Application.StartupPath + "\\报表模板\\";
            // The file name is seeded from the last file opened through openFileDialog1, so the
            // save dialog appears only when none was opened; cancelling it leaves result false and
            // nothing is saved.
            if (saveFileDialog1.FileName == "") result = (saveFileDialog1.ShowDialog() == DialogResult.OK);
            if (result)
            {
                // Post is called before the report is written, as in every save path of this form.
                axGRDesigner1.Post();
                Report.SaveToFile(saveFileDialog1.FileName);
            }
            axGRDesigner1.DefaultAction = false;
        }
        private void frmCost_DisplayViewer_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (axGRDesigner1.Dirty)
            {

                // The answer is compared by its DialogResult name: Yes saves to the database,
                // Cancel keeps the form open, and No closes without saving.
                string strCloseNotic = System.Windows.Forms.MessageBox.Show("是否保存当前报表文件？", "保存提示", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information).ToString();
                if (strCloseNotic == "Yes")
                {
                    axGRDesigner1.Post();

                    // 保存到库中
                    string strFr3 = Report.SaveToStr().ToString();
                    // The report text is embedded in a quoted SQL literal, so its single quotes
                    // are doubled first; nid selects the row written and stays 0 if AttachReport
                    // was never called.
                    strFr3 = strFr3.Replace("'", "''");
                    string strSql = "";
                    strSql = string.Format("update cost_tj_bb set nr='{0}' where nid='{1}'", strFr3.ToString(), nid);
                    LibComputeTJB.Common.m_lngEditDataBySQL(Convert.ToByte(this.Tag), strSql);

                    if (reflash != null)
                    {
                        reflash();
                    }
                }
                if (strCloseNotic == "Cancel")
                {
                    e.Cancel = true;
                }
            }
        }

        private void frmCost_DisplayViewer_Load(object sender, EventArgs e)
        {

            // m_strVisualStyle is read only here, so it must be set before the form loads.
            CommonFunction.m_mthSetVisualStyle(this, m_strVisualStyle);
        }

        #region 修改保存报表用
        MainformOpr mfo;
        GridOperation go;
        C1.Win.C1FlexGrid.C1FlexGrid cg;

        int nid = 0;
        #endregion
    }
}
