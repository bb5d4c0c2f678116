/*
 * Writes edits made in the form's C1FlexGrid grids back to the database as SQL update text built
 * from cell values, and keeps dependent cells and tables in step. gridAfterEdit is the central
 * handler: it compares the cell with the oldValue field, then picks a branch by the grid's Tag,
 * which names the target table. dxTable_AfterEdit recomputes the flat-land ratio, hands the edit
 * to gridAfterEdit, and then recomputes per-row terrain totals. The click handlers map the
 * selected tab index to a grid and pass it to the go helper's insert and delete routines. All of
 * this code reads grid row 2 as database field names, the last column as the row id, and xmid and
 * gcid as the project filter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;

using C1.Win.C1Ribbon;
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;

using LibComputeTJB;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    public partial class frmCost_LineInfo : C1RibbonForm, PublicInterface, PublicInterfaceTjb, PublicZcInterface, InterfaceTest
    {
        /// <summary>
        /// Doubles every apostrophe so a value can sit inside a single-quoted SQL literal, for
        /// example a'b becomes a''b; null passes through as null.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Reads the edited cell and, when it differs from oldValue, picks the table-specific save
        /// path from grid.Tag; the conductor-model lookup at the end runs even when the value is
        /// unchanged.
        /// </summary>
        private void gridAfterEdit(C1FlexGrid grid, RowColEventArgs e)
        {
            try
            {
                if (e.Row == grid.Rows.Fixed && (grid.Cols[e.Col].Name=="类型"))//20150727 只需要在类型列有用，其他列改动不需要update数据库，同时还因为改动之后系统会恢复英文字段名
                    go.m_intSaveEdit("", System.Convert.ToByte(base.Tag), grid, "类型", 2, ((grid.GetData(2, e.Col)).ToString()));
       
                // Converting the cell with ToString means an empty (null) cell throws here, and
                // the catch block at the end then shows the message.
                string strNewVal = (grid.GetData(e.Row, e.Col)).ToString();
                string StrSQL = "";
                DataTable tempdt = null;
                if (strNewVal != oldValue)
                {
                    // Column names are matched by substring against this one concatenated string,
                    // so a column named 船舶 or 相数 matches, and so does any run of adjacent
                    // characters from it.
                    string setValStr = "人力汽车拖拉机船舶索道超运电压最大相数回路是否带电类型";
                    // An edit to the first data row of the transport-distance table becomes the
                    // value for the whole column. Each row's update uses the field name from row 2
                    // and the id from the last column.
                    if (grid.Tag.ToString() == "tbl工程运距设置" && e.Row == grid.Rows.Fixed && setValStr.Contains(grid.Cols[e.Col].Name))
                    {
                        List<string> sqlArr = new List<string>();
                        for (int i = grid.Rows.Fixed; i < grid.Rows.Count; i++)
                        {
                            grid.SetData(i, e.Col, strNewVal);
                            sqlArr.Add(" update tbl工程运距设置 set " + (grid.GetData(2, e.Col)).ToString()
                                 + "='" + EscapeSqlText(strNewVal) + "' where id=" + (grid.GetData(i, grid.Cols.Count - 1)).ToString()
                                  + " and xmid=" + xmid + " and gcid=" + gcid); ;
                        }

                        if (sqlArr.Count > 0)
                        {
                            // All row updates go to the database in one array call rather than one
                            // call per row.
                            Common.m_lngEditDataBySQLArr(m_bytDbIndex, sqlArr.ToArray());
                        }
                    }
                    else if (grid.Tag.ToString() == "tbl工程线路跨越" && setValStr.Contains(grid.Cols[e.Col].Name))
                    {
                        // The crossing row is saved first, so getscdeh reads the row's current 类型
                        // and id from the grid.
                        go.m_intSaveEdit("", System.Convert.ToByte(base.Tag), grid, e.Col.ToString(), e.Row, strNewVal);
                        // getscdeh returns the code for the crossing type and also sets
                        // comtjb.strgettjlx and strgetitem, which the next lines read. Those lines
                        // must stay after this call.
                        string strdeh = comtjb.getscdeh(m_bytDbIndex, (grid.Rows[e.Row]["类型"]).ToString(), ((grid.Rows[e.Row])[grid.Cols.Count - 1]).ToString());
                        if (comtjb.strgettjlx != "")
                        {
                            Common.m_lngEditDataBySQL(m_bytDbIndex, "update " + grid.Tag.ToString() + " set 统计类型='" + EscapeSqlText(comtjb.strgettjlx) + "' where id=" + (grid.Rows[e.Row])[grid.Cols.Count - 1].ToString());
                        }
                        // The looked-up code and item name are saved into the deh and 名称 cells
                        // through the same save routine, using their column indexes.
                        go.m_intSaveEdit("", System.Convert.ToByte(base.Tag), grid, grid.Cols["deh"].Index.ToString(), e.Row, strdeh);
                        go.m_intSaveEdit("", System.Convert.ToByte(base.Tag), grid, grid.Cols["名称"].Index.ToString(), e.Row, comtjb.strgetitem);
                    }
                    else if (grid.Tag.ToString() == "tbl土质比例")
                    {
                        // Soil ratios: every row except 普通土 is summed, and 普通土 takes the remainder
                        // up to 100.
                        double val = 0;
                        double totalV = 0;
                        int pthTrNo = 0;
                        for (int i = grid.Rows.Fixed; i < grid.Rows.Count; i++)
                        {
                            // The sum uses the grid's current values, including the one just
                            // typed; the 普通土 row is only remembered, not added.
                            if ((grid[i, grid.Cols["mc"].SafeIndex]).ToString() != "普通土")
                            {
                                double.TryParse((grid[i, grid.Cols["sl"].SafeIndex]).ToString(), out val);
                                totalV += val;
                            }
                            else
                            {
                                pthTrNo = i;
                            }
                        }
                        // Example: 砂土 30 and 岩石 80 give 110, so the edit is refused and the
                        // current row's sl cell is put back to oldValue before anything is
                        // written.
                        if (totalV > 100)
                        {
                            CommonFunction.m_mthShowMsgBox("比例已经大于100！", VisualStyle);
                            grid.SetData(grid.Row, grid.Cols["sl"].SafeIndex, oldValue);
                            return;
                        }
                        // Example: 砂土 30 and 岩石 45 give 75, so 普通土 becomes 25.
                        val = 100 - totalV;

                        // The edited ratio is saved by soil name for this project in the database
                        // chosen by base.Tag.
                        StrSQL = "update " + grid.Tag.ToString() + " set sl='" + EscapeSqlText(strNewVal) + "' where mc='" + EscapeSqlText((grid.GetData(grid.Row, grid.Cols["mc"].SafeIndex)).ToString()) + "'and  xmid=" + xmid + " and gcid=" + gcid;
                        Common.m_lngEditDataBySQL(System.Convert.ToByte(base.Tag), StrSQL);

                        // The recomputed 普通土 remainder is saved the same way and shown in the
                        // grid.
                        StrSQL = "update " + grid.Tag.ToString() + " set sl='" + val + "' where mc='" + EscapeSqlText((grid.GetData(pthTrNo, grid.Cols["mc"].SafeIndex)).ToString()) + "'and  xmid=" + xmid + " and gcid=" + gcid;
                        Common.m_lngEditDataBySQL(System.Convert.ToByte(base.Tag), StrSQL);

                        grid.SetData(pthTrNo, grid.Cols["sl"].SafeIndex, val);

                        // The same edited value is also written to database index 21, matched by
                        // mbid from Common.strMBID instead of xmid and gcid.
                        StrSQL = "update " + grid.Tag.ToString() + " set sl='" + EscapeSqlText(strNewVal) + "' where mc='" + EscapeSqlText((grid.GetData(grid.Row, grid.Cols["mc"].SafeIndex)).ToString()) + "'and  mbid=" + Common.strMBID;
                        Common.m_lngEditDataBySQL(21, StrSQL);


                        string StrVal = "";
                        DataTable dt = null;
                        // Reads the stored ratios back to build a summary such as
                        // 普通土:25,砂土:30,岩石:45.
                        StrSQL = "select mc,sl from tbl土质比例 where xmid=" + xmid + " and gcid=" + gcid;
                        Common.m_lngGetDataBySQL(System.Convert.ToByte(base.Tag), StrSQL, out dt);

                        foreach (DataRow row in dt.Rows)
                        {
                            // Rows with a ratio of 0 or no ratio are left out of the summary.
                            if (row["sl"].ToString() == "0" || row["sl"].ToString() == "")
                            {
                                continue;
                            }
                            StrVal += row["mc"].ToString() + ":" + row["sl"].ToString() + ",";
                        }

                        if (StrVal != "")
                        {
                            // Drops the trailing comma; when every ratio is zero or empty, nothing
                            // is written and gtgrid is not reloaded.
                            StrVal = StrVal.Substring(0, StrVal.Length - 1);
                            StrSQL = "update gcl杆塔土方 set 土质类型='" + EscapeSqlText(StrVal) + "' where xmid='" + xmid + "' and  gcid=" + gcid;
                            Common.m_lngEditDataBySQL(m_bytDbIndex, StrSQL);
                            // Reloads gtgrid for this project so it shows the new 土质类型 text.
                            go.m_mthLoadGridData(m_bytDbIndex, gtgrid, " xmid=" + xmid + " and gcid=" + gcid, 0, 1, false);
                        }

                    }
                    else
                    {
                        // Check-box cells come back as True or False and are stored as 1 or 0.
                        if (strNewVal == "True" || strNewVal == "False")
                        {
                            strNewVal = strNewVal == "True" ? "1" : "0";
                        }
                        // A value containing 特征 is stored as CharacterID without the prefix, then
                        // shown with the prefix again. For example, 特征12 saves CharacterID='12'
                        // and the cell shows 特征12.
                        if (strNewVal.Contains("特征"))//当为特征时  执行特殊的add
                        {
                            strNewVal = strNewVal.Replace("特征", "");
                            string strID = (grid.GetData(e.Row, grid.Cols.Count - 1)).ToString();
                            StrSQL = "update " + grid.Tag.ToString() + " set CharacterID='" + EscapeSqlText(strNewVal) + "' where id='" + EscapeSqlText(strID) + "'";
                            Common.m_lngEditDataBySQL(System.Convert.ToByte(base.Tag), StrSQL);
                            grid.SetData(e.Row, e.Col, "特征" + strNewVal);
                        }
                        else
                        {
                            string edhColIndex = "";
                            // Every other table saves the single edited cell by its column index
                            // before any follow-up changes.
                            go.m_intSaveEdit("", System.Convert.ToByte(base.Tag), grid, e.Col.ToString(), e.Row, strNewVal);
                            if (grid.Tag.ToString() == "tbl工程线路导线Ex")
                            {
                                // Row 1 holds the column captions; a change to bundle count or
                                // phase count recomputes the conductor count.
                                if ((grid.GetData(1, e.Col)).ToString().Contains("分裂数") || (grid.GetData(1, e.Col)).ToString().Contains("相数"))
                                {
                                    edhColIndex =  grid.Cols["相数"].SafeIndex.ToString();
                                    string xlxs = (grid.GetData(e.Row, System.Convert.ToInt16(edhColIndex))).ToString();
                                  
                                    edhColIndex = grid.Cols["分裂数"].SafeIndex.ToString();
                                    string fls = (grid.GetData(e.Row, System.Convert.ToInt16(edhColIndex))).ToString();
                                    int gs = 1;
                                    // Any bundle text not listed, including an empty cell, counts
                                    // as one conductor per phase.
                                    switch (fls)
                                    {
                                        case "二分裂":
                                            gs = 2;
                                            break;
                                        case "四分裂":
                                            gs = 4;
                                            break;
                                        case "六分裂":
                                            gs = 6;
                                            break;
                                        case "八分裂":
                                            gs = 8;
                                            break;
                                        default:
                                            gs = 1;
                                            break;
                                    }
                                    // Example: 四分裂 with 相数 3 gives 根数 12. A 相数 that is not a whole
                                    // number makes Convert.ToInt16 throw, and the catch block
                                    // reports it.
                                    gs = gs * Convert.ToInt16(xlxs);
                                    edhColIndex =  grid.Cols["根数"].SafeIndex.ToString();
                                    go.m_intSaveEdit("", System.Convert.ToByte(base.Tag), grid, edhColIndex, e.Row, Convert.ToString(gs));
                                    
                                }
                            }

                            //综合地形增加系数计算
                            if (grid.Tag.ToString() == "tbl工程综合地形增加系数")
                            {
                                
                                // Saves the current row's 平地比例 cell again. dxTable_AfterEdit sets
                                // that cell before it calls this method, so the new value reaches
                                // the database.
                                edhColIndex = grid.Cols["平地比例"].SafeIndex.ToString();
                                go.m_intSaveEdit("", System.Convert.ToByte(base.Tag), grid, edhColIndex, e.Row, ((grid.GetData(e.Row, System.Convert.ToInt16(edhColIndex)))).ToString());
                            
                            }


                        }
                    }

                    // When the component grid shows the component-content table, edits to
                    // statType, sl, weight or js refresh the component's statistics.
                    if (Convert.ToString(this.zjData.Tag) == "gcl组件含量表")
                    {

                        // syid is taken from the row selected in zjCatalog and decides which rules
                        // from tbl统计类型 apply.
                        string syid = ((zjCatalog.GetData(zjCatalog.Row, zjCatalog.Cols["syid"].SafeIndex))).ToString();
                        List<string> sqlAry = new List<string>();
                        double zjValue = 0;
                        if ((grid.GetData(2, e.Col)).ToString() == "statType" || (grid.GetData(2, e.Col)).ToString() == "sl" || (grid.GetData(2, e.Col)).ToString() == "weight" || (grid.GetData(2, e.Col)).ToString() == "js")
                        {
                            if ((grid.GetData(2, e.Col)).ToString() == "js")
                            {
                                // js holds an expression; ca.Calculated turns it into a number,
                                // which is saved as sl before the statistics are rebuilt.
                                zjValue = ca.Calculated(strNewVal);
                                StrSQL = "update gcl组件含量表 set sl=" + zjValue + " where id='" + EscapeSqlText((grid.GetData(e.Row, (grid.Cols.Count) - 1)).ToString()) + "'";
                                Common.m_lngEditDataBySQL(System.Convert.ToByte(base.Tag), StrSQL);
                                // The row in zjhlb is refreshed so it shows the computed sl.
                                go.m_mthShowRow(Convert.ToByte(base.Tag), zjhlb, zjhlb.Row.ToString(), "");
                            }

                            StrSQL = "select field,sql,sql1 from tbl统计类型 where syid= '" + EscapeSqlText(syid) + "'";

                            string tempzjData = EscapeSqlText((zjData.GetData(zjData.Row, zjData.Cols["组件编号"].SafeIndex)).ToString());
                            Common.m_lngGetDataBySQL(System.Convert.ToByte(base.Tag), StrSQL, out tempdt);
                            foreach (DataRow row in tempdt.Rows)
                            {
                                if (row["field"].ToString().Trim() != "")
                                {
                                    // Each rule row supplies a field name, a query fragment and a
                                    // suffix. The code appends the zjid, xmid and gcid conditions
                                    // with "and" inside the parentheses, so sql must end in a
                                    // condition that accepts more conditions.
                                    StrSQL = " update " + zjData.Tag.ToString() + "  set " + row["field"].ToString() + "= (" + row["sql"].ToString() + " and zjid='" + tempzjData
                                          + "' and xmid=" + xmid + " and gcid=" + gcid + ")" + row["sql1"].ToString() + " where 组件编号='" + tempzjData
                                          + "' and xmid=" + xmid + " and gcid=" + gcid;
                                    sqlAry.Add(StrSQL);
                                }
                            }

                            if (sqlAry.Count > 0)
                            {
                                Common.m_lngEditDataBySQLArr(System.Convert.ToByte(base.Tag), sqlAry.ToArray());
                                // After the batch runs, the selected component row is reloaded so
                                // it shows the recomputed fields.
                                go.m_mthShowRow(Convert.ToByte(base.Tag), zjData, zjData.Row.ToString(), "");
                                int charIndex = zjData.Cols["CharacterID"].SafeIndex;
                                // The reloaded CharacterID gets the 特征 prefix back, the same
                                // display form the 特征 branch above uses; this only happens when
                                // the column index is above 0.
                                if (charIndex > 0)
                                {
                                    zjData.SetData(zjData.Row, charIndex, "特征" + (zjData.GetData(zjData.Row, charIndex)).ToString());
                                }
                            }

                        }
                    }


                    if (grid.Tag.ToString() == "tbl工程线路特征Ex")
                    {
                        // Changing a line length updates the project total: the sum of 线路长度 is
                        // stored in the jzmj entry of Cost_tj_gcxx and shown in Common.jzmj.
                        if ((grid.GetData(2, e.Col)).ToString() == "线路长度")
                        {
                            string strvalue = "";
                            Common.m_lngGetStringBySQL(System.Convert.ToByte(base.Tag), "select sum(线路长度) from tbl工程线路特征Ex where xmid=" + xmid + " and gcid=" + gcid, ref strvalue);
                            Common.m_lngEditDataBySQL(System.Convert.ToByte(base.Tag), "update Cost_tj_gcxx set nr='" + EscapeSqlText(strvalue) + "' where b1='jzmj' and xmid=" + xmid + " and gcid=" + gcid);
                            Common.jzmj.Text = strvalue;
                        }
                    }
                }
   
                if (grid.Tag.ToString().Contains("tbl") && ((grid.GetData(1, e.Col)).ToString()).Contains("导线型号"))
                {
                    // Looks up the typed conductor or ground-wire model by spec1 in database 21,
                    // limited to three material subtypes.
                    StrSQL = "select SECTIONAREA as 面积,LINEWEIGHT as 线重,MAKELENGTH as 长度,BGTPRICE as 预算价,code from TBLMATERIALLIST where (SUBTYPE='裸软导线(含良导体导线)' or SUBTYPE='镀锌钢绞线(避雷线无线盘)' or SUBTYPE='镀锌钢绞线(避雷线有线盘)') and spec1='" + EscapeSqlText(strNewVal) + "'";
                    Common.m_lngGetDataBySQL(21, StrSQL, out tempdt);
                    // Only the first matching material is used; with no match, the row is left as
                    // it is.
                    if (tempdt.Rows.Count > 0)
                    {
                        string id = ((grid.GetData(e.Row, grid.Cols.Count - 1))).ToString();
                        DataRow r = tempdt.Rows[0];
                        // Copies section area, unit weight, manufacturing length, budget price and
                        // code into the edited row by its id, then refreshes that row in the grid.
                        StrSQL = "update " + grid.Tag.ToString() + " set 截面积='" + EscapeSqlText(r["面积"].ToString()) + "',单重='" + EscapeSqlText(r["线重"].ToString()) + "',制造长度='" + EscapeSqlText(r["长度"].ToString()) + "',预算价='" + EscapeSqlText(r["预算价"].ToString()) + "',编码='" + EscapeSqlText(r["code"].ToString()) + "' where id='" + EscapeSqlText(id) + "'";
                        Common.m_lngEditDataBySQL(System.Convert.ToByte(base.Tag), StrSQL);
                        go.m_mthShowRow(Convert.ToByte(base.Tag), grid, grid.Row.ToString(), "");
                    }
                }
            }
            catch (Exception er)
            {
                // The error message is shown to the user. The stack trace appears only when a
                // debugger is attached.
                CommonFunction.m_mthShowMsgBox(er.Message, VisualStyle);
                // Besides the message box, the stack trace is shown only while a debugger is
                // attached.
                if (Debugger.IsAttached)
                    MessageBox.Show(er.StackTrace, er.Message);
            }
        }

        private void deleteZm_Click(object sender, EventArgs e)
        {
            // Tabs 0 to 3 map to the conductor, ground-wire, fitting and crossing grids; any other
            // index deletes nothing.
            switch (c1DockingTab2.SelectedIndex)
            {
                case 0:
                    deleteLineInfo(dxxxTable);
                    break;
                case 1:
                    deleteLineInfo(blxTable);
                    break;
                case 2:
                    deleteLineInfo(glTable);
                    break;
                case 3:
                    deleteLineInfo(kyTable);
                    break;
            }
        }

        private void deleteLineInfo(C1FlexGrid grid) {
            // Deletes the selected row through the shared helper, with the grid's database chosen
            // by base.Tag.
            go.m_intDelRow(grid, System.Convert.ToByte(base.Tag), "", 4);
        }

        private void bfInsert_Click(object sender, EventArgs e)
        {
            // Tabs 0 to 2 map to the terrain, transport and earthwork grids for insert; other
            // indexes do nothing.
            switch (c1DockingTab3.SelectedIndex)
            {
                case 0:
                    insertbf(this.dxTable);
                    break;
                case 1:
                    insertbf(this.ysTable);
                    break;
                case 2:
                    insertbf(this.tfTable);
                    break;
            }
        }


        private void bfDelete_Click(object sender, EventArgs e)
        {
            // Uses the same tab-to-grid mapping as insert, so the two handlers must be changed
            // together.
            switch (c1DockingTab3.SelectedIndex)
            {
                case 0:
                    deletebf(this.dxTable);
                    break;
                case 1:
                    deletebf(this.ysTable);
                    break;
                case 2:
                    deletebf(this.tfTable);
                    break;
            }
        }

        private void insertbf(C1FlexGrid grid) {
            // Adds a row at the current position, passing xmid and gcid as field assignments so
            // the new record belongs to this project, then reloads that row for display.
            go.m_intAddRow(grid, grid.Row, -1, System.Convert.ToByte(base.Tag), " xmid = '" + xmid + "',gcid = '" + gcid + "'");
            go.m_mthShowRow(Convert.ToByte(base.Tag), grid, grid.Row.ToString(), "");
        
        }

        private void deletebf(C1FlexGrid grid) {
            // Uses the same delete call as deleteLineInfo, applied to the terrain-side grids.
            go.m_intDelRow(grid, System.Convert.ToByte(base.Tag), "", 4);
        }


        //20130406
        //dxTable的其他字段比例发生变化的时候，要相应调整平地比例.暂不处理台风区
        void dxTable_AfterEdit(object sender, RowColEventArgs e)
        {
            // Terrain edit: rejects ratio totals over 100, gives the remainder to 平地比例, saves,
            // then recomputes weighted totals for every row.
            try
            {
                string strNewVal = "";
                // An empty cell is compared as an empty string, so clearing a cell that was
                // already empty is ignored.
                if ((dxTable.GetData(e.Row, e.Col)) != null)
                {
                    strNewVal = (dxTable.GetData(e.Row, e.Col)).ToString();
                }
                if (strNewVal == oldValue)
                {
                    return;
                }

                double val = 0;

                // Adds up the seven non-flat ratio columns of the edited row; an empty or
                // non-numeric cell makes double.Parse throw, which ends the handler in the catch
                // block.
                val = (double.Parse((dxTable.GetData(e.Row, dxTable.Cols["丘陵比例"].SafeIndex)).ToString()))
                                             + (double.Parse((dxTable.GetData(e.Row, dxTable.Cols["一般山地比例"].SafeIndex)).ToString()))
                                             + (double.Parse((dxTable.GetData(e.Row, dxTable.Cols["高山大岭比例"].SafeIndex)).ToString()))
                                             + (double.Parse((dxTable.GetData(e.Row, dxTable.Cols["峻岭比例"].SafeIndex)).ToString()))
                                             + (double.Parse((dxTable.GetData(e.Row, dxTable.Cols["泥沼比例"].SafeIndex)).ToString()))
                                             + (double.Parse((dxTable.GetData(e.Row, dxTable.Cols["河网比例"].SafeIndex)).ToString()))
                                             + (double.Parse((dxTable.GetData(e.Row, dxTable.Cols["沙漠比例"].SafeIndex)).ToString()));

                // Example: 丘陵 20, 一般山地 15 and 峻岭 10 sum to 45, so 平地 becomes 55. A sum of 105
                // gives -5, and the message reports an excess of 5%.
                val = Math.Round(100 - val, 2);
                if (val < 0)
                {
                    CommonFunction.m_mthShowMsgBox("提示!比例不能超过100%,超出[" + Math.Abs(val) + "%]", Common.VisualStyle);
                    dxTable.SetData(e.Row, e.Col, oldValue);
                    return;
                }

                // 平地比例 is set before gridAfterEdit runs, because that method saves this cell for
                // the terrain table.
                dxTable.SetData(e.Row, dxTable.Cols["平地比例"].SafeIndex, val);
                // Saves the edited cell and 平地比例 through the shared handler.
                gridAfterEdit(dxTable, e);

                // Row 0 holds the column headers; only ratio or coefficient columns trigger the
                // total recalculation.
                if ((dxTable.GetData(0, e.Col)).ToString().Contains("比例") || (dxTable.GetData(0, e.Col)).ToString().Contains("系数"))
                {
                    // An edit on the first data row passes the edited value and the new flat ratio
                    // to SetValues.
                    if (dxTable.Row == dxTable.Rows.Fixed)
                    {
                        int intPF = dxTable.ColSel;
                        string strPF = (dxTable.GetData(dxTable.Row, dxTable.Col)).ToString();
                        SetValues(dxTable, intPF, strPF);
                        SetValues(dxTable, dxTable.Cols["平地比例"].SafeIndex, Convert.ToString(val));
                    }

                    string strColName, strItemName, strSql, strID, StrrowflagSx;
                    StrrowflagSx = "";

                    double JiShu = 0, JiShu1 = 0, JiShu2 = 0, JiShu3 = 0, JiShu4 = 0, JiShu5 = 0, JiShu6 = 0, JiShu7 = 0, JiShu8 = 0;
                    DataTable selectTableDt = new DataTable();
                    DataTable dt = new DataTable();
                    List<string> lst = new List<string>();
                    // Loads every terrain record for this project once; each grid row is then
                    // matched to its record by the id in its last column.
                    strSql = "select * from tbl工程综合地形增加系数 where  xmid=" + xmid + " and gcid=" + gcid;
                    Common.m_lngGetDataBySQL(System.Convert.ToByte(base.Tag), strSql, out dt);
                    DataView dataview = dt.DefaultView;

                    for (int i = dxTable.Rows.Fixed; i < dxTable.Rows.Count; i++)
                    {
                        strID = (dxTable.GetData(i, (dxTable.Cols.Count) - 1)).ToString();
                        dataview.RowFilter = " id=" + strID;
                        selectTableDt = dataview.ToTable();
                        if (selectTableDt.Rows.Count > 0)
                        {
                            DataRow dr = selectTableDt.Rows[0];
                            // Scans columns left to right and stops at the first header containing
                            // 系数, so only ratio columns before it are used.
                            for (int j = dxTable.Cols.Fixed; j < dxTable.Cols.Count; j++)
                            {
                                strColName = (dxTable.GetData(0, j)).ToString();
                                strItemName = (dxTable.GetData(dxTable.Rows.Fixed - 1, j)).ToString();

                                if (strColName.Contains("系数"))
                                    break;
                                else if (strColName.Contains("比例") && !strItemName.Contains("平地"))
                                {
                                    if (!strItemName.Contains("系数"))
                                    {
                                        // Drops the last two characters of a caption to get the
                                        // base field name, so 丘陵比例 reads fields 丘陵 and 丘陵比例 and
                                        // writes 丘陵合计.
                                        strItemName = strItemName.Substring(0, strItemName.Length - 2);
                                    }
                                    double.TryParse(dr[strItemName].ToString(), out JiShu);
                                    double.TryParse(dr[strItemName + "比例"].ToString(), out JiShu1);

                                    dr.BeginEdit();
                                    // Example: coefficient 1.2 and ratio 30 give 1.2 × 30 / 100 =
                                    // 0.36. This result changes only the loaded DataRow, not the
                                    // database.
                                    dr[strItemName + "合计"] = JiShu * JiShu1 / 100;
                                    dr.EndEdit();
                                }
                            }
                            double.TryParse(dr["丘陵合计"].ToString(), out JiShu2);
                            double.TryParse(dr["一般山地合计"].ToString(), out JiShu3);
                            double.TryParse(dr["高山大岭合计"].ToString(), out JiShu4);
                            double.TryParse(dr["峻岭合计"].ToString(), out JiShu5);
                            double.TryParse(dr["泥沼合计"].ToString(), out JiShu6);
                            double.TryParse(dr["河网合计"].ToString(), out JiShu7);
                            double.TryParse(dr["沙漠合计"].ToString(), out JiShu8);

                            // The row total is the sum of the seven weighted terrain values; 平地
                            // does not add to it.
                            double personTotalNum = JiShu2 + JiShu3 + JiShu4 + JiShu5 + JiShu6 + JiShu7 + JiShu8;

                            if (StrrowflagSx == "1")
                            {
                                personTotalNum = personTotalNum + JiShu8;
                            }
                            dr.BeginEdit();
                            dr["合计"] = personTotalNum;
                            dr.EndEdit();

                            // Saves the total into the field whose name is in row 2 of the 合计
                            // column, matched by row id and project.
                            lst.Add("  update tbl工程综合地形增加系数 set " + (dxTable.GetData(2, dxTable.Cols["合计"].SafeIndex)).ToString() + "=" +
                                personTotalNum.ToString() + " where id=" + (dxTable.GetData(i, (dxTable.Cols.Count) - 1)).ToString() + " and xmid=" + xmid + " and gcid=" + gcid);


                            dxTable.SetData(i, "合计", personTotalNum);

                            // The same total becomes the xs coefficient in Cost_tj_gcf for the
                            // matching terrain name.
                            strSql = "update  Cost_tj_gcf set xs= " + personTotalNum + " where tz='" + EscapeSqlText(dr["名称"].ToString()) + "' and xmid=" + xmid + " and gcid=" + gcid;
                            lst.Add(strSql);
                        }
                    }
                    // All row totals and coefficients are written in one batch after the loop.
                    if (lst.Count > 0)
                        Common.m_lngEditDataBySQLArr(System.Convert.ToByte(base.Tag), lst.ToArray());
                }
            }
            catch (Exception er)
            {
                // Errors in this handler are not shown to the user; message and stack trace appear
                // only with a debugger attached.
                if (Debugger.IsAttached)
                    MessageBox.Show(er.StackTrace, er.Message);
            }
        }

    }
}
