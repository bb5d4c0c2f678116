/*
 * Recalculates and writes independent-fee figures for the project rows selected by the public xmid
 * and gcid fields, working directly on the Cost_tj_gcf and Cost_tj_tjb tables through the Common
 * SQL helpers. tzgcf evaluates each fee's formula against the totals of its linked Cost_tj_tjb row
 * and then scales those totals by percentage coefficients. InsertDxzjf adds one Cost_tj_tjb row
 * for each distinct fee, and EditZjf rebuilds amounts, price differences and totals from grouped
 * sub-item fees. m_mthSetTabVisible looks up the template id for gcid and rebuilds the shared
 * Common.m_hstNeedCompute table from tab settings. Every query splices xmid and gcid into its
 * text, so both must be set before any call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using C1.Win.C1Ribbon;
using System.Security.Cryptography;
using System.EnterpriseServices;

namespace LibComputeTJB
{
    /// <summary>
    /// 之前实现的，已经弃用，不关心
    /// </summary>
    public partial class ComputeTJB1
    {
        private Calculater clt = new Calculater();
        private Calc computetjbjs = new Calc();
        private ComputeTJBFB ctf = new ComputeTJBFB();
        /// <summary>
        /// Default values used until a caller assigns them. The update statements in tzgcf insert
        /// xmid and gcid without quotes, so those statements need them to hold numeric text.
        /// </summary>
        public string xmid = "";
        public string gcid = "0";
        public bool boozcde = false;
        public decimal xtzl = 0;
        public decimal xtgcl1 = 0;
        public decimal xtsl1 = 0;
        public decimal xtjl1 = 0;
        public decimal xtgcl2 = 0;
        public decimal xtgcl7 = 0;
        public decimal xtsl2 = 0;
        public decimal xtsl3 = 0;
        public decimal xtjl2 = 0;
        public decimal xtjl = 0;
        public decimal xtgcl3 = 0;
        public decimal xtgcl8 = 0;
        public decimal xtsl = 0;
        public decimal xtjl3 = 0;
        public decimal xtgcl4 = 0;
        public decimal xtgcl9 = 0;
        public decimal xtsl4 = 0;
        public decimal xtjl4 = 0;
        public decimal xtgcl5 = 0;
        public decimal xtsl5 = 0;
        public decimal xtjl5 = 0;
        public decimal xtgcl6 = 0;
        public decimal xtjl6 = 0;
        public decimal xtgcl0 = 0;
        public decimal sdbl = 0;
        public decimal gsbl = 0;
        public decimal jlbl = 0;
        public decimal ybbl = 0;
        public decimal pdbl = 0;
        public decimal qlbl = 0;
        public decimal zlbl = 0;
        public bool jsbl = true;
        /// <summary>
        /// Ten slots that all start as null.
        /// </summary>
        public string[] strdlxltz = new string[10];
        public Dictionary<string, string> dic = new Dictionary<string, string>();
        public bool jsfy = true;
        public ArrayList altjbid = new ArrayList();
        /// <summary>
        /// These tables and ids start as null or empty, and nothing in this file assigns them.
        /// </summary>
        private DataTable tjb = null;
        private DataTable hlb = null;
        private DataTable cjb = null;
        private string tjbid = "";
        private string hlbid = "";
        private string cjbid = "";
        private string tjbsorid = "";
        private string hlbsorid = "";
        private string cjbsorid = "";

        /// <summary>
        /// 重新计算独立费人工费、材料费、机械费和管理费
        /// </summary>
        private void tzgcf(byte m_bytDbIndex) //此方法目前没有地方调用
        {
            try
            {
                Calculater js = new Calculater();
                DataTable dt = new DataTable();
                DataTable dta = new DataTable();
                DataTable dtaa = new DataTable();
                double rgf, clf, jxf, glf,//调价独立费系数调整前人工费，材料费，机械费，管理费
                    rgf1, clf1, jxf1, glf1,//重算调整后的人工费，材料费，机械费，管理费
                    gcl, rgfhj, clfhj, jxfhj, glfhj, hj, hj1;
                string strSQL = "", jsstr = "";
                // Reads one row per fee of this project: tjbid links to Cost_tj_tjb, js holds a
                // formula text, and xs, rgxs, clxs, jxxs and glxs are percentages used below.
                strSQL = "select tjbid,js,mc,xs,rgxs,clxs,jxxs,glxs from Cost_tj_gcf where xmid='" + xmid + "' and gcid='" + gcid + "'";
                Common.m_lngGetDataBySQL(m_bytDbIndex, strSQL, out dta); //调独立费子目费用
                foreach (DataRow dr in dta.Rows)
                {
                    // Fetches the linked Cost_tj_tjb row. A fee with no matching row is skipped,
                    // and neither of its updates runs.
                    strSQL = "select id,rgfhj,clfhj,jxfhj,glfhj from Cost_tj_tjb where xmid='" + xmid + "' and gcid='" + gcid + "'  and id='" + dr["tjbid"].ToString() + "'";
                    Common.m_lngGetDataBySQL(m_bytDbIndex, strSQL, out dt);
                    if (dt.Rows.Count > 0)
                    {
                        // If the value does not parse, for example a database null rendered as an
                        // empty string, TryParse leaves the variable at 0, so that component
                        // enters the formula as 0.
                        double.TryParse(dt.Rows[0]["rgfhj"].ToString(), out rgfhj);
                        double.TryParse(dt.Rows[0]["clfhj"].ToString(), out clfhj);
                        double.TryParse(dt.Rows[0]["jxfhj"].ToString(), out jxfhj);
                        double.TryParse(dt.Rows[0]["glfhj"].ToString(), out glfhj);
                        jsstr = dr["js"].ToString();
                        // The token names are swapped for their numbers. For example, js
                        // "rgfhj+clfhj" with rgfhj 100 and clfhj 50 becomes "100+50" before it is
                        // passed to Calculated.
                        jsstr = jsstr.Replace("rgfhj", rgfhj.ToString());
                        jsstr = jsstr.Replace("clfhj", clfhj.ToString());
                        jsstr = jsstr.Replace("jxfhj", jxfhj.ToString());
                        jsstr = jsstr.Replace("glfhj", glfhj.ToString());
                        hj = js.Calculated(jsstr);
                        // The first update stores the unscaled totals in rgf/clf/jxf/glf together
                        // with the formula result hj. This has to happen before the totals are
                        // overwritten with scaled values below.
                        strSQL = @"update Cost_tj_gcf set rgf=" + rgfhj + ",clf=" + clfhj + ",jxf=" + jxfhj + ",glf=" + glfhj + ",hj=" + hj + " where tjbid='" + dt.Rows[0]["id"].ToString() + "'  and xmid=" + xmid + " and gcid=" + gcid + "";
                        Common.m_lngEditDataBySQL(m_bytDbIndex, strSQL);


                        // Quantity percentage xs and the four component percentages. An unparsable
                        // value becomes 0, which makes that scaled total 0.
                        double.TryParse(dr["xs"].ToString(), out gcl);
                        double.TryParse(dr["rgxs"].ToString(), out rgf1);
                        double.TryParse(dr["clxs"].ToString(), out clf1);
                        double.TryParse(dr["jxxs"].ToString(), out jxf1);
                        double.TryParse(dr["glxs"].ToString(), out glf1);
                        // Scaled total = total × xs/100 × coefficient/100, rounded to 2 places
                        // with halves away from zero. Example: 200 × 0.5 × 0.8 = 80.00.
                        rgfhj = Math.Round(rgfhj * (gcl / 100) * (rgf1 / 100), 2, MidpointRounding.AwayFromZero);
                        clfhj = Math.Round(clfhj * (gcl / 100) * (clf1 / 100), 2, MidpointRounding.AwayFromZero);
                        jxfhj = Math.Round(jxfhj * (gcl / 100) * (jxf1 / 100), 2, MidpointRounding.AwayFromZero);
                        glfhj = Math.Round(glfhj * (gcl / 100) * (glf1 / 100), 2, MidpointRounding.AwayFromZero);
                        // The second update writes the scaled values to the *hj columns, so each
                        // fee row ends up holding both the raw and the scaled totals.
                        strSQL = @"update Cost_tj_gcf set rgfhj=" + rgfhj + ",clfhj=" + clfhj + ",jxfhj=" + jxfhj + ",glfhj=" + glfhj + " where tjbid='" + dt.Rows[0]["id"].ToString() + "'  and xmid=" + xmid + " and gcid=" + gcid + "";
                        Common.m_lngEditDataBySQL(m_bytDbIndex, strSQL);
                    }
                }
            }
            catch (Exception e)
            {
                // An exception ends processing of all remaining fees. Updates already sent for
                // earlier fees stay, because each one is issued on its own.
                MessageBox.Show(e.Message);
            }
        }
        /// <summary>
        /// 插入文本或公式计算的独立费
        /// </summary>
        private void InsertDxzjf(byte m_bytDbIndex) //此方法目前没有地方调用
        {
            try
            {
                List<string> list = new List<string>();
                DataTable dt = new DataTable();//取费文件类别中选定的费用
                DataTable dta = new DataTable();
                string strSQL = "";
                string sortid = "";
                string id = "";
                string dxzjfid = "";
                string fyxs = "";
                double dfyxs = 0;
                // Gives one row per distinct (id1, mc) pair among this project's fees.
                strSQL = "select id1,mc from Cost_tj_gcf   " +
                    "where xmid='" + xmid + "' and gcid='" + gcid + "' group by id1,mc";  //取出独立费
                Common.m_lngGetDataBySQL(m_bytDbIndex, strSQL, out dt);
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    DataRow tr = dt.Rows[j];
                    // limit 1 takes a single matching tjbid when several fee rows share the same
                    // name and id1.
                    Common.m_lngGetStringBySQL(m_bytDbIndex, "select tjbid from Cost_tj_gcf where mc='" + tr["mc"] + "' and xmid='" + xmid + "' and gcid='" + gcid + "' and id1='" + tr["id1"] + "' limit 1", ref dxzjfid);
                    // This query filters by mc but not by id1, so fees with the same name under
                    // different id1 values all get the first xs found. For example, xs 150 becomes
                    // dfyxs 1.5.
                    Common.m_lngGetStringBySQL(m_bytDbIndex, "select xs from Cost_tj_gcf where mc='" + tr["mc"] + "' and xmid='" + xmid + "' and gcid='" + gcid + "' limit 1", ref fyxs);
                    double.TryParse(fyxs, out dfyxs);
                    dfyxs = dfyxs / 100;
                    // The insert below reads this result by position: column 0 is zjid and column
                    // 2 is pid.
                    strSQL = "select zjid,tjid,pid from Cost_tj_tjb where id='" + dxzjfid + "' and xmid='" + xmid + "' and gcid='" + gcid + "' ";
                    Common.m_lngGetDataBySQL(m_bytDbIndex, strSQL, out dta);
                    if (dta.Rows.Count > 0)
                    {
                        string yslb = "1";
                        // sortid is the maximum over the whole table plus one, not just over this
                        // project. On an empty table it is 1.
                        Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull( max(sortid),0)+1 from Cost_tj_tjb", ref sortid);
                        Common.m_lngDoProcedureGetID(m_bytDbIndex, "Cost_tj_tjb", "id", ref id, 0);
                        // yslb copies tjid when tjid is 2 or 3 and stays "1" otherwise. For
                        // example, tjid 5 gives yslb 1.
                        if (dta.Rows[0]["tjid"].ToString() == "2")
                        {
                            yslb = "2";
                        }
                        if (dta.Rows[0]["tjid"].ToString() == "3")
                        {
                            yslb = "3";
                        }
                        // INSERT … SELECT with constants and no FROM inserts exactly one row.
                        // Values map to the column list by position: gcl receives dfyxs, and the
                        // final column fyid receives the yslb variable.
                        strSQL = @"insert into  Cost_tj_tjb(id,pid,lb,mc,dw,delb,yslb,tjid,zjid,code,jbdw,factor,xmid,gcid,sortid,gcl,fyid) select '" + id + "','" + dta.Rows[0][2].ToString() + "','费用','" + tr["mc"].ToString() + "','元',12,-15," + dta.Rows[0]["tjid"].ToString() + ",'" + dta.Rows[0][0].ToString() + "','" + Common.m_intCode + "','元',1,'" + xmid + "','" + gcid + "','" + sortid + "'," + dfyxs + "," + yslb + "";
                        Common.m_lngEditDataBySQL(m_bytDbIndex, strSQL);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }
        /// <summary>
        /// 弃用，不会看，抄的初一版本
        /// </summary>
        private void EditZjf(byte m_bytDbIndex) //此方法目前没有地方调用
        {
            DataTable dt_tjb = new DataTable(), dt = new DataTable(), dt_gcf = new DataTable();
            // Every Cost_tj_tjb row of the project is visited. Its columns 1 to 3 (rgxs, clxs,
            // jxxs) are later used as percentages for the price differences.
            string strSql = "select id,rgxs,clxs,jxxs from Cost_tj_tjb where xmid='" + xmid + "' and gcid='" + gcid + "'", id1 = "", fyid = "",
                tjbid = "",
                js = "";
            double rgxs = 0, clxs = 0, jxxs = 0,//程序中独立费的定额人工费、定额材料费、定额机械费
                glxs = 0, sj_rgxs = 0, sj_clxs = 0, sj_jxxs = 0, gcl = 0,//工程子目费用中定额人工费、定额材料费、定额机械费、定额管理费、工程量
                rgfsum = 0, clfsum = 0, jxfsum = 0, glfsum = 0, sj_rgfsum = 0, sj_clfsum = 0, sj_jxfsum = 0, sj_glfsum = 0,//工程子目费用中人工费、材料费、机械费、管理费
                /**************************************************************************
                拟实现的功能是将费用中的独立费的，工程量=工程子目费用中系数*子目费用，
                 * 然后独立费人工费=该独立费汇总的人工费*工程量*程序中独立费的类别的独立费系数
                 * 材料费，机械费，管理费同人工费，工程量增加的时候在确定插入独立费的时候要
                 * 考虑增加子目费用中该条子目费用的系数值，调价的时候，会增加子目费用中系数的人工费系数，材料费系数，机械费系数
                 * 在计算独立费人工费，材料费，机械费的时候都要程序中该类别独立费系数，子目费用中系数，子目费用中的人工费系数，材料费系数，机械费系数，管理费系数.
                 * 
                 * 
                 * 
                 *****************************************************************************/
                rgf = 0, clf = 0, jxf = 0, glf = 0,//程序中独立费的独立费人工费，材料费，机械费，管理费
                rgf1 = 0, clf1 = 0, jxf1 = 0, glf1 = 0,//常规的电网工程造价计算方法中独立费的调整后的人工费，材料费，机械费，管理费
                gcl1 = 0, rgf2 = 0, clf2 = 0, jxf2 = 0, glf2 = 0,//调价时费用系数依附子目费用系数，该值需要在调价时增加在工程子目费用表中，作为费用系数
                sj_rgfhj = 0, sj_glfhj = 0, sj_jxfhj = 0, sj_clfhj = 0,//独立费中实际的合计人工费，材料费，机械费，管理费
                i_rgfhj = 0, i_glfhj = 0, i_jxfhj = 0, i_clfhj = 0,//独立费中定额的合计人工费，材料费，机械费，管理费
                sj_rgfjc = 0, sj_jxfjc = 0, sj_clfjc = 0,//独立费中独立费实际的差价人工费，材料费，机械费，管理费
                zmhj = 0, hj = 0;//子目费用合计，独立费合计

            Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dt_tjb);
            for (int i = 0; i < dt_tjb.Rows.Count; i++)
            {
                id1 = dt_tjb.Rows[i][0].ToString();
                // Using the tjb id as id1, this groups the positive-xs, non-zero sub-item fees by
                // name. Columns are read by index: 1 is the xs-weighted hj sum, 2 the plain hj
                // sum, and 3 to 6 the component sums.
                strSql = @"select mc,sum(hj*xs/100),sum(hj),sum(rgf),sum(clf),sum(jxf),sum(glf) from Cost_tj_gcf where id1='" + id1 + "' and lb='子目费用'  and xs>0  and hj<>0 and xmid='" + xmid + "' and gcid='" + gcid + "'   group by mc";
                Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dt);
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    double.TryParse(dt.Rows[j][1].ToString(), out gcl);
                    double.TryParse(dt.Rows[j][2].ToString(), out zmhj);
                    double.TryParse(dt.Rows[j][3].ToString(), out sj_rgfhj);
                    double.TryParse(dt.Rows[j][4].ToString(), out sj_clfhj);
                    double.TryParse(dt.Rows[j][5].ToString(), out sj_jxfhj);
                    double.TryParse(dt.Rows[j][6].ToString(), out sj_glfhj);
                    if (dt.Rows.Count > 0)
                    {
                        // The first row of this name with non-zero xs supplies the quantity
                        // percentage and the four component coefficients.
                        strSql = @"select xs,rgxs,clxs,jxxs,glxs from Cost_tj_gcf where id1='" + id1 + "' and lb='子目费用' and mc='" + dt.Rows[j][0].ToString() + "' and xmid='" + xmid + "' and gcid='" + gcid + "'   and xs<>0";
                        Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dt_gcf);
                        if (dt_gcf.Rows.Count > 0)
                        {
                            double.TryParse(dt_gcf.Rows[0][0].ToString(), out gcl1);
                            double.TryParse(dt_gcf.Rows[0][1].ToString(), out rgf2);
                            double.TryParse(dt_gcf.Rows[0][2].ToString(), out clf2);
                            double.TryParse(dt_gcf.Rows[0][3].ToString(), out jxf2);
                            double.TryParse(dt_gcf.Rows[0][4].ToString(), out glf2);
                            double.TryParse(dt_tjb.Rows[i][1].ToString(), out sj_rgfsum);
                            double.TryParse(dt_tjb.Rows[i][2].ToString(), out sj_clfsum);
                            double.TryParse(dt_tjb.Rows[i][3].ToString(), out sj_jxfsum);
                            // The row to update is the child of id1 (pid = id1) that has the same
                            // name.
                            strSql = @"select  id from Cost_tj_tjb where xmid='" + xmid + "' and gcid='" + gcid + "'  and pid='" + id1 + "' and mc='" + dt.Rows[j][0].ToString() + "'";
                            Common.m_lngGetStringBySQL(m_bytDbIndex, strSql, ref tjbid);
                            // Quantity used for the total: xs 150 gives 1.5.
                            gcl = gcl1 / 100;

                            // Amount = component sum × xs/100 × coefficient/100, rounded to 2
                            // places. Example: 1000 × 0.5 × 1.2 = 600.00.
                            i_rgfhj = Math.Round(sj_rgfhj * (gcl1 / 100) * (rgf2 / 100), 2, MidpointRounding.AwayFromZero);
                            i_clfhj = Math.Round(sj_clfhj * (gcl1 / 100) * (clf2 / 100), 2, MidpointRounding.AwayFromZero);
                            i_jxfhj = Math.Round(sj_jxfhj * (gcl1 / 100) * (jxf2 / 100), 2, MidpointRounding.AwayFromZero);
                            i_glfhj = Math.Round(sj_glfhj * (gcl1 / 100) * (glf2 / 100), 2, MidpointRounding.AwayFromZero);
                            // The amounts above are computed first, and a zero coefficient already
                            // makes them 0. These lines make the unit components written below
                            // agree with that.
                            sj_rgfhj = rgf2 == 0 ? 0 : sj_rgfhj;//实际没有人工费，就将上面算出的人工费置为0，如果没有系数，那么下面计算的时候，也是写0
                            sj_clfhj = clf2 == 0 ? 0 : sj_clfhj;
                            sj_jxfhj = jxf2 == 0 ? 0 : sj_jxfhj;
                            sj_glfhj = glf2 == 0 ? 0 : sj_glfhj;
                            // Price difference = amount × the tjb row's percentage/100. Example:
                            // 600 × 10/100 = 60.00. There is no management-fee difference.
                            sj_rgfjc = Math.Round(i_rgfhj * sj_rgfsum / 100, 2, MidpointRounding.AwayFromZero);
                            sj_clfjc = Math.Round(i_clfhj * sj_clfsum / 100, 2, MidpointRounding.AwayFromZero);
                            sj_jxfjc = Math.Round(i_jxfhj * sj_jxfsum / 100, 2, MidpointRounding.AwayFromZero);
                            // The raw and s-prefixed columns receive identical values, both for
                            // the unit components and for the amounts.
                            strSql = @"rgf=" + sj_rgfhj + ",clf=" + sj_clfhj + ",jxf=" + sj_jxfhj + "" +
                            ",glf=" + sj_glfhj + ",srgf=" + sj_rgfhj + ",sclf=" + sj_clfhj + ",sjxf=" + sj_jxfhj + ",sglf=" + sj_glfhj + "" +
                            ",rgfhj=" + i_rgfhj + ",clfhj=" + i_clfhj + ",jxfhj=" + i_jxfhj + ",glfhj=" + i_glfhj + ",srgfhj=" + i_rgfhj + ",sclfhj=" + i_clfhj + ",sjxfhj=" + i_jxfhj + ",sglfhj=" + i_glfhj + "" +
                            ",rgjc=" + sj_rgfjc + ",cljc=" + sj_clfjc + ",jxjc=" + sj_jxfjc + "";
                            clf = sj_clfhj;
                            rgf = sj_rgfhj;
                            jxf = sj_jxfhj;
                            glf = sj_glfhj;
                            // Unit price dj is the rounded sum of the four unit components. The
                            // total hj = dj × quantity is not rounded. Example: 100+50+30+20 =
                            // 200, and 200 × 1.5 = 300.
                            rgf1 = Math.Round(rgf + clf + jxf + glf, 2, MidpointRounding.AwayFromZero);
                            hj = rgf1 * gcl;
                            strSql += @",dj=" + rgf1 + ",dehj=" + hj + ",schj=" + hj + "";
                            // There is no try/catch in this method, so a failure here propagates
                            // to the caller. Rows updated earlier stay changed.
                            strSql = "update  Cost_tj_tjb  set " + strSql + " where id='" + tjbid + "'";
                            Common.m_lngEditDataBySQL(m_bytDbIndex, strSql);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 在窗口加载的时候会根据选定的造价编制方案显示不同的tab页有的方案不包括ctf类型，那么就不显示ctf的页子
        /// </summary>
        public void m_mthSetTabVisible()
        {
            string mbid = "";
            // A fixed connection index is used for the template lookup, and a different fixed
            // index (21) is used for the tab settings query below.
            byte m_bytDbIndex = 20;
            // The template is found by gcid alone.
            Common.m_lngGetStringBySQL(Convert.ToByte(m_bytDbIndex), "select mbid from cost_tj_xmb where gcid = '" + gcid + "'", ref mbid);

            // Static shared state: other code can read the current template id from Common.strMBID
            // after this call.
            Common.strMBID = mbid;//保存当前模板的编号
            #region ----重新从数据库中加载tab页数据源-----
            // Each call replaces the table, so flags from a previous template are discarded.
            Common.m_hstNeedCompute = new Hashtable();
            DataTable dt1 = null;
            // Sub-item tab rows for this template, in sortid order.
            Common.m_lngGetDataBySQL(21, @"select id,tname,ico,type,title,sortid,isyc,bz,jssortid from cost_tj_settab where type = 1 and pName='tjb '  and mbid='" + Common.strMBID + "' order by sortid", out dt1);//首先查询子目表的tab页
            if (dt1 != null && dt1.Rows.Count > 0)
            {
                DataRow dtrow = null;
                for (int i = 0; i < dt1.Rows.Count; i++)
                {
                    dtrow = dt1.Rows[i];
                    // Convert.ToInt16 throws on empty, non-numeric or out-of-range text, and
                    // nothing here catches it. A positive jssortid is added as false, and Add
                    // throws if that key repeats. A zero jssortid is added as true only once.
                    // Negative values are ignored. Example: values 0, 3, 0 give {"0": true, "3":
                    // false}.
                    if (Convert.ToInt16(dtrow["jssortid"].ToString()) > 0)
                    {
                        Common.m_hstNeedCompute.Add(dtrow["jssortid"].ToString(), false);
                    }
                    else if (Convert.ToInt16(dtrow["jssortid"].ToString()) == 0)
                    {
                        if (!Common.m_hstNeedCompute.Contains(dtrow["jssortid"].ToString()))
                            Common.m_hstNeedCompute.Add(dtrow["jssortid"].ToString(), true);
                    }
                }
                // Processes pending window messages after the table is rebuilt. This runs only
                // when at least one tab row was found.
                Application.DoEvents();
            }
            #endregion
        }
    }
}
