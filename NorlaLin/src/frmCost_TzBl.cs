/*
 * Lets the user set the percentage for each soil type of one record, stored in tbl土质比例 and keyed
 * by strID, tname, xmid and gcid. On load the grid shows that record's saved rows, or the template
 * rows from database index 21 filtered by Common.strMBID when nothing is saved yet. StartEdit
 * remembers a cell's text so that AfterEdit can put it back when the column total passes 100. OK
 * updates the saved rows or inserts new ones built from the template, then raises ReturnTzblValue
 * with "mc:sl" pairs. Cancel raises the same event with an empty string.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using LibComputeTJB;



namespace NorlaLin
{
    public partial class frmCost_TzBl : C1.Win.C1Ribbon.C1RibbonForm
    {
        #region 变量
        /// <summary>
        /// strID, xmid and gcid are placed into SQL without quotes, so they must hold numeric
        /// literals.
        /// </summary>
        public string strID = "0";
        public string xmid = "0";
        public string gcid = "0";
        public string tname = "";
        /// <summary>
        /// Cell text captured in gridList_StartEdit; gridList_AfterEdit writes it back when the
        /// total exceeds 100.
        /// </summary>
        private string oldValue = "0";
        /// <summary>
        /// Backing delegate for the ReturnTzblValue event; it is invoked from both buttons.
        /// </summary>
        private ReturnsTzBlValue returnTzblValue;
        public GridOperation go;
        /// <summary>
        /// Database index for every query except the template queries, which use index 21.
        /// </summary>
        private byte m_bytDbIndex;
        #endregion
        #region 代理事件
        /// <summary>
        /// 返回土质
        /// </summary>
        public event ReturnsTzBlValue ReturnTzblValue { add { returnTzblValue += value; } remove { returnTzblValue -= value; } }
        #endregion
        #region 构造
        public frmCost_TzBl()
        {
            InitializeComponent();
            go = new GridOperation();
        }
        #endregion
        #region 私有方法
        /// <summary>
        /// Doubles single quotes so text can sit inside a quoted SQL literal, e.g. a'b becomes
        /// a''b; null becomes "".
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        #endregion
        #region 窗体加载
        /// <summary>
        /// 窗体加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmCost_TzBl_Load(object sender, EventArgs e)
        {
            // Tag carries the database index; a null Tag converts to 0.
            m_bytDbIndex = System.Convert.ToByte(this.Tag);
            go.m_mthSetTableTitle(m_bytDbIndex, "-1", this.gridList, "tbl土质比例");//设置标题

            #region 土质根据项目定额取值逻辑
            //设置值
            DataTable dt = null;
            // This query only tests whether saved rows exist; the grid itself is filled by
            // go.m_mthLoadGridData with the same filter.
            string strSQL = "select id,mc,sl,layerid from tbl土质比例 where stid=" + this.strID
                + " and tname='" + SqlText(this.tname) + "' and xmid=" + this.xmid
                + " and gcid=" + this.gcid + " and layerid<>'0'";
            Common.m_lngGetDataBySQL(m_bytDbIndex, strSQL, out dt);
            if (dt.Rows.Count > 0)
            {
                go.m_mthLoadGridData(m_bytDbIndex, this.gridList, " stid=" + this.strID
                    + " and tname='" + SqlText(this.tname) + "' and xmid=" + this.xmid
                    + " and gcid=" + this.gcid + " and layerid<>'0'", 0, 1, false);
            }
            else
            { 
                // Nothing saved yet, so the rows come from the template in database index 21.
                go.m_mthLoadGridData(21, this.gridList, " layerid<>'0' and mbid=" + Common.strMBID, 0, 1, false); 
            }
            #endregion
        }
        #endregion
        #region 按钮
        /// <summary>
        /// 确定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            DataTable dt = null;
            ArrayList arrList = new ArrayList();//异动sql
            string strValue = "";//返回值

            #region 所有土质
            // Unlike the load query, this check has no layerid filter.
            string strSQL = "select id from tbl土质比例 where stid=" + this.strID + " and tname='" + SqlText(this.tname) + "' and xmid=" + this.xmid + " and gcid=" + this.gcid + "  order by sortid";
            Common.m_lngGetDataBySQL(m_bytDbIndex, strSQL, out dt);
            if (dt.Rows.Count > 0)
            {
                // Each grid row is updated by the id found in its last column.
                for (int i = this.gridList.Rows.Fixed; i < this.gridList.Rows.Count; i++)
                {
                    // The raw cell text is stored, but a value that does not parse counts as 0 in
                    // the return string.
                    strSQL = "update tbl土质比例 set sl='"
                        + SqlText(this.gridList.Rows[i]["sl"].ToString())
                        + "' where id=" + this.gridList.Rows[i][this.gridList.Cols.Count - 1] + " ";
                    arrList.Add(strSQL);

                    decimal Sl = 0;
                    decimal.TryParse(this.gridList.Rows[i]["sl"].ToString(), out Sl);
                    if (Sl > 0)
                    {
                        strValue += this.gridList.Rows[i]["mc"].ToString()
                            + ":" + Sl.ToString() + ",";
                    }
                } 
            }
            else
            {
                #region 根据土质定额定义生成
                strSQL = "select * from tbl土质比例 where layerid<>'0' and mbid=" + Common.strMBID + "  order by sortid";
                Common.m_lngGetDataBySQL(21, strSQL, out dt);
                if (dt.Rows.Count > 0)
                {
                    // New ids continue from GetMaxid on the same database and increase by one per
                    // inserted row.
                    int Maxid = Common.GetMaxid("tbl土质比例", "id", Convert.ToInt32(this.Tag));
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        decimal Sl = 0;
                        // Grid row Rows.Fixed + i is paired with template row i, so the grid must
                        // list the template rows in the same sortid order.
                        decimal.TryParse(this.gridList.Rows[this.gridList.Rows.Fixed + i]["sl"].ToString(), out Sl);

                        strSQL = "INSERT INTO tbl土质比例 (id,stid,xmid,gcid,glid,mc,sl,layerid,sortid,tname) VALUES ("
                               + Maxid + ","
                               + this.strID + ","
                               + this.xmid + ","
                               + this.gcid + ",'"
                               + dt.Rows[i]["glid"].ToString() + "','"
                               + dt.Rows[i]["mc"].ToString() + "','"
                               + Sl.ToString() + "','"
                               + dt.Rows[i]["layerid"].ToString() + "','"
                               + dt.Rows[i]["sortid"].ToString() + "','" + SqlText(this.tname) + "')";
                        arrList.Add(strSQL);
                        Maxid = Maxid + 1;

                        if (Sl > 0)
                        {
                            strValue += dt.Rows[i]["mc"].ToString()
                                + ":" + Sl.ToString() + ",";
                        }
                    }
                } 
                #endregion
            }
            
            #endregion

            // Drops the trailing comma, e.g. "A:30,B:70," becomes "A:30,B:70".
            if (strValue.Length > 0)
            {
                strValue = strValue.Substring(0, strValue.Length - 1);
            }

            if (arrList.Count > 0)
            {
                // All update or insert statements go to m_bytDbIndex in a single call.
                Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])arrList.ToArray(typeof(string)));
            }

            // Subscribers get the summary before the form closes; if no sl is above 0, they get an
            // empty string.
            if (this.returnTzblValue != null)
            {
                this.returnTzblValue(strValue);
            }
            this.Close();
        }
        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Cancel reports "", which subscribers cannot tell apart from an OK where every sl is
            // zero.
            if (this.returnTzblValue != null)
            {
                this.returnTzblValue("");
            }
            this.Close();
        }
        #endregion
        #region 输入
        /// <summary>
        /// 输入变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridList_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Sums every row's sl and counts non-numeric cells as 0; e.g. 60 and 50 give 110, so
            // the edit is undone.
            decimal SumSL = 0;
            for (int i = this.gridList.Rows.Fixed; i < this.gridList.Rows.Count; i++)
            {
                decimal tempSL = 0;
                decimal.TryParse(this.gridList.Rows[i]["sl"].ToString(),out tempSL);
                SumSL = SumSL + tempSL;
            }

            if (SumSL > 100)
            {
                NorlaLin.PublicTools.CommonFunction.m_mthShowMsgBox("设置土质比例已超过100%请重新设置！", Common.VisualStyle);
                // By now the cell already holds the new value, so the text saved at StartEdit is
                // written back.
                this.gridList.SetData(e.Row, e.Col, this.oldValue);
            }
        }
		#endregion
        #region 输入记忆开始值
        private void gridList_StartEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // For an empty cell oldValue is left as it was, either the initial "0" or the last
            // captured text.
            if (this.gridList.GetData(e.Row, e.Col) != null)
            {
                this.oldValue = this.gridList.GetData(e.Row, e.Col).ToString();
            }
        }
        #endregion

    }
}
