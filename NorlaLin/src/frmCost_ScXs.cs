/*
 * Multiplies the market unit price of cost items by a coefficient the user types in. The cost
 * items can be limited to one category chosen by radio button, and only the current project's rows
 * are changed. Load builds the project filter from gcid and xmid, which the caller sets
 * beforehand. OK then joins that filter to the category filter and updates both cost_tj_cjb and
 * cost_tj_hlb in the database whose index is in Tag. The caller can be told through reflash once
 * the update has been applied.
 */
using System;
using System.Windows.Forms;
using LibComputeTJB;
using NorlaLin.PublicTools;
using C1.Win.C1SplitContainer;

namespace NorlaLin
{
    public partial class frmCost_ScXs : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>
        /// Signature of the callback that lets the opener reload its data after prices change.
        /// </summary>
        public delegate void ReflashHander();
        /// <summary>
        /// Invoked only after the user confirms and both updates have run.
        /// </summary>
        public ReflashHander reflash;
        //当前是第几数据库
        private byte m_bytDbIndex;

        /// <summary>
        /// Style name applied to the form in Load through CommonFunction.m_mthSetVisualStyle.
        /// </summary>
        public string m_strVisualStyle = "";
        public string xmid = "";
        public string gcid = "";
        /// <summary>
        /// Project filter built in Load and appended after the category WHERE clause of every
        /// update, so it must begin with " and".
        /// </summary>
        string gcxmwhere = "";

        //调色调花类
        GridOperation go;

        public frmCost_ScXs()
        {
            InitializeComponent();
            go = new GridOperation();
        }

        private void frmCost_ScXs_Load(object sender, EventArgs e)
        {
            // Tag carries the index of the database the updates run against.
            m_bytDbIndex = Convert.ToByte(this.Tag);
            // A gcid of "0" filters on xmid alone as a quoted string; any other gcid adds both ids
            // as bare values.
            if (gcid == "0")
            {
                gcxmwhere = " and xmid = '" + (xmid ?? "").Replace("'", "''") + "'";
            }
            else
            {
                gcxmwhere = " and gcid=" + gcid + " and xmid=" + xmid;
            }
            CommonFunction.m_mthSetVisualStyle(this, m_strVisualStyle);
                     
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            // Empty input shows the prompt below and leaves the prices untouched.
            if (txt_xs.Text.Trim() != "")
            {
                string where = "";
                // The radio buttons share one panel, so only one is checked and only one of these
                // clauses is kept; "全部" is checked by default and yields the always-true "1=1". 人工
                // maps to cjlb 1, 材料 to cjlb 2 or 4, 机械 to cjlb 3, 主材 to cjlb 5 and 设备 to cjlb 6.
                if (rdo_qb.Checked == true)
                {
                    where= "where 1=1 " ;
                }
                if (rdo_rg.Checked == true)
                {
                    where = " where cjlb=1 ";
                }
                if (rdo_cl.Checked == true)
                {
                    where = " where (cjlb=2 or cjlb=4)";
                }
                if (rdo_jx.Checked == true)
                {
                    where =" where cjlb=3";
                }
                if (rdo_zc.Checked == true)
                {
                    where = " where cjlb=5";
                }
                if (rdo_sb.Checked == true)
                {
                    where = " where cjlb=6";
                }
                
                // The DialogResult's name is compared as text, so only "Yes" applies the change.
                string delete = MessageBox.Show("是否对所有工料机的市场价格进行调整？", Common.productName, MessageBoxButtons.YesNo, MessageBoxIcon.Question).ToString();
                if (delete == "Yes")
                {
                    // When isygz is "1", schs is also rewritten from scdj, scsl taken as a
                    // percentage, and the coefficient.
                    if (Common.isygz == "1")
                    {
                        // Adding 0.00000001 before rounding to 2 places nudges half-way values
                        // upward, e.g. scdj 12.345 × 1.1 = 13.5795 becomes 13.58.
                        Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_cjb set scdj=round(scdj*" + Convert.ToDouble(txt_xs.Text) + "+0.00000001,2),schs=round(scdj*(1+scsl/100)*" + Convert.ToDouble(txt_xs.Text) + "+0.00000001,2) "+
                                                                 "   "+where +gcxmwhere);
                        // In cost_tj_hlb only rows with iszdj = 0 are scaled.
                        Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_hlb set scdj=round(scdj*" + Convert.ToDouble(txt_xs.Text) + "+0.00000001,2),schs=round(scdj*(1+scsl/100)*" + Convert.ToDouble(txt_xs.Text) + "+0.00000001,2) " +
                                                                 " " +where+gcxmwhere+" and iszdj = 0");                        
                    }
                    else
                    {
                        Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_cjb set scdj=round(scdj*" + Convert.ToDouble(txt_xs.Text) + "+0.00000001,2) " + 
                                                                 where+gcxmwhere);
                        Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_hlb set scdj=round(scdj*" + Convert.ToDouble(txt_xs.Text) + "+0.00000001,2) " +
                                                                 where + gcxmwhere + " and iszdj = 0");                        
                    }

                    if (reflash != null)
                    {
                        reflash();
                    }
                }
                // Closes whether or not the user confirmed.
                this.Close();
            }
            else
            {
                string show = MessageBox.Show("请输入调整系数!", Common.productName, MessageBoxButtons.OK, MessageBoxIcon.Information).ToString();
            }
        }
      
        private void btn_close_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #region 输入限制
        /// <summary>
        /// Lets only digits, backspace (8) and a single '.' into the coefficient, and rejects a
        /// leading '.'. While the text is exactly "0", only '.' or backspace is accepted, so "0"
        /// followed by "5" is blocked but "0." is allowed.
        /// </summary>
        private void txt_xs_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0' || e.KeyChar > '9'))
            {
                if (e.KeyChar != 8 && e.KeyChar != '.')
                    e.Handled = true;             //无效的按键
            }
            if (e.KeyChar == '.' && ((TextBox)sender).Text.IndexOf('.') != -1)
                e.Handled = true;
            if (e.KeyChar == '.' && ((TextBox)sender).Text == "")
                e.Handled = true;
            if (e.KeyChar != '.' && e.KeyChar != 8 && ((TextBox)sender).Text == "0")
                e.Handled = true;
                   
        }

        #endregion

       

        
    }
}
