/*
 * Rebuilds the stored summary rows of one tjb id in cost_tj_hlb from a DataTable the caller
 * supplies, and adds any new cjid it meets to cost_tj_cjb. All queries are scoped by the
 * instance's xmid and gcid, and every string literal passes through EscapeSql. Work is done in
 * stages. The first batch deletes the old rows and inserts the new ones. When the tjb's iswh flag
 * is "1", a substitution rule may then swap one resource for another, and the labour and machine
 * prices are scaled by coefficients. After that, prices are copied back from cost_tj_cjb, and the
 * follow-up routines run. Each stage reads rows written by the stage before it, so the order of
 * the steps matters.
 */
using System;
using System.Collections;
using System.Text;
using System.Data;
using System.Windows.Forms;

namespace LibComputeTJB
{
	public partial class ComputeTJB1
   {
      /// <summary>
      /// Doubles each single quote so a value can sit inside a quoted SQL literal, for example a'b
      /// becomes a''b. A null value becomes an empty string, so a missing value is written as ''.
      /// </summary>
      private static string EscapeSql(string value)
      {
         return value == null ? "" : value.Replace("'", "''");
      }

      /// <summary>
      /// Returns 1 whenever it reaches the end. Exceptions from int.Parse, Convert.ToInt16 and
      /// Convert.ToDecimal on bad row values propagate to the caller. The sl, sortid and scdj
      /// columns of dtHlb are modified in place, so the caller sees those changes.
      /// </summary>
      public long m_lngAddHlb(byte m_bytDbIndex, DataTable dtHlb, string strTjbId, string strTjId)
      {
         //添加某个统计部下的某个统计量下的所有汇总数据

         ArrayList m_alSqls = new ArrayList ();
         DataRow m_dr;
         string m_strID = "";
         decimal m_dcmSl = 0;
         int m_intSortid= 0 ;

         //删除当前记录
         m_alSqls.Add("delete from cost_tj_hlb where tjbid = '" + EscapeSql(strTjbId) + "'");

         // Reserves a block of ids sized to the row count plus 10. The first id comes back in
         // m_strID and must parse as an int. Inserted rows take consecutive ids from that start.
         Common.m_lngDoProcedureGetID(m_bytDbIndex,"Cost_tj_hlb","id",ref m_strID,dtHlb.Rows.Count+10);
         m_intSortid = int.Parse(m_strID);
         DataTable m_dtbCjcj = null;
         string m_strSql = "select cjid from cost_tj_cjb where xmid= '"+ EscapeSql(this.xmid) +"' and gcid='" + EscapeSql(this.gcid) + "'";
         Common.m_lngGetDataBySQL(m_bytDbIndex, m_strSql, out m_dtbCjcj);
         StringBuilder m_strbCjcj = new StringBuilder ();
         // Builds a list such as ",12,345," of the cjids already in cost_tj_cjb. The membership
         // test below looks for ",x,", so "34" does not match inside "345".
         m_strbCjcj.Append(",");
         for(int i =0;i<m_dtbCjcj.Rows.Count;i++)
         {
            m_strbCjcj.Append(m_dtbCjcj.Rows[i][0] + ",");
         }
         
         string m_strIsGn = "";
         string m_strAreaType = "";
         Common.m_lngGetStringBySQL(m_bytDbIndex, "select nr from Cost_tj_gcxx where b1 = 'zymc' and xmid = '"+ EscapeSql(xmid) +"' and gcid = '"+ EscapeSql(gcid) +"'", ref m_strIsGn);
         Common.m_lngGetStringBySQL(m_bytDbIndex, "select nr from Cost_tj_gcxx where b1 = 'dqlb' and xmid = '"+ EscapeSql(xmid) +"' and gcid = '"+ EscapeSql(gcid) +"'", ref m_strAreaType);
         bool bIsGnAndNE = m_strIsGn.Contains("内河") && m_strAreaType == "东北地区" ; // 内河且东北地区 -->  00010001 的市场单价调整为78.43
         // Holds a separate sortid sequence that starts at 1. Because rows skipped by continue
         // advance neither counter, both ids and sortids stay consecutive over the rows actually
         // inserted.
         int m_intSortId = 1;
         foreach(DataRow m_dr1 in dtHlb.Rows)
         {
            //内河和东北地区
            
            if (m_dr1["cjid"].ToString() == "00010001" && bIsGnAndNE){
               // Writes back into the caller's row before the insert reads scdj, so the adjusted
               // price is stored.
               m_dr1["scdj"] = 78.43;

            }
            // If sl cannot be parsed, TryParse leaves m_dcmSl at 0, so the row is treated as
            // having zero quantity.
            decimal.TryParse(m_dr1["sl"].ToString(),out m_dcmSl);
            if (m_dr1["sortid"].ToString() == "") m_dr1["sortid"] = 0;//未指定sortid的
            // Zero-quantity rows are kept only when Common.zyid is 7 or 8. Otherwise they are
            // dropped and consume no id.
            if (m_dcmSl == 0 && (Common.zyid != 7 && Common.zyid != 8)) continue;  //用量为0的 不统计出来

            // Empty dedj, scdj and nbdj values become 0, and sc must convert to a 16-bit integer.
            m_alSqls.Add("insert into Cost_tj_hlb (id,sortid,tjbid,xmid,gcid,tjid,cjid,mc,xhgg,dw,sl,dedj,scdj,nbdj,cjlb,iszdj,sc,scbh,scxs,xs,ggftype,jslb,flmc) values ('"
               + m_intSortid + "',"+ m_intSortId+",'" + EscapeSql(strTjbId) + "','"+ EscapeSql(this.xmid) +"','"
               + EscapeSql(this.gcid) + "','"
               + EscapeSql(strTjId) + "','"
               + EscapeSql(m_dr1["cjid"].ToString()) + "','"
               + EscapeSql(m_dr1["mc"].ToString()) + "','"
               + EscapeSql(m_dr1["xhgg"].ToString()) + "','"
               + EscapeSql(m_dr1["dw"].ToString()) + "',"
               + m_dcmSl + ","
               + Convert.ToDecimal(m_dr1["dedj"].ToString()==""?0:m_dr1["dedj"]) + ","
               + Convert.ToDecimal(m_dr1["scdj"].ToString()==""?0:m_dr1["scdj"]) + ","             
               + Convert.ToDecimal(m_dr1["nbdj"].ToString()==""?0:m_dr1["nbdj"]) + ",'"
               + EscapeSql(m_dr1["cjlb"].ToString()) + "','"
               + EscapeSql(m_dr1["iszdj"].ToString()) + "',"
               + Convert.ToInt16(m_dr1["sc"]) + ",'"
               + EscapeSql(m_dr1["scbh"].ToString()) + "','"
               + EscapeSql(m_dr1["scxs"].ToString()) + "','"
               + EscapeSql(m_dr1["xs"].ToString()) + "','"
               + EscapeSql(m_dr1["ggftype"].ToString()) + "','"
               + EscapeSql(m_dr1["jslb"].ToString()) + "','"
               + EscapeSql(m_dr1["flmc"].ToString()) + "')");


            // When the cjid is not yet in the list, a cost_tj_cjb row is queued, with iszc set to
            // 1 only when cjlb is "5". The cjid is then appended to the list, so a cjid that
            // repeats in dtHlb is inserted into cost_tj_cjb only once.
            if (m_strbCjcj.ToString().IndexOf("," + m_dr1["cjid"].ToString() + ",") == -1)
            {
               //cjb没 这个材机 添加
               m_alSqls.Add("insert into cost_tj_cjb (xmid,gcid,sc,cjid,mc,xhgg,dw,dedj,scdj,nbdj,cjlb,scbh,scxs,sortid,bz,iszc) values ('" + 
                   EscapeSql(xmid) + "','"+
                   EscapeSql(this.gcid) + "','"+
                   EscapeSql(m_dr1["sc"].ToString()) + 
                   "','" + EscapeSql(m_dr1["cjid"].ToString()) +
                   "','" + EscapeSql(m_dr1["mc"].ToString()) +
                   "','" + EscapeSql(m_dr1["xhgg"].ToString()) +
                   "','" + EscapeSql(m_dr1["dw"].ToString()) + 
                   "'," + Convert.ToDecimal(m_dr1["dedj"].ToString()==""?0:m_dr1["dedj"])+ 
                   "," + Convert.ToDecimal(m_dr1["scdj"].ToString()==""?0:m_dr1["scdj"]) + 
                   "," + Convert.ToDecimal(m_dr1["nbdj"].ToString()==""?0:m_dr1["nbdj"]) +
                   "," + Convert.ToInt16(m_dr1["cjlb"].ToString() == ""?"0": m_dr1["cjlb"].ToString())+
                   ",'" + EscapeSql(m_dr1["scbh"].ToString()) +
                   "','" + EscapeSql(m_dr1["scxs"].ToString()) +
                   "','" + EscapeSql(m_dr1["sortid"].ToString ()) + "','',"+
                   Convert.ToInt16(m_dr1["cjlb"].ToString() == "5"?"1": "0") +
                   ")");
               m_strbCjcj.Append(m_dr1["cjid"].ToString() + ",");
            }

            m_intSortid =m_intSortid + 1;
            m_intSortId = m_intSortId + 1;
         }

         
         // Runs the delete and all inserts together. The queries that follow depend on these rows
         // being present.
         Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])m_alSqls.ToArray(typeof(string)));
         

         // 以下是危化费修正逻辑
         string tjbiswh = "";
         string strSllb = "";
         string tjbdeh = "";
         // 有些统计部设置不调整
         DataTable dtTemp = null;
         DataTable dtWFee = null;
         // If the tjb row is missing, iswh and sllb stay empty. The substitution and coefficient
         // branches are then skipped, and every price row takes the plain copy path.
         Common.m_lngGetDataBySQL(m_bytDbIndex,"select iswh,sllb,deh from cost_tj_tjb where id = '" + EscapeSql(strTjbId) + "'",out dtTemp);
            if (dtTemp.Rows.Count > 0)
            {
                tjbiswh = dtTemp.Rows[0]["iswh"].ToString();
                strSllb = dtTemp.Rows[0]["sllb"].ToString();
                tjbdeh = dtTemp.Rows[0]["deh"].ToString();
            }
         string strHlbId = "";
         DataTable dtMyHlb = null;
         string strCjSql = "";
         DataTable dtRyf = null;
         if (tjbiswh == "1"){
            string strHslb0 = "";
            // Reads the rule from database index 21. Brackets are stripped and the text is split
            // on '>'. The first piece is the cjid to replace and the second piece is its
            // replacement, so "[A]>[B]" gives A and B. Text after a second '>' is ignored.
            Common.m_lngGetStringBySQL(21,"select hsnr from cost_zy_hsxx where hslb = 0",ref strHslb0);
            if (strHslb0.Length > 0 && strHslb0.Contains(">")){
                string sHslb0A = strHslb0.Replace("[", "").Replace("]", "");
               string cjid_1 = sHslb0A.Split('>')[0];
               string sHslb0B = strHslb0.Replace("[","").Replace("]","");
               string cjid_2 = sHslb0B.Split('>')[1];
               // The comparison uses trim(cjid) so that rows whose cjid gained a trailing space
               // from the cjid||' ' updates below still match.
               Common.m_lngGetDataBySQL(m_bytDbIndex, "select id from cost_tj_hlb where tjbid = '" + EscapeSql(strTjbId) + "'" +
                    " and trim(cjid) = '" + EscapeSql(cjid_1) + "'",out dtMyHlb);
               if (dtMyHlb.Rows.Count > 0){
                  foreach( DataRow dr2 in dtMyHlb.Rows){
                     strHlbId = dr2["id"].ToString();
                     // When Common.intDbType is 0, the lookup is not filtered by zykid. Otherwise
                     // it is restricted to Common.strDEID.
                     if (Common.intDbType == 0){
                        strCjSql = "SELECT  a.cjid,a.mc,a.xhgg,a.dw,0 sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs,sccj,cj,a.sortid,bz,'' ggftype,1.00 xs,jslb,'' flmc FROM  Cost_zy_cjb a WHERE a.cjid = '" + EscapeSql(cjid_2) + "' order by a.sortid";
                     }else{
                        strCjSql = "SELECT  a.cjid,a.mc,a.xhgg,a.dw,0 sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs,sccj,cj,a.sortid,bz,'' ggftype,1.00 xs,jslb,'' flmc FROM  Cost_zy_cjb a WHERE a.cjid = '" + EscapeSql(cjid_2) + "' and zykid = '" + EscapeSql(Common.strDEID) + "' order by a.sortid";
                     }
                     Common.m_lngGetDataBySQL(21,strCjSql,out dtRyf);
                     if (dtRyf.Rows.Count > 0){
                        // Only the first replacement row, ordered by sortid, is used.
                        m_dr = dtRyf.Rows[0];
                        m_dcmSl = 0;
                        string _sl = "";
                        // Keeps the existing quantity of the row being replaced. Every other
                        // column comes from the replacement resource.
                        Common.m_lngGetStringBySQL(m_bytDbIndex,  "select sl from cost_tj_hlb  where id = '" + EscapeSql(strHlbId) + "'",ref _sl);
                        decimal.TryParse(_sl,out m_dcmSl);
                        // Runs at once rather than being batched, one update per matched row.
                        Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_hlb set cjid = '" + EscapeSql(m_dr["cjid"].ToString()) + "',mc = '" + EscapeSql(m_dr["mc"].ToString()) + "',xhgg = '" + EscapeSql(m_dr["xhgg"].ToString()) 
                        + "',dw='" + EscapeSql(m_dr["dw"].ToString()) + "',sl = " + m_dcmSl + ",dedj = '" + EscapeSql(m_dr["dedj"].ToString()) 
                        + "',scdj='" + EscapeSql(m_dr["scdj"].ToString()) + "',nbdj='" + EscapeSql(m_dr["nbdj"].ToString()) + "',cjlb='" + EscapeSql(m_dr["cjlb"].ToString()) +
                        "',iszdj='" + EscapeSql(m_dr["iszdj"].ToString()) + "',sc='" + EscapeSql(m_dr["sc"].ToString()) + "',scbh='" + EscapeSql(m_dr["scbh"].ToString()) + "'" +
                        ",scxs='" + EscapeSql(m_dr["scxs"].ToString()) + "',xs='" + EscapeSql(m_dr["xs"].ToString()) + "',ggftype='" + EscapeSql(m_dr["ggftype"].ToString()) + "',jslb = '" + EscapeSql(m_dr["jslb"].ToString()) + "'" +
                        " where id = '" + EscapeSql(strHlbId) + "'");
                        // Called after each replacement with a fresh empty StringBuilder, unlike
                        // the final call, which passes the accumulated cjid list.
                        m_lngAddCjb(m_bytDbIndex, strTjbId, "", "0", new StringBuilder());
                     }
                  }
               }
            }
         }
         // end

         // 包含非子机补正措施费通用材料
         m_strSql = "select b.cjid,a.dedj,a.scdj,a.nbdj,a.cjlb,b.id,b.jslb from Cost_tj_cjb as a inner join Cost_tj_hlb as b on b.cjid=a.cjid and b.xmid = a.xmid and b.gcid = a.gcid" +
            " where b.cjlb in (1,3) and b.iszdj = 0 and b.tjbid = '" + EscapeSql(strTjbId) + "' and b.cjlb <> 5 and a.xmid = '" + EscapeSql(this.xmid) + "' and a.gcid = '" + EscapeSql(this.gcid) + "'";
         Common.m_lngGetDataBySQL(m_bytDbIndex, m_strSql, out dtWFee);

         decimal m_decdedj = 0;
         decimal m_decscdj = 0;
         decimal m_decnbdj = 0;
         DataTable dtWf = null;
         if(dtWFee.Rows.Count > 0)
         {
            //根据ID批量写入
            m_alSqls.Clear ();
            foreach(DataRow dr1 in dtWFee.Rows)
            { 
                //温度系数调整
                if (tjbiswh == "1"){
                    // Handles the labour resource whose cjid equals Common.strrgfcjid.
                    if (dr1["cjid"].ToString() == Common.strrgfcjid) {
                        
                        //首先判断是否已转换
                        string result = null;
                        // The stored whrgdj value records whether the labour conversion for this
                        // xmid has already happened.
                        Common.m_lngGetStringBySQL(m_bytDbIndex, "select nr from cost_tj_set where xmid='" + EscapeSql(xmid) + "' and xmid='" + EscapeSql(xmid) + "' and code = 'whrgdj'", ref result);
                        if(result == "0")//说明没有转换过
                        {
                          decimal.TryParse(dr1["dedj"].ToString (),out m_decdedj);
                        decimal.TryParse(dr1["scdj"].ToString (),out m_decscdj);
                        decimal.TryParse(dr1["nbdj"].ToString (),out m_decnbdj);

                        // Each price is multiplied by the labour coefficient, a tiny amount is
                        // added, and the result is rounded to two places away from zero. For
                        // example, dedj 80 with a coefficient of 1.1 gives 88.00000001, which
                        // rounds to 88.00.
                        m_decdedj = Math.Round(m_decdedj * NormalFunction.m_dcmWhrgxs + Convert.ToDecimal (0.00000001),2, MidpointRounding.AwayFromZero);
                        m_decscdj = Math.Round(m_decscdj * NormalFunction.m_dcmWhrgxs + Convert.ToDecimal (0.00000001),2, MidpointRounding.AwayFromZero);
                        m_decnbdj = Math.Round(m_decnbdj * NormalFunction.m_dcmWhrgxs + Convert.ToDecimal (0.00000001),2, MidpointRounding.AwayFromZero);
                        
                        //回填统计部中的转换定额水单价
                            m_alSqls.Add("update cost_tj_set set nr = '" + m_decscdj.ToString() + "' where xmid='" + EscapeSql(xmid) + "' and code = 'whrgdj'");
                        //修改材机单价表定额单价，水单价，内定价
                            m_alSqls.Add("update cost_tj_cjb set dedj = " + m_decdedj + ",scdj = " + m_decscdj + ",nbdj = " + m_decnbdj
                                + " where cjid = '" + EscapeSql(dr1["cjid"].ToString()) + " ' and xmid = '" + EscapeSql(this.xmid) + "' and gcid = '" + EscapeSql(this.gcid) + "'" );
                        }
						else
						{
							//先计算
							//已转换后，后面调整温度系数的用转换后的人工费重新调整
							Common.m_lngGetDataBySQL(m_bytDbIndex, "select cjid,dedj,scdj,nbdj from cost_tj_cjb where cjid = '" + EscapeSql(dr1["cjid"].ToString ()) + " ' and xmid = '" + EscapeSql(this.xmid) + "' and gcid = '" + EscapeSql(this.gcid) + "'", out dtWf);
							// If a cost_tj_cjb row exists, its prices are taken as already
							// converted and used without scaling again. Otherwise the conversion
							// is computed from the joined row and written back.
							if(dtWf.Rows.Count > 0)
							{
								decimal.TryParse(dtWf.Rows[0]["dedj"].ToString (),out m_decdedj);
								decimal.TryParse(dtWf.Rows[0]["scdj"].ToString (),out m_decscdj);
								decimal.TryParse(dtWf.Rows[0]["nbdj"].ToString (),out m_decnbdj);
							}
							else
							{
									decimal.TryParse(dr1["dedj"].ToString (),out m_decdedj);
									decimal.TryParse(dr1["scdj"].ToString (),out m_decscdj);
									decimal.TryParse(dr1["nbdj"].ToString (),out m_decnbdj);

									m_decdedj = Math.Round(m_decdedj * NormalFunction.m_dcmWhrgxs + Convert.ToDecimal (0.00000001),2, MidpointRounding.AwayFromZero);
								m_decscdj = Math.Round(m_decscdj * NormalFunction.m_dcmWhrgxs + Convert.ToDecimal (0.00000001),2, MidpointRounding.AwayFromZero);
								m_decnbdj = Math.Round(m_decnbdj * NormalFunction.m_dcmWhrgxs + Convert.ToDecimal (0.00000001),2, MidpointRounding.AwayFromZero);
								
								//回填统计部中的转换定额水单价
									m_alSqls.Add("update cost_tj_set set nr = '" + m_decscdj.ToString() + "' where xmid='" + EscapeSql(xmid) + "' and code = 'whrgdj'");
								//修改材机单价表定额单价，水单价，内定价
									m_alSqls.Add("update cost_tj_cjb set dedj = " + m_decdedj + ",scdj = " + m_decscdj + ",nbdj = " + m_decnbdj
										+ " where cjid = '" + EscapeSql(dr1["cjid"].ToString ()) + " ' and xmid = '" + EscapeSql(this.xmid) + "' and gcid = '" + EscapeSql(this.gcid) + "'" );
							}
						}
						
                        // In this SQL, || concatenates strings, so every matched cost_tj_hlb row
                        // gets one trailing space on its cjid along with the converted prices.
                        m_alSqls.Add("update Cost_tj_hlb set cjid = cjid||' ',dedj=" + m_decdedj + ",scdj=" + m_decscdj + ",nbdj=" + m_decnbdj +
                            " where cjid='" +  EscapeSql(dr1["cjid"].ToString ()) + "' and tjbid = '" + EscapeSql(strTjbId) + "'");

                    }
                    else if (dr1["cjlb"].ToString()=="3"){
                       // 地方工程船机统计部水运机械补正费用调整。
                       if (strSllb != "陆上"){
                           // When sllb is not 陆上, machine rows get their three prices scaled by
                           // the machine coefficient. Rows named 其他船机 and rows with jslb '2' are
                           // excluded. The explicit "is null" keeps rows without a jslb, because
                           // <> alone never matches NULL.
                           m_alSqls.Add("update Cost_tj_hlb set cjid = cjid||' ',dedj=" + Math.Round(NormalFunction.m_dcmWhjxxs*Convert.ToDecimal(dr1["dedj"].ToString ()) + Convert.ToDecimal (0.00000001),2, MidpointRounding.AwayFromZero) + ",scdj=" + Math.Round(NormalFunction.m_dcmWhjxxs*Convert.ToDecimal(dr1["scdj"].ToString ()) + Convert.ToDecimal (0.00000001),2, MidpointRounding.AwayFromZero) + ",nbdj=" + Math.Round(NormalFunction.m_dcmWhjxxs*Convert.ToDecimal(dr1["nbdj"].ToString()) +Convert.ToDecimal (0.00000001),2, MidpointRounding.AwayFromZero) +
                                " where cjid='" +  EscapeSql(dr1["cjid"].ToString ()) + "' and tjbid = '" + EscapeSql(strTjbId) + "' and iszdj = 0 and mc <> '其他船机' and (jslb <> '2' or jslb is null)");
                        }
                        //地方工程船机统计部陆上机械补正费用调整。
                        else{
                            // When sllb is 陆上, only rows with jslb "1" are scaled. For other rows
                            // no statement is queued, so their prices are left as inserted.
                            if (dr1["jslb"].ToString() == "1") {
                                m_alSqls.Add("update Cost_tj_hlb set cjid = cjid||' ',dedj=" + Math.Round(NormalFunction.m_dcmWhjxxs*Convert.ToDecimal(dr1["dedj"].ToString ()) + Convert.ToDecimal (0.00000001),2, MidpointRounding.AwayFromZero) + ",scdj=" + Math.Round(NormalFunction.m_dcmWhjxxs*Convert.ToDecimal(dr1["scdj"].ToString ()) + Convert.ToDecimal (0.00000001),2, MidpointRounding.AwayFromZero) + ",nbdj=" + Math.Round(NormalFunction.m_dcmWhjxxs*Convert.ToDecimal(dr1["nbdj"].ToString()) +Convert.ToDecimal (0.00000001),2, MidpointRounding.AwayFromZero) +
                                    " where cjid='" +  EscapeSql(dr1["cjid"].ToString ()) + "' and tjbid = '" + EscapeSql(strTjbId) + "' and iszdj = 0");
                            }
                        }
                     
                    }else{
                        // For other material rows, scdj and nbdj are copied from cost_tj_cjb. dedj
                        // keeps the value that was inserted.
                        m_alSqls.Add("update Cost_tj_hlb set scdj=" + dr1["scdj"].ToString () + ",nbdj=" + dr1["nbdj"].ToString() +
                        " where cjid='" +  EscapeSql(dr1["cjid"].ToString ()) + "' and tjbid = '" + EscapeSql(strTjbId) + "' and iszdj = 0");
                    }
                }else{
                    // When iswh is not "1", every joined row simply takes scdj and nbdj from
                    // cost_tj_cjb.
                    m_alSqls.Add("update Cost_tj_hlb set scdj=" + dr1["scdj"].ToString () + ",nbdj=" + dr1["nbdj"].ToString() +
                    " where cjid='" +  EscapeSql(dr1["cjid"].ToString ()) + "' and tjbid = '" + EscapeSql(strTjbId) + "' and iszdj = 0");
                }
            }
            if (m_alSqls.Count > 0){
               Common.m_lngEditDataBySQLArr(m_bytDbIndex,(string[]) m_alSqls.ToArray(typeof(string)));
            }

         }

         // Passes the list that now holds both the pre-existing cjids and the ones inserted above.
         m_lngAddCjb(m_bytDbIndex, strTjbId, "", "0", m_strbCjcj);
         // 统采水泥定位
         m_lngAddPhb(m_bytDbIndex, strTjbId);
         // end

         //更新显点价格和剔除扣除
         m_strSql = "select b.cjid from Cost_tj_cjb as a inner join Cost_tj_hlb as b on b.cjid=a.cjid and b.xmid = a.xmid and b.gcid = a.gcid" +
            " where b.iszdj = 0 and b.tjbid = '" + EscapeSql(strTjbId) + "' and b.cjlb <> 5 and a.xmid = '" + EscapeSql(this.xmid) + "' and a.gcid = '" + EscapeSql(this.gcid) + "'";
         // Re-reads the joined rows after all price updates and passes every non-iszdj, non-cjlb-5
         // row to Common.UpCjbjg.
         Common.m_lngGetDataBySQL(m_bytDbIndex,m_strSql,out dtWFee);
         Common.UpCjbjg(dtWFee, m_bytDbIndex, xmid, gcid, strTjbId);
        
         // m_lngUpdateOtherFee runs before m_lngAdjustOtherFee, both for the same tjb id.
         m_lngUpdateOtherFee(m_bytDbIndex,strTjbId);
         m_lngAdjustOtherFee(m_bytDbIndex, strTjbId);
         return 1;
      }
   }
}
