/*
 * Computes earthwork and statistics quantities for line-project components and fills the
 * statistics tables from them. GetJsGcl and jstfgcl evaluate a stored formula against one
 * component row and write the result back into that row. jsxltz is the main path: it deletes
 * earlier statistics rows through deleteTjb, then walks each line feature and each rule from
 * auto_sql. For each rule it builds filters with getsqlstrcz and coefficient text with getHlHsxx,
 * and passes quantities to insertDe and insertZc, which fill the in-memory tjb, hlb and cjb
 * tables. Those tables are renumbered and saved at the end. The shared xmid and gcid fields scope
 * every query to one project.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace LibComputeTJB
{
    public partial class ComputeTJB1
    {

        /// <summary>
        /// 按照公式计算工程量
        /// </summary>
        /// <param name="tname">类型</param>
        /// <param name="stid">类型ID</param>
        /// <param name="xmid"></param>
        /// <param name="gcid"></param>
        /// <returns>米</returns>
        public decimal GetJsGcl(byte m_bytDbIndex,string tname, String stid, string xmid, string gcid)
        {
            // Stays 0 and is returned unchanged when no formula rows exist for this component, and
            // in that case nothing is written back.
            decimal jszbc = 0; //计算结果

            string tzlx = "";
            string wtfs = "";
            decimal fy = 0;		//操作裕度比例
            decimal yp = 0;		//边坡系数
            decimal ypwg = 0;	//边坡无构件
            decimal ypdtc = 0;	//边坡带拖层

            decimal h = 0;	//深度

            string bltxt = "";


            Calculater cal = new Calculater();

            DataTable dt1 = null;
            DataTable dt1zlx = null;


            // Formula rows are matched on the component id (pid), component table, project and
            // gcid. Each row carries one named parameter, and the first row also supplies the 公式
            // evaluated at the end.
            bltxt = "select * from tblModelTsfFormula where pid=" + stid + " and tname='" + tname + "' and xmid=" + xmid + " and gcid=" + gcid;
            Common.m_lngGetDataBySQL(m_bytDbIndex, bltxt, out dt1zlx);
            if (dt1zlx.Rows.Count > 0)
            {
                for (int i = 0; i < dt1zlx.Rows.Count; i++)
                {
                    decimal x1 = 0;
                    // A 参数值 that does not parse registers the parameter as 0 and does not skip it.
                    decimal.TryParse(dt1zlx.Rows[i]["参数值"].ToString(), out x1);

                    // Parameters are registered under lowercased names, so the formula text must
                    // use lowercase names to pick up these defaults.
                    cal.m_mthAddZdyBLZ(dt1zlx.Rows[i]["参数名称"].ToString().ToLower(), x1.ToString());

                    // The default depth is kept in h because the edge-slope lookup below compares
                    // against h, not against the calculator variable.
                    if (dt1zlx.Rows[i]["参数名称"].ToString().ToLower() == "h")
                    {
                        h = x1;
                    }
                }

                bltxt = "select * from " + tname + " where id=" + stid;
                Common.m_lngGetDataBySQL(m_bytDbIndex, bltxt, out dt1);
                if (dt1.Rows.Count > 0)
                {
                    for (int i = 0; i < dt1zlx.Rows.Count; i++)
                    {
                        // 组件字段 may list several column names separated by '|'. Names that are not
                        // columns of the component table are ignored, and when several exist the
                        // last one read sets the parameter.
                        string[] strarr = dt1zlx.Rows[i]["组件字段"].ToString().Split('|');
                        for (int j = 0; j < strarr.Length; j++)
                        {
                            if (dt1.Columns[strarr[j].ToString()] != null)
                            {

                                // A depth column overrides both the local h and the calculator's
                                // "h", so the slope lookup uses the component's own depth rather
                                // than the default.
                                if (dt1.Columns[strarr[j].ToString()].ColumnName == "坑深" ||
                                    dt1.Columns[strarr[j].ToString()].ColumnName == "沟深")
                                {
                                    decimal.TryParse(dt1.Rows[0][strarr[j].ToString()].ToString(), out h);
                                    cal.m_mthAddZdyBLZ("h", h.ToString());
                                }
                                else
                                {
                                    decimal x1 = 0;
                                    decimal.TryParse(dt1.Rows[0][strarr[j].ToString()].ToString(), out x1);
                                    // This name is not lowercased, unlike the defaults above, so
                                    // it replaces a default only when the letter case already
                                    // matches.
                                    cal.m_mthAddZdyBLZ(dt1zlx.Rows[i]["参数名称"].ToString(), x1.ToString());
                                }
                            }
                        }
                    }
                    if (dt1.Columns["土质类型"] != null)
                    {
                        tzlx = dt1.Rows[0]["土质类型"].ToString();
                        // A value listing several soils (for example "A:60,B:40") collapses to
                        // 普通土. A single "A:60" keeps only "A", the part before the colon.
                        if (tzlx.Contains(","))
                        {
                            tzlx = "普通土";
                        }
                        else
                        {
                            if (tzlx.Contains(":"))
                            {
                                string[] strarr = tzlx.Split(':');
                                tzlx = strarr[0].ToString();
                            }
                        }
                    }

                    if (dt1.Columns["挖土方式"] != null)
                    {
                        wtfs = dt1.Rows[0]["挖土方式"].ToString();
                        // An empty or missing 挖土方式 falls back to 人工挖土, so the slope query always
                        // has a digging method.
                        if (wtfs == "")
                        {
                            wtfs = "人工挖土";
                        }
                    }
                    else
                    {
                        wtfs = "人工挖土";
                    }

                    // dt1 is reused from here on, so the component row is no longer available
                    // after this query.
                    bltxt = "select * from tbl工程操作裕度 where 土质='" + tzlx + "' and gcid=" + gcid;
                    Common.m_lngGetDataBySQL(m_bytDbIndex, bltxt, out dt1);
                    if (dt1.Rows.Count > 0)
                    {
                        decimal.TryParse(dt1.Rows[0]["操作裕度"].ToString(), out fy);
                        cal.m_mthAddZdyBLZ("fy", fy.ToString());
                    }


                    // Each slope row gives a depth threshold in 坑深, a comparison in 符号 and a
                    // coefficient. The coefficient chosen is registered as "fb".
                    bltxt = "select * from tbl工程边坡系数 where 土质='" + tzlx + "' and 挖土='" + wtfs + "' and gcid=" + gcid;
                    Common.m_lngGetDataBySQL(m_bytDbIndex, bltxt, out dt1);
                    int m1 = 0;
                    int m2 = 0;
                    if (dt1.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt1.Rows.Count; i++)
                        {
                            decimal stqsv = 0;
                            decimal.TryParse(dt1.Rows[i]["坑深"].ToString(), out stqsv);
                            switch (dt1.Rows[i]["符号"].ToString())
                            {
                                case "<=":
                                    // For "<=" only the first matching row counts, guarded by m1.
                                    // With rows (<=,1.5), (<=,3), (>,3) and h = 2, the second row
                                    // sets fb and later "<=" rows are skipped.
                                    if (h <= stqsv && m1 != 1)
                                    {
                                        decimal.TryParse(dt1.Rows[i]["边坡系数"].ToString(), out yp);
                                        cal.m_mthAddZdyBLZ("fb", yp.ToString());
                                        m1 = 1;
                                    }
                                    break;
                                case ">":
                                    // A ">" row has no guard, so every matching ">" row overwrites
                                    // fb and the last one read wins. The result therefore depends
                                    // on the order in which rows come back.
                                    if (h > stqsv)
                                    {
                                        decimal.TryParse(dt1.Rows[i]["边坡系数"].ToString(), out yp);
                                        cal.m_mthAddZdyBLZ("fb", yp.ToString());
                                    }
                                    break;
                            }
                        }
                    }
                }

                // Only the first formula row's 公式 is evaluated. A result that does not parse as
                // decimal leaves jszbc at 0, and that 0 is still written back.
                decimal.TryParse(cal.GetJsblz(dt1zlx.Rows[0]["公式"].ToString().Trim()).ToString(), out jszbc);

                bltxt = "update " + tname + " set 土方工程量='" + jszbc.ToString() + "' where id=" + stid;
                Common.m_lngEditDataBySQL(m_bytDbIndex, bltxt);
            }
            return jszbc;
        }

        /// <summary>
        /// Evaluates the formula kept for a component table as a SQL expression over one row of
        /// that table and stores the number in the row's 混凝土量 column.
        /// </summary>
        public void jstfgcl(byte m_bytDbIndex, string tname, string ID)
        {
            DataTable dt1 = null;
            String gs = "";

            // Only the first formula found for the table is used. With none, the method returns
            // without touching the component row.
            String bltxt = "select * from gcl土方量公式 where 组件表='" + tname + "' limit 1";
            Common.m_lngGetDataBySQL(m_bytDbIndex, bltxt, out dt1);
            if (dt1.Rows.Count > 0)
            {
                // Wrapping the formula in parentheses and aliasing it gs lets any column
                // expression stored in 公式 be selected directly against the component row.
                gs = "(" + dt1.Rows[0]["公式"].ToString() + ") as gs";

                bltxt = "select " + gs + " from " + tname + " where id=" + ID;
                Common.m_lngGetDataBySQL(m_bytDbIndex, bltxt, out dt1);

                double d1 = 0;
                // A null or non-numeric result is stored as 0.
                double.TryParse(dt1.Rows[0][0].ToString(), out d1);
                bltxt = "update " + tname + " set 混凝土量=" + d1 + " where id=" + ID;
                Common.m_lngEditDataBySQL(m_bytDbIndex, bltxt);
            }
        }

        /// <summary>
        /// 删除特殊ID的统计表
        /// </summary>
        /// <param name="m_bytDbIndex"></param>
        public void DeleTjb(byte m_bytDbIndex)
        {

            DataTable dt1;
            // Selects the statistics rows of this project with yslb = -15 and removes each one
            // together with its dependent rows through deleteTjb.
            string sql = "select id,lb from Cost_tj_tjb where yslb=-15 and xmid='" + xmid + "' and gcid='" + gcid + "'";
            Common.m_lngGetDataBySQL(m_bytDbIndex, sql, out dt1);
            string id = string.Empty;
            for (int i = 0; i < dt1.Rows.Count; i++)
            {
                id = dt1.Rows[i][0].ToString();
                deleteTjb(m_bytDbIndex, id, dt1.Rows[i][1].ToString());
            }

        }

        /// <summary>
        /// 计算线路统表 
        /// </summary>
        /// <param name="m_bytDbIndex"></param>

        public void jsxltz(byte m_bytDbIndex)
        {
            // Passed as the last argument to every insertDe and insertZc call. It switches to 22
            // only in the fallback case below.
            int CharacterID = 16;
            // The id = -1 and nid = -1 queries load the table layouts into tjb, hlb and cjb. The
            // rows gathered during the run are saved from these tables at the end.
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select * from Cost_tj_tjb where id=-1", out tjb);
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select * from Cost_tj_hlb where id=-1", out hlb);
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select * from Cost_tj_cjb where nid=-1", out cjb);
            tjbsorid = "1";
            // Next free ids, max + 1, or 1 on an empty table. They are set before any insertDe or
            // insertZc call that reads them.
            Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull( max(id),0)+1 from Cost_tj_tjb", ref tjbid);
            Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull( max(id),0)+1 from Cost_tj_hlb", ref hlbid);
            // Working columns used while rows are collected. They are removed again before the
            // bulk save, because Cost_tj_tjb is written from this table.
            tjb.Columns.Add("CharacterID", System.Type.GetType("System.String"));
            tjb.Columns.Add("zjbid", System.Type.GetType("System.String"));
            tjb.Columns.Add("ITEM", System.Type.GetType("System.String"));
            tjb.AcceptChanges();
            try
            {
                DataTable jz1 = new System.Data.DataTable();
                DataTable dtsql = new System.Data.DataTable();
                DataTable dtzj = new System.Data.DataTable();
                DataTable dtzc = new System.Data.DataTable();
                DataTable dtzc1 = new System.Data.DataTable();
                string sql = "";
                string strCharacterID = "";
                string delsql = "";
                string dicsql = "";
                string condsql = "";
                string bjxsv = "";
                string hlxx = "";
                string cljxsv = "";
                string jxjxsv = "";
                string defn = "";
                string defn1 = "";
                string strdz = "";
                string dhjljl = "";
                string dzid = "";
                string dzmc = "";
                string item = "";
                string tjlx = "";
                string tjbsor = "";
                string ddbh = "";
                string tjid = "1";
                //删除
                int k = 0;

                // Same clearing as DeleTjb: earlier yslb = -15 statistics rows of this project are
                // deleted before new ones are built.
                sql = "select id,lb from Cost_tj_tjb where yslb=-15 and xmid='" + xmid + "' and gcid='" + gcid + "'";
                Common.m_lngGetDataBySQL(m_bytDbIndex, sql, out jz1);


                for (int i = 0; i < jz1.Rows.Count; i++)
                {
                    tjbsor = jz1.Rows[i][0].ToString();//通过动态字段来获取
                    deleteTjb(m_bytDbIndex, tjbsor, jz1.Rows[i][1].ToString());
                }
                sql = "select CharacterID,回路类型 from tbl工程线路特征Ex where  xmid=" + xmid + " and gcid=" + gcid;
                Common.m_lngGetDataBySQL(m_bytDbIndex, sql, out jz1);
                // When softType is "2" and the project has no line feature rows, one feature with
                // CharacterID 1 and an empty 回路类型 is added so the rule loop still runs once.
                if (Common.softType == "2" && jz1.Rows.Count == 0)
                {


                    DataRow dr = jz1.NewRow();

                    dr["CharacterID"] = 1;

                    jz1.Rows.Add(dr);
                    jz1.AcceptChanges();

                    CharacterID = 22;

                }
                for (int i = 0; i < jz1.Rows.Count; i++)
                {
                    strCharacterID = jz1.Rows[i][0].ToString();

                    string hltxt = jz1.Rows[i][1].ToString();

                    // Turns the circuit type path into a coefficient suffix such as "R*1.2 J*0.8
                    // ". It is appended only to quota codes from tbl工程线路导线ex rules whose 换算关联 is
                    // "Y".
                    if (hltxt != "") defn1 = getHlHsxx(m_bytDbIndex, hltxt);


                    // Rules are read from database index 21, not from m_bytDbIndex, and are run in
                    // id order. sql holds the filter template, 表格名称 the component table, 关联表格 the
                    // table name to match in auto, and 换算关联 the conversion setting.
                    sql = "select * from  auto_sql where lb=2 and mbid=" + Common.strMBID + " order by id";
                    Common.m_lngGetDataBySQL(21, sql, out dtsql);
                    for (int j = 0; j < dtsql.Rows.Count; j++)
                    {
                        String tablename = ""; //表名称
                        k = 0;

                        delsql = dtsql.Rows[j]["sql"].ToString();//条件语句
                        tablename = dtsql.Rows[j]["表格名称"].ToString(); //表名称
                        condsql = dtsql.Rows[j]["关联表格"].ToString();
                        dhjljl = dtsql.Rows[j]["换算关联"].ToString();
                        // The feature table itself is not filtered by CharacterID, so all its rows
                        // for the project are read on every feature pass.
                        if (tablename.ToLower().IndexOf("tbl工程线路特征ex") == -1)
                        {
                    
                            sql = "select * from " + tablename + "  where CharacterID='" + strCharacterID + "'  and xmid=" + xmid + " and gcid=" + gcid;
                        }
                        else
                        {
                            sql = "select * from " + tablename + " where   xmid=" + xmid + " and gcid=" + gcid;
                        }

                        Common.m_lngGetDataBySQL(m_bytDbIndex, sql, out dtzj);

                        // Only conductor, lightning-wire and optical-cable tables set k, and only
                        // for them does ddbh carry 单重|制造长度|预算价|subtype for insertZc.
                        if (tablename.IndexOf("导线") >= 0 || tablename.IndexOf("避雷") >= 0 || tablename.IndexOf("光缆") >= 0) k = 1;

                        for (int i1 = 0; i1 < dtzj.Rows.Count; i1++)
                        {					//组件表结构循环
                            dicsql = "";
                            cljxsv = "";
                            strdz = "";
                            hlxx = "";
                            jxjxsv = "";
                            item = "";
                            tjlx = "";
                            ddbh = "";
                            dzmc = "";
                            if (k == 1)
                            {
                                ddbh = dtzj.Rows[i1]["单重"].ToString() + "|" + dtzj.Rows[i1]["制造长度"].ToString() + "|" + dtzj.Rows[i1]["预算价"].ToString() + "|" + dtzj.Rows[i1]["subtype"].ToString();
                            }
                            // Keeps only the text before the first '-', for example "A-B" becomes
                            // "A". After the first row the value has no '-' left, so repeating
                            // this is harmless.
                            if (condsql.IndexOf('-') != -1)
                            {
                                int index = condsql.IndexOf('-');
                                condsql = condsql.Substring(0, index);
                            }

                            dzid = dhjljl;

                            // Query for the current component row. getsqlstrcz uses it to fill
                            // @column@ placeholders in the rule's templates.
                            sql = "select * from " + tablename + " where id='" + dtzj.Rows[i1]["id"].ToString() + "'  and xmid=" + xmid + " and gcid=" + gcid;
                            if (delsql.Length != 0)
                            {
                                strdz = getsqlstrcz(m_bytDbIndex, int.Parse(strCharacterID), delsql, sql);//随条件变化表的动态串
                                //带条件的要再过滤
                                if (strdz.Length > 0) strdz = "表格名称='" + condsql.ToString() + "' and " + strdz;
                            }
                            else strdz = "表格名称='" + condsql.ToString() + "'";

                            // 换算关联 set to anything other than empty or "Y" is a template. Once
                            // expanded, it selects rows of Cost_zy_hsde whose coefficients gethsxs
                            // turns into the dzmc suffix for the quota code.
                            if (dzid.Length > 0 && dzid != "Y")
                            {
                                dzmc = getsqlstrcz(m_bytDbIndex, int.Parse(strCharacterID), dzid, sql);//随条件变化表的动态串

                                string sv1 = dzmc;
                                dzmc = gethsxs(sv1, "select 基价系数,人工系数,材料系数,机械系数 from Cost_zy_hsde where 表格名称='" + condsql.ToString() + "' and (" + dzmc + ")");
                            }



                            // Each matching auto row defines one output: quota code, quantity
                            // expression, target item, material and machine expressions,
                            // statistics type and soil.
                            sql = "select 定额号1,工程量,ITEM,工程量1,工程量2,统计类型,土质 from auto where " + strdz + " and mbid=" + Common.strMBID;



                            Common.m_lngGetDataBySQL(21, sql, out dtzc);

                            foreach (DataRow dr in dtzc.Rows)
                            {


                                dicsql = dr["定额号1"].ToString();


                                if (dzmc != "" && dhjljl != "Y") dicsql = dicsql + dzmc;
                                defn = dr["工程量"].ToString();
                                item = dr["ITEM"].ToString();
                                cljxsv = dr["工程量1"].ToString();
                                jxjxsv = dr["工程量2"].ToString();
                                tjlx = dr["统计类型"].ToString();
                                // ITEM is a dotted path, and its last segment is the name (mc) of
                                // the target Cost_tj_tjb row. Without a dot, tjbsor stays empty
                                // and the row produces nothing.
                                string[] tempsv = item.Split('.');

                                string sv = tempsv[tempsv.Length - 1];

                                tjbsor = "";

                                if (tempsv.Length > 1)
                                {
                                    Common.m_lngGetStringBySQL(m_bytDbIndex, "select id from Cost_tj_tjb where mc='" + sv + "' and xmid=" + xmid + " and gcid=" + gcid, ref tjbsor);
                                    getitemrow(m_bytDbIndex, item, out tjid);
                                }
                                if (dicsql != "" && item != "" && defn != "" && tjbsor != "")
                                {

                                    if (tablename.ToLower() == "tbl工程线路导线ex" && dhjljl == "Y")
                                    {
                                        hlxx = defn1;
                                    }

                                    dicsql = dicsql + " " + hlxx;

                                    // Quantity expressions may be stored with a leading '=', for
                                    // example "=长度*2". The '=' is removed so the text can be
                                    // selected as a column expression against the component row.
                                    defn = defn.Replace("=", "");

                                    sql = "select " + defn + "  from " + tablename + "  where id='" + dtzj.Rows[i1]["id"].ToString() + "' and xmid=" + xmid + " and gcid=" + gcid;
                                    Common.m_lngGetStringBySQL(m_bytDbIndex, sql, ref bjxsv);

                                    // A blank or "0" quantity produces no quota line. That same
                                    // bjxsv value also gates the material block below.
                                    if (bjxsv.Trim() != "" && bjxsv != "0")
                                    {
                                        // Scales the quantity by the soil share when the rule
                                        // filters on 土质类型. With "A:60,B:40", an auto row whose 土质
                                        // is "A" and a quantity of 10 gives 10 × 60 / 100 = 6.
                                        if (delsql.Contains("土质类型"))
                                        {


                                            string tempStr = dtzj.Rows[i1]["土质类型"].ToString();

                                            string[] strarr = tempStr.Split(',');

                                            for (int i12 = 0; i12 < strarr.Length; i12++)
                                            {
                                                if (dr["土质"].ToString() == strarr[i12].Split(':')[0] && strarr[i12].Contains(":"))
                                                {
                                                    bjxsv = (double.Parse(bjxsv) * (double.Parse(strarr[i12].Split(':')[1]) / 100)).ToString();

                                                }
                                            }
                                        }

                                        insertDe(m_bytDbIndex, tjbsor, dicsql, bjxsv, 6, null, strCharacterID, tempsv[tempsv.Length - 1].ToString(), tjid, CharacterID);
                                    }
                                }
                                //材料处理
                                if (item != "" && cljxsv != "" && tjbsor != "" && bjxsv != "0" && bjxsv != "")
                                {
                                    bjxsv = "";

                                    // When 工程量1 is not "1" it is an expression for the material
                                    // quantity, and the material is taken from TBLMATERIALLIST by
                                    // specification.
                                    if (cljxsv.Trim() != "1")
                                    {
                                        cljxsv = cljxsv.Replace("=", "");
                                        cljxsv = "select " + cljxsv + "  from " + tablename + "  where id='" + dtzj.Rows[i1]["id"].ToString() + "'  and xmid=" + xmid + " and gcid=" + gcid;
                                        Common.m_lngGetStringBySQL(m_bytDbIndex, cljxsv, ref bjxsv);
                                        // When the matched table name contains 型号, the
                                        // specification comes from the component column with that
                                        // name and the conductor detail string is dropped.
                                        // Otherwise it comes from the component's 型号 column.
                                        if (condsql.Contains("型号"))
                                        {
                                            sql = "select * from TBLMATERIALLIST where SPEC1='" + dtzj.Rows[i1][condsql].ToString().Trim() + "' limit 1";
                                            Common.m_lngGetDataBySQL(21, sql, out dtzc1);
                                            ddbh = "";
                                        }
                                        else
                                        {
                                            sql = dtzj.Rows[i1]["型号"].ToString();
                                            sql = "select * from TBLMATERIALLIST where spec1='" + sql + "' limit 1";
                                            Common.m_lngGetDataBySQL(21, sql, out dtzc1);
                                        }
                                        //数量
                                        if (bjxsv.Trim() != "" && bjxsv != "0")
                                        {
                                            insertZc(m_bytDbIndex, tjbsor, ddbh, bjxsv, 8, 0, dtzc1, strCharacterID, tempsv[tempsv.Length - 1].ToString(), tjid, "", CharacterID);
                                        }
                                    }
                                    else
                                    {
                                        // 工程量1 equal to "1" means the quantity comes from 工程量2 and
                                        // the items come from the component's content rows in
                                        // gcl组件含量表, narrowed by StatType when 统计类型 is set.
                                        if (cljxsv == "1")
                                        {
                                            if (jxjxsv != "")
                                            {
                                                jxjxsv = jxjxsv.Replace("=", "");
                                                jxjxsv = "select " + jxjxsv + "  from " + tablename + "  where id='" + dtzj.Rows[i1]["id"].ToString() + "'  and xmid=" + xmid + " and gcid=" + gcid;
                                                Common.m_lngGetStringBySQL(m_bytDbIndex, jxjxsv, ref bjxsv);
                                            }
                                            if (tjlx != "")
                                            {
                                                strdz = "select * from gcl组件含量表 where zjid='" + dtzj.Rows[i1]["组件编号"].ToString() + "' and StatType='" + tjlx + "'  and xmid=" + xmid + " and gcid=" + gcid;
                                            }
                                            else
                                            {
                                                strdz = "select * from gcl组件含量表 where zjid='" + dtzj.Rows[i1]["组件编号"].ToString() + "'  and xmid=" + xmid + " and gcid=" + gcid;
                                            }
                                            Common.m_lngGetDataBySQL(m_bytDbIndex, strdz, out dtzc1);
                                            ddbh = "";
                                        }
                                        // Called with flag 1 and without the non-zero check used
                                        // in the other branch, so it runs even when 工程量2 is empty.
                                        insertZc(m_bytDbIndex, tjbsor, ddbh, bjxsv, 8, 1, dtzc1, strCharacterID, tempsv[tempsv.Length - 1].ToString(), tjid, "", CharacterID);
                                    }
                                }


                            }

                        }
                    }
                }

                // The working columns are dropped before saving, so the table matches the layout
                // of Cost_tj_tjb.
                tjb.Columns.Remove("CharacterID");
                tjb.Columns.Remove("zjbid");
                tjb.Columns.Remove("ITEM");
                tjb.AcceptChanges();
                string tjbstr = "";
                string hlbstr = "";
                string cjbstr = "";
                string tjbcsv = "";
                string hlbcsv = "";
                int tjbkk = 0;
                int tjbkl = 0;
                int hlbkk = 0;
                int hlbkl = 0;
                int hlbm = 0;

                if (tjb.Rows.Count > 0 || hlb.Rows.Count > 0)
                {
                    // Reserves a block of ids, row count plus 10, in each table. The number
                    // returned is the first id of that block.
                    Common.m_lngDoProcedureGetID(m_bytDbIndex, "Cost_tj_tjb", "id", ref tjbstr, tjb.Rows.Count + 10);
                    Common.m_lngDoProcedureGetID(m_bytDbIndex, "Cost_tj_hlb", "id", ref hlbstr, hlb.Rows.Count + 10);
                    tjbkk = int.Parse(tjbstr);
                    hlbkk = int.Parse(hlbstr);
                    // Maps each temporary tjb id to its new id. Add throws on a duplicate
                    // temporary id, and the catch below then reports it.
                    Dictionary<string, string> htb = new Dictionary<string, string>();
                    foreach (DataRow dr in tjb.Rows)
                    {
                        dr.BeginEdit();
                        // Example: with a block starting at 500, temporary ids 7 and 8 become 500
                        // and 501, and an hlb row with tjbid 8 is moved to 501 below.
                        htb.Add(dr["id"].ToString(), tjbkk.ToString());
                        dr["id"] = tjbkk;

                        // Collects every new tjb id in altjbid without duplicates.
                        if (!altjbid.Contains(dr["id"].ToString())) altjbid.Add(dr["id"].ToString());
                        dr.EndEdit();
                        tjbkk = tjbkk + 1;

                    }
                    foreach (DataRow dr in hlb.Rows)
                    {
                        dr.BeginEdit();
                        dr["id"] = hlbkk;
                        // Every hlb row must point at a tjb row created in this run. Otherwise the
                        // dictionary lookup throws and nothing is saved.
                        dr["tjbid"] = htb[dr["tjbid"].ToString()];
                        dr.EndEdit();
                        hlbkk = hlbkk + 1;
                    }
                    // The three tables are written in bulk only after the renumbering, so child
                    // rows are saved with the final parent ids.
                    Common.m_lngMSSQLEditDataByDataTable(m_bytDbIndex, tjb, "Cost_tj_tjb");
                    Common.m_lngMSSQLEditDataByDataTable(m_bytDbIndex, hlb, "Cost_tj_hlb");
                    Common.m_lngMSSQLEditDataByDataTable(m_bytDbIndex, cjb, "Cost_tj_cjb");
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a failed parse or lookup, ends up here. Deletions already
                // sent remain in effect, and nothing collected is saved.
                MessageBox.Show(ex.Message);

            }

        }




        /// <summary>
        /// 获取回路信息
        /// </summary>
        /// <param name="m_bytDbIndex"></param>
        /// <param name="hltxt"></param>
        /// <returns></returns>
        string getHlHsxx(byte m_bytDbIndex, string hltxt)
        {
            // Resolves a backslash-separated circuit type path against tbl线路类型 and returns its
            // conversion coefficients as text such as "R*1.2 J*0.8 ". An empty path returns an
            // empty string.
            DataTable dtzc = new DataTable();
            String sql = "";



            String svs, sv, tempsv, a1;

            String sqlstr = "";//数字

            String hqz = "";

            string temp = "select * from tbl线路类型";

            String monitorValue = hltxt;
            svs = monitorValue;
            // Segment 0 is looked up by name alone, and segment 1 by name under the layerid prefix
            // found for segment 0. Segments from index 2 on are looked up under the prefix from
            // segment 1 and contribute coefficients.
            string[] a = svs.Split('\\');

            a1 = "";
            hqz = "";
            sqlstr = "";
            sql = "";
            sv = "";
            svs = "";
            tempsv = "";

            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != "")
                {


                    switch (i)
                    {
                        case 0:
                            // An unknown first name leaves a1 empty, so the later like '%' filters
                            // match any layerid.
                            tempsv = temp + " where name='" + a[i] + "'";
                            Common.m_lngGetDataBySQL(m_bytDbIndex, tempsv, out dtzc);
                            if (dtzc.Rows.Count > 0) a1 = dtzc.Rows[0]["layerid"].ToString();
                            break;
                        case 1:
                            sv = temp + " where name='" + a[i] + "' and layerid like '" + a1 + "%'";
                            Common.m_lngGetDataBySQL(m_bytDbIndex, sv, out dtzc);
                            if (dtzc.Rows.Count > 0) a1 = dtzc.Rows[0]["layerid"].ToString();
                            break;
                        default:
                            svs = temp + " where name='" + a[i] + "' and layerid like '" + a1 + "%'";
                            Common.m_lngGetDataBySQL(m_bytDbIndex, svs, out dtzc);
                            foreach (DataRow dr in dtzc.Rows)
                            {
                                // Reads 基价系数, 人工系数, 材料系数 and 机械系数 in turn. The last three are
                                // prefixed R, C and J in the output.
                                for (int j = 1; j <= 4; j++)
                                {
                                    switch (j)
                                    {
                                        case 1:
                                            sql = "基价系数";
                                            break;
                                        case 2:
                                            sql = "人工系数";
                                            hqz = "R";
                                            break;
                                        case 3:
                                            sql = "材料系数";
                                            hqz = "C";
                                            break;
                                        case 4:
                                            sql = "机械系数";
                                            hqz = "J";
                                            break;
                                    }
                                    if (dr[sql].ToString().Trim().Length > 0)
                                    {
                                        // Empty values and values of "0" or "1" add nothing. Each
                                        // kept value adds "prefix*value " with a trailing space.
                                        if (dr[sql].ToString() != "0" && dr[sql].ToString() != "1")
                                        {
                                            sqlstr = sqlstr + hqz + "*" + dr[sql].ToString() + " ";
                                        }
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            return sqlstr;
        }
        /// <summary>
        /// 根据条件删除统计表
        /// </summary>
        /// <param name="m_bytDbIndex"></param>
        /// <param name="id"></param>
        void deleteTjb(byte m_bytDbIndex, string id, string lb)
        {
            // The deletes are sent together as one batch: dependent tables by tjbid first, then
            // the tjb row itself. Cost_tj_gcf is also cleared for the whole project.
            List<string> sqlcoll = new List<string>();
            string sql = "";
            sql = "delete  from Cost_tj_hlb where tjbid='" + id + "'";
            sqlcoll.Add(sql);
            sql = "delete  from Cost_tj_hsxx where tjbid='" + id + "'";
            sqlcoll.Add(sql);
            sql = "delete  from Cost_tj_tjbls where tjbid='" + id + "'";
            sqlcoll.Add(sql);
            sql = "delete  from Cost_tj_gcf where tjbid='" + id + "'";
            sqlcoll.Add(sql);
            sql = "delete  from Cost_tj_gcf where xmid=" + xmid + " and gcid=" + gcid;
            sqlcoll.Add(sql);
            sql = "delete  from Cost_tj_tjb where id='" + id + "'";
            sqlcoll.Add(sql);
            sql = "delete  from Cost_tj_gcf where tjbid='" + id + "'";
            sqlcoll.Add(sql);
            Common.m_lngEditDataBySQLArr(m_bytDbIndex, sqlcoll.ToArray());
        }

        /// <summary>
        /// 获取可计算值
        /// </summary>
        /// <param name="m_bytDbIndex"></param>
        /// <param name="CharacterID"></param>
        /// <param name="strcz"></param>
        /// <param name="sql"></param>
        /// <returns></returns>
        string getsqlstrcz(byte m_bytDbIndex, int CharacterID, string strcz, string sql)
        {
            // Expands a template with @name@ placeholders into SQL condition text, using values
            // from the line feature, from the row selected by sql, and from single-value lookups.
            DataTable dt1 = new DataTable();

            string[] strs1 = null;
            string[] strs2 = null;
            string[] tzlxs = null;

            string svl = "";

            string sqlt = "";

            string strjg = "";//结果
            string yh = "";//引号标志

            // The line data for this CharacterID is loaded through getxlxx on first use, when
            // strdlxltz holds nothing for it.
            if (strdlxltz[CharacterID]==null || strdlxltz[CharacterID] == "")
            {
                getxlxx(m_bytDbIndex);
            }
            strcz = strcz.Replace("@CharacterID@", CharacterID.ToString());

            //获取回路信息
            sqlt = "select 回路类型,线路长度,场地平整数量,钢板铺设数量,电压等级 from tbl工程线路特征Ex where xmid=" + xmid + " and gcid=" + gcid + " and CharacterID=" + CharacterID;
            // Placeholders named after these feature columns, such as @线路长度@, are replaced with
            // that feature's values. With several feature rows, the first row's values are the
            // ones that replace them.
            Common.m_lngGetDataBySQL(m_bytDbIndex, sqlt, out dt1);

            for (int i = 0; i < dt1.Rows.Count; i++)
            {
                for (int j = 0; j < dt1.Columns.Count; j++)
                {
                    strcz = strcz.Replace("@" + dt1.Columns[j].ColumnName + "@", dt1.Rows[i][j].ToString());
                }

            }

            if (sql != "")
            {
                Common.m_lngGetDataBySQL(m_bytDbIndex, sql, out dt1);
            

                for (int i = 0; i < dt1.Rows.Count; i++)
                {
                    for (int j = 0; j < dt1.Columns.Count; j++)
                    {
                        // For soil types the equality is turned into a list. The template text
                        // ='@土质类型@' with a value of "A:60,B:40" becomes in ('A','B'), and the
                        // percentages are dropped.
                        if (dt1.Columns[j].ColumnName == "土质类型")
                        {
                            //等于替换成in
                            tzlxs = dt1.Rows[i][j].ToString().Split(',');
                            svl = "";
                            for (int i1 = 0; i1 < tzlxs.Length; i1++)
                            {
                                svl = i1 == tzlxs.Length - 1 ? svl + "'" + tzlxs[i1].Split(':')[0] + "'" : svl + "'" + tzlxs[i1].Split(':')[0] + "',";
                            }
                            svl = "(" + svl + ")";
                            strcz = strcz.Replace("='@" + dt1.Columns[j].ColumnName + "@'", " in " + svl);
                        }
                        else
                        {
                            strcz = strcz.Replace("@" + dt1.Columns[j].ColumnName + "@", dt1.Rows[i][j].ToString());
                        }
                    }
                }
            }

            string tixt = "";//临时表
            string tixtjg = "";//临时表结果
            string zd = "";//字段
            // Placeholders left at this point are read as table.column references. The template is
            // split on single spaces, so each such condition must be written without spaces.
            if (strcz.Contains("@"))
            {
                strs1 = strcz.Split(' ');
                for (int i1 = 0; i1 < strs1.Length; i1++)
                {
                    if (strs1[i1].Contains("@") && strs1[i1].Contains("="))
                    {
                        strs2 = strs1[i1].Split('=');
                        int intkn = strs2[1].IndexOf('@');
                        // Trace for a='@T.c@': the right part '@T.c@' loses everything up to the
                        // first '@', giving T.c@'. Removing '@' leaves T.c'. The trailing quote is
                        // removed below and marks the value for quoting.
                        strs2[1] = strs2[1].Substring(intkn + 1, strs2[1].Length - intkn - 1);
                        strs2[1] = strs2[1].Replace("@", "");
                        if (strs2[1].LastIndexOf("'") == strs2[1].Length - 1)
                        {
                            strs2[1] = strs2[1].Substring(0, strs2[1].Length - 1); //去掉引号
                            yh = "";
                        }
                        else yh = "1";
                        if (strs2[1].Contains("."))
                        {
                            tzlxs = strs2[1].Split('.');
                            tixt = tzlxs[0];
                            zd = tzlxs[1];
                            // Reads column c of table T for this CharacterID (first row only). The
                            // result gives a='v', or a=v when the template had no quote.
                            sql = "select " + zd + " from " + tixt + " where CharacterID='" + CharacterID + "' limit 1";

                            Common.m_lngGetDataBySQL(m_bytDbIndex, sql, out dt1);

                            // With no matching row, tixtjg keeps the value from the previous
                            // reference, which is empty on the first one.
                            if (dt1.Rows.Count > 0)  tixtjg = dt1.Rows[0][0].ToString(); 
                            if (yh == "") strs2[1] = "'" + tixtjg + "'"; else strs2[1] = tixtjg;
                            // A token with '@' and '=' but no '.' is left out of the result.
                            // Tokens without '@' are copied through unchanged. The rebuilt text
                            // starts with a space.
                            strjg = strjg + " " + strs2[0] + "=" + strs2[1];
                        }
                    }
                    else strjg = strjg + " " + strs1[i1];
                }
                strcz = strjg;
            }

            return strcz;
        }
    }
}
