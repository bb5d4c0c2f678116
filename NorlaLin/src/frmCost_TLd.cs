/*
 * Dialog that tags concrete rows of one project with a slump value or a sand type, then saves the
 * changes. On load it reads the matching rows into the grid and blanks the dw and ggftype columns.
 * The three buttons run settld on the selected rows; it rewrites each mc text and fills dw or
 * ggftype. OK sends every row with a filled dw or ggftype to jsclphb. Rows where jsclphb returns
 * "1" get their new mc saved in one batch, followed by a recompute on the owning form. Callers set
 * bytDB, xmid, gcid and Tag before showing it.
 */
using System;
using System.Windows.Forms;
using LibComputeTJB;

namespace NorlaLin
{
    public partial class frmCost_TLd : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>
        /// Database index passed to every GridOperation call and to the batch update.
        /// </summary>
        public byte bytDB = new byte();
        /// <summary>
        /// Slump value and mc suffix, both filled by the callback from the slump detail dialog.
        /// </summary>
        string m_strsl = "";
        string m_strMc = "";
        GridOperation go = null;
        public int xmid = 0;
        public int gcid = 0;
        public frmCost_TLd()
        {
            InitializeComponent();
            go = new GridOperation();
        }

        //新加的确定按钮事件，根据读取的数据库中相关信息设置砼坍落度，砼类型数据
        private void btn_Ok_Click(object sender, EventArgs e)
        {
            string strid = "";
            string strdw = "0";
            string strlx = "";
            string strtsflag = "";
            System.Collections.ArrayList strSQL = new System.Collections.ArrayList();

            //1,确定需要修改的数据库中的行也就是行号
            //2,从数据库读取出的时候均为用户自定义以后的数据
            for (int iRow = c1FlexGrid1.Rows.Fixed; iRow < c1FlexGrid1.Rows.Count; iRow++)
            {
                // Row id sits in the last grid column.
                strid = c1FlexGrid1.GetData(iRow, c1FlexGrid1.Cols.Count - 1).ToString();
                strdw = c1FlexGrid1.Rows[iRow]["dw"].ToString();
                strlx = c1FlexGrid1.Rows[iRow]["ggftype"].ToString();
                // Load blanked both columns, so only rows a button changed in this session are
                // processed.
                if (strdw.Length > 0 || strlx.Length > 0)
                {
                    // jsclphb takes an integer, so a sand-only row with no slump sends 0.
                    if (strdw.Length == 0)
                    {
                        strdw = "0";
                    }
                    strtsflag = go.jsclphb(bytDB, 21, strid, System.Convert.ToInt32(strdw), strlx, xmid.ToString(), gcid.ToString());
                    if (strtsflag == "1")
                    {
                        // Single quotes are doubled so the name fits inside the SQL string
                        // literal.
                        strSQL.Add("update cost_tj_tjb set mc='" + c1FlexGrid1.Rows[iRow]["mc"].ToString().Replace("'", "''") + "' where id=" + strid);
                    }
                }
            }

            // The save and the recompute on the owning form run only when at least one row
            // changed.
            if (strSQL.Count > 0)
            {
                // Tag must be a frmCost_fbfx whose ParentForm is a frmCost_tj; m_blnNW stays true
                // only while ComputeTotal runs.
                LibComputeTJB.Common.m_lngEditDataBySQLArr(this.bytDB, (string[])strSQL.ToArray(typeof(string)));
                ((frmCost_fbfx)this.Tag).m_blnNW = true;
                ((frmCost_fbfx)this.Tag).ComputeTotal(true);
                ((frmCost_fbfx)this.Tag).m_blnNW = false;
                ((frmCost_tj)((frmCost_fbfx)this.Tag).ParentForm).m_mthSetWhetherCompute(((frmCost_fbfx)this.Tag).Parent.Tag.ToString());
            }
            this.Close();
        }


        //新加的取消按钮事件
        private void btn_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void frmCost_TLd_Load(object sender, EventArgs e)
        {
            go.m_mthSetTableTitle(bytDB, "-7", c1FlexGrid1, "Cost_tj_Hlb_view");
            // A width of 0 hides the gcl column.
            c1FlexGrid1.Cols["gcl"].Width = 0;
            c1FlexGrid1.Cols["deh"].Width = 70;
            c1FlexGrid1.Cols["deh"].Caption = "定额号";
            c1FlexGrid1.Cols["mc"].Width = 420;
            c1FlexGrid1.Cols["dw"].Width = 80;
            c1FlexGrid1.Cols["dw"].Caption = "坍落度";
            c1FlexGrid1.Cols["ggftype"].Caption = "类型";
            c1FlexGrid1.Cols["ggftype"].Width = 78;
            go.m_mthLoadGridData(bytDB, c1FlexGrid1, " delb in(5,6) and lb=1 and xmid=" + xmid + " and gcid=" + gcid, 0, c1FlexGrid1.Cols["deh"].SafeIndex, false);
            // Clearing dw and ggftype here is what lets btn_Ok_Click recognise rows edited in this
            // session.
            for (Int32 i = c1FlexGrid1.Rows.Fixed; i < c1FlexGrid1.Rows.Count; i++)
            {
                c1FlexGrid1.SetData(i, c1FlexGrid1.Cols["dw"].Index, "");
                c1FlexGrid1.SetData(i, c1FlexGrid1.Cols["ggftype"].Index, "");
            }

        }

        /// <summary>
        /// With type "0" only the selected rows change; any other value changes every row. lb picks
        /// the action: slump, fine sand or extra-fine sand.
        /// </summary>
        private void settld(string type,string lb)
        {
            int ichecked = 0;
            // The slump action first asks for a value; it stops if the dialog is not confirmed or
            // no mc suffix has been returned.
            if (lb == "坍落度")
            {
                frmCost_TldDet frm = new frmCost_TldDet();
                frm.ReturnTldValue += new ReturnsTldValue(det_ReturnTldValue);
                frm.ShowInTaskbar = false;
                DialogResult diabrn = frm.ShowDialog();
                if (diabrn != DialogResult.OK || m_strMc.Length == 0)
                {
                    return;
                }
            }
            for (Int32 i = c1FlexGrid1.Rows.Fixed; i < c1FlexGrid1.Rows.Count; i++)
            {
                string strVlaue = c1FlexGrid1.Rows[i]["mc"].ToString();
                ichecked = 0;
                if (type == "0")
                {
                    if (c1FlexGrid1.Rows[i].Selected == true)
                    {
                        ichecked = 1;
                    }
                }
                else
                {
                    ichecked = 1;//全部设置
                }
                
                if (ichecked == 1)
                {
                    // Fine sand skips rows that already carry a slump suffix. Any existing sand
                    // prefix is removed before "(细砂)" is added, so "(特细砂)X" becomes "(细砂)X".
                    if (lb == "细砂" && strVlaue.IndexOf("(砼坍落度") < 0)
                    {
                        if (strVlaue.StartsWith("(特细砂)") || strVlaue.StartsWith("(细砂)"))
                        {
                            strVlaue = strVlaue.Replace("(特细砂)", "");
                            strVlaue = strVlaue.Replace("(细砂)", "");
                        }
                        strVlaue = "(细砂)" +strVlaue;
                        c1FlexGrid1.SetData(i, c1FlexGrid1.Cols["mc"].Index,strVlaue);
                        c1FlexGrid1.SetData(i, c1FlexGrid1.Cols["ggftype"].Index, "细砂");
                    }
                    // Extra-fine sand skips rows already prefixed with it and removes a "(细砂)"
                    // prefix before adding its own.
                    if (lb == "特细砂" && strVlaue.IndexOf("(砼坍落度") < 0 && !strVlaue.StartsWith("(特细砂)"))
                    {
                        strVlaue = strVlaue.Replace("(细砂)", "");
                        strVlaue = "(特细砂)" +strVlaue;
                        c1FlexGrid1.SetData(i, c1FlexGrid1.Cols["mc"].Index, strVlaue);
                        c1FlexGrid1.SetData(i, c1FlexGrid1.Cols["ggftype"].Index, "特细砂");
                    }
                    // Slump applies only to rows without a sand prefix. An earlier "(砼坍落度" suffix
                    // is cut off before the new one is added, so a second application replaces the
                    // suffix instead of stacking it.
                    if (lb == "坍落度" && !strVlaue.StartsWith("(特细砂)") && !strVlaue.StartsWith("(细砂)"))
                    {
                        if (strVlaue.IndexOf("(砼坍落度") + 1 > 0)
                        {
                            strVlaue = strVlaue.Substring(0, strVlaue.IndexOf("(砼坍落度"));
                        }
                        c1FlexGrid1.SetData(i, c1FlexGrid1.Cols["dw"].Index, m_strsl);
                        c1FlexGrid1.SetData(i, c1FlexGrid1.Cols["mc"].Index, strVlaue + m_strMc);
                    }                     
                }
            }
        }

        /// <summary>
        /// The row argument is not used; only the value and the name suffix are stored for settld.
        /// </summary>
        private void det_ReturnTldValue(string strvalue, string mc,int row)
        {  
            m_strsl = strvalue;
            m_strMc = mc;
        }

        private void btn_tld_Click(object sender, EventArgs e)
        {
            settld("0","坍落度");
        }

        private void btn_txs_Click(object sender, EventArgs e)
        {
            settld("0","特细砂");
        }

        private void btn_xs_Click(object sender, EventArgs e)
        {
            settld("0","细砂");
        }
    }
}
