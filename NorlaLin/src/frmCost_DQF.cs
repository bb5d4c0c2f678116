/*
 * Lets the user pick a resource from the lower grid, turn it into a cost row and keep a running
 * summary. Loading caches four lookup tables and fills the four option combos, so m_mthAddRecord
 * only gives useful rows after the form has loaded. A double-click on c1FlexGrid2 reads the chosen
 * resource code and looks it up in the cached tables under the current combo values. It then
 * inserts one row into cost_tj_sjjs and reloads c1FlexGrid1, and every change to that table ends
 * by recomputing the three summary boxes. The query box shows strInfo as a placeholder, handled by
 * its Enter, Leave and TextChanged events.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Input;
using LibComputeTJB;
using LibXml;
using System.EnterpriseServices;
using NCalc;
using System.Diagnostics;
using Microsoft.Win32;
using Microsoft.VisualBasic;

namespace NorlaLin
{
    public partial class frmCost_DQF : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>
        /// 项目编号
        /// </summary>
        public string xmid = "";

        /// <summary>
        /// 工程编号
        /// </summary>
        public string gcid = "";

        /// <summary>
        /// Placeholder text for the query box. The query, enter, leave and text-changed handlers
        /// all compare against this exact string, so it must not be changed in only one place.
        /// </summary>
        string strInfo = "按编号、名称、拼音进行查询";
        /// <summary>
        /// Created in the load handler and shared by every grid load, delete and move call in this
        /// form.
        /// </summary>
        GridOperation go;                   //批量操作类
        /// <summary>
        /// Filled once in m_mthInitialForm and filtered in memory with Select in m_mthAddRecord. If
        /// loading fails they stay null, and the catch in m_mthAddRecord swallows the resulting
        /// exception.
        /// </summary>
        private DataTable dtSpeed;          //自航速度
        private DataTable dtDqTable;        //资源
        private DataTable dtBoat;           //船舶机械头档位价
        private DataTable dtStarEnd;        //资源名称

        public frmCost_DQF()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 窗体加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmCost_DQF_Load(object sender, EventArgs e)
        {
            // Must be created before m_mthInitialForm, which uses it straight away.
            go = new GridOperation();
            this.m_mthInitialForm();
        }

        /// <summary>
        /// 初始表格样式、加载表格初始数据
        /// </summary>
        private void m_mthInitialForm()
        {
            try
            {
                // The entered-detail table uses the form's Tag as its data source selector, while
                // the resource tables below always use 21.
                go.m_mthSetTableTitle(Convert.ToByte(this.Tag), "-1", c1FlexGrid1, "Cost_tj_sjjs");
                go.m_mthLoadGridData(Convert.ToByte(this.Tag), c1FlexGrid1, "xmid = '" + m_strQuote(xmid) + "' and gcid = '" + m_strQuote(gcid) + "'", 0, 0);

                // Totals are computed right after loading the grid, so the boxes match the rows
                // shown.
                this.m_mthShowTotal();

                go.m_mthSetTableTitle(21, "-1", c1FlexGrid2, "Cost_zy_DQTable");
                go.m_mthLoadGridData(21, c1FlexGrid2, "", 0, 0);

                // These tables are read once per form load. Later edits to them in the database
                // are not seen until the form is reopened.
                Common.m_lngGetDataBySQL(21, "select rescode,style,speed,sortid from cost_zy_dqspeed order by sortid", out dtSpeed);
                Common.m_lngGetDataBySQL(21, "select * from Cost_zy_DQTable order by sortid", out dtDqTable);
                Common.m_lngGetDataBySQL(21, "select * from Cost_zy_boat order by sortid", out dtBoat);
                Common.m_lngGetDataBySQL(21, "select * from Cost_zy_starend order by sortid", out dtStarEnd);
                
                //绑定自航方式
                cbxFS.DataMode = C1.Win.C1List.DataModeEnum.AddItem;
                DataTable dt = null;
                // This result also supplies the single "value" column schema that is cloned for
                // the area, distance and count combos.
                Common.m_lngGetDataBySQL(21, "select distinct style as value from cost_zy_dqspeed  order by sortid", out dt);
                // With no rows, cbxFS stays empty and its text is blank. The speed lookup then
                // finds nothing, so the speed is 0 and the divisor falls back to 1.
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        cbxFS.AddItem(dt.Rows[i]["value"].ToString());
                    }
                    cbxFS.ColumnWidth = cbxFS.Width - 5;
                    cbxFS.SelectedIndex = 0;
                    cbxFS.ColumnHeaders = false;
                }

                //绑定地区
                DataTable dt_DQ = dt.Clone();
                DataRow dr = dt_DQ.NewRow();
                dr["value"] = "沿海地区";
                dt_DQ.Rows.Add(dr);
                dr = dt_DQ.NewRow();
                dr["value"] = "内河地区";
                dt_DQ.Rows.Add(dr);
                cbxDQ.DataSource = dt_DQ;
                cbxDQ.DataMember = "value";
                cbxDQ.ValueMember = "value";
                cbxDQ.SelectedIndex = 0;
                cbxDQ.ColumnHeaders = false;
                cbxDQ.ColumnWidth = cbxDQ.Width - 5;

                //绑定距离
                DataTable dt_JL = dt.Clone();
                dr = dt_JL.NewRow();
                dr["value"] = "50";
                dt_JL.Rows.Add(dr);
                dr = dt_JL.NewRow();
                dr["value"] = "100";
                dt_JL.Rows.Add(dr);
                dr = dt_JL.NewRow();
                dr["value"] = "150";
                dt_JL.Rows.Add(dr);
                dr = dt_JL.NewRow();
                dr["value"] = "200";
                dt_JL.Rows.Add(dr);
                dr = dt_JL.NewRow();
                dr["value"] = "250";
                dt_JL.Rows.Add(dr);
                dr = dt_JL.NewRow();
                dr["value"] = "300";
                dt_JL.Rows.Add(dr);
                dr = dt_JL.NewRow();
                dr["value"] = "400";
                dt_JL.Rows.Add(dr);
                dr = dt_JL.NewRow();
                dr["value"] = "500";
                dt_JL.Rows.Add(dr);

                cbxJL.DataSource = dt_JL;
                cbxJL.DataMember = "value";
                cbxJL.ValueMember = "value";
                // Index 1 makes "100" the default distance.
                cbxJL.SelectedIndex = 1;
                cbxJL.ColumnHeaders = false;
                cbxJL.ColumnWidth = cbxJL.Width - 5;
                // All eight distances fit in the drop-down, so the scroll bar is hidden.
                cbxJL.MaxDropDownItems = 8;
                cbxJL.VScrollBar.Style = C1.Win.C1List.ScrollBarStyleEnum.None;

                //绑定艘次
                DataTable dt_SL = dt.Clone();

                dr = dt_SL.NewRow();
                dr["value"] = "0";
                dt_SL.Rows.Add(dr);
                dr = dt_SL.NewRow();
                dr["value"] = "1";
                dt_SL.Rows.Add(dr);
                dr = dt_SL.NewRow();
                dr["value"] = "2";
                dt_SL.Rows.Add(dr);
                dr = dt_SL.NewRow();
                dr["value"] = "3";
                dt_SL.Rows.Add(dr);
                dr = dt_SL.NewRow();
                dr["value"] = "4";
                dt_SL.Rows.Add(dr);

                cbxSL.DataSource = dt_SL;
                cbxSL.DataMember = "value";
                cbxSL.ValueMember = "value";
                // Index 2 makes "2" the default count.
                cbxSL.SelectedIndex = 2;
                cbxSL.ColumnHeaders = false;
                cbxSL.ColumnWidth = cbxSL.Width - 5;

                // Setting the text fires txtQuery_TextChanged, which applies the placeholder
                // colour.
                txtQuery.Text = strInfo;
            }
            catch (Exception ex)
            {
                // Errors are shown only under a debugger. Otherwise they are ignored, and the form
                // may be left partly filled.
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }


        /// <summary>
        /// 查询按钮半成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFind_Click(object sender, EventArgs e)
        {
            //全部数据查询
            if (txtQuery.Text.Trim().Length == 0 || txtQuery.Text.Trim() == strInfo)
            {
                // An empty box or the placeholder text means no filter, so every resource row is
                // loaded.
                go.m_mthLoadGridData(21, c1FlexGrid2, "", 0, 0);
                return;
            }
            //指定查询条件查询
            string strKey = txtQuery.Text.Trim().Replace("'", "''");
            // Quotes are doubled first. A row matches when its code, name or Spell column contains
            // the key anywhere.
            go.m_mthLoadGridData(21, c1FlexGrid2, " ResCode like '%" + strKey + "%' or ResName like '%" + strKey + "%'or Spell like '%" + strKey + "%'", 0, 0);
            return;
        }


        /// <summary>
        /// 查询条件发生改变
        /// 查询文本、字体颜色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtQuery_TextChanged(object sender, EventArgs e)
        {
            // The placeholder is drawn in the highlight colour and real input in normal text
            // colour.
            if (txtQuery.Text == strInfo)
            {
                this.txtQuery.ForeColor = SystemColors.MenuHighlight;
            }
            else
            {
                this.txtQuery.ForeColor = SystemColors.WindowText;
                // When a typed character lands next to the placeholder, the placeholder is removed
                // and only the typed text is kept. This assignment fires the event again, which
                // then takes the else path without a change.
                if (txtQuery.Text.Contains(strInfo))
                    txtQuery.Text = txtQuery.Text.Replace(strInfo, "");
            }
        }

        /// <summary>
        /// 查询条件获取焦点
        /// 清除第一次的筛选提示信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtQuery_Enter(object sender, EventArgs e)
        {
            // Clears the placeholder on first focus. Otherwise the existing text is selected so
            // typing replaces it.
            if (txtQuery.Text == strInfo)
            {
                txtQuery.Clear();
                this.txtQuery.ForeColor = SystemColors.WindowText;
            }
            else
            {
                this.txtQuery.SelectAll();
            }
        }

        /// <summary>
        /// 查询条件失去焦点
        /// 为了界面美观添加筛选提示信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtQuery_Leave(object sender, EventArgs e)
        {
            // Restores the placeholder whenever the box is left blank or holds only spaces.
            if (txtQuery.Text.Trim().Length == 0)//如文本框为空依然显示筛选提示信息
            {
                txtQuery.Text = strInfo;
                this.txtQuery.ForeColor = SystemColors.MenuHighlight;
            }
        }


        #region fg操作事件
        /// <summary>
        /// 表格双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1FlexGrid2_DoubleClick(object sender, EventArgs e)
        {
            // Row is below Rows.Fixed on a header row or when nothing is selected, so nothing is
            // added. The 0 marks the record as added by hand rather than automatically.
            if (c1FlexGrid2.Row < c1FlexGrid2.Rows.Fixed) return;
            this.m_mthAddRecord(c1FlexGrid2.GetData(c1FlexGrid2.Row, "rescode").ToString(), 0);
        }

        #endregion

        /// <summary>
        /// 参数：
        ///      strCjid 船舶机械编码
        ///      intAuto 自动标记
        /// </summary>
        /// <param name="strCjid"></param>
        /// <param name="intAuto"></param>
        private void m_mthAddRecord(string strCjid, int intAuto)
        {
            try
            {
                //首先获取最大序号
                int maxid = Common.GetMaxid("Cost_tj_sjjs", "sortid", Convert.ToInt32(this.Tag));
                string strMaxid = maxid.ToString();
                DataRow dtrSel = null;
                DataRow[] dtrRows = null;

                //读取船在港价(首船才有该费用)
                Decimal dclZgj = 0;
                // Each lookup keeps 0 when no row matches or the value fails to parse, and the
                // same holds for distance, count, speed and quantity below.
                dtrRows = this.dtBoat.Select("ResCode = '" + m_strQuote(strCjid) + "'");
                if (dtrRows.Length > 0)
                {
                    dtrSel = dtrRows[0];
                    Decimal.TryParse(dtrSel["FirstCost"].ToString(), out dclZgj);
                }

                //读取自航距离
                Decimal dclJl = 0;
                Decimal.TryParse(cbxJL.Text.Trim(), out dclJl);

                //读取自航艘次
                Decimal dcbSl = 0;
                Decimal.TryParse(this.cbxSL.Text.Trim(), out dcbSl);

                //读取速度
                Decimal dclSpeed = 0;
                // Speed depends on both the resource and the selected mode, so changing cbxFS
                // changes the result.
                dtrRows = this.dtSpeed.Select("rescode = '" + m_strQuote(strCjid) + "' and style = '" + m_strQuote(this.cbxFS.Text.Trim()) + "'");
                if (dtrRows.Length > 0)
                {
                    dtrSel = dtrRows[0];
                    Decimal.TryParse(dtrSel["speed"].ToString(), out dclSpeed);
                }
                //速度不允许为0
                Decimal dclSpeedDiv = dclSpeed <= 0 ? 1 : dclSpeed;

                //计算自航小时:= 自航距离/速度/8向上保留2位小数
                Decimal bco = Math.Round(dclJl / dclSpeedDiv / 8, 2, MidpointRounding.AwayFromZero);

                //读取航行天数 = 资源名称.航行天数 * 艘次
                Decimal dglHxts = 0;
                // Qty is keyed by resource and area. The count is applied later, through the sl
                // column in the totals query.
                dtrRows = this.dtStarEnd.Select("Rescode = '" + m_strQuote(strCjid) + "' and Area = '" + m_strQuote(this.cbxDQ.Text.Trim()) + "'");
                if (dtrRows.Length > 0)
                {
                    dtrSel = dtrRows[0];
                    Decimal.TryParse(dtrSel["Qty"].ToString(), out dglHxts);
                }
                //添加单条记录
                dtrRows = dtDqTable.Select("rescode = '" + m_strQuote(strCjid) + "'");      //查询当前记录
                // Without a matching resource row, nothing is inserted, but the totals are still
                // refreshed.
                if (dtrRows.Length > 0)
                {
                    dtrSel = dtrRows[0];
                    //创建sql语句
                    String sqlDelGdm = "insert into cost_tj_sjjs (xmid,gcid,cjid,mc,xhgg,fs,dq,jl,sl,hs,RGQtyPerSB,RLQtyPerSB,DQSBBasePrice,TZSBBasePrice,RLQtyPerTZSB,DQtyPerTZSB,sortid,auto,zs,ylf,zb) values('" + m_strQuote(xmid) + "','" + m_strQuote(gcid) + "','" + m_strQuote(strCjid) + "','" + m_strQuote(dtrSel["resname"].ToString()) + "','" + m_strQuote(dtrSel["Spec"].ToString()) + "','" + m_strQuote(this.cbxFS.Text.Trim()) + "','" + m_strQuote(this.cbxDQ.Text.Trim()) + "'," + dclJl + "," + dcbSl + "," + dclSpeed + ",'" + m_strQuote(dtrSel["RGQtyPerSB"].ToString()) + "','" + m_strQuote(dtrSel["RLQtyPerSB"].ToString()) + "','" + m_strQuote(dtrSel["DQSBBasePrice"].ToString()) + "','" + m_strQuote(dtrSel["TZSBBasePrice"].ToString()) + "','" + m_strQuote(dtrSel["RLQtyPerTZSB"].ToString()) + "','" + m_strQuote(dtrSel["DQtyPerTZSB"].ToString()) + "','" + m_strQuote(strMaxid) + "'," + intAuto + "," + bco + "," + dclZgj + "," + dglHxts + ")";
                    Common.m_lngEditDataBySQL(Convert.ToByte(this.Tag), sqlDelGdm);
                    // The grid is reloaded from the database, so the new row shows in sortid
                    // order.
                    go.m_mthLoadGridData(Convert.ToByte(this.Tag), this.c1FlexGrid1, "xmid = '" + m_strQuote(xmid) + "' and gcid = '" + m_strQuote(gcid) + "'");

                }
                this.m_mthShowTotal();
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
        /// 展示统计信息
        /// </summary>
        private void m_mthShowTotal()
        {
            DataTable dt;
            // Each total is sum((value per zs * zs + value per zb * zb) * sl), rounded to 2
            // places. Adding 0.00000001 tips exact halves upward. For example, DQSBBasePrice 1000,
            // zs 2.08, TZSBBasePrice 500, zb 3 and sl 2 give (2080 + 1500) * 2 = 7160.
            Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), "select round(sum((DQSBBasePrice * zs+TZSBBasePrice*zb) * sl)+0.00000001,2),round(sum((RGQtyPerSB * zs+DQtyPerTZSB*zb) * sl)+0.00000001,2),round(sum((RLQtyPerSB * zs+RLQtyPerTZSB*zb) * sl)+0.00000001,2) from cost_tj_sjjs where xmid = '" + m_strQuote(xmid) + "' and gcid = '" + m_strQuote(gcid) + "'", out dt);
            // An aggregate with no GROUP BY returns one row even when nothing matches. The sums
            // are then null and the boxes show empty text, so the zero values appear only for a
            // result with no rows.
            if (dt.Rows.Count > 0)
            {
                txtTotal.Text = dt.Rows[0][0].ToString();
                txtRys.Text = dt.Rows[0][1].ToString();
                txtRl.Text = dt.Rows[0][2].ToString();
            }
            else
            {
                txtTotal.Text = "0";
                txtRys.Text = "0";
                txtRl.Text = "0";
            }
        }

        /// <summary>
        /// 字符串常量中的单引号转义
        /// </summary>
        private static string m_strQuote(string strValue)
        {
            // Null becomes empty, and each single quote is doubled so the value can sit inside a
            // single-quoted SQL literal. For example, a'b becomes a''b.
            return strValue == null ? "" : strValue.Replace("'", "''");
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Removing a row changes the sums, so the totals are recomputed afterwards.
            go.m_intDelRow(c1FlexGrid1, Convert.ToByte(this.Tag), "", 2);
            m_mthShowTotal();
        }

        /// <summary>
        /// 上移
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUp_Click(object sender, EventArgs e)
        {
            // Direction 1 moves up and 2 moves down. Reordering leaves the sums unchanged, so the
            // totals are not recomputed.
            go.m_mthTreeMove(c1FlexGrid1, "", 1, Convert.ToByte(this.Tag));
        }

        /// <summary>
        /// 下移
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDown_Click(object sender, EventArgs e)
        {
            go.m_mthTreeMove(c1FlexGrid1, "", 2, Convert.ToByte(this.Tag));
        }

    }
}
