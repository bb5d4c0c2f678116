/*
 * Switches the concrete items (cjlb=4) in Cost_tj_hlb to a semi-finished product that matches a
 * chosen type and mixing method. On load, one radio button is built for each type read from
 * Cost_zy_BcpType in database 21. Selecting a type rebuilds the mixing-method buttons from
 * Cost_zy_BcpSpecOption. Selecting a method composes the target product name. The fields lx, fsw
 * and strlx1 carry these choices from the click handlers to OK. OK looks up a product code per
 * item spec, rewrites every cjlb=4 row and changes the quantities of the mixer items listed in
 * Cost_zy_hsxx, all in the database given by Tag.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using LibComputeTJB;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    public partial class frmCost_tj_Sphnt : C1.Win.C1Ribbon.C1RibbonForm
    {
        DataTable dt = new DataTable();
        /// <summary>
        /// Type buttons, indexed by the int stored in each button's Tag.
        /// </summary>
        private RadioButton[] Arrlx;
        /// <summary>
        /// Text of the selected mixing method; while empty it also marks that no method button has
        /// been selected yet during a rebuild.
        /// </summary>
        string fsw = "";
        /// <summary>
        /// Text of the selected type; empty until InitiData selects the first type.
        /// </summary>
        string lx = "";
        /// <summary>
        /// strlx1 holds the composed product name that OK looks up and writes into mc.
        /// </summary>
        string strlx = ""; string strlx1 = "";
        /// <summary>
        /// Product code found by OK for the first matching spec.
        /// </summary>
        string bh = "";
        /// <summary>
        /// Quantity update statement run together with the name and code update.
        /// </summary>
        string upjbj = "";
        /// <summary>
        /// Quoted, comma-separated mixer ids used in the IN list of upjbj.
        /// </summary>
        string jbjbh = "";
        /// <summary>
        /// Raw ';'-joined hsnr values from which jbjbh is built.
        /// </summary>
        string jbjbh1 = "";
        RadioButton rbolx;
        RadioButton[] Arrfs;
        RadioButton rbofs;
        public frmCost_tj_Sphnt()
        {
            InitializeComponent();
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitiData()
        {
            ///初始化砼类型
            LibComputeTJB.Common.m_lngGetDataBySQL(21, "select * from Cost_zy_BcpType order by sno", out dt);
            // Spreads the buttons over 250 pixels, e.g. 4 types give a step of 250/5 = 50, so they
            // sit at y 50, 100, 150 and 200.
            int y1 = 250 / (dt.Rows.Count + 1); int height = 250 / (dt.Rows.Count + 1);
            int cur = 0;
            Arrlx = new RadioButton[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                RadioButton rbo = new RadioButton();
                rbo.Text = dt.Rows[i]["BcpType"].ToString();
                rbo.Location = new Point(2, y1);
                rbo.Name = "rbo_lx" + i.ToString();
                rbo.CheckAlign = ContentAlignment.MiddleLeft;
                rbo.Click += new EventHandler(rbo_lx_CheckedChanged);
                rbo.Tag = cur;
                gb_lx.Controls.Add(rbo);
                Arrlx[cur] = rbo;
                // True only for the first row, so the first type starts selected and its methods
                // are loaded.
                if (lx == "")
                {
                    rbo.Checked = true; lx = dt.Rows[i]["BcpType"].ToString();
                    // Called directly because setting Checked in code does not raise the Click
                    // event wired above.
                    rbo_lx_CheckedChanged(rbo, null);
                }
                cur++;
                y1 += height;
            }
        }
        private void rbo_lx_CheckedChanged(object sender, EventArgs e)
        {
            // Runs on Click; the button's Tag indexes Arrlx.
            rbolx = Arrlx[Convert.ToInt32((sender as RadioButton).Tag)];
            lx = rbolx.Text;
            if (rbolx.Checked == true)
            {
                DataTable dt = new DataTable();
                // The query keeps only the "拌制方式" options, so each row takes the single switch
                // case below.
                LibComputeTJB.Common.m_lngGetDataBySQL(21, "select * from Cost_zy_BcpSpecOption where SpecName in('拌制方式') and BcpType='" + rbolx.Text.ToString().Replace("'", "''") + "' order by sno", out dt);
                int cur = 0;
                int count = dt.Rows.Count;
                Arrfs = new RadioButton[count];
                // Same spacing as the type list, using a height of 256.
                int y = (256 / (count + 1)); int height = (256 / (count + 1));
                // Removes the previous type's method buttons before new ones are added.
                this.gb_bzfs.Controls.Clear();
                fsw = ""; //初始化填充标识
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string name = dt.Rows[i]["SpecName"].ToString();
                    switch (name)
                    {
                        case "拌制方式":
                            RadioButton rbo = new RadioButton();
                            rbo.Text = dt.Rows[i]["SpecOption"].ToString();
                            rbo.Location = new Point(2, y);
                            rbo.Name = "rbo_bzfs" + i.ToString();
                            rbo.CheckAlign = ContentAlignment.MiddleLeft;
                            rbo.Click += new EventHandler(rbo_bzfs_CheckedChanged);
                            rbo.Tag = cur;
                            rbo.Width = 90;
                            gb_bzfs.Controls.Add(rbo);
                            Arrfs[cur] = rbo;
                            if (fsw == "")
                            {
                                rbo.Checked = true;
                                fsw = dt.Rows[i]["SpecOption"].ToString();
                                // Passes a boxed 0 so the handler takes Arrfs[0] without a button
                                // sender.
                                rbo_bzfs_CheckedChanged(0, null);
                            }
                            cur++;
                            y += height;
                            break;
                    }
                }
            }
        }
        private void rbo_bzfs_CheckedChanged(object sender, EventArgs e)
        {
            // The 0 sentinel comes from the rebuild above; a real button is found through its Tag.
            if (sender.ToString() == "0")
            {
                rbofs = Arrfs[0];
            }
            else
                rbofs = Arrfs[Convert.ToInt32((sender as RadioButton).Tag)];
            fsw = rbofs.Text.ToString();
            // Keeps the text before the first '砼' of the type, e.g. type "普通砼" with method "商品"
            // gives "普通碎石砼（商品）".
            strlx1 = lx.Split('砼')[0] + "碎石砼（" + fsw + "）"; ;
        }

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            DataTable dt22 = new DataTable();
            DataTable dt1 = new DataTable();
            // Loads the concrete rows from the working database in Tag, while the product
            // catalogue lives in database 21.
            LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), "select * from Cost_tj_hlb where cjlb=4", out dt22);
            for (int i = 0; i < dt22.Rows.Count; i++)
            {
           
                // Tries each row's xhgg spec in turn until the catalogue has a code for the chosen
                // type and name.
                LibComputeTJB.Common.m_lngGetDataBySQL(21, "select bcpcode from Cost_zy_BcpSpecStr where bcptype='" + lx.Replace("'", "''") + "' and name='" + strlx1.Replace("'", "''") + "' and spec=" +
                "'" + dt22.Rows[i]["xhgg"].ToString().Replace("'", "''") + "'", out dt1);
                if (dt1.Rows.Count > 0)
                {
                   
                    bh = dt1.Rows[0][0].ToString()
                        ;
                    // Must run before upjbj is built, since it fills jbjbh.
                    UPJBjSl();
                    // With the "商品" method and the box ticked, sl is saved into sl1 and set to 0;
                    // otherwise sl is restored from sl1 and sl1 is cleared.
                    if (fsw == "商品" && cbo_cy.Checked == true)
                    {
                        upjbj = "update Cost_tj_hlb set sl1=sl,sl=0 where cjid in(" + jbjbh + ") "; //商品砼时 将sl改成0
                    }
                    else
                        upjbj = "update Cost_tj_hlb set sl=sl1,sl1='' where cjid in(" + jbjbh + ")";

                    // Rewrites every cjlb=4 row, not only the matched one, and marks it with bz
                    // '换'; both statements go in one call, joined by ';'.
                    string sqls2 = "update Cost_tj_hlb set mc='" + strlx1.Replace("'", "''") + "' " +
                        ",cjid='" + bh.Replace("'", "''") + "',bz='换' where cjlb=4;";
                    LibComputeTJB.Common.m_lngEditDataBySQL(Convert.ToByte(this.Tag), sqls2 + upjbj);
                    // Stops at the first match; if no spec matches, nothing is updated and the
                    // form still closes.
                    break;
                }
                
                else
                {
              
                    continue;
                }
            }
                 
            this.Close();
        }
        /// <summary>
        /// Collects the hsnr values of hsxx rows with zmid '0' and hslb '8', splits them on ';' and
        /// quotes the non-empty ids. For example, hsnr "A;B" and "C" become "'A','B','C'".
        /// </summary>
        private void UPJBjSl()
        {
            DataTable dt = new DataTable();
            jbjbh1 = ""; jbjbh = "";
            LibComputeTJB.Common.m_lngGetDataBySQL(21, "select * from Cost_zy_hsxx where zmid='0' and hslb='8' ", out dt);
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    jbjbh1 = jbjbh1 + dt.Rows[i]["hsnr"].ToString() + ";";
                }
                jbjbh1.Substring(0, jbjbh1.Length - 1);
              
              string[] strId =  jbjbh1.Split(new char[] {';'});
              for (int i = 0; i < strId.Length; i++)
              {
                  if (!String.IsNullOrEmpty(strId[i].ToString()))
                  {
                      jbjbh = jbjbh + "'" + strId[i].ToString().Replace("'", "''") + "',";
                  }
              }
                jbjbh = jbjbh.TrimEnd(','); 
                   }
       
          
        }
        /// <summary>
        /// Builds the type and method buttons and selects the first of each, so strlx1 is set
        /// before OK can be pressed.
        /// </summary>
        private void frmCost_tj_Sphnt_Load(object sender, EventArgs e)
        {
            InitiData();
        }
      



    }
}
