/*
 * Builds and runs a property editor panel for C1 controls. GetArrayData reads one category's
 * attribute rows and places a label and a C1Combo or C1TextBox on c1SplitterPanel1 for each row,
 * then GetDataSource fills the combo lists. In edit mode the editors are wired to ct_Leave.
 * ct_Leave writes each changed value back to Cost_tj_gcxx and spreads it into related tables, rate
 * rows and static fields of LibComputeTJB.Common. UpdateFl and UpdateHzbFl recompute rates from
 * stored conditions and templates. Reflash later re-applies per-row visibility and list sources.
 * Editors are found by Name and Tag, which both hold the row's b1 key, so handlers can reach
 * sibling controls through c1SplitterPanel1.Controls[b1].
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using C1.Win.C1SplitContainer;
using C1.Win.C1List;
using C1.Win.C1Input;
using C1.Win.C1Ribbon;
using System.Data.SQLite;
using NorlaLin;
using LibComputeTJB;
using LibXml;
using NorlaLin.PublicTools;
using C1.Win.C1SuperTooltip;


namespace NorlaLin
{
    /// <summary>
    /// Container control whose editor rows are generated at run time. Its Tag must hold a number
    /// that converts to a byte: it selects the database connection for project data, and ct_Leave
    /// also uses it as an index into strDBPath.
    /// </summary>
    public class attriControl : UserControl
    {
        /// <summary>
        /// Designer container that owns c1SuperTooltip1; it is released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private C1.Win.C1Command.C1DockingTab c1DockingTab1;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage1;
        private C1.Win.C1SplitContainer.C1SplitContainer c1SplitContainer1;
        /// <summary>
        /// Public so callers can reach the panel that holds every generated label and editor;
        /// GetArrayData clears it on each call.
        /// </summary>
        public C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel1;
        /// <summary>
        /// Shows the hover text on the "..." buttons created for the ishw row.
        /// </summary>
        private C1.Win.C1SuperTooltip.C1SuperTooltip c1SuperTooltip1;

        MainformOpr mfo = new MainformOpr();
        /// <summary>
        /// Path built under the application's startup folder; no method here reads it.
        /// </summary>
        string connectString1 = Application.StartupPath + "\\ZYK\\gkgc.crjj";

        /// <summary>
        /// Connection index for template and list queries when not editing a project. It starts at
        /// -1 and the constructor sets it to 3, so it is 3 from construction on unless a caller
        /// changes it.
        /// </summary>
        public int commonLink = -1;
        /// <summary>
        /// Load guard: -1 until GetArrayData finishes once without an exception, then 1. ct_Leave
        /// does nothing while it is -1, so text set while the editors are first built is not
        /// written back.
        /// </summary>
        private int init = -1;
        /// <summary>
        /// Project and item ids kept as strings. They are spliced into SQL and parsed with
        /// int.Parse in several places, so an empty or non-numeric value raises an exception there
        /// that the surrounding catch handles.
        /// </summary>
        public string xmid = "";
        public string gcid = "";
        /// <summary>
        /// Style name passed to CommonFunction.m_mthSetVisualStyle when the control loads.
        /// </summary>
        public string m_strVisualStyle = "";

        public string stroldtxt = "";

        /// <summary>
        /// Filled only by CreateLabels and CreateCombos; GetArrayData builds its own controls
        /// instead of using these arrays.
        /// </summary>
        private Label[] labelArray;
        private C1Combo[] comboArray;       //Combo下拉框数组
        /// <summary>
        /// Local zyid used by the non-edit ';' branch of GetDataSource and by Reflash. It is
        /// separate from LibComputeTJB.Common.zyid, which the queries in GetArrayData use.
        /// </summary>
        public int zyid = 0;
        /// <summary>
        /// Text a C1TextBox held when it gained focus. ct_Leave compares against it and skips the
        /// save when nothing changed.
        /// </summary>
        private string oldValue = "";

        /// <summary>
        /// Sets commonLink to 3 and turns on user painting with optimized double buffering, so
        /// redraws are painted off-screen and in one WM_PAINT pass. ResizeRedraw repaints the whole
        /// control whenever it is resized.
        /// </summary>
        public attriControl()
        {
            InitializeComponent();
            commonLink = 3;           
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
        /// <summary>
        /// 根据第一张表中返回的数量创建标签控件
        /// </summary>
        /// <param name="labelCount">标签控件的数量</param>
        private void CreateLabels(int labelCount)
        {
            // Replaces any earlier array. The labels are centered and named label0, label1, and so
            // on, but are not added to any container here.
            labelArray = new Label[labelCount];
            // Create Label controls.
            for (int i = 0; i < labelCount; i++)
            {
                Label l = new Label();
                l.TextAlign = ContentAlignment.MiddleCenter;
                l.Name = "label" + i.ToString();
                labelArray[i] = l;               
            }
        }

        /// <summary>
        /// 根据第一张表中返回的下拉框数量创建C1Combo控件
        /// </summary>
        /// <param name="comboCount">下拉框的数量</param>
        private void CreateCombos(int comboCount)
        {
            // Same pattern as CreateLabels: creates comboCount unparented C1Combo controls named
            // combo0, combo1, and so on.
            comboArray = new C1Combo[comboCount];
            // Create Loop and control.
            for (int z = 0; z < comboCount; z++)
            {
                C1Combo ccb = new C1Combo();
                ccb.Name = "combo" + z.ToString();
                comboArray[z] = ccb;
            }
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubles every single quote so the value can sit inside a quoted SQL literal; for
            // example a'b becomes a''b. Null is returned unchanged, and an empty string stays
            // empty.
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// 根据每张表中的ressult值获取对应的数据
        /// </summary>
        public void GetArrayData(string flmc, bool isChange, string tname)
        {
            // Rebuilds from scratch: every editor from an earlier call is removed before the new
            // rows are laid out. The tab caption then takes the category name.
            this.c1SplitterPanel1.Controls.Clear();
            // Stays empty unless isChange is true. It then becomes Tag-gcid, for example "2-15",
            // the key under which the computed rates are stored in the Common dictionaries.
            string strAllxx = "";
            string strsqlnr = null;
            c1DockingTabPage1.Text = flmc;
            try
            {
                //根据父类flmc查属性名称10300
                if (isChange)
                {
                    strAllxx = this.Tag.ToString() + "-" + gcid; ;
                    // Edit mode reads the stored project rows for this xmid and gcid, limited to
                    // visible rows (isyc=0) and the fixed tname literal. This query has no isyc
                    // column, which is why every later isyc check is guarded by !isChange.
                    strsqlnr = "select b1,mc,nr,flmc,fyid,type from " + tname + " where xmid=" + int.Parse(xmid) + " and gcid=" + int.Parse(gcid) + "  and  flmc='" + flmc + "' and isyc=0 and tname='基本信息'  order by sortid";
                }
                else
                {
                    // Template mode reads the default rows for the current zyid, adding an mbid
                    // filter when intDbType is 1. Ordering by isyc first puts all visible rows
                    // above the hidden ones.
                    if (LibComputeTJB.Common.intDbType == 1)
                        strsqlnr = "select b1,mc,nr,flmc,fyid,type,isyc from " + tname + " where flmc='" + flmc + "' and zyid=" + LibComputeTJB.Common.zyid + " and mbid='" + LibComputeTJB.Common.strMBID + "'  order by isyc,sortid";
                    else
                        strsqlnr = "select b1,mc,nr,flmc,fyid,type,isyc from " + tname + " where flmc='" + flmc + "' and zyid=" + LibComputeTJB.Common.zyid + " order by isyc,sortid";
                }

                DataTable  dt= new DataTable();

                if (isChange)
                {
                    // Project rows come from the connection named by Tag; template rows come from
                    // commonLink.
                    LibComputeTJB.Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag), strsqlnr, out dt);
                }
                else
                {
                    LibComputeTJB.Common.m_lngGetDataBySQL(System.Convert.ToByte(commonLink), strsqlnr, out dt);
                }




                int width = 0;
                int height = 0;
                // When a height scale factor is set, scaled sizes are published to Common. For
                // example, factors 1.25 and 1.5 give 375 by 33. The editors created below still
                // use the fixed sizes written in each branch.
                if (LibComputeTJB.Common.heightPercent != 0)
                {
                    width = (int)(300 * LibComputeTJB.Common.widthPercent);
                    height = (int)(22 * LibComputeTJB.Common.heightPercent);
                    LibComputeTJB.Common.nowWidth = width;
                    LibComputeTJB.Common.nowyHeight = height;
                }


                // Column layout of dt: 0 b1 key, 1 display name, 2 stored value, 3 category, 4
                // editor kind, 5 combo style, and 6 isyc (template mode only).
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    //标签
                    Label l = new Label();
                    l.AutoSize = true;
                    l.Name = dt.Rows[i][1].ToString();
                    l.Text = dt.Rows[i][1].ToString();
                    // Rows are 26 pixels apart, starting at y=10. Row 0 sits at y=10 and row 3 at
                    // y=88; the editor shares the label's y.
                    l.Location = new Point(5, 10 + i * 26);
                    this.c1SplitterPanel1.Controls.Add(l);

                   //判断什么什么类型 1 combox类型 2 textbox
                    switch (dt.Rows[i][4].ToString())
                    {
                        case "1":
                            {
                                C1Combo ct = new C1Combo();
                                // Tag and Name both hold the b1 key. ct_Leave reads Tag to know
                                // which field changed, and other handlers look up controls by
                                // Name.
                                ct.Tag = dt.Rows[i][0].ToString();
                                // The jgk list is filled item by item instead of through a bound
                                // data source.
                                if (dt.Rows[i][0].ToString() == "jgk")
                                    ct.DataMode = DataModeEnum.AddItem;
                                if (isChange)
                                {                                      
                                    // Edit mode puts a 300-wide editor 143 pixels right of the
                                    // label, and template mode a 180-wide one 130 pixels right.
                                    // GetDataSource sizes the list columns to match.
                                    ct.Location = new Point(l.Location.X + 143, l.Location.Y);
                                    ct.Size = new Size(300, 22);
                                }
                                else
                                {                                   
                                    ct.Location = new Point(l.Location.X + 130, l.Location.Y);
                                    ct.Size = new Size(180, 22);
                                }
                                ct.Name = dt.Rows[i][0].ToString();
                                 // Edit-mode combos save on every TextChanged, not only on
                                 // leaving. This includes changes caused by code, once init is 1.
                                 if(isChange)
                                    ct.TextChanged += new EventHandler(ct_Leave);



                                 // When softType is "2", changing sfmc also refreshes the flwj
                                 // file list through xmct_Leave.
                                 if (LibComputeTJB.Common.softType == "2" && dt.Rows[i][0].ToString() == "sfmc")
                                 {
                                     ct.TextChanged += new EventHandler(xmct_Leave);
                                 }

                                ct.ColumnHeaders = false;
                                ct.ComboStyle = ComboStyleEnum.DropdownList;
                                // Column 5 equal to "2" turns the fixed drop-down list into an
                                // editable combo.
                                if (dt.Rows[i][5] != null && dt.Rows[i][5].ToString() == "2")
                                    ct.ComboStyle = ComboStyleEnum.DropdownCombo;
                             
                                //高速公路软件独有)
                                if (dt.Rows[i][0].ToString() == "ishw")
                                {
                                    
                                    // The ishw row gets a "..." button placed 2 pixels right of
                                    // its combo. Its click opens the per-fee factor dialog in
                                    // cbt_Click.
                                    C1Button cbt = new C1Button();
                                    cbt.Size = new Size(44, 22);
                                    cbt.Text = "...";
                                    c1SuperTooltip1.SetToolTip(cbt, "分别设置扩大系数");
                                    cbt.Tag = dt.Rows[i][0].ToString();
                                    cbt.Location = new Point(ct.Location.X + ct.Width + 2, ct.Location.Y);
                                    cbt.Click += new EventHandler(cbt_Click);
                                    this.c1SplitterPanel1.Controls.Add(cbt);
                                
                                }
                               


                                // An empty stored value leaves the combo text unset.
                                if (!string.IsNullOrEmpty(dt.Rows[i][2].ToString()))
                                {
                                    // A jgk value is shown only if a file of that name exists
                                    // under m_strJgkPath. Otherwise the combo stays blank, while
                                    // the stored value itself is kept.
                                    if (dt.Rows[i][0].ToString() == "jgk")
                                    {
                                        string filestr = LibComputeTJB.Common.m_strJgkPath + "\\" + dt.Rows[i][2].ToString();                                      
                                        if (File.Exists(filestr))
                                            ct.Text = dt.Rows[i][2].ToString();
                                    }
                                    else
                                    {
                                        ct.Text = dt.Rows[i][2].ToString();
                                    }
                                }
   


                                this.c1SplitterPanel1.Controls.Add(ct);                          
                                // Building the flwj row fills its list from the current sfmc
                                // choice. This relies on the sfmc combo already being on the
                                // panel, so sfmc must sort before flwj.
                                if (dt.Rows[i][0].ToString() == "flwj")
                                {
                                    xmct_Leave((C1Combo)this.c1SplitterPanel1.Controls["sfmc"], null);                                
                                }
                                

                                //判断是否显示
                                if (!isChange && dt.Rows[i][6].ToString().Trim() == "1")
                                {
                                    ct.Visible = false;
                                    l.Visible = false;
                                }

                                //高速公路软件(后处理)
                                if (dt.Rows[i][0].ToString() == "zcgcf")
                                    LibComputeTJB.Common.zcgcf = dt.Rows[i][2].ToString();


                                if (dt.Rows[i][0].ToString() == "sbgcf")
                                    LibComputeTJB.Common.sbgcf = dt.Rows[i][2].ToString();
                                if (dt.Rows[i][0].ToString() == "jjlb")
                                {
                                    UpdateHzbFl(dt.Rows[i][2].ToString());
                                }
                            } break;



                        case "2":
                            {
                                C1TextBox tb = new C1TextBox();
                                // TextDetached lets Text be set freely without the C1TextBox
                                // reformatting it through a bound value.
                                tb.TextDetached = true;
                                tb.Tag = dt.Rows[i][0].ToString();
                                // Edit-mode text boxes record their text on Enter and save on
                                // Leave, so a box that is only visited writes nothing.
                                if (isChange)
                                {
                                    tb.Leave += new EventHandler(ct_Leave);
                                    tb.Enter += new EventHandler(ct_Enter);
                                }

                                if (isChange)
                                {
                                    tb.Location = new Point(l.Location.X + 143, l.Location.Y);
                                    tb.Size = new Size(300, 22);
                                }
                                else
                                {
                                    tb.Location = new Point(l.Location.X + 130, l.Location.Y);
                                    tb.Size = new Size(180, 22);
                                }

                                // An empty bzrq is filled with today's date in yyyy-MM-dd form and
                                // saved at once through the Tag connection. This happens in
                                // template mode too, so Tag must be set before any call.
                                if (dt.Rows[i][0].ToString() == "bzrq" && dt.Rows[i][2].ToString().Trim() == "")
                                {
                                    tb.Text = DateTime.Now.ToString("yyyy-MM-dd");
                                    LibComputeTJB.Common.m_lngEditDataBySQL(System.Convert.ToByte(this.Tag), "update Cost_tj_gcxx set nr='" + tb.Text + "' where xmid=" + xmid + " and gcid=" + gcid + " and b1='bzrq'");
                                }

                                tb.Name = dt.Rows[i][0].ToString();

                                // A non-empty stored value overrides whatever was set above. The
                                // date default therefore applies only when nr is empty.
                                if (!string.IsNullOrEmpty(dt.Rows[i][2].ToString()))
                                {
                                    tb.Text = dt.Rows[i][2].ToString();
                                }

                                // bmmc always shows m_dogpaydw, trimmed, whatever value is stored.
                                if (dt.Rows[i][0].ToString() == "bmmc")
                                {
                                    tb.Text = LibComputeTJB.Common.m_dogpaydw.Trim();
                                }

                                if (dt.Rows[i][0].ToString() == "jzmj")
                                {
                                    // The jzmj text box itself is published to Common.jzmj, so
                                    // other code can read or set it directly.
                                    LibComputeTJB.Common.jzmj = tb;
                                }

                                //高速公路软件独有
                                if (dt.Rows[i][0].ToString() == "cjsgs")
                                    LibComputeTJB.Common.cjsgs = dt.Rows[i][2].ToString() == "" ? "0" : dt.Rows[i][2].ToString();
                                if (dt.Rows[i][0].ToString() == "jjsgs")
                                    LibComputeTJB.Common.jjsgs = dt.Rows[i][2].ToString() == "" ? "0" : dt.Rows[i][2].ToString();
                                if (dt.Rows[i][0].ToString() == "rgsgs")
                                    LibComputeTJB.Common.rgsgs = dt.Rows[i][2].ToString() == "" ? "0" : dt.Rows[i][2].ToString();

                                // A positive jgsbysjl amount is turned into a tiered fee using the
                                // type 1 rows of Cost_tj_ysfl. An empty or non-positive amount
                                // stores 0 under strAllxx.
                                if (dt.Rows[i][0].ToString() == "jgsbysjl")
                                {
                                    decimal dectemp1 = 0;
                                    decimal.TryParse(dt.Rows[i][2].ToString().Trim(), out dectemp1);
                                    if (dt.Rows[i][2].ToString().Trim() != "" && dectemp1 > 0)
                                    {
                                        DataTable dtFl = new DataTable();
                                        strsqlnr = "select range1,range2,fl,stage  from Cost_tj_ysfl where type=1";
                                        LibComputeTJB.Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag), strsqlnr, out dtFl);
                                        decimal flvalue = 0;
                                        foreach (DataRow rr in dtFl.Rows)
                                        {
                                            // Tiers whose upper bound is at or below the amount
                                            // add their full fl. The tier containing the amount
                                            // adds ceil((amount - range1) / stage) * fl. Example:
                                            // amount 250 with tiers (0,100,fl 2), (100,200,fl 1.5)
                                            // and (200,500,fl 1, stage 25) gives 2 + 1.5 + 2 * 1 =
                                            // 5.5.
                                            if (decimal.Parse(rr["range2"].ToString()) <= decimal.Parse(dt.Rows[i][2].ToString()))
                                                flvalue += decimal.Parse(rr["fl"].ToString());
                                            else
                                            {
                                                decimal tempvalue = decimal.Parse(dt.Rows[i][2].ToString()) - decimal.Parse(rr["range1"].ToString());
                                                flvalue += Math.Ceiling(tempvalue / decimal.Parse(rr["stage"].ToString())) * decimal.Parse(rr["fl"].ToString());
                                            }
                                        }
                                        // The key is created before assignment, so later reads
                                        // under strAllxx find an entry.
                                        if (!LibComputeTJB.Common.jsbpsfl.ContainsKey(strAllxx))
                                            LibComputeTJB.Common.jsbpsfl.Add(strAllxx, 0);
                                        LibComputeTJB.Common.jsbpsfl[strAllxx] = flvalue;
                                    }
                                    else
                                    {
                                        LibComputeTJB.Common.jsbpsfl[strAllxx] = 0;
                                        if (!LibComputeTJB.Common.jsbpsfl.ContainsKey(strAllxx))
                                                LibComputeTJB.Common.jsbpsfl.Add(strAllxx, 0);
                             
                                    }
                                }

                                // Same tiered calculation for jgzcysjl, stored in Common.jzcpsfl.
                                if (dt.Rows[i][0].ToString() == "jgzcysjl")
                                {
                                    decimal dectemp1 = 0;
                                    decimal.TryParse(dt.Rows[i][2].ToString().Trim(), out dectemp1);
                                    if (dt.Rows[i][2].ToString().Trim() != "" && dectemp1 > 0)
                                    {
                                        DataTable dtFl = new DataTable();
                                        strsqlnr = "select range1,range2,fl,stage  from Cost_tj_ysfl where type=1";
                                        LibComputeTJB.Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag), strsqlnr, out dtFl);
                                        decimal flvalue = 0;
                                        foreach (DataRow rr in dtFl.Rows)
                                        {
                                            if (decimal.Parse(rr["range2"].ToString()) <= decimal.Parse(dt.Rows[i][2].ToString()))
                                                flvalue += decimal.Parse(rr["fl"].ToString());
                                            else
                                            {
                                                decimal tempvalue = decimal.Parse(dt.Rows[i][2].ToString()) - decimal.Parse(rr["range1"].ToString());
                                                flvalue += Math.Ceiling(tempvalue / decimal.Parse(rr["stage"].ToString())) * decimal.Parse(rr["fl"].ToString());
                                            }
                                        }
                                        if (!LibComputeTJB.Common.jzcpsfl.ContainsKey(strAllxx))
                                            LibComputeTJB.Common.jzcpsfl.Add(strAllxx, 0);
                                        LibComputeTJB.Common.jzcpsfl[strAllxx] = flvalue;
                                    }
                                    else
                                    {
                                        LibComputeTJB.Common.jzcpsfl[strAllxx] = 0;
                                        if (!LibComputeTJB.Common.jzcpsfl.ContainsKey(strAllxx))
                                            LibComputeTJB.Common.jzcpsfl.Add(strAllxx, 0);
                             
                                    }
                                }

                                // Same tiered calculation for sbcjysjl, using the type 2 tier rows
                                // and storing the result in Common.sbyzfl.
                                if (dt.Rows[i][0].ToString() == "sbcjysjl")
                                {
                                    decimal dectemp1 = 0;
                                    decimal.TryParse(dt.Rows[i][2].ToString().Trim(), out dectemp1);
                                    if (dt.Rows[i][2].ToString().Trim() != "" && dectemp1 > 0)
                                    {
                                        DataTable dtFl = new DataTable();
                                        strsqlnr = "select range1,range2,fl,stage  from Cost_tj_ysfl where type=2";
                                        LibComputeTJB.Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag), strsqlnr, out dtFl);
                                        decimal flvalue = 0;
                                        foreach (DataRow rr in dtFl.Rows)
                                        {
                                            if (decimal.Parse(rr["range2"].ToString()) <= decimal.Parse(dt.Rows[i][2].ToString()))
                                                flvalue += decimal.Parse(rr["fl"].ToString());
                                            else
                                            {
                                                decimal tempvalue = decimal.Parse(dt.Rows[i][2].ToString()) - decimal.Parse(rr["range1"].ToString());
                                                flvalue += Math.Ceiling(tempvalue / decimal.Parse(rr["stage"].ToString())) * decimal.Parse(rr["fl"].ToString());
                                            }
                                        }
                                        if (!LibComputeTJB.Common.sbyzfl.ContainsKey(strAllxx))
                                            LibComputeTJB.Common.sbyzfl.Add(strAllxx, 0);
                                        LibComputeTJB.Common.sbyzfl[strAllxx] = flvalue;
                                    }
                                    else
                                    {
                                        LibComputeTJB.Common.sbyzfl[strAllxx] = 0;
                                        if (!LibComputeTJB.Common.sbyzfl.ContainsKey(strAllxx))
                                            LibComputeTJB.Common.sbyzfl.Add(strAllxx, 0);
                             
                                    }
                                }

                                // The fee text boxes show the value just computed for this key.
                                // They are registered in CommonRef so ct_Leave can refresh them
                                // when the matching amount is edited.
                                if (dt.Rows[i][0].ToString() == "jgsbpsfl")
                                {
                                    if (LibComputeTJB.Common.jsbpsfl.ContainsKey(strAllxx))
                                        tb.Text = LibComputeTJB.Common.jsbpsfl[strAllxx].ToString();
                                    CommonRef.jgsbpsflTxt = tb;
                                }
                                if (dt.Rows[i][0].ToString() == "jgzcpsfl")
                                {
                                    if (LibComputeTJB.Common.jzcpsfl.ContainsKey(strAllxx))
                                        tb.Text = LibComputeTJB.Common.jzcpsfl[strAllxx].ToString();
                                    CommonRef.jgzcpsflTxt = tb; 
                                }
                                if (dt.Rows[i][0].ToString() == "sbysfl")
                                {
                                    if (LibComputeTJB.Common.sbyzfl.ContainsKey(strAllxx))
                                        tb.Text = LibComputeTJB.Common.sbyzfl[strAllxx].ToString();
                                    CommonRef.sbysflTxt = tb;                              
                                }
                                // The sbfl value is cached in Common.sbfl; it is read again from
                                // the database after the loop.
                                if (dt.Rows[i][0].ToString() == "sbfl")
                                    LibComputeTJB.Common.sbfl = dt.Rows[i][2].ToString();

                                if (dt.Rows[i][0].ToString() == "jgsbpsfl" && LibComputeTJB.Common.jsbpsfl.ContainsKey(strAllxx))
                                {
                                    tb.Text = LibComputeTJB.Common.jsbpsfl[strAllxx].ToString();
                                }
                                if (dt.Rows[i][0].ToString() == "jgzcpsfl" && LibComputeTJB.Common.jzcpsfl.ContainsKey(strAllxx))
                                {
                                    tb.Text = LibComputeTJB.Common.jzcpsfl[strAllxx].ToString();
                                }
                                if (dt.Rows[i][0].ToString() == "sbysfl" && LibComputeTJB.Common.sbyzfl.ContainsKey(strAllxx))
                                {
                                    tb.Text = LibComputeTJB.Common.sbyzfl[strAllxx].ToString();
                                }
                                


                                

                                this.c1SplitterPanel1.Controls.Add(tb);

                                //是否显示
                                if (!isChange && dt.Rows[i][6].ToString().Trim() == "1")
                                {
                                    tb.Visible = false;
                                    l.Visible = false;
                                }

                            } break;
                        default:
                            break;

                    }
                }


                // List sources are bound only after every row is on the panel, because
                // GetDataSource walks the panel's combos.
                GetDataSource(tname, isChange);
                // With a project open, sbfl is read fresh from Cost_tj_gcxx. When the computed
                // sbyzfl for this key is 0, that rate is shown in the sbysfl box and stored as the
                // key's value. For example, "2.5" becomes 2.5, and a non-numeric value throws into
                // the catch below.
                if (xmid != "")
                {
                    string ss = "";
                    LibComputeTJB.Common.m_lngGetStringBySQL(System.Convert.ToByte(this.Tag), "select nr from Cost_tj_gcxx where b1='sbfl' and xmid=" + xmid + " and gcid=" + gcid + "", ref ss);

                    LibComputeTJB.Common.sbfl = ss;
                    if (!LibComputeTJB.Common.sbyzfl.ContainsKey(strAllxx))
                        LibComputeTJB.Common.sbyzfl.Add(strAllxx, 0); 
                    if (LibComputeTJB.Common.sbyzfl[strAllxx] == 0)
                    {
                        if (CommonRef.sbysflTxt != null)
                            CommonRef.sbysflTxt.Text = LibComputeTJB.Common.sbfl;
                        if (LibComputeTJB.Common.sbfl != "")
                            LibComputeTJB.Common.sbyzfl[strAllxx] = decimal.Parse(LibComputeTJB.Common.sbfl);
                    
                    
                    }
                }


                // Reached only when every step above succeeded; until then ct_Leave ignores edits.
                init = 1;
            }
            catch (Exception e)
            {
                // Errors are shown only while a debugger is attached; otherwise loading stops
                // silently with the panel partly built.
                if (Debugger.IsAttached) MessageBox.Show(e.StackTrace, e.Message);
            }
        }


        /// <summary>
        /// Rewrites the qfjs5 and qfjs7 formulas of four summary codes for this project. Each [fl]
        /// token is replaced by the rate that Cost_sd_jjlb lists for the chosen jjlb name. For
        /// example, "[fl]*a" with rate 1.2 becomes "1.2*a". Nothing happens while xmid is empty.
        /// </summary>
        private void UpdateHzbFl(string jjlb)
        {

            if (xmid != "")
            {
                DataTable dthzb = null;
                // Templates are read from the bytMBIndex connection, while the rewritten copies
                // are written through the Tag connection.
                LibComputeTJB.Common.m_lngGetDataBySQL(LibComputeTJB.Common.bytMBIndex, " select id,qfjs5,qfjs7,code from Cost_tj_hzb where code in('jttz','zzj','xj2','jbybf') ", out dthzb);
                List<string> sqlList = new List<string>();
                string s1 = "";
                string flsql = "";
                LibComputeTJB.Common.m_lngGetStringBySQL(System.Convert.ToByte(commonLink), " select fl from Cost_sd_jjlb where  zyid=" + LibComputeTJB.Common.zyid + @" and mc='" + SqlText(jjlb) + @"'", ref flsql);
                foreach (DataRow row in dthzb.Rows)
                {
                    s1 = row["qfjs5"].ToString();
                    s1 = s1.Replace("[fl]", flsql);
                    sqlList.Add("update Cost_tj_hzb set qfjs5='" + s1 + "' where code='" + row["code"].ToString() + "' and xmid=" + xmid + " and gcid=" + gcid);
                    s1 = row["qfjs7"].ToString();
                    s1 = s1.Replace("[fl]", flsql);
                    sqlList.Add("update Cost_tj_hzb set qfjs7='" + s1 + "' where code='" + row["code"].ToString() + "' and xmid=" + xmid + " and gcid=" + gcid);
                }
                // Both update statements per code are sent together as one array call.
                if (sqlList.Count > 0)
                {
                    LibComputeTJB.Common.m_lngEditDataBySQLArr(System.Convert.ToByte(this.Tag), sqlList.ToArray());
                }
            }
        }

        /// <summary>
        /// Opens the per-fee factor dialog for this project. Rows confirmed in the dialog arrive
        /// through frmkdxs_OnSetKdxs. After OK, the grandparent form is told to recompute
        /// everything and the cached rates are marked stale.
        /// </summary>
        private void cbt_Click(object sender, EventArgs e)
        {
            try
            {
                frmCost_FybKdxs frmKdxs = new frmCost_FybKdxs();
                frmKdxs.Tag = this.Tag;
                frmKdxs.xmid = xmid;
                frmKdxs.gcid = gcid;
                frmKdxs.OnSetKdxs += new SetKdxs(frmkdxs_OnSetKdxs);
                if (frmKdxs.ShowDialog() == DialogResult.OK)
                {
                    if (this.ParentForm != null && this.ParentForm.ParentForm != null)
                    {
                        ((frmCost_tj)this.ParentForm.ParentForm).m_mthSetWhetherCompute("all");
                    }
                    LibComputeTJB.Common.m_blnLoadedFl = false;
                }
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached) MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }

        /// <summary>
        /// Each objArr row holds a fee id in column 0 and a factor in column 1. A factor of 0, or
        /// one that does not parse, clears fl and fl1 to null on the DEZJF and JZJF rows of that
        /// fee.
        /// </summary>
        private void frmkdxs_OnSetKdxs(object[,] objArr)
        {
            System.Collections.ArrayList sqlStrarr = new System.Collections.ArrayList();
            for (int i = 0; i < objArr.GetLength(0); i++)
            {
                double fl = 0;
                double.TryParse(objArr[i, 1].ToString(), out fl);
                if (fl == 0)
                {
                    sqlStrarr.Add("update Cost_tj_fyb set fl=null,fl1=null  where xmid=" + xmid + " and gcid=" + gcid + " and fyid = '" + objArr[i, 0].ToString() + "' and code in ('DEZJF','JZJF')");
                }
                else
                {
                    // Both database kinds store the factor times 100; for example 1.2 becomes 120.
                    // Type 0 writes the raw value and then multiplies it in a second statement,
                    // while type 1 multiplies before building the statement.
                    if (LibComputeTJB.Common.intDbType == 0)
                    {

                        sqlStrarr.Add("update Cost_tj_fyb set fl=" + fl + ",fl1=" + fl + "  where xmid=" + xmid + " and gcid=" + gcid + " and fyid = '" + objArr[i, 0].ToString() + "' and code in ('DEZJF','JZJF')");
                        sqlStrarr.Add("update Cost_tj_fyb set  fl=fl*100,fl1=fl1*100  where xmid=" + xmid + " and gcid=" + gcid + " and fyid = '" + objArr[i, 0].ToString() + "' and code in ('DEZJF','JZJF')");
                    }
                    else if (LibComputeTJB.Common.intDbType == 1)
                    {
                        sqlStrarr.Add("update Cost_tj_fyb set fl=" + fl * 100 + ",fl1=" + fl * 100 + "  where xmid=" + xmid + " and gcid=" + gcid + " and fyid = '" + objArr[i, 0].ToString() + "' and code in ('DEZJF','JZJF')");
                    }
                }
            }
            if (sqlStrarr.Count > 0)
                LibComputeTJB.Common.m_lngEditDataBySQLArr(System.Convert.ToByte(this.Tag), (string[])sqlStrarr.ToArray(typeof(string)));
        }

        /// <summary>
        /// Hooked only to text boxes in edit mode. The cast fails for any other sender.
        /// </summary>
        private void ct_Enter(object sender, EventArgs e)
        {
            C1TextBox tx = (C1TextBox)sender;
            oldValue = tx.Text;
        }


        /// <summary>
        /// Refills the flwj combo with the distinct file names that Cost_fl_ml lists for the chosen
        /// sfmc and current zyid, through connection 13. It selects the first entry. If no rows
        /// come back or there is no flwj combo, the list is left as it was.
        /// </summary>
        private void xmct_Leave(object sender, EventArgs e)
        {
            if (sender.GetType().ToString() == "C1.Win.C1List.C1Combo")
            {
                C1.Win.C1List.C1Combo c1combox = (C1.Win.C1List.C1Combo)sender;
                string s1 = "";
                DataTable dtwj = new DataTable();
                if (this.c1SplitterPanel1.Controls["flwj"] != null)
                {
                    s1 = "select distinct wjmc from Cost_fl_ml where sfmc='" + SqlText(c1combox.Text) + "' and zyid=" + LibComputeTJB.Common.zyid;
                    LibComputeTJB.Common.m_lngGetDataBySQL(13, s1, out dtwj);
                    if (dtwj.Rows.Count > 0)
                    {
                        C1Combo ctwj = (C1Combo)this.c1SplitterPanel1.Controls["flwj"];
                        ctwj.DataSource = null;
                        ctwj.DataSource = dtwj;
                        ctwj.DataMember = "wjmc";
                        ctwj.SelectedIndex = 0;
                        ctwj.ColumnWidth = 180;
                        ctwj.HScrollBar.Style = ScrollBarStyleEnum.None;
                    }
                
                }
            }
        }

        /// <summary>
        /// Saves one edited field and carries its side effects into rate, summary and project
        /// tables, then flags the parent form to recompute. The sender's Tag gives the b1 key and
        /// its text gives the new value.
        /// </summary>
        private void ct_Leave(object sender, EventArgs e)
        {
            // For intDbType 0 the save is skipped when the database file at strDBPath[Tag] is
            // missing. Tag must parse as an int index into that array.
            if (LibComputeTJB.Common.intDbType == 0 && !File.Exists(LibComputeTJB.Common.strDBPath[int.Parse(this.Tag.ToString())]))
            {
                return;
            }
            if (init == -1)
            {
                return;
            }
          
            // A text box whose text matches what it held on Enter is not saved again.
            if (sender.GetType().ToString() == "C1.Win.C1Input.C1TextBox")
            {
                if (oldValue == ((C1.Win.C1Input.C1TextBox)sender).Text)
                {
                    return;
                }
            }
          
          
            // Same Tag-gcid key format that GetArrayData used for strAllxx, so both methods
            // address the same rate entries.
            string tg1 = this.Tag.ToString() + "-" + gcid;
            DataTable dt = new DataTable();
            string s = null;
            try
            {
                string ssfl = "";
                string s1 = "";
                string s2 = "";
                string s3 = "";
                System.Collections.ArrayList sqlList1 = new System.Collections.ArrayList();

                if (s1 != "ishw" && s1 != "sjfl" && s1 != "xxfl")
                {
                    DataTable dtfl = null;
                    // Before anything is saved, the current fl and fl1 of the DEZJF and ZJF rows
                    // are captured as update statements, with nulls kept as null. They are
                    // replayed near the end, after UpdateFl may have rewritten those rows.
                    LibComputeTJB.Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag), "select fl,fl1,nid from cost_tj_fyb where xmid = " + xmid + " and gcid = " + gcid + " and (code = 'DEZJF' or code = 'ZJF')", out dtfl);
                    foreach (DataRow dr in dtfl.Rows)
                    {
                        if (string.IsNullOrEmpty(dr["fl"].ToString()))
                            sqlList1.Add("update cost_tj_fyb set fl = null,fl1 = null where nid = " + dr["nid"].ToString());
                        else
                            sqlList1.Add("update cost_tj_fyb set fl = '" + dr["fl"].ToString() + "',fl1 = '" + dr["fl1"].ToString() + "' where nid = " + dr["nid"].ToString());
                    }


                    string sjfl = "";
                    // The current sjfl and xxfl values are captured the same way, for the SJ and
                    // XXGCF rows. The one variable is reused for both reads.
                    LibComputeTJB.Common.m_lngGetStringBySQL(System.Convert.ToByte(this.Tag), "select nr from cost_tj_gcxx where xmid = " + xmid + " and gcid = " + gcid + " and b1 = 'sjfl'", ref sjfl);
                    sqlList1.Add("update cost_tj_fyb set fl = '" + sjfl + "',fl1 = '" + sjfl + "' where xmid = " + xmid + " and gcid = " + gcid + " and code = 'SJ'");

                    LibComputeTJB.Common.m_lngGetStringBySQL(System.Convert.ToByte(this.Tag), "select nr from cost_tj_gcxx where xmid = " + xmid + " and gcid = " + gcid + " and b1 = 'xxfl'", ref sjfl);
                    sqlList1.Add("update cost_tj_fyb set fl = '" + sjfl + "',fl1 = '" + sjfl + "' where xmid = " + xmid + " and gcid = " + gcid + " and code = 'XXGCF'");
                    
                }
                // Combos and text boxes both carry the b1 key in Tag; s1 is the key and s2 the new
                // text.
                if (sender.GetType().ToString() == "C1.Win.C1List.C1Combo")
                {
                    C1.Win.C1List.C1Combo ct = (C1.Win.C1List.C1Combo)sender;
                    s1 = ct.Tag.ToString();
                    s2 = ct.Text;
                }
                else
                {
                    C1TextBox tb = (C1TextBox)sender;
                    s1 = tb.Tag.ToString();
                    s2 = tb.Text;
                }
                //保存Cost_tj_gcxx数据
                s = "update  Cost_tj_gcxx  set nr='" + SqlText(s2) + "'  where xmid=" + int.Parse(xmid) + " and gcid=" + int.Parse(gcid) + " and b1='" + s1 + "'";
                LibComputeTJB.Common.m_lngEditDataBySQL(System.Convert.ToByte(this.Tag), s);
                //单位工程性质处理
                LibComputeTJB.Common.m_lngGetStringBySQL(System.Convert.ToByte(this.Tag), "select type from Cost_tj_gcxx where  xmid=" + xmid + " and gcid=" + gcid + " and b1='" + s1 + "'", ref ssfl);
                if (ssfl != "0" && s1 != "ishw" && s1 != "sjfl" && s1 != "xxfl")
                {
                    UpdateFl(System.Convert.ToByte(this.Tag), 1);
                    LibComputeTJB.Common.UpdateFl(System.Convert.ToByte(this.Tag), xmid, gcid);
                }


                //添加对设备费率修改时的

                if (s1 == "sbfl")
                {
                    LibComputeTJB.Common.m_lngEditDataBySQL(System.Convert.ToByte(this.Tag), "update Cost_tj_zjb set sbfl='" + SqlText(s2) + "' where xmid=" + xmid + " and gcid=" + gcid + " and delb=9");
                    LibComputeTJB.Common.m_lngEditDataBySQL(System.Convert.ToByte(this.Tag), "update Cost_tj_tjb set sbfl='" + SqlText(s2) + "' where xmid=" + xmid + " and gcid=" + gcid + " and delb=9");
                    LibComputeTJB.Common.isfl = true;
                    string strSbflSql = "update  Cost_tj_gcxx set nr='" + SqlText(s2) + "' where xmid=" + xmid + " and gcid=" + gcid + " and b1='sbfl'";
                    LibComputeTJB.Common.m_lngEditDataBySQL(System.Convert.ToByte(this.Tag), strSbflSql);

                    if (this.ParentForm != null && this.ParentForm.ParentForm != null)
                    {
                        ((frmCost_tj)this.ParentForm.ParentForm).isfreshen = true;
                    }
                    LibComputeTJB.Common.m_blnLoadedFl = false;

                    LibComputeTJB.Common.sbfl = s2;
                }

                // Editing one of the three amount fields recomputes its tiered fee exactly as at
                // load time and shows it in the registered text box. That box exists only if its
                // row was loaded, and an empty or non-positive amount gives 0.
                if(s1 == "jgsbysjl")
                {
                    decimal dectemp1 = 0;
                    decimal.TryParse(s2, out dectemp1);
                    if (s2 != "" && dectemp1 > 0)
                    {
                        DataTable dtFl = new DataTable();
                        string strsqlnr = "select range1,range2,fl,stage  from Cost_tj_ysfl where type=1";
                        LibComputeTJB.Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag), strsqlnr, out dtFl);
                        decimal flvalue = 0;
                        foreach (DataRow rr in dtFl.Rows)
                        {
                            if (decimal.Parse(rr["range2"].ToString()) <= decimal.Parse(s2))
                                flvalue += decimal.Parse(rr["fl"].ToString());
                            else
                            {
                                decimal tempvalue = decimal.Parse(s2) - decimal.Parse(rr["range1"].ToString());
                                flvalue += Math.Ceiling(tempvalue / decimal.Parse(rr["stage"].ToString())) * decimal.Parse(rr["fl"].ToString());
                            }
                        }
                        LibComputeTJB.Common.jsbpsfl[tg1] = flvalue;
                    }
                    else
                    {
                        LibComputeTJB.Common.jsbpsfl[tg1] = 0;
                  
                    }
                    CommonRef.jgsbpsflTxt.Text = LibComputeTJB.Common.jsbpsfl[tg1].ToString();
                }

                if (s1 == "jgzcysjl")
                {
                    decimal dectemp1 = 0;
                    decimal.TryParse(s2, out dectemp1);
                    if (s2 != "" && dectemp1 > 0)
                    {
                        DataTable dtFl = new DataTable();
                        string strsqlnr = "select range1,range2,fl,stage  from Cost_tj_ysfl where type=1";
                        LibComputeTJB.Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag), strsqlnr, out dtFl);
                        decimal flvalue = 0;
                        foreach (DataRow rr in dtFl.Rows)
                        {
                            if (decimal.Parse(rr["range2"].ToString()) <= decimal.Parse(s2))
                                flvalue += decimal.Parse(rr["fl"].ToString());
                            else
                            {
                                decimal tempvalue = decimal.Parse(s2) - decimal.Parse(rr["range1"].ToString());
                                flvalue += Math.Ceiling(tempvalue / decimal.Parse(rr["stage"].ToString())) * decimal.Parse(rr["fl"].ToString());
                            }
                        }
                        LibComputeTJB.Common.jzcpsfl[tg1] = flvalue;
                    }
                    else
                    {
                        LibComputeTJB.Common.jzcpsfl[tg1] = 0;
                 
                    }
                    CommonRef.jgzcpsflTxt.Text = LibComputeTJB.Common.jzcpsfl[tg1].ToString();
                  
                }

                if (s1 == "sbcjysjl")
                {
                    decimal dectemp1 = 0;
                    decimal.TryParse(s2, out dectemp1);
                    if (s2 != "" && dectemp1 > 0)
                    {
                        DataTable dtFl = new DataTable();
                        string strsqlnr = "select range1,range2,fl,stage  from Cost_tj_ysfl where type=2";
                        LibComputeTJB.Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag), strsqlnr, out dtFl);
                        decimal flvalue = 0;
                        foreach (DataRow rr in dtFl.Rows)
                        {
                            if (decimal.Parse(rr["range2"].ToString()) <= decimal.Parse(s2))
                                flvalue += decimal.Parse(rr["fl"].ToString());
                            else
                            {
                                decimal tempvalue = decimal.Parse(s2) - decimal.Parse(rr["range1"].ToString());
                                flvalue += Math.Ceiling(tempvalue / decimal.Parse(rr["stage"].ToString())) * decimal.Parse(rr["fl"].ToString());
                            }
                        }
                        LibComputeTJB.Common.sbyzfl[tg1] = flvalue;
                    }
                    else
                    {
                        LibComputeTJB.Common.sbyzfl[tg1] = 0;
                     
                    }
                    CommonRef.sbysflTxt.Text = LibComputeTJB.Common.sbyzfl[tg1].ToString();
                    List<string> sqllist2 = new List<string>();
                    // A zero sbcjysjl fee falls back to the plain sbfl rate. Either way, the
                    // chosen rate is written to both YGSBYZFHS and JGSBYZFHS fee rows and to the
                    // delb=9 rows of the two detail tables.
                    if (LibComputeTJB.Common.sbyzfl[tg1] == 0)
                    {                      
                        sqllist2.Add("update Cost_tj_fyb set fl='" + LibComputeTJB.Common.sbfl + "' where xmid=" + xmid + " and gcid=" + gcid + " and code='YGSBYZFHS'");
                        sqllist2.Add("update Cost_tj_fyb set fl='" + LibComputeTJB.Common.sbfl + "' where xmid=" + xmid + " and gcid=" + gcid + " and code='JGSBYZFHS'");
                        sqllist2.Add("update Cost_tj_tjb set sbfl='" + LibComputeTJB.Common.sbfl + "' where xmid=" + xmid + " and gcid=" + gcid + " and delb=9");
                        sqllist2.Add("update Cost_tj_zjb set sbfl='" + LibComputeTJB.Common.sbfl + "' where xmid=" + xmid + " and gcid=" + gcid + " and delb=9");
                        CommonRef.sbysflTxt.Text = LibComputeTJB.Common.sbfl;
                    }
                    else
                    {
                        sqllist2.Add("update Cost_tj_fyb set fl='" + LibComputeTJB.Common.sbyzfl[tg1] + "' where xmid=" + xmid + " and gcid=" + gcid + " and code='YGSBYZFHS'");
                        sqllist2.Add("update Cost_tj_fyb set fl='" + LibComputeTJB.Common.sbyzfl[tg1] + "' where xmid=" + xmid + " and gcid=" + gcid + " and code='JGSBYZFHS'");
                        sqllist2.Add("update Cost_tj_tjb set sbfl='" + LibComputeTJB.Common.sbyzfl[tg1] + "' where xmid=" + xmid + " and gcid=" + gcid + " and delb=9");
                        sqllist2.Add("update Cost_tj_zjb set sbfl='" + LibComputeTJB.Common.sbyzfl[tg1] + "' where xmid=" + xmid + " and gcid=" + gcid + " and delb=9");
                    }

                    if (sqllist2.Count > 0)
                    {
                        LibComputeTJB.Common.m_blnLoadedFl = false;
                        LibComputeTJB.Common.m_lngEditDataBySQLArr(System.Convert.ToByte(this.Tag), sqllist2.ToArray());
                    }
                }

                // The digit settings go straight into Common. A non-numeric value makes
                // Convert.ToInt16 throw into the catch, which shows the message.
                if (s1 == "xsw1")
                {
                    if (!string.IsNullOrEmpty(s2))
                        LibComputeTJB.Common.m_intPriceDigits = Convert.ToInt16(s2);
                }
                else if (s1 == "xsw2")
                {
                    if (!string.IsNullOrEmpty(s2))
                        LibComputeTJB.Common.m_intSumDigits = Convert.ToInt16(s2);
                }
                else if (s1 == "xsw3")
                {
                    if (!string.IsNullOrEmpty(s2))
                        LibComputeTJB.Common.m_intAmountDigits = Convert.ToInt16(s2);
                }



                //高速公路软件独有
                if (s1 == "sfmc")
                {
                    string strdqlb = "";
                    s = "select nr from Cost_sd_sf  where mc='" + SqlText(s2) + "'";
                    LibComputeTJB.Common.m_lngGetStringBySQL(3, s, ref strdqlb);
                    s = "update  Cost_tj_gcxx set nr='" + strdqlb + "' where xmid=" + xmid + " and gcid=" + gcid + " and b1='dqlb'";
                    LibComputeTJB.Common.m_lngEditDataBySQL(System.Convert.ToByte(this.Tag), s);

                    //刷新地区类别的值
                    this.c1SplitterPanel1.Controls["dqlb"].Text = strdqlb;
                }
                // Cost_sd_tzgs gives two candidate values for the code, mc and mc1. The literal
                // "是" selects mc and anything else selects mc1. The result goes into the matching
                // cjsgs or jjsgs editor, into Common, and into Cost_tj_gcxx. The lookup must
                // return at least one row.
                if (s1 == "ctzfs" || s1 == "jtzfs")
                {
                    s = "select mc,mc1 from Cost_sd_tzgs  where code='" + s1 + "'";
                    LibComputeTJB.Common.m_lngGetDataBySQL(3, s, out dt);
                    if (s1.Trim() == "ctzfs")
                    {
                        if (s2.Trim() == "是")
                        {
                            this.c1SplitterPanel1.Controls["cjsgs"].Text = dt.Rows[0]["mc"].ToString();
                            LibComputeTJB.Common.cjsgs = dt.Rows[0]["mc"].ToString();
                        }
                        else
                        {
                            this.c1SplitterPanel1.Controls["cjsgs"].Text = dt.Rows[0]["mc1"].ToString();
                            LibComputeTJB.Common.cjsgs = dt.Rows[0]["mc1"].ToString();
                        }
                        s = "update  Cost_tj_gcxx set nr='" + LibComputeTJB.Common.cjsgs + "' where xmid=" + xmid + " and gcid=" + gcid + " and b1='cjsgs'";
                        LibComputeTJB.Common.m_lngEditDataBySQL(System.Convert.ToByte(this.Tag), s);
                    }
                    if (s1.Trim() == "jtzfs")
                    {
                        if (s2.Trim() == "是")
                        {
                            this.c1SplitterPanel1.Controls["jjsgs"].Text = dt.Rows[0]["mc"].ToString();
                            LibComputeTJB.Common.jjsgs = dt.Rows[0]["mc"].ToString();
                        }
                        else
                        {
                            this.c1SplitterPanel1.Controls["jjsgs"].Text = dt.Rows[0]["mc1"].ToString();
                            LibComputeTJB.Common.jjsgs = dt.Rows[0]["mc1"].ToString();
                        }
                        s = "update  Cost_tj_gcxx set nr='" + LibComputeTJB.Common.jjsgs + "' where xmid=" + xmid + " and gcid=" + gcid + " and b1='jjsgs'";
                        LibComputeTJB.Common.m_lngEditDataBySQL(System.Convert.ToByte(this.Tag), s);
                    }
                }

                // zcgcf and sbgcf also set ggftype on the delb=8 and delb=9 rows respectively, and
                // raise their Common flags.
                if (s1 == "zcgcf")
                {
                    LibComputeTJB.Common.zcgcf = s2;
                    s = "update  Cost_tj_gcxx set nr='" + SqlText(s2) + "' where xmid=" + xmid + " and gcid=" + gcid + " and b1='zcgcf'";
                    LibComputeTJB.Common.m_lngEditDataBySQL(System.Convert.ToByte(this.Tag), s);

                    LibComputeTJB.Common.m_lngEditDataBySQL(System.Convert.ToByte(this.Tag), "update Cost_tj_zjb set ggftype='" + SqlText(s2) + "' where xmid=" + xmid + " and gcid=" + gcid + " and delb=8");

                    LibComputeTJB.Common.iszcf = true;
                }
                if (s1 == "sbgcf")
                {
                    LibComputeTJB.Common.sbgcf = s2;
                    s = "update  Cost_tj_gcxx set nr='" + SqlText(s2) + "' where xmid=" + xmid + " and gcid=" + gcid + " and b1='sbgcf'";
                    LibComputeTJB.Common.m_lngEditDataBySQL(System.Convert.ToByte(this.Tag), s);

                    LibComputeTJB.Common.m_lngEditDataBySQL(System.Convert.ToByte(this.Tag), "update Cost_tj_zjb set ggftype='" + SqlText(s2) + "' where xmid=" + xmid + " and gcid=" + gcid + " and delb=9");

                    LibComputeTJB.Common.issbf = true;
                }
                if (s1 == "iswh")
                {
                    NormalFunction.m_blnIsWh = s2 == "是";                
                }             
                // A jjlb change marks the grandparent form's report for editing, records the new
                // value, and rewrites the summary formulas through UpdateHzbFl.
                if (s1 == "jjlb")
                {
                   ((frmCost_tj)this.ParentForm.ParentForm).blnEditBB = true;
                   ((frmCost_tj)(this.ParentForm.ParentForm)).JJLBBB = s2.ToString();
                   UpdateHzbFl(s2);
                 
                }
                if (s1 == "gcmc")
                {
                    CommonRef.m_fgcxx.label2.Text = s2;
                }
                // jzmj and jzdw are mirrored into the zbsl and zbdw columns of the project row in
                // Cost_tj_xmb.
                if (s1 == "jzmj")
                {
                    s = "update Cost_tj_xmb set zbsl='" + SqlText(s2.Trim()) + "' where gcid=" + int.Parse(gcid) + " and xmid=" + int.Parse(xmid) + "";
                    LibComputeTJB.Common.m_lngEditDataBySQL(System.Convert.ToByte(this.Tag), s);
                }
                else if (s1 == "jzdw")
                {
                    s = "update Cost_tj_xmb set zbdw='" + SqlText(s2.Trim()) + "' where gcid=" + int.Parse(gcid) + " and xmid=" + int.Parse(xmid) + "";
                    LibComputeTJB.Common.m_lngEditDataBySQL(System.Convert.ToByte(this.Tag), s);
                }
               
                // Cost_tj_set may hold an update template for this key. @xmid and @gcid are filled
                // in, and @xs becomes the new value, or null when it is empty.
                s = "select nr from cost_tj_set where xmid='" + xmid + "' and xmid='" + xmid + "' and code='" + s1 + "'";
                LibComputeTJB.Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag), s, out dt);
                if (dt.Rows.Count > 0 && dt.Rows[0][0] != null && dt.Rows[0][0].ToString().Trim().Contains("update"))
                {
                    string sqlstr = dt.Rows[0][0].ToString().Trim().Replace("@xmid", xmid);
                    sqlstr = sqlstr.Replace("@gcid", gcid);
                    if (s2.Trim() == "")
                    {
                        sqlstr = sqlstr.Replace("@xs", "null");
                    }
                    else
                    {
                        if (LibComputeTJB.Common.intDbType == 0)
                        {
                            string xs = s2.Trim();
                            decimal xsNum;
                            // For intDbType 0, a number that parses under the invariant culture is
                            // inserted as it is, such as 1.5. Any other text is quoted and
                            // escaped. '@xs' is replaced before the bare @xs, so a placeholder
                            // already in quotes is not quoted twice.
                            if (decimal.TryParse(xs, NumberStyles.Float, CultureInfo.InvariantCulture, out xsNum))
                            {
                                sqlstr = sqlstr.Replace("@xs", xs);
                            }
                            else
                            {
                                sqlstr = sqlstr.Replace("'@xs'", "'" + SqlText(xs) + "'").Replace("@xs", "'" + SqlText(xs) + "'");
                            }
                        }
                        else if (LibComputeTJB.Common.intDbType == 1)
                        {
                            // intDbType 1 always quotes the value and casts fl and fl1 to float in
                            // comparisons. "=fl1" is replaced before "=fl", otherwise the shorter
                            // pattern would also match inside "=fl1".
                            sqlstr = sqlstr.Replace("@xs", "'" + SqlText(s2.Trim()) + "'").Replace("=fl1", "=cast(fl1 as float)").Replace("=fl", "=cast(fl as float)");
                        }
                    }
                    // For gdsg the template runs only when the value is the literal "是"; other
                    // values leave the database as it is.
                    if (s1 == "gdsg")
                    {
                        if (s2 == "是")
                        {
                            LibComputeTJB.Common.m_lngEditDataBySQL(System.Convert.ToByte(this.Tag), sqlstr);
                        }
                    }
                    else
                    {
                        LibComputeTJB.Common.m_lngEditDataBySQL(System.Convert.ToByte(this.Tag), sqlstr);
                    }

               

                    if (this.ParentForm != null && this.ParentForm.ParentForm != null)
                    {
                        ((frmCost_tj)this.ParentForm.ParentForm).m_mthSetWhetherCompute("all");
                    }
                    LibComputeTJB.Common.m_blnLoadedFl = false;
                }
                else if (s1 == "dqlb")
                {
                    string scd = "";
                    if (s2 == "东北地区")
                    {
                        scd = "update cost_tj_cjb set scdj=78.43 where cjid='00010001' and gcid='" + gcid + "';update cost_tj_hlb set scdj=78.43 where cjid='00010001' and gcid='" + gcid + "';";
                    }
                    else
                    {
                        scd = "update cost_tj_cjb set scdj=69.41 where cjid='00010001' and gcid='" + gcid + "';update cost_tj_hlb set scdj=69.41 where cjid='00010001' and gcid='" + gcid + "';";
                    }
                    LibComputeTJB.Common.m_lngEditDataBySQL(System.Convert.ToByte(this.Tag), scd);
                }

                // For rate-driven fields, the fee-row snapshot taken at the start is replayed
                // first. The field's code column then decides which Cost_tj_fyb rows get the new
                // value.
                if (ssfl != "0")
                {
                    if (s1 != "ishw" && s1 != "sjfl" && s1 != "xxfl")
                    {
                        LibComputeTJB.Common.m_lngEditDataBySQLArr(System.Convert.ToByte(this.Tag), (string[])sqlList1.ToArray(typeof(string)));
                    }
                  
                    //取得Cost_tj_gcxx中的code编码
                    s = "select code from Cost_tj_gcxx where xmid=" + xmid + " and gcid=" + gcid + " and b1='" + s1 + "'";
                    LibComputeTJB.Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag), s, out dt);
                    if (dt.Rows.Count > 0)
                    {
                        string sqlstr = "";
                        if (dt.Rows[0][0] != null && dt.Rows[0][0].ToString().Trim() != "")
                        {
                            // A comma list of codes writes the value to every listed code, even
                            // when it is empty or zero. For example, "A,B" with 3 produces two
                            // updates.
                            if (dt.Rows[0][0].ToString().Contains(","))
                            {
                                string[] codearr = dt.Rows[0][0].ToString().Split(',');
                                foreach (string li in codearr)
                                {
                                    sqlstr = "update Cost_tj_fyb set fl='" + SqlText(s2) + "',fl1='" + SqlText(s2) + "' where xmid=" + xmid + " and gcid=" + gcid + " and code='" + li + "'";
                                    LibComputeTJB.Common.m_lngEditDataBySQL(System.Convert.ToByte(this.Tag), sqlstr);
                                }
                            }
                            else
                            {
                                // A single code is written only when the value parses as a
                                // positive number, so "0" or text leaves that fee row as it was.
                                decimal dectemp1 = 0;
                                decimal.TryParse(s2, out dectemp1);
                                if (dectemp1 > 0)
                                {
                                    sqlstr = "update Cost_tj_fyb set fl='" + SqlText(s2) + "',fl1='" + SqlText(s2) + "' where xmid=" + xmid + " and gcid=" + gcid + " and code='" + dt.Rows[0][0].ToString() + "'";
                                    LibComputeTJB.Common.m_lngEditDataBySQL(System.Convert.ToByte(this.Tag), sqlstr);
                                }
                                // xxfl also sets the xxgcf flag in Cost_tj_xmb: "1" when the value
                                // is zero or does not parse, "2" otherwise.
                                if (s1 == "xxfl")
                                {
                                    decimal dectemp2 = 0;
                                    decimal.TryParse(s2.Trim(), out dectemp2);
                                    string strflag = dectemp2 == 0 ? "1" : "2";
                                    LibComputeTJB.Common.m_lngEditDataBySQL(System.Convert.ToByte(this.Tag), "update cost_tj_xmb set xxgcf = '" + strflag + "' where xmid = '" + xmid + "' and gcid = '" + gcid + "'");
                                }
                            }
                        }
                    }

                    if (this.ParentForm != null && this.ParentForm.ParentForm != null)
                    {
                        ((frmCost_tj)this.ParentForm.ParentForm).m_mthSetWhetherCompute("all");
                    }
                    LibComputeTJB.Common.m_blnLoadedFl = false;
                }

                if (sender.GetType().ToString() == "C1.Win.C1Input.C1TextBox")
                {
                    DataTable dtxm = new DataTable();
                    s3 = null;
                    if (LibComputeTJB.Common.intDbType == 0)
                    {
                        s3 = "pragma table_info('Cost_tj_xmb')";
                    }
                    else if (LibComputeTJB.Common.intDbType == 1)
                    {
                        s3 = "select syscolumns.name,systypes.name from syscolumns,systypes where syscolumns.xusertype=systypes.xusertype and syscolumns.id=object_id('Cost_tj_xmb')";
                    }
                    LibComputeTJB.Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag), s3, out dtxm);

                    C1TextBox tttb = ((C1.Win.C1Input.C1TextBox)sender);
                    s = "update  Cost_tj_gcxx  set nr='" + SqlText(s2) + "'  where xmid=" + int.Parse(xmid) + " and gcid=" + int.Parse(gcid) + " and b1='" + s1 + "'";
                    LibComputeTJB.Common.m_lngEditDataBySQL(System.Convert.ToByte(this.Tag), s);
                    // The mirror update runs only when a column named after the b1 key was found,
                    // so keys without a matching column write nothing extra.
                    DataRow[] rows = dtxm.Select("name='" + s1 + "'");
                    if (rows.Length > 0)
                    {
                        s3 = "update Cost_tj_xmb set " + s1 + "='" + SqlText(s2.Trim()) + "' where gcid=" + int.Parse(gcid) + " and xmid=" + int.Parse(xmid) + "";
                        LibComputeTJB.Common.m_lngEditDataBySQL(System.Convert.ToByte(this.Tag), s3);
                    }                   
                }
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, this one shows the error message to the user even
                // without a debugger.
                if (Debugger.IsAttached) MessageBox.Show(ex.StackTrace, ex.Message);
                else MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Looks up rates for every rate code in cost_fl_flset by filling its condition with this
        /// project's type=1 field values. It writes the matching rates into cost_tj_fyb. When lb is
        /// 1, it also runs the follow-up SQL stored with each matching rate.
        /// </summary>
        public void UpdateFl(byte m_bydb, int lb)
        {
            try
            {
                DataTable dt = new DataTable();
                // Rate definitions are read from connection slot 4, while project rows are read
                // from and written to m_bydb.
                byte bytdb = 4;
                string sqlstr = "";
                System.Collections.ArrayList arr1 = new System.Collections.ArrayList();
                dt = new DataTable();
                LibComputeTJB.Common.m_lngGetDataBySQL(m_bydb, "select * from cost_tj_gcxx where gcid=" + gcid + " and xmid=" + xmid + " and type=1", out dt);


                string strallfl = "select a.tname as code,a.strcz,b.mc from cost_fl_flset a left join cost_fl_flbtm b on a.tname=b.code   where   code is not null";
                if (LibComputeTJB.Common.intDbType == 1)
                {
                    strallfl = "select a.tname as code,a.strcz,b.mc from cost_fl_flset a left join cost_fl_flbtm b on a.tname=b.code and a.mbid = b.mbid  and a.mbid=" + LibComputeTJB.Common.strMBID + "  where code is not null";
                }
                DataTable dtallfl = new DataTable();
                DataTable dtflxx = new DataTable();
                LibComputeTJB.Common.m_lngGetDataBySQL(bytdb, strallfl, out dtallfl);

                string s = "";
                string s1 = "1";
                // Value put in place of @XS in the follow-up SQL of each matching rate.
                s1 = LibComputeTJB.Common.m_getsqlblz("select hsnr from cost_zy_hsxx where fzh='whrg' and hslb=9", 21);
                string sqlwr = "";
                for (int i = 0; i < dtallfl.Rows.Count; i++)
                {
                    // Codes with no condition text are skipped entirely.
                    if (!string.IsNullOrEmpty(dtallfl.Rows[i][1].ToString()))
                    {
                        sqlwr = dtallfl.Rows[i][1].ToString();
                        if (sqlwr.Trim().Length > 0)
                        {
                            sqlstr = " code='" + dtallfl.Rows[i][0].ToString() + "' and " + sqlwr;
                        }
                        else
                        {
                            sqlstr = " code='" + dtallfl.Rows[i][0].ToString() + "'";
                        }
                        // The condition is uppercased, and then every @B1 placeholder is replaced
                        // by that field's nr. For example, with b1 abc and nr 3, "x=@abc" becomes
                        // "X=@ABC" and then "X=3". The nr values themselves are inserted
                        // unchanged.
                        sqlstr = sqlstr.ToUpper();
                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            sqlstr = sqlstr.Replace("@" + dt.Rows[j]["b1"].ToString().ToUpper(), dt.Rows[j]["nr"].ToString());
                        }

                        // Grouping by rate, QFLB and sqlstr gives one entry per distinct result.
                        // With intDbType 1 the lookup is limited to the current mbid.
                        s = "select rate,QFLB,sqlstr from cost_fl_flxx where " + sqlstr + " group by rate,QFLB,sqlstr";
                        if (LibComputeTJB.Common.intDbType == 1)
                        {
                            s = "select rate,QFLB,sqlstr from cost_fl_flxx where mbid = '"+LibComputeTJB.Common.strmbid+"' and " + sqlstr + " group by rate,QFLB,sqlstr";
                        }
                        LibComputeTJB.Common.m_lngGetDataBySQL(bytdb, s, out dtflxx);
                        if (dtflxx.Rows.Count > 0)
                        {
                            for (int j = 0; j < dtflxx.Rows.Count; j++)
                            {
                                string sqlname = "";
                                // A non-empty QFLB limits the update to the fee whose
                                // cost_tj_fylist title matches it. Otherwise every row with the
                                // code in this project is updated.
                                if (!string.IsNullOrEmpty(dtflxx.Rows[j][1].ToString()))
                                {
                                    sqlname = " and fyid=(select id from cost_tj_fylist where title='" + dtflxx.Rows[j][1].ToString() + "' and xmid=" + xmid + " and gcid=" + gcid + ")";
                                }
                                else
                                {
                                    sqlname = "";
                                }

                                
                                arr1.Add("update cost_tj_fyb set fl='" + dtflxx.Rows[j][0].ToString() + "'  where code='" + dtallfl.Rows[i][0].ToString() + "' " + sqlname + "  and xmid=" + xmid + " and gcid=" + gcid);
                                if (dtflxx.Rows[j][2].ToString().Length > 0 && lb == 1)
                                {
                                    s = dtflxx.Rows[j][2].ToString();
                                    s = s.Replace("@GCID", gcid);
                                    s = s.Replace("@XS", s1);
                                    arr1.Add(s);
                                }

                            }

                        }
                    }
                }
                // All statements are sent in one array call. The parent form is then told to
                // recompute, and the cached rates are marked stale.
                if (arr1.Count > 0)
                {
                    LibComputeTJB.Common.m_lngEditDataBySQLArr(m_bydb, (string[])arr1.ToArray(typeof(string)));
                }
                if (this.ParentForm != null && this.ParentForm.ParentForm != null)
                {
                    ((frmCost_tj)this.ParentForm.ParentForm).m_mthSetWhetherCompute("all");
                }
                LibComputeTJB.Common.m_blnLoadedFl = false;
            }
            catch (Exception ex)
            {
                // Failures are shown only under a debugger; otherwise no rates change if the error
                // came before the batch.
                if (Debugger.IsAttached) MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }

      
        /// <summary>
        /// 根据第二张表中datasource的值获取name值作为combo的数据源
        /// </summary>
        private void GetDataSource(string tname ,bool isChannge)
        {
            string sqlnr = null;
            string connectString = null;
            DataTable dt = new DataTable();
            DataTable dt1 = new DataTable();
            DataTable dtsf = new DataTable();
            string strsssf="";
            string[] strsqlnr1=null;

            try
            {
                foreach (Control ctrl in c1SplitterPanel1.Controls)
                {
                    if (ctrl is C1Combo)
                    {
                        C1Combo ct = (C1Combo)ctrl;

                        // Edit mode reads the spec for this project through Tag; template mode
                        // reads the template spec through commonLink.
                        sqlnr = "select datasource from " + tname + "  where b1='" + ct.Tag + "' and xmid=" + xmid + " and gcid=" + gcid + "";
                        if (isChannge)
                        {
                            LibComputeTJB.Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag), sqlnr, out dt);
                        }
                        else
                        {
                            sqlnr = "select datasource from " + tname + "  where b1='" + ct.Tag + "'";
                            LibComputeTJB.Common.m_lngGetDataBySQL(System.Convert.ToByte(commonLink), sqlnr, out dt);
                            // In template mode the sfmc text is remembered so that a later flwj
                            // combo, when strMBID is "2", lists only the files for that sfmc. This
                            // depends on sfmc coming first in panel order.
                            if (ct.Tag.ToString() == "sfmc")
                            {
                                strsssf = ct.Text;
                            }
                            if (ct.Tag.ToString() == "flwj" && LibComputeTJB.Common.strMBID == "2")
                            {
                                sqlnr = "select distinct wjmc from Cost_fl_ml where sfmc='" + SqlText(strsssf) + "' and zyid=" + LibComputeTJB.Common.zyid +"" + " and mbid=" + LibComputeTJB.Common.strMBID;
                                LibComputeTJB.Common.m_lngGetDataBySQL(13, sqlnr, out dtsf);
                                ct.DataSource = dtsf;
                                ct.DataMember = "wjmc";
                                if (isChannge)
                                {
                                    ct.ColumnWidth = 300;
                                }
                                else
                                {
                                    ct.ColumnWidth = 180;
                                }
                                ct.HScrollBar.Style = ScrollBarStyleEnum.None;
                            }
                        }


                        if (dt.Rows.Count > 0)
                        {
                            if (dt.Rows[0][0].ToString() != "")
                            {


                                string tempB1 = "";
                                if (isChannge)
                                {
                                    DataTable tempxm = new DataTable();
                                    // A spec with ';' after its first character names a table
                                    // before the ';'; its mc column is listed, filtered by zyid
                                    // and ordered by sortid. Edit mode takes that zyid from the
                                    // project's Cost_tj_xmb row, and template mode from the zyid
                                    // field.
                                    if (dt.Rows[0][0].ToString().IndexOf(';') > 0)
                                    {
                                        tempB1 = dt.Rows[0][0].ToString().Split(';')[0];
                                        string tnamedg = "select zyid from Cost_tj_xmb where xmid=" + int.Parse(xmid) + " and gcid=" + int.Parse(gcid);
                                        LibComputeTJB.Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag), tnamedg, out tempxm);
                                        if (tempxm.Rows.Count > 0 && tempxm.Rows[0][0] != null && tempxm.Rows[0][0].ToString().Trim() != "")
                                            connectString = "select mc from " + tempB1 + " where zyid=" + int.Parse(tempxm.Rows[0][0].ToString()) + " order by sortid";
                                    }
                                    else if (dt.Rows[0][0].ToString().Contains("select "))
                                    {
                                        tempB1 = dt.Rows[0][0].ToString();
                                        tempB1 = tempB1.Replace("@zyid", LibComputeTJB.Common.zyid.ToString());
                                        connectString = tempB1;
                                    }
                                    else
                                    {
                                        tempB1 = dt.Rows[0][0].ToString();
                                        connectString = "select mc from " + tempB1;
                                    }
                                }
                                else
                                {
                                    if (dt.Rows[0][0].ToString().IndexOf(';') > 0)
                                    {
                                        tempB1 = dt.Rows[0][0].ToString().Split(';')[0];
                                        connectString = "select mc from " + tempB1 + " where zyid=" + zyid+" order by sortid ASC";
                                    }
                                    else if (dt.Rows[0][0].ToString().Contains("select "))
                                    {
                                        tempB1 = dt.Rows[0][0].ToString();
                                        tempB1 = tempB1.Replace("@zyid", LibComputeTJB.Common.zyid.ToString());
                                        connectString = tempB1;
                                    }                                   
                                    else
                                    {
                                        tempB1 = dt.Rows[0][0].ToString();
                                        connectString = "select mc from " + tempB1 ;
                                    }


                                }
                                // A spec containing '|' overrides the query built above.
                                // Cost_sd_xx supplies a table with an mc column, and each piece
                                // becomes a row; for example "A|B|C" adds rows A, B and C.
                                if (dt.Rows[0][0].ToString().Contains("|"))
                                {
                                    connectString = "select mc from Cost_sd_xx where nid<0";
                                    LibComputeTJB.Common.m_lngGetDataBySQL(System.Convert.ToByte(commonLink), connectString, out dt1);
                                    strsqlnr1 = dt.Rows[0][0].ToString().Split('|');
                                    for (int z = 0; z < strsqlnr1.Length; z++)
                                    {
                                        DataRow row = dt1.NewRow();
                                        row["mc"] = strsqlnr1[z];
                                        dt1.Rows.Add(row);
                                    }
                                    dt1.AcceptChanges();
                                }
                                else
                                {
                                    // List data always comes through commonLink, even in edit
                                    // mode.
                                    LibComputeTJB.Common.m_lngGetDataBySQL(System.Convert.ToByte(commonLink), connectString, out dt1);
                                }
                                ct.DataSource = dt1;
                                ct.DataMember = "mc";
                                // The list column width matches the editor width chosen in
                                // GetArrayData: 300 in edit mode, 180 otherwise.
                                if (isChannge)
                                {
                                    ct.ColumnWidth = 300;
                                }
                                else
                                {
                                    ct.ColumnWidth = 180;
                                }
                                ct.HScrollBar.Style = ScrollBarStyleEnum.None;


                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached) MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }





        /// <summary>
        /// Applies m_strVisualStyle when the control loads, so the field must be set before the
        /// control is shown.
        /// </summary>
        private void attriControl_Load(object sender, EventArgs e)
        {
            CommonFunction.m_mthSetVisualStyle(this, m_strVisualStyle);
        }



        /// <summary>
        /// Re-applies template visibility and list sources for category flmc to the editors already
        /// on the panel. Cost_sd_xx is read on connection 3 for each editor's b1 key. A label is
        /// matched to its editor by comparing the label text with the row's mc, as GetArrayData
        /// wrote it.
        /// </summary>
        public void Reflash(string flmc)
        {
            try
            {
                DataTable dt = new DataTable();
                DataTable dt1 = new DataTable();
                for (int i = 0; i < this.c1SplitterPanel1.Controls.Count; i++)
                {
                    if (this.c1SplitterPanel1.Controls[i].GetType().ToString() == "C1.Win.C1List.C1Combo")
                    {
                        C1.Win.C1List.C1Combo c1c1 = (C1.Win.C1List.C1Combo)this.c1SplitterPanel1.Controls[i];
                        string s = "";
                        if (LibComputeTJB.Common.intDbType == 1)
                        {
                            // The mbid filter is added only for intDbType 1; the text box query
                            // below always includes it.
                            s = "select datasource,isyc,mc from Cost_sd_xx where b1='"+c1c1.Tag.ToString()+"' and zyid="+LibComputeTJB.Common.zyid+" and mbid="+LibComputeTJB.Common.strMBID+" and flmc='"+flmc+"'";
                        }
                        else
                        {
                            s = "select datasource,isyc,mc from Cost_sd_xx where b1='" + c1c1.Tag.ToString() + "' and zyid=" + LibComputeTJB.Common.zyid + " and flmc='" + flmc + "'";
                        }
                        LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte((byte)3), s ,out dt);

                        dt1 = dt;
                        // Editors with no template row for this category are left as they are.
                        if (dt.Rows.Count == 0)
                        {
                            continue;
                        }
                        // isyc "1" hides the combo and any label whose text equals the row's mc;
                        // any other value shows both.
                        if (dt.Rows[0][1].ToString().Trim() == "1")
                        {
                            this.c1SplitterPanel1.Controls[i].Visible = false;
                            for (int j = 0; j < this.c1SplitterPanel1.Controls.Count; j++)
                            {
                                if (this.c1SplitterPanel1.Controls[j].GetType().ToString() == "System.Windows.Forms.Label")
                                {
                                    Label ll = (Label)this.c1SplitterPanel1.Controls[j];
                                    if (dt1.Rows.Count > 0)
                                    {
                                        if (dt1.Rows[0][2].ToString().Trim() == ll.Text)
                                        {
                                            this.c1SplitterPanel1.Controls[j].Visible = false;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            this.c1SplitterPanel1.Controls[i].Visible = true;
                            for (int j = 0; j < this.c1SplitterPanel1.Controls.Count; j++)
                            {
                                if (this.c1SplitterPanel1.Controls[j].GetType().ToString() == "System.Windows.Forms.Label")
                                {
                                    Label ll = (Label)this.c1SplitterPanel1.Controls[j];
                                    if (dt1.Rows.Count > 0)
                                    {
                                        if (dt1.Rows[0][2].ToString().Trim() == ll.Text)
                                        {
                                            ((Label)this.c1SplitterPanel1.Controls[j]).Visible = true;
                                        }
                                    }
                                }
                            }
                        }



                        // A visible combo whose datasource names a table before ';' is rebound to
                        // that table's mc values for the local zyid. The first entry is selected
                        // when there are any.
                        if (dt.Rows[0][0] != null && dt.Rows[0][1].ToString().Trim() != "1")
                        {
                            if (dt.Rows[0][0].ToString().Trim().Length > 0 && dt.Rows[0][0].ToString().IndexOf(';') > 0)
                            {
                                string sqlstr = dt.Rows[0][0].ToString().Split(';')[0];
                                string stemp = "select mc from " + sqlstr + " where zyid=" + zyid;
                                LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte((byte)3), stemp, out dt);

                                c1c1.DataSource = null;
                                c1c1.DataSource = dt;
                                c1c1.DataMember = "mc";
                                if (dt.Rows.Count > 0)
                                    c1c1.SelectedIndex = 0;
                                c1c1.VScrollBar.Style = ScrollBarStyleEnum.None;
                            }
                        }
                    }
                    if (this.c1SplitterPanel1.Controls[i].GetType().ToString() == "C1.Win.C1Input.C1TextBox")
                    {
                        C1.Win.C1Input.C1TextBox c1c1 = (C1.Win.C1Input.C1TextBox)this.c1SplitterPanel1.Controls[i];
                        string s = "select datasource,isyc,mc from Cost_sd_xx where b1='" + c1c1.Tag.ToString() + "' and zyid=" + LibComputeTJB.Common.zyid + " and mbid=" + LibComputeTJB.Common.strMBID + " and flmc='" + flmc + "'";
                        LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte((byte)3), s, out dt);

                        dt1 = dt;
                        if (dt.Rows.Count == 0)
                        {
                            continue;
                        }
                        if (dt.Rows[0][1].ToString().Trim() == "1")
                        {
                            this.c1SplitterPanel1.Controls[i].Visible = false;
                            for (int j = 0; j < this.c1SplitterPanel1.Controls.Count; j++)
                            {
                                if (this.c1SplitterPanel1.Controls[j].GetType().ToString() == "System.Windows.Forms.Label")
                                {
                                    Label ll = (Label)this.c1SplitterPanel1.Controls[j];
                                    if (dt1.Rows.Count > 0)
                                    {
                                        if (dt1.Rows[0][2].ToString().Trim() == ll.Text)
                                        {
                                            ((Label)this.c1SplitterPanel1.Controls[j]).Visible = true;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            this.c1SplitterPanel1.Controls[i].Visible = true;
                            for (int j = 0; j < this.c1SplitterPanel1.Controls.Count; j++)
                            {
                                if (this.c1SplitterPanel1.Controls[j].GetType().ToString() == "System.Windows.Forms.Label")
                                {
                                    Label ll = (Label)this.c1SplitterPanel1.Controls[j];
                                    if (dt1.Rows.Count > 0)
                                    {
                                        if (dt1.Rows[0][2].ToString().Trim() == ll.Text)
                                        {
                                            ((Label)this.c1SplitterPanel1.Controls[j]).Visible = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception )
            {
            }
        }

        /// <summary>
        /// Disposes the designer components, including the tooltip, when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a borderless docking tab filling the control holds one page, a split
        /// container, and the auto-scrolling c1SplitterPanel1 that receives all generated rows.
        /// GetArrayData renames the page to the current category.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.c1DockingTab1 = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPage1 = new C1.Win.C1Command.C1DockingTabPage();
            this.c1SplitContainer1 = new C1.Win.C1SplitContainer.C1SplitContainer();
            this.c1SplitterPanel1 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.c1SuperTooltip1 = new C1.Win.C1SuperTooltip.C1SuperTooltip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).BeginInit();
            this.c1DockingTab1.SuspendLayout();
            this.c1DockingTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer1)).BeginInit();
            this.c1SplitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // c1DockingTab1
            // 
            this.c1DockingTab1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage1);
            this.c1DockingTab1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTab1.Indent = 0;
            this.c1DockingTab1.Location = new System.Drawing.Point(0, 0);
            this.c1DockingTab1.Name = "c1DockingTab1";
            this.c1DockingTab1.SelectedTabBold = true;
            this.c1DockingTab1.Size = new System.Drawing.Size(470, 261);
            this.c1DockingTab1.TabAreaSpacing = 0;
            this.c1DockingTab1.TabIndex = 0;
            this.c1DockingTab1.TabsCanFocus = false;
            this.c1DockingTab1.TabSizeMode = C1.Win.C1Command.TabSizeModeEnum.Fit;
            this.c1DockingTab1.TabsShowFocusCues = false;
            this.c1DockingTab1.TabsSpacing = 5;
            this.c1DockingTab1.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2007;
            this.c1DockingTab1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.c1DockingTab1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            // 
            // c1DockingTabPage1
            // 
            this.c1DockingTabPage1.Controls.Add(this.c1SplitContainer1);
            this.c1DockingTabPage1.Location = new System.Drawing.Point(0, 23);
            this.c1DockingTabPage1.Name = "c1DockingTabPage1";
            this.c1DockingTabPage1.Size = new System.Drawing.Size(470, 238);
            this.c1DockingTabPage1.TabIndex = 0;
            this.c1DockingTabPage1.Text = "第1页";
            // 
            // c1SplitContainer1
            // 
            this.c1SplitContainer1.BackColor = System.Drawing.Color.FromArgb(212, 208, 200);
            this.c1SplitContainer1.CollapsingCueColor = System.Drawing.Color.FromArgb(133, 133, 150);
            this.c1SplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1SplitContainer1.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.c1SplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.c1SplitContainer1.Name = "c1SplitContainer1";
            this.c1SplitContainer1.Panels.Add(this.c1SplitterPanel1);
            this.c1SplitContainer1.Size = new System.Drawing.Size(470, 238);
            this.c1SplitContainer1.TabIndex = 0;
            this.c1SplitContainer1.UseParentVisualStyle = false;
            // 
            // c1SplitterPanel1
            // 
            this.c1SplitterPanel1.AutoScroll = true;
            this.c1SplitterPanel1.Height = 100;
            this.c1SplitterPanel1.Location = new System.Drawing.Point(0, 0);
            this.c1SplitterPanel1.Name = "c1SplitterPanel1";
            this.c1SplitterPanel1.Size = new System.Drawing.Size(470, 238);
            this.c1SplitterPanel1.TabIndex = 0;
            // 
            // c1SuperTooltip1
            // 
            this.c1SuperTooltip1.Font = new System.Drawing.Font("Tahoma", 8F);
            // 
            // attriControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.c1DockingTab1);
            this.Name = "attriControl";
            this.Size = new System.Drawing.Size(470, 261);
            this.Load += new System.EventHandler(this.attriControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).EndInit();
            this.c1DockingTab1.ResumeLayout(false);
            this.c1DockingTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer1)).EndInit();
            this.c1SplitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

}
