/*
 * Refreshes the estimate form's detail area whenever a row of a tree grid of estimate items is
 * selected. m_mthSelectChange reads the row's level code (delb) and its id, and sets the shared
 * Common.pid. It then decides which detail tabs are visible and fills their grids and text boxes
 * from the cost_tj_* tables. Rows with delb 4 or 7 get the Qd tabs; rows with delb 5, 6, 8 or 9
 * get the Zm tabs, the fee grid and the quota description; any other row gets dtpZmFyb. For every
 * row outside 5, 6, 8 and 9, fee amounts summed over the selected subtree are also written into
 * gridFyb. The two tab handlers redraw gridJz/gridJzTjb and gridAz/gridAzTjb through
 * m_mthShowByTree with the newly selected tab index.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections;
using C1.Win.C1FlexGrid;
using System.Data;
using LibComputeTJB;

namespace NorlaLin
{
    public partial class frmCost_fbfx : PublicInterface, PublicInterfaceTjb, PublicInterfaceDkJc, PublicInterfaceQdTransGs, InterfaceDrfl
    {
        /// <summary>
        /// Everything is read from the grid's current row. The delb column must parse as an integer
        /// and the id sits in the last column. Fixed header rows, rows with a null delb and rows
        /// with an empty id leave the form unchanged, except that this.delb is already updated
        /// before the empty-id check.
        /// </summary>
        public void m_mthSelectChange(C1.Win.C1FlexGrid.C1FlexGrid grid)
        {
            if (grid.Row < grid.Rows.Fixed) return;
            if (grid.GetData(grid.Row, "delb") == null) return;

            string delb = grid.GetData(grid.Row, "delb").ToString();

            this.delb = int.Parse(delb);
            string strid = grid.GetData(grid.Row, grid.Cols.Count-1).ToString();
            if (strid == "") return;

            // Common.pid is the row's own id when delb is below 4, and the row's pid column when
            // delb is 4 or more. For example, a delb 5 row with id 120 and pid 80 sets Common.pid
            // to 80.
            Common.pid = int.Parse(delb) < 4 ? Convert.ToInt32(strid) : Convert.ToInt32(grid.GetData(grid.Row, "pid").ToString());

            // The tab that was selected before this change is kept so that the branches below can
            // keep it or swap it for an equivalent.
            string strSelTabName = dtZm.SelectedTab == null ? "" : dtZm.SelectedTab.Name;
            
            DataTable dt = null;

            Common.m_lngGetDataBySQL(this.m_bytDbIndex, "select factor,jbdw,dw from cost_tj_tjb where id = '" + strid + "'", out dt);
            // When both factor and dw are non-empty, the quantity caption becomes a per-unit
            // label; for example, dw "m3" gives "每m3用量". The boat-trip unit is used as is because
            // it already begins with 每. If either value is empty the caption is 数量, and if no row
            // is found the caption keeps its previous text.
            if (dt.Rows.Count > 0)
            {
                string factor = dt.Rows[0]["factor"].ToString();
                string dw = dt.Rows[0]["dw"].ToString();
                if (factor.Length>0 && dw.Length>0) 
                {
                    if (dt.Rows[0]["dw"].ToString() == "每船往返100km")
                    {
                        this.gridGlj.Cols["sl"].Caption = "每船往返100km用量";
                    }
                    else
                    {
                        this.gridGlj.Cols["sl"].Caption = "每" + dw + "用量";
                    }
                }
                else
                    this.gridGlj.Cols["sl"].Caption = "数量";
            
            }                

            // Only delb 5 and 6 rows offer cmsGlj on gridGlj; for every other row the menu is
            // detached.
            if (delb == "6" || delb == "5")
            {
                gridGlj.ContextMenuStrip = cmsGlj;
            }
            else
            {
                gridGlj.ContextMenuStrip = null;
            }


            // Rows with delb 4 or 7 show the Qd tabs and hide the Zm tabs. dtpZmfy is made visible
            // only when Common.m_strJjfs is "0"; otherwise its visibility is left as it was.
            if (delb == "4" || delb == "7")
            {
                if (Common.m_strJjfs == "0")
                {
                    dtpZmfy.TabVisible = true;
                }
                this.dtpXmtz.TabVisible = delb == "4" ? true : false;
                this.dtpQdglj.TabVisible = true;
                this.dtpQdgcl.TabVisible = true;
                this.dtpZmglj.TabVisible = false;
                this.dtpZmgcl.TabVisible = false;
                this.dtpDesm.TabVisible = false;
                this.dtpZmzjf.TabVisible = false;
                // Tab handling for list-level rows: a quota-level tab that was selected is swapped
                // for its list-level equivalent. Any other tab not valid here falls back to
                // dtpQdglj.
                if (strSelTabName == "dtpZmglj")
                {
                    this.dtZm.SelectedTab = dtpQdglj;
                }
                else if (strSelTabName == "dtpZmgcl")
                {
                    this.dtZm.SelectedTab = dtpQdgcl;
                }
                else if (strSelTabName != "dtpQdglj" && strSelTabName != "dtpQdgcl" && strSelTabName != "dtpZmfy" && strSelTabName != "dtpXmtz")
                {
                    dtZm.SelectedTab = this.dtpQdglj;
                }
                // Truncating each grid to its fixed rows empties it before the reload, so rows of
                // the previously selected item do not remain.
                gridQdglj.Rows.Count = gridQdglj.Rows.Fixed;
                string strQdglj = "";
                // delb 4 collects the resources of the row's children and grandchildren; delb 7
                // collects only those of its direct children.
                if (delb == "4")
                {
                    strQdglj = " tjbid in (select id from Cost_tj_tjb where pid in (select id from Cost_tj_tjb where pid = '" + strid + "')) or tjbid in (select id from Cost_tj_tjb where pid = '" + strid + "')";
                }
                else if (delb == "7")
                {
                    strQdglj = " tjbid in (select id from Cost_tj_tjb where pid = '" + strid + "') ";

                }

                // Resources are grouped per cjid and price set, and their quantities are summed.
                // Each amount is rounded twice: sl*xs to 3 decimals, then that result times the
                // unit price to 2 decimals. Each rounding adds 0.00000001 first, so values meant
                // to end in 5 are not pushed down by floating-point error. Example: sl 1.5 and xs
                // 1 give 1.5; with dedj 2.005 that is 3.0075, which rounds to 3.01.
                strQdglj = "select cjid,'' flag,mc,xhgg,dw,sum(sl) sl,xs,dedj,scdj,nbdj,sum(round(round(sl*xs+0.00000001,3)*dedj+0.00000001,2)) dehj,sum(round(round(sl*xs+0.00000001,3)*scdj+0.00000001,2)) schj,sum(round(round(sl*xs+0.00000001,3)*nbdj+0.00000001,2)) nbhj,ggftype,'' bz,cjlb,iszdj,cjlb ||'0' as ico,0 sortid,'0' id from Cost_tj_hlb  where " + strQdglj + " group by Cjid,mc,xhgg,dw,xs,dedj,scdj,nbdj,GGFTYPE,Cjlb,iszdj,cjlb order by sortid";



                go.m_mthLoadGridData(m_bytDbIndex, this.gridQdglj, strQdglj, 10, 0);
                gridQdgcl.Rows.Count = gridQdgcl.Rows.Fixed;
                go.m_mthLoadGridData(m_bytDbIndex, this.gridQdgcl, "tjbid = " + strid, 0, 0);

                // Only delb 4 rows have the Xmtz tab. Its grid is reloaded, and the two text boxes
                // take the row's xmtz and gcnr fields, with strtz reused for both reads.
                if (delb == "4")
                {
                    go.m_mthLoadGridData(m_bytDbIndex, this.gridXmtz, "tjbid = '" + strid + "'", 0, 0);

                    string strtz = "";
                    Common.m_lngGetStringBySQL(m_bytDbIndex, "select xmtz from cost_tj_tjb where id = '" + strid + "'", ref strtz);
                    txtXmtz.Text = strtz;

                    Common.m_lngGetStringBySQL(m_bytDbIndex, "select gcnr from cost_tj_tjb where id = '" + strid + "'", ref strtz);
                    txtGcnr.Text = strtz;
                }

            }
            else if (delb == "5" || delb == "6" || delb == "8" || delb == "9")
            {

                // delb 5, 6, 8 and 9 rows swap the tab sets, hiding the Qd tabs and dtpZmFyb and
                // showing the Zm tabs, dtpDesm and dtpZmzjf. They also attach cmsGcl to gridGcl.
                if (Common.m_strJjfs == "0")
                {
                    dtpZmfy.TabVisible = true;
                }
                this.dtpXmtz.TabVisible = false;
                gridGcl.ContextMenuStrip = cmsGcl;
                this.dtpZmglj.TabVisible = true;
                this.dtpZmgcl.TabVisible = true;
                this.dtpQdglj.TabVisible = false;
                this.dtpQdgcl.TabVisible = false;
                this.dtpDesm.TabVisible = true;
                this.dtpZmzjf.TabVisible = true;

                this.dtpZmFyb.TabVisible = false;

                txtDesm.Clear();
                // A selected Qd tab is swapped for its Zm counterpart. Any other tab that is not
                // valid here falls back to dtpZmglj, mirroring the handling in the delb 4/7
                // branch.
                if (strSelTabName == "dtpQdglj")
                {
                    this.dtZm.SelectedTab = dtpZmglj;
                }
                else if (strSelTabName == "dtpQdgcl")
                {
                    this.dtZm.SelectedTab = dtpZmgcl;
                }
                else if (strSelTabName != "dtpZmglj" && strSelTabName != "dtpZmgcl" && strSelTabName != "dtpZmfy" && strSelTabName != "dtpDesm")
                {
                    dtZm.SelectedTab = this.dtpZmglj;
                }

                // Only delb 6 rows have the Zmzjf tab. For delb 5, 8 and 9 it is hidden again
                // right after being shown above.
                if (delb == "6")
                {
                    gridZjf.Rows.Count = gridZjf.Rows.Fixed;
                    go.m_mthLoadGridData(m_bytDbIndex, this.gridZjf, "tjbid = " + strid + " order by sortid", 0, 0);
                }
                else
                {
                    this.dtpZmzjf.TabVisible = false;
                }

                gridGlj.Rows.Count = gridGlj.Rows.Fixed;
                go.m_mthLoadGridData(m_bytDbIndex, this.gridGlj, "tjbid = " + strid + " order by sortid", 0, 0);
                gridGcl.Rows.Count = gridGcl.Rows.Fixed;
                go.m_mthLoadGridData(m_bytDbIndex, this.gridGcl, "tjbid = " + strid, 0, 0);


                // Inside this branch delb is always 5, 6, 8 or 9, so this block always runs. The
                // fee grid is filled in one of two ways depending on Common.m_strJjfs.
                if (delb == "5" || delb == "6" || delb == "7" || delb == "8" || delb == "9")
                {
                    dt = null;
                    if (Common.m_strJjfs == "0")
                    {
                        gridFee.Rows.Count = gridFee.Rows.Fixed;
                        gridFee.Tree.Column = 1;
                        gridFee.Tree.Style = TreeStyleFlags.Simple;
                        string strSql = "";
                        // An empty fyid falls back to fee list "1". The cell must not hold null,
                        // or ToString throws.
                        string fyid = grid.GetData(grid.Row, "fyid").ToString();
                        if (fyid == "")
                        {
                            fyid = "1";
                        }
                        //费用类别
                        DataTable gridBLDT = null;
                        // The fee categories of that fee list are read in layerid order. dej, scj
                        // and nbj are selected as 0.0 so that the loop below can fill them from
                        // the row's cost_tj_tjbls amounts, matched on sortid = fybbl.
                        strSql = "select  a.sortid,bl,mc,qfjs,gssm,fl,0.0 dej,0.0 scj,0.0 nbj,a.code,layerid,a.nid from Cost_tj_fyb a " +
                            "left join Cost_tj_fylist b on b.id = a.fyid\r\n" +
                            "where b.tid = '" + fyid + "' and a.xmid = '" + this.xmid + "' and a.gcid = '" + gcid + "' order by layerid";

                        Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out gridBLDT);

                        strSql = "select fybbl,dej,scj,nbj from cost_tj_tjbls where tjbid = '" + strid + "' order by fybbl ";
                        

                        //数量单价
                        DataTable tjbslTable = null;
                        Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out tjbslTable);

                        DataRow drBlRow = null;
                        DataRow drTjbRow = null;
                        int rowId = 0;
                        // The grid is sized once to one row per fee category. A category with no
                        // matching amount row keeps its 0.0 values.
                        gridFee.Rows.Count = gridFee.Rows.Fixed + gridBLDT.Rows.Count; //开始添加
                        for (int i = 0; i < gridBLDT.Rows.Count; i++)
                        {
                            drBlRow = gridBLDT.Rows[i];//费用类别
                            // The first tjbls row whose fybbl equals the category's sortid
                            // supplies the three amounts; the break means any later duplicates are
                            // ignored.
                            for (int j = 0; j < tjbslTable.Rows.Count; j++)
                            {
                                drTjbRow = tjbslTable.Rows[j];//数量
                                if (drBlRow["sortid"].ToString() == drTjbRow["fybbl"].ToString())
                                {
                                    drBlRow["dej"] = drTjbRow["dej"];//单价
                                    drBlRow["scj"] = drTjbRow["scj"];
                                    drBlRow["nbj"] = drTjbRow["nbj"];
                                    break;
                                }
                            }
                            rowId = gridFee.Rows.Fixed + i;
                            // Column 0 receives a 1-based sequence number.
                            gridFee.SetData(rowId, 0, i + 1);
                            gridFee.SetData(rowId, "fybbl", drBlRow["bl"]);
                            gridFee.SetData(rowId, "mc", drBlRow["mc"]);
                            gridFee.SetData(rowId, "qfjs", drBlRow["qfjs"]);
                            gridFee.SetData(rowId, "gssm", drBlRow["gssm"]);
                            gridFee.SetData(rowId, "fl", drBlRow["fl"]);
                            gridFee.SetData(rowId, "dej", drBlRow["dej"]);
                            gridFee.SetData(rowId, "scj", drBlRow["scj"]);
                            gridFee.SetData(rowId, "nbj", drBlRow["nbj"]);
                            gridFee.SetData(rowId, "code", drBlRow["code"]);
                            gridFee.SetData(rowId, "layerid", drBlRow["layerid"]);
                            gridFee.Rows[rowId].IsNode = true;// 费用类别树形展开
                            // Tree depth comes from the length of the text in the third-from-last
                            // column, at three characters per level. A 6-character value gives
                            // 6/3-1 = level 1, and a 3-character value gives level 0.
                            gridFee.Rows[rowId].Node.Level = gridFee[rowId, gridFee.Cols.Count - 3].ToString().Length / 3 - 1; // 树形层级控制
                        }
                    }
                    else 
                    {
                        System.Collections.ArrayList arrTSql = new System.Collections.ArrayList();
                        // When m_strJjfs is not "0", gridFee is loaded through go with an lb
                        // filter, limited to this xmid and gcid. The filter is lb = -1 for delb 5,
                        // 6 and 8, and lb = 9 for delb 9.
                        if (delb == "5" || delb == "6" || delb == "8")
                        {

                            go.m_mthLoadGridData(this.m_bytDbIndex, this.gridFee, "lb = -1 and xmid = '" + this.xmid + "' and gcid = '" + this.gcid + "'", 0, 1);



                        }
                        else if (delb == "9")
                        {
                            go.m_mthLoadGridData(this.m_bytDbIndex, this.gridFee, "lb = 9 and xmid = '" + this.xmid + "' and gcid = '" + this.gcid + "'", 0, 1);
                        }

                        if (arrTSql.Count > 0)
                        {
                            Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])arrTSql.ToArray(typeof(string)));
                        }

                        if (dt != null && dt.Rows.Count > 0)
                        {
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                for (int j = gridFee.Rows.Fixed; j < gridFee.Rows.Count; j++)
                                {
                                    if (dt.Rows[i]["sortid"].ToString() == gridFee.GetData(j, "fybbl").ToString())
                                    {
                                        gridFee.SetData(j, "dej", dt.Rows[i]["je"].ToString());
                                        gridFee.SetData(j, "scj", dt.Rows[i]["scje"].ToString());
                                        gridFee.SetData(j, "nbj", dt.Rows[i]["nbje"].ToString());
                                        break;
                                    }
                                }
                            }
                            dt.Dispose();
                        }
                    }

                    // The quota description is built next. cost_tj_tjb supplies the row's zmid and
                    // zykid, and the text is looked up only when both are present and zykid is not
                    // "13".
                    try
                    {
                        txtDesm.Clear();

                        string zykid = "";
                        string zmid = "";
                        Common.m_lngGetStringBySQL(m_bytDbIndex, "select zmid from cost_tj_tjb where id = '" + strid + "'", ref zmid);
                        Common.m_lngGetStringBySQL(m_bytDbIndex, "select zykid from cost_tj_tjb where id = '" + strid + "'", ref zykid);
                        if (zykid.Length > 0 && zmid.Length > 0 && zykid != "13")
                        {
                            // Database slot 21 is temporarily pointed at the library's file, and
                            // its old path is saved in strOldDePath. The library path is read from
                            // Cost_zy_list: through slot 5 by zykid and code 'dek' when intDbType
                            // is 0, or through slot 21 by nid when it is 1.
                            strOldDePath = LibComputeTJB.Common.strDBPath[21];
                            if (Common.intDbType == 0)
                            {
                                Common.m_lngGetStringBySQL(5, "select path from Cost_zy_list where type = 0 and zykid = '" + zykid + "' and code='dek'", ref strNewPath);
                            }
                            else if (Common.intDbType == 1)
                            {
                                Common.m_lngGetStringBySQL(21, "select path from Cost_zy_list where type = 0 and nid = '" + zykid + "'", ref strNewPath);
                            }

                            // The slot is changed only when its current path does not already end
                            // with the stored path. The stored path is prefixed with
                            // NormalFunction.m_strDBPath before replacing slot 21.
                            if (strNewPath.Length > 0 && !strOldDePath.EndsWith(strNewPath))
                            {
                                strNewPath = LibComputeTJB.NormalFunction.m_strDBPath + strNewPath;
                                LibComputeTJB.Common.strDBPath[21] = strNewPath;

                            }

                            // The inner select is compared with =, so it must yield a single nrid.
                            // When intDbType is 1 it is further narrowed by zykid =
                            // Common.strDEID.
                            string ssql = "select nr,fz,kwnr from cost_zy_depag where nrid = (select nrid from cost_zy_deb where zmid = '" + zmid + "')";
                            if (Common.intDbType == 1)
                            {
                                ssql = "select nr,fz,kwnr from cost_zy_depag where nrid = (select nrid from cost_zy_deb where zmid = '" + zmid + "' and zykid = '" + LibComputeTJB.Common.strDEID + "')";
                            }
                            Common.m_lngGetDataBySQL(21, ssql, out dtNr);
                    
                            if (dtNr != null)
                            {
                                if (dtNr.Rows.Count > 0)
                                {
                                    // The text is built from nr, fz and kwnr, each trimmed and
                                    // skipped when empty. nr gets a line break after every
                                    // full-width colon, full-width period and space, so "A：B。"
                                    // becomes the lines "A：", "B。" and an empty line.
                                    string strNr = "";
                                    if (dtNr.Rows[0]["nr"].ToString().Trim().Length > 0)
                                    {
                                        strNr = dtNr.Rows[0]["nr"].ToString().Trim() + "\r\n";
                                        strNr = strNr.Replace("：", "：\r\n").Replace("。", "。\r\n").Replace(" ", "\r\n");
                                    }
                                    if (dtNr.Rows[0]["fz"].ToString().Trim().Length > 0)
                                    {
                                        strNr = strNr + dtNr.Rows[0]["fz"].ToString().Trim() + "\r\n";
                                    }
                                    if (dtNr.Rows[0]["kwnr"].ToString().Trim().Length > 0)
                                    {
                                        strNr = strNr + dtNr.Rows[0]["kwnr"].ToString().Trim() + "\r\n";
                                    }


                                    if (strNr.Length > 0)
                                    {
                                        txtDesm.Text = strNr;
                                    }
                                }
                            }

                        }

                    }
                    catch (Exception e)
                    {
                        // Errors in the description lookup are shown only when a debugger is
                        // attached and are otherwise ignored, so the rest of the selection still
                        // completes.
                        if (Debugger.IsAttached)
                            MessageBox.Show(e.StackTrace,e.Message);
                      
                    }
                    finally
                    {
                        // Runs even after an exception. Slot 21 is restored whenever a path was
                        // saved and does not end with the library path. strOldDePath is then
                        // cleared so that a later call does not restore a stale value.
                        if (strOldDePath.Length > 0 && !strOldDePath.EndsWith(strNewPath))
                        {
                            LibComputeTJB.Common.strDBPath[21] = strOldDePath;
                            strOldDePath = "";
                        }

                    }
                }
            }
            else
            {

                // Any other delb hides the Qd and Zm detail tabs except dtpZmglj and shows
                // dtpZmFyb. dtpZmglj is selected first, but dtpZmFyb is the tab left selected.
                if (Common.m_strJjfs == "0")
                {
                    dtpZmfy.TabVisible = false;
                }
                this.dtpXmtz.TabVisible = false;
                gridGlj.ContextMenuStrip = null;
                gridGcl.ContextMenuStrip = null;
                this.dtpQdglj.TabVisible = false;
                this.dtpQdgcl.TabVisible = false;
                this.dtpZmglj.TabVisible = true;
                this.dtpZmgcl.TabVisible = false;
                dtZm.SelectedTab = this.dtpZmglj;
                this.dtpDesm.TabVisible = false;
                this.dtpZmzjf.TabVisible = false;
                this.dtpZmFyb.TabVisible = true;
                
                dtZm.SelectedTab = this.dtpZmFyb;

            }

            // For every row except delb 5, 6, 8 and 9, which were filled above, gridFee is
            // emptied. It is rebuilt as a total over the row's descendants only when
            // Common.m_strJsfs is "1".
            if (delb != "5" && delb != "6" && delb != "8" && delb != "9")
            {
                gridFee.Rows.Count = gridFee.Rows.Fixed;
                DataTable dtFee = null;
                if (Common.m_strJsfs == "1")
                {
                    string strSql = "";
                    string fyid = grid.GetData(grid.Row, "fyid").ToString();
                    if (fyid == "")
                    {
                        fyid = "1";
                    }
                    //费用类别
                    strSql = "select  a.bl,a.sortid,mc,qfjs,gssm,fl,0.0 dej,0.0 scj,0.0 nbj,a.code,layerid,a.nid from Cost_tj_fyb a \r\n" +
                        "left join Cost_tj_fylist b on b.id = a.fyid\r\n" +
                        "where b.tid = '" + fyid + "' and a.xmid = '" + this.xmid + "' and a.gcid = '" + gcid + "' order by layerid";
                    Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dtFee);

                    //下级各层清单的汇总金额
                    strSql = "select id from cost_tj_tjb where pid = " + strid + "\r\n" +
                        "union all \r\n" +
                        "select id from cost_tj_tjb where pid in (select id from cost_tj_tjb where pid = " + strid + ")\r\n" +
                        "union all\r\n" +
                        "select id from cost_tj_tjb where pid in (select id from cost_tj_tjb where pid in (select id from cost_tj_tjb where pid = " + strid + "))\r\n" +
                        "union all\r\n" +
                        "select id from cost_tj_tjb where pid in (select id from cost_tj_tjb where pid in (select id from cost_tj_tjb where pid in (select id from cost_tj_tjb where pid = " + strid + ")))\r\n" +
                        "union all\r\n" +
                        "select id from cost_tj_tjb where pid in (select id from cost_tj_tjb where pid in (select id from cost_tj_tjb where pid in (select id from cost_tj_tjb where pid in (select id from cost_tj_tjb where pid = " + strid + "))))";
                    // The inner union lists ids one to five levels below the row, so descendants
                    // deeper than that are not counted. Their cost_tj_tjbls amounts for this gcid
                    // are summed per fybbl, with ifnull turning empty sums into 0.0. The sums are
                    // then matched to the fee categories by sortid, as in the quota branch.
                    strSql = "select fybbl,ifnull(sum(dej),0.0) dej,ifnull(sum(scj),0.0) scj,ifnull(sum(nbj),0.0) nbj from cost_tj_tjbls where tjbid in ( " + strSql + ") and gcid = '" + gcid + "' group by fybbl order by fybbl ";
                    DataTable dtTjbls = null;
                    Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dtTjbls);

                    DataRow drFeeRow = null;
                    DataRow drTjblsRow = null;
                    int feeRow = 0;
                    gridFee.Rows.Count = gridFee.Rows.Fixed + dtFee.Rows.Count;
                    gridFee.Tree.Column = 1;
                    for (int i = 0; i < dtFee.Rows.Count; i++)
                    {
                        drFeeRow = dtFee.Rows[i];
                        for (int j = 0; j < dtTjbls.Rows.Count; j++)
                        {
                            drTjblsRow = dtTjbls.Rows[j];
                            if (drFeeRow["sortid"].ToString() == drTjblsRow["fybbl"].ToString())
                            {
                                drFeeRow["dej"] = drTjblsRow["dej"];
                                drFeeRow["scj"] = drTjblsRow["scj"];
                                drFeeRow["nbj"] = drTjblsRow["nbj"];
                                break;
                            }
                        }
                        feeRow = gridFee.Rows.Fixed + i;
                        gridFee.SetData(feeRow, 0, i + 1);
                        gridFee.SetData(feeRow, "fybbl", drFeeRow["bl"]);
                        gridFee.SetData(feeRow, "mc", drFeeRow["mc"]);
                        gridFee.SetData(feeRow, "qfjs", drFeeRow["qfjs"]);
                        gridFee.SetData(feeRow, "gssm", drFeeRow["gssm"]);
                        gridFee.SetData(feeRow, "fl", drFeeRow["fl"]);
                        gridFee.SetData(feeRow, "dej", drFeeRow["dej"]);
                        gridFee.SetData(feeRow, "scj", drFeeRow["scj"]);
                        gridFee.SetData(feeRow, "nbj", drFeeRow["nbj"]);
                        gridFee.SetData(feeRow, "code", drFeeRow["code"]);
                        gridFee.SetData(feeRow, "layerid", drFeeRow["layerid"]);
                        gridFee.Rows[feeRow].IsNode = true;
                        gridFee.Rows[feeRow].Node.Level = gridFee[feeRow, gridFee.Cols.Count - 3].ToString().Length / 3 - 1;
                    }
                }

                gridGlj.Rows.Count = gridGlj.Rows.Fixed;
                // The range from startRow to endRow is meant to cover the selected row and the
                // rows beneath it. endRow is found by walking down the tree from the selected row.
                int startRow = grid.Row;
                int endRow = grid.Row;
                int row = grid.Row;
                int xjRow = grid.Row;
                //目前查找级数上限为20，如果超过了，后续的资源可能计算有误
                for (Int32 l = 1; l <= 20; l++)
                {
                    // A row without a node stops the walk. A row with children moves the walk to
                    // its last child. A childless row moves it to the next row, and the walk stops
                    // once that row passes grid.Selection.r2. Example with a single selected row
                    // 10, whose last child is 14, whose last child is 17: row becomes 14, then 17;
                    // xjRow 18 exceeds r2 (10), so endRow is 17.
                    if (grid.Rows[row].Node == null)
                    {
                        break;
                    }
                    if (grid.Rows[row].Node.Children > 0)
                    {
                        row = grid.Rows[row].Node.LastChild.Row.Index;
                        xjRow = row;
                    }
                    else
                    {
                        //如果没有子节点，先查找那一行的下一行
                        xjRow = xjRow + 1;
                        //如果下一行不存在，退出
                        if (xjRow > grid.Selection.r2)
                        {
                            break;
                        }
                        else
                        {
                            //判断下一行是否有子节点
                            if (grid.Rows[xjRow].Node.Children > 0)
                            {
                                row = grid.Rows[xjRow].Node.LastChild.Row.Index;
                            }
                            else
                            {
                                row = grid.Rows[xjRow].Node.Row.Index;
                            }


                        }
                    }

                }
                endRow = row;
                string strTjbIds = "";
                // Only rows in the range with delb greater than 4 add their id to the
                // comma-separated list. The trailing comma is cut off before the query.
                for (int i = startRow; i <= endRow; i++)
                {
                    int delb1 = int.Parse(grid.GetData(i, grid.Cols["delb"].SafeIndex).ToString());
                    string strid1 = grid.GetData(i, grid.Cols.Count - 1).ToString();
                    if (delb1 > 4)
                    { 
                        strTjbIds = strTjbIds + strid1 + ",";
                    }
                    
                }
                if (strTjbIds != "")
                {
                    strTjbIds = strTjbIds.Substring(0, strTjbIds.Length - 1);
                    // Amounts from Cost_tj_fyb_view are summed per sortid for fee list
                    // intGridFocused + 1; for example, intGridFocused 1 queries fyid 2.
                    string strSql = "select sortid,sum(dej) dej,sum(scj) scj from Cost_tj_fyb_view " +
                              "where fyid=" + (intGridFocused + 1) + " and xmid=" + xmid +
                              " and gcid=" + gcid + " and tjbid in(" + strTjbIds + ") " + 
                              " group by sortid order by sortid";
                    DataTable griddt = null;
                    Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out griddt);
                    // Results are written by position, not by sortid: the i-th result goes to
                    // gridFyb row i + 3, and only into the scje column. Rows beyond the result
                    // count keep their current scje values.
                    for (int i = 0; i < griddt.Rows.Count; i++)
                    {
                        gridFyb.SetData(i + 3, gridFyb.Cols["scje"].SafeIndex, griddt.Rows[i]["scj"].ToString());
                    }
                    // When the query returns nothing, or when no row in the range qualified, every
                    // scje cell below the fixed rows is blanked.
                    if (griddt.Rows.Count == 0)
                    {
                        for (int i = gridFyb.Rows.Fixed; i < gridFyb.Rows.Count; i++)
                        {
                            gridFyb.SetData(i, gridFyb.Cols["scje"].SafeIndex, "");
                        }
                    }
                }
                else
                {
                    for (int i = gridFyb.Rows.Fixed; i < gridFyb.Rows.Count; i++)
                    {
                        gridFyb.SetData(i, gridFyb.Cols["scje"].SafeIndex, "");
                    }
                    
                }

            }
        }

        void dtJz_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Redraws gridJz and gridJzTjb through m_mthShowByTree for the newly selected tab
            // index.
            m_mthShowByTree(dtJz.SelectedIndex, gridJz, gridJzTjb);
        }

        void dtAZ_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same as the dtJz handler, but for the dtAZ tabs with gridAz and gridAzTjb.
            m_mthShowByTree(dtAZ.SelectedIndex, gridAz, gridAzTjb);
        }
    }
}
