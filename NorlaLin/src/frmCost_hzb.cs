/*
 * Backs a two-tab summary-table form: both grids show the Cost_tj_hzb rows for the current xmid
 * and gcid, the first as a read-mostly preview with file attachments and the second as the editing
 * view with row insert, delete, move, save and load. Each grid keeps the database row id in its
 * last column, and every handler reads that cell to build its SQL. An edit is saved through
 * GridOperation, the totals are recomputed through ComputeTJB, and then both grids are refreshed
 * and their number formats are reapplied. Attachments are stored as blobs in Cost_tj_doc rows with
 * nrlb=5, and the row's ico column is updated to match. Tag must hold the database index byte
 * before Load or OutLoad runs, because both read it and the handlers use that cached value.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;

using System.IO;
using System.Data.OleDb;
using LibComputeTJB;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    public partial class frmCost_hzb : C1.Win.C1Ribbon.C1RibbonForm, PublicInterfaceDkJc, PublicInterface
    {
        /// <summary>
        /// Project and sub-project keys, concatenated unquoted or quoted into every SQL filter, so
        /// they must hold values the database accepts in those positions.
        /// </summary>
        public string xmid = "";
        public string gcid = "";
        /// <summary>
        /// Written as the tname of each new row and used as the report tname in Read.
        /// </summary>
        public string m_strFilter = "hzb";
        public string m_strVisualStyle = "";
        /// <summary>
        /// Project ids passed to the summary computation; Load falls back to a one-element array
        /// holding xmid when the caller leaves it null.
        /// </summary>
        public string[] strXmidArr;
        public GridOperation go;
        /// <summary>
        /// Cell text captured by c1FlexGrid2_StartEdit so that c1FlexGrid2_AfterEdit can skip
        /// saving when the value did not change.
        /// </summary>
        private string strOld;
        public ComputeTJB ct;
        /// <summary>
        /// Database index cached from Tag by Load or OutLoad; handlers that run before either of
        /// them still see 0.
        /// </summary>
        private byte m_bytDbIndex;
        public string Tname = "";
        public string Zhlb = "";
        /// <summary>
        /// Bare file name (no directory) set by GetFileInfo and then read by InsertFileData as the
        /// attachment title.
        /// </summary>
        private string fileName;
        /// <summary>
        /// Attachment bytes last read by exportFj_Click and written out only if the user confirms
        /// the save dialog.
        /// </summary>
        private byte[] files;

        /// <summary>
        /// Builds the designer controls and the grid helper; any exception is shown only under a
        /// debugger, and go stays null if InitializeComponent throws first.
        /// </summary>
        public frmCost_hzb()
        {
            try
            {
                InitializeComponent();
                go = new GridOperation();
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                    MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }
        /// <summary>
        /// 汇总附件
        /// </summary>
        #region

        /// <summary>
    /// 添加附件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void addFj_Click(object sender, EventArgs e)
    {
            //当有附件时，提示是否替换！！！
        try
        {
            // Looks for an existing nrlb=5 document for the current row; a found row switches the
            // later write from insert to update.
            DataTable dt = new DataTable();
            //获取当前行id
            string m_lngBQSJid = this.c1FlexGrid1.GetData(c1FlexGrid1.Row, c1FlexGrid1.Cols.Count - 1).ToString();
            //检查是否已经包含附件
            string strSQL = "select  title,ole from Cost_tj_doc where id= " + m_lngBQSJid + " and nrlb=5";
            Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag), strSQL, out dt);
            if (dt.Rows.Count > 0)
            {
                // Replacing needs the user's OK; Cancel leaves the stored attachment and the row
                // icon as they were.
                DialogResult mr = MessageBox.Show("提示！是否替换当前附件", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (mr == DialogResult.OK)
                {
                    openFileDialog1.InitialDirectory = System.Windows.Forms.Application.StartupPath;
                    openFileDialog1.Filter = "所有文件(*.*)|*.*";
                    openFileDialog1.FileName = "";
                    if (openFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        // GetFileInfo must run before InsertFileData because InsertFileData takes
                        // the title from the fileName field it sets.
                        this.GetFileInfo(openFileDialog1.FileName);
                        this.InsertFileData(Common.strDBPath[int.Parse(this.Tag.ToString())], openFileDialog1.FileName, true);
                        // After the blob is written, the row's ico is set to 'pic.png' and the row
                        // is redrawn from the database so the grid shows the attachment.
                        strSQL = "update Cost_tj_hzb set ico='pic.png' where id=" + m_lngBQSJid;
                        Common.m_lngEditDataBySQL(System.Convert.ToByte(this.Tag), strSQL);
                        this.go.m_mthShowRow(Convert.ToByte(this.Tag), this.c1FlexGrid1, this.c1FlexGrid1.Row.ToString(), m_lngBQSJid);
                    }
                }
            }
            else
            {
                // No attachment yet: the same pick-and-store steps run, but InsertFileData gets
                // false so it inserts a new Cost_tj_doc row.
                openFileDialog1.InitialDirectory = System.Windows.Forms.Application.StartupPath;
                openFileDialog1.Filter = "所有文件(*.*)|*.*";
                openFileDialog1.FileName = "";
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    this.GetFileInfo(openFileDialog1.FileName);
                    this.InsertFileData(Common.strDBPath[int.Parse(this.Tag.ToString())], openFileDialog1.FileName, false);
                    strSQL = "update Cost_tj_hzb set ico='pic.png' where id=" + m_lngBQSJid;
                    Common.m_lngEditDataBySQL(System.Convert.ToByte(this.Tag), strSQL);
                    this.go.m_mthShowRow(Convert.ToByte(this.Tag), this.c1FlexGrid1, this.c1FlexGrid1.Row.ToString(), m_lngBQSJid);
                }
            }
        }
        catch (Exception ex)
        {
            if (Debugger.IsAttached)
                MessageBox.Show(ex.StackTrace, ex.Message);
        }
    }
    /// <summary>
    /// 查看附件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>

     private string lsFileName;
    /// <summary>
    /// Writes the current row's attachment into a 临时文档 folder under the startup path and hands it
    /// to Process.Start to open.
    /// </summary>
    private void lookFj_Click(object sender, EventArgs e)
    {
        string sFilePath = Application.StartupPath + "\\临时文档\\";
        if (!Directory.Exists(sFilePath)) Directory.CreateDirectory(sFilePath);
        // Reset before SaveFile so that, when no attachment or title exists, File.Exists(null) is
        // false and nothing is opened.
        lsFileName = null;
        SaveFile(sFilePath);
        if (File.Exists(lsFileName))
        {
            try
            {
            System.Diagnostics.Process.Start(lsFileName);
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                    MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }
    }

    //保存文件
    private void SaveFile(string filePath)
    {
        // Reads the title and blob of the current row's nrlb=5 document and writes the blob to
        // filePath plus the title, replacing any file with that name.
        DataTable dt = new DataTable();
             //获取当前行id
        int m_lngBQSJid = int.Parse(this.c1FlexGrid1.GetData(c1FlexGrid1.Row, c1FlexGrid1.Cols.Count - 1).ToString());
        string strsql = "select  title,ole from Cost_tj_doc where id= " + m_lngBQSJid + " and nrlb=5";
        Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag), strsql, out dt);
        if (dt.Rows.Count > 0)
        {
            // Column 1 is the ole blob; the cast throws if that cell is DBNull.
            byte[] buffer = (byte[])dt.Rows[0][1];
            if (dt.Rows[0][0] != null && dt.Rows[0][0].ToString()!="")
            {
                // Only the name part of the stored title is kept; an empty result ends the method
                // without writing.
                string title = Path.GetFileName(dt.Rows[0][0].ToString());
                if (title == "")
                    return;
                // Both paths are resolved to full form, and the write happens only when the target
                // starts with the folder path, so the file always lands inside filePath.
                string fullBase = Path.GetFullPath(filePath);
                string fullTarget = Path.GetFullPath(Path.Combine(filePath, title));
                if (!fullTarget.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase))
                    return;
                // filePath is expected to end with a separator, as lookFj_Click passes it, because
                // the name is appended by plain concatenation.
                lsFileName = filePath + title;

                BinaryWriter bw = new BinaryWriter(File.Open(lsFileName, FileMode.Create));
                bw.Write(buffer);
                bw.Close();
            }
        }
    }

    //删除附件
    private void delFj_Click(object sender, EventArgs e)
    {
        // Deletes the current row's nrlb=5 document after a Yes/No prompt.
        try
        {
            if (MessageBox.Show("提示!是否删除当前附件!","提示",MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                string m_lngBQSJid = this.c1FlexGrid1.GetData(c1FlexGrid1.Row, c1FlexGrid1.Cols.Count - 1).ToString();
                string strSQL = "delete from  Cost_tj_doc where id=" + m_lngBQSJid + " and nrlb=5";
                long lngReturn = Common.m_lngEditDataBySQL(System.Convert.ToByte(this.Tag), strSQL);
                // The icon reset and row redraw run only when the delete reports exactly 1
                // affected row; otherwise the grid is left unchanged.
                if (lngReturn == 1)
                {
                    strSQL = "update Cost_tj_hzb set ico='3' where id= " + m_lngBQSJid;
                Common.m_lngEditDataBySQL(System.Convert.ToByte(this.Tag), strSQL);
                //ico=3表示没有附件 
                this.go.m_mthShowRow(System.Convert.ToByte(this.Tag), this.c1FlexGrid1, this.c1FlexGrid1.Row.ToString(), m_lngBQSJid);
                }
            }
        }
        catch (Exception ex)
        {
            if (Debugger.IsAttached)
                MessageBox.Show(ex.StackTrace, ex.Message);
        }
    }

    //导出附件
    private void exportFj_Click(object sender, EventArgs e)
    {
        // Saves the current row's attachment to a user-chosen file, offering the stored extension
        // as the only filter.
        string name = string.Empty;
        DataTable dt = new DataTable();
         //获取当前行id
        int m_lngBQSJid = int.Parse(this.c1FlexGrid1.GetData(c1FlexGrid1.Row, c1FlexGrid1.Cols.Count - 1).ToString());
        //检查是否已经包含附件
        string strSQL = "select  title,ole,wjh from Cost_tj_doc where id= " + m_lngBQSJid + " and nrlb=5";
        Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag), strSQL, out dt);
        //获取文件名
        if (dt.Rows.Count > 0)
        {
            if (dt.Rows[0][0] != null)
            {
                // Splits the stored title on dots: "a.b.xlsx" gives filter "(*.xlsx)|*.xlsx" and
                // default name "ab", since the dots between the other parts are dropped.
                string[] nstr = dt.Rows[0][0].ToString().Split(new char[1] { '.' });
                saveFileDialog1.Filter = "(*." + nstr[nstr.Length - 1] + ")|*." + nstr[nstr.Length - 1];
                for (int i = 0; i < nstr.Length - 1; i++)
                    name += nstr[i];

                files = (byte[])dt.Rows[0][1];
            }
        }
        else
        {
            // No nrlb=5 row for this id: warns and returns before the dialog opens.
            MessageBox.Show("不存在附件！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
        }
        saveFileDialog1.FileName = name;
        if (saveFileDialog1.ShowDialog() == DialogResult.OK)
        {
            if (files != null)
                File.WriteAllBytes(saveFileDialog1.FileName, files);
        }
    }

    /// <summary>
    /// 打开欲操作附件的文件
    /// </summary>
    /// <param name="fullFileName"></param>
    private void GetFileInfo(string fullFileName)
    {
        // Keeps only the file's Name (with extension, without directory) in fileName for the next
        // InsertFileData call.
        FileInfo file = new FileInfo(fullFileName);
        fileName = file.Name;
    }
    /// <summary>
    /// 将文件保存到数据库
    /// </summary>
    /// <param name="connectString"></param>
    /// <param name="fullFileName"></param>
    private void InsertFileData(string connectString, string fullFileName,bool isupdate)
    {

        // Reads the whole file into memory and stores it in Cost_tj_doc for the grid's current
        // row, either overwriting the existing nrlb=5 row or inserting one.
        MainformOpr opr = new MainformOpr();

        string strSQL = null;

        //写入数据库
        FileStream fstr = new FileStream(fullFileName, FileMode.Open, FileAccess.Read);//要写入数据库的文件
        BinaryReader br = new BinaryReader(fstr);
        // The cast to int limits the buffer to files shorter than int.MaxValue bytes.
        byte[] buffer = br.ReadBytes((int)fstr.Length);//把文件读到缓冲区
        fstr.Close();
           // The row id comes from the grid's current row at write time, so the selection must not
           // change between the file dialog and this call.
           int tablebm = int.Parse(this.c1FlexGrid1.GetData(c1FlexGrid1.Row, c1FlexGrid1.Cols.Count - 1).ToString());
        // Doubles single quotes for the SQL string literal: O'Neil.doc becomes O''Neil.doc; a null
        // fileName turns into the text null inside the quotes.
        string safeFileName = fileName == null ? null : fileName.Replace("'", "''");
        if (isupdate)
        {
            // The file bytes go in through the single ? placeholder. This update matches only the
            // nrlb=5 Cost_tj_doc row with this id.
            strSQL = "update Cost_tj_doc set ole=?,title='" + safeFileName + "'  where id=" + tablebm + " and nrlb=5";
        }
        else
        {
            // The new row takes this form's xmid and gcid and binds the file bytes to the ?
            // placeholder, with nrlb fixed at 5.
            strSQL = "insert into Cost_tj_doc(id,xmid,gcid,title,ole,nrlb) values(" + tablebm
             + "," + this.xmid + "," + this.gcid + ",'" + safeFileName + "',?,5)";
        }
        opr.m_lngInsertFileData(connectString, buffer, strSQL);

    }
    #endregion
        /// <summary>
        /// Applies the visual style, fills in strXmidArr, caches the database index, then loads
        /// titles and data for both grids from Cost_tj_hzb filtered by xmid and gcid.
        /// </summary>
        private void frmCost_hzb_Load(object sender, EventArgs e)
        {
            NorlaLin.PublicTools.CommonFunction.m_mthSetVisualStyle(this, m_strVisualStyle);

            if (strXmidArr == null)
                strXmidArr = new string[] { this.xmid, };
            // Cached before any grid call; every later handler passes m_bytDbIndex instead of
            // reparsing Tag.
            m_bytDbIndex = System.Convert.ToByte(this.Tag);
            ct = new ComputeTJB();
            ct.xmid = this.xmid;
            ct.gcid = this.gcid;
            string strTabName = "Cost_tj_hzb";
            //设置第一个grid的表头
            go.m_mthSetTableTitle(m_bytDbIndex, "-1", c1FlexGrid1, strTabName);
            //设置第一个grid的数据
            go.m_mthLoadGridData(m_bytDbIndex, c1FlexGrid1, "xmid = " + this.xmid + " and gcid = " + this.gcid, 0, 1, false);
            //设置第二个grid的表头
            go.m_mthSetTableTitle(m_bytDbIndex, "-2", c1FlexGrid2, strTabName);
            //设置第二个grid的数据
            go.m_mthLoadGridData(m_bytDbIndex, c1FlexGrid2, "xmid = " + this.xmid + " and gcid = " + this.gcid, 0, 1, false);
            // Formats are reapplied after loading so the amount columns of grid 1 follow the
            // current decimal setting.
            m_mthRefreshData(Common.m_intHzbType);
            // Switching to the preview tab raises SelectedIndexChanged when the index actually
            // changes, which reloads both grids again.
            this.c1DockingTab1.SelectedIndex = 0;
        }
        /// <summary>
        /// Reload entry for callers outside the form: the same steps as Load, without the visual
        /// style or the strXmidArr default, so strXmidArr keeps whatever the caller set.
        /// </summary>
        public void OutLoad()
        {
            m_bytDbIndex = System.Convert.ToByte(this.Tag);
            ct = new ComputeTJB();
            ct.xmid = this.xmid;
            ct.gcid = this.gcid;
            string strTabName = "Cost_tj_hzb";
            //设置第一个grid的表头
            go.m_mthSetTableTitle(m_bytDbIndex, "-1", c1FlexGrid1, strTabName);
            //设置第一个grid的数据
            go.m_mthLoadGridData(m_bytDbIndex, c1FlexGrid1, "xmid = " + this.xmid + " and gcid = " + this.gcid, 0, 1, false);
            //设置第二个grid的表头
            go.m_mthSetTableTitle(m_bytDbIndex, "-2", c1FlexGrid2, strTabName);
            //设置第二个grid的数据
            go.m_mthLoadGridData(m_bytDbIndex, c1FlexGrid2, "xmid = " + this.xmid + " and gcid = " + this.gcid, 0, 1, false);
            m_mthRefreshData(Common.m_intHzbType);
            this.c1DockingTab1.SelectedIndex = 0;
        }

        /// <summary>
        /// Saves only when the text differs from strOld captured in StartEdit; re-entering the same
        /// value causes no save or recompute.
        /// </summary>
        private void c1FlexGrid2_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            string strValue = this.c1FlexGrid2.GetData(e.Row, e.Col).ToString();
            if (strValue != strOld)
            {
                m_mthEditHzb(c1FlexGrid2, strValue);
            }
        }
        /// <summary>
        /// Shared save path for both grids; it works on ColSel and RowSel, the current selection,
        /// not on the row and column of the edit event.
        /// </summary>
        private void m_mthEditHzb(C1.Win.C1FlexGrid.C1FlexGrid grid,string strValue)
        {
            try
            {
                // Checkbox columns come back as "True"/"False" and are stored as 1/0; any other
                // text in these columns becomes 0.
                if (grid.Cols[grid.ColSel].Name == "isdy" || grid.Cols[grid.ColSel].Name == "ishj")
                    strValue = strValue == "True" ? "1" : "0";
                go.m_intSaveEdit("", m_bytDbIndex, grid, grid.ColSel.ToString(), grid.RowSel, strValue);
                // Setting ishj to 1 on one row clears ishj on every other row of the same xmid and
                // gcid, so this path leaves at most one such row.
                if (grid.Cols[grid.ColSel].Name == "ishj")
                    if (strValue == "1")
                    {
                        string m_lngBQSJid = grid.GetData(grid.Row, grid.Cols.Count - 1).ToString();
                        string strSQL = "update cost_tj_hzb set ishj = 0 where id <> '" + m_lngBQSJid + "' and xmid = '" + this.xmid + "' and gcid = '" + this.gcid + "'";
                        Common.m_lngEditDataBySQL(m_bytDbIndex, strSQL);
                    }
                // Recompute must follow the save so that the refreshed column values in both grids
                // show the new totals.
                ct.m_mthComputeHzb(m_bytDbIndex, strXmidArr);
                go.m_mthRefreshColsValue("",m_bytDbIndex,c1FlexGrid1);
                go.m_mthRefreshColsValue("",m_bytDbIndex,c1FlexGrid2);
                m_mthRefreshData(Common.m_intHzbType);
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                    MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }
        /// <summary>
        /// Remembers the cell's text before editing; a null cell is stored as the empty string so
        /// the later comparison works.
        /// </summary>
        private void c1FlexGrid2_StartEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (e.Row > this.c1FlexGrid2.Rows.Count)
                return;
            this.strOld = this.c1FlexGrid2.GetData(e.Row, e.Col) == null ? "" : this.c1FlexGrid2.GetData(e.Row, e.Col).ToString();
        }

        private void c1DockingTab1_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_mthRefresh();
        }

        /// <summary>
        /// Reloads both grids from the database and reapplies formats; also used as the callback
        /// for the column-settings dialog.
        /// </summary>
        private void m_mthRefresh()
        {
            go.m_mthLoadGridData(m_bytDbIndex, c1FlexGrid1, "xmid = " + this.xmid + " and gcid = " + this.gcid, 0, 1, false);
            go.m_mthLoadGridData(m_bytDbIndex, c1FlexGrid2, "xmid = " + this.xmid + " and gcid = " + this.gcid, 0, 1, false);
            m_mthRefreshData(Common.m_intHzbType);
        }

        private void tsmiAddRow_Click(object sender, EventArgs e)
        {
            try
            {
                // Default column values for a new row: linked to this project and sub-project,
                // tname from m_strFilter, isdy on and ishj off.
                string values = "fyid =0,xmid = '" + this.xmid + "',gcid = '" + this.gcid + "',tname = '" + m_strFilter + "',isdy = 1,ishj = 0";
                // Targets grid 1 only while it has focus; in every other case, including calls
                // through AddRow2, the row goes into grid 2.
                if (this.c1FlexGrid1.Focused)
                {
                    go.m_intAddRow(this.c1FlexGrid1, c1FlexGrid1.Row, 0, m_bytDbIndex, values);
                }
                else
                {
                    go.m_intAddRow(this.c1FlexGrid2, c1FlexGrid2.Row, 0, m_bytDbIndex, values);
                }
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                    MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }

        /// <summary>
        /// Same as tsmiAddRow_Click but passes 1 instead of 0, the mode used by the 添加下级 menu item.
        /// </summary>
        private void tsmiAddSubRow_Click(object sender, EventArgs e)
        {
            string values = "fyid =0,xmid = '" + this.xmid + "',gcid = '" + this.gcid + "',tname = '" + m_strFilter + "',isdy = 1,ishj = 0";
            if (this.c1FlexGrid1.Focused)
            {
                go.m_intAddRow(this.c1FlexGrid1, c1FlexGrid1.Row, 1, m_bytDbIndex, values);
            }
            else
            {
                go.m_intAddRow(this.c1FlexGrid2, c1FlexGrid2.Row, 1, m_bytDbIndex, values);
            }
        }

        /// <summary>
        /// Deletes the current row of the focused grid, or of grid 2 otherwise; fixed header rows
        /// and rows with no id in the last column are ignored.
        /// </summary>
        private void tsmiDeleteRow_Click(object sender, EventArgs e)
        {
            if (this.c1FlexGrid1.Focused)
            {
                if (this.c1FlexGrid1.Row < this.c1FlexGrid1.Rows.Fixed)
                    return;

                if (this.c1FlexGrid1.GetData(c1FlexGrid1.Row, c1FlexGrid1.Cols.Count - 1) == null)
                    return;

                go.m_intDelRow(this.c1FlexGrid1, m_bytDbIndex, "", 2);
            }
            else
            {
                if (this.c1FlexGrid2.Row < this.c1FlexGrid2.Rows.Fixed)
                    return;

                if (this.c1FlexGrid2.GetData(c1FlexGrid2.Row, c1FlexGrid2.Cols.Count - 1) == null)
                    return;

                go.m_intDelRow(this.c1FlexGrid2, m_bytDbIndex, "", 2);
            }
        }

        private void c1DockingTabPage2_MouseClick(object sender, MouseEventArgs e)
        {

        }

        private void c1DockingTabPage1_MouseClick(object sender, MouseEventArgs e)
        {

        }
        //费率建设增加
        public void fz_dklx()
        {
            // Opens the rate dialog only when the islrjs setting of this project reads exactly 是;
            // a missing setting leaves the string empty and nothing opens.
            string str_islrjs = "";
            Common.m_lngGetStringBySQL(System.Convert.ToByte(this.Tag), "select nr from cost_tj_set where xmid='" + xmid + "' and xmid='" + xmid + "' and code='islrjs'", ref str_islrjs);
            if (str_islrjs == "是")
            {
                frmCost_JsRate frmCost_JsRate = new frmCost_JsRate();
                frmCost_JsRate.Tag = this.Tag;
                frmCost_JsRate.xmid = this.xmid;
                frmCost_JsRate.gcid = this.gcid;
                // When the dialog reports back, m_mthRefresh1 recomputes and refreshes grid 1.
                frmCost_JsRate.ReturnFyb1 += new ReturnsFybData1(m_mthRefresh1);
                frmCost_JsRate.m_strVisualStyle = this.VisualStyle.ToString();
                frmCost_JsRate.ShowDialog();
            }
        }

        //计次衍生费率功能
        public void fz_jcybf()
        {
            // Always opens the dialog, modally; its ReturnFyb callback runs the same recompute as
            // the rate dialog.
            frmCost_JcJs frmCost_JcJs = new frmCost_JcJs();
            frmCost_JcJs.Tag = this.Tag;
            frmCost_JcJs.xmid = this.xmid;
            frmCost_JcJs.gcid = this.gcid;
            frmCost_JcJs.ReturnFyb += new ReturnsFybData(m_mthRefresh1);
            frmCost_JcJs.ShowDialog();
        }

        /// <summary>
        /// Recomputes the summary and refreshes column values of grid 1 only; grid 2 is left with
        /// its loaded values.
        /// </summary>
        private void m_mthRefresh1()
        {
            ct.m_mthComputeHzb(m_bytDbIndex, strXmidArr);
            go.m_mthRefreshColsValue("", m_bytDbIndex, c1FlexGrid1);
            m_mthRefreshData(Common.m_intHzbType);

        }

        /// <summary>
        /// Recomputes all totals through the parent frmCost_tj and refreshes both grids when the
        /// computation reports more than zero changes.
        /// </summary>
        public void ComputeTotal(bool blnSelf)
        {
            try
            {
                // A pending editglj flag is turned into isfreshen on the parent before computing
                // and is cleared.
                if (((frmCost_tj)this.ParentForm).editglj == true)
                {
                    ((frmCost_tj)this.ParentForm).isfreshen = true;
                    ((frmCost_tj)this.ParentForm).editglj = false;
                }
                // Entry "3" of the parent's m_hstNeedCompute is saved here and written back after
                // the call, whatever m_lngComputeAll did to it through the ref parameter.
                bool isComputeAll = Convert.ToBoolean(((frmCost_tj)this.ParentForm).m_hstNeedCompute["3"]);
                // Parent.Tag, not this form's Tag, identifies the part to compute; a parent that
                // is not frmCost_tj throws into the catch below.
                if (ct.m_lngComputeAll(m_bytDbIndex, this.Parent.Tag.ToString(), ref ((frmCost_tj)this.ParentForm).m_hstNeedCompute, blnSelf) > 0)//重算汇总表
                {
                    this.go.m_mthRefreshColsValue("xmid = " + this.xmid + " and gcid = " + this.gcid, this.m_bytDbIndex, this.c1FlexGrid1);//统表一
                    this.go.m_mthRefreshColsValue("xmid = " + this.xmid + " and gcid = " + this.gcid, this.m_bytDbIndex, c1FlexGrid2);
                }
                ((frmCost_tj)this.ParentForm).m_hstNeedCompute["3"] = isComputeAll;
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                    MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }
        //栏目设置报表使用
        public void View_bg()
        {
            // Opens the column-settings dialog for Tname and Zhlb; m_mthRefresh reloads both grids
            // when it returns columns.
            frmCost_Columns frmCost_Columns = new frmCost_Columns();
            frmCost_Columns.Tname = this.Tname;
            frmCost_Columns.Zhlb = this.Zhlb;
            frmCost_Columns.Tag = this.Tag;
            frmCost_Columns.ReturnColumns += new ReturnsColumns(this.m_mthRefresh);
            frmCost_Columns.ShowInTaskbar = false;
            frmCost_Columns.ShowDialog();
        }
        /// <summary>
        /// 报表函数
        /// </summary>
        /// <returns></returns>
        public void Read()
        {
            // Finds the jjlb code of this project and sub-project, then opens the report form if
            // any cost_tj_bb report for tname hzb matches that code or 通用.
            try
            {
                string code = "";
                Common.m_lngGetStringBySQL(System.Convert.ToByte(Tag), "select nr from cost_tj_gcxx where b1='jjlb' and xmid=" + this.xmid + " and gcid=" + gcid, ref code);
                DataTable dt = new DataTable();
                Common.m_lngGetDataBySQL(this.m_bytDbIndex, "select id from cost_tj_bb where tname='" + this.m_strFilter + "' and (jjlb='" + code + "' or jjlb='通用')", out dt);
                if (dt.Rows.Count > 0)
                {
                    // The report form is built with the database index and loaded through FormLoad
                    // before it is shown modally.
                    frmCost_Reprot frmCost_Reprot = new frmCost_Reprot(Convert.ToInt32(Tag));
                    frmCost_Reprot.xmid = this.xmid;
                    frmCost_Reprot.gcid = this.gcid;
                    frmCost_Reprot.jjlb = code;
                    frmCost_Reprot.top = false;
                    frmCost_Reprot.zlist = false;
                    frmCost_Reprot.cd = false;
                    frmCost_Reprot.FormTop = true;
                    frmCost_Reprot.Tname = this.m_strFilter;
                    frmCost_Reprot.FormLoad();
                    frmCost_Reprot.ShowDialog();
                }
                else
                {
                    MessageBox.Show("没有找到相关报表，请在报表输出选择相关报表！", Common.productName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                    MessageBox.Show(ex.StackTrace, ex.Message);
                // Any failure, such as a database error, shows the same not-found message as the
                // empty result.
                MessageBox.Show("没有找到相关报表，请在报表输出选择相关报表！", Common.productName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// 光联汇算
        /// </summary>
        public void GLHS()
        {
        }
        public void SpHs()
        {

        }
        /// <summary>
        /// 剪切
        /// </summary>
        public void Cut()
        {
        }
        /// <summary>
        /// 复制
        /// </summary>
        public void Copy()
        {
            // Copy and Paste always work on grid 1 with this form's database index as both source
            // and target.
            this.go.m_mthTreeCopy(this.c1FlexGrid1, this.m_bytDbIndex);
        }
        /// <summary>
        /// 粘贴
        /// </summary>
        public void Paste()
        {
            this.go.m_mthTreePaste(c1FlexGrid1, this.m_bytDbIndex, this.m_bytDbIndex, "");
        }
        /// <summary>
        /// 删除
        /// </summary>
        public void Delete()
        {
            // Delete, AddRow1 and AddRow2 do nothing while grid 1 has focus; otherwise the menu
            // click runs and, with grid 1 unfocused, acts on grid 2.
            if (this.c1FlexGrid1.Focused)
                return;
            this.tsmiDeleteRow.PerformClick();
        }
        /// <summary>
        /// 查找
        /// </summary>
        public void Find()
        {
        }
        /// <summary>
        /// 插入记录
        /// </summary>
        public void InsertItem()
        {
        }
        /// <summary>
        /// 添加下级
        /// </summary>
        public void AddRow1()
        {
            if (this.c1FlexGrid1.Focused)
                return;
            this.tsmiAddSubRow.PerformClick();
        }

        public void AddRow2()
        {
            if (this.c1FlexGrid1.Focused)
                return;
            this.tsmiAddRow.PerformClick();
        }

        /// <summary>
        /// Move1 to Move4 pass 1 to 4 to m_mthTreeMove on the layerid column, choosing the preview
        /// grid when tab 0 is selected and the edit grid otherwise.
        /// </summary>
        public void Move1()
        {
            if (c1DockingTab1.SelectedIndex == 0)
            {
                go.m_mthTreeMove(this.c1FlexGrid1, "layerid", 1, m_bytDbIndex);
            }
            else
            {
                go.m_mthTreeMove(this.c1FlexGrid2, "layerid", 1, m_bytDbIndex);
            }
        }
        public void Move2()
        {
            if (c1DockingTab1.SelectedIndex == 0)
            {
                go.m_mthTreeMove(this.c1FlexGrid1, "layerid", 2, m_bytDbIndex);
            }
            else
            {
                go.m_mthTreeMove(this.c1FlexGrid2, "layerid", 2, m_bytDbIndex);
            }
        }
        public void Move3()
        {
            if (c1DockingTab1.SelectedIndex == 0)
            {
                go.m_mthTreeMove(this.c1FlexGrid1, "layerid", 3, m_bytDbIndex);
            }
            else
            {
                go.m_mthTreeMove(this.c1FlexGrid2, "layerid", 3, m_bytDbIndex);
            }
        }
        public void Move4()
        {
            if (c1DockingTab1.SelectedIndex == 0)
            {
                go.m_mthTreeMove(this.c1FlexGrid1, "layerid", 4, m_bytDbIndex);
            }
            else
            {
                go.m_mthTreeMove(this.c1FlexGrid2, "layerid", 4, m_bytDbIndex);
            }
        }
        /// <summary>
        /// 行号排序
        /// </summary>
        public void sort()
        {
        }

        /// <summary>
        /// Builds the default folder for summary files from the project's dekmc setting, e.g.
        /// setting X gives m_strDBPath\定额文件\X\汇总文件; with no setting it returns the empty string.
        /// </summary>
        private string MrPath()
        {
            string strDefault = "";
            DataTable dt = new DataTable();
            Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag), "select nr from cost_tj_set where xmid='" + xmid + "' and xmid='" + xmid + "' and code='dekmc'", out dt);
            if (dt.Rows.Count > 0)
                strDefault = LibComputeTJB.NormalFunction.m_strDBPath + "\\定额文件\\" + dt.Rows[0][0] + "\\汇总文件";
            return strDefault;
        }

        private void btn_Saveas_Click(object sender, EventArgs e)
        {
            // The saved file type is qdhzwj when Common.m_strJjfs is "0" and hzwj for any other
            // value; the rows saved are those of this project and sub-project.
            Common.SaveasFile(System.Convert.ToByte(this.Tag), "汇总文件", MrPath(), Common.m_strJjfs == "0" ? "qdhzwj" : "hzwj", "", "xmid = " + this.xmid + " and gcid = " + this.gcid, "cost_tj_hzb");
        }

        private void btn_Open_Click(object sender, EventArgs e)
        {
            // Opening uses the same file-type choice as saving; the xmid and gcid pair is handed
            // over so loaded rows belong to this project.
            Common.OpenFile(System.Convert.ToByte(this.Tag), "汇总文件", Common.m_strJjfs == "0" ? "qdhzwj" : "hzwj", MrPath(), "汇总文件", " xmid = " + this.xmid + " and gcid = " + this.gcid, "cost_tj_hzb", "xmid =" + this.xmid + "|gcid =" + gcid, "id");
            // Only when Common.ISJZ is "Yes" after the load are the grids reloaded, the totals
            // recomputed and the parent told which part needs computing.
            if (Common.ISJZ == "Yes")
            {
                this.m_mthRefresh();
                this.ComputeTotal(true);
                ((frmCost_tj)this.ParentForm).m_mthSetWhetherCompute(this.Parent.Tag.ToString());
            }
        }

        /// <summary>
        /// Grid 1 saves on every edit, without the unchanged-value check that grid 2 uses.
        /// </summary>
        private void c1FlexGrid1_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            string strValue = this.c1FlexGrid1.GetData(e.Row, e.Col).ToString();
            m_mthEditHzb(c1FlexGrid1, strValue);
        }

        /// <summary>
        /// Row id and name of the last row whose detail button was set up by FindButton; the
        /// cell-button handlers open the detail form for this row.
        /// </summary>
        int glid = 0;
        string mc = "";
        private void c1FlexGrid1_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Opens the detail editor for glid; when it returns, ShowCols copies the recomputed
            // qtf and je into grid 1.
            frmCost_hzbDet frmCost_hzbDet = new frmCost_hzbDet();
            frmCost_hzbDet.Tag = this.Tag;
            frmCost_hzbDet.glid = glid;
            frmCost_hzbDet.Text = mc + "明细";
            frmCost_hzbDet.ReturnHzb += new ReturnsHzb(ShowCols);
            frmCost_hzbDet.ShowInTaskbar = false;
            frmCost_hzbDet.ShowDialog();
        }

        /// <summary>
        /// Recomputes, then for each grid row finds the database row with the same id and copies
        /// its qtf and je; the nested loop costs grid rows times table rows.
        /// </summary>
        private void ShowCols()
        {
            ct.m_mthComputeHzb(m_bytDbIndex, strXmidArr);
            DataTable dt = new DataTable();
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select id,qtf,je from cost_tj_hzb where  xmid = " + this.xmid + " and gcid = " + this.gcid, out dt);
            for (int i = c1FlexGrid1.Rows.Fixed; i < c1FlexGrid1.Rows.Count; i++)
            {
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    // An empty or non-numeric id cell makes Convert.ToInt32 throw here; this
                    // method has no catch.
                    if (Convert.ToInt32(this.c1FlexGrid1.Rows[i][c1FlexGrid1.Cols.Count - 1]) == Convert.ToInt32(dt.Rows[j][0]))
                    {
                        this.c1FlexGrid1.SetData(i, c1FlexGrid1.Cols["qtf"].Index, dt.Rows[j][1].ToString());
                        this.c1FlexGrid1.SetData(i, c1FlexGrid1.Cols["je"].Index, dt.Rows[j][2].ToString());
                    }
                }
            }
            m_mthRefreshData(Common.m_intHzbType);
        }

        /// <summary>
        /// Same matching as ShowCols, but fills only qfjs5 in grid 2.
        /// </summary>
        private void ShowCols1()
        {
            ct.m_mthComputeHzb(m_bytDbIndex, strXmidArr);
            DataTable dt = new DataTable();
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select id,qtf,je,qfjs5 from cost_tj_hzb where  xmid = " + this.xmid + " and gcid = " + this.gcid, out dt);
            for (int i = c1FlexGrid2.Rows.Fixed; i < c1FlexGrid2.Rows.Count; i++)
            {
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    if (Convert.ToInt32(this.c1FlexGrid2.Rows[i][c1FlexGrid2.Cols.Count - 1]) == Convert.ToInt32(dt.Rows[j][0]))
                    {
                        this.c1FlexGrid2.SetData(i, c1FlexGrid2.Cols["qfjs5"].Index, dt.Rows[j][3].ToString());
                    }
                }
            }
            m_mthRefreshData(Common.m_intHzbType);
        }

        private void c1FlexGrid1_AfterRowColChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            // Returns for the fixed rows.
            if (c1FlexGrid1.Row < c1FlexGrid1.Rows.Fixed)
                return;
            // Grid 1 passes lb "0", so the detail button is placed on qtf.
            FindButton(c1FlexGrid1, "0");
        }

        /// <summary>
        /// Shows the ... button on the detail column (qtf for lb "0", qfjs5 otherwise) when the
        /// row's qfjs5 is empty or it already has Cost_tj_hzbDet rows, and stores glid and mc for
        /// the button handlers.
        /// </summary>
        private void FindButton(C1.Win.C1FlexGrid.C1FlexGrid grid, string lb)
        {
            try
            {
                string strValue = "";
                string id = grid.Rows[grid.Row][grid.Cols.Count - 1].ToString();
                Common.m_lngGetStringBySQL(System.Convert.ToByte(this.Tag), "select qfjs5 from Cost_tj_hzb where id=" + id, ref strValue);
                DataTable dt = new DataTable();
                Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag), "select count(*) as count from Cost_tj_hzbDet where id1=" + id, out dt);
                // The count query always returns one row, so Rows[0] exists even for ids with no
                // detail rows.
                int count = Convert.ToInt32(dt.Rows[0][0]);
                if (lb == "0")//综合预算表
                {
                    // Example: qfjs5 "" and 0 detail rows shows the button; qfjs5 "5%" and 0
                    // detail rows hides it so the cell edits as plain text.
                    if (strValue == "" || count > 0)
                    {
                        grid.Cols["qtf"].ComboList = "...";
                        glid = Convert.ToInt32(grid.Rows[grid.Row][grid.Cols.Count - 1]);//id
                        mc = grid.Rows[grid.Row]["mc"].ToString();
                    }
                    else
                        grid.Cols["qtf"].ComboList = "";
                }
                else
                {
                    if (strValue == "" || count > 0)
                    {
                        grid.Cols["qfjs5"].ComboList = "...";
                        glid = Convert.ToInt32(grid.Rows[grid.Row][grid.Cols.Count - 1]);//id
                        mc = grid.Rows[grid.Row]["mc"] == null ? "" : grid.Rows[grid.Row]["mc"].ToString();
                    }
                    else
                        grid.Cols["qfjs5"].ComboList = "";
                }
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                    MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }
        private void c1FlexGrid2_AfterRowColChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            if (c1FlexGrid2.Row < c1FlexGrid2.Rows.Fixed)
                return;
            FindButton(c1FlexGrid2, "1");
        }

        private void c1FlexGrid2_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Mirror of c1FlexGrid1_CellButtonClick for the edit grid; the return callback
            // ShowCols1 updates qfjs5.
            frmCost_hzbDet frmCost_hzbDet = new frmCost_hzbDet();
            frmCost_hzbDet.Tag = this.Tag;
            frmCost_hzbDet.glid = glid;
            frmCost_hzbDet.Text = mc + "明细";
            frmCost_hzbDet.ReturnHzb += new ReturnsHzb(ShowCols1);
            frmCost_hzbDet.ShowInTaskbar = false;
            frmCost_hzbDet.ShowDialog();
        }

        /// <summary>
        /// When the selected column has the ... button, a double-click removes the button from
        /// qfjs5.
        /// </summary>
        private void c1FlexGrid2_DoubleClick(object sender, EventArgs e)
        {
            if (c1FlexGrid2.Row < c1FlexGrid2.Rows.Fixed)
                return;
            if (this.c1FlexGrid2.Cols[c1FlexGrid2.ColSel].ComboList == "...")
                this.c1FlexGrid2.Cols["qfjs5"].ComboList = "";
        }

        /// <summary>
        /// Sets number formats on the five amount columns of grid 1, and only when gcid is "0";
        /// other sub-projects keep the grid's own formats.
        /// </summary>
        public void m_mthRefreshData(int intType)
        {
            if (gcid == "0")
            {
                if (intType == 0)
                {
                    // In "0.00;;#" the empty negative section uses the positive pattern and "#"
                    // turns a zero into an empty cell.
                    this.c1FlexGrid1.Cols["jzf"].Format = "0.00;;#";
                    this.c1FlexGrid1.Cols["azf"].Format = "0.00;;#";
                    this.c1FlexGrid1.Cols["gzf"].Format = "0.00;;#";
                    this.c1FlexGrid1.Cols["qtf"].Format = "0.00;;#";
                    this.c1FlexGrid1.Cols["je"].Format = "0.00;;#";
                }
                else
                {
                    // 0.00000001 rounded to Common.m_intHzbXsw places is zero at that scale: 2
                    // gives "0.00", 0 gives "0", so the pattern has that many decimals.
                    Decimal m_dec1 = new Decimal(1, 0, 0, false, 8);
                    string m_format = Math.Round(m_dec1, Common.m_intHzbXsw).ToString();
                    m_format = m_format + ";;#";
                    this.c1FlexGrid1.Cols["jzf"].Format = m_format;
                    this.c1FlexGrid1.Cols["azf"].Format = m_format;
                    this.c1FlexGrid1.Cols["gzf"].Format = m_format;
                    this.c1FlexGrid1.Cols["qtf"].Format = m_format;
                    this.c1FlexGrid1.Cols["je"].Format = m_format;
                }
            }
        }

        /// <summary>
        /// Disposes every nested control and then the form itself.
        /// </summary>
        public void Dispo()
        {
            DisposeControls(this);
            this.Dispose();
        }
        private void DisposeControls(System.Windows.Forms.Control cParent)
        {
            // Recurses first so each child's own children are disposed before the child.
            foreach (System.Windows.Forms.Control ctrl in cParent.Controls)
            {
                DisposeControls(ctrl);
                if (ctrl != null)
                    ctrl.Dispose();
            }
        }
    }
}
