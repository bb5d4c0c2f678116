/*
 * Shows the purchase details (lock number, purchaser and version) and a grid of licensed products,
 * then fades the window in. On load, the comma-separated IDs in Common.m_strRegisterID become an
 * IN list for a query against the SQLlite source. Each name returned fills one grid row. The
 * designer starts the form at Opacity 0, and timer1 raises it step by step. Hovering the version
 * label shows the assembly description in a tooltip, and clicking the form closes it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using C1.Win.C1Input;
using C1.Win.C1FlexGrid;
using C1.Win.C1SuperTooltip;
using C1.Win.C1Ribbon;
using LibComputeTJB;

namespace NorlaLin
{
    public partial class frmAbout : C1RibbonForm
    {
        public frmAbout()
        {
            InitializeComponent();
            // Application.ProductVersion must parse as a Version; only Major and Minor are shown
            // later.
            ver = new System.Version(Application.ProductVersion);
            asm = System.Reflection.Assembly.GetExecutingAssembly();
            //获取程序集中程序集 System.Reflection.AssemblyDescriptionAttribute 自定义属性的实例
            ada = (System.Reflection.AssemblyDescriptionAttribute)System.Attribute.GetCustomAttribute(this.asm,
            typeof(System.Reflection.AssemblyDescriptionAttribute));
        }
        private System.Windows.Forms.Timer timer1 = new System.Windows.Forms.Timer();
        private Version ver;
        private System.Reflection.Assembly asm;
        //程序集属性说明
        private System.Reflection.AssemblyDescriptionAttribute ada;
        /// <summary>
        /// Counts timer ticks; the opacity is this value divided by 10.
        /// </summary>
        private double dblValue = 0;

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        //加载窗体事件
        private void frmAbout_Load(object sender, EventArgs e)
        {
            string strImage = Application.StartupPath + @"\about.jpg";
            if (File.Exists(strImage))
            { this.BackgroundImage = Image.FromFile(strImage); }

            // One header row, a narrow column 0 for check marks and a wide column 1 for product
            // names.
            c1FlexGrid1.Rows.Fixed = 1;
            c1FlexGrid1.Cols.Count = 2;
            c1FlexGrid1.Cols[1].Caption = "已购买的产品";
            c1FlexGrid1.Cols[1].TextAlignFixed = TextAlignEnum.CenterCenter;
            c1FlexGrid1.Cols[0].Width = 30;
            c1FlexGrid1.Cols[1].Width = 357;
            if (Common.m_strRegisterID.Length > 0)
            {
                DataTable dttemp = null;
            
                // Quotes inside IDs are doubled. For example, "A,B" builds "A','B','"; dropping
                // the last three characters gives "A','B", which the query wraps as ('A','B').
                string[] items = Common.m_strRegisterID.Split(',');
                string strSQLItems = "";
                foreach (var item in items)
                {
                    strSQLItems += item.Replace("'", "''") + "','";
                }
                strSQLItems = strSQLItems.Substring(0, strSQLItems.Length - 3);
                Common.m_lngGetDataBySQL((byte)LibCommonStaticClass.SQLserverType.SQLlite,
                      "select zykmc from cost_zy_list where zykid in ('" + strSQLItems + "') and code = 'dek' order by sortid", out dttemp);
                // With no matching rows, the grid keeps only its header.
                if (dttemp.Rows.Count > 0)
                {
                    c1FlexGrid1.Cols[0].DataType = typeof(bool);
                    foreach (DataRow dr in dttemp.Rows)
                    {
                        c1FlexGrid1.Rows.Add();
                        c1FlexGrid1.SetData(c1FlexGrid1.Rows.Count - 1, 0, "1");
                        c1FlexGrid1.SetData(c1FlexGrid1.Rows.Count - 1, 1, dr["zykmc"].ToString());
                    }
                    // The designer leaves the grid disabled and without scroll bars. For more than
                    // five products it is enabled with a vertical bar, but editing stays off.
                    if (dttemp.Rows.Count > 5)
                    {
                        c1FlexGrid1.ScrollBars = ScrollBars.Vertical;
                        c1FlexGrid1.Enabled = true;
                        c1FlexGrid1.AllowEditing = false;
                    }

                }
            }
            lblLockNumber.Text = Common.m_dogsn;
            lblPaydw.Text = Common.m_dogpaydw;
            lblVerson.Text = "版本号：V" + ver.Major.ToString() + "." + ver.Minor.ToString();
            // At 100 ms per tick, ten ticks take the form from 0 to 1 in about one second.
            timer1.Interval = 100;
            timer1.Tick += new EventHandler(timer1_Tick);
            //让Timer控件开始工作，因为Timer控件默认是不工作的

            timer1.Start();
        }

        void timer1_Tick(object sender, EventArgs e)
        {
            dblValue = dblValue + 1;
            this.Opacity = dblValue / 10; //这是关键的地方，渐进变化，与Timer控件的间隔时间计算出步长
            // After ten ticks dblValue is 10, so Opacity is exactly 1 and the timer stops.
            if (this.Opacity == 1) //当窗体达到预定义的透明状态时，关闭Timer控件
            {
                timer1.Stop();
            }
        }

        private void frmAbout_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        //鼠标进入
        private void lblVerson_MouseHover(object sender, EventArgs e)
        {
            c1SuperTooltip1.Show(ada.Description, this.lblVerson);
        }

        //鼠标离开
        private void lblVerson_MouseLeave(object sender, EventArgs e)
        {
            c1SuperTooltip1.Hide(lblVerson);
        }
    }
}
