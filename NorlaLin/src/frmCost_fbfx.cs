/*
 * Regenerates the automatically derived quota and material entries for the current project (xmid,
 * gcid) from line-feature tables. jsxltz first deletes existing generated rows from Cost_tj_tjb
 * and from the two tab grids, and renumbers the focused grid. It then walks every feature
 * CharacterID and every auto_sql rule with lb=2, evaluating quantity expressions from the auto
 * table against each feature row and passing the results to insertDe and insertZc. Finally it
 * shifts the ids of the in-memory tjb and hlb rows and bulk-inserts tjb, hlb and cjb with
 * parameterised statements. getHlHsxx turns a backslash-separated circuit type into the
 * coefficient suffix that is appended to wire quota numbers.
 */
using LibComputeTJB;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Windows.Forms;
using C1.Win.C1Ribbon;
using C1.Win.C1FlexGrid;
using C1.Win.C1SuperTooltip;
namespace NorlaLin
{
    public partial class frmCost_fbfx : C1RibbonForm, PublicInterface, PublicInterfaceTjb, PublicInterfaceDkJc, PublicInterfaceQdTransGs, InterfaceDrfl
    {
        /// <summary>
        /// Rebuilds generated entries in four phases: delete old generated rows, rebuild the grids'
        /// row numbers, generate new rows per feature and rule, then write tjb, hlb and cjb to the
        /// database. Any exception ends the run at that point and is reported in a message box, so
        /// a failure in a later phase leaves the earlier deletions in place.
        /// </summary>
        private void jsxltz()
        {
            // Holds the zykid of the current auto row; it is reset only when TryParse runs, which
            // sets it to 0 when the text is not a number.
            int zykid = 0;
            // Each id=-1 / nid=-1 query returns no rows and only loads a column schema, so tjb,
            // hlb and cjb start empty with the column layout their tables use.
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select gcl,zlhj,lb,code,tjid,xmid,gcid,deh,dehbz,mc,dw,zmid,iswh,factor,jbdw,zjid,sllb,hzlb1,yslb,zykid,fyid,id,pid,delb,sortid,tzid,usefl1,ullage,isdy,islocked,materid,isps,LINEWEIGHT,MAKELENGTH from Cost_tj_tjb where id=-1", out tjb);
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select id,sortid,tjbid,xmid,gcid,tjid,cjid,mc,xhgg,dw,sl,dedj,scdj,nbdj,cjlb,iszdj,sc,scbh,scxs,xs,ggftype,jslb,flmc,schs,scsl,nbhs,nbsl,ccf from Cost_tj_hlb where id=-1", out hlb);
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select xmid,gcid,cjid,mc,xhgg,dw,dedj,scdj,nbdj,cjlb,iszc,sc,scbh,scxs,sortid,schs,scsl,nbhs,nbsl from Cost_tj_cjb where nid=-1", out cjb);
            this.tjbsorid = "1";
            // These three helper columns exist only while the method runs; they are removed again
            // before the insert statement is built from tjb's columns.
            this.tjb.Columns.Add("CharacterID", typeof(string));
            this.tjb.Columns.Add("zjbid", typeof(string));
            this.tjb.Columns.Add("ITEM", typeof(string));
            this.tjb.AcceptChanges();
            try
            {
                DataTable queryTable = new DataTable();
                DataTable autoSqlTable = new DataTable();
                DataTable featureTable = new DataTable();
                DataTable autoRows = new DataTable();
                DataTable materialTable = new DataTable();
                string commandText = "";
                string currentId = "";
                string characterId = "";
                string circuitType = "";
                string sqlCondition = "";
                string tableName = "";
                string linkedTable = "";
                string rowCommandText = "";
                string conversionLink = "";
                string quotaNo = "";
                string conversionRule = "";
                string conditionSql = "";
                string amount = "";
                string itemPath = "";
                string conversionSuffix = "";
                string rowFilter = "";
                string quantityExpr = "";
                string quantityExpr1 = "";
                string quantityExpr2 = "";
                string circuitConversionAll = "";
                string zykidText = "";
                string statType = "";
                string circuitConversion = "";
                string wireInfo = "";
                int isWireTable = 0;
                // Selects the rows to regenerate: yslb non-zero and delb above 4 for the current
                // project and section.
                commandText = "select id,lb,tjid from Cost_tj_tjb where yslb<>0 and delb>4 and xmid='" + xmid + "' and gcid='" + gcid + "'";
                Common.m_lngGetDataBySQL(m_bytDbIndex, commandText, out queryTable);
                int hasDeleted = 0;
                List<string> deletedIds = new List<string>();
                List<string> deleteSqls = new List<string>();
                // deleteTjb adds its SQL to deleteSqls instead of executing it, so every deletion
                // runs together in the single batch call below.
                for (int i = 0; i < queryTable.Rows.Count; i++)
                {
                    currentId = queryTable.Rows[i][0].ToString();
                    deleteTjb(queryTable.Rows[i][0], queryTable.Rows[i][1].ToString(), ref deleteSqls);
                    int.Parse(queryTable.Rows[i][2].ToString());
                    deletedIds.Add(queryTable.Rows[i][0].ToString());
                    hasDeleted = 1;
                }
                // The next free ids are read here, before new rows are generated, and again after
                // generation; the gap between the two readings sets the id offset applied before
                // the insert.
                Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull( max(id),0)+1 from Cost_tj_tjb", ref tjbid);
                Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull( max(id),0)+1 from Cost_tj_hlb", ref hlbid);
                if (deleteSqls.Count > 0)
                {
                    Common.m_lngEditDataBySQLArr(m_bytDbIndex, deleteSqls.ToArray());
                }
                List<int> rowsToRemove = new List<int>();
                // The grids are changed only when something was deleted in the database, so the
                // screen matches the rows that were removed.
                if (hasDeleted == 1)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        // Walks bottom-up so that rowsToRemove is filled in descending order;
                        // removing index 9 before index 4 keeps index 4 pointing at the same row,
                        // whereas ascending removal would shift it.
                        for (int k = this.gridArr[j].Rows.Count - 1; k >= this.gridArr[j].Rows.Fixed; k--)
                        {
                            string delbText = this.gridArr[j].GetData(k, this.gridArr[j].Cols["delb"].SafeIndex).ToString();
                            string yslbText = this.gridArr[j].GetData(k, this.gridArr[j].Cols["yslb"].SafeIndex).ToString();
                            // A grid row is dropped when delb is above 5 and yslb is non-zero;
                            // int.Parse throws if either cell is empty or not a number, which
                            // sends control to the catch block.
                            if (int.Parse(delbText) > 5 && int.Parse(yslbText) != 0)
                            {
                                rowsToRemove.Add(k);
                            }
                        }
                        if (rowsToRemove.Count > 0)
                        {
                            foreach (int rowToRemove in rowsToRemove)
                            {
                                this.gridArr[j].RemoveItem(rowToRemove);
                            }
                        }
                        rowsToRemove.Clear();
                    }
                    // Rewrites the sequence number shown in the last fixed column of the focused
                    // grid, counting only the row kinds chosen below.
                    int rowNo = 1;
                    for (int l = this.gridArr[this.intGridFocused].Rows.Fixed; l <= this.gridArr[this.intGridFocused].Rows.Count - 1; l++)
                    {
                        // In the three tjb grids only some delb kinds are numbered and every other
                        // row gets an empty cell; for example, with m_strJjfs "0" and rows of delb
                        // 4, 6, 4 the numbers become 1, blank, 2.
                        if (this.gridArr[this.intGridFocused].Name == "gridJzTjb" || this.gridArr[this.intGridFocused].Name == "gridAzTjb" || this.gridArr[this.intGridFocused].Name == "gridQtTjb")
                        {
                            // When m_strJjfs is "0", only delb 4 rows count; otherwise delb 5, 6,
                            // 8 and 9 are numbered and delb 4 is left blank.
                            if (Common.m_strJjfs == "0")
                            {
                                if (this.gridArr[this.intGridFocused].Rows[l]["delb"].ToString() == "4")
                                {
                                    this.gridArr[this.intGridFocused].SetData(l, this.gridArr[this.intGridFocused].Cols.Fixed - 1, rowNo);
                                    rowNo++;
                                }
                                else
                                {
                                    this.gridArr[this.intGridFocused].SetData(l, this.gridArr[this.intGridFocused].Cols.Fixed - 1, "");
                                }
                            }
                            else if (this.gridArr[this.intGridFocused].Rows[l]["delb"].ToString() == "5")
                            {
                                this.gridArr[this.intGridFocused].SetData(l, this.gridArr[this.intGridFocused].Cols.Fixed - 1, rowNo);
                                rowNo++;
                            }
                            else if (this.gridArr[this.intGridFocused].Rows[l]["delb"].ToString() == "6")
                            {
                                this.gridArr[this.intGridFocused].SetData(l, this.gridArr[this.intGridFocused].Cols.Fixed - 1, rowNo);
                                rowNo++;
                            }
                            else if (this.gridArr[this.intGridFocused].Rows[l]["delb"].ToString() == "8")
                            {
                                this.gridArr[this.intGridFocused].SetData(l, this.gridArr[this.intGridFocused].Cols.Fixed - 1, rowNo);
                                rowNo++;
                            }
                            else if (this.gridArr[this.intGridFocused].Rows[l]["delb"].ToString() == "9")
                            {
                                this.gridArr[this.intGridFocused].SetData(l, this.gridArr[this.intGridFocused].Cols.Fixed - 1, rowNo);
                                rowNo++;
                            }
                            else
                            {
                                this.gridArr[this.intGridFocused].SetData(l, this.gridArr[this.intGridFocused].Cols.Fixed - 1, "");
                            }
                        }
                        else
                        {
                            // Grids other than the three tjb grids number every row.
                            this.gridArr[this.intGridFocused].SetData(l, this.gridArr[this.intGridFocused].Cols.Fixed - 1, rowNo);
                            rowNo++;
                        }
                    }
                }
                // xmid and gcid are concatenated unquoted here, so both must hold numeric text for
                // the query to be valid.
                commandText = "select CharacterID,回路类型 from tbl工程线路特征Ex where  xmid=" + xmid + " and gcid=" + gcid;
                Common.m_lngGetDataBySQL(m_bytDbIndex, commandText, out queryTable);
                // With no feature rows, softType "2" or zyid 4 adds one synthetic row with
                // CharacterID 1; its 回路类型 stays null, so the loop runs once with an empty circuit
                // type and no circuit conversion.
                if (Common.softType == "2" && queryTable.Rows.Count == 0)
                {
                    DataRow softTypeRow = queryTable.NewRow();
                    softTypeRow["CharacterID"] = 1;
                    queryTable.Rows.Add(softTypeRow);
                    queryTable.AcceptChanges();
                }
                if (Common.zyid == 4 && queryTable.Rows.Count == 0)
                {
                    DataRow zyidRow = queryTable.NewRow();
                    zyidRow["CharacterID"] = 1;
                    queryTable.Rows.Add(zyidRow);
                    queryTable.AcceptChanges();
                }
                DataTable rowTable = new DataTable();
                DataView rowView = new DataView();
                DataTable autoTable = new DataTable();
                DataTable materTable = null;
                // materTable lists the materid values already in Cost_tj_cjb for this project and
                // is passed unchanged to every insertZc call.
                commandText = "select  materid from  Cost_tj_cjb where xmid= " + xmid + " and gcid=" + gcid;
                Common.m_lngGetDataBySQL(m_bytDbIndex, commandText, out materTable);
                for (int m = 0; m < queryTable.Rows.Count; m++)
                {
                    characterId = queryTable.Rows[m][0].ToString();
                    circuitType = queryTable.Rows[m][1].ToString();
                    // Reset for each character, so a character without a circuit type never
                    // inherits the previous character's coefficients.
                    circuitConversionAll = "";
                    if (circuitType != "")
                    {
                        circuitConversionAll = this.getHlHsxx(circuitType);
                    }
                    // Both rule tables are re-read for each character; autoTable holds every auto
                    // row whose 表格名称 is a 关联表格 of some lb=2 rule, and each rule narrows it with a
                    // RowFilter below.
                    commandText = "select * from  auto_sql where lb=2  order by id";
                    Common.m_lngGetDataBySQL(m_bytDbIndex, commandText, out autoSqlTable);
                    commandText = "select 定额号1,工程量,ITEM,工程量1,工程量2,统计类型,土质,zykid,表格名称,判断18,判断19,判断20,判断16 from auto where 表格名称 in(select distinct 关联表格 from auto_sql where lb=2 )";
                    Common.m_lngGetDataBySQL(m_bytDbIndex, commandText, out autoTable);
                    DataView autoView = autoTable.DefaultView;
                    for (int n = 0; n < autoSqlTable.Rows.Count; n++)
                    {
                        isWireTable = 0;
                        sqlCondition = autoSqlTable.Rows[n]["sql"].ToString();
                        tableName = autoSqlTable.Rows[n]["表格名称"].ToString();
                        linkedTable = autoSqlTable.Rows[n]["关联表格"].ToString();
                        conversionRule = autoSqlTable.Rows[n]["换算关联"].ToString();
                        // The characteristic table itself is read for the whole project, while
                        // every other source table is filtered to the current CharacterID.
                        if (tableName.ToLower().IndexOf("tbl工程线路特征ex") == -1)
                        {
                            rowCommandText = "select * from " + tableName + "  where CharacterID='" + characterId.Replace("'", "''") + "'  and xmid=" + xmid + " and gcid=" + gcid;
                        }
                        else
                        {
                            rowCommandText = "select * from " + tableName + " where   xmid=" + xmid + " and gcid=" + gcid;
                        }
                        Common.m_lngGetDataBySQL(m_bytDbIndex, rowCommandText, out featureTable);
                        // Tables whose names contain 导线, 避雷 or 光缆 are treated as wire tables,
                        // whose rows carry the weight, length, price and subtype fields read
                        // below.
                        if (tableName.IndexOf("导线") >= 0 || tableName.IndexOf("避雷") >= 0 || tableName.IndexOf("光缆") >= 0)
                        {
                            isWireTable = 1;
                        }
                        // The float column amount acts as a per-row calculator: its Expression is
                        // set to each auto row's quantity formula, and the DataTable evaluates
                        // that formula against the feature row's columns.
                        DataColumn amountColumn = new DataColumn("amount", typeof(float));
                        featureTable.Columns.Add(amountColumn);
                        featureTable.AcceptChanges();
                        for (int rowIndex = 0; rowIndex < featureTable.Rows.Count; rowIndex++)
                        {
                            quotaNo = "";
                            itemPath = "";
                            quantityExpr1 = "";
                            rowFilter = "";
                            quantityExpr2 = "";
                            circuitConversion = "";
                            statType = "";
                            wireInfo = "";
                            if (isWireTable == 1)
                            {
                                // wireInfo is joined with '|' in the order 单重|制造长度|预算价|subtype and
                                // goes to insertZc only in the expression branch when 关联表格 does
                                // not contain 型号.
                                wireInfo = featureTable.Rows[rowIndex]["单重"].ToString() + "|" + featureTable.Rows[rowIndex]["制造长度"].ToString() + "|" + featureTable.Rows[rowIndex]["预算价"].ToString() + "|" + featureTable.Rows[rowIndex]["subtype"].ToString();
                            }
                            // Keeps the part before the first dash; for example "A-B" becomes "A".
                            // linkedTable is overwritten, so later rows of the same rule see the
                            // shortened name.
                            if (linkedTable.IndexOf('-') != -1)
                            {
                                int dashIndex = linkedTable.IndexOf('-');
                                linkedTable = linkedTable.Substring(0, dashIndex);
                            }
                            conditionSql = sqlCondition;
                            conversionLink = conversionRule;
                            // Query text for the single current feature row, handed to getsqlstrcz
                            // together with the row itself.
                            rowCommandText = "select * from " + tableName + " where id='" + featureTable.Rows[rowIndex]["id"].ToString().Replace("'", "''") + "'  and xmid=" + xmid + " and gcid=" + gcid;
                            if (conditionSql.Length != 0)
                            {
                                // getsqlstrcz turns the rule's sql into a DataView filter; when it
                                // returns an empty string, rowFilter stays empty, and an empty
                                // RowFilter lets every autoTable row through.
                                rowFilter = this.getsqlstrcz(int.Parse(characterId), conditionSql, rowCommandText, featureTable.Rows[rowIndex]);
                                if (rowFilter.Length > 0)
                                {
                                    rowFilter = "表格名称='" + linkedTable + "' and " + rowFilter;
                                }
                            }
                            else
                            {
                                // Without a condition, every auto row belonging to the linked
                                // table is a candidate.
                                rowFilter = "表格名称='" + linkedTable + "'";
                            }
                            // The Y value of 换算关联 is reserved for the circuit-type conversion
                            // applied to tbl工程线路导线ex further down.
                            if (conversionLink.Length > 0 && conversionLink != "Y")
                            {
                                conversionSuffix = this.getsqlstrcz(int.Parse(characterId), conversionLink, rowCommandText, featureTable.Rows[rowIndex]);
                                conversionSuffix = "";
                            }
                            autoView.RowFilter = rowFilter;
                            // ToTable copies the filtered rows, so the later changes to
                            // featureTable and its views do not affect this loop.
                            autoRows = autoView.ToTable();
                            foreach (DataRow autoRow in autoRows.Rows)
                            {
                                quotaNo = autoRow["定额号1"].ToString();
                                if (conversionSuffix != "" && conversionRule != "Y")
                                {
                                    quotaNo += conversionSuffix;
                                }
                                quantityExpr = autoRow["工程量"].ToString();
                                itemPath = autoRow["ITEM"].ToString();
                                quantityExpr1 = autoRow["工程量1"].ToString();
                                quantityExpr2 = autoRow["工程量2"].ToString();
                                statType = autoRow["统计类型"].ToString();
                                conversionSuffix = "";
                                zykidText = autoRow["zykid"].ToString();
                                int.TryParse(zykidText, out zykid);
                                // ITEM is a dot-separated path; only its last segment is used to
                                // find the parent entry by name, for example "a.b.c" gives "c".
                                string[] itemParts = itemPath.Split(new char[]
                                {
                                    '.'
                                });
                                string itemName = itemParts[itemParts.Length - 1];
                                string parentId = "";
                                string parentTjid = "";
                                if (itemParts.Length > 0)
                                {
                                    string idPair = "";
                                    // The parent's id and tjid come back joined as "id,tjid"; when
                                    // no Cost_tj_tjb row has that name, the result has no comma,
                                    // parentId stays empty, and both insert branches are skipped.
                                    Common.m_lngGetStringBySQL(m_bytDbIndex, "select id || ',' ||  tjid from Cost_tj_tjb where mc='" + itemName.Replace("'", "''") + "' and xmid=" + xmid + " and gcid=" + gcid, ref idPair);
                                    if (idPair.IndexOf(',') >= 0)
                                    {
                                        parentId = idPair.Split(new char[]
                                        {
                                            ','
                                        })[0];
                                        parentTjid = idPair.Split(new char[]
                                        {
                                            ','
                                        })[1];
                                    }
                                }
                                // A quota entry needs a quota number, an item path, a quantity
                                // formula and a resolved parent.
                                if (quotaNo != "" && itemPath != "" && quantityExpr != "" && parentId != "")
                                {
                                    // Only wire rows of tbl工程线路导线ex under a rule with 换算关联 "Y" get
                                    // the coefficient string; circuitConversion is cleared per
                                    // feature row, so other tables append only a trailing space.
                                    if (tableName.ToLower() == "tbl工程线路导线ex" && conversionRule == "Y")
                                    {
                                        circuitConversion = circuitConversionAll;
                                    }
                                    // For example quota "X" with coefficients "R*1.2 C*1.1 "
                                    // becomes "X R*1.2 C*1.1 ".
                                    quotaNo = quotaNo + " " + circuitConversion;
                                    // Every '=' is removed so the stored formula can be used as a
                                    // DataColumn expression.
                                    quantityExpr = quantityExpr.Replace("=", "");
                                    featureTable.Columns["amount"].Expression = quantityExpr;
                                    rowView = featureTable.DefaultView;
                                    // Narrows the view to the current feature row by id and reads
                                    // amount from the first row of that copy; the id is
                                    // concatenated unquoted into the filter.
                                    rowView.RowFilter = " id=" + featureTable.Rows[rowIndex]["id"].ToString();
                                    rowTable = rowView.ToTable();
                                    rowTable.Compute("sum(amount)", "true");
                                    amount = rowTable.Rows[0]["amount"].ToString();
                                    // Empty or zero quantities produce no entry.
                                    if (amount.Trim() != "" && amount != "0")
                                    {
                                        // 土质类型 holds comma-separated name:percent pairs; the
                                        // quantity is scaled by the percentage of the pair whose
                                        // name equals this auto row's 土质. For example amount 10
                                        // with "A:60,B:40" and 土质 "B" gives 10 × 40 / 100 = 4.
                                        if (sqlCondition.Contains("土质类型"))
                                        {
                                            string soilText = featureTable.Rows[rowIndex]["土质类型"].ToString();
                                            string[] soilParts = soilText.Split(new char[]
                                            {
                                                ','
                                            });
                                            for (int soilIndex = 0; soilIndex < soilParts.Length; soilIndex++)
                                            {
                                                string soil = autoRow["土质"].ToString();
                                                if (soil.CompareTo(soilParts[soilIndex].Split(new char[] { ':' })[0]) == 0)
                                                {
                                                    double baseAmount = double.Parse(amount);
                                                    double soilAmount = baseAmount * (double.Parse(soilParts[soilIndex].Split(new char[] { ':' })[1]) / 100.0);
                                                    amount = soilAmount.ToString();
                                                }
                                            }
                                        }
                                        // The quota entry is added with delb 6, the CharacterID,
                                        // the item name and the parent's tjid.
                                        this.insertDe(parentId, quotaNo, amount, 6, null, characterId, itemName, parentTjid, zykid);
                                    }
                                }
                                // The material branch runs only when amount, still holding the
                                // value from the step above or from an earlier pass when that step
                                // did not run, is non-empty and non-zero.
                                if (itemPath != "" && quantityExpr1 != "" && parentId != "" && amount != "0" && amount != "")
                                {
                                    amount = "";
                                    // A 工程量1 other than "1" is a formula evaluated like the quota
                                    // quantity, with the material looked up by spec in
                                    // TBLMATERIALLIST on database index 21.
                                    if (quantityExpr1.Trim() != "1")
                                    {
                                        quantityExpr1 = quantityExpr1.Replace("=", "");
                                        featureTable.Columns["amount"].Expression = quantityExpr1;
                                        rowView = featureTable.DefaultView;
                                        rowView.RowFilter = " id=" + featureTable.Rows[rowIndex]["id"].ToString();
                                        rowTable = rowView.ToTable();
                                        rowTable.Compute("sum(amount)", "true");
                                        amount = rowTable.Rows[0]["amount"].ToString();
                                        // When 关联表格 names a 型号 column, that column of the feature
                                        // row holds the spec and wireInfo is dropped; otherwise
                                        // the feature row's own 型号 column is used. limit 1 takes
                                        // the first match only.
                                        if (linkedTable.Contains("型号"))
                                        {
                                            commandText = "select  amount,sl,SUBTYPE,WEIGHT,CODE,NAME,UNIT,materid,ggftype,LINEWEIGHT,MAKELENGTH,ID from TBLMATERIALLIST where SPEC1='" + featureTable.Rows[rowIndex][linkedTable].ToString().Trim().Replace("'", "''") + "' limit 1";
                                            Common.m_lngGetDataBySQL(21, commandText, out materialTable);
                                            wireInfo = "";
                                        }
                                        else
                                        {
                                            string modelNo = featureTable.Rows[rowIndex]["型号"].ToString();
                                            commandText = "select  amount,sl,SUBTYPE,WEIGHT,CODE,NAME,UNIT,materid,ggftype,LINEWEIGHT,MAKELENGTH,ID from TBLMATERIALLIST where spec1='" + modelNo.Replace("'", "''") + "' limit 1";
                                            Common.m_lngGetDataBySQL(21, commandText, out materialTable);
                                        }
                                        if (amount.Trim() != "" && amount != "0")
                                        {
                                            // Passed with flag 0 and the single-row material table
                                            // found above.
                                            this.insertZc(parentId, wireInfo, amount, 8, 0, materialTable, characterId, itemName, parentTjid, "", zykid, materTable);
                                        }
                                    }
                                    else
                                    {
                                        // 工程量1 equal to "1" selects component mode: the quantity
                                        // is read from the source table with 工程量2 as a SQL select
                                        // expression, and materials come from the component
                                        // content table.
                                        if (quantityExpr1 == "1")
                                        {
                                            if (quantityExpr2 != "")
                                            {
                                                quantityExpr2 = quantityExpr2.Replace("=", "");
                                                commandText = "select " + quantityExpr2 + "  from " + tableName + "  where id='" + featureTable.Rows[rowIndex]["id"].ToString().Replace("'", "''") + "'  and xmid=" + xmid + " and gcid=" + gcid;
                                                Common.m_lngGetStringBySQL(m_bytDbIndex, commandText, ref amount);
                                            }
                                            if (statType != "")
                                            {
                                                // Component materials are matched by the feature
                                                // row's 组件编号 and, when the auto row sets 统计类型, by
                                                // StatType as well.
                                                commandText = "select * from gcl组件含量表 where zjid='" + featureTable.Rows[rowIndex]["组件编号"].ToString().Replace("'", "''") + "' and StatType='" + statType.Replace("'", "''") + "'  and xmid=" + xmid + " and gcid=" + gcid;
                                            }
                                            else
                                            {
                                                commandText = "select * from gcl组件含量表 where zjid='" + featureTable.Rows[rowIndex]["组件编号"].ToString().Replace("'", "''") + "'  and xmid=" + xmid + " and gcid=" + gcid;
                                            }
                                            Common.m_lngGetDataBySQL(m_bytDbIndex, commandText, out materialTable);
                                            wireInfo = "";
                                        }
                                        // Component materials are passed with flag 1 and the whole
                                        // gcl组件含量表 result, which can hold several rows.
                                        this.insertZc(parentId, wireInfo, amount, 8, 1, materialTable, characterId, itemName, parentTjid, "", zykid, materTable);
                                    }
                                }
                            }
                        }
                    }
                }
                // The helper columns must be gone before the column list for the tjb insert is
                // built, or the insert would name columns that Cost_tj_tjb does not have.
                this.tjb.Columns.Remove("CharacterID");
                this.tjb.Columns.Remove("zjbid");
                this.tjb.Columns.Remove("ITEM");
                this.tjb.AcceptChanges();
                string newTjbId = "";
                string newHlbId = "";
                Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull( max(id),0)+1 from Cost_tj_tjb", ref newTjbId);
                Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull( max(id),0)+1 from Cost_tj_hlb", ref newHlbId);
                // The offset is the distance between the two next-id readings plus 100; for
                // example tjbid "50" and a later reading of 53 give 3 + 100 = 103, so a row with
                // id 60 becomes 163.
                int tjbIdOffset = Math.Abs(int.Parse(newTjbId) - int.Parse(this.tjbid)) + 100;
                int hlbIdOffset = Math.Abs(int.Parse(newHlbId) - int.Parse(this.hlbid)) + 100;
                foreach (DataRow tjbRow in this.tjb.Rows)
                {
                    tjbRow.BeginEdit();
                    tjbRow["id"] = int.Parse(tjbRow["id"].ToString()) + tjbIdOffset;
                    // The shifted ids are recorded in ct.altjbid without duplicates.
                    if (!this.ct.altjbid.Contains(tjbRow["id"].ToString()))
                    {
                        this.ct.altjbid.Add(tjbRow["id"].ToString());
                    }
                    tjbRow.EndEdit();
                }
                foreach (DataRow hlbRow in this.hlb.Rows)
                {
                    hlbRow.BeginEdit();
                    hlbRow["id"] = int.Parse(hlbRow["id"].ToString()) + hlbIdOffset;
                    // hlb's tjbid is shifted by the same tjb offset, so every hlb row still points
                    // at its shifted tjb parent.
                    hlbRow["tjbid"] = int.Parse(hlbRow["tjbid"].ToString()) + tjbIdOffset;
                    hlbRow.EndEdit();
                }
                // Builds "insert into Cost_tj_tjb (a,b) values(@a,@b)" from tjb's current columns;
                // each Substring drops the trailing comma.
                commandText = "insert into Cost_tj_tjb (";
                string valuesText = " values(";
                List<SQLiteParameter[]> paramRows = new List<SQLiteParameter[]>();
                List<SQLiteParameter> rowParams = new List<SQLiteParameter>();
                foreach (DataColumn tjbColumn in this.tjb.Columns)
                {
                    commandText = commandText + tjbColumn.ColumnName + ",";
                    valuesText = valuesText + "@" + tjbColumn.ColumnName + ",";
                }
                commandText = commandText.Substring(0, commandText.Length - 1) + ")";
                valuesText = valuesText.Substring(0, valuesText.Length - 1) + ")";
                commandText += valuesText;
                // Each row gets its own parameter array, named after its column; rowParams is
                // reused and cleared after each copy.
                foreach (DataRow tjbRow in this.tjb.Rows)
                {
                    for (int colIndex = 0; colIndex < tjbRow.Table.Columns.Count; colIndex++)
                    {
                        string columnName = tjbRow.Table.Columns[colIndex].ColumnName;
                        rowParams.Add(new SQLiteParameter("@" + columnName, tjbRow[columnName]));
                    }
                    paramRows.Add(rowParams.ToArray());
                    rowParams.Clear();
                }
                // The batch call runs only when there are rows, and paramRows is cleared so the
                // hlb rows start from an empty list.
                if (this.tjb.Rows.Count > 0)
                {
                    Common.m_lngEditDataWithParam(m_bytDbIndex, commandText, paramRows);
                    paramRows.Clear();
                }
                commandText = "insert into Cost_tj_hlb (";
                valuesText = " values(";
                foreach (DataColumn hlbColumn in this.hlb.Columns)
                {
                    commandText = commandText + hlbColumn.ColumnName + ",";
                    valuesText = valuesText + "@" + hlbColumn.ColumnName + ",";
                }
                commandText = commandText.Substring(0, commandText.Length - 1) + ")";
                valuesText = valuesText.Substring(0, valuesText.Length - 1) + ")";
                commandText += valuesText;
                foreach (DataRow hlbRow in this.hlb.Rows)
                {
                    for (int colIndex = 0; colIndex < hlbRow.Table.Columns.Count; colIndex++)
                    {
                        string columnName = hlbRow.Table.Columns[colIndex].ColumnName;
                        rowParams.Add(new SQLiteParameter("@" + columnName, hlbRow[columnName]));
                    }
                    paramRows.Add(rowParams.ToArray());
                    rowParams.Clear();
                }
                if (this.hlb.Rows.Count > 0)
                {
                    Common.m_lngEditDataWithParam(m_bytDbIndex, commandText, paramRows);
                    paramRows.Clear();
                }
                // cjb rows are inserted with the ids they already hold, since no offset is applied
                // to them.
                commandText = "insert into Cost_tj_cjb (";
                valuesText = " values(";
                foreach (DataColumn cjbColumn in this.cjb.Columns)
                {
                    commandText = commandText + cjbColumn.ColumnName + ",";
                    valuesText = valuesText + "@" + cjbColumn.ColumnName + ",";
                }
                commandText = commandText.Substring(0, commandText.Length - 1) + ")";
                valuesText = valuesText.Substring(0, valuesText.Length - 1) + ")";
                commandText += valuesText;
                foreach (DataRow cjbRow in this.cjb.Rows)
                {
                    for (int colIndex = 0; colIndex < cjbRow.Table.Columns.Count; colIndex++)
                    {
                        string columnName = cjbRow.Table.Columns[colIndex].ColumnName;
                        rowParams.Add(new SQLiteParameter("@" + columnName, cjbRow[columnName]));
                    }
                    paramRows.Add(rowParams.ToArray());
                    rowParams.Clear();
                }
                if (this.cjb.Rows.Count > 0)
                {
                    Common.m_lngEditDataWithParam(m_bytDbIndex, commandText, paramRows);
                    paramRows.Clear();
                }
            }
            catch (Exception ex)
            {
                // With a debugger attached the stack trace is shown as the message text and the
                // exception message as the caption.
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
                else
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Converts a circuit type path such as "a\b\c" into coefficient text from tbl线路类型. Level 0
        /// finds a layerid by name, level 1 narrows to a name under that layerid prefix, and levels
        /// 2 and deeper add one term per coefficient column of each match whose value is not empty,
        /// "0" or "1"; for example 人工系数 1.2 and 材料系数 1 give "R*1.2 ". The result is an empty string
        /// when no deeper level matches.
        /// </summary>
        private string getHlHsxx(string hltxt)
        {
            DataTable dataTable = new DataTable();
            string baseSql = "select * from tbl线路类型";
            string[] levels = hltxt.Split(new char[]
            {
                '\\'
            });
            string layerId = "";
            string coefColumn = "";
            string prefix = "";
            string result = "";
            string commandText = "";
            // Empty segments are skipped, but the index still counts them, so "\a\b" treats "a" as
            // level 1.
            for (int i = 0; i < levels.Length; i++)
            {
                if (levels[i] != "")
                {
                    switch (i)
                    {
                        case 0:
                            commandText = baseSql + " where name='" + levels[i].Replace("'", "''") + "'";
                            Common.m_lngGetDataBySQL(m_bytDbIndex, commandText, out dataTable);
                            if (dataTable.Rows.Count > 0)
                            {
                                // When a level finds no row, layerId keeps the previous value, so
                                // the next level searches under the parent prefix.
                                layerId = dataTable.Rows[0]["layerid"].ToString();
                            }
                            break;
                        case 1:
                            commandText = baseSql + " where name='" + levels[i].Replace("'", "''") + "' and layerid like '" + layerId.Replace("'", "''") + "%'";
                            Common.m_lngGetDataBySQL(m_bytDbIndex, commandText, out dataTable);
                            if (dataTable.Rows.Count > 0)
                            {
                                layerId = dataTable.Rows[0]["layerid"].ToString();
                            }
                            break;
                        // Every level from 2 upward is searched under the same layerId, which is
                        // not updated at these levels.
                        default:
                            commandText = baseSql + " where name='" + levels[i].Replace("'", "''") + "' and layerid like '" + layerId.Replace("'", "''") + "%'";
                            Common.m_lngGetDataBySQL(m_bytDbIndex, commandText, out dataTable);
                            foreach (DataRow row in dataTable.Rows)
                            {
                                // j selects the coefficient column: 1 is 基价系数, 2 人工系数 with prefix
                                // R, 3 材料系数 with prefix C, 4 机械系数 with prefix J.
                                for (int j = 1; j <= 4; j++)
                                {
                                    switch (j)
                                    {
                                        case 1:
                                            coefColumn = "基价系数";
                                            break;
                                        case 2:
                                            coefColumn = "人工系数";
                                            prefix = "R";
                                            break;
                                        case 3:
                                            coefColumn = "材料系数";
                                            prefix = "C";
                                            break;
                                        case 4:
                                            coefColumn = "机械系数";
                                            prefix = "J";
                                            break;
                                    }
                                    // Values of 0 or 1 are skipped, as are empty values, so only
                                    // coefficients that change the price appear; each term ends
                                    // with a space as separator.
                                    if (row[coefColumn].ToString().Trim().Length > 0 && row[coefColumn].ToString() != "0" && row[coefColumn].ToString() != "1")
                                    {
                                        result = result + prefix + "*" + row[coefColumn].ToString() + " ";
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            return result;
        }
    }
}
