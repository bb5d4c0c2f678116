/*
 * Imports an engineering XML file into the cost database selected by m_bytDbIndex. GetXmlData
 * reads the root projects element and lets CreatePrjByXml choose or create the project and
 * engineering ids (xmid, gcid) and copy template tables. It then writes the root attributes into
 * Cost_tj_gcxx. GetXmlNodesData walks the child elements recursively and only collects: row tables
 * in dicTbl, SQL updates in yjList and dxList, foundation pit types in jclx and crossing counts in
 * ky. GetXmlData then inserts any new project rows, flushes the queued tables and updates,
 * computes earth volumes per foundation through ComputeTJB and ends with Common.CalDxbl.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Xml;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using System.Data;
using System.Data.SQLite;
using LibComputeTJB;
using NCalc;
using System.EnterpriseServices; // 导入事务命名空间
namespace NorlaLin
{
    class ImportZjXml
    {
        /// <summary>
        /// Project id as text, set by CreatePrjByXml and embedded in every row and SQL statement
        /// built afterwards, so the node walk must follow CreatePrjByXml.
        /// </summary>
        public string xmid = "";
        /// <summary>
        /// Engineering id within the project, set together with xmid; the pair scopes every insert
        /// and update of the import.
        /// </summary>
        public string gcid = "";
        /// <summary>
        /// Database index handed to every Common query and update that targets the project
        /// database.
        /// </summary>
        public byte m_bytDbIndex;
        private string CharacterId = "";
        private string lineId = "";
        private string zjbh = "";
        private string hlbid = "";
        private string hlbsortid = "";
        private string gName = "";
        /// <summary>
        /// Reused buffer of SQL statements: cleared before the Cost_tj_gcxx updates and again
        /// before the crossing updates.
        /// </summary>
        private List<string> list = new List<string>();
        /// <summary>
        /// Terrain ratio updates produced at the end of each GetXmlNodesData level and run by
        /// GetXmlData after the queued tables are inserted.
        /// </summary>
        private List<string> dxList = new List<string>();
        /// <summary>
        /// Transport distance updates built from YJXX elements and run by GetXmlData right before
        /// the terrain updates.
        /// </summary>
        private List<string> yjList = new List<string>();
        /// <summary>
        /// Maps a queued gcl杆塔土方 row id to its pit type text, which GetXmlData uses as the formula
        /// name when computing that row's earth volume.
        /// </summary>
        private Dictionary<string, string> jclx = new Dictionary<string, string>();
        /// <summary>
        /// Crossing type to a count summed over all KY elements; each entry becomes one update of
        /// tbl工程线路跨越.
        /// </summary>
        private Dictionary<string, int> ky = new Dictionary<string, int>();
        private string jjlb = "";
        private DataTable dthlb;
        private DataTable dtcs;
        private DataTable prj;
        public  string userid="";
        /// <summary>
        /// Tables waiting for insertion, keyed by target table name, merged by QueueTable when
        /// several recursion levels queue the same name. Of these collections only list is cleared
        /// by the shown code, so the others keep whatever earlier calls on the same instance added.
        /// </summary>
        private Dictionary<string, DataTable> dicTbl = new Dictionary<string, DataTable>();
        /// <summary>
        /// 创建工程
        /// </summary>
        /// <param name="xmmc"></param>
        private void CreatePrjByXml(string xmmc,string jjlb,out int cxmid,out int cgcid)
        {
            //项目是否存在
            string temp = "";          
            string tempgc = "";
            int flagxm = 0;
            int flaggc = 0;
            // Looks up the project by name with quotes doubled for SQL; temp stays empty when none
            // exists. The branches below decide whether xmid and gcid are reused or newly
            // allocated, and the out flags set to 1 tell GetXmlData which of the Cost_tj_prj and
            // Cost_tj_xmb rows it must insert later.
            Common.m_lngGetStringBySQL(m_bytDbIndex, "select xmid from Cost_tj_prj where xmmc='" + xmmc.Replace("'", "''") + "'", ref temp);
            if (temp != "")
            {//存在              
                // With the project found, looks for an engineering of the same design stage jjlb
                // under it.
                Common.m_lngGetStringBySQL(m_bytDbIndex, "select gcid from Cost_tj_xmb where xmid=" + temp + " and jjlb='" + jjlb.Replace("'", "''") + "'", ref tempgc);
                if (tempgc != "")
                {//存在
                    //询问
                    if (NorlaLin.PublicTools.CommonFunction.m_AskMsgBox("工程《" + xmmc + "》设计阶段《" + jjlb + "》位置上已经存在，是否覆盖？", LibComputeTJB.Common.VisualStyle) == DialogResult.OK)
                    {
                        // On confirmation both existing ids are kept and the old engineering's
                        // data is deleted first; both flags stay 0, so GetXmlData inserts no new
                        // project or engineering row.
                        xmid = temp;
                        gcid = tempgc;
                        //删除项目                        
                        Common.DelGc(m_bytDbIndex, xmid, gcid);
                        flagxm = 0;
                        flaggc = 0;
                    }
                    else
                    {                        
                        // Declining the overwrite imports into a brand-new project and
                        // engineering: each id is max+1 of its table, e.g. max xmid 7 gives 8, and
                        // an empty table gives ifnull(null,0)+1 = 1.
                        Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull(max(xmid),0)+1 from Cost_tj_prj ", ref xmid);
                        Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull(max(gcid),0)+1 from Cost_tj_xmb ", ref gcid);
                        flagxm = 1;
                        flaggc = 1;
                                               
                    }
                   
                }
                else
                {
                    // The project exists but has no engineering for this stage, so the project is
                    // reused and only a new gcid is allocated; only the Cost_tj_xmb row is
                    // inserted later.
                    xmid = temp;
                    
                    Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull(max(gcid),0)+1 from Cost_tj_xmb ", ref gcid);
                    flagxm = 0;
                    flaggc = 1;
                }
            }
            else
            {
                //查询是否存在项目
                Common.m_lngGetDataBySQL(m_bytDbIndex, "select xmmc,xmid from Cost_tj_prj", out prj);
                // No project has this name. When any project exists, the user may attach the new
                // engineering to one of them through frmCost_sxm, which receives every name and
                // id.
                if (prj.Rows.Count>0)
                {
                    frmCost_sxm frmcost = new frmCost_sxm();
                    frmcost.dt = prj;
                    frmcost.ShowDialog();
                    if (frmcost.DialogResult == DialogResult.OK)
                    {
                        // The chosen project's id comes from the dialog; the engineering is still
                        // new, so only flaggc is set.
                        xmid = frmcost.xmid;
                        frmcost.Dispose();
                        Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull(max(gcid),0)+1 from Cost_tj_xmb ", ref gcid);
                        flagxm = 0;
                        flaggc = 1;
                    }
                    else
                    {
                        // Cancelling the dialog falls back to a new project and a new engineering,
                        // the same as when no project exists at all.
                        Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull(max(xmid),0)+1 from Cost_tj_prj ", ref xmid);
                        Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull(max(gcid),0)+1 from Cost_tj_xmb ", ref gcid);
                        flagxm = 1;
                        flaggc = 1;
                    }
                }
                else
                {
                    Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull(max(xmid),0)+1 from Cost_tj_prj ", ref xmid);
                    Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull(max(gcid),0)+1 from Cost_tj_xmb ", ref gcid);
                    flagxm = 1;
                    flaggc = 1;
                }
                
            }
            //从模板中获取构成数据

            Common.MssqlCopyTbales(m_bytDbIndex, int.Parse(gcid), int.Parse(xmid));
            // The template copy above and these calls run in every branch, after xmid and gcid are
            // final; int.Parse throws when an id is not an integer, which ends the import in
            // GetXmlData's catch.
            Common.InsertXmlxDataPw(m_bytDbIndex, xmid, gcid);
            // Flag 1 in cxmid asks the caller to insert the Cost_tj_prj row, and flag 1 in cgcid
            // the Cost_tj_xmb row.
            cxmid = flagxm;
            cgcid = flaggc;
            Common.AtUpdateFl(m_bytDbIndex,1, xmid, gcid);
        }
        /// <summary>
        /// 读取文件 
        /// </summary>
        /// <param name="xmlPath"></param>
        public void GetXmlData(string xmlPath,int bopen)
        {
            // Drives the whole import; any exception from parsing, id allocation or SQL reaches
            // the catch below, after which earlier writes remain.
            try
            {
                int flagxm = 0;
                int flaggc = 0;
                string sqlstr1 = "";
                string sqlstr = "";
                Common.strMBID = "2";
                string xmmc = "";
                string jjlb = "";
                //从Xml文件，加载数据
                XmlDocument myXmlDoc = new XmlDocument();
                // With no resolver, Load fetches no external DTD or entity that the file refers
                // to.
                myXmlDoc.XmlResolver = null;
                myXmlDoc.Load(xmlPath);
                // Root element; when it is absent node is null and the attribute loop throws into
                // the catch.
                XmlNode node = myXmlDoc.SelectSingleNode("projects ");
                XmlElement e = (XmlElement)node;   
                // Reads the project name from jsmc and the design stage from sjjd. The stage is
                // the second hyphen-separated part: "A-B" gives "B", "A-B-C" also gives "B", and a
                // value without a hyphen leaves jjlb empty.
                for (int i = 0; i < node.Attributes.Count; i++)
                {
                    if (node.Attributes[i].Name == "jsmc")
                    {
                        xmmc = node.Attributes[i].Value.ToString();
                    }
                    if (node.Attributes[i].Name == "sjjd" && node.Attributes[i].Value.ToString() != "")
                    {
                        string[] strarrjjlb = node.Attributes[i].Value.ToString().Split('-');
                        if (strarrjjlb.Length > 1)
                        {
                            jjlb = strarrjjlb[1];
                        }
                    }
                }
                // Must run before any SQL below, because it sets the xmid and gcid fields that
                // every statement embeds.
                CreatePrjByXml(xmmc, jjlb, out  flagxm, out flaggc);
                //先更新工程详细信息的数据    
                list.Clear();
                // Every root attribute with a non-empty value updates the Cost_tj_gcxx row whose
                // b1 equals the attribute name; an attribute with no such row updates nothing.
                for (int i = 0; i < node.Attributes.Count; i++)
                {
                    if (node.Attributes[i].Value.ToUpper() != "")
                    {
                        sqlstr1 = "update Cost_tj_gcxx set nr='" + node.Attributes[i].Value.ToString().Replace("'", "''") + "' where b1='" + node.Attributes[i].Name + "' and xmid=" + xmid+" and gcid="+gcid;
                        list.Add(sqlstr1);
                    }
                }
                if (list.Count > 0)
                {
                    Common.m_lngEditDataBySQLArr(m_bytDbIndex, list.ToArray());
                }

                // Walks the root's children; this only fills the collections and dicTbl, nothing
                // reaches the database during the walk.
                XmlNodeList nodeList= myXmlDoc.SelectSingleNode("projects ").ChildNodes;
                GetXmlNodesData(nodeList);
                    //更新工程
                    if (flagxm > 0)
                    {
                       // New project only: sortid is the next max+1, and name, line type and jjlb
                       // come from jsmc, xllx and jsxz. GetAttribute returns an empty string for a
                       // missing attribute, so the insert still runs.
                       Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull(max(sortid),0)+1 from Cost_tj_prj ", ref sqlstr);
                        sqlstr = "insert into Cost_tj_prj(xmid,pid,xmbh,xmmc,xmlx,jjlb,newrq,sortid,userid) values ("
                               + xmid + ",0,'','" + e.GetAttribute("jsmc").Replace("'", "''") + "','" + e.GetAttribute("xllx").Replace("'", "''") + "','" + e.GetAttribute("jsxz").Replace("'", "''") + "','" + System.DateTime.Now.ToString("yyyy-MM-dd") + "'," + sqlstr + ",'')";
                        Common.m_lngEditDataBySQL(m_bytDbIndex, sqlstr);
                    }
                    //更新工程表
                    if (flaggc > 0)
                    {
                        // New engineering only: stores gcmc with the parsed stage jjlb, today's
                        // date as both dates and the fixed zymc and zyid 2.
                        sqlstr = "insert into Cost_tj_xmb(xmid,gcid,pid,gcmc,gcbh,zymc,jjlb,newrq,bzrq,zyid) values ("
                                + xmid + "," + gcid + ",0,'" + e.GetAttribute("gcmc").Replace("'", "''") + "','','20kV及以下配电网工程','" + jjlb.Replace("'", "''") + "','"
                                + System.DateTime.Now.ToString("yyyy-MM-dd") + "','"
                                + System.DateTime.Now.ToString("yyyy-MM-dd") + "',2)";
                        Common.m_lngEditDataBySQL(m_bytDbIndex, sqlstr);
                        // The ids of a newly inserted engineering are published on Common; the
                        // overwrite path leaves these fields as they were.
                        Common.drxmid = xmid;
                        Common.drgcid = gcid;
                    }
                    // Queued rows are inserted only now, after the project rows exist; each table
                    // goes in as one parameterized batch.
                    foreach (KeyValuePair<string, DataTable> dt in dicTbl)
                    {
                        InserTable(dt.Value, dt.Key, m_bytDbIndex);
                    }
                    // Distance updates, then terrain ratio updates, run after the tables are in
                    // place.
                    if (yjList.Count > 0)
                    {
                        Common.m_lngEditDataBySQLArr(m_bytDbIndex, yjList.ToArray());
                    }
                    if (dxList.Count > 0)
                    {
                        Common.m_lngEditDataBySQLArr(m_bytDbIndex, dxList.ToArray());
                    }
                    //计算杆塔土方
                    if (jclx.Count > 0)
                    {
                        // For each foundation row that named a pit type, the matching formula
                        // parameter rows are copied from the template database (Common.bytMBIndex)
                        // into the project database and then evaluated.
                        DataTable dt = null;
                        DataTable dtxsgs = null;
                        string sxh = "";
                        Common.m_lngGetDataBySQL(Common.bytMBIndex, "select * from tblModelTsfFormula ", out dtxsgs);
                        // id<0 returns no rows, so dt is an empty table that has only
                        // tblModelTsfFormula's columns.
                        Common.m_lngGetDataBySQL(m_bytDbIndex, "select * from tblModelTsfFormula where id<0", out dt);                       
                        // New formula rows take ids from max+1 upward; e.g. max 10 with two
                        // foundations of three parameters each gives ids 11 to 16.
                        Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull(max(id),0)+1 from tblModelTsfFormula", ref sxh);
                        DataRow[] xsgsrow = null;                      
                        int id = int.Parse(sxh);
                        List<string> llist = new List<string>();       
                        ComputeTJB computetjb = new ComputeTJB();
                        computetjb.xmid = xmid;
                        computetjb.gcid = gcid;
                        foreach (KeyValuePair<string, string> kvp in jclx)
                        {                           
                            // All template rows whose formula name equals the pit type; when none
                            // match, that foundation gets no formula rows.
                            xsgsrow = dtxsgs.Select("公式名称='" + kvp.Value + "'");
                            for (int i = 0; i < xsgsrow.Length; i++)
                            {
                                DataRow drnew = dt.NewRow();
                                drnew["xmid"] = xmid;
                                drnew["gcid"] = gcid;
                                drnew["id"] = id;
                                // pid ties each parameter row to its gcl杆塔土方 row, the key recorded
                                // in jclx.
                                drnew["pid"] = kvp.Key;
                                drnew["公式名称"] = xsgsrow[i]["公式名称"].ToString();
                                drnew["参数名称"] = xsgsrow[i]["参数名称"].ToString();
                                drnew["组件字段"] = xsgsrow[i]["组件字段"].ToString();
                                drnew["参数说明"] = xsgsrow[i]["参数说明"].ToString();
                                drnew["公式"] = xsgsrow[i]["公式"].ToString();
                                drnew["tname"] = "gcl杆塔土方";
                                drnew["sortid"] = xsgsrow[i]["sortid"].ToString();
                                dt.Rows.Add(drnew);
                                id++;
                            }
                        }
                        // InserTable reads every row whatever its RowState, so AcceptChanges here
                        // removes no rows.
                        dt.AcceptChanges();
                        if (dt.Rows.Count > 0)
                        {
                            InserTable(dt, "tblModelTsfFormula", m_bytDbIndex);
                        }
                        // Formula rows are inserted before this loop because GetJsGcl evaluates
                        // row kvp.Key of gcl杆塔土方; the result becomes that row's 土方工程量.
                        foreach (KeyValuePair<string, string> kvp in jclx)
                        {
                            decimal zj = 0;                            
                            zj = computetjb.GetJsGcl(m_bytDbIndex, "gcl杆塔土方", kvp.Key.ToString(), xmid, gcid);
                            string  dqsigs = zj.ToString();
                            sqlstr = "update gcl杆塔土方 set 土方工程量=" + dqsigs + " where xmid=" + xmid + " and gcid=" + gcid + " and id=" + kvp.Key;
                            llist.Add(sqlstr);
                        }
                        if (llist.Count > 0)
                        {
                            Common.m_lngEditDataBySQLArr(m_bytDbIndex, llist.ToArray());
                        }
                    }
                    // list is reused here for the crossing updates.
                    list.Clear();
                    //跨越
                    foreach (KeyValuePair<string, int> kvp in ky)
                    {
                        // One update per crossing type sets the summed count on the tbl工程线路跨越 row
                        // of that type; a type with no row changes nothing.
                        sqlstr = "update tbl工程线路跨越 set 数量=" + kvp.Value + " where 类型='" + kvp.Key.Replace("'", "''") + "' and xmid=" + xmid + " and gcid=" + gcid ;
                        list.Add(sqlstr);
                    }
                    if (list.Count > 0)
                    {
                        Common.m_lngEditDataBySQLArr(m_bytDbIndex, list.ToArray());
                    }
                    // Runs after every row, ratio and crossing of this engineering has been
                    // written.
                    Common.CalDxbl(m_bytDbIndex, xmid, gcid);
                
            }
            catch (Exception exp)
            {
                // Errors are shown to the user. Parts already written stay in place.
                NorlaLin.PublicTools.CommonFunction.m_mthShowMsgBox(exp.Message, Common.VisualStyle);
               
            }
        }

        private static void InserTable(DataTable dt,string tname,byte m_bytDbIndex)
        {          
            string sqlstr = "insert into " + tname + " (";
            string sqlstr1 = " values(";
            List<SQLiteParameter[]> lstsqlParam = new List<SQLiteParameter[]>();
            List<SQLiteParameter> sqlParams = new List<SQLiteParameter>();
            foreach (DataColumn dc in dt.Columns)
            {
                sqlstr = sqlstr + dc.ColumnName + ",";
                sqlstr1 = sqlstr1 + "@" + dc.ColumnName + ",";
            }
            // Drops the trailing comma of each list before closing it.
            sqlstr = sqlstr.Substring(0, sqlstr.Length-1) + ")";
            sqlstr1 = sqlstr1.Substring(0, sqlstr1.Length - 1) + ")";
            sqlstr = sqlstr + sqlstr1;
            for (int i = 0; i< dt.Rows.Count;i++)
            {
                for (int j = 0; j < dt.Rows[i].Table.Columns.Count; j++)
                {
                    string tempname = dt.Rows[i].Table.Columns[j].ColumnName;
                    sqlParams.Add(new SQLiteParameter("@" + tempname, dt.Rows[i][tempname]));
                       
                }
                lstsqlParam.Add(sqlParams.ToArray());
                // ToArray copies the parameters, so clearing the list starts the next row's set
                // fresh.
                sqlParams.Clear();
            }
            if (dt.Rows.Count > 0)
            {
                Common.m_lngEditDataWithParam(m_bytDbIndex, sqlstr, lstsqlParam);
                lstsqlParam.Clear();
            }            
        }

        /// <summary>
        /// Returns a new GUID as an upper-case 36-character string with hyphens; used as each earth
        /// row's 组件编号.
        /// </summary>
        private string GetOnlyID()
        {
            string strguid = Guid.NewGuid().ToString().ToUpper();
            return strguid;
        }

        /// <summary>
        /// Next free id for tname counting rows still queued in dicTbl: the larger of the
        /// database's max+1 and the highest queued id plus one. E.g. the database gives 5 while
        /// queued rows hold 5, 6 and 7, so the result is 8. Queued rows are not yet in the
        /// database, so without this a later recursion level would reuse their ids.
        /// </summary>
        private string NextQueuedId(string tname, string dbNext)
        {
            int next = int.Parse(dbNext);
            DataTable queued;
            if (dicTbl.TryGetValue(tname, out queued))
            {
                foreach (DataRow row in queued.Rows)
                {
                    next = Math.Max(next, Convert.ToInt32(row["id"]) + 1);
                }
            }
            return next.ToString();
        }

        /// <summary>
        /// The first table under a name is stored itself; later tables have their rows copied into
        /// it by ImportRow, which matches columns by name.
        /// </summary>
        private void QueueTable(string name, DataTable table)
        {
            if (dicTbl.ContainsKey(name))
            {
                foreach (DataRow row in table.Rows)
                {
                    dicTbl[name].ImportRow(row);
                }
            }
            else
            {
                dicTbl.Add(name, table);
            }
        }
        /// <summary>
        /// 根据名称遍历XML节点
        /// </summary>
        /// <param name="nodeList"></param>
        public void GetXmlNodesData(XmlNodeList nodeList)
        {
            
            // Locals belong to one call, so each recursion level builds its own tables, terrain
            // counts and material list and queues or flushes them at its end.
            DataTable dt = null;
            DataTable dtdeh = null;
            // Material id to quantity text for material elements met at this level; on a repeated
            // id the first quantity is kept.
            Hashtable ht = new Hashtable();
            // Terrain buckets 0 to 6 in the order of the cases below; count holds how many terrain
            // tags were seen, or 100 after DXXX.
            int[] arrsmys = new int[7];
            // Quoted, comma-joined material ids, e.g. 'A','B', with the trailing comma removed
            // before the SQL is built.
            string strsmys = "";
            string tname = "";
            string tname1 = "";
            int count = 0;
            string sid = "";
            string hjzbm = "";
            // Id of this engineering's top Cost_tj_zjb row (pid 0), which becomes the parent of
            // every imported material row.
            string glid = "";
            string deh = "";
            string strdtshl = "";
            //遍历每一个子节点
            try
            {
                foreach (XmlNode node in nodeList)
                {
                    // A text child returns from this call at once. Leaf elements such as DG102
                    // reach this through recursion on their text, which ends that inner call
                    // without queueing anything.
                    if (node is XmlText)
                    {
                        return;
                    }
                    XmlElement xe = (XmlElement)node;
                    DataRow dr = null;
                    switch (node.Name)
                    {
                        // Pure containers: only their children are walked.
                        case "project":
                        case "GT":
                        case "jj":
                        case "dx":
                        case "XL":
                            if (node.ChildNodes.Count > 0)
                                GetXmlNodesData(node.ChildNodes);
                            continue;
                        case "material":
                            if (node.ChildNodes.Count > 0)
                            {
                                // ChildNodes[1] holds the material id and ChildNodes[7] its
                                // quantity, by position, so a material with children needs at
                                // least eight of them or the indexing throws.
                                if (!ht.Contains(node.ChildNodes[1].InnerText))
                                {
                                    ht.Add(node.ChildNodes[1].InnerText, node.ChildNodes[7].InnerText);
                                    strsmys += "'" + node.ChildNodes[1].InnerText.Replace("'", "''") + "',";
                                }
                                GetXmlNodesData(node.ChildNodes);//向下解析子节点
                            }
                            continue;
                        case "DG":
                            // The first DG of this level loads an empty gcl杆塔土方 schema and the
                            // next sortid and id, the id moved past ids already queued.
                            if (dt == null)
                            {
                                Common.m_lngGetDataBySQL(m_bytDbIndex, "select * from gcl杆塔土方 where id<0", out dt);
                                Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull( max(sortid),0)+1 from gcl杆塔土方", ref sid);
                                Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull( max(id),0)+1 from gcl杆塔土方", ref hjzbm);
                                hjzbm = NextQueuedId("gcl杆塔土方", hjzbm);
                                tname = "gcl杆塔土方";
                            }
                            dr=dt.NewRow();
                            string strtemp = "";
                            // Each child tag fills one column, and several tag forms (DG, LX, TT,
                            // DL) feed the same column. When two tags hit one column the later one
                            // wins, as with JS, COUNT, KS and DL005 for 每基坑数.
                            for (int j = 0; j < node.ChildNodes.Count; j++)
                            {
                                switch (node.ChildNodes[j].Name.ToUpper())
                                {
                                    case "DG102":
                                    case "LX104":
                                    case "TT102":
                                        // Counts this element into a terrain bucket; a value
                                        // matching no case still raises count, which lowers every
                                        // computed ratio.
                                        switch (node.ChildNodes[j].InnerText)
                                        {
                                            case "平地":
                                                arrsmys[0] = arrsmys[0] + 1;
                                                break;
                                            case "丘陵":
                                                arrsmys[1] = arrsmys[1] + 1;
                                                break;
                                            case "山地":
                                                arrsmys[2] = arrsmys[2] + 1;
                                                break;
                                            case "泥沼":
                                                arrsmys[3] = arrsmys[3] + 1;
                                                break;
                                            case "沙漠":
                                                arrsmys[4] = arrsmys[4] + 1;
                                                break;
                                            case "高山":
                                                arrsmys[5] = arrsmys[5] + 1;
                                                break;
                                            case "市内":
                                                arrsmys[6] = arrsmys[6] + 1;
                                                break;
                                            default:
                                                break;
                                        }
                                        count++;
                                        break;
                                    case "DG104":
                                    case "LX103":
                                    case "TT104":
                                    case "DLBH1":
                                    case "DLBH2":
                                        dr["组件名称"] = node.ChildNodes[j].InnerText;
                                        break;
                                    case "DG103":
                                    case "LX105":
                                    case "TT103":
                                    case "DL007":
                                        // A non-empty soil type gets ":100" appended, e.g. "X"
                                        // becomes "X:100"; the dig method is fixed to 人工挖土.
                                        dr["土质类型"] = node.ChildNodes[j].InnerText == "" ? "" : node.ChildNodes[j].InnerText + ":100";
                                        dr["挖土方式"] = "人工挖土";
                                        break;
                                    case "DG106":
                                    case "LX106":
                                    case "TT105":
                                    case "DL004":
                                        // The pit type fills both columns and is kept in strtemp
                                        // so the row is registered in jclx for formula evaluation.
                                        dr["基础坑类别"] = node.ChildNodes[j].InnerText;
                                        dr["土方公式"] = node.ChildNodes[j].InnerText;
                                        strtemp = node.ChildNodes[j].InnerText;
                                        break;
                                    case "DG108":
                                    case "LX107":
                                    case "TT106":
                                        dr["长"] = node.ChildNodes[j].InnerText;
                                        break;
                                    case "DL005":
                                        dr["每基坑数"] = node.ChildNodes[j].InnerText;
                                        break;
                                    case "DG109":
                                    case "LX108":
                                    case "TT107":
                                    case "DL008":
                                        dr["宽"] = node.ChildNodes[j].InnerText;                                            
                                        break;
                                    case "DG107":
                                    case "LX109":
                                    case "TT108":
                                    case "DL009":
                                         // An empty depth is stored as 0.
                                         dr["坑深"] = node.ChildNodes[j].InnerText == "" ? "0" : node.ChildNodes[j].InnerText;
                                         break;
                                    case "DG112":
                                    case "LX112":
                                         dr["马道"] = node.ChildNodes[j].InnerText;
                                        break;
                                    case "JS":
                                    case "COUNT":
                                        dr["基数"] = node.ChildNodes[j].InnerText;
                                        dr["每基坑数"] = node.ChildNodes[j].InnerText;
                                        break; 
                                    case "KS":
                                        dr["每基坑数"] = node.ChildNodes[j].InnerText;
                                        break;                                            
                                    default:
                                        break;
                                }
                            }
                            if (strtemp != "")
                            {
                                // Duplicate ids cannot happen within one call because hjzbm is
                                // incremented after every row. A second recursion level continues
                                // after the ids already queued in dicTbl.
                                jclx.Add(hjzbm, strtemp);
                            }
                            // Row keys come from hjzbm and sid, e.g. starting values 12 and 3 give
                            // three DG rows ids 12, 13, 14 and sortids 3, 4, 5.
                            dr["id"] = hjzbm;
                            dr["sortid"] = sid;
                            dr["xmid"] = xmid;
                            dr["gcid"] = gcid;
                            dr["pid"] = 0;
                            dr["CharacterID"] = 1;
                            dr["土方公式1"] = "每基坑数*(土方工程量+马道)";
                            dr["组件编号"] = GetOnlyID();
                            dt.Rows.Add(dr);
                            hjzbm = int.Parse(hjzbm) + 1 + "";
                            sid = int.Parse(sid) + 1 + "";
                            if (node.ChildNodes.Count > 0)
                                GetXmlNodesData(node.ChildNodes);//向下解析子节点
                            continue;
                        case "KY":
                            // Only JX102 is read: a list like "a=2;b=1", split into items on ';'
                            // and into type and count on '='. Items without exactly one '=' are
                            // skipped.
                            for (int k = 0; k < node.ChildNodes.Count; k++)
                            {
                                switch (node.ChildNodes[k].Name.ToUpper())
                                {
                                    case "JX102":
                                        string[] strlst = node.ChildNodes[k].InnerText.Split(';');
                                        foreach (string str in strlst)
                                        {
                                            string[] temp = str.ToString().Split('=');
                                            if (temp.Length == 2)
                                            {
                                                // A crossing type that appears again adds its own
                                                // count to the total.
                                                if (ky.ContainsKey(temp[0]))
                                                {
                                                    // The regex removes every character except digits
                                                    // and '.', e.g. "3x" becomes "3", before int.Parse.
                                                    ky[temp[0]] = ky[temp[0]] + int.Parse(Regex.Replace(temp[1], @"[^\d.\d]", ""));
                                                }
                                                else
                                                {
                                                    string ttt = Regex.Replace(temp[1], @"[^\d.\d]", "");
                                                    ky.Add(temp[0], int.Parse(ttt));
                                                }
                                            }
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                            continue;
                        case "DXXX":
                            tname1 = "DXXX";
                            // Child names containing a terrain word set that bucket to the given
                            // integer, replacing counts from DG rows; index 4 is set from 河网 here
                            // and written as 河网比例 below.
                            for (int i = 0; i < node.ChildNodes.Count; i++)
                            {
                                if (node.ChildNodes[i].Name.IndexOf("平地") != -1)
                                {
                                    arrsmys[0] = int.Parse(node.ChildNodes[i].InnerText);
                                }
                                else if (node.ChildNodes[i].Name.IndexOf("丘陵") != -1)
                                {
                                    arrsmys[1] = int.Parse(node.ChildNodes[i].InnerText);
                                }
                                else if (node.ChildNodes[i].Name.IndexOf("山地") != -1)
                                {
                                    arrsmys[2] = int.Parse(node.ChildNodes[i].InnerText);
                                }
                                else if (node.ChildNodes[i].Name.IndexOf("泥沼") != -1)
                                {
                                    arrsmys[3] = int.Parse(node.ChildNodes[i].InnerText);
                                }
                                else if (node.ChildNodes[i].Name.IndexOf("河网") != -1)
                                {
                                    arrsmys[4] = int.Parse(node.ChildNodes[i].InnerText);
                                }
                                else if (node.ChildNodes[i].Name.IndexOf("高山") != -1)
                                {
                                    arrsmys[5] = int.Parse(node.ChildNodes[i].InnerText);
                                }
                            }
                            // With count 100 the values act as percentages: 平地 60 gives 60*100/100
                            // = 60.
                            count = 100;
                            continue;
                        //运距
                        case "YJXX":
                            for (int i = 0; i < node.ChildNodes.Count; i++)
                            {
                                decimal yjValue;
                                // Values that do not parse as invariant decimals, such as "abc",
                                // are skipped; a parsed value is written back in invariant form,
                                // so "2.5" stays "2.5" whatever the current culture.
                                if (!decimal.TryParse(node.ChildNodes[i].InnerText, NumberStyles.Float, CultureInfo.InvariantCulture, out yjValue))
                                {
                                    continue;
                                }
                                string strYj = yjValue.ToString(CultureInfo.InvariantCulture);
                                // Each known tag updates one transport column of tbl工程运距设置; other
                                // tags are ignored.
                                switch (node.ChildNodes[i].Name)
                                {
                                    case "rgyj":
                                        yjList.Add("update tbl工程运距设置 set 人力=" + strYj + " where xmid=" + xmid + " and gcid=" + gcid);
                                        break;
                                    case "qcyj":
                                        yjList.Add("update tbl工程运距设置 set 汽车=" + strYj + " where xmid=" + xmid + " and gcid=" + gcid);
                                        break;
                                    case "cbyj":
                                        yjList.Add("update tbl工程运距设置 set 船舶=" + strYj + " where xmid=" + xmid + " and gcid=" + gcid);
                                        break;
                                    case "tljyj":
                                        yjList.Add("update tbl工程运距设置 set 拖拉机=" + strYj + " where xmid=" + xmid + " and gcid=" + gcid);
                                        break;
                                    case "sdyj":
                                        yjList.Add("update tbl工程运距设置 set 索道=" + strYj + " where xmid=" + xmid + " and gcid=" + gcid);
                                        break;
                                    default:
                                        break;
                                }
                            }
                            continue;
                        default:
                            break;
                    }
                    // Any other element is walked for nested elements.
                    if (node.ChildNodes.Count > 0)
                        GetXmlNodesData(node.ChildNodes);
                }
                // The built tables are only queued in dicTbl here. They are inserted later by
                // GetXmlData after the project rows exist. A second table under the same name is
                // appended to the queued one.
                if (dt != null)
                {
                    dt.AcceptChanges();
                    QueueTable(tname, dt);
                    dt = null;
                }
                //地貌比例
                if (tname == "gcl杆塔土方" || tname1 == "DXXX")
                {
                    // Runs when this level built DG rows or read DXXX. Each non-zero bucket yields
                    // one ratio update; a zero bucket leaves the stored ratio untouched.
                    string strsql1 = "";
                    if (arrsmys[0] != 0)
                    {
                        // arrsmys[i]*100/count is integer division before the decimal rounding: 2
                        // of 3 rows on 平地 gives 200/3 = 66, stored as 66.
                        strsql1 = "update tbl工程综合地形增加系数 set 平地比例=" + Math.Round(Convert.ToDecimal(arrsmys[0] * 100 / count), 2, MidpointRounding.AwayFromZero) + " where xmid=" + xmid + " and gcid=" + gcid;
                        dxList.Add(strsql1);
                    }
                    if (arrsmys[1] != 0)
                    {
                        strsql1 = "update tbl工程综合地形增加系数 set 丘陵比例=" + Math.Round(Convert.ToDecimal(arrsmys[1] * 100 / count), 2, MidpointRounding.AwayFromZero) + " where xmid=" + xmid + " and gcid=" + gcid;
                        dxList.Add(strsql1);
                    }
                    if (arrsmys[2] != 0)
                    {
                        strsql1 = "update tbl工程综合地形增加系数 set 一般山地比例=" + Math.Round(Convert.ToDecimal(arrsmys[2] * 100 / count), 2, MidpointRounding.AwayFromZero) + " where xmid=" + xmid + " and gcid=" + gcid;
                        dxList.Add(strsql1);
                    }
                    if (arrsmys[3] != 0)
                    {
                        strsql1 = "update tbl工程综合地形增加系数 set 泥沼比例=" + Math.Round(Convert.ToDecimal(arrsmys[3] * 100 / count), 2, MidpointRounding.AwayFromZero) + " where xmid=" + xmid + " and gcid=" + gcid;
                        dxList.Add(strsql1);
                    }
                    if (arrsmys[4] != 0)
                    {
                        strsql1 = "update tbl工程综合地形增加系数 set 河网比例=" + Math.Round(Convert.ToDecimal(arrsmys[4] * 100 / count), 2, MidpointRounding.AwayFromZero) + " where xmid=" + xmid + " and gcid=" + gcid;
                        dxList.Add(strsql1);
                    }
                    if (arrsmys[5] != 0)
                    {
                        strsql1 = "update tbl工程综合地形增加系数 set 高山大岭比例=" + Math.Round(Convert.ToDecimal(arrsmys[5] * 100 / count), 2, MidpointRounding.AwayFromZero) + " where xmid=" + xmid + " and gcid=" + gcid;
                        dxList.Add(strsql1);
                    }
                    tname1 = "";
                }

                //导入人材机
                if (ht.Count > 0)
                {
                    
                    // Wraps the id list as an SQL IN list, e.g. 'A','B', becomes ('A','B').
                    strsmys = "(" + strsmys.Substring(0, strsmys.Length - 1) + ")";
                    DataTable dtMts = null;
                    DataTable dtMtsFj = null;
                    string sqlstrMtsFj = "";
                    // Material rows come from database index 21; dtMtsFj holds each group's
                    // resource rows (b.type 1), with dedj summed from rgf, clf and jxf of the
                    // matching Cost_zy_deb row, ordered by restype.
                    Common.m_lngGetDataBySQL(21, "select distinct a.materid,a.id,a.code,'0' pid,a.Name,1 amount,a.unit,a.type,a.mktprice,a.ORGBGTPRICE,a.SPEC1 xhgg,b.item,a.sortid,a.weight,a.ullage,a.subtype,a.zykid,a.ccf,a.lineweight,a.makelength from TBLMATERIALLIST a left join TBLGROUPWARELIST b on a.id=b.groupwareid  where    a.id in" + strsmys, out dtMts);
                    sqlstrMtsFj = "SELECT a.id,b.id tgid, b.code, b.parentid pid, b.name,b.amount, b.unit, a.type,a.mktprice,a.BGTPRICE,a.SPEC1 xhgg,b.item,b.sortid,(c.rgf+c.clf+c.jxf) dedj,c.zykid,'' scdj,'' schs,a.weight,a.ullage,a.type,a.subtype,b.[check],a.ccf,a.lineweight,a.makelength ,b.restype,a.ORGBGTPRICE FROM TBLMATERIALLIST a LEFT JOIN TBLGROUPWARELIST b ON a.id = b.groupwareid left join Cost_zy_deb c on b.code=c.deh  WHERE b.groupwareid in " + strsmys + " and b.type=1 order by b.restype";
                    Common.m_lngGetDataBySQL(21, sqlstrMtsFj, out dtMtsFj);
                    // Any gcl杆塔土方 table of this call level was already queued and dt cleared,
                    // so the Cost_tj_zjb schema, ids, sortid and parent id are loaded here.
                    if (dt == null)
                    {
                        // Cost_tj_zjb rows hang under glid, the engineering's top row; their ids
                        // start past the database and anything already queued.
                        Common.m_lngGetDataBySQL(m_bytDbIndex, "select * from Cost_tj_zjb where id<0", out dt);
                        Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull( max(sortid),0)+1 from Cost_tj_zjb", ref sid);
                        Common.m_lngGetStringBySQL(m_bytDbIndex, "select id from Cost_tj_zjb where xmid=" + xmid + " and gcid=" + gcid + " and pid=0" , ref glid);
                        Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull( max(id),0)+1 from Cost_tj_zjb", ref hjzbm);
                        hjzbm = NextQueuedId("Cost_tj_zjb", hjzbm);
                    }
                    if (dtdeh == null)
                    {
                        // Sub-rows go to Cost_tj_dehlb, and their ids continue across materials
                        // through deh.
                        Common.m_lngGetDataBySQL(m_bytDbIndex, "select * from Cost_tj_dehlb where id<0", out dtdeh);
                        Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull( max(id),0)+1 from Cost_tj_dehlb", ref deh);
                        deh = NextQueuedId("Cost_tj_dehlb", deh);
                    }
                    DataRow[] dr2 = null;
                    //取得设备的植物主材                    
                    DataRow[] drMts = dtMts.Select(" pid=0");
                    Dictionary<string, string> dictmts = new Dictionary<string, string>();
                    // getbl runs once with jsbl set before the loop; getshl then supplies a loss
                    // rate per subtype.
                    ComputeTJB computetjb = new ComputeTJB();
                    computetjb.xmid = xmid;
                    computetjb.gcid = gcid;
                    computetjb.jsbl = true;
                    computetjb.getbl(m_bytDbIndex);
                    string strgroup = "1";
                    Dictionary<string, string> dicshl = new Dictionary<string, string>();   
                    for (int i = 0; i < drMts.Length; i++)
                    {
                        // One Cost_tj_zjb row per material; totals are price times the quantity
                        // from ht, e.g. mktprice 12.5 and quantity 4 give dehj 50, and schshj uses
                        // ORGBGTPRICE the same way.
                        DataRow drnew = dt.NewRow();
                        dr2 = dtMtsFj.Select(" id=" + drMts[i]["id"].ToString());
                        drnew["xmid"] = xmid;
                        drnew["gcid"] = gcid;
                        drnew["id"] = hjzbm;
                        drnew["sortid"] = sid;
                        drnew["syid"] = hjzbm;
                        drnew["mc"] = drMts[i]["name"].ToString() + " " + drMts[i]["xhgg"].ToString();
                        drnew["dw"] = drMts[i]["unit"].ToString();
                        drnew["gcl"] = ht[drMts[i]["id"].ToString()];
                        drnew["item"] = drMts[i]["item"].ToString();
                        drnew["code"] = drMts[i]["code"].ToString();
                        drnew["dedj"] = drMts[i]["mktprice"].ToString();
                        drnew["dehj"] = decimal.Parse(drMts[i]["mktprice"].ToString()) * decimal.Parse(ht[drMts[i]["id"].ToString()].ToString());
                        drnew["scdj"] = drMts[i]["mktprice"].ToString();
                        drnew["schj"] = decimal.Parse(drMts[i]["mktprice"].ToString()) * decimal.Parse(ht[drMts[i]["id"].ToString()].ToString());
                        drnew["schs"] = drMts[i]["ORGBGTPRICE"].ToString();
                        drnew["schshj"] = decimal.Parse(drMts[i]["ORGBGTPRICE"].ToString()) * decimal.Parse(ht[drMts[i]["id"].ToString()].ToString());
                        drnew["pid"] = glid;
                        drnew["weight"] = drMts[i]["weight"].ToString();
                        drnew["subtype"] = drMts[i]["subtype"].ToString();
                        // 普通材料 maps to delb 8 and lb 主材; any other type maps to 9 and 设备.
                        drnew["delb"] = drMts[i]["type"].ToString() == "普通材料" ? "8" : "9";
                        drnew["lb"] = drMts[i]["type"].ToString() == "普通材料" ? "主材" : "设备";
                        drnew["zykid"] = drMts[i]["zykid"].ToString();
                        drnew["materid"] = drMts[i]["materid"].ToString();
                        drnew["isps"] = "0";
                        drnew["xhgg"] = drMts[i]["xhgg"].ToString();
                        // An empty or zero lineweight or makelength is stored as 1.
                        drnew["lineweight"] = drMts[i]["lineweight"].ToString() == "" || drMts[i]["lineweight"].ToString() == "0" ? "1" : drMts[i]["lineweight"].ToString();
                        drnew["makelength"] = drMts[i]["makelength"].ToString() == "" || drMts[i]["makelength"].ToString() == "0" ? "1" : drMts[i]["makelength"].ToString();
                        // getshl is called once per subtype and cached in dicshl, and the next
                        // check reuses the cache for later materials of that subtype. strgroup
                        // becomes "2" once an item contains 电缆 and stays so for later materials in
                        // this loop.
                        if (drMts[i]["subtype"].ToString() != "" && !dicshl.ContainsKey(drMts[i]["subtype"].ToString()))
                        {
                            if (drMts[i]["item"].ToString().Contains("电缆"))
                            {
                                strgroup = "2";
                            }
                            strdtshl = computetjb.getshl(m_bytDbIndex, drMts[i]["subtype"].ToString(), "0", strgroup);
                            dicshl.Add(drMts[i]["subtype"].ToString(), strdtshl);
                            drnew["ullage"] = strdtshl;
                        }
                        if (dicshl.ContainsKey(drMts[i]["subtype"].ToString()))
                        {
                            drnew["ullage"] = dicshl[drMts[i]["subtype"].ToString()];
                        }
                        dt.Rows.Add(drnew);
                        dictmts.Clear();
                        // dictmts is cleared per material and maps a top row's tgid to the dehlb
                        // id it received, so a child, whose pid is the parent's tgid, points at
                        // that id. A child met before its parent throws KeyNotFoundException.
                        for (int j = 0; j < dr2.Length; j++)
                        {
                            DataRow drnew1 = dtdeh.NewRow();
                            if (dr2[j]["pid"].ToString() == "0"&&!dictmts.ContainsKey(dr2[j]["tgid"].ToString()))
                            {
                                dictmts.Add(dr2[j]["tgid"].ToString(), deh);
                            }
                            drnew1["id"] = deh;
                            drnew1["xmid"] = xmid;
                            drnew1["gcid"] = gcid;
                            drnew1["syid"] = hjzbm;
                            if (dr2[j]["pid"].ToString() == "0")
                            {
                                drnew1["pid"] = 0;
                                drnew1["lb"] = "定额";
                                drnew1["delb"] = 6;
                                drnew1["zykid"] = dr2[j]["zykid"].ToString();
                            }
                            else
                            {
                                drnew1["pid"] = dictmts[dr2[j]["pid"].ToString()];
                                if (dr2[j]["type"].ToString() == "普通材料")
                                {
                                    drnew1["delb"] = 8;
                                    drnew1["lb"] = "普通材料";
                                }
                                else
                                {
                                    drnew1["lb"] = "普通材料";
                                    drnew1["delb"] = 9;
                                }
                                drnew1["zykid"] = drMts[i]["zykid"].ToString();
                            }
                            drnew1["deh"] = dr2[j]["code"].ToString();
                            drnew1["dw"] = dr2[j]["unit"].ToString();
                            // Sub-row quantities scale by the material quantity: quantity 4 and
                            // amount 0.5 give gcl 2, and with dedj 30 dehj is 4*0.5*30 = 60.
                            drnew1["gs"] = "gcl*" + ht[drMts[i]["id"].ToString()];
                            drnew1["mc"] = dr2[j]["name"].ToString();
                            drnew1["gcl"] = decimal.Parse(ht[drMts[i]["id"].ToString()].ToString()) * decimal.Parse(dr2[j]["amount"].ToString());
                            // An empty dedj falls back to mktprice; the query returns scdj and
                            // schs as empty strings, so they fall back to mktprice and
                            // ORGBGTPRICE.
                            drnew1["dedj"] = dr2[j]["dedj"].ToString()==""? dr2[j]["mktprice"].ToString():dr2[j]["dedj"].ToString();
                            drnew1["dehj"] = decimal.Parse(dr2[j]["dedj"].ToString() == "" ? dr2[j]["mktprice"].ToString() : dr2[j]["dedj"].ToString()) * decimal.Parse(ht[drMts[i]["id"].ToString()].ToString()) * decimal.Parse(dr2[j]["amount"].ToString());
                            drnew1["scdj"] = dr2[j]["scdj"].ToString()==""? dr2[j]["mktprice"].ToString():dr2[j]["scdj"].ToString();
                            drnew1["schj"] = decimal.Parse(dr2[j]["scdj"].ToString() == "" ? dr2[j]["mktprice"].ToString() : dr2[j]["scdj"].ToString()) * decimal.Parse(ht[drMts[i]["id"].ToString()].ToString()) * decimal.Parse(dr2[j]["amount"].ToString());
                            drnew1["schs"] = dr2[j]["schs"].ToString() == "" ? dr2[j]["ORGBGTPRICE"].ToString() : dr2[j]["schs"].ToString();
                            drnew1["schshj"] = decimal.Parse(dr2[j]["schs"].ToString() == "" ? dr2[j]["ORGBGTPRICE"].ToString() : dr2[j]["schs"].ToString()) * decimal.Parse(ht[drMts[i]["id"].ToString()].ToString()) * decimal.Parse(dr2[j]["amount"].ToString());
                            drnew1["sortid"] = dr2[j]["sortid"].ToString();
                            drnew1["bz"] = dr2[j]["item"].ToString();
                            dtdeh.Rows.Add(drnew1);
                            deh = int.Parse(deh) + 1 + "";

                        }
                        // The next material takes the next zjb id and sortid; its sub-rows point
                        // back at it through syid.
                        hjzbm = int.Parse(hjzbm) + 1 + "";
                        sid = int.Parse(sid) + 1 + "";
                    }
                    dt.AcceptChanges();
                    dtdeh.AcceptChanges();
                    // Both tables are only queued; GetXmlData inserts them after the project rows
                    // exist.
                    QueueTable("Cost_tj_dehlb", dtdeh);
                    QueueTable("Cost_tj_zjb", dt); 
                }
            }
            catch (Exception exp)
            {
                // The message appears here only under a debugger; the rethrow passes the error
                // through each outer level to GetXmlData's catch.
                if (Debugger.IsAttached)
                {
                    NorlaLin.PublicTools.CommonFunction.m_mthShowMsgBox(exp.Message, Common.VisualStyle);
                }
                throw;
            }
        }
    }
}
