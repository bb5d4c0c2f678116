/*
 * Applies a catalogue pick to the selected row of the gridHz summary grid and to the Cost_hz_cjb
 * table, and opens the batch unit-price dialog. fs_ReturnValue acts only for query type 4. It
 * writes the first picked row into the grid cells and into the database row whose id is in the
 * grid's last column. When the pick's category differs from the selected tree node's kind, the
 * user must confirm first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorlaLin.PublicTools;
using C1.Win.C1FlexGrid;
using C1.Win.C1Ribbon;
using LibComputeTJB;
using System.Data;
using log4net;


namespace NorlaLin
{
    public partial class frmCost_prj : C1.Win.C1Ribbon.C1RibbonForm, PublicInterfaceDkJc, PublicInterfaceDRGC, PublicInterfaceHzb, PublicInterfaceQdTransGs, InterfaceXsGl, InterfaceDrfl
    {
        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null stays null, and string concatenation then turns it into an empty
        /// literal ''.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 选择材料设备确定时触发      
        /// </summary>
        /// <param name="strArr">无行号的数据集合</param> 
        public void fs_ReturnValue(string[,] strArr, int intSelectedTabIndex)//设备
        {
            // Only the first picked row (index 0) is used, so strArr needs at least one row and at
            // least 14 columns, since index 13 is read below.
            if (fs.m_intQueryType == 4 && strArr != null && strArr.Length > 0)
            {
                if (tree.SelectedNode.Text == "主材")
                {
                    // Maps picked columns 0,1,2,3,10,4,6,7,9,13 to
                    // cjid,mc,xhgg,dw,sh,subtype,dedj,scdj,weight,materid; column 7 also fills
                    // nbdj. The target id comes from the last grid column of the current row.
                    string sql = "update Cost_hz_cjb set cjid='" + SqlText(strArr[0, 0]) + "',mc='" + SqlText(strArr[0, 1]) + "',xhgg='" + SqlText(strArr[0, 2]) + "',dw='" + SqlText(strArr[0, 3]) + "',sh='" + SqlText(strArr[0, 10]) + "',subtype='" + SqlText(strArr[0, 4]) + "',dedj='"
                         + SqlText(strArr[0, 6]) + "',scdj='" + SqlText(strArr[0, 7]) + "',nbdj='" + SqlText(strArr[0, 7]) + "',weight='" + SqlText(strArr[0, 9]) + "',materid='" + SqlText(strArr[0, 13]) + "' where id=" + gridHz.GetData(gridHz.Row, gridHz.Cols.Count - 1).ToString();
                    // Column 5 holds the picked item's category; an equipment item replacing a
                    // main-material row needs confirmation.
                    if(strArr[0, 5] == "普通设备")
                    {
                        // On cancel the method returns before touching the grid or the database.
                        if (CommonFunction.m_AskMsgBox("是否要用设备替换材料", VisualStyle) == DialogResult.OK)
                        {
                            gridHz.SetData(gridHz.Row, gridHz.Cols["cjid"].SafeIndex, strArr[0, 0]);
                            gridHz.SetData(gridHz.Row, gridHz.Cols["mc"].SafeIndex, strArr[0, 1]);
                            gridHz.SetData(gridHz.Row, gridHz.Cols["xhgg"].SafeIndex, strArr[0, 2]);
                            gridHz.SetData(gridHz.Row, gridHz.Cols["dw"].SafeIndex, strArr[0, 3]);
                            // Fixed column indexes 7, 8 and 11 receive sh, subtype and weight;
                            // nbdj and materid go only to the database.
                            gridHz.SetData(gridHz.Row, 7, strArr[0, 10]);
                            gridHz.SetData(gridHz.Row, 8, strArr[0, 4]);
                            gridHz.SetData(gridHz.Row, gridHz.Cols["dedj"].SafeIndex, strArr[0, 6]);
                            gridHz.SetData(gridHz.Row, gridHz.Cols["scdj"].SafeIndex, strArr[0, 7]);
                            gridHz.SetData(gridHz.Row, 11, strArr[0, 9]);

                            // Tag must convert to a byte, and that value is passed to every
                            // database edit here.
                            Common.m_lngEditDataBySQL(Convert.ToByte(Tag), sql);
                            // Marks the same row as edited with edit=1 after the field update.
                            Common.m_lngEditDataBySQL(Convert.ToByte(Tag), "update Cost_hz_cjb set edit=1 where id=" + gridHz.GetData(gridHz.Row, gridHz.Cols.Count - 1).ToString());
                           
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {

                        // The same-category case writes the same grid cells and SQL without
                        // asking.
                        gridHz.SetData(gridHz.Row, gridHz.Cols["cjid"].SafeIndex, strArr[0, 0]);
                        gridHz.SetData(gridHz.Row, gridHz.Cols["mc"].SafeIndex, strArr[0, 1]);
                        gridHz.SetData(gridHz.Row, gridHz.Cols["xhgg"].SafeIndex, strArr[0, 2]);
                        gridHz.SetData(gridHz.Row, gridHz.Cols["dw"].SafeIndex, strArr[0, 3]);
                        gridHz.SetData(gridHz.Row, 7, strArr[0, 10]);
                        gridHz.SetData(gridHz.Row, 8, strArr[0, 4]);
                        gridHz.SetData(gridHz.Row, gridHz.Cols["dedj"].SafeIndex, strArr[0, 6]);
                        gridHz.SetData(gridHz.Row, gridHz.Cols["scdj"].SafeIndex, strArr[0, 7]);
                        gridHz.SetData(gridHz.Row, 11, strArr[0, 9]);

                        Common.m_lngEditDataBySQL(Convert.ToByte(Tag), sql);
                        Common.m_lngEditDataBySQL(Convert.ToByte(Tag), "update Cost_hz_cjb set edit=1 where id=" + gridHz.GetData(gridHz.Row, gridHz.Cols.Count - 1).ToString());
                        
                    }
                }
                // A separate if rather than else-if; a node's text can match only one of the two
                // labels, so at most one branch runs.
                if(tree.SelectedNode.Text =="设备")
                {
                    // The equipment update writes fewer fields, and here picked column 6 goes to
                    // scdj, not dedj.
                    string sql = "update Cost_hz_cjb set cjid='" + SqlText(strArr[0, 0]) + "',mc='" + SqlText(strArr[0, 1]) + "',xhgg='" + SqlText(strArr[0, 2]) + "',dw='" + SqlText(strArr[0, 3]) + "',scdj='" + SqlText(strArr[0, 6]) + "',subtype='" + SqlText(strArr[0, 4]) + "'" + "where id=" + gridHz.GetData(gridHz.Row, gridHz.Cols.Count - 1).ToString();
                    if(strArr[0,5] =="普通材料")
                    {
                        if (CommonFunction.m_AskMsgBox("是否要用材料替换设备", VisualStyle) == DialogResult.OK)
                        {
                            gridHz.SetData(gridHz.Row, gridHz.Cols["cjid"].SafeIndex, strArr[0, 0]);
                            gridHz.SetData(gridHz.Row, gridHz.Cols["mc"].SafeIndex, strArr[0, 1]);
                            gridHz.SetData(gridHz.Row, gridHz.Cols["xhgg"].SafeIndex, strArr[0, 2]);
                            gridHz.SetData(gridHz.Row, gridHz.Cols["dw"].SafeIndex, strArr[0, 3]);
                            // Grid columns 6 and 7 hold subtype and scdj in the equipment view,
                            // unlike the main-material layout.
                            gridHz.SetData(gridHz.Row, 6, strArr[0, 4]);
                            gridHz.SetData(gridHz.Row, 7, strArr[0, 6]);

                            Common.m_lngEditDataBySQL(Convert.ToByte(Tag), sql);
                            Common.m_lngEditDataBySQL(Convert.ToByte(Tag), "update Cost_hz_cjb set edit=1 where id=" + gridHz.GetData(gridHz.Row, gridHz.Cols.Count - 1).ToString());
                           
                        }
                        // Returns whether or not the user confirmed, so a material pick never
                        // reaches the unconditional update below.
                        return;
                    }
                    // Any other category replaces the equipment row directly.
                    gridHz.SetData(gridHz.Row, gridHz.Cols["cjid"].SafeIndex, strArr[0, 0]);
                    gridHz.SetData(gridHz.Row, gridHz.Cols["mc"].SafeIndex, strArr[0, 1]);
                    gridHz.SetData(gridHz.Row, gridHz.Cols["xhgg"].SafeIndex, strArr[0, 2]);
                    gridHz.SetData(gridHz.Row, gridHz.Cols["dw"].SafeIndex, strArr[0, 3]);
                    gridHz.SetData(gridHz.Row, 6, strArr[0, 4]);
                    gridHz.SetData(gridHz.Row, 7, strArr[0, 6]);

                    Common.m_lngEditDataBySQL(Convert.ToByte(Tag), sql);
                    Common.m_lngEditDataBySQL(Convert.ToByte(Tag), "update Cost_hz_cjb set edit=1 where id=" + gridHz.GetData(gridHz.Row, gridHz.Cols.Count - 1).ToString());
                    
                }

            }



        }

        //更新单价
        private void BatUpdate_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            List<string> idlist = new List<string>();
            idlist.Clear();
            // The dialog is built for the current project id (g_xmid) and gets the gbgcid value
            // through gcstr.
            frmCost_tj_hzPrj frmpp = new frmCost_tj_hzPrj(g_xmid.ToString());
            frmpp.gcstr = gbgcid;
            frmpp.ShowInTaskbar = false;
            frmpp.Tag = Tag;
            frmpp.VisualStyle = VisualStyle;
            // The handler is attached before ShowDialog, so values returned while the modal dialog
            // is open reach frmpp_OnReturnPlan.
            frmpp.OnReturnGcid += new ReturnGcid(frmpp_OnReturnPlan);
            
            frmpp.ShowDialog();
        }

    }
}
