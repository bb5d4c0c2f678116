/*
 * Shows a stored report template, filled with data for one xmid and gcid, in a maximized preview
 * viewer. On Load the caller-set ids are copied into the placeholder values. ReporPath then looks
 * up the report row by Tname, loads the template from a file or from stored template content, and
 * hands it to the viewer. Before the viewer starts, Stylemz adds parameters and applies header,
 * footer, image, border and print settings from the database. ReportFetchRecord then runs the
 * template's own query with the ids substituted and fills the detail grid. Every query uses the
 * connection selected by converting the form's Tag to a byte.
 */
using C1.Win.C1FlexGrid;
using C1.Win.C1Input;
using LibComputeTJB;
using NCalc;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace NorlaLin
{
    public class frmCost_ReprotRead : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>
        /// The caller must set Tag, Tname, xmid and gcid before the form is shown, because the Load
        /// handler reads all of them to pick the connection, the report row and the query values.
        /// </summary>
        public frmCost_ReprotRead()
        {

            InitializeComponent();
        }

        /// <summary>
        /// Docks the viewer over the whole client area and restores its control state from the
        /// form's resources. It also wires Load to the handler that starts the whole report loading
        /// sequence.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCost_ReprotRead));
            this.axGRPrintViewer1 = new AxgrproLib.AxGRPrintViewer();
            ((System.ComponentModel.ISupportInitialize)(this.axGRPrintViewer1)).BeginInit();
            this.SuspendLayout();
            // 
            // axGRPrintViewer1
            // 
            this.axGRPrintViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axGRPrintViewer1.Enabled = true;
            this.axGRPrintViewer1.Location = new System.Drawing.Point(0, 0);
            this.axGRPrintViewer1.Name = "axGRPrintViewer1";
            this.axGRPrintViewer1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axGRPrintViewer1.OcxState")));
            this.axGRPrintViewer1.Size = new System.Drawing.Size(636, 354);
            this.axGRPrintViewer1.TabIndex = 2;
            this.axGRPrintViewer1.UseWaitCursor = true;
            // 
            // frmCost_ReprotRead
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(636, 354);
            this.Controls.Add(this.axGRPrintViewer1);
            this.Name = "frmCost_ReprotRead";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "阅览";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmCost_ReprotRead_Load);
            ((System.ComponentModel.ISupportInitialize)(this.axGRPrintViewer1)).EndInit();
            this.ResumeLayout(false);
        }
        //总报表
        protected grproLib.GridppReport Report = new grproLib.GridppReportClass();
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Receives the filled Report at the end of ReporPath and is stopped before any reload.
        /// </summary>
        private AxgrproLib.AxGRPrintViewer axGRPrintViewer1;
        //报表表名
        public string Tname;
        //项目ID
        public string xmid;
        //工程ID
        public string gcid;

        /// <summary>
        /// components may be null here, so it is disposed only when it exists and disposing is
        /// true.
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
        /// Escapes a value for splicing into SQL text inside single quotes by doubling each quote,
        /// so "a'b" becomes "a''b"; null becomes an empty string. Every value this class inserts
        /// into a query goes through it.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private void ReporPath()
        {
            //根据表名称查找报表路径  
            //跳转的时候来路进行报表加载

            DataTable dt = new DataTable();
            // Only the first matching row is used even if several rows share the same tname.
            long re = Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), "select tname,mc,path,nr from Cost_tj_bb where tname='" + SqlText(this.Tname) + "'", out dt);
            if (dt.Rows.Count > 0)
            {
                // Stops any running preview before the report object is reloaded and handed to the
                // viewer again.
                this.axGRPrintViewer1.Stop();
                string path = "";
                //生成报表窗口采取相对路径查询
                this.Text = dt.Rows[0]["mc"].ToString();
                string path2 = "";
                // A non-empty nr wins over path, so nr may hold either a file path or the template
                // content itself.
                if (!string.IsNullOrEmpty(dt.Rows[0]["nr"].ToString()))
                {
                    path2 = dt.Rows[0]["nr"].ToString();
                }
                else
                {
                    path2 = dt.Rows[0]["path"].ToString();
                }
                // Path.GetFullPath resolves a relative path against the current working directory.
                // If nothing exists there, the value is appended to the startup folder by plain
                // concatenation, so a stored relative path needs its own leading separator, e.g.
                // "\r.grf" gives StartupPath + "\r.grf".
                if (File.Exists(Path.GetFullPath(path2)))
                {
                    path = path2;
                }
                else
                {
                    path = Application.StartupPath + path2;
                }
                // When neither location holds the file, nothing is shown and the form stays open
                // with no message; only a missing table row closes it.
                //报表设计把模板内容存入 nr：不是文件时按模板内容载入
                if (File.Exists(path) ? this.Report.LoadFromFile(path) : path2 != "" && path2 == dt.Rows[0]["nr"].ToString() && this.Report.LoadFromVariant(path2))
                {
                    // Styling must run after LoadFromFile and before the report is handed to the
                    // viewer, or the loaded template and the preview would not carry the settings.
                    //报表样式设定
                    Stylemz(this.Report);
                    // Needs the template already loaded, since it reads the query text from the
                    // loaded detail grid's recordset.
                    ReportFetchRecord();
                    this.axGRPrintViewer1.Report = this.Report;
                    this.axGRPrintViewer1.Start();
                }

            }
            else
            {
                // Reached only when no row matches Tname; the form closes right after the message.
                MessageBox.Show("没有找到相关报表，请在报表输出选择相关报表！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.Close();
            }
        }
        /// <summary>
        /// 报表样式
        /// </summary>
        /// <param name="Report2"></param>
        private void Stylemz(grproLib.GridppReport Report2)
        {
            // dt holds the style settings for xmid. Only its first row is read, and when it is
            // empty all styling below is skipped, leaving the template's own settings.
            DataTable dt = new DataTable();
            string sql = "select * from cost_tj_bbsz where xmid='" + SqlText(xmid) + "'";
            Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), sql, out dt);
            //获取报表参数，处理报表参数

            sql = "select * from cost_tj_gcbl where gcid='" + SqlText(gcid) + "' and xmid='" + SqlText(xmid) + "'";
            DataTable dt2 = new DataTable();
            Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), sql, out dt2);
            // Each row becomes a string report parameter named by its code column and set to its
            // nr value. The parameter is added first and then fetched by the same name to assign
            // the value.
            if (dt2.Rows.Count > 0)
            {
                for (int i = 0; i < dt2.Rows.Count; i++)
                {
                    Report2.AddParameter(dt2.Rows[i]["code"].ToString(), grproLib.GRParameterDataType.grptString);
                    Report2.ParameterByName(dt2.Rows[i]["code"].ToString()).AsString = dt2.Rows[i]["nr"].ToString();
                }
            }
            //独立报表参数
            sql = "select * from cost_tj_gcxx where gcid='" + SqlText(gcid) + "' and xmid='" + SqlText(xmid) + "'";
      
            DataTable dt3 = new DataTable();
            Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), sql, out dt3);
            // Same as above, but the parameter name comes from column b1.
            if (dt3.Rows.Count > 0)
            {
                for (int i = 0; i < dt3.Rows.Count; i++)
                {
                    Report2.AddParameter(dt3.Rows[i]["b1"].ToString(), grproLib.GRParameterDataType.grptString);
                    Report2.ParameterByName(dt3.Rows[i]["b1"].ToString()).AsString = dt3.Rows[i]["nr"].ToString();
                }
            }
            if (dt.Rows.Count > 0)
            {
                // A null image column converts to an empty string, so the byte[] cast only runs
                // when the column holds data.
                if (!string.IsNullOrEmpty(dt.Rows[0]["imge"].ToString()))
                {
                    byte[] baImg = (byte[])dt.Rows[0]["imge"];
                    if (baImg.Length > 0)
                    {
                        //判断报表中是否有此图片控件
                        if (Report2.ControlByName("图片") != null)
                        {
                            // Passes the first byte by reference plus the length so the picture
                            // box reads the whole buffer. The Length check above matters because
                            // baImg[0] would throw on an empty array.
                            Report2.ControlByName("图片").AsPictureBox.LoadFromMemory(ref baImg[0], baImg.Length);
                        }
                    }

                }
                //判断报表中是否有此表眉描述 
                if (this.Report.ControlByName("表眉左") != null)
                {
                    Report2.ControlByName("表眉左").AsMemoBox.Text = dt.Rows[0]["bmzuo"].ToString();
                    // One Alignment value governs all six header and footer boxes: "1" aligns
                    // right, "0" aligns left, and any other value, empty included, centers. Each
                    // box is touched only if the template has a control with that exact name.
                    if (dt.Rows[0]["Alignment"].ToString() == "1")
                    {
                        Report2.ControlByName("表眉左").AsMemoBox.TextAlign = grproLib.GRTextAlign.grtaMiddleRight;
                    }
                    else if (dt.Rows[0]["Alignment"].ToString() == "0")
                    {
                        Report2.ControlByName("表眉左").AsMemoBox.TextAlign = grproLib.GRTextAlign.grtaMiddleLeft;
                    }
                    else
                    {
                        Report2.ControlByName("表眉左").AsMemoBox.TextAlign = grproLib.GRTextAlign.grtaMiddleCenter;
                    }
                }
                if (Report2.ControlByName("表眉中") != null)
                {
                    Report2.ControlByName("表眉中").AsMemoBox.Text = dt.Rows[0]["bmzhong"].ToString();
                    if (dt.Rows[0]["Alignment"].ToString() == "1")
                    {
                        Report2.ControlByName("表眉中").AsMemoBox.TextAlign = grproLib.GRTextAlign.grtaMiddleRight;
                    }
                    else if (dt.Rows[0]["Alignment"].ToString() == "0")
                    {
                        Report2.ControlByName("表眉中").AsMemoBox.TextAlign = grproLib.GRTextAlign.grtaMiddleLeft;
                    }
                    else
                    {
                        Report2.ControlByName("表眉中").AsMemoBox.TextAlign = grproLib.GRTextAlign.grtaMiddleCenter;
                    }
                }
                if (Report2.ControlByName("表眉右") != null)
                {
                    Report2.ControlByName("表眉右").AsMemoBox.Text = dt.Rows[0]["bmyou"].ToString();
                    if (dt.Rows[0]["Alignment"].ToString() == "1")
                    {
                        Report2.ControlByName("表眉右").AsMemoBox.TextAlign = grproLib.GRTextAlign.grtaMiddleRight;
                    }
                    else if (dt.Rows[0]["Alignment"].ToString() == "0")
                    {
                        Report2.ControlByName("表眉右").AsMemoBox.TextAlign = grproLib.GRTextAlign.grtaMiddleLeft;
                    }
                    else
                    {
                        Report2.ControlByName("表眉右").AsMemoBox.TextAlign = grproLib.GRTextAlign.grtaMiddleCenter;
                    }
                }
                //表尾
                if (Report2.ControlByName("表尾左") != null)
                {
                    Report2.ControlByName("表尾左").AsMemoBox.Text = dt.Rows[0]["bwzuo"].ToString();
                    if (dt.Rows[0]["Alignment"].ToString() == "1")
                    {
                        Report2.ControlByName("表尾左").AsMemoBox.TextAlign = grproLib.GRTextAlign.grtaMiddleRight;
                    }
                    else if (dt.Rows[0]["Alignment"].ToString() == "0")
                    {
                        Report2.ControlByName("表尾左").AsMemoBox.TextAlign = grproLib.GRTextAlign.grtaMiddleLeft;
                    }
                    else
                    {
                        Report2.ControlByName("表尾左").AsMemoBox.TextAlign = grproLib.GRTextAlign.grtaMiddleCenter;
                    }
                }
                if (Report2.ControlByName("表尾中") != null)
                {
                    Report2.ControlByName("表尾中").AsMemoBox.Text = dt.Rows[0]["bwzhong"].ToString();
                    if (dt.Rows[0]["Alignment"].ToString() == "1")
                    {
                        Report2.ControlByName("表尾中").AsMemoBox.TextAlign = grproLib.GRTextAlign.grtaMiddleRight;
                    }
                    else if (dt.Rows[0]["Alignment"].ToString() == "0")
                    {
                        Report2.ControlByName("表尾中").AsMemoBox.TextAlign = grproLib.GRTextAlign.grtaMiddleLeft;
                    }
                    else
                    {
                        Report2.ControlByName("表尾中").AsMemoBox.TextAlign = grproLib.GRTextAlign.grtaMiddleCenter;
                    }
                }
                if (Report2.ControlByName("表尾右") != null)
                {
                    Report2.ControlByName("表尾右").AsMemoBox.Text = dt.Rows[0]["bwyou"].ToString();
                    if (dt.Rows[0]["Alignment"].ToString() == "1")
                    {
                        Report2.ControlByName("表尾右").AsMemoBox.TextAlign = grproLib.GRTextAlign.grtaMiddleRight;
                    }
                    else if (dt.Rows[0]["Alignment"].ToString() == "0")
                    {
                        Report2.ControlByName("表尾右").AsMemoBox.TextAlign = grproLib.GRTextAlign.grtaMiddleLeft;
                    }
                    else
                    {
                        Report2.ControlByName("表尾右").AsMemoBox.TextAlign = grproLib.GRTextAlign.grtaMiddleCenter;
                    }
                }

                // "1" gives a border width of 2 and anything else gives 1, so the template's own
                // detail-grid border width is always overridden when a style row exists.
                if (dt.Rows[0]["borderWidth"].ToString() == "1")
                {
                    Report2.DetailGrid.BorderWidth = 2;
                }
                else
                {
                    Report2.DetailGrid.BorderWidth = 1;
                }
                // Likewise always overrides the template: blank rows are appended only for "1".
                if (dt.Rows[0]["iskongh"].ToString() == "1")//是否公示分项、子目空行
                {
                    Report2.DetailGrid.AppendBlankRow = true;
                }
                else
                {
                    Report2.DetailGrid.AppendBlankRow = false;
                }
                //文档格式
                if (dt.Rows[0]["istzym"].ToString() == "1")
                {
                    // Orientation is changed only when istzym is "1", where ishz "1" means
                    // landscape and anything else portrait; otherwise the template's orientation
                    // stays.
                    if (dt.Rows[0]["ishz"].ToString() == "1")
                    {
                        Report2.Printer.PaperOrientation = grproLib.GRPaperOrientation.grpoLandscape;
                    }
                    else
                    {
                        Report2.Printer.PaperOrientation = grproLib.GRPaperOrientation.grpoPortrait;
                    }
                }
                // Duplex is only ever switched on here; for any value other than "1" the loaded
                // template's duplex setting is kept.
                if (dt.Rows[0]["issmdy"].ToString() == "1")//双面打印
                {
                    Report2.Printer.Duplex = grproLib.GRDuplexKind.grdkVertical;
                }

            }
        }

        /// <summary>
        /// 重写了框架中的SQL语句
        /// </summary>
        private void ReportFetchRecord()
        {
            // The template query holds the literal placeholders @xmid and @gcid. Every occurrence
            // is replaced as plain text without adding quotes, so the template must quote them
            // itself, e.g. "xmid='@xmid'" with xmid 12 becomes "xmid='12'".
            string sql = this.Report.DetailGrid.Recordset.QuerySQL;

            for (int i = 0; i < Params.Length; i++)
            {
                sql = sql.Replace(Params[i], SqlText(ParamsValue[i]));

            }
            DataTable dt2 = new DataTable(sql);
            Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), sql, out dt2);
            // The fetched rows become the report's detail data, replacing what the template's own
            // query would have produced.
            GridppReportDemo.Utility.FillRecordToReport(this.Report, dt2);

        }
        /// <summary>
        /// Parallel arrays: the placeholder at index i is replaced by ParamsValue[i], with index 0
        /// for xmid and index 1 for gcid.
        /// </summary>
        private string[] Params = { "@xmid", "@gcid" };
        private string[] ParamsValue = new string[2];
        /// <summary>
        /// The ids must be copied before ReporPath runs, because ReportFetchRecord reads
        /// ParamsValue during that call.
        /// </summary>
        private void frmCost_ReprotRead_Load(object sender, EventArgs e)
        {
            //报表对应工程表SQL语句显示
            ParamsValue[0] = this.xmid;
            ParamsValue[1] = this.gcid;

            ReporPath();
        }
    }
}
