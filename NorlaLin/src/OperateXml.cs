/*
 * Turns an XML exchange file into project rows of the cost database. An entry method loads the
 * file and passes the root's children to GetXmlNodesData. That method recurses through the tree
 * and acts on each element by its name: it queues SQL updates in list, builds one DataTable per
 * nesting level and parks it in dicTbl, and collects content rows in the shared dthlb table. After
 * the walk, the entry method runs the queue, writes dicTbl and dthlb, then calls SetStatis, which
 * reads the written content back. Fields such as xmid, gcid, CharacterId, zjbh and gName carry
 * values forward, so node order in the file matters.
 */
namespace NorlaLin
{
    using LibComputeTJB;
    using NorlaLin.PublicTools;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Globalization;
    using System.Xml;

    /// <summary>
    /// Reads a project exchange XML file and writes it into the cost database. Rows are gathered in
    /// memory during one recursive walk of the XML tree and written to the database afterwards.
    /// Between calls the state lives in instance fields, so one instance should run one import at a
    /// time.
    /// </summary>
    internal class OperateXml
    {
        public byte m_bytDbIndex;
        /// <summary>
        /// Project id used by every row and statement of the import. It is joined into SQL without
        /// quotes, so it must hold a numeric string before any node that builds SQL is visited.
        /// CreatePrjByXml sets it, or GetXmlDataTest copies it from its argument, and
        /// CreatePrjByXml clears it to report an existing project.
        /// </summary>
        public string xmid = "";
        /// <summary>
        /// Second id used beside xmid in every WHERE clause and row. CreatePrjByXml also uses this
        /// field as the target of its duplicate lookup, so after that lookup it holds either the
        /// found project's gcid or a new one.
        /// </summary>
        public string gcid = "";
        /// <summary>
        /// Table name of the CatalogItem being handled, formed as "gcl" plus the CJK characters of
        /// the item's name. It stays set after the item ends, and the next CatalogItem reads it
        /// before replacing it.
        /// </summary>
        private string nameTest = "";
        private string codeTest = "";
        /// <summary>
        /// CharacterID copied into every line, conductor, ground wire, cable, crossing and
        /// component row. Only the xmb case assigns it, and ClearImportState does not reset it, so
        /// rows built without a preceding xmb reuse the value left by an earlier import on this
        /// instance.
        /// </summary>
        private string CharacterId = "";
        private string lineId = "";
        /// <summary>
        /// Upper-case GUID of the most recent component node. Each hlb row copies it into zjid. It
        /// is empty until the first component node, so content rows that come before any component
        /// get an empty zjid.
        /// </summary>
        private string zjbh = "";
        /// <summary>
        /// Next id for content rows, kept as a string and parsed on every use. It lives in a field
        /// rather than a local so that numbering continues across nesting levels and components.
        /// The entry methods reset it after writing dthlb.
        /// </summary>
        private string hlbid = "";
        private string hlbsortid = "";
        /// <summary>
        /// Table name of the most recent component node. The hlb case switches on it to choose a
        /// default statistics type. Like zjbh it outlives a single level, and ClearImportState
        /// leaves it unchanged.
        /// </summary>
        private string gName = "";
        /// <summary>
        /// Content rows of the whole import. The first hlb node anywhere in the tree creates it,
        /// and it is written once by the entry method after dicTbl has been written.
        /// </summary>
        private DataTable dthlb;
        /// <summary>
        /// Result of the last material lookup in the hlb case. It is overwritten for every hlb node
        /// and is used only within that node.
        /// </summary>
        private DataTable dtcs;
        /// <summary>
        /// DataTable for the current CatalogItem's table, either read fresh from the database or
        /// taken back out of dicTbl. Property nodes read its columns to decide which values to
        /// accept.
        /// </summary>
        private DataTable dtest;
        /// <summary>
        /// Row under construction for the current CatalogItem. Property nodes write into it during
        /// the recursion, and the CatalogItem case adds it to dtest after they return.
        /// </summary>
        private DataRow drtest;
        /// <summary>
        /// Queued SQL statements. The xmb, bl and yj cases fill it during the walk, GetXmlData
        /// executes it, and SetStatis clears and reuses it for its own updates.
        /// </summary>
        private List<string> list = new List<string>();
        /// <summary>
        /// Value of the jjlb attribute of the first xmb node at a level. GetXmlData writes it into
        /// the new Cost_tj_prj row.
        /// </summary>
        private string jjlb = "";
        /// <summary>
        /// Set by the code that starts the import. It is written into the Cost_tj_xmb row and the
        /// Cost_tj_prj row, and GetXmlData copies it to Common.userid after opening the project.
        /// </summary>
        public string userid = "";

        /// <summary>
        /// Holds finished in-memory tables, keyed by database table name, until the caller writes
        /// them. When two sibling groups fill the same table at the same nesting level, the second
        /// group's rows are appended to the stored table with continued id and sortid numbers.
        /// </summary>
        private Dictionary<string, DataTable> dicTbl = new Dictionary<string, DataTable>();

        /// <summary>
        /// 创建Cost_tj_prj 和Cost_tj_xmb记录
        /// </summary>
        int CreatePrjByXml(string gid,string jjlb)
        {
            // Looks for a project with the same gid and jjlb. SqlText doubles any quotes in both
            // values. The result is written straight into the gcid field, and the branch below
            // treats a non-empty value as an existing project.
            Common.m_lngGetStringBySQL(20, "select gcid from Cost_tj_xmb where gid='"+SqlText(gid)+"' and jjlb='"+SqlText(jjlb)+"'", ref gcid);
            // The message box only informs the user. The method returns 0 whatever the user
            // answers, so an existing project is never overwritten here.
            if (gcid!="")
            {
                CommonFunction.m_mthShowMsgBox("工程已存在，是否覆盖？", Common.VisualStyle);
                // The empty xmid is the only signal GetXmlData checks after the walk. gcid keeps
                // the id of the project that was found.
                xmid = "";
                return 0;
            }
            // Takes fresh ids into the xmid and gcid fields through the ref arguments. Every row
            // built later in the walk copies these two values.
            Common.m_lngDoProcedureGetID(20,"Cost_tj_prj","xmid",ref xmid);
            Common.m_lngDoProcedureGetID(20,"Cost_tj_xmb","gcid",ref gcid);
            // int.Parse throws if the procedure left either id empty or non-numeric.
            Common.MssqlCopyTbales(20, int.Parse(gcid), int.Parse(xmid));
            // Receives the same pair of ids right after the table copy. Both calls run before the
            // xmb case builds any row for the project.
            Common.InsertXmlxData(xmid, gcid);
            // A return of 1 lets the xmb case go on to delete old line-feature rows, build the
            // Cost_tj_xmb row and queue the project settings.
            return 1;
        }

        /// <summary>
        /// Imports a file whose root is "prj" as a new project. Pass bopen = 1 to open the project
        /// in the main form afterwards.
        /// </summary>
        public void GetXmlData(string xmlPath,int bopen)
        {
            try
            {
                // Every row built during this import is tagged with this template id.
                Common.strMBID = "1";
                // lngRes is later checked to decide whether dicTbl is written.
                long lngRes = 0;
                string strsortid = "";
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(xmlPath); //指定要加载的xml
                // If the file's root element is not named "prj", this lookup returns null. The
                // next lookup then throws NullReferenceException, which the catch below reports as
                // a message.
                XmlNode rootNode = xmlDoc.SelectSingleNode("prj");//指向根节点
                XmlElement root = (XmlElement)rootNode;
                // Only the direct children of the root are passed on. Deeper levels are reached by
                // recursion inside GetXmlNodesData.
                XmlNodeList nl = xmlDoc.SelectSingleNode("prj").ChildNodes;
                // The tree walk runs before anything is written. It fills list, dicTbl and dthlb,
                // and the "xmb" node inside it sets xmid and gcid, which every later statement
                // uses.
                GetXmlNodesData(nl);
                // An existing project leaves xmid empty, and the import stops here.
                if (xmid == "")
                {
                    // The queued SQL and any tables gathered before the walk stopped are
                    // discarded, so a later import on this instance cannot write them under
                    // another project.
                    ClearImportState();
                    return;
                }
                // When the walk passed a successful xmb node, the list holds at least that node's
                // fifteen Cost_tj_gcxx updates.
                if (list.Count > 0)
                {
                    // The queued project-info, transport and terrain updates run before the table
                    // rows are saved. They target rows that CreatePrjByXml already created by
                    // copying the template tables.
                    lngRes = Common.m_lngEditDataBySQLArr(20, list.ToArray());
                    // The queue is emptied once it has run, so these statements cannot run again
                    // in a later import on this instance.
                    list.Clear();
                }
                // lngRes is overwritten here. The dicTbl flush below therefore depends on this
                // sortid query succeeding, not on the batch update above.
                lngRes = Common.m_lngGetStringBySQL(20, "select isnull(max(sortid),0)+1 from Cost_tj_prj ", ref strsortid);
                // The root attributes xmbh and xmmc become the project number and name. The new
                // project always goes to the end of the project list through sortid.
                string insertSQL = "insert into Cost_tj_prj(xmid,pid,xmbh,xmmc,xmlx,jjlb,newrq,sortid,userid,mbid) values ("
                    + xmid + ",0,'" + SqlText(root.GetAttribute("xmbh")) + "','" + SqlText(root.GetAttribute("xmmc")) + "','输电线路工程','" + SqlText(jjlb) + "','"
                    + DateTime.Now.ToString("yyyy-MM-dd") + "'," + strsortid + ",'" + SqlText(userid) + "','"+Common.strMBID+"')";
                // This insert runs only if the walk finished without an exception, because
                // GetXmlNodesData rethrows and control jumps straight to the catch.
                Common.m_lngEditDataBySQL(20, insertSQL);
                // When this check fails, dicTbl keeps its tables until the next ClearImportState
                // or successful flush.
                if (lngRes > 0)
                {
                    // Each key is either a database table name chosen in the walk or "gcl" plus a
                    // derived catalog name. Each table is written under its key.
                    foreach (KeyValuePair<string, DataTable> kvp in dicTbl)
                    {
                        Common.m_lngMSSQLEditDataByDataTable(20, kvp.Value, kvp.Key);
                    }
                    // Clearing keeps the next import from appending rows to tables of this one,
                    // because AddLevelTable merges into any table already stored under a name.
                    dicTbl.Clear();
                }
                // Content rows are saved only after the component tables. SetStatis then reads
                // them back from the database to update each component's statistics columns.
                if (dthlb != null)
                {
                    dthlb.AcceptChanges();
                    Common.m_lngMSSQLEditDataByDataTable(20, dthlb, "gcl组件含量表");
                    // These fields are reset so the next import on this instance starts new
                    // content ids from the database maximum.
                    dtcs = null;
                    dthlb = null;
                    hlbid = "";
                    hlbsortid = "";
                    // Statistics are recomputed only when the file had at least one hlb node. A
                    // file without content leaves the component statistics columns unchanged.
                    SetStatis();
                }
                if (bopen==1)
                {
                    // Opens the new project by the same pair of ids used for every written row.
                    // Common.userid is assigned only after the open call returns.
                    CommonRef.m_frmMainform.OpenPrjByXmid(xmid, gcid);
                    Common.userid = userid;
                }
            }
            catch(Exception ex)
            {
                // The failure is reported to the user and the gathered state is dropped. Whatever
                // was already written before the exception stays in the database.
                ClearImportState();
                CommonFunction.m_mthShowMsgBox(ex.Message, Common.VisualStyle);
            }
               
            
          
        }

        /// <summary>
        /// Imports a file whose root is "DataGroupSystem" into an existing project identified by
        /// xmid1 and gcid1, under template id 4. It creates no project and opens nothing.
        /// </summary>
        public void GetXmlDataTest(string xmid1, string gcid1, string xmlPath)
        {
            try
            {
                // Sets the shared template id to 4 before the walk. It stays 4 after this call
                // until another import assigns it.
                Common.strMBID = "4";
                // The target ids are taken as given. An xmb node in the file would call
                // CreatePrjByXml and replace both fields, so files for this method are expected to
                // contain no xmb node.
                xmid = xmid1;
                gcid = gcid1;
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(xmlPath); //指定要加载的xml
                // A root element other than "DataGroupSystem" makes this return null. The next
                // line then throws NullReferenceException, which is caught and shown.
                XmlNode rootNode = xmlDoc.SelectSingleNode("DataGroupSystem");//指向根节点
                XmlElement root = (XmlElement)rootNode;
                XmlNodeList nl = xmlDoc.SelectSingleNode("DataGroupSystem").ChildNodes;
                // The same walk is used as for new projects, so bl and yj nodes still queue
                // statements in list, but this method never executes them.
                GetXmlNodesData(nl);
                // Unlike GetXmlData, these tables are always written and the queued SQL list is
                // not executed here.
                foreach (KeyValuePair<string, DataTable> kvp in dicTbl)
                {
                    Common.m_lngMSSQLEditDataByDataTable(20, kvp.Value, kvp.Key);
                }
                dicTbl.Clear();
                if (dthlb != null)
                {
                    dthlb.AcceptChanges();
                    Common.m_lngMSSQLEditDataByDataTable(20, dthlb, "gcl组件含量表");
                    dtcs = null;
                    dthlb = null;
                    hlbid = "";
                    hlbsortid = "";
                    SetStatis();
                }
                // The success message appears only after the tables, the content rows and the
                // statistics updates have all been written.
                CommonFunction.m_mthShowMsgBox("数据导入成功！", Common.VisualStyle);
            }catch(Exception ex)
            {
                // Clears the gathered rows and content counters. xmid and gcid keep the values
                // passed in.
                ClearImportState();
                CommonFunction.m_mthShowMsgBox(ex.Message, Common.VisualStyle);
                    
            }
        }

        /// <summary>
        /// Component numbers are upper-case GUID strings. Content rows use them as zjid to point
        /// back to their component.
        /// </summary>
        string GetOnlyID()
        {
            // Guid.ToString() with no format gives the 36-character hyphenated form. Upper-casing
            // it makes every component number use the same letter case.
            var str = Guid.NewGuid().ToString().ToUpper();
            return str;
        }

        /// <summary>
        /// Doubles single quotes so the text can sit inside a SQL string literal. For example,
        /// O'Neil becomes O''Neil. Null becomes an empty string.
        /// </summary>
        private string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Passes the original text through only if it parses as an invariant-culture float,
        /// otherwise returns "0". For example, "12.5" and "1e3" are kept. "1,5" becomes "0" because
        /// thousands separators are not allowed by NumberStyles.Float.
        /// </summary>
        private string SqlNumber(string value)
        {
            decimal number;
            // A null value also gives "0", because TryParse fails on null. Leading and trailing
            // spaces are allowed by NumberStyles.Float, and the text is returned with them, for
            // example " 5 " stays " 5 ".
            return decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? value : "0";
        }

        /// <summary>
        /// Drops everything gathered by an import so the next import on this instance starts clean.
        /// </summary>
        private void ClearImportState()
        {
            // Only the gathered rows and the content counters are dropped. xmid, gcid,
            // CharacterId, zjbh, gName, jjlb and the catalog fields keep their values.
            list.Clear();
            dicTbl.Clear();
            dtcs = null;
            dthlb = null;
            hlbid = "";
            hlbsortid = "";
        }

        /// <summary>
        /// Stores a level's table in dicTbl. If another level already stored rows for the same
        /// table, the new rows continue its id and sortid numbering and are appended to it.
        /// </summary>
        private void AddLevelTable(string name, DataTable table)
        {
            DataTable stored;
            // The first table stored under a name is kept by reference. Later levels copy their
            // rows into that same object, so it is the one written to the database.
            if (!dicTbl.TryGetValue(name, out stored))
            {
                dicTbl.Add(name, table);
                return;
            }
            // Numbering continues from the largest id and sortid already stored. For example,
            // stored ids 41, 42 and 43 with two new rows give the new rows 44 and 45.
            int nextId = 0;
            int nextSortid = 0;
            foreach (DataRow row in stored.Rows)
            {
                // Both tables come from the same "select *" layout, so the column check on the new
                // table also holds for the stored one. A DBNull id or sortid in a stored row makes
                // Convert.ToInt32 throw InvalidCastException.
                if (table.Columns.Contains("id")) nextId = Math.Max(nextId, Convert.ToInt32(row["id"]));
                if (table.Columns.Contains("sortid")) nextSortid = Math.Max(nextSortid, Convert.ToInt32(row["sortid"]));
            }
            foreach (DataRow row in table.Rows)
            {
                // These numbers replace the ones the level took from the database maximum, because
                // both levels read the same maximum and would otherwise repeat ids.
                if (table.Columns.Contains("id")) row["id"] = ++nextId;
                if (table.Columns.Contains("sortid")) row["sortid"] = ++nextSortid;
            }
            // DataTable.Merge matches rows by primary key when the tables have one and appends
            // them when they do not. AcceptChanges then marks all rows unchanged, the same as the
            // level did before calling.
            stored.Merge(table);
            stored.AcceptChanges();
        }

        /// <summary>
        /// For every distinct component and statistics type in this project's content table, looks
        /// up the matching rules in tbl统计类型. Each rule becomes an update of that component's row.
        /// </summary>
        private void SetStatis()
        {
            // Anything still queued is dropped. This method therefore has to run after GetXmlData
            // has executed its import batch.
            list.Clear();
            DataTable dt, dt1;
            // Grouping gives one entry per zjid and statType pair, so each rule runs once per
            // component.
            string sql = "select statType,zjid from gcl组件含量表 where xmid=" + xmid + " and gcid=" + gcid + " group by zjid,statType";
            // Reads back every content row of the project from the database, including rows from
            // earlier imports into the same xmid and gcid.
            Common.m_lngGetDataBySQL(20, sql, out dt);
            // The whole rules table is loaded once. Grouping over all five columns removes exact
            // duplicate rules, and rows are then picked per statType in memory.
            sql = "select zjmc,mc,field,sql,sql1 from tbl统计类型 group by zjmc,mc,field,sql,sql1 ";
            Common.m_lngGetDataBySQL(20, sql, out dt1);
            foreach (DataRow dr in dt.Rows)
            {
                // Content rows with an empty or blank statType produce no update.
                if (dr["statType"].ToString().Trim() != "")
                {
                    // DataTable.Select also escapes a single quote by doubling it, so SqlText
                    // keeps a statType that contains a quote from breaking the filter.
                    DataRow[] drs = dt1.Select(" mc='" + SqlText(dr["statType"].ToString()) + "'");
                    for (int i = 0; i < drs.Length; i++)
                    {
                        // The rule columns are pasted in as SQL text. "sql" must end inside a
                        // WHERE clause, because " and zjid=… and xmid=… and gcid=…" is appended to
                        // it. "sql1" is appended after the closing parenthesis of the sub-select.
                        sql = " update " + drs[i]["zjmc"].ToString() + "  set " + drs[i]["field"].ToString() + "= (" + drs[i]["sql"].ToString() + " and zjid='" + dr["zjid"]
                            + "' and xmid=" + xmid + " and gcid=" + gcid + ")"
                            + drs[i]["sql1"].ToString() + " where 组件编号='" + dr["zjid"] + "' and xmid=" + xmid + " and gcid=" + gcid;
                        // One statement is queued per matching rule. For example, a component
                        // whose content has two statTypes, each with two rules, queues four
                        // updates.
                        list.Add(sql);
                    }
                }
            }
            // All statistics updates run in one call, after every rule has been collected.
            if (list.Count > 0) Common.m_lngEditDataBySQLArr(20, list.ToArray());
        }

        /// <summary>
        /// Walks one level of XML siblings and recurses into children. Each call has its own dt, id
        /// and sortid counters. The first recognised table node at a level creates dt, and later
        /// siblings of the same kind append to it. At the end of the level, dt is stored in dicTbl
        /// under tableName. Any exception stops the rest of this level and is passed on to the
        /// caller.
        /// </summary>
        public void GetXmlNodesData(XmlNodeList nodeList)
        {
            XmlElement xn = null;
            // dt, tableName and the counters are local to this call. The recursion therefore
            // builds a separate table for each nesting level, and a row added here never goes into
            // a parent's or child's table.
            DataTable dt = null;
            string tableName = "";
            string strId = "";
            string strsortid = "";
            string strr = "";
            try
            {
                // Siblings of different table kinds at one level share whichever dt the first one
                // created. Setting a column that table lacks throws ArgumentException, so each
                // level is expected to hold table nodes of one kind.
                foreach (XmlNode xnl in nodeList)
                {
                    // Only elements can be cast. A comment or processing instruction among the
                    // children throws InvalidCastException, which ends this level and the whole
                    // import.
                    xn = (XmlElement)xnl;
                    DataRow dr = null;
                    // Element names are matched exactly and are case-sensitive. Names not listed
                    // go to the default branch, which only descends into the children.
                    switch (xnl.Name)
                    {
                        case "xmb":
                            {
                                // The source project number comes from the gcid attribute and is
                                // compared with Cost_tj_xmb.gid.
                                int ret = CreatePrjByXml(xn.GetAttribute("gcid"), xn.GetAttribute("jjlb"));
                                // If the project already exists, the walk at this level stops and
                                // nothing else is queued for it. GetXmlData then stops without
                                // inserting a project row.
                                if (ret == 0) return;
                                // Old line-feature rows of the new project are removed before the
                                // line numbers are taken, so CharacterID starts at 1 in the usual
                                // case.
                                Common.m_lngEditDataBySQL(20, "delete from tbl工程线路特征Ex where xmid=" + xmid + " and gcid=" + gcid);
                                Common.m_lngGetStringBySQL(20, "select isnull(max(CharacterID),0)+1 from tbl工程线路特征Ex where xmid=" + xmid + " and gcid=" + gcid, ref CharacterId);
                                // Only the first xmb at a level reads the table layout and
                                // counters. jjlb is therefore taken from that first node.
                                if (dt == null)
                                {
                                    // The "nid<0" filter returns an empty table that has the real
                                    // column layout.
                                    Common.m_lngGetDataBySQL(20, "select * from Cost_tj_xmb where nid<0", out dt);
                                    // sortid is counted from the table-wide maximum. The nid
                                    // maximum is read once into strr.
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(sortid),0)+1 from Cost_tj_xmb", ref strsortid);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(nid),0)+1 from Cost_tj_xmb", ref strr);
                                    tableName = "Cost_tj_xmb";
                                    jjlb = xn.GetAttribute("jjlb");
                                }
                                dr = dt.NewRow();
                                // pid 0 places the row at top level, the same as every other row
                                // built here.
                                dr["pid"] = 0;
                                dr["xmid"] = xmid;
                                dr["gcid"] = gcid;
                                dr["userid"] = userid;
                                dr["gcmc"] = xn.GetAttribute("gcmc");
                                dr["gcbh"] = xn.GetAttribute("gcbh");
                                dr["gid"] = xn.GetAttribute("gcid");
                                dr["zymc"] = "输电线路工程";
                                dr["jjlb"] = xn.GetAttribute("jjlb");
                                // Dates are written as yyyy-MM-dd text from the local clock.
                                dr["newrq"] = DateTime.Now.ToString("yyyy-MM-dd");
                                dr["bzrq"] = DateTime.Now.ToString("yyyy-MM-dd");
                                dr["zyid"] = 1;
                                // mbid is fixed at 1 here, independent of Common.strMBID.
                                dr["mbid"] = 1;
                                // Every xmb row in this table gets the same nid, because strr is
                                // read once and never incremented.
                                dr["nid"] = strr;
                                dt.Rows.Add(dr);
                                // int.Parse throws if the sortid query returned an empty value.
                                int x = int.Parse(strsortid) + 1;
                                strsortid = x.ToString();
                                string charactorid = "";
                                string wgtzl = "";
                                // Returns the same value as the read made right after the delete,
                                // because nothing is written to tbl工程线路特征Ex during the walk.
                                Common.m_lngGetStringBySQL(20, "select isnull(max(CharacterID),0)+1 from tbl工程线路特征Ex where xmid=" + xmid + " and gcid=" + gcid, ref CharacterId);
                                Common.m_lngGetStringBySQL(20, "select isnull(max(ID),0)+1 from tbl工程线路特征Ex where xmid=" + xmid + " and gcid=" + gcid, ref lineId);
                                // Each project-info setting is a row in Cost_tj_gcxx keyed by b1.
                                // The statements are only queued here and run in GetXmlData.
                                list.Add(@"update Cost_tj_gcxx set nr='" + SqlText(xn.GetAttribute("gcmc")) + "' where b1='gcmc' and xmid=" + xmid + " and gcid=" + gcid);

                                // Every attribute value passes through SqlText, so a quote in the
                                // file cannot end the string literal early. A missing attribute
                                // stores an empty string.
                                list.Add(@"update Cost_tj_gcxx set nr='" + SqlText(xn.GetAttribute("gcxz")) + "' where b1='gcxz' and xmid=" + xmid + " and gcid=" + gcid);
                                list.Add(@"update Cost_tj_gcxx set nr='" + SqlText(xn.GetAttribute("jjlb")) + "' where b1='jjlb' and xmid=" + xmid + " and gcid=" + gcid);
                                list.Add(@"update Cost_tj_gcxx set nr='" + SqlText(xn.GetAttribute("dydj")) + "' where b1='dydj' and xmid=" + xmid + " and gcid=" + gcid);
                                // The province name (sfmc) is mapped to its code through the
                                // template database, and that code is stored under dqlb. If no row
                                // matches, the code is empty.
                                Common.m_lngGetStringBySQL(Common.bytMBIndex, "select nr from Cost_sd_sf where mc='" + SqlText(xn.GetAttribute("sfmc")) + "'", ref charactorid);
                                list.Add(@"update Cost_tj_gcxx set nr='" + SqlText(charactorid) + "'where b1='dqlb' and xmid=" + xmid + " and gcid=" + gcid);
                                list.Add(@"update Cost_tj_gcxx set nr='" + SqlText(xn.GetAttribute("dqmc")) + "'where b1='dqmc' and xmid=" + xmid + " and gcid=" + gcid);
                                list.Add(@"update Cost_tj_gcxx set nr='" + SqlText(xn.GetAttribute("bzr")) + "' where b1='bzr' and xmid=" + xmid + " and gcid=" + gcid);
                                // start and end are stored as raw attribute text without parsing.
                                list.Add(@"update Cost_tj_gcxx set nr='" + SqlText(xn.GetAttribute("start")) + "'where b1='start' and xmid=" + xmid + " and gcid=" + gcid);
                                list.Add(@"update Cost_tj_gcxx set nr='" + SqlText(xn.GetAttribute("end")) + "' where b1='end' and xmid=" + xmid + " and gcid=" + gcid);
                                list.Add(@"update Cost_tj_gcxx set nr='" + SqlText(xn.GetAttribute("scr1")) + "' where b1='scr1' and xmid=" + xmid + " and gcid=" + gcid);
                                list.Add(@"update Cost_tj_gcxx set nr='" + SqlText(xn.GetAttribute("bzdw")) + "' where b1='bzdw' and xmid=" + xmid + " and gcid=" + gcid);
                                list.Add(@"update Cost_tj_gcxx set nr='" + SqlText(xn.GetAttribute("qsq")) + "' where b1='qsq' and xmid=" + xmid + " and gcid=" + gcid);
                                // Only the third comma-separated item is kept. For example,
                                // "a,b,c" stores "c". A non-empty value with fewer than three
                                // items throws IndexOutOfRangeException, which ends this level.
                                wgtzl = xn.GetAttribute("zgqw") == "" ? "" : xn.GetAttribute("zgqw").Split(',')[2];
                                list.Add(@"update Cost_tj_gcxx set nr='" + SqlText(wgtzl) + "' where b1='zgqw' and xmid=" + xmid + " and gcid=" + gcid);
                                wgtzl = xn.GetAttribute("zdfs") == "" ? "" : xn.GetAttribute("zdfs").Split(',')[2];
                                list.Add(@"update Cost_tj_gcxx set nr='" + SqlText(wgtzl) + "' where b1='zdfs' and xmid=" + xmid + " and gcid=" + gcid);
                                wgtzl = xn.GetAttribute("zdfb") == "" ? "" : xn.GetAttribute("zdfb").Split(',')[2];
                                list.Add(@"update Cost_tj_gcxx set nr='" + SqlText(wgtzl) + "' where b1='zdfb' and xmid=" + xmid + " and gcid=" + gcid);
                                // Children of xmb are walked after xmid, gcid and CharacterId have
                                // been set, so line, dxb and similar nodes nested here pick up the
                                // new project.
                                if (xnl.ChildNodes.Count > 0)
                                {
                                    GetXmlNodesData(xnl.ChildNodes);
                                }
                                break;
                            }
                        case "bl":
                            {
                                // Missing or non-numeric distances are written as 0, so the SQL
                                // stays valid.
                                string sql = "update tbl工程运距设置 set 人力=" + SqlNumber(xn.GetAttribute("rl") == "" ? "0" : xn.GetAttribute("rl")) + ",汽车=" + SqlNumber(xn.GetAttribute("qc") == "" ? "0" : xn.GetAttribute("qc")) + ",拖拉机="
                                   + SqlNumber(xn.GetAttribute("tlj") == "" ? "0" : xn.GetAttribute("tlj")) + ",船舶=" + SqlNumber(xn.GetAttribute("cb") == "" ? "0" : xn.GetAttribute("cb")) + ",索道=" + SqlNumber(xn.GetAttribute("sd") == "" ? "0" : xn.GetAttribute("sd"))
                                   + ",索道安装=" + SqlNumber(xn.GetAttribute("sz") == "" ? "0" : xn.GetAttribute("sz")) + ",超运=" + SqlNumber(xn.GetAttribute("cyj") == "" ? "0" : xn.GetAttribute("cyj"))
                                   + " where  xmid=" + xmid + " and gcid=" + gcid;
                                // For example, rl="12.5" and qc="" give 人力=12.5,汽车=0 in the SET
                                // list.
                                list.Add(sql);
                                if (xnl.ChildNodes.Count > 0)
                                {
                                    GetXmlNodesData(xnl.ChildNodes);
                                }
                                break;
                            }
                        case "yj":
                            {
                                // Terrain shares are treated the same way. An empty or unparsable
                                // share becomes 0.
                                string sql = "update tbl工程综合地形增加系数 set 平地比例=" + SqlNumber(xn.GetAttribute("pd") == "" ? "0" : xn.GetAttribute("pd"))
                                    + ",沙漠比例=" + SqlNumber(xn.GetAttribute("sm") == "" ? "0" : xn.GetAttribute("sm"))
                                    + ",河网比例=" + SqlNumber(xn.GetAttribute("hw") == "" ? "0" : xn.GetAttribute("hw"))
                                    + ",泥沼比例=" + SqlNumber(xn.GetAttribute("lz") == "" ? "0" : xn.GetAttribute("lz"))
                                    + ",峻岭比例=" + SqlNumber(xn.GetAttribute("jl") == "" ? "0" : xn.GetAttribute("jl"))
                                    + ",高山大岭比例=" + SqlNumber(xn.GetAttribute("gs") == "" ? "0" : xn.GetAttribute("gs"))
                                    + ",一般山地比例=" + SqlNumber(xn.GetAttribute("sd") == "" ? "0" : xn.GetAttribute("sd"))
                                    + ",丘陵比例=" + SqlNumber(xn.GetAttribute("ql") == "" ? "0" : xn.GetAttribute("ql"))
                                    + " where xmid=" + xmid + " and gcid=" + gcid;
                                // This update is queued like the bl one, and GetXmlData runs it in
                                // the same batch.
                                list.Add(sql);
                                if (xnl.ChildNodes.Count > 0)
                                {
                                    GetXmlNodesData(xnl.ChildNodes);
                                }
                                break;
                            }
                        case "line":
                            {
                                string hllx = "";
                                // The loop type code is translated through tbl字典表. An unknown code
                                // leaves 回路类型 empty.
                                Common.m_lngGetStringBySQL(20, "select [value] from tbl字典表 where [key]='" + SqlText(xn.GetAttribute("hllx")) + "'", ref hllx);
                                if (dt == null)
                                {
                                    // The layout query returns no rows, so dt starts empty and
                                    // holds only the lines of this level.
                                    Common.m_lngGetDataBySQL(20, "select * from tbl工程线路特征Ex where id<0", out dt);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(sortid),0)+1 from tbl工程线路特征Ex", ref strsortid);
                                    // Both maxima are taken over the whole table rather than this
                                    // project, so new ids follow every row already stored by any
                                    // project.
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(id),0)+1 from tbl工程线路特征Ex", ref strId);
                                    tableName = "tbl工程线路特征Ex";
                                }
                                dr = dt.NewRow();
                                dr["pid"] = 0;
                                dr["xmid"] = xmid;
                                dr["gcid"] = gcid;
                                // All lines of one xmb share this CharacterID, because it changes
                                // only when another xmb is handled.
                                dr["CharacterID"] = CharacterId;
                                dr["回路类型"] = hllx;
                                // jzzmj holds the line length. Empty gives 0, and non-numeric text
                                // throws under the current culture.
                                dr["线路长度"] = xn.GetAttribute("jzzmj").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("jzzmj").Trim());
                                dr["架线方式"] = "一般架线";
                                dr["电压等级"] = xn.GetAttribute("dydj");
                                // The id is stored as a string. The DataTable converts it to the
                                // column's type when the row is set.
                                dr["id"] = strId;
                                dr["sortid"] = strsortid;
                                dt.Rows.Add(dr);
                                // Ids and sortids are counted locally from the maximum read once.
                                // For example, with max(id)=40, three lines get 41, 42 and 43.
                                int x3 = int.Parse(strId) + 1;
                                strId = x3.ToString();
                                int x4 = int.Parse(strsortid) + 1;
                                strsortid = x4.ToString();
                                if (xnl.ChildNodes.Count > 0)
                                {
                                    GetXmlNodesData(xnl.ChildNodes);
                                }
                                break;
                            }
                        case "dxb":
                            {

                                // The conductor, ground wire and optical cable rows share the
                                // CharacterId of the line read for the xmb node.
                                if (dt == null)
                                {
                                    Common.m_lngGetDataBySQL(20, "select * from tbl工程线路导线Ex where id<0", out dt);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(sortid),0)+1 from tbl工程线路导线Ex", ref strsortid);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(id),0)+1 from tbl工程线路导线Ex", ref strId);
                                    tableName = "tbl工程线路导线Ex";
                                }
                                dr = dt.NewRow();
                                dr["pid"] = 0;
                                dr["xmid"] = xmid;
                                dr["gcid"] = gcid;
                                dr["型号"] = xn.GetAttribute("xhgg");
                                dr["线材类型"] = xn.GetAttribute("cllx");
                                dr["架线方式"] = xn.GetAttribute("jxfs");
                                // 分裂数 is stored as raw text, while the other numeric columns of
                                // this row are parsed.
                                dr["分裂数"] = xn.GetAttribute("flx");
                                dr["截面积"] = xn.GetAttribute("jmj").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("jmj").Trim());
                                dr["单重"] = xn.GetAttribute("xz").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("xz").Trim());
                                dr["长度"] = xn.GetAttribute("cd").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("cd").Trim());
                                // The phase count is an integer, so a decimal value such as "3.0"
                                // throws.
                                dr["相数"] = xn.GetAttribute("ss").Trim() == "" ? 0 : int.Parse(xn.GetAttribute("ss").Trim());
                                dr["防震锤型号"] = xn.GetAttribute("fzcxhgg");
                                dr["防震锤个数"] = xn.GetAttribute("fzcsl").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("fzcsl").Trim());
                                dr["防震锤预绞丝"] = xn.GetAttribute("isyjs");
                                dr["间隔棒型号"] = xn.GetAttribute("jgbxhgg");
                                dr["间隔棒数量"] = xn.GetAttribute("jgbsl").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("jgbsl").Trim());
                                dr["阻冰环型号"] = xn.GetAttribute("zbhxhgg");
                                dr["阻冰环数量"] = xn.GetAttribute("zbhsl").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("zbhsl").Trim());
                                // Every conductor row reuses the CharacterID set by the most
                                // recent xmb node.
                                dr["CharacterID"] = CharacterId;
                                dr["id"] = strId;
                                dr["sortid"] = strsortid;
                                dt.Rows.Add(dr);
                                int x7 = int.Parse(strId) + 1;
                                strId = x7.ToString();
                                int x8 = int.Parse(strsortid) + 1;
                                strsortid = x8.ToString();
                                if (xnl.ChildNodes.Count > 0)
                                {
                                    GetXmlNodesData(xnl.ChildNodes);
                                }
                                break;
                            }
                        case "blb":
                            {
                                if (dt == null)
                                {
                                    Common.m_lngGetDataBySQL(20, "select * from tbl工程线路避雷线 where id<0", out dt);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(sortid),0)+1 from tbl工程线路避雷线", ref strsortid);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(id),0)+1 from tbl工程线路避雷线", ref strId);
                                    tableName = "tbl工程线路避雷线";
                                }
                                dr = dt.NewRow();
                                dr["pid"] = 0;
                                dr["xmid"] = xmid;
                                dr["gcid"] = gcid;
                                dr["型号"] = xn.GetAttribute("xhgg");
                                dr["线材类型"] = xn.GetAttribute("cllx");
                                dr["架线方式"] = xn.GetAttribute("jxfs");
                                dr["截面积"] = xn.GetAttribute("jmj").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("jmj").Trim());
                                dr["单重"] = xn.GetAttribute("xz").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("xz").Trim());
                                dr["长度"] = xn.GetAttribute("cd").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("cd").Trim());
                                // 根数 must be an integer, so "2.0" throws FormatException.
                                dr["根数"] = xn.GetAttribute("count").Trim() == "" ? 0 : int.Parse(xn.GetAttribute("count").Trim());
                                dr["防震锤型号"] = xn.GetAttribute("fzcxhgg");
                                // 防震锤个数 is parsed as an integer here, while the dxb case accepts a
                                // decimal value for the same attribute.
                                dr["防震锤个数"] = xn.GetAttribute("fzcsl").Trim() == "" ? 0 : int.Parse(xn.GetAttribute("fzcsl").Trim());
                                dr["防震锤预绞丝"] = xn.GetAttribute("isyjs");
                                dr["CharacterID"] = CharacterId;
                                dr["id"] = strId;
                                dr["sortid"] = strsortid;
                                dt.Rows.Add(dr);
                                int x9 = int.Parse(strId) + 1;
                                strId = x9.ToString();
                                int x10 = int.Parse(strsortid) + 1;
                                strsortid = x10.ToString();
                                if (xnl.ChildNodes.Count > 0)
                                {
                                    GetXmlNodesData(xnl.ChildNodes);
                                }
                                break;
                            }
                        case "glb":
                            {
                                if (dt == null)
                                {
                                    Common.m_lngGetDataBySQL(20, "select * from tbl工程线路光缆 where id<0", out dt);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(sortid),0)+1 from tbl工程线路光缆", ref strsortid);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(id),0)+1 from tbl工程线路光缆", ref strId);
                                    tableName = "tbl工程线路光缆";
                                }
                                dr = dt.NewRow();
                                dr["pid"] = 0;
                                dr["xmid"] = xmid;
                                dr["gcid"] = gcid;
                                dr["型号"] = xn.GetAttribute("xhgg");
                                dr["架线方式"] = xn.GetAttribute("jxfs");
                                dr["截面积"] = xn.GetAttribute("jmj").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("jmj").Trim());
                                dr["单重"] = xn.GetAttribute("xz").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("xz").Trim());
                                dr["长度"] = xn.GetAttribute("cd").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("cd").Trim());
                                // Both the count and the core count (芯数) are parsed as integers.
                                // The two measurement columns accept decimal values.
                                dr["根数"] = xn.GetAttribute("count").Trim() == "" ? 0 : int.Parse(xn.GetAttribute("count").Trim());
                                dr["芯数"] = xn.GetAttribute("xs").Trim() == "" ? 0 : int.Parse(xn.GetAttribute("xs").Trim());
                                dr["防震锤型号"] = xn.GetAttribute("fzcxhgg");
                                dr["防震锤个数"] = xn.GetAttribute("fzcsl").Trim() == "" ? 0 : int.Parse(xn.GetAttribute("fzcsl").Trim());
                                dr["防震锤预绞丝"] = xn.GetAttribute("isyjs");
                                dr["单盘测量"] = xn.GetAttribute("dpcl").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("dpcl").Trim());
                                dr["全程测量"] = xn.GetAttribute("qccl").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("qccl").Trim());
                                dr["CharacterID"] = CharacterId;
                                dr["id"] = strId;
                                dr["sortid"] = strsortid;
                                dt.Rows.Add(dr);
                                int x11 = int.Parse(strId) + 1;
                                strId = x11.ToString();
                                int x12 = int.Parse(strsortid) + 1;
                                strsortid = x12.ToString();
                                if (xnl.ChildNodes.Count > 0)
                                {
                                    GetXmlNodesData(xnl.ChildNodes);
                                }
                                break;
                            }
                        case "kyb":
                            {
                                if (dt == null)
                                {
                                    Common.m_lngGetDataBySQL(20, "select * from tbl工程线路跨越 where id<0", out dt);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(sortid),0)+1 from tbl工程线路跨越", ref strsortid);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(id),0)+1 from tbl工程线路跨越", ref strId);
                                    tableName = "tbl工程线路跨越";
                                }
                                DataTable temp = null;
                                string strkylx = "";
                                string kylx = "";
                                // The crossing code is mapped through tbl字典表, and the result is
                                // used to look up a template crossing row in the template
                                // database.
                                Common.m_lngGetStringBySQL(20, "select [value] from tbl字典表 where [key]='" + SqlText(xn.GetAttribute("code")) + "'", ref kylx);
                                // Looks up the crossing code in the template database. A code with
                                // no entry in tbl字典表 leaves kylx empty, and this lookup then
                                // searches for an empty 跨越代号.
                                Common.m_lngGetDataBySQL(Common.bytMBIndex, "select * from tbl工程线路跨越 where  跨越代号='" + SqlText(kylx) + "'", out temp);
                                // strkylx becomes the 统计类型 of the row in both branches below. An
                                // unmatched kylx leaves it empty.
                                Common.m_lngGetStringBySQL(20, "select 表格名称 from tblModelFieldSelf where 列表='"+SqlText(xn.GetAttribute("kylx"))+"'", ref strkylx);
                                dr = dt.NewRow();
                                // With a template match, its type, name and code are copied, and
                                // 数量 is then replaced by the XML count. Without a match, only the
                                // XML type and count are stored.
                                if (temp.Rows.Count > 0)
                                {
                                    // Removes the template-only mbid column from the looked-up
                                    // table before the values are copied.
                                    temp.Columns.Remove("mbid");
                                    // Removing mbid changes only the looked-up copy. The new row
                                    // is built from dt's layout.
                                    temp.AcceptChanges();
                                    DataRow temp0 = temp.Rows[0];
                                    dr["类型"] = temp0["类型"].ToString();
                                    dr["名称"] = temp0["名称"].ToString();
                                    dr["数量"] = temp0["数量"].ToString();
                                    dr["跨越代号"] = temp0["跨越代号"].ToString();
                                    dr["xmid"] = xmid;
                                    dr["gcid"] = gcid;
                                    dr["统计类型"] = strkylx;
                                    dr["CharacterID"] = CharacterId;
                                    // The count replaces the template 数量 copied above. It must be
                                    // an integer.
                                    dr["数量"] = xn.GetAttribute("count").Trim() == "" ? 0 : int.Parse(xn.GetAttribute("count").Trim());
                                    dr["id"] = strId;
                                    dr["sortid"] = strsortid;
                                }
                                else
                                {
                                    dr["xmid"] = xmid;
                                    dr["gcid"] = gcid;
                                    dr["类型"] = xn.GetAttribute("kylx");
                                    dr["统计类型"] = strkylx;
                                    dr["数量"] = xn.GetAttribute("count").Trim() == "" ? 0 : int.Parse(xn.GetAttribute("count").Trim());
                                    dr["CharacterID"] = CharacterId;
                                    dr["id"] = strId;
                                    dr["sortid"] = strsortid;
                                }
                                // Here the counters advance before the row is added. The row
                                // already holds its values, so the numbering is unaffected.
                                int x15 = int.Parse(strId) + 1;
                                strId = x15.ToString();
                                int x16 = int.Parse(strsortid) + 1;
                                strsortid = x16.ToString();
                                dt.Rows.Add(dr);
                                if (xnl.ChildNodes.Count > 0)
                                {
                                    GetXmlNodesData(xnl.ChildNodes);
                                }
                                break;
                            }
                        case "zggb":
                            {
                                if (dt == null)
                                {
                                    Common.m_lngGetDataBySQL(20, "select * from gcl整根式钢管杆 where id<0", out dt);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(sortid),0)+1 from  gcl整根式钢管杆 ", ref strsortid);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(id),0)+1 from  gcl整根式钢管杆 ", ref strId);
                                    tableName = "gcl整根式钢管杆";
                                    gName = "gcl整根式钢管杆";
                                }
                                dr = dt.NewRow();
                                // zjbh and gName stay set after this node. Any hlb content nodes
                                // that follow, including nested ones, are linked to this component
                                // and classed by gName.
                                zjbh = GetOnlyID();
                                dr["pid"] = 0;
                                dr["xmid"] = xmid;
                                dr["gcid"] = gcid;
                                dr["组件名称"] = xn.GetAttribute("zjmc");
                                // 基数 must be an integer. An empty count gives 0.
                                dr["基数"] = xn.GetAttribute("count").Trim() == "" ? 0 : int.Parse(xn.GetAttribute("count").Trim());
                                dr["所属杆型"] = xn.GetAttribute("lx");
                                // 杆高 has no empty-value default. A missing h attribute throws and
                                // ends this level.
                                dr["杆高"] = double.Parse(xn.GetAttribute("h"));
                                dr["三联杆"] = xn.GetAttribute("isslg");
                                dr["地形"] = xn.GetAttribute("dx");
                                // 标志牌 is parsed as a double. An empty value gives 0.
                                dr["标志牌"] = xn.GetAttribute("bzp").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("bzp").Trim());
                                dr["组件编号"] = zjbh;
                                dr["CharacterID"] = CharacterId;
                                dr["id"] = strId;
                                dr["sortid"] = strsortid;
                                dt.Rows.Add(dr);
                                int x17 = int.Parse(strId) + 1;
                                strId = x17.ToString();
                                int x18 = int.Parse(strsortid) + 1;
                                strsortid = x18.ToString();
                                if (xnl.ChildNodes.Count > 0)
                                {
                                    GetXmlNodesData(xnl.ChildNodes);
                                }
                                break;
                            }
                        case "fggb":
                            {
                                if (dt == null)
                                {
                                    Common.m_lngGetDataBySQL(20, "select * from gcl分段式钢管杆 where id<0", out dt);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(sortid),0)+1 from  gcl分段式钢管杆 ", ref strsortid);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(id),0)+1 from  gcl分段式钢管杆 ", ref strId);
                                    tableName = "gcl分段式钢管杆";
                                    gName = "gcl分段式钢管杆";
                                }
                                dr = dt.NewRow();
                                zjbh = GetOnlyID();
                                dr["pid"] = 0;
                                dr["xmid"] = xmid;
                                dr["gcid"] = gcid;
                                dr["组件名称"] = xn.GetAttribute("zjmc");
                                dr["基数"] = xn.GetAttribute("count").Trim() == "" ? 0 : int.Parse(xn.GetAttribute("count").Trim());
                                dr["所属杆型"] = xn.GetAttribute("lx");
                                // As for zggb, a missing or empty h attribute throws
                                // FormatException here.
                                dr["杆高"] = double.Parse(xn.GetAttribute("h"));
                                dr["三联杆"] = xn.GetAttribute("isslg");
                                dr["地形"] = xn.GetAttribute("dx");
                                dr["标志牌"] = xn.GetAttribute("bzp").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("bzp").Trim());
                                dr["组件编号"] = zjbh;
                                dr["CharacterID"] = CharacterId;
                                dr["id"] = strId;
                                dr["sortid"] = strsortid;
                                dt.Rows.Add(dr);
                                int x19 = int.Parse(strId) + 1;
                                strId = x19.ToString();
                                int x20 = int.Parse(strsortid) + 1;
                                strsortid = x20.ToString();
                                if (xnl.ChildNodes.Count > 0)
                                {
                                    GetXmlNodesData(xnl.ChildNodes);
                                }
                                break;
                            }
                        case "jgtb":
                            {
                                if (dt == null)
                                {
                                    Common.m_lngGetDataBySQL(20, "select * from gcl角钢塔 where id<0", out dt);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(sortid),0)+1 from  gcl角钢塔 ", ref strsortid);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(id),0)+1 from  gcl角钢塔 ", ref strId);
                                    tableName = "gcl角钢塔";
                                    gName = "gcl角钢塔";
                                }
                                dr = dt.NewRow();
                                zjbh = GetOnlyID();
                                dr["pid"] = 0;
                                dr["xmid"] = xmid;
                                dr["gcid"] = gcid;
                                dr["组件名称"] = xn.GetAttribute("zjmc");
                                dr["基数"] = xn.GetAttribute("count").Trim() == "" ? 0 : int.Parse(xn.GetAttribute("count").Trim());
                                // Towers store their type in 所属塔型, while the pole cases use 所属杆型.
                                dr["所属塔型"] = xn.GetAttribute("lx");
                                // Tower height is h plus h1. For example, h=30 and h1=4.5 give
                                // 34.5. Both are required, because an empty value throws.
                                dr["塔高"] = double.Parse(xn.GetAttribute("h")) + double.Parse(xn.GetAttribute("h1"));
                                dr["紧凑型塔"] = xn.GetAttribute("isjcx");
                                dr["组件编号"] = zjbh;
                                dr["正根开"] = xn.GetAttribute("zgk").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("zgk").Trim());
                                dr["侧根开"] = xn.GetAttribute("ckk").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("ckk").Trim());
                                dr["立柱宽"] = xn.GetAttribute("lzk").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("lzk").Trim());
                                dr["CharacterID"] = CharacterId;
                                dr["id"] = strId;
                                dr["sortid"] = strsortid;
                                dt.Rows.Add(dr);
                                int x21 = int.Parse(strId) + 1;
                                strId = x21.ToString();
                                int x22 = int.Parse(strsortid) + 1;
                                strsortid = x22.ToString();
                                if (xnl.ChildNodes.Count > 0)
                                {
                                    GetXmlNodesData(xnl.ChildNodes);
                                }
                                break;
                            }
                        case "ggtb":
                            {
                                if (dt == null)
                                {
                                    Common.m_lngGetDataBySQL(20, "select * from gcl钢管塔 where id<0", out dt);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(sortid),0)+1 from  gcl钢管塔 ", ref strsortid);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(id),0)+1 from  gcl钢管塔 ", ref strId);
                                    tableName = "gcl钢管塔";
                                    gName = "gcl钢管塔";
                                }
                                dr = dt.NewRow();
                                zjbh = GetOnlyID();
                                dr["pid"] = 0;
                                dr["xmid"] = xmid;
                                dr["gcid"] = gcid;
                                dr["组件名称"] = xn.GetAttribute("zjmc");
                                dr["基数"] = xn.GetAttribute("count").Trim() == "" ? 0 : int.Parse(xn.GetAttribute("count").Trim());
                                dr["所属塔型"] = xn.GetAttribute("lx");
                                // For example, h=42 and h1=3 give a 塔高 of 45.
                                dr["塔高"] = double.Parse(xn.GetAttribute("h")) + double.Parse(xn.GetAttribute("h1"));
                                dr["紧凑型塔"] = xn.GetAttribute("isjcx");
                                dr["组件编号"] = zjbh;
                                dr["正根开"] = xn.GetAttribute("zgk").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("zgk").Trim());
                                dr["侧根开"] = xn.GetAttribute("ckk").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("ckk").Trim());
                                dr["立柱宽"] = xn.GetAttribute("lzk").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("lzk").Trim());
                                dr["CharacterID"] = CharacterId;
                                dr["id"] = strId;
                                dr["sortid"] = strsortid;
                                dt.Rows.Add(dr);
                                int x23 = int.Parse(strId) + 1;
                                strId = x23.ToString();
                                int x26 = int.Parse(strsortid) + 1;
                                strsortid = x26.ToString();
                                if (xnl.ChildNodes.Count > 0)
                                {
                                    GetXmlNodesData(xnl.ChildNodes);
                                }
                                break;
                            }
                        // Content rows go into the shared dthlb field rather than dt. They are
                        // collected across every component and level and written once by the
                        // caller.
                        case "hlb":
                            {
                                // The first hlb node of the whole import creates the content
                                // table. For example, with max(id)=100 the first content row gets
                                // id 101 and the next one gets 102, whatever component or level
                                // they belong to.
                                if (dthlb == null)
                                {
                                    Common.m_lngGetDataBySQL(20, "select * from gcl组件含量表 where id<0", out dthlb);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(sortid),0)+1 from  gcl组件含量表 ", ref hlbsortid);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(id),0)+1 from gcl组件含量表", ref hlbid);
                                }
                                string spec1 = "";
                                string subType = "";
                                // These locals are reset for every hlb node, so a node with no
                                // material match stores zero prices and empty type fields.
                                string Type = "";
                                string code = "";
                                string statType = "";
                                double mktprice = 0;
                                double bgtprice = 0;
                                double orgprice = 0;
                                dr = dthlb.NewRow();
                                dr["pid"] = 0;
                                dr["xmid"] = xmid;
                                dr["gcid"] = gcid;
                                // The default statistics type comes from the last component table
                                // seen. An explicit lx attribute overrides it below.
                                switch (gName)
                                {
                                    case "gcl整根式钢管杆":
                                    case "gcl分段式钢管杆":
                                        statType = "钢管杆材";
                                        break;
                                    case "gcl角钢塔":
                                    case "gcl钢管塔":
                                        statType = "塔材";
                                        // For towers without a spec, a fixed tower-weight spec
                                        // name is used to find the material row.
                                        if (xn.GetAttribute("xhgg").Trim() == "") spec1 = gName == "gcl角钢塔" ? "角钢塔 塔重(t)" : "钢管塔 塔重(t)";
                                        else
                                            spec1 = xn.GetAttribute("xhgg");
                                        break;
                                    // Foundations and grounding default to reinforcement types.
                                    // The three string components (悬垂串, 耐张串 and 跳线串) fall to
                                    // default and leave statType empty.
                                    case "gcl接地装置":
                                        statType = "一般钢筋";
                                        break;
                                    case "gcl现浇基础":

                                        statType = "一般钢筋";
                                        break;
                                    case "gcl挖孔基础":
                                        statType = "钢筋笼";
                                        break;
                                    case "gcl灌注桩基础":
                                        statType = "钢筋笼";
                                        break;
                                    case "gcl岩石锚杆基础":
                                        statType = "地脚螺栓";
                                        break;
                                    // With no default and no lx attribute, statType stays empty,
                                    // and SetStatis skips the row.
                                    default:
                                        break;
                                }

                                // A material matches on code, or on spec1 or spec2 when a spec is
                                // known. When several rows
                                // match, the loop keeps the last one. When none match, the prices
                                // stay 0 and the XML code is used.
                                Common.m_lngGetDataBySQL(Common.bytMBIndex, "select code,spec1,spec2,MKTPRICE,BGTPRICE,ORGPRICE,subType,type from TBLMATERIALLIST  where code='" + SqlText(xn.GetAttribute("code")) + "'" + (spec1 == "" ? "" : " or spec1='" + SqlText(spec1) + "' or spec2='" + SqlText(spec1) + "'"), out dtcs);
                                // The loop assigns on every row, so the values from the last
                                // returned row are kept. A price that does not parse sets that
                                // price to 0, because TryParse writes 0 on failure.
                                foreach (DataRow dr1 in dtcs.Rows)
                                {
                                    double.TryParse(dr1["MKTPRICE"].ToString(), out mktprice);
                                    double.TryParse(dr1["BGTPRICE"].ToString(), out bgtprice);
                                    double.TryParse(dr1["ORGPRICE"].ToString(), out orgprice);
                                    subType = dr1["subType"].ToString();
                                    Type = dr1["type"].ToString();
                                    code = dr1["code"].ToString();
                                }
                                // name is always written as an empty string.
                                dr["name"] = "";
                                // The material's code wins when a row matched. Otherwise the code
                                // from the file is kept.
                                dr["code"] = code == "" ? xn.GetAttribute("code") : code;
                                dr["statType"] = xn.GetAttribute("lx") == "" ? statType : xn.GetAttribute("lx");
                                dr["subType"] = subType;
                                dr["Type"] = Type;
                                // spec1 is filled only for tower components. For all other
                                // components it stays empty.
                                dr["spec1"] = spec1;
                                // Links the row to the component built most recently, even if that
                                // component sits at an outer level or in an earlier sibling.
                                dr["zjid"] = zjbh;
                                dr["MKTPRICE"] = mktprice;
                                dr["BGTPRICE"] = bgtprice;
                                dr["ORGPRICE"] = orgprice;
                                dr["unit"] = xn.GetAttribute("unit");
                                // The quantity must be an integer, while the weight may be
                                // fractional.
                                dr["sl"] = xn.GetAttribute("count").Trim() == "" ? 0 : int.Parse(xn.GetAttribute("count").Trim());
                                // weight comes from the zl attribute. An empty value gives 0.
                                dr["weight"] = xn.GetAttribute("zl").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("zl").Trim());
                                dr["id"] = hlbid;
                                dr["sortid"] = hlbsortid;
                                dthlb.Rows.Add(dr);
                                // Parsing the string counters throws FormatException if the max
                                // query left them empty.
                                hlbid = (int.Parse(hlbid) + 1).ToString();
                                hlbsortid = (int.Parse(hlbsortid) + 1).ToString();
                                if (xnl.ChildNodes.Count > 0)
                                {
                                    // Nested nodes under hlb are walked with the same zjbh and
                                    // gName, so nested content attaches to the same component.
                                    GetXmlNodesData(xnl.ChildNodes);
                                }
                                break;
                            }
                        case "jdb":
                            {
                                if (dt == null)
                                {
                                    Common.m_lngGetDataBySQL(20, "select * from gcl接地装置 where id<0", out dt);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(sortid),0)+1 from   gcl接地装置 ", ref strsortid);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(id),0)+1 from  gcl接地装置", ref strId);
                                    tableName = "gcl接地装置";
                                    gName = "gcl接地装置";
                                }
                                dr = dt.NewRow();
                                zjbh = GetOnlyID();
                                dr["pid"] = 0;
                                dr["xmid"] = xmid;
                                dr["gcid"] = gcid;
                                dr["组件名称"] = xn.GetAttribute("zjmc");
                                dr["基数"] = xn.GetAttribute("count").Trim() == "" ? 0 : int.Parse(xn.GetAttribute("count").Trim());
                                // The electrode length must be a number, while the electrode count
                                // (接地极根数) must be an integer.
                                dr["接地极长度"] = xn.GetAttribute("cd").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("cd").Trim());
                                dr["接地极根数"] = xn.GetAttribute("sl").Trim() == "" ? 0 : int.Parse(xn.GetAttribute("sl").Trim());
                                dr["组件编号"] = zjbh;
                                // 接地体长度 is stored as raw text, unlike the parsed lengths beside
                                // it.
                                dr["接地体长度"] = xn.GetAttribute("jdcd");
                                dr["槽深"] = xn.GetAttribute("jcw").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("jcw").Trim());
                                dr["槽宽"] = xn.GetAttribute("jch").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("jch").Trim());
                                // The soil type (土质类型) is stored as the raw tz attribute.
                                dr["土质类型"] = xn.GetAttribute("tz");
                                dr["CharacterID"] = CharacterId;
                                dr["id"] = strId;
                                dr["sortid"] = strsortid;
                                dt.Rows.Add(dr);
                                int x27 = int.Parse(strId) + 1;
                                strId = x27.ToString();
                                int x28 = int.Parse(strsortid) + 1;
                                strsortid = x28.ToString();
                                if (xnl.ChildNodes.Count > 0)
                                {
                                    GetXmlNodesData(xnl.ChildNodes);
                                }
                                break;
                            }
                        case "xzjcb":
                            {
                                if (dt == null)
                                {
                                    Common.m_lngGetDataBySQL(20, "select * from gcl现浇基础 where id<0", out dt);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(sortid),0)+1 from   gcl现浇基础 ", ref strsortid);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(id),0)+1 from gcl现浇基础", ref strId);
                                    tableName = "gcl现浇基础";
                                    gName = "gcl现浇基础";
                                }
                                dr = dt.NewRow();
                                zjbh = GetOnlyID();
                                dr["pid"] = 0;
                                dr["xmid"] = xmid;
                                dr["gcid"] = gcid;
                                dr["组件名称"] = xn.GetAttribute("zjmc");
                                dr["基数"] = xn.GetAttribute("count").Trim() == "" ? 0 : int.Parse(xn.GetAttribute("count").Trim());
                                dr["每基坑数"] = xn.GetAttribute("ks").Trim() == "" ? 0 : int.Parse(xn.GetAttribute("ks").Trim());
                                dr["基础类型"] = xn.GetAttribute("jclx");
                                dr["组件编号"] = zjbh;
                                // Attribute names are case-sensitive, so only upper-case L and B
                                // fill 长 and 宽.
                                dr["长"] = xn.GetAttribute("L").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("L").Trim());
                                dr["宽"] = xn.GetAttribute("B").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("B").Trim());
                                // The same ks attribute fills both the pits-per-base count and the
                                // pit depth. A fractional value throws at the integer parse before
                                // the depth is read.
                                dr["坑深"] = xn.GetAttribute("ks").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("ks").Trim());
                                dr["拉线塔基础"] = xn.GetAttribute("islxt");
                                dr["立柱宽"] = xn.GetAttribute("lzk").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("lzk").Trim());
                                dr["立柱高"] = xn.GetAttribute("lzh").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("lzh").Trim());
                                dr["垫层类型1"] = xn.GetAttribute("dclx");
                                dr["厚度1"] = xn.GetAttribute("dch").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("dch").Trim());
                                dr["垫层增宽"] = xn.GetAttribute("dck").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("dck").Trim());
                                dr["土方工程量"] = xn.GetAttribute("tfl").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("tfl").Trim());
                                dr["土质类型"] = xn.GetAttribute("tz");
                                dr["CharacterID"] = CharacterId;
                                dr["id"] = strId;
                                dr["sortid"] = strsortid;
                                dt.Rows.Add(dr);
                                int x29 = int.Parse(strId) + 1;
                                strId = x29.ToString();
                                int x30 = int.Parse(strsortid) + 1;
                                strsortid = x30.ToString();
                                if (xnl.ChildNodes.Count > 0)
                                {
                                    GetXmlNodesData(xnl.ChildNodes);
                                }
                                break;
                            }
                        case "wkzjb":
                            {
                                if (dt == null)
                                {
                                    Common.m_lngGetDataBySQL(20, "select * from gcl挖孔基础 where id<0", out dt);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(sortid),0)+1 from   gcl挖孔基础 ", ref strsortid);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(id),0)+1 from gcl挖孔基础", ref strId);
                                    tableName = "gcl挖孔基础";
                                    gName = "gcl挖孔基础";
                                }
                                dr = dt.NewRow();
                                zjbh = GetOnlyID();
                                dr["pid"] = 0;
                                dr["xmid"] = xmid;
                                dr["gcid"] = gcid;
                                dr["组件名称"] = xn.GetAttribute("zjmc");
                                dr["基数"] = xn.GetAttribute("count").Trim() == "" ? 0 : int.Parse(xn.GetAttribute("count").Trim());
                                dr["每基坑数"] = xn.GetAttribute("ks").Trim() == "" ? 0 : int.Parse(xn.GetAttribute("ks").Trim());
                                dr["基础类型"] = xn.GetAttribute("jclx");
                                dr["组件编号"] = zjbh;
                                // Each dimension is optional. An empty attribute stores 0, and
                                // non-numeric text throws.
                                dr["上圆柱高"] = xn.GetAttribute("syzh").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("syzh").Trim());
                                dr["上圆柱半径"] = xn.GetAttribute("syzd").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("syzd").Trim());
                                dr["中部圆台高"] = xn.GetAttribute("zyth").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("zyth").Trim());
                                dr["下圆柱半径"] = xn.GetAttribute("xyzd").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("xyzd").Trim());
                                dr["下圆柱高"] = xn.GetAttribute("xyzh").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("xyzh").Trim());
                                dr["高低腿"] = xn.GetAttribute("tdt");
                                dr["商品砼"] = xn.GetAttribute("hyt");
                                dr["大体积混凝土"] = xn.GetAttribute("dtjhyt");
                                dr["无筋基础"] = xn.GetAttribute("wjjc");
                                // This column is filled from the same dtjhyt attribute as 大体积混凝土.
                                dr["锥形立柱"] = xn.GetAttribute("dtjhyt");
                                dr["立柱直径"] = xn.GetAttribute("lzd").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("lzd").Trim());
                                // 立柱高 comes from lzh, the same attribute used for the
                                // cast-in-place foundation.
                                dr["立柱高"] = xn.GetAttribute("lzh").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("lzh").Trim());
                                dr["联梁搭设平台"] = xn.GetAttribute("llpt");
                                dr["斜式地脚螺栓"] = xn.GetAttribute("djls");
                                dr["砼量4"] = xn.GetAttribute("hblx").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("hblx").Trim());
                                dr["土方工程量"] = xn.GetAttribute("tfl").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("tfl").Trim());
                                dr["土质类型"] = xn.GetAttribute("tz");
                                dr["CharacterID"] = CharacterId;
                                dr["id"] = strId;
                                dr["sortid"] = strsortid;
                                dt.Rows.Add(dr);
                                int x31 = int.Parse(strId) + 1;
                                strId = x31.ToString();
                                int x32 = int.Parse(strsortid) + 1;
                                strsortid = x32.ToString();
                                if (xnl.ChildNodes.Count > 0)
                                {
                                    GetXmlNodesData(xnl.ChildNodes);
                                }
                                break;
                            }
                        case "gzzjb":
                            {
                                if (dt == null)
                                {
                                    Common.m_lngGetDataBySQL(20, "select * from gcl灌注桩基础 where id<0", out dt);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(sortid),0)+1 from   gcl灌注桩基础 ", ref strsortid);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(id),0)+1 from gcl灌注桩基础", ref strId);
                                    tableName = "gcl灌注桩基础";
                                    gName = "gcl灌注桩基础";
                                }
                                dr = dt.NewRow();
                                zjbh = GetOnlyID();
                                dr["pid"] = 0;
                                dr["xmid"] = xmid;
                                dr["gcid"] = gcid;
                                dr["组件名称"] = xn.GetAttribute("zjmc");
                                dr["基数"] = xn.GetAttribute("count").Trim() == "" ? 0 : int.Parse(xn.GetAttribute("count").Trim());
                                dr["孔径"] = xn.GetAttribute("d").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("d").Trim());
                                dr["每基坑数"] = xn.GetAttribute("ks").Trim() == "" ? 0 : int.Parse(xn.GetAttribute("ks").Trim());
                                dr["组件编号"] = zjbh;
                                // 砂土 takes its value from the h1 attribute.
                                dr["砂土"] = xn.GetAttribute("h1").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("h1").Trim());
                                dr["承台搭设平台"] = xn.GetAttribute("ctpt");
                                dr["商品砼"] = xn.GetAttribute("hyt");
                                dr["联梁搭设平台"] = xn.GetAttribute("llpt");
                                dr["斜式地脚螺栓"] = xn.GetAttribute("djls");
                                dr["CharacterID"] = CharacterId;
                                dr["id"] = strId;
                                dr["sortid"] = strsortid;
                                dt.Rows.Add(dr);
                                int x33 = int.Parse(strId) + 1;
                                strId = x33.ToString();
                                int x34 = int.Parse(strsortid) + 1;
                                strsortid = x34.ToString();
                                if (xnl.ChildNodes.Count > 0)
                                {
                                    GetXmlNodesData(xnl.ChildNodes);
                                }
                                break;
                            }
                        case "yszjb":
                            {
                                if (dt == null)
                                {
                                    Common.m_lngGetDataBySQL(20, "select * from gcl岩石锚杆基础 where id<0", out dt);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(sortid),0)+1 from   gcl岩石锚杆基础 ", ref strsortid);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(id),0)+1 from gcl岩石锚杆基础", ref strId);
                                    tableName = "gcl岩石锚杆基础";
                                    gName = "gcl岩石锚杆基础";
                                }
                                dr = dt.NewRow();
                                zjbh = GetOnlyID();
                                dr["pid"] = 0;
                                dr["xmid"] = xmid;
                                dr["gcid"] = gcid;
                                dr["组件名称"] = xn.GetAttribute("zjmc");
                                dr["基数"] = xn.GetAttribute("count").Trim() == "" ? 0 : int.Parse(xn.GetAttribute("count").Trim());
                                dr["孔径"] = xn.GetAttribute("d").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("d").Trim());
                                dr["孔数"] = xn.GetAttribute("ks").Trim() == "" ? 0 : int.Parse(xn.GetAttribute("ks").Trim());
                                dr["组件编号"] = zjbh;
                                // 孔深 also comes from h1, the attribute the bored-pile case stores
                                // as 砂土.
                                dr["孔深"] = xn.GetAttribute("h1").Trim() == "" ? 0d : double.Parse(xn.GetAttribute("h1").Trim());
                                dr["CharacterID"] = CharacterId;
                                dr["id"] = strId;
                                dr["sortid"] = strsortid;
                                dt.Rows.Add(dr);
                                int x35 = int.Parse(strId) + 1;
                                strId = x35.ToString();
                                int x36 = int.Parse(strsortid) + 1;
                                strsortid = x36.ToString();
                                if (xnl.ChildNodes.Count > 0)
                                {
                                    GetXmlNodesData(xnl.ChildNodes);
                                }
                                break;
                            }
                        case "slcb":
                            {
                                if (dt == null)
                                {
                                    Common.m_lngGetDataBySQL(20, "select * from gcl悬垂串 where id<0", out dt);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(sortid),0)+1 from   gcl悬垂串 ", ref strsortid);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(id),0)+1 from gcl悬垂串", ref strId);
                                    tableName = "gcl悬垂串";
                                    gName = "gcl悬垂串";
                                }
                                dr = dt.NewRow();
                                zjbh = GetOnlyID();
                                dr["pid"] = 0;
                                dr["xmid"] = xmid;
                                dr["gcid"] = gcid;
                                dr["组件名称"] = xn.GetAttribute("zjmc");
                                // The string count (串数) comes from the count attribute and must be
                                // an integer.
                                dr["串数"] = xn.GetAttribute("count").Trim() == "" ? 0 : int.Parse(xn.GetAttribute("count").Trim());
                                dr["悬垂串类型"] = xn.GetAttribute("lx");
                                dr["均压环"] = xn.GetAttribute("jyh");
                                dr["组件编号"] = zjbh;
                                dr["CharacterID"] = CharacterId;
                                dr["id"] = strId;
                                dr["sortid"] = strsortid;
                                dt.Rows.Add(dr);
                                int x37 = int.Parse(strId) + 1;
                                strId = x37.ToString();
                                int x38 = int.Parse(strsortid) + 1;
                                strsortid = x38.ToString();
                                if (xnl.ChildNodes.Count > 0)
                                {
                                    GetXmlNodesData(xnl.ChildNodes);
                                }
                                break;
                            }
                        case "nzcb":
                            {
                                if (dt == null)
                                {
                                    Common.m_lngGetDataBySQL(20, "select * from gcl耐张串 where id<0", out dt);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(sortid),0)+1 from   gcl耐张串  ", ref strsortid);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(id),0)+1 from gcl耐张串 ", ref strId);
                                    tableName = "gcl耐张串";
                                    gName = "gcl耐张串";
                                }
                                dr = dt.NewRow();
                                zjbh = GetOnlyID();
                                dr["pid"] = 0;
                                dr["xmid"] = xmid;
                                dr["gcid"] = gcid;
                                dr["组件名称"] = xn.GetAttribute("zjmc");
                                // Tension strings store no type column. Only the count and 均压环
                                // come from the file.
                                dr["串数"] = xn.GetAttribute("count").Trim() == "" ? 0 : int.Parse(xn.GetAttribute("count").Trim());
                                dr["均压环"] = xn.GetAttribute("jyh");
                                dr["组件编号"] = zjbh;
                                dr["CharacterID"] = CharacterId;
                                dr["id"] = strId;
                                dr["sortid"] = strsortid;
                                dt.Rows.Add(dr);
                                int x39 = int.Parse(strId) + 1;
                                strId = x39.ToString();
                                int x40 = int.Parse(strsortid) + 1;
                                strsortid = x40.ToString();
                                if (xnl.ChildNodes.Count > 0)
                                {
                                    GetXmlNodesData(xnl.ChildNodes);
                                }
                                break;
                            }
                        case "txcb":
                            {
                                if (dt == null)
                                {
                                    Common.m_lngGetDataBySQL(20, "select * from gcl跳线串 where id<0", out dt);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(sortid),0)+1 from    gcl跳线串  ", ref strsortid);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(id),0)+1 from  gcl跳线串 ", ref strId);
                                    tableName = "gcl跳线串";
                                    gName = "gcl跳线串";
                                }
                                dr = dt.NewRow();
                                zjbh = GetOnlyID();
                                dr["xmid"] = xmid;
                                dr["gcid"] = gcid;
                                dr["pid"] = 0;
                                dr["组件名称"] = xn.GetAttribute("zjmc");
                                // Jumper strings store both the type from lx and the
                                // single-or-double choice from dsc.
                                dr["串数"] = xn.GetAttribute("count").Trim() == "" ? 0 : int.Parse(xn.GetAttribute("count").Trim());
                                dr["跳线类型"] = xn.GetAttribute("lx");
                                dr["单双串选择"] = xn.GetAttribute("dsc");
                                dr["均压环"] = xn.GetAttribute("jyh");
                                dr["组件编号"] = zjbh;
                                dr["CharacterID"] = CharacterId;
                                dr["id"] = strId;
                                dr["sortid"] = strsortid;
                                dt.Rows.Add(dr);
                                int x41 = int.Parse(strId) + 1;
                                strId = x41.ToString();
                                int x42 = int.Parse(strsortid) + 1;
                                strsortid = x42.ToString();
                                if (xnl.ChildNodes.Count > 0)
                                {
                                    GetXmlNodesData(xnl.ChildNodes);
                                }
                                break;
                            }
                        case "CatalogItems":
                            {
                                // CatalogItems is only a container. Its items are walked one level
                                // down, where each CatalogItem builds its own row.
                                if (xnl.ChildNodes.Count > 0)
                                {
                                    GetXmlNodesData(xnl.ChildNodes);
                                }
                                break;
                            }
                        // Each CatalogItem becomes one row of the table "gcl" plus the Chinese
                        // characters of its name. Items with the same derived name share one
                        // DataTable in dicTbl.
                        case "CatalogItem":
                            {
                                // For example, a name of "钢管杆_1型" gives the key "gcl钢管杆型". A name
                                // with no CJK characters gives just "gcl".
                                if (!dicTbl.ContainsKey("gcl" + GetName(xn.GetAttribute("name"))))
                                {
                                    nameTest = "gcl" + GetName(xn.GetAttribute("name"));
                                    // The first item of a given name reads the table layout and
                                    // the sortid counter. Later items of that name reuse the
                                    // stored table and keep the current strsortid.
                                    Common.m_lngGetDataBySQL(20, "select * from " + nameTest + " where id<0", out dtest);
                                    Common.m_lngGetStringBySQL(20, "select isnull( max(sortid),0)+1 from " + nameTest, ref strsortid);
                                    // The id comes from the database procedure for this table, not
                                    // from a local counter.
                                    Common.m_lngDoProcedureGetID(20, nameTest, "", ref strId);

                                }
                                else
                                {
                                    // This branch calls the procedure with nameTest before
                                    // nameTest is reassigned, so the id is taken for the table
                                    // named by the previous item.
                                    Common.m_lngDoProcedureGetID(20, nameTest, "", ref strId);
                                    nameTest = "gcl" + GetName(xn.GetAttribute("name"));
                                    // Taking the table back from dicTbl lets rows from several
                                    // items of the same name collect in one DataTable.
                                    dtest = dicTbl[nameTest];
                                }

                                // drtest is a field so that the Property children visited in the
                                // recursion below can fill this row. The row is added only after
                                // they return.
                                drtest = dtest.NewRow();
                                drtest["id"] = strId;
                                // CharacterID is fixed at 1 for catalog rows.
                                drtest["CharacterID"] = 1;
                                drtest["pid"] = 0;
                                drtest["xmid"] = xmid;
                                drtest["gcid"] = gcid;
                                drtest["sortid"] = strsortid;
                                if (xnl.ChildNodes.Count > 0)
                                {
                                    // Property children fill drtest by column name. A Defaults
                                    // child is descended through, so its Property nodes fill the
                                    // same row.
                                    GetXmlNodesData(xnl.ChildNodes);
                                }
                                dtest.Rows.Add(drtest);
                                // AcceptChanges runs after each catalog row, the same as for the
                                // level tables.
                                dtest.AcceptChanges();
                                if (dtest != null && dtest.Rows.Count > 0)
                                {
                                    if (dicTbl.ContainsKey(nameTest))
                                    {
                                        // Catalog tables are stored directly rather than through
                                        // AddLevelTable, so their ids are not renumbered on merge.
                                        dicTbl[nameTest] = dtest;
                                    }
                                    else
                                        dicTbl.Add(nameTest, dtest);
                                }
                                break;
                            }
                        case "Defaults":
                            {
                                if (xnl.ChildNodes.Count > 0)
                                {
                                    GetXmlNodesData(xnl.ChildNodes);
                                }
                                break;
                            }
                        case "Property":
                            {
                                // The column name is the part after the last '@'. For example,
                                // "a@b@宽" gives "宽". A name without '@' is used whole. Properties
                                // naming unknown columns are ignored.
                                int lastflt = xn.GetAttribute("name").LastIndexOf('@');
                                // For example, "a@b@宽" gives lastflt = 3, and Substring(4, 5 - 3 -
                                // 1) returns the single character "宽". With no '@', lastflt = -1
                                // and the whole name is used.
                                string strfld = xn.GetAttribute("name").Substring(lastflt + 1, xn.GetAttribute("name").Length - lastflt - 1);
                                if (dtest.Columns.Contains(strfld))
                                {
                                    // A Property node reached before any CatalogItem has dtest
                                    // null, and this line throws.
                                    drtest[strfld] = xn.GetAttribute("value").ToString();
                                }
                                break;
                            }

                        // Unknown elements add no row. Only their children are walked, so
                        // recognised nodes inside them are still handled.
                        default:
                            if (xnl.ChildNodes.Count > 0)
                            {
                                GetXmlNodesData(xnl.ChildNodes);
                            }
                            break;
                    }
                }
                // Stores this level's table for the caller to write. Only the level that created
                // dt adds it. Child levels add their own tables under their own names.
                if (dt != null)
                {
                    // Rows are marked unchanged before the table is stored, the same as every
                    // other table handed to dicTbl.
                    dt.AcceptChanges();
                    AddLevelTable(tableName, dt);
                }
            }
            catch(Exception ex)
            {
                // The message box appears only under a debugger. In normal runs the entry method's
                // catch shows the message once.
                if (Debugger.IsAttached)
                {
                    CommonFunction.m_mthShowMsgBox(ex.Message, Common.VisualStyle);
                }
                // A bare throw keeps the original stack trace. Each enclosing level passes the
                // exception up until an entry method catches it.
                throw;
                    
            }
            
        }
        /// <summary>
        /// Joins every run of CJK characters in the range U+4E00 to U+9FA5 and drops everything
        /// else. For example, "钢管杆_1型" gives "钢管杆型", and a name with no such characters gives "".
        /// </summary>
        private string GetName(string name)
        {
            string exRe = "";
            //匹配中文
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("[\u4e00-\u9fa5]+");
            foreach (System.Text.RegularExpressions.Match m in re.Matches(name))
            {
                // Each match's text is appended in order. For example, "角钢塔A2型" matches "角钢塔" and
                // "型" and gives "角钢塔型".
                exRe += m;
            }
            return exRe;
        }
    }
}
