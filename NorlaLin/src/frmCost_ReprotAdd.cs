/*
 * Dialog for renaming a report entry and editing its remark in the cost_tj_bb table, or for
 * inserting a new folder row. The caller sets Tag, can set reflash and m_strVisualStyle, and calls
 * Initia to load the values and the mode before showing the form. On confirm, the SQL is chosen
 * from nid and type and run through Common.m_lngEditDataBySQL. reflash then receives the entered
 * name and "up" or "add", and the form closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LibComputeTJB;

namespace NorlaLin
{
    /// <summary>
    /// 增加报表操作界面
    /// </summary>
    public class frmCost_ReprotAdd : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>
        /// 编辑方法委托
        /// </summary>
        public delegate void ReflashHander(string mc, string lx);
        /// <summary>
        /// 编辑方法委托对象
        /// </summary>
        public ReflashHander reflash;
        /// <summary>
        /// 连接路径
        /// </summary>
        private string connectString = "";
        /// <summary>
        /// 新建还是编辑
        /// </summary>
        private string type = "";
        /// <summary>
        /// 窗体风格皮肤
        /// </summary>
        public string m_strVisualStyle = "";
        /// <summary>
        /// 报表类型
        /// </summary>
        public string typelx = "预算";
        /// <summary>
        /// 类型
        /// </summary>
        public string lx = "1";
        /// <summary>
        /// 排序id
        /// </summary>
        int sortid = 1;
        /// <summary>
        /// strpath is stored as connectString; the helper objects mfo and go are created here.
        /// </summary>
        public frmCost_ReprotAdd(string strpath)
        {
            InitializeComponent();
            mfo = new MainformOpr();
            go = new GridOperation();
            connectString = strpath;
        }

        /// <summary>
        /// 界面布局
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmCost_ReprotAdd));
            this.panel1 = new Panel();
            this.c1PictureBox1 = new C1.Win.C1Input.C1PictureBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label6 = new Label();
            this.openFileDialog1 = new OpenFileDialog();
            this.txt_bz = new C1.Win.C1Input.C1TextBox();
            this.txt_name = new C1.Win.C1Input.C1TextBox();
            this.btn_Clos = new C1.Win.C1Input.C1Button();
            this.btn_OK = new C1.Win.C1Input.C1Button();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.c1PictureBox1)).BeginInit();
            ((ISupportInitialize)(this.txt_bz)).BeginInit();
            ((ISupportInitialize)(this.txt_name)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = SystemColors.Window;
            this.panel1.Controls.Add(this.c1PictureBox1);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new Point(-9, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(421, 53);
            this.panel1.TabIndex = 0;
            // 
            // c1PictureBox1
            // 
            this.c1PictureBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.c1PictureBox1.Cursor = Cursors.Default;
            this.c1PictureBox1.Image = (Image)resources.GetObject("c1PictureBox1.Image");
            this.c1PictureBox1.InitialImage = (Image)resources.GetObject("c1PictureBox1.InitialImage");
            this.c1PictureBox1.Location = new Point(10, 5);
            this.c1PictureBox1.Name = "c1PictureBox1";
            this.c1PictureBox1.Size = new Size(44, 44);
            this.c1PictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.c1PictureBox1.TabIndex = 1;
            this.c1PictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(60, 29);
            this.label1.Name = "label1";
            this.label1.Size = new Size(233, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "新建一个文件夹可以很好管理报表文件....";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 71);
            this.label2.Name = "label2";
            this.label2.Size = new Size(29, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "名称";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(12, 107);
            this.label6.Name = "label6";
            this.label6.Size = new Size(29, 12);
            this.label6.TabIndex = 1;
            this.label6.Text = "备注";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // txt_bz
            // 
            this.txt_bz.BorderColor = Color.FromArgb(177, 187, 198);
            this.txt_bz.BorderStyle = BorderStyle.FixedSingle;
            this.txt_bz.Location = new Point(55, 105);
            this.txt_bz.Multiline = true;
            this.txt_bz.Name = "txt_bz";
            this.txt_bz.ScrollBars = ScrollBars.Vertical;
            this.txt_bz.Size = new Size(328, 98);
            this.txt_bz.TabIndex = 8;
            this.txt_bz.Tag = null;
            this.txt_bz.TextDetached = true;
            this.txt_bz.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.txt_bz.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // txt_name
            // 
            this.txt_name.BorderColor = Color.FromArgb(177, 187, 198);
            this.txt_name.BorderStyle = BorderStyle.FixedSingle;
            this.txt_name.Location = new Point(55, 68);
            this.txt_name.Name = "txt_name";
            this.txt_name.Size = new Size(328, 19);
            this.txt_name.TabIndex = 11;
            this.txt_name.Tag = null;
            this.txt_name.TextDetached = true;
            this.txt_name.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.txt_name.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // btn_Clos
            // 
            this.btn_Clos.ImageAlign = ContentAlignment.MiddleLeft;
            this.btn_Clos.Location = new Point(306, 219);
            this.btn_Clos.Name = "btn_Clos";
            this.btn_Clos.Size = new Size(75, 23);
            this.btn_Clos.TabIndex = 7;
            this.btn_Clos.Text = "取消";
            this.btn_Clos.UseVisualStyleBackColor = true;
            this.btn_Clos.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btn_Clos.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btn_Clos.Click += new EventHandler(this.btn_Clos_Click);
            // 
            // btn_OK
            // 
            this.btn_OK.ImageAlign = ContentAlignment.MiddleLeft;
            this.btn_OK.Location = new Point(225, 219);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new Size(75, 23);
            this.btn_OK.TabIndex = 7;
            this.btn_OK.Text = "确定";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btn_OK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btn_OK.Click += new EventHandler(this.btn_OK_Click);
            // 
            // frmCost_ReprotAdd
            // 
            this.ClientSize = new Size(402, 254);
            this.Controls.Add(this.txt_name);
            this.Controls.Add(this.txt_bz);
            this.Controls.Add(this.btn_Clos);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCost_ReprotAdd";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.frmCost_ReprotAdd_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)(this.c1PictureBox1)).EndInit();
            ((ISupportInitialize)(this.txt_bz)).EndInit();
            ((ISupportInitialize)(this.txt_name)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 编辑赋值
        /// </summary>
        public void Initia(string path, string name, string bz, int idn, int id1, int pid1, string type1, int sortid1)
        {
            // type1 is both the window caption and the mode string; "新建文件夹" selects the insert
            // path when nid is -1.
            this.Text = type1;
            txt_bz.Text = bz;
            txt_name.Text = name;
            // An nid of -1 means there is no existing row to update.
            nid = idn;
            id = id1;
            pid = pid1;
            type = type1;
            sortid = sortid1;
        }
        /// <summary>
        /// 确认
        /// </summary>
        private void btn_OK_Click(object sender, EventArgs e)
        {
            try
            {
                string sql = "";
                // This local lx holds the "up"/"add" result passed to reflash. The field this.lx
                // is separate and is written to the jjlb column.
                string lx = "up";
                // Single quotes are doubled so the text fits inside a SQL string literal; for
                // example, O'Neil becomes O''Neil.
                string name = txt_name.Text.Replace("'", "''");
                string bz = txt_bz.Text.Replace("'", "''");
                // Any nid other than -1 updates mc and bz on that row.
                if (nid != -1)
                {
                    sql = string.Format("update cost_tj_bb set mc='{0}',bz='{1}' where nid={2}", name, bz, nid);
                }
                else
                {
                    // If nid is -1 and type is not "新建文件夹", sql stays empty and lx stays "up".
                    if (type == "新建文件夹")
                    {
                        // id fills both the id and nid columns, path is empty, note is 0, ico is
                        // '2', and sortid and typelx come from the fields.
                        sql = string.Format("insert into cost_tj_bb (mc,path,bz,jjlb,id,pid,note,type,ico,sortid,nid) values('{0}','{1}','{2}','{3}',{4},{5},0,'{6}','2','" + sortid + "',{7})", name, "", bz, this.lx, id, pid, this.typelx, id);
                        lx = "add";
                    }
                }
                // Tag must convert to a byte in the range 0–255, otherwise Convert.ToByte throws
                // and the catch shows the message.
                Common.m_lngEditDataBySQL(Convert.ToByte(this.Tag), sql);
                if (reflash != null)
                {
                    // reflash receives the name without the doubled quotes.
                    reflash(txt_name.Text, lx);
                }
                // The form closes only when no exception occurs; on failure it stays open after
                // the message box.
                this.Close();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        
        /// <summary>
        /// 取消
        /// </summary>
        private void btn_Clos_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// 窗体换肤
        /// </summary>
        private void frmCost_ReprotAdd_Load(object sender, EventArgs e)
        {
            // m_strVisualStyle must be set before the form loads for the chosen style to take
            // effect.
            NorlaLin.PublicTools.CommonFunction.m_mthSetVisualStyle(this, this.m_strVisualStyle);
        }
        private Label label1;
        private Label label2;
        private Label label6;
        private OpenFileDialog openFileDialog1;
        /// <remarks>
        /// 面板
        /// </remarks>
        private Panel panel1;
        /// <remarks>
        /// 全局变量的声明
        /// </remarks>
        private MainformOpr mfo;
        /// <remarks>
        /// 全局变量的声明
        /// </remarks>
        private GridOperation go;
        /// <remarks>
        /// 网格对象
        /// </remarks>
        private C1.Win.C1FlexGrid.C1FlexGrid cg;
        /// <remarks>
        /// 编辑对象所属nid
        /// </remarks>
        private int nid;
        /// <remarks>
        /// 编辑对象的id
        /// </remarks>
        private int id;
        /// <remarks>
        /// 父节点PID
        /// </remarks>
        private int pid;
        /// <remarks>
        /// 确认按钮
        /// </remarks>
        private C1.Win.C1Input.C1Button btn_OK;
        /// <remarks>
        /// 取消按钮
        /// </remarks>
        private C1.Win.C1Input.C1Button btn_Clos;
        private C1.Win.C1Input.C1PictureBox c1PictureBox1;
        private C1.Win.C1Input.C1TextBox txt_bz;
        private C1.Win.C1Input.C1TextBox txt_name;
    }
}
