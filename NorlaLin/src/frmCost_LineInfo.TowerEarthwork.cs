/*
 * Handlers for the tower earthwork tab (gtgrid) and the component-content grid (zjhlb). New zjhlb
 * rows are tied to the component selected in zjData; gtgrid rows are added with a fresh 组件编号 and a
 * default 土方公式1. gtgrid_AfterEdit acts only when the text differs from oldValue set in StartEdit:
 * it keeps tbl土质比例 and tblModelTsfFormula rows in step with the edited row, copying missing ones
 * from template rows selected by Common.strMBID, then asks ComputeTJB.GetJsGcl for the quantity
 * and stores it through GetGcl. drxml imports an .xml or .crhh file.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using C1.Win.C1Ribbon;
using C1.Win.C1SuperTooltip;
using C1.Win.C1FlexGrid;
using System.IO;
using LibComputeTJB;
using LibXml;
using System.Diagnostics;
using C1.Win.C1FlexGrid.Util;
using NorlaLin.PublicTools;
using C1.Win.C1Input;


namespace NorlaLin
{
    public partial class frmCost_LineInfo : C1.Win.C1Ribbon.C1RibbonForm, PublicZcInterface, PublicInterface, PublicInterfaceTjb ,InterfaceTest
    {
        #region 页面功能

        /// <summary>
        /// 点击组件库宝塔按钮其中一行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void addkb_Click(object sender, System.EventArgs e)
        {
            try
            {
                int newindex = 0;
                //如果没有基础坑
                if (this.zjData.Rows.Count == this.zjhlb.Rows.Fixed)
                {
                    
                    return;
                }
                // With no data row selected, cell (2, 0) is selected so zjhlb.Row is a usable
                // insert position.
                if (this.zjhlb.Row < this.zjhlb.Rows.Fixed)
                {
                    this.zjhlb.Select(2, 0);
                }
                //选中的组件ID
                String zjid = zjData.Rows[zjData.Row]["组件编号"].ToString();
                // The new row is linked to the selected component by zjid plus xmid and gcid; a
                // returned index of 0 is treated as failure.
                newindex=go.m_intAddRow(zjhlb, zjhlb.Row, -1,Convert.ToByte(this.Tag),  " zjid = '" + zjid + "',xmid = '" + xmid + "',gcid = '" + gcid + "'");
                //如果添加基础坑成功
                if (newindex != 0)
                {
                    String outid = this.zjhlb[newindex, this.zjhlb.Cols.Count - 1].ToString();//导出字段

                    go.m_mthShowRow(Convert.ToByte(this.Tag),zjhlb, newindex.ToString(), outid);
                }
            }
            catch (Exception ex)
            {
                // Errors are shown only under a debugger and otherwise dropped.
                if (Debugger.IsAttached)
                {
                    CommonFunction.m_mthShowMsgBox(ex.Message, LibComputeTJB.Common.VisualStyle);
                }
                return;
            }
        }

        private void addtoDb_Click(object sender, System.EventArgs e)
        {
            GetZjCount();//计算组价量

        }

        private void pwKyJs_AfterEdit(object sender, RowColEventArgs e)
        {
            Object m_newValue = this.pwKyJs.GetData(e.Row, e.Col);
            String strsavevalue = Convert.ToString(m_newValue);
            // Saves only when the text differs from oldValue from pwKyJs_StartEdit; the column
            // index is passed as a string.
            if (strsavevalue != oldValue)
            {
                this.go.m_intSaveEdit("", Convert.ToByte(this.Tag), pwKyJs, e.Col.ToString(), e.Row, strsavevalue);
            }
        }

        private void pwKyJs_StartEdit(object sender, RowColEventArgs e)
        {
            // A null cell keeps oldValue from an earlier edit.
            if (this.pwKyJs.GetData(e.Row, e.Col) != null)
            {
                oldValue = this.pwKyJs.GetData(e.Row, e.Col).ToString();
            }
        }



        //添加图工页面表格数据
        private void addgt_Click(object sender, System.EventArgs e)
        {
            try
            {
                int result = 0;
                //添加工程概况title行到表格
                result = go.m_intAddRow(gtgrid, this.gtgrid.Rows.Count - 1, 0, Convert.ToByte(this.Tag), " xmid = '" + xmid + "',gcid = '" + gcid + "',组件编号='" + GetOnlyID() + "',pid=0,土方公式1='每基坑数*(土方工程量+马道)',CharacterID=1");
                //如果添加成功
                if (result > 0)
                {
                     
                    //添加组件下拉列表选项
                    String outid = this.gtgrid.Rows[result][this.gtgrid.Cols.Count - 1].ToString();//导出字段
                    // Passed the new row index and the row's id from the last column.
                    go.m_mthsetcombolist(Convert.ToByte(this.Tag), gtgrid,Convert.ToString( result),outid);
                }
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                {
                    System.Windows.Forms.MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }



        //删除图工页面表格数据
        private void delgt_Click(object sender, System.EventArgs e)
        {
            // Nothing is deleted while the cursor is on a header row.
            if (this.gtgrid.Row < this.gtgrid.Rows.Fixed)
            {
                return;
            }
            this.go.m_intDelRow(this.gtgrid, Convert.ToByte(this.Tag), "", this.gtgrid.Cols["组件名称"].SafeIndex);
        }

     

  

        private void gtgrid_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                Object m_newValue = this.gtgrid.GetData(e.Row, e.Col);
                // A null cell makes ToString throw, which ends the handler through the catch
                // below.
                String strsavevalue = m_newValue.ToString();
                String tname = this.gtgrid.Tag.ToString();//表名
                DataTable dt = null;
                // Collects SQL statements for batch execution; the soil-ratio part and the formula
                // part both use it.
                ArrayList arrupdate = new ArrayList();
                if (strsavevalue != oldValue)
                {
                    // xmid and gcid are set before the GetJsGcl calls below.
                    ComputeTJB c = new ComputeTJB();
                    c.xmid = xmid;
                    c.gcid = gcid;

                    //如果修改的是图工页面土质类型列
                    if (this.gtgrid.Cols["土质类型"] != null)
                    {


                        // The item 设置土质比例... opens the ratio dialog instead of saving; its result
                        // comes back through GetTzBLPw.
                        if (this.gtgrid.Rows[e.Row]["土质类型"].ToString() == "设置土质比例...")
                        {
                            frmCost_TzBl frm = new frmCost_TzBl();
                            frm.Tag = this.Tag;
                            frm.tname = this.gtgrid.Tag.ToString();//表名
                            frm.xmid = this.xmid;
                            frm.gcid = this.gcid;
                            frm.ShowInTaskbar = false;
                            frm.VisualStyle = this.VisualStyle;

                            //传递土质比例字符串到图工主页面方法 
                            frm.ReturnTzblValue += new ReturnsTzBlValue(GetTzBLPw);

                            frm.strID = this.gtgrid.Rows[e.Row][this.gtgrid.Cols.Count - 1].ToString();

                            frm.ShowDialog();

                        }


                        else if (this.gtgrid.GetData(e.Row, e.Col).ToString() != oldValue)
                        {
                            // Only an edit of the 土质类型 column itself changes the ratios.
                            if (this.gtgrid.Cols["土质类型"].Index == e.Col)
                            {
                                String id = this.gtgrid.Rows[e.Row][this.gtgrid.Cols.Count - 1].ToString();
                                String s = this.gtgrid.Tag.ToString();

                                //如果存在土质比例，则将修改列更改为100，其他列更改为0
                                s = "select id from tbl土质比例 where stid=" + id + " and tname='" + s + "' and xmid=" + xmid + " and gcid=" + gcid + "  order by sortid";
                                Common.m_lngGetDataBySQL(m_bytDbIndex, s, out dt);
                                // Existing ratio rows: all are set to 0, then the row whose mc
                                // matches the chosen type is set to 100, so one soil type gets the
                                // whole share.
                                if (dt.Rows.Count > 0)
                                {
                                    Common.m_lngEditDataBySQL(m_bytDbIndex, "update tbl土质比例 set sl=0 where stid=" + id + " and xmid=" + xmid + " and gcid=" + gcid + " and tname='" + tname + "'");
                                    Common.m_lngEditDataBySQL(m_bytDbIndex, "update tbl土质比例 set sl=100 where stid=" + id + " and xmid=" + xmid + " and gcid=" + gcid + " and tname='" + tname + "' and mc='" + SqlText(this.gtgrid.GetData(e.Row, e.Col)) + "'");
                                }

                                //如果不存在土质比例，则查询模板土质比例中的数据并添加
                                else
                                {

                                    //查询模板土质比例
                                    s = "select * from tbl土质比例 where mbid=" + Common.strMBID + "  order by sortid ";
                                    // Template rows are read through database index 21 and
                                    // inserted one per soil type, sl 100 only for the chosen mc;
                                    // ids continue upward from GetMaxid.
                                    Common.m_lngGetDataBySQL(21, s, out dt);
                                    if (dt.Rows.Count > 0)
                                    {
                                        int maxid = Common.GetMaxid("tbl土质比例", "id", Convert.ToInt32(this.Tag));
                                        for (int i = 0; i < dt.Rows.Count; i++)
                                        {
                                            decimal sl = new decimal(0);
                                            if (dt.Rows[i]["mc"].ToString() == this.gtgrid.GetData(e.Row, e.Col).ToString())
                                            {
                                                sl = 100;
                                            }
                                          
                                            s = "INSERT INTO tbl土质比例 (id,stid,xmid,gcid,glid,mc,sl,layerid,sortid,tname) VALUES (" + maxid + "," + id + "," + xmid + "," + gcid + ",'" + SqlText(dt.Rows[i]["glid"]) + "','" + SqlText(dt.Rows[i]["mc"]) + "','" + sl + "','" + SqlText(dt.Rows[i]["layerid"]) + "','" + SqlText(dt.Rows[i]["sortid"]) + "','" + SqlText(tname) +"')";
                                            arrupdate.Add(s);
                                            maxid += 1;
                                        }
                                    }

                                }
                                if (arrupdate.Count > 0)
                                {
                                    // The inserts run as one batch; clearing the list lets the
                                    // formula part reuse it.
                                    Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])arrupdate.ToArray(typeof(string)));
                                    arrupdate.Clear();
                                }

                                //更改完数据库后重新传给主页面，以改变母模式名单元格文字 
                                if (this.gtgrid.Cols["土质类型"].Index == e.Col)
                                {
                                    // Passes "type:100", which GetTzBLPw saves as the cell text
                                    // before recomputing the earthwork.
                                    GetTzBLPw(this.gtgrid.GetData(e.Row, e.Col).ToString() + ":" + 100);
                                }
                            }
                        }
                    }

                    //如果修改的是图工页面的“基础坑类别”列
                    if (this.gtgrid.GetData(this.gtgrid.Row, this.gtgrid.Cols["基础坑类别"].SafeIndex) != null)
                    {
                        String jckTspmc = this.gtgrid.GetData(this.gtgrid.Row, this.gtgrid.Cols["基础坑类别"].SafeIndex).ToString();
                        String s = "";
                        String id = this.gtgrid.GetData(e.Row, this.gtgrid.Cols.Count - 1).ToString();//当前行的主键ID

                        // Project parameter rows of this row id, table and formula name.
                        s = "select id,参数名称,参数值 from tblModelTsfFormula where pid=" + id + " and tname='" + tname + "' and 公式名称='" + SqlText(jckTspmc) + "' order by sortid";
                        Common.m_lngGetDataBySQL(m_bytDbIndex, s, out dt);

                        //如果sql查询的结果有数据，判断当前选择的图工class名称列的值是否已存在工程数据库中
                        //如果已存在工程数据库中,则用已有数据覆盖修改后的表格

                        if (dt.Rows.Count > 0)
                        {
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {

                                // Each found row is updated with the 参数值 it already holds.
                                s = "update tblModelTsfFormula set 参数值='" + SqlText(dt.Rows[i]["参数值"]) + "' where id=" + dt.Rows[i]["id"] + " ";
                                arrupdate.Add(s);
                            }
                        }
                        //如果sql查询的结果为0，即不存在模板，则根据模板基础坑表添加到工程库中
                        else
                        {
                            // No project rows yet: the formula's template rows are read through
                            // database index 21.
                            s = "select * from tblModelTsfFormula where 公式名称='" + SqlText(jckTspmc) + "'and mbid=" + Common.strMBID + " order by sortid";
                            Common.m_lngGetDataBySQL(21, s, out dt);
                            if (dt.Rows.Count > 0)
                            {
                                int maxId = Common.GetMaxid("tblModelTsfFormula", "id", Convert.ToInt32(this.Tag));
                                for (int i = 0; i < dt.Rows.Count; i++)
                                {
                                    //判断下拉菜单切换后表格有相同的字段
                                    if (this.gtgrid.GetData(this.gtgrid.Row, this.gtgrid.Cols[dt.Rows[i]["组件字段"].ToString()].SafeIndex) == null)
                                    {
                                        continue;
                                    }
                                    else {
                                        s = "INSERT INTO tblModelTsfFormula (id,pid,xmid,gcid,公式名称,参数名称,参数值,参数说明,公式,组件字段,tname,sortid) VALUES (" + maxId + "," + id + "," + xmid + "," + gcid + ",'" + SqlText(jckTspmc) + "','" + SqlText(dt.Rows[i]["参数名称"]) + "','" + SqlText(this.gtgrid.GetData(this.gtgrid.Row, this.gtgrid.Cols[dt.Rows[i]["组件字段"].ToString()].SafeIndex)) + "','" + SqlText(dt.Rows[i]["参数说明"]) + "','" + SqlText(dt.Rows[i]["公式"]) + "','" + SqlText(dt.Rows[i]["组件字段"]) + "','" + SqlText(tname) + "'," + (i + 1) + ")";
                                    }
                                    
                                    arrupdate.Add(s);
                                    maxId += 1;
                                }
                                //根据新添加的不存在工程库中,删除
                                s = "DELETE FROM tblModelTsfFormula where pid=" + id + " and tname='" + tname + "' and 公式名称<>'" + SqlText(jckTspmc) + "'";
                                Common.m_lngEditDataBySQL(m_bytDbIndex, s);
                            }
                        }
                        if (arrupdate.Count > 0)
                        {
                            Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])arrupdate.ToArray(typeof(string)));
                        }


                           
                        //如果选择的下拉菜单切换的是基础坑类型
                        if (this.gtgrid.Cols["基础坑类别"].Index == e.Col)
                        {
                            jckTspmc = c.GetJsGcl(m_bytDbIndex, tname,id,xmid,gcid).ToString();//获取计算结果
                            GetGcl(jckTspmc, strsavevalue, gtgrid);
                        }

                    }

                    //非土质类型列时保存修改的值
                    if (this.gtgrid.Cols["土质类型"].Index != e.Col)
                    {
                        this.go.m_intSaveEdit("", Convert.ToByte(this.Tag), this.gtgrid, e.Col.ToString(), this.gtgrid.Row, strsavevalue);
                    }

                    //表格列“长”,“宽”,“坑深”不等于土质类型的计算判断
                    if (this.gtgrid.Cols["长"].Index == e.Col || this.gtgrid.Cols["宽"].Index == e.Col || this.gtgrid.Cols["坑深"].Index == e.Col)
                    {
                        String id = this.gtgrid.GetData(this.gtgrid.Row, this.gtgrid.Cols.Count - 1).ToString();//当前行的ID

                        //将编辑修改的列值更新到基础坑中
                        String s = "update tblModelTsfFormula set 参数值='" + SqlText(strsavevalue) + "' where xmid=" + xmid + " and gcid=" + gcid + " and pid=" + id + " and tname='" + tname + "' and 组件字段='" + SqlText(this.gtgrid.GetData(2, e.Col)) + "'";
                        Common.m_lngEditDataBySQL(m_bytDbIndex, s);
                        String value = c.GetJsGcl(m_bytDbIndex, tname, id, xmid, gcid).ToString();//获取计算结果
                        GetGcl(value, strsavevalue, gtgrid);
                    }


                    //表格列“每基坑数”,“马道”不等于土质类型的计算判断
                    if (this.gtgrid.Cols["每基坑数"].Index == e.Col || this.gtgrid.Cols["马道"].Index == e.Col)
                    {

                        String id = this.gtgrid.GetData(this.gtgrid.Row, this.gtgrid.Cols.Count - 1).ToString();//当前行主键ID
                        String value = "";
                        value = c.GetJsGcl(m_bytDbIndex, tname, id, xmid, gcid).ToString();//获取计算结果
                        GetGcl(value, strsavevalue, gtgrid);
                    }

                    //基数*土方工程量=土方工程量合计
                    if (this.gtgrid.Cols["基数"].Index == e.Col)
                    {

                        String soilVolume = this.gtgrid.GetData(this.gtgrid.Row, this.gtgrid.Cols["土方工程量"].SafeIndex).ToString();//获取土方总量
                        String cardinal = this.gtgrid.GetData(this.gtgrid.Row, this.gtgrid.Cols["基数"].SafeIndex).ToString();//取得基数

                        double dSoilVolume = 0;
                        double dcardinal = 0;
                        double.TryParse(soilVolume, out dSoilVolume);
                        double.TryParse(cardinal, out dcardinal);

                        String value = (dSoilVolume * dcardinal).ToString();
                        this.go.m_intSaveEdit("", Convert.ToByte(this.Tag), this.gtgrid, this.gtgrid.Cols["土方工程量合计"].SafeIndex.ToString(), this.gtgrid.Row, value);
                        this.gtgrid.SetData(this.gtgrid.Row, this.gtgrid.Cols["土方工程量合计"].SafeIndex, value);
                    }
                 
                }
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                {
                    System.Windows.Forms.MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }


        private void gtgrid_CellButtonClick(object sender, RowColEventArgs e)
        {
        }


        /// <summary>
        /// 表格编辑基础坑界面开始编辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gtgrid_StartEdit(object sender, RowColEventArgs e)
        {
            // A null cell keeps oldValue from an earlier edit.
            if (this.gtgrid.GetData(e.Row, e.Col) != null)
            {
                oldValue = this.gtgrid.GetData(e.Row, e.Col).ToString();
            }
        }
        /// <summary>
        /// 点击导入文件
        /// </summary>
        public void drxml()
        {
            System.Windows.Forms.OpenFileDialog openFile = new System.Windows.Forms.OpenFileDialog();
            openFile.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            openFile.Filter = @"Bin文件(*.xml)|*.xml|接口文件(*.crhh)|*.crhh";
            if (openFile.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                // The comparison is case-sensitive, so an extension other than lowercase xml, e.g.
                // XML, goes to the crhh importer.
                if (Path.GetExtension(openFile.FileName).TrimStart('.') == "xml")
                {
                    // The xml path is handed over through Common.XmlFileName, so it must be set
                    // before importXmlByPathTest runs.
                    Common.XmlFileName = openFile.FileName;
                    XmlOperation xmloperer = new XmlOperation();
                    xmloperer.importXmlByPathTest("001", xmid, gcid);
                }
                else {
                    ImportZjXml main = new ImportZjXml();
                    main.m_bytDbIndex = m_bytDbIndex;
                    main.GetXmlData(openFile.FileName, 1);
                }
                 
            }
        }

        #endregion
    }
}
