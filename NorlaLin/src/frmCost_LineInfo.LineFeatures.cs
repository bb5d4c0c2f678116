/*
 * Manages the line-characteristic part of the cost form. It adds and deletes characteristic rows
 * in xltzTable, loads the four detail grids (dxxxTable, blxTable, glTable, kyTable) for the
 * selected characteristic, inserts detail rows and reacts to cell edits. Every detail query and
 * delete filters on CharacterID together with the form's xmid and gcid. Moving the cursor in
 * xltzTable drives loadXltzData, and adding a characteristic reloads the detail grids with the
 * same filter. Each grid's StartEdit stores the cell's prior text in the shared oldValue field,
 * and the zjData edit path compares against it to see whether the soil type really changed.
 */
using System;
using System.Collections;
using System.Resources;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using System.Data;
using C1.Win.C1Ribbon;
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using LibComputeTJB;
using NorlaLin.PublicTools;
using System.Diagnostics;
using grproLib;
namespace NorlaLin
{
    public partial class frmCost_LineInfo : C1RibbonForm,PublicZcInterface,PublicInterface,PublicInterfaceTjb,InterfaceTest
    {

        private void addItem_Click(object sender, System.EventArgs e)
        {
            // dydj starts empty and is filled by reference with the project's voltage level from
            // Cost_tj_gcxx, then written into the new characteristic.
            string dydj="";
            try
            {               
                    // The new row is inserted at the current row of xltzTable with xmid and gcid
                    // preset; the last column of that row holds the record id the update below
                    // targets.
                    go.m_intAddRow(this.xltzTable, this.xltzTable.Row, -1, Convert.ToByte(this.Tag), " xmid = '" + this.xmid + "',gcid = '" + this.gcid + "'");
                    string strID = this.xltzTable.Rows[xltzTable.Row][xltzTable.Cols.Count - 1].ToString();
                    Common.m_lngGetStringBySQL(m_bytDbIndex, "select nr from Cost_tj_gcxx where xmid=" + xmid + " and gcid=" + gcid + " and b1='dydj'", ref dydj);
                    // CharacterID is numbered per xmid and gcid as the current maximum plus one,
                    // so with existing numbers 1 to 4 the new one gets 5, and the first one gets
                    // ifnull(null,0)+1 = 1. Quotes in dydj are doubled so the text stays inside
                    // its SQL literal.
                    string strMaxCharaderid = "update  tbl工程线路特征Ex set CharacterID=(select ifnull(max(CharacterID),0)+1 from tbl工程线路特征Ex  where xmid=" + xmid + " and gcid=" + gcid + "),电压等级='" + dydj.Replace("'", "''") + "' where id=" + strID + "";
                    Common.m_lngEditDataBySQL(Convert.ToByte(this.Tag), strMaxCharaderid);
                    // CharacterID was set by SQL, not in the grid, so the row is shown again
                    // before the next line reads that column from the grid.
                    this.go.m_mthShowRow(Convert.ToByte(this.Tag), this.xltzTable, this.xltzTable.Row.ToString(), "");
                    int id = int.Parse(this.xltzTable.Rows[xltzTable.Row][xltzTable.Cols["CharacterID"].SafeIndex].ToString());
                    // Each detail grid is reloaded for the new CharacterID within this xmid and
                    // gcid, the same filter loadXltzData uses.
                    go.m_mthLoadGridData(m_bytDbIndex, this.dxxxTable, " CharacterID=" + id + "  and xmid=" + xmid + " and gcid=" + gcid + "", 0, 1, false);
                    go.m_mthLoadGridData(m_bytDbIndex, this.blxTable, " CharacterID=" + id + "  and xmid=" + xmid + " and gcid=" + gcid + "", 0, 1, false);
                    go.m_mthLoadGridData(m_bytDbIndex, this.glTable, " CharacterID=" + id + "  and xmid=" + xmid + " and gcid=" + gcid + "", 0, 1, false);
                    go.m_mthLoadGridData(m_bytDbIndex, this.kyTable, " CharacterID=" + id + "  and xmid=" + xmid + " and gcid=" + gcid + "", 0, 1, false);
                // Runs only when every step above succeeded; any exception skips it and only its
                // message text is shown.
                CommonRef.m_fbfx.SetTz();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void deleteItem_Click(object sender, System.EventArgs e)
        {
            // One parameter array per selected row, each holding that row's CharacterID as @id, so
            // the parameterised delete below runs once per row. They are collected before
            // m_intDelRow removes the rows from the grid.
            System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter[]> lstId = new System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter[]>();
            // The loop starts at the first data row even when the selection reaches into the
            // header: with r1 = 0 and three fixed rows it begins at 3.
            for (int i = Math.Max(xltzTable.Selection.r1, xltzTable.Rows.Fixed); i <= xltzTable.Selection.r2; i++)
                lstId.Add(new[] { new System.Data.SQLite.SQLiteParameter("@id", xltzTable.Rows[i][xltzTable.Cols["CharacterID"].SafeIndex]) });
            // Detail rows are deleted only when m_intDelRow returns 1; for any other result no
            // detail rows are touched.
            if (go.m_intDelRow(this.xltzTable, Convert.ToByte(this.Tag), "", 4) == 1)
            {
                // The characteristic's wire, earth-wire, cable and crossing rows go with it.
                foreach (C1FlexGrid grid in new C1FlexGrid[] { dxxxTable, blxTable, glTable, kyTable })
                    Common.m_lngEditDataWithParam(m_bytDbIndex, "delete from " + grid.Tag + " where CharacterID=@id and xmid=" + xmid + " and gcid=" + gcid, lstId);
                // When no data rows are left, the detail grids are reloaded with the filter
                // CharacterID='' instead of a numeric id, since no characteristic remains to
                // select.
                if (this.xltzTable.Rows.Count == this.xltzTable.Rows.Fixed)
                {
                    go.m_mthLoadGridData(m_bytDbIndex, this.dxxxTable, " CharacterID=''", 0, 1, false);
                    go.m_mthLoadGridData(m_bytDbIndex, this.blxTable, " CharacterID=''", 0, 1, false);
                    go.m_mthLoadGridData(m_bytDbIndex, this.glTable, " CharacterID=''", 0, 1, false);
                    go.m_mthLoadGridData(m_bytDbIndex, this.kyTable, " CharacterID=''", 0, 1, false);
                }
            }
        }

        /// <summary>
        /// Moving the cursor in xltzTable reloads the detail grids for the characteristic under it.
        /// </summary>
        private void xltzTable_RowColChange(object sender, System.EventArgs e)
        {
            this.loadXltzData();
        }
        private void loadXltzData()
        {
            try
            {
                // The header is three rows and is reset on every load; a cursor inside the header
                // loads nothing.
                this.xltzTable.Rows.Fixed = 3;
                if (this.xltzTable.Row < this.xltzTable.Rows.Fixed)
                {
                    return;
                }
                // A null or blank CharacterID returns early, leaving the detail grids as they
                // were; only filled text reaches int.Parse, which throws on non-numeric text and
                // lands in the catch.
                if (this.xltzTable.Rows[xltzTable.Row][xltzTable.Cols["CharacterID"].SafeIndex] == null )
                {
                    return;
                }
                if (this.xltzTable.Rows[xltzTable.Row][xltzTable.Cols["CharacterID"].SafeIndex].ToString().Trim() == "")
                {
                    return;
                }
                int id = int.Parse(this.xltzTable.Rows[xltzTable.Row][xltzTable.Cols["CharacterID"].SafeIndex].ToString());
                go.m_mthLoadGridData(m_bytDbIndex, this.dxxxTable, " CharacterID=" + id + "  and xmid=" + xmid + " and gcid=" + gcid + "", 0, 1, false);
                go.m_mthLoadGridData(m_bytDbIndex, this.blxTable, " CharacterID=" + id + "  and xmid=" + xmid + " and gcid=" + gcid + "", 0, 1, false);
                go.m_mthLoadGridData(m_bytDbIndex, this.glTable, " CharacterID=" + id + "  and xmid=" + xmid + " and gcid=" + gcid + "", 0, 1, false);
                go.m_mthLoadGridData(m_bytDbIndex, this.kyTable, " CharacterID=" + id + "  and xmid=" + xmid + " and gcid=" + gcid + "", 0, 1, false);
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void insertZm_Click(object sender, System.EventArgs e)
        {
            // Tab 0 maps to dxxxTable, 1 to blxTable, 2 to glTable and 3 to kyTable; any other tab
            // inserts nothing. The index passed along picks which defaults inserLineInfo writes.
            switch (c1DockingTab2.SelectedIndex)
           {
                case 0:
               inserLineInfo(dxxxTable, 0);
               break;
                case 1:
               inserLineInfo(blxTable, 1);
               break;
                case 2:
               inserLineInfo(glTable,2);
               break;
            case 3:
               inserLineInfo(kyTable, 3);
               break;
        }

        }

        /// <summary>
        /// Inserts a detail row for the current characteristic, presetting xmid, gcid, CharacterID
        /// and tzbid plus per-grid defaults chosen by index, then shows the new row.
        /// </summary>
        private void inserLineInfo(C1FlexGrid grid, int index)
        {
            try
            {
                int intNextID = 0;
                // Without a selected characteristic row there is no CharacterID to attach, so the
                // user is told to add a characteristic first.
                if (this.xltzTable.Row < this.xltzTable.Rows.Fixed)
                {
                    CommonFunction.m_mthShowMsgBox("请先添加特征", Common.VisualStyle);
                    return;
                }
                grid.Rows.Fixed = 3;
                // A cursor inside the header is moved to row 2, the last of the three header rows,
                // before grid.Row is passed to m_intAddRow as the insert position.
                if (grid.Row<grid.Rows.Fixed)
                {
                    grid.Select(2, 0);
                }
                string characterId=this.xltzTable.Rows[xltzTable.Row][xltzTable.Cols["CharacterID"].SafeIndex].ToString();
                // tzbid is the last column of the characteristic row, the same record id
                // addItem_Click updates.
                string tzbid=this.xltzTable.Rows[xltzTable.Row][xltzTable.Cols.Count - 1].ToString();
                // Index 3 gets only the keys; indexes 0, 1 and 2 also set 线长系数 to 1 and take
                // defaults from their columns' combo lists.
                if (index == 3)
                {
                    intNextID = go.m_intAddRow(grid, grid.Row, -1, Convert.ToByte(this.Tag), " xmid = '" + this.xmid + "',gcid = '" + this.gcid + "',CharacterID=" + characterId + ",tzbid=" + tzbid);
                }
                else
                {
                    if (index == 1)
                    {
                        // Each default is the second entry of the column's ComboList split on '|':
                        // a list "X|Y|Z" yields Y. Index 1 defaults subtype, 架线方式 and 线材类型, index
                        // 2 only subtype, index 0 subtype and 架线方式. A list without '|' has no
                        // second entry and throws into the catch below.
                        intNextID = go.m_intAddRow(grid, grid.Row, -1, Convert.ToByte(this.Tag), " xmid = '" + this.xmid + "',gcid = '" + this.gcid + "',CharacterID=" + characterId + ",线长系数=1,tzbid=" + tzbid + ",subtype='"
                   + grid.Cols["subtype"].ComboList.ToString().Split('|')[1] + "',架线方式='"
                                    + grid.Cols["架线方式"].ComboList.ToString().Split('|')[1] + "',线材类型='"
                                    + grid.Cols["线材类型"].ComboList.ToString().Split('|')[1] + "'");
                    }
                    if (index == 2)
                    {
                        intNextID = go.m_intAddRow(grid, grid.Row, -1, Convert.ToByte(this.Tag), " xmid = '" + this.xmid + "',gcid = '" + this.gcid + "',CharacterID=" + characterId + ",线长系数=1,tzbid=" + tzbid + ",subtype='"
                    + grid.Cols["subtype"].ComboList.ToString().Split('|')[1] + "'");
                    }
                    if (index == 0)
                    {
                        intNextID = go.m_intAddRow(grid, grid.Row, -1, Convert.ToByte(this.Tag), " xmid = '" + this.xmid + "',gcid = '" + this.gcid + "',CharacterID=" + characterId + ",线长系数=1,tzbid=" + tzbid + ",subtype='"
                     + grid.Cols["subtype"].ComboList.ToString().Split('|')[1] + "',架线方式='"
                                    + grid.Cols["架线方式"].ComboList.ToString().Split('|')[1] + "'");
                    }
                 }
              
                // A zero from m_intAddRow skips showing the row.
                if (intNextID != 0)
                {
                    go.m_mthShowRow(Convert.ToByte(this.Tag), grid, intNextID.ToString(), "");
                }
            }
            catch (Exception ex)
            {
                // Errors are reported only while a debugger is attached; otherwise the insert ends
                // without any message.
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }

        /// <summary>
        /// Runs the shared after-edit handling first, then recomputes quantities: through jstfgcl
        /// for table gcl装配式基础, and through GetLoadgs and JsTfgcl for any row with an earthwork
        /// formula. Editing 土质类型 either opens the soil-proportion dialog or rewrites the row's
        /// proportions so the chosen type is 100.
        /// </summary>
        private void zjData_AfterEdit(object sender, RowColEventArgs e)
        {
            gridAfterEdit(zjData,e);
            
           
                if (zjData.Tag.ToString() == "gcl装配式基础")
                {
                    // The record id comes from the grid's last column and is passed with the table
                    // name stored in zjData.Tag.
                    comtjb.jstfgcl(m_bytDbIndex, zjData.Tag.ToString(), this.zjData.Rows[e.Row][this.zjData.Cols.Count-1].ToString());
                    if (this.zjData.Cols["混凝土量"] != null)
                    {
                        // The row is redisplayed only when the grid has a 混凝土量 column.
                        go.m_mthShowRow(m_bytDbIndex, this.zjData, e.Row.ToString(), this.zjData.Rows[e.Row][zjData.Cols.Count - 1].ToString());
                    }
                }
                //设置工程量
                if (this.zjData.Cols["土方公式"] != null&&this.zjData.Rows[e.Row]["土方公式"].ToString()!="")
                {
                    // GetLoadgs resolves the row's 土方公式 for this record, table, xmid and gcid;
                    // JsTfgcl then gets the result and the row is shown again.
                    string gs = comtjb.GetLoadgs(m_bytDbIndex, this.zjData.Rows[e.Row]["土方公式"].ToString(), this.zjData.Rows[e.Row][this.zjData.Cols.Count - 1].ToString(), this.zjData.Tag.ToString(), xmid, gcid);
                    JsTfgcl(gs);
                    go.m_mthShowRow(m_bytDbIndex, this.zjData, e.Row.ToString(), this.zjData.Rows[e.Row][zjData.Cols.Count - 1].ToString());
                }
                //设置土质比例
                if (this.zjData.Cols["土质类型"] != null)
                {
                    // Choosing this entry opens frmCost_TzBl modally for the row, with results
                    // coming back through GetTzBL on ReturnTzblValue. The handler then returns, so
                    // none of the proportion rewriting below runs.
                    if (this.zjData.Rows[e.Row]["土质类型"].ToString() == "设置土质比例...")
                    {

                        frmCost_TzBl dialog = new frmCost_TzBl();
                        dialog.Tag = this.Tag;
                        dialog.tname = zjData.Tag.ToString();
                        dialog.xmid = xmid;
                        dialog.gcid = gcid;
                        dialog.ShowInTaskbar = false;
                        dialog.VisualStyle = this.VisualStyle;
                        dialog.ReturnTzblValue += new ReturnsTzBlValue(GetTzBL);
                        dialog.strID = this.zjData.Rows[e.Row][this.zjData.Cols.Count - 1].ToString();
                        dialog.ShowDialog();
                        return;
                    }
                    else
                    {
                        // Nothing is rewritten when the text equals oldValue, which
                        // zjData_StartEdit saved for this cell.
                        if (this.zjData.GetData(e.Row, e.Col).ToString() != oldValue)
                        {
                            DataTable dt = null;
                            //设置土质时需要把比例欲清空
                            ArrayList arrSql = new ArrayList();
                            // Only edits to the 土质类型 column itself rewrite the proportions.
                            if (this.zjData.Cols["土质类型"].Index == e.Col)
                            {
                                string strID = this.zjData.Rows[e.Row][this.zjData.Cols.Count - 1].ToString();
                                string tbname = zjData.Tag.ToString().Replace("'", "''");
                                string sql = "select id from tbl土质比例 where stid=" + strID + " and tname='" + tbname + "' and xmid=" + xmid + " and gcid=" + gcid + "  order by sortid";
                                Common.m_lngGetDataBySQL(m_bytDbIndex, sql, out dt);
                                if (dt.Rows.Count > 0)
                                {
                                    // Zeroing all proportions first and then setting the chosen
                                    // type to 100 leaves the chosen type at 100 and all others at
                                    // 0: with A, B and C and B chosen, the result is A 0, B 100, C
                                    // 0. Reversing the two updates would zero the chosen type as
                                    // well.
                                    Common.m_lngEditDataBySQL(m_bytDbIndex, "update tbl土质比例 set sl=0 where stid=" + strID + " and xmid=" + xmid + " and gcid=" + gcid + " and tname='" + tbname + "'");
                                    Common.m_lngEditDataBySQL(m_bytDbIndex, "update tbl土质比例 set sl=100 where stid=" + strID + " and xmid=" + xmid + " and gcid=" + gcid + " and tname='" + tbname + "' and mc='" + this.zjData.GetData(e.Row, e.Col).ToString().Replace("'", "''") + "'");
                                }
                                else
                                {
                                    // When the record has no proportions yet, the template rows
                                    // for Common.strMBID are read from database index 21 in sortid
                                    // order and copied for this record.
                                    sql = "select * from tbl土质比例 where mbid=" + LibComputeTJB.Common.strMBID + " order by sortid";
                                    Common.m_lngGetDataBySQL(21, sql, out dt);
                                    if (dt.Rows.Count > 0)
                                        {
                                            // New ids run upward from the value GetMaxid returns:
                                            // if it returns 10 and the template has three rows,
                                            // they get 10, 11 and 12. The chosen type is written
                                            // with sl 100 and every other type with 0.
                                            int id = Common.GetMaxid("tbl土质比例", "id", Convert.ToInt32(this.Tag));
                                            for (int j = 0; j < dt.Rows.Count; j++)
                                            {
                                                decimal sl = 0;
                                                if (dt.Rows[j]["mc"].ToString() == this.zjData.GetData(e.Row, e.Col).ToString())
                                                {
                                                    sl = 100;
                                                }
                                                sql = "INSERT INTO tbl土质比例 (id,stid,xmid,gcid,glid,mc,sl,layerid,sortid,tname) VALUES (" + id + "," + strID + "," + xmid + "," + gcid + ",'" + dt.Rows[j]["glid"].ToString().Replace("'", "''") + "','" + dt.Rows[j]["mc"].ToString().Replace("'", "''") + "','" + sl.ToString() + "','" + dt.Rows[j]["layerid"].ToString().Replace("'", "''") + "','" + dt.Rows[j]["sortid"].ToString().Replace("'", "''") + "','" + tbname + "')";
                                                arrSql.Add(sql);
                                                id = id + 1;
                                            }
                                        }
                                }
                                if (arrSql.Count > 0)
                                {
                                    // All inserts go to m_lngEditDataBySQLArr as one batch;
                                    // nothing is sent when existing rows were updated instead or
                                    // the template was empty.
                                    Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])arrSql.ToArray(typeof(string)));
                                }
                                //将第一行土质类型复制到比例中
                                if (this.zjData.Cols["土质类型"].Index == e.Col)
                                {
                                    // The chosen type is passed to GetTzBL as "name:100", the same
                                    // callback the dialog uses.
                                    GetTzBL(this.zjData.GetData(e.Row, e.Col).ToString() + ":100");
                                }
                            }
                        }
                    }
                }
            
        }

        /// <summary>
        /// Stores the cell's text before editing; an empty cell leaves oldValue unchanged, whereas
        /// the other StartEdit handlers use Convert.ToString, which turns null into an empty
        /// string.
        /// </summary>
        private void zjData_StartEdit(object sender, RowColEventArgs e)
        {
            if (this.zjData.GetData(e.Row, e.Col) != null)
            {
                oldValue = this.zjData.GetData(e.Row, e.Col).ToString();
            }
        }

        /// <summary>
        /// zjhlb only forwards its edits to gridAfterEdit, with no grid-specific handling after it.
        /// </summary>
        private void zjhlb_AfterEdit(object sender, RowColEventArgs e)
        {
            gridAfterEdit(zjhlb,e);
                      
        }

        private void zjhlb_StartEdit(object sender, RowColEventArgs e)
        {
            // All StartEdit handlers write one shared oldValue field, so it holds the prior text
            // of whichever cell started editing last.
            oldValue = Convert.ToString(this.zjhlb.GetData(e.Row, e.Col));
        }

        private void xltzTable_AfterEdit(object sender, RowColEventArgs e)
        {
            gridAfterEdit(xltzTable, e);
        }

        private void xltzTable_StartEdit(object sender, RowColEventArgs e)
        {
            oldValue = Convert.ToString(this.xltzTable.GetData(e.Row, e.Col));
        }

        /// <summary>
        /// Each detail grid pairs a StartEdit that saves the old text with an AfterEdit that calls
        /// gridAfterEdit, and adds nothing of its own here.
        /// </summary>
        private void dxxxTable_AfterEdit(object sender, RowColEventArgs e)
        {
            gridAfterEdit(dxxxTable, e);
        }

        private void dxxxTable_StartEdit(object sender, RowColEventArgs e)
        {
            oldValue = Convert.ToString(this.dxxxTable.GetData(e.Row, e.Col));
        }

        private void blxTable_AfterEdit(object sender, RowColEventArgs e)
        {
            gridAfterEdit(blxTable, e);
        }

        private void blxTable_StartEdit(object sender, RowColEventArgs e)
        {
            oldValue = Convert.ToString(this.blxTable.GetData(e.Row, e.Col));
        }

        private void glTable_AfterEdit(object sender, RowColEventArgs e)
        {
            gridAfterEdit(glTable, e);
        }

        private void glTable_StartEdit(object sender, RowColEventArgs e)
        {
            oldValue = Convert.ToString(this.glTable.GetData(e.Row, e.Col));
        }

        private void kyTable_AfterEdit(object sender, RowColEventArgs e)
        {
            gridAfterEdit(kyTable, e);
        }

        private void kyTable_StartEdit(object sender, RowColEventArgs e)
        {
            oldValue = Convert.ToString(this.kyTable.GetData(e.Row, e.Col));
        }

    }
}
