/*
 * Computes a project's engineering design fee in one of three ways: a typed-in lump sum,
 * interpolation in a fee table, or tiered percentage rates by engineering type and grade. Load
 * reads saved choices and formulas, fills the fee table grid gridCk and the rule grid gridGz, then
 * sets blkg and runs m_mthCompute. m_mthCompute evaluates the billing formula with the shared
 * Calculater ct. It adds the material price difference, and m_mthCompare turns the total into a
 * fee expression in txtGs1. Each gridGz row formula is then evaluated, and the last row's amount
 * becomes the result. btnOK_Click queues every write into one SQL batch, refreshes the engineering
 * variables, raises OnReturnComputeDesignFee and closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using C1.Win.C1List;
using C1.Win.C1FlexGrid;
using C1.Win.C1Ribbon;
using LibComputeTJB;

namespace NorlaLin
{
    public partial class frmCost_DesignFee : C1RibbonForm
    {
        /// <summary>
        /// The Calculater is created once per form, so the f-row variables that m_mthCompare
        /// registers on it carry over between recomputations.
        /// </summary>
        public frmCost_DesignFee()
        {
            InitializeComponent();
            ct = new Calculater();
            ct1 = new Calc();
        }
        /// <summary>
        /// Raised by btnOK_Click only after all database writes have run, just before the form
        /// closes.
        /// </summary>
        public event ReturnComputeDesignFee OnReturnComputeDesignFee;

        ComputeTJB cb = new ComputeTJB();
        /// <summary>
        /// Set by the caller before the form is shown; it is pasted into SQL text, unquoted in some
        /// queries and quoted in others.
        /// </summary>
        public string xmid = "";  //项目ID
        public string gcid = "0"; //工程ID
        /// <summary>
        /// Database index read from Tag in Load and passed to each Common data call; fee tables and
        /// rule templates are instead read from index 21.
        /// </summary>
        private byte bytDbIndex;
        /// <summary>
        /// Holds the fee table rows after GridCkData or GridPwfl, and is reused as a scratch result
        /// for id lookups in btnOK_Click.
        /// </summary>
        private DataTable dtCk;
        private DataTable dtGz; //设计费规则
        /// <summary>
        /// Percentage from the 'sjcs' setting; m_mthComputeBz uses it for values below the first
        /// table amount, and it stays 0 when the setting does not parse.
        /// </summary>
        private decimal dcmRatio;
        /// <summary>
        /// The jsgs text of the rule rows whose code is gcsjf and sfjj. m_mthCompute compares the
        /// billing formula with the first of them, and m_mthCompare matches row codes against both
        /// to decide which parameters to pass.
        /// </summary>
        private string strInitialGs = "" , strInitialGs1="";
        /// <summary>
        /// Stays false while Load is filling controls, so that change handlers do not reload grids
        /// or recompute before the grids exist; Load sets it just before the first m_mthCompute.
        /// </summary>
        private bool blkg = false;
        private Calculater ct;
        private Calc ct1;  //公式用到了
        public ComputeTJB ctb;
        private decimal dcmGcblNr=0;
        /// <summary>
        /// Rule-set and method type key used for method three; overwritten by the 'sjlx' setting
        /// and by the hidden column of cbo_djbz.
        /// </summary>
        private string strSjlx = "2";
        /// <summary>
        /// Fee table type key for method three, taken from the hidden column of the engineering
        /// type combo or from the saved 工程类型 row.
        /// </summary>
        string dylx = "";
        /// <summary>
        /// Grade used to filter the method-three fee table; Load derives it from dydj or the saved
        /// grade, and cbo_djbz_TextChanged replaces it.
        /// </summary>
        string strDy = "110";

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmCost_DesignFee_Load(object sender, EventArgs e)
        {
            // For software type "2", the distribution-network radio panel replaces the method
            // radios and the main fee panel. Its content panel stays hidden until pwrb2 is
            // checked.
            if (Common.softType == "2")
            {
                sdPanel.Visible = false;
                panel1.Visible = false;
                pwPanel.Visible = true;
                pwContent.Visible = false;
            }
            // Tag must hold a value that converts to a byte, or Load throws before any control is
            // filled.
            bytDbIndex = Convert.ToByte(Tag);

            // When a summary-table calculator was supplied, the summary table is recomputed first,
            // so that later lookups such as the cost_tj_hzb amount read current figures.
            if (ctb != null)
            {
                ctb.gcid = gcid;
                ctb.xmid = xmid;
                ctb.m_mthComputeHzb(bytDbIndex, new string[] { xmid });
            }

             //新设计费
          

            string strSql = "select nr from cost_tj_set where xmid='" + xmid + "' and xmid='" + xmid + "' and code = 'sjfgs'";
            // The same string is passed by ref to most of the lookups below, so each test reads
            // whatever the latest call left in it.
            string strResult = "";
            //设计费计费公式取自代码设置表
            Common.m_lngGetStringBySQL(bytDbIndex, strSql, ref strResult);
            // A saved setting formula replaces the designer value only when non-empty; the cached
            // 设计费计费额 further down can override it again.
            if (strResult != "")
                txtJsgs.Text = strResult;

            //取简易算法公式
            Common.m_lngGetStringBySQL(bytDbIndex, "select nr from cost_tj_set where xmid='" + xmid + "' and xmid='" + xmid + "' and code = 'jysf'", ref strResult);
            txt_zcjcgs.Text = strResult;

            Common.m_lngGetStringBySQL(bytDbIndex, "select nr from cost_tj_set where xmid='" + xmid + "' and xmid='" + xmid + "' and code = 'sjcs'", ref strResult);
            decimal.TryParse(strResult, out dcmRatio);

            // strSjlx is overwritten through ref by the 'sjlx' setting.
            Common.m_lngGetStringBySQL(bytDbIndex, "select nr from cost_tj_set where xmid='" + xmid + "' and xmid='" + xmid + "' and code = 'sjlx'", ref strSjlx);

            string dygz = "";
            Common.m_lngGetStringBySQL(bytDbIndex, "select nr from cost_tj_gcxx where code = 'dydj' and xmid=" + xmid + " and gcid=" + gcid, ref dygz);
             
            //新设计费 记录缓存必须提到读初值前，否则标志不对，公式不对。
            Common.m_lngGetStringBySQL(bytDbIndex, "select 值 from Cost_tj_KcLx where xmid=" + xmid + " and gcid=" + gcid + " and type='设计费选择方法'", ref strResult);

            if (strResult != "")
            {
                // Values "1", "2" and "3" select manual, table and tiered methods. Any other value
                // keeps the default manual radio. Checking a radio fires rbByHand_CheckedChanged,
                // which only toggles panels here because blkg is still false.
                switch (strResult)
                {
                    case "1":
                        rbByHand.Checked = true;
                        break;
                    case "2":
                        rbAuto.Checked = true;
                        break;
                    case "3":
                        rdogw.Checked = true;
                        break;
                }

            }
            Common.m_lngGetStringBySQL(bytDbIndex, "select 值 from Cost_tj_KcLx where xmid=" + xmid + " and gcid=" + gcid + " and type='设计费计费额'", ref strResult);
            if(strResult!="")
             txtJsgs.Text= strResult;

            Common.m_lngGetStringBySQL(bytDbIndex, "select 值 from Cost_tj_KcLx where xmid=" + xmid + " and gcid=" + gcid + " and type='主材价差'", ref strResult);

            if (String.IsNullOrEmpty(strResult)==false)
                txt_zcjcgs.Text  =strResult;

            Common.m_lngGetStringBySQL(bytDbIndex, "select 值 from Cost_tj_KcLx where xmid=" + xmid + " and gcid=" + gcid + " and type='一笔性设计费'", ref strResult);
            if (String.IsNullOrEmpty(strResult) == false)
                txtybfy.Text = strResult;


            if (dygz!="")
            {
                // Drops the last two characters of the trimmed grade, so "220kV" gives "220". The
                // trimmed text must be at least two characters long or Substring throws.
                strDy = dygz.Trim().Substring(0,dygz.Trim().Length-2 );
            }

            //设计费初始值
            Common.m_lngGetStringBySQL(bytDbIndex, "select nr from cost_tj_gcbl where code = 'sjf' and xmid = '" + xmid + "' and gcid = '" + gcid + "'", ref strResult);
            // Saved design fee from cost_tj_gcbl, shown as the initial total; it is 0 when the
            // value does not parse, and textData may overwrite txtSum later in Load.
            decimal.TryParse(strResult, out dcmGcblNr); 
            txtSum.Text = dcmGcblNr.ToString();

            #region 设计费表
            // One fixed header row and one fixed number column, plus two data columns for amount
            // and fee/rate, which m_mthComputeBz and m_mthComputeGw read by name.
            gridCk.Rows.Fixed = 1;
            gridCk.Cols.Fixed = 1;
            gridCk.Cols.Count = 3;
            GirdCaption();
            gridCk.Cols[1].Name = "totalfee";
            gridCk.Cols[2].Name = "basefee";
            gridCk.Cols[1].TextAlignFixed = TextAlignEnum.CenterCenter;
            gridCk.Cols[2].TextAlignFixed = TextAlignEnum.CenterCenter;
            gridCk.Cols[1].TextAlign = TextAlignEnum.LeftCenter;
            gridCk.Cols[2].TextAlign = TextAlignEnum.LeftCenter;
            // Removes all data rows so GridCkData starts from the header alone.
            gridCk.Rows.Count = gridCk.Rows.Fixed;
            #endregion
            
            
            

            // The engineering type and grade combos only apply to method three.
            panel5.Visible = false;
            if (rdogw.Checked)
            {
                panel5.Visible = true;

                GclxData();
                DataTable data=null;
                
                // Restores the saved engineering type row. Assigning the combo texts can fire
                // their TextChanged handlers, which reload grades and the fee table. The explicit
                // strDy and dylx assignments after them make the saved values the final ones.
                Common.m_lngGetDataBySQL(bytDbIndex, "select 名称,值,类型 from Cost_tj_KcLx where type='工程类型' and xmid=" + xmid + " and gcid=" + gcid, out data);
                if(data.Rows.Count >0)
                {

                    cbo_gclx.Text = data.Rows[0][0].ToString();
                    cbo_djbz.Text = data.Rows[0][1].ToString() ;
                    strDy = data.Rows[0][1].ToString() ;
                    dylx = data.Rows[0][2].ToString();
                }

            }

            GridCkData();
            #region 规则表
            // Eight columns. jssortid, code and id stay hidden, and number and name are read-only,
            // so users can only edit the formula and amount cells, which triggers AfterEdit and a
            // recompute.
            gridGz.Rows.Fixed = 1;
            gridGz.Cols.Fixed = 1;
            gridGz.Rows.Count = gridGz.Rows.Fixed;
            gridGz.Cols.Count = 8;
            gridGz.Cols[1].Caption = "序号";
            gridGz.Cols[2].Caption = "项目名称";
            gridGz.Cols[5].Caption = "计算基数";
            gridGz.Cols[6].Caption = "金额（元）/参数值";
            gridGz.Cols[1].Name = "xh";
            gridGz.Cols[2].Name = "mc";
            gridGz.Cols[3].Name = "jssortid";
            gridGz.Cols[4].Name = "code";
            gridGz.Cols[5].Name = "jsgs";
            gridGz.Cols[6].Name = "je";
            gridGz.Cols[7].Name = "id";
            gridGz.Cols[1].Width = 30;
            gridGz.Cols[2].Width = 120;
            gridGz.Cols[5].Width = 110;
            gridGz.Cols[6].Width = 120;
            gridGz.Cols[1].TextAlignFixed = TextAlignEnum.CenterCenter;
            gridGz.Cols[2].TextAlignFixed = TextAlignEnum.CenterCenter;
            gridGz.Cols[1].TextAlign = TextAlignEnum.LeftCenter;
            gridGz.Cols[2].TextAlign = TextAlignEnum.LeftCenter;
            gridGz.Cols[3].Visible = false;
            gridGz.Cols[4].Visible = false;
            gridGz.Cols[5].TextAlign = TextAlignEnum.LeftCenter;
            gridGz.Cols[6].TextAlign = TextAlignEnum.RightCenter;
            gridGz.Cols[7].Visible = false;
            gridGz.Cols[1].AllowEditing = false;
            gridGz.Cols[2].AllowEditing = false;
            GridGzData();

            #endregion

            // Fills the distribution-network fields from Cost_mb_gs; this also replaces txtSum
            // whenever a row of type "1" exists.
            textData();

            #region 拼网设计
            gridpwflb.Rows.Fixed = 1;
            gridpwflb.Cols.Fixed = 1;
            gridpwflb.Cols.Count = 3;
            gridpwflb.Cols[1].Caption = "计算额（万元）";
            gridpwflb.Cols[2].Caption = "费率（%）";
            gridpwflb.Cols[1].Name = "totalfee";
            gridpwflb.Cols[2].Name = "basefee";
            gridpwflb.Cols[1].TextAlignFixed = TextAlignEnum.CenterCenter;
            gridpwflb.Cols[2].TextAlignFixed = TextAlignEnum.CenterCenter;
            gridpwflb.Cols[1].TextAlign = TextAlignEnum.LeftCenter;
            gridpwflb.Cols[2].TextAlign = TextAlignEnum.LeftCenter;
            // gridCk.Rows.Fixed is 1 here, the same as gridpwflb's fixed row count, so the grid is
            // cut back to its header.
            gridpwflb.Rows.Count = gridCk.Rows.Fixed;
            GridPwfl();
            #endregion

            // Only now may change handlers recompute; the first calculation runs with all grids
            // loaded.
            blkg = true;
            m_mthCompute();

        }

        private void textData()
        {
            DataTable data = null;
            // Every row is visited, so when several rows match a test the last one wins.
            Common.m_lngGetDataBySQL(bytDbIndex, "select * from Cost_mb_gs ", out data);
            foreach (DataRow row in data.Rows)
            {
                if (row["type"].ToString() == "1")
                {
                    pwsjfgs.Text = row["gs"].ToString();
                    // The same template value feeds both the base display and the bottom total.
                    sjfjs.Text = row["fl1"].ToString();
                    txtSum.Text = row["fl1"].ToString();
                    

                }

                if (row["code"].ToString() == "pwsjfz")
                {
                    pwsjf.Text = row["fl1"].ToString();
                }
                if (row["type"].ToString() == "2")
                {
                    // An empty rate leaves the current pwsjfl text untouched.
                    if (row["fl1"].ToString() != "")
                        pwsjfl.Text = row["fl1"].ToString();
                }
            }
        }

        private void GclxData()
        {
            DataTable data = null;
            string strsql = "select 名称,电力类型 from Cost_tj_SjDj ";
            Common.m_lngGetDataBySQL(bytDbIndex, strsql, out data);
            cbo_gclx.ClearItems();
           if (data.Rows.Count>0)
           {
              // The index is set before DisplayMember; the second column (电力类型) is hidden but
              // still read by DyDjData and cbo_gclx_TextChanged.
              cbo_gclx.DataSource = data;
              cbo_gclx.SelectedIndex = 0;
              cbo_gclx.DisplayMember = "名称";
              cbo_gclx.DataMember = "电力类型";
              if (cbo_gclx.Splits[0].DisplayColumns[1] != null)//不显示第1列
                  cbo_gclx.Splits[0].DisplayColumns[1].Visible = false;
              cbo_gclx.ColumnWidth = cbo_gclx.Width - 20;
                
           }
        }
  
        private void DyDjData()
        {
            DataTable data = null;
            // Falls back to type "10" when the combo has no hidden second column.
            dylx = "10";
            if (cbo_gclx.Splits[0].DisplayColumns[1] != null)
            {
                // Reads the hidden 电力类型 value of the selected engineering type.
                dylx = cbo_gclx.Splits[0].DisplayColumns[1].DataColumn.Text;
            }
            // Distinct grades for that type from database 21, in ascending dydj order.
            string strsql = "select dydj,type from Cost_tj_sjck where type='"+SqlText(dylx)+"' group by dydj,type order by dydj";
            Common.m_lngGetDataBySQL(21, strsql, out data);
            // With no rows the grade combo keeps its previous items.
            if (data.Rows.Count > 0)
            {
                cbo_djbz.ClearItems();
                for (int i =  0; i < data.Rows.Count; i++)
                {
                    cbo_djbz.AddItem(data.Rows[i][0].ToString());
                }
              
                // Selecting the first grade fires cbo_djbz_TextChanged, which updates strDy and
                // reloads the fee table.
                cbo_djbz.SelectedIndex = 0;

              
                cbo_djbz.ColumnWidth = cbo_djbz.Width - 20;
            }
        }

        private void GridGzData()
        {
           
            // Method three uses the strSjlx rule set, and the other methods use set "1". The
            // project's own saved copy is tried first.
            string strsql = "select id,xh,mc,jssortid,code,jsgs,je from cost_tj_sjgz where xmid="+xmid+" and gcid="+gcid+"  and type='"+SqlText(rdogw.Checked?strSjlx:"1")+"'  order by sortid";
             Common.m_lngGetDataBySQL(bytDbIndex, strsql , out dtGz);
            if (dtGz.Rows.Count == 0)
            {

                // Without a project copy, the shared template rows from database 21 are used;
                // btnOK_Click later saves them as project rows with new ids.
                strsql = "select id,xh,mc,jssortid,code,jsgs,je from cost_tj_sjgz where type='" + SqlText(rdogw.Checked ? strSjlx : "1") + "'  order by sortid";
                Common.m_lngGetDataBySQL(21, strsql, out dtGz);

            } 
            if (dtGz.Rows.Count > 0)
            {
                int fix1 = gridGz.Rows.Count;
                int fix = gridGz.Rows.Fixed;

                // Removes row 1 once per data row, e.g. 5 rows with 1 fixed gives 4 removals; the
                // grid is only cleared when new rows were found.
                for (int i = fix1; i > fix; i--)
                {
                    gridGz.Rows.Remove(1);
                }
                for (int i = 0; i < dtGz.Rows.Count; i++)
                {
                    // Captures the formula texts that m_mthCompute and m_mthCompare key on; if no
                    // row has these codes the previous values remain.
                    if (dtGz.Rows[i]["code"].ToString() == "gcsjf")
                    {
                        strInitialGs = dtGz.Rows[i]["jsgs"].ToString();
                    }
                    else if (dtGz.Rows[i]["code"].ToString() == "sfjj")
                    {
                        strInitialGs1 = dtGz.Rows[i]["jsgs"].ToString();
                    }
                    gridGz.Rows.Add();
                    // Column 0 gets a running number; the rows keep the query's sortid order,
                    // which matters because later rows may refer to earlier f-row results.
                    gridGz.Rows[gridGz.Rows.Count - 1][0] = i + 1;
                    gridGz.Rows[gridGz.Rows.Count - 1][1] = dtGz.Rows[i]["xh"].ToString();
                    gridGz.Rows[gridGz.Rows.Count - 1][2] = dtGz.Rows[i]["mc"].ToString();
                    gridGz.Rows[gridGz.Rows.Count - 1][3] = dtGz.Rows[i]["jssortid"].ToString();
                    gridGz.Rows[gridGz.Rows.Count - 1][4] = dtGz.Rows[i]["code"].ToString();
                    gridGz.Rows[gridGz.Rows.Count - 1][5] = dtGz.Rows[i]["jsgs"].ToString();
                    gridGz.Rows[gridGz.Rows.Count - 1][6] = dtGz.Rows[i]["je"].ToString();
                    gridGz.Rows[gridGz.Rows.Count - 1][7] = dtGz.Rows[i]["id"].ToString();
                }
            }
        }

        private void GridPwfl()
        {
          

            // Reads all fee table rows with no type or grade filter, and overwrites the shared
            // dtCk.
            string strsql = "select totalfee,basefee from cost_tj_sjck   order by sortid";
            Common.m_lngGetDataBySQL(21, strsql, out dtCk);
            if (dtCk.Rows.Count > 0)
            {
                int fix1 = gridpwflb.Rows.Count;
                int fix = gridpwflb.Rows.Fixed;

                for (int i = fix1; i > fix; i--)
                {
                    gridpwflb.Rows.Remove(1);
                }
                for (int i = 0; i < dtCk.Rows.Count; i++)
                {
                    gridpwflb.Rows.Add();
                    gridpwflb.Rows[gridpwflb.Rows.Count - 1][0] = i + 1;
                    if (pwrb2.Checked) 
                    {
                        if (i == dtCk.Rows.Count - 1)
                        {
                            // Under pwrb2 the last row shows ">" plus the previous row's amount,
                            // which needs at least two rows.
                            gridpwflb.Rows[gridpwflb.Rows.Count - 1][1] = ">" + dtCk.Rows[i - 1]["totalfee"].ToString();
                        }
                        else
                        {
                            gridpwflb.Rows[gridpwflb.Rows.Count - 1][1] = "<" + dtCk.Rows[i]["totalfee"].ToString();
                        }
                    }
                    else
                    {
                        gridpwflb.Rows[gridpwflb.Rows.Count - 1][1] = "<" + dtCk.Rows[i]["totalfee"].ToString();
                    }
                    gridpwflb.Rows[gridpwflb.Rows.Count - 1][2] = dtCk.Rows[i]["basefee"].ToString();
                }
            }
        }



        private void GridCkData()
        {
            // Method three filters by dylx and strDy. The other methods read type "1" with an
            // empty grade.
            string strsql = "select totalfee,basefee from cost_tj_sjck where type='" + SqlText(rdogw.Checked ? dylx : "1") + "' and dydj='" + SqlText(rdogw.Checked ? strDy : "") + "'  order by sortid";
            Common.m_lngGetDataBySQL(21, strsql, out dtCk);
            if (dtCk.Rows.Count > 0)
            {
                int fix1 = gridCk.Rows.Count;
                int fix = gridCk.Rows.Fixed;

                for (int i = fix1; i > fix; i--)
                {
                    gridCk.Rows.Remove(1);
                }
                
                for (int i = 0; i < dtCk.Rows.Count; i++)
                {
                    gridCk.Rows.Add();
                    gridCk.Rows[gridCk.Rows.Count - 1][0] = i + 1;
                    if (rdogw.Checked)
                    {
                        if (i == dtCk.Rows.Count - 1)
                        {
                            // The last row of a method-three table is shown as ">" plus the
                            // previous row's amount; m_mthComputeGw relies on that marker to apply
                            // the open-ended rate.
                            gridCk.Rows[gridCk.Rows.Count - 1][1] = ">" + dtCk.Rows[i - 1]["totalfee"].ToString();
                        }
                        else
                        {
                            gridCk.Rows[gridCk.Rows.Count - 1][1] = dtCk.Rows[i]["totalfee"].ToString();
                        }                      
                    }
                    else
                    {
                        gridCk.Rows[gridCk.Rows.Count - 1][1] = dtCk.Rows[i]["totalfee"].ToString();
                    }
                    gridCk.Rows[gridCk.Rows.Count - 1][2] = dtCk.Rows[i]["basefee"].ToString();
                }
            }
        }

        private void GirdCaption()
        {
            // Method three tables hold amounts in ten-thousand yuan with percentage rates, and the
            // others hold yuan with base fees.
            if (rdogw.Checked)
            {
                gridCk.Cols[1].Caption = "计算额（万元）";
                gridCk.Cols[2].Caption = "费率（%）"; 
            }
            else
            {
                gridCk.Cols[1].Caption = "计算额（元）";
                gridCk.Cols[2].Caption = "收费基数（元）";
            }
        }

        /// <summary>
        /// Also wired to Leave on txt_zcjcgs, cbo_gclx and cbo_djbz, so leaving any of these
        /// recomputes.
        /// </summary>
        private void txtJsgs_Leave(object sender, EventArgs e)
        {
            m_mthCompute();
        }

        private void m_mthCompute()
        {
            // Clears the previous bracket highlight row by row; the cursor ends on the last row
            // until the fee method selects a new one.
            for (int i = gridCk.Rows.Fixed; i < gridCk.Rows.Count; i++)
            {
                gridCk.Rows[i].Selected = false;
                gridCk.Select(i,1);
                
            }
            // When the billing formula is still the rule's initial text, the summary-table figure
            // for that code is used directly instead of evaluating the formula.
            if (txtJsgs.Text.Trim() == strInitialGs
                && Common.m_intHzbType == 1 && Common.m_strJjfs == "1")//如果初始计费值和项目发改委计算取值一样，并且选择"规范建费"
            {
                string strResult = "";
                Common.m_lngGetStringBySQL(bytDbIndex, "select je from cost_tj_hzb where xmid = '" + xmid + "' and gcid = '" + gcid + "' and code = '" + SqlText(strInitialGs) + "'", ref strResult);
                if (Common.m_intHzbType == 1 && Common.m_strJjfs == "1")
                {
                    decimal dc = 0;
                    decimal.TryParse(strResult, out dc);
                    // The summary amount is scaled by 10000, e.g. 12.5 becomes 125000; an
                    // unparsable value becomes 0.
                    dc = dc * 10000;
                    strResult = dc.ToString();
                }
              
                if (strResult == "")
                {
                    strResult = "0";
                }

                // In this branch the material price difference is neither evaluated nor added.
                txtTotalFee0.Text = strResult;
                txtTotalFee.Text = strResult;
                m_mthCompare(Convert.ToDecimal(strResult));
            
            }
            else
            {



                decimal dcmTotalFee = 0;
                // The formula text is evaluated by the shared Calculater; a result that does not
                // parse counts as 0.
                Decimal.TryParse(ct.GetJsblz(txtJsgs.Text.Trim()), out dcmTotalFee);
                // Rounds to two places only when the text shows a fraction.
                if (dcmTotalFee.ToString().Contains("."))
                {
                    dcmTotalFee = Math.Round(dcmTotalFee,2);
                }
                    
                txtTotalFee0.Text = dcmTotalFee.ToString();

                decimal zcfee = 0;
                Decimal.TryParse(ct.GetJsblz(txt_zcjcgs.Text.Trim()), out zcfee);
                txt_zcjcje.Text = zcfee.ToString();
                
                // Billing amount = formula result + material difference, e.g. 800000 + 50000 =
                // 850000, which is what m_mthCompare receives.
                dcmTotalFee = dcmTotalFee + zcfee;//设计费计费额

                txtTotalFee.Text = dcmTotalFee.ToString();
                m_mthCompare(dcmTotalFee);
            
            }

           


        }

        private void m_mthCompare(decimal dcmValue)
        {
            double dc = 0;

            // Only methods two and three rebuild the fee expression; with the manual method txtGs1
            // keeps whatever it held before.
            if (rbAuto.Checked)
            {
                m_mthComputeBz(dcmValue);
            }
            if (rdogw.Checked)
            {
                m_mthComputeGw(dcmValue);
            }
            dc = Math.Round(Convert.ToDouble(ct.GetJsblz(txtGs1.Text)),2);

            txtDesignFee.Text = dc.ToString();

            

            string islem = "";
            // Resets shared LibComputeTJB static state before the rule rows are evaluated.
            LibComputeTJB.NormalFunction.m_strGCBLstrcs = "";
            LibComputeTJB.NormalFunction.m_strGCBL_ZDY = "";
            LibComputeTJB.NormalFunction.m_strGCBL_ROW = "";
            decimal Rusult = 0;
            string strCanShu = "";
            for (int i = gridGz.Rows.Fixed; i < gridGz.Rows.Count; i++)
            {
                // Rows with neither code nor formula are plain values: their amount is registered
                // as variable f plus the row index, and later formulas can use it.
                if (gridGz.GetData(i, "code").ToString() == "" && gridGz.GetData(i, "jsgs").ToString() == "")
                {
                    ct.m_mthAddRowBLZ("f" + i, gridGz.GetData(i, "je").ToString());
                    continue;
                }

                if (gridGz.GetData(i, "code").ToString() == strInitialGs)
                {
                    // The billing amount parameter restarts the string as "|name=value|". The
                    // base-fee parameter appends "name=value|", and once set the string is passed
                    // to every later row.
                    strCanShu = "|" + strInitialGs + "=" + dcmValue + "|";
                }
                else if (gridGz.GetData(i, "code").ToString() == strInitialGs1)
                {
                    strCanShu = strCanShu + strInitialGs1 + "=" + dc + "|";
                
                }

                islem = gridGz.GetData(i, "jsgs").ToString();
                // Each formula is evaluated with the parameters, rounded to two places and written
                // back. It is also stored as f plus the row index, so row order decides which
                // results a formula can see.
                Rusult = Math.Round(Convert.ToDecimal(ct.GetJsblz(strCanShu, islem)), 2);

                gridGz.SetData(i, "je", Rusult);
                ct.m_mthAddRowBLZ("f" + i, Rusult.ToString());
            }

            // The last rule row's amount is the design fee total; setting it fires
            // txtTotalResult_TextChanged, which copies it into txtSum.
            txtTotalResult.Text = gridGz.GetData(gridGz.Rows.Count - 1, "je").ToString();
        }
        /// <summary>
        /// Method two. Each row pairs an amount (totalfee) with its base fee (basefee), both in
        /// yuan, in ascending order. Below the first amount the fee is value × dcmRatio / 100. On
        /// an exact amount it is that row's base fee. Between two rows it is interpolated linearly.
        /// Example: with rows 200000→9000 and 500000→20900 and a value of 300000, the fee is
        /// (20900−9000)/(500000−200000)×(300000−200000)+9000 = 12966.67. Above the last amount
        /// the line through the last two rows is followed on.
        /// </summary>
        private void m_mthComputeBz(decimal dcmValue)
        {
            decimal dcmMaxValue = 0, dcmMinValue = 0, dcmLMaxValue = 0, dcmLMinValue = 0;
            // blLocation only stays false before any row has been passed, so the first branch can
            // only match on the first row.
            bool blLocation = false;
            //条件成立即为计算值所在的阶段
            for (int i = gridCk.Rows.Fixed; i < gridCk.Rows.Count; i++)
            {
                Decimal.TryParse(gridCk.Rows[i]["totalfee"].ToString(), out dcmMaxValue);
                Decimal.TryParse(gridCk.Rows[i]["basefee"].ToString(), out dcmMinValue);
                // The rbAuto test is always true here because m_mthCompare calls this method only
                // for method two.
                if (dcmValue < dcmMaxValue && blLocation == false && rbAuto.Checked)
                {
                    txtGs1.Text = dcmValue + "*" +  dcmRatio
                                               + "/100";
                    gridCk.Rows[i].Selected = true;
                    gridCk.Select(i, 1);
                    blLocation = true;
                    break;
                }
                else if (dcmValue == dcmMaxValue)
                {
                    // An exact table amount takes the listed base fee without interpolation.
                    txtGs1.Text = dcmMinValue.ToString();
                    break;
                }
                else if (dcmValue < dcmMaxValue || i == gridCk.Rows.Count - 1)
                {
                    //(新收费基数-上一收费基数)/(计算值-上一计算值)=X/(下一计算值-上一计算值)   
                    //X=((新收费基数-上一收费基数)/(计算值-上一计算值))*(下一计算值-上一计算值)+上一收费基数
                    txtGs1.Text = "((" + dcmMinValue.ToString() + "-" + dcmLMinValue.ToString()
                                    + ")/(" + dcmMaxValue.ToString() + "-" + dcmLMaxValue.ToString()
                                    + "))*(" + dcmValue.ToString() + "-" + dcmLMaxValue.ToString()
                                    + ")+" + dcmLMinValue.ToString();
                    // Both bracketing rows are highlighted. If this is the only row, the lower
                    // bounds are still 0, so the line runs from (0,0) to that row.
                    gridCk.Rows[i].Selected = true;
                    gridCk.Rows[i-1].Selected = true;
                    gridCk.Select(i, 1);

                    break;
                }
                else
                {
                    // Remembers this row as the lower bracket for the next iteration.
                    dcmLMaxValue = dcmMaxValue;
                    dcmLMinValue = dcmMinValue;
                    blLocation = true;
                }

            }

        }

        private void m_mthComputeGw(decimal dcmValue)
        {
            // The local dcmRatio hides the field of the same name; rates here come from each table
            // row.
            decimal dcmMax = 0, dcmRatio = 0;
            string expression = "";

            for (int i = gridCk.Rows.Fixed; i < gridCk.Rows.Count; i++)
            {

                string wanyuan = gridCk.Rows[i]["totalfee"].ToString();

                if (wanyuan.Contains(">"))
                {
                    wanyuan = wanyuan.Substring(1, wanyuan.Length - 1);
                }

                Decimal.TryParse(wanyuan, out dcmMax);
                // Table amounts are in ten-thousand yuan, so 50 becomes 500000 before comparing
                // with the billing amount in yuan.
                dcmMax = dcmMax * 10000;
                Decimal.TryParse(gridCk.Rows[i]["basefee"].ToString(), out dcmRatio);

                // Progressive tiers: with rows 50→3, 100→2.5 and ">100"→2, a value of 800000 gives
                // 500000*3/100+(800000-500000)*2.5/100 = 22500. A value of 1500000 adds every
                // tier, giving 15000+12500+10000 = 37500.
                if (dcmValue <= dcmMax && i == gridCk.Rows.Fixed) //计算值小于计算额
                {
                    expression = dcmValue + "*" + dcmRatio + "/100";
                    break;
                }
                else
                {
                    if (gridCk.Rows[i]["totalfee"].ToString().Contains(">"))//计算值大于最后一个计算额
                    {
                        // For the ">" row dcmMax is the previous row's amount, so this adds the
                        // part of the value above the last bracket.
                        expression = expression + "+(" + dcmValue + "-" + dcmMax + ")*" + dcmRatio + "/100";
                    }
                    else if (dcmMax < dcmValue)//计算值大于计算额，并且在工程中不断变化的量
                    {
                        if (expression == "")
                        {
                            // The first tier that is fully exceeded contributes its whole amount.
                            expression = (dcmMax + "*" + dcmRatio + "/100");
                        }
                        else
                        {
                            // A middle tier that is fully exceeded contributes the width between
                            // its amount and the previous amount.
                            expression = expression + "+(" + dcmMax + "-" + (Convert.ToDecimal(gridCk.Rows[i - 1]["totalfee"].ToString()) * 10000).ToString() + ")*" + dcmRatio + "/100";
                        }
                    }
                    else//计算值处中间但不是最后一个
                    {
                        // The tier containing the value contributes only the part above the
                        // previous amount, and the walk stops there.
                        expression = expression + "+(" + dcmValue + "-" + (Convert.ToDecimal(gridCk.Rows[i - 1]["totalfee"].ToString()) * 10000).ToString() + ")*" + dcmRatio + "/100";
                        break;
                    }
                }
                
            }

            // The expression is only built here; m_mthCompare evaluates it.
            txtGs1.Text = expression;
        }

        /// <summary>
        /// Editing a formula or amount cell recomputes all rows with the edited values.
        /// </summary>
        private void gridGz_AfterEdit(object sender, RowColEventArgs e)
        {
            m_mthCompute();
        }

        private void txtGs1_Leave(object sender, EventArgs e)
        {
            m_mthCompute();
        }

        private void rbAuto_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
             
          

            // All writes are collected here and run together by m_lngEditDataBySQLArr near the
            // end.
            ArrayList sqlec = new ArrayList();
            string strsql = "";
            //设计费校正
            string strZndysj = rbAuto.Checked ? "1" : "0";
            // Records whether the table method was chosen; this update has no project filter.
            sqlec.Add("update cost_tj_set set nr = '" + strZndysj + "' where code = 'zdsj'");

            decimal dcm = 0;
            //一笔费用
            if (rbByHand.Checked)
            {
                Decimal.TryParse(txtybfy.Text, out dcm);
                // The stored fee is the parsed lump sum for the manual method and the parsed
                // txtSum otherwise; text that does not parse is stored as 0.
                strZndysj = dcm.ToString();
            }
            else 
            {
                //自动计算的话，就计取设计费合计值
                Decimal.TryParse(txtSum.Text, out dcm);
                strZndysj = dcm.ToString();
            }
            sqlec.Add("update cost_tj_gcbl set nr = '" + strZndysj + "' where xmid = '" + xmid + "' and gcid = '" + gcid + "' and code='sjf'");


            //缓存数据

            strsql = "select id from Cost_tj_KcLx where xmid="+xmid +" and gcid="+gcid+" and type='设计费选择方法'";
            
            // dtCk is reused as scratch for the id lookups; the fee grid already holds its own
            // copy of the table.
            Common.m_lngGetDataBySQL(bytDbIndex, strsql, out dtCk);
            string strCheckedType = "1";
            int intNextId = 0;
            if (rbAuto.Checked)
            {
                strCheckedType = "2";
            }
            if (rdogw.Checked)
            {
                strCheckedType = "3";
            }
            if (dtCk.Rows.Count == 0)
            {
                // Inserts are only queued, so GetMaxid returns the same value on each call;
                // Math.Max with intNextId keeps the ids of queued inserts distinct.
                int intId = Math.Max(Common.GetMaxid("Cost_tj_sjgz", "id", Convert.ToInt32(bytDbIndex)), intNextId);
                sqlec.Add("INSERT INTO Cost_tj_KcLx(id,类型,名称,值,type,xmid,gcid) VALUES(" + intId + ",'"+SqlText(rdogw.Checked?strSjlx:"1")+"','设计费选择方法','" + strCheckedType + "','设计费选择方法'," + xmid + "," + gcid + ")"); 
                intNextId = intId + 1;
            }
            else
            {
                sqlec.Add("update Cost_tj_KcLx set 类型='"+ SqlText(rdogw.Checked?strSjlx:"1") +"',值='" + strCheckedType + "' where xmid = '" + xmid + "' and gcid = '" + gcid + "' and type='设计费选择方法'");
            }
            // Methods two and three cache their formulas, and method three also caches its
            // engineering type and grade.
            if (!rbByHand.Checked)
            {
                if (rdogw.Checked)
                {
                    strsql = "select id from Cost_tj_KcLx where xmid=" + xmid + " and gcid=" + gcid + " and type='工程类型'";

                    Common.m_lngGetDataBySQL(bytDbIndex, strsql, out dtCk);
                    if (dtCk.Rows.Count == 0)
                    {
                        int intId = Math.Max(Common.GetMaxid("Cost_tj_sjgz", "id", Convert.ToInt32(bytDbIndex)), intNextId);
                        sqlec.Add("INSERT INTO Cost_tj_KcLx(id,类型,名称,值,type,xmid,gcid) VALUES(" + intId + ",'" + SqlText(rdogw.Checked ? dylx : "1") + "','" + SqlText(cbo_gclx.Text) + "','" + SqlText(cbo_djbz.Text) + "','工程类型'," + xmid + "," + gcid + ")"); 
                        intNextId = intId + 1;

                    }
                    else
                    {
                        sqlec.Add("update Cost_tj_KcLx set 名称='" + SqlText(cbo_gclx.Text) + "', 值='" + SqlText(cbo_djbz.Text) + "',类型='" + SqlText(dylx) + "' where xmid = '" + xmid + "' and gcid = '" + gcid + "' and type='工程类型'");

                    }                    
                }

              
                //设计费计费额
                strsql = "select id from Cost_tj_KcLx where xmid=" + xmid + " and gcid=" + gcid + " and type='设计费计费额'";

                Common.m_lngGetDataBySQL(bytDbIndex, strsql, out dtCk);
                // The billing formula and material difference rows are inserted together when the
                // first is missing and updated together otherwise.
                if (dtCk.Rows.Count == 0)
                {
                    int intId = Math.Max(Common.GetMaxid("Cost_tj_sjgz", "id", Convert.ToInt32(bytDbIndex)), intNextId);
                    sqlec.Add("INSERT INTO Cost_tj_KcLx(id,类型,名称,值,type,xmid,gcid) VALUES(" + intId + ",'" + SqlText(rdogw.Checked?strSjlx:"1") + "','设计费计费额','" + SqlText(txtJsgs.Text) + "','设计费计费额'," + xmid + "," + gcid + ")");
                    intId = intId + 1;
                    sqlec.Add("INSERT INTO Cost_tj_KcLx(id,类型,名称,值,type,xmid,gcid) VALUES(" + intId + ",'" + SqlText(rdogw.Checked ? strSjlx : "1") + "','主材价差','" + SqlText(txt_zcjcgs.Text) + "','主材价差'," + xmid + "," + gcid + ")");
                    intNextId = intId + 1;

                }
                else
                {
                    sqlec.Add("update Cost_tj_KcLx set 值='" + SqlText(txtJsgs.Text)  + "' where xmid = '" + xmid + "' and gcid = '" + gcid + "' and type='设计费计费额'");
                    sqlec.Add("update Cost_tj_KcLx set 值='" + SqlText(txt_zcjcgs.Text) + "' where xmid = '" + xmid + "' and gcid = '" + gcid + "' and type='主材价差'");

                }


               


            }

            //一笔性费用
            if (rbByHand.Checked)
            {
                strsql = "select id from Cost_tj_KcLx where xmid=" + xmid + " and gcid=" + gcid + " and type='一笔性设计费'";

                Common.m_lngGetDataBySQL(bytDbIndex, strsql, out dtCk);
                if (dtCk.Rows.Count == 0)
                {
                    int intId = Math.Max(Common.GetMaxid("Cost_tj_sjgz", "id", Convert.ToInt32(bytDbIndex)), intNextId);
                    sqlec.Add("INSERT INTO Cost_tj_KcLx(id,类型,名称,值,type,xmid,gcid) VALUES(" + intId + ",'" + SqlText(rdogw.Checked ? strSjlx : "1") + "','一笔性设计费','" + SqlText(txtybfy.Text) + "','一笔性设计费'," + xmid + "," + gcid + ")");
                    intNextId = intId + 1;

                }
                else
                {
                    sqlec.Add("update Cost_tj_KcLx set 值='" + SqlText(txtybfy.Text) + "' where xmid = '" + xmid + "' and gcid = '" + gcid + "' and type='一笔性设计费'");

                }
            
            }
             




            //缓存公式
            strsql = "select id from cost_tj_sjgz where xmid=" + xmid + " and gcid=" + gcid + " and type='" + SqlText(rdogw.Checked ? strSjlx : "1") + "'";

         

            Common.m_lngGetDataBySQL(bytDbIndex, strsql, out dtCk);
            // Without project rule rows for this type, every grid row is inserted as a new project
            // row with consecutive ids, using the id as sortid. An amount that does not parse is
            // stored as 0.
            if (dtCk.Rows.Count == 0)
            {
                int intId = Common.GetMaxid("Cost_tj_sjgz", "id", Convert.ToInt32(bytDbIndex));
                decimal jsgs=new decimal(0);
                for (int i = gridGz.Rows.Fixed; i < gridGz.Rows.Count; i++)
                {
                    
                    decimal.TryParse(gridGz.Rows[i]["je"].ToString(), out jsgs);
                    sqlec.Add("INSERT INTO Cost_tj_sjgz (id,xh,mc,jssortid,code,jsgs,je,sortid,xmid,gcid,type) VALUES (" + intId + ",'" + SqlText(gridGz.Rows[i]["xh"].ToString()) + "','" + SqlText(gridGz.Rows[i]["mc"].ToString()) + "','" + SqlText(gridGz.Rows[i]["jssortid"]) + "','" + SqlText(gridGz.Rows[i]["code"]) + "','" + SqlText(gridGz.Rows[i]["jsgs"]) + "','"+jsgs.ToString()+"','" + intId + "'," + xmid + "," + gcid + ",'" + SqlText(rdogw.Checked ? strSjlx : "1") + "')");
                    intId = intId + 1;
                }
                // Project rule rows of the other method family are deleted, so each project keeps
                // one rule set at a time.
                if(rdogw.Checked)
                {
                   sqlec.Add("DELETE FROM Cost_tj_sjgz where xmid=" + xmid + " and gcid=" + gcid + " and type=1");
                }
                else
                {
                    sqlec.Add("DELETE FROM Cost_tj_sjgz where xmid=" + xmid + " and gcid=" + gcid + " and type<>'1'");
                }
                
            }
            else
            {
                for (int i = gridGz.Rows.Fixed; i < gridGz.Rows.Count; i++)
                {
                    // Existing rows are updated by the hidden id column, one statement for the
                    // formula and one for the amount.
                    sqlec.Add("update cost_tj_sjgz set jsgs = '" + SqlText(gridGz.GetData(i , "jsgs").ToString().Trim()) + "' where id = '" + SqlText(gridGz.GetData(i, "id").ToString()) + "'");
                    sqlec.Add("update cost_tj_sjgz set je = '" + SqlText(gridGz.GetData(i, "je").ToString().Trim()) + "' where id = '" + SqlText(gridGz.GetData(i, "id").ToString()) + "'");
                }
            }
            
            // Runs every queued statement in one call.
            Common.m_lngEditDataBySQLArr(bytDbIndex,(string [])sqlec.ToArray(typeof(string)));
            // 方法二、三的计费额是汇总表重算设计费（Calculater.dblGetDesignFee）所用的工程变量 gcsjf
            if (!rbByHand.Checked)
            {
                Common.m_lngEditDataWithParam(bytDbIndex, "update cost_tj_gcbl set nr = @nr where xmid = @xmid and gcid = @gcid and code = 'gcsjf'",
                    new List<SQLiteParameter[]> { new SQLiteParameter[] { new SQLiteParameter("@nr", txtTotalFee.Text), new SQLiteParameter("@xmid", xmid), new SQLiteParameter("@gcid", gcid) } });
                // Reloads engineering variables only after the batch has written them.
                NormalFunction.m_mthGetGcbl(new string[] { xmid }, gcid, bytDbIndex);
            }
             // For software type "2" with the lump-sum option, the raw lump-sum text is also kept
             // in Common.ybsjf.
             if (Common.softType=="2" && pwrb1.Checked)
              Common.ybsjf=txtybfy.Text;
            // The event fires after saving, so handlers read the stored values.
            if (OnReturnComputeDesignFee != null)
            {
                OnReturnComputeDesignFee();
            }

            Close();
        }

        private static string SqlText(object value)
        {
            // Doubles single quotes for use inside SQL string literals, e.g. a'b becomes a''b; a
            // null value gives an empty string.
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Wired to all three method radios, so it can run more than once per switch; it reads
        /// every radio's state instead of the sender.
        /// </summary>
        private void rbByHand_CheckedChanged(object sender, EventArgs e)
        {
            if (rbByHand.Checked)
            {
                panel3.Visible = true;
                panel1.Visible = false;
                // Copies the lump-sum text unevaluated, unlike txtybfy_TextChanged, which
                // evaluates it.
                txtSum.Text = txtybfy.Text;


            }
            if (rbAuto.Checked || rdogw.Checked)
            {
                panel3.Visible = false;
                panel1.Visible = true;
                txtSum.Text = txtTotalResult.Text;


                // During Load blkg is false, so only the panels and total change; afterwards the
                // captions, fee table and rule set are reloaded for the new method before
                // recomputing.
                if (blkg)
                {
                    if (rdogw.Checked)
                    {
                        panel5.Visible = true;
                        if (cbo_gclx.Text == "")
                        {

                            // The engineering type list is only loaded when the combo is still
                            // empty, so an earlier selection survives switching methods.
                            GclxData();


                        }
                    }
                    else
                        panel5.Visible = false;

                    GirdCaption();
                    GridCkData();
                    GridGzData();
                    m_mthCompute();
                }

            }
        }

        private void txtTotalResult_TextChanged(object sender, EventArgs e)
        {
            // Keeps the bottom total in step with the current method whenever the computed result
            // changes.
            if (rbByHand.Checked)
            {
                txtSum.Text = txtybfy.Text;
            }
            else
            {
                txtSum.Text = txtTotalResult.Text;
            }
        }

        private void c1SplitterPanel3_Click(object sender, EventArgs e)
        {

        }

        private void btnSz_Click(object sender, EventArgs e)
        {
            // Opens the material price difference dialog modally with the same database index and
            // project ids; GetJc receives its value.
            frmCost_ZcJc fm = new frmCost_ZcJc();
            fm.Tag = Tag;
            fm.ShowInTaskbar = false;
            fm.VisualStyle = VisualStyle;
            fm.xmid = xmid;
            fm.gcid = gcid;
            fm.ReturnZcJcValue += new ReturnsZcJcValue(GetJc);

            fm.ShowDialog();

        }

        private void GetJc(string jc)
        {
          // Convert.ToDecimal throws if the returned text is not numeric. Both the formula box and
          // the amount box get the number, and the formula change recomputes through
          // txt_zcjcgs_TextChanged.
          decimal jsbl= Convert.ToDecimal(jc);
          txt_zcjcgs.Text = jsbl.ToString();

          txt_zcjcje.Text = jsbl.ToString();
        }

        private void gridGz_Click(object sender, EventArgs e)
        {

        }

        private void txtybfy_TextChanged(object sender, EventArgs e)
        {
            // Only while the lump-sum panel is shown; the text is evaluated as an expression
            // before it becomes the total.
            if (panel3.Visible)
            {
                txtSum.Text = ct.GetJsblz(txtybfy.Text);
            }
        }

        private void txt_zcjcgs_TextChanged(object sender, EventArgs e)
        {
            // Recomputes on every text change once loading is done, including the change GetJc
            // makes.
            if (blkg)
            {
                m_mthCompute();
            }
        }

        private void cbo_gclx_TextChanged(object sender, EventArgs e)
        {
            // Only reloads grades when the hidden type column exists.
            if (cbo_gclx.Splits[0].DisplayColumns[1] != null)
            {
                DyDjData();
            }
      
        }

        private void cbo_djbz_TextChanged(object sender, EventArgs e)
        {
            if (cbo_djbz.Text !="")
            {
                // Updates the grade filter and reloads the fee table; the fee itself is recomputed
                // only when a control's Leave calls m_mthCompute.
                strDy = cbo_djbz.Text.Trim();
                GridCkData();
                if (cbo_djbz.Splits[0].DisplayColumns[1] != null)
                    strSjlx = cbo_djbz.Splits[0].DisplayColumns[1].DataColumn.Text;//缺少此句会导致按 type 查询出错
            }
        }

        private void pwrb2_Click(object sender, EventArgs e)
        {

        }

        private void pwrb2_CheckedChanged(object sender, EventArgs e)
        {
            // pwrb2 shows the distribution-network content and reloads its template values; pwrb1
            // shows the lump-sum panel.
            if (pwrb2.Checked)
            {
                panel3.Visible = false;
                pwContent.Visible = true;
                textData();
            }
            if (pwrb1.Checked)
            {
                panel3.Visible = true;
                pwContent.Visible = false;
            }
            // Always rebuilds the rate grid, because its amount labels depend on whether pwrb2 is
            // checked.
            GridPwfl();
        }
    }
}
