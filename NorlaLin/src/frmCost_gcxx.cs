/*
 * Shows one item's details in a left-side tab control. The tabs hold a basic-info panel, a
 * parameter grid, and three child controls. Load runs CreateNav first, which reads titles and Tags
 * for the tab pages from Cost_tj_setcd. It then builds the attriControl panel and the child
 * controls, shows the name, and fills the parameter grid. Last, it hides tabs listed in
 * Cost_tj_settab and copies three formulas into shared Common fields. xmid, gcid and Tag, the
 * database index, are read throughout, so they must be set before Load. Changing the tab text
 * routes through the tab's Tag to AddControlos, and grid edits are saved only when StartEdit and
 * AfterEdit see different text.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using LibComputeTJB;
using System.Collections;
using C1.Win.C1FlexGrid;
using NorlaLin;


namespace NorlaLin
{
    /// <summary>
    /// frmCost_gcxx 的摘要说明。
    /// </summary>
    public class frmCost_gcxx : C1.Win.C1Ribbon.C1RibbonForm
    {
		private System.ComponentModel.IContainer components;

		public frmCost_gcxx()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
			// Must exist before Load, which uses it to fill the parameter grid.
			go = new GridOperation();
		}



		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only when disposing is true, that is from Dispose()
			// rather than from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager Resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCost_gcxx));
            this.c1SplitContainer1 = new C1.Win.C1SplitContainer.C1SplitContainer();
            this.c1SplitterPanel2 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.gcxxTabs = new C1.Win.C1Command.C1DockingTab();
            this.gcxx = new C1.Win.C1Command.C1DockingTabPage();
            this.c1SplitContainer2 = new C1.Win.C1SplitContainer.C1SplitContainer();
            this.c1SplitterPanel3 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.setPwd = new C1.Win.C1Input.C1Button();
            this.label1 = new System.Windows.Forms.Label();
            this.gccs = new C1.Win.C1Command.C1DockingTabPage();
            this.c1FlexGrid1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.bzsm = new C1.Win.C1Command.C1DockingTabPage();
            this.wjfj = new C1.Win.C1Command.C1DockingTabPage();
            this.jssx = new C1.Win.C1Command.C1DockingTabPage();
            this.c1CommandHolder1 = new C1.Win.C1Command.C1CommandHolder();
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer1)).BeginInit();
            this.c1SplitContainer1.SuspendLayout();
            this.c1SplitterPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcxxTabs)).BeginInit();
            this.gcxxTabs.SuspendLayout();
            this.gcxx.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer2)).BeginInit();
            this.c1SplitContainer2.SuspendLayout();
            this.c1SplitterPanel3.SuspendLayout();
            this.gccs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).BeginInit();
            this.SuspendLayout();
            // 
            // c1SplitContainer1
            // 
            this.c1SplitContainer1.BackColor = System.Drawing.Color.FromArgb(212, 208, 200);
            this.c1SplitContainer1.CollapsingCueColor = System.Drawing.Color.FromArgb(133, 133, 150);
            this.c1SplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1SplitContainer1.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.c1SplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.c1SplitContainer1.Name = "c1SplitContainer1";
            this.c1SplitContainer1.Panels.Add(this.c1SplitterPanel2);
            this.c1SplitContainer1.Size = new System.Drawing.Size(889, 487);
            this.c1SplitContainer1.SplitterWidth = 1; 
      
            this.c1SplitContainer1.TabIndex = 0;
            // 
            // c1SplitterPanel2
            // 
            this.c1SplitterPanel2.BorderWidth = 1;
            this.c1SplitterPanel2.Controls.Add(this.gcxxTabs);
            this.c1SplitterPanel2.Height = 100;
            this.c1SplitterPanel2.Location = new System.Drawing.Point(1, 1);
            this.c1SplitterPanel2.Name = "c1SplitterPanel2";
            this.c1SplitterPanel2.Size = new System.Drawing.Size(887, 485); 
      
            this.c1SplitterPanel2.TabIndex = 1; 
      
            // 
            // gcxxTabs
            // 
            this.gcxxTabs.Alignment = System.Windows.Forms.TabAlignment.Left;
            this.gcxxTabs.Controls.Add(this.gcxx);
            this.gcxxTabs.Controls.Add(this.gccs);
            this.gcxxTabs.Controls.Add(this.bzsm);
            this.gcxxTabs.Controls.Add(this.wjfj);
            this.gcxxTabs.Controls.Add(this.jssx);
            this.gcxxTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcxxTabs.Location = new System.Drawing.Point(0, 0);
            this.gcxxTabs.Name = "gcxxTabs";
            this.gcxxTabs.Padding = new System.Drawing.Point(15, 6);
            this.gcxxTabs.Size = new System.Drawing.Size(887, 485);
            this.gcxxTabs.TabAreaBorder = true;
            this.gcxxTabs.TabIndex = 0;
            this.gcxxTabs.TabLook = C1.Win.C1Command.ButtonLookFlags.TextAndImage;
            this.gcxxTabs.TabsSpacing = 5;
            this.gcxxTabs.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2007;
            this.gcxxTabs.TextDirection = C1.Win.C1Command.TabTextDirectionEnum.Horizontal;
            this.gcxxTabs.VisualStyle = C1.Win.C1Command.VisualStyle.Custom;
            this.gcxxTabs.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;
            // 
            // gcxx
            // 
            this.gcxx.Controls.Add(this.c1SplitContainer2);
            this.gcxx.Image = ((System.Drawing.Image)(Resources.GetObject("gcxx.Image")));
            this.gcxx.Location = new System.Drawing.Point(118, 1);
            this.gcxx.Name = "gcxx";
            this.gcxx.Size = new System.Drawing.Size(768, 483);
            this.gcxx.TabIndex = 0;
            this.gcxx.Tag = "";
            this.gcxx.Text = "基本信息";
            // 
            // c1SplitContainer2
            // 
            this.c1SplitContainer2.BackColor = System.Drawing.Color.FromArgb(212, 208, 200);
            this.c1SplitContainer2.CollapsingCueColor = System.Drawing.Color.FromArgb(133, 133, 150);
            this.c1SplitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1SplitContainer2.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.c1SplitContainer2.Location = new System.Drawing.Point(0, 0);
            this.c1SplitContainer2.Name = "c1SplitContainer2";
            this.c1SplitContainer2.Panels.Add(this.c1SplitterPanel3);
            this.c1SplitContainer2.Size = new System.Drawing.Size(768, 483);
            this.c1SplitContainer2.TabIndex = 0;
            // 
            // c1SplitterPanel3
            // 
            this.c1SplitterPanel3.Controls.Add(this.label2);
            this.c1SplitterPanel3.Controls.Add(this.setPwd);
            this.c1SplitterPanel3.Controls.Add(this.label1);
            this.c1SplitterPanel3.Height = 100;
            this.c1SplitterPanel3.Location = new System.Drawing.Point(0, 0);
            this.c1SplitterPanel3.Name = "c1SplitterPanel3";
            this.c1SplitterPanel3.Size = new System.Drawing.Size(768, 483);
            this.c1SplitterPanel3.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(79, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0, 12);
            this.label2.TabIndex = 3;
            // 
            // setPwd
            // 
            this.setPwd.Location = new System.Drawing.Point(558, 3);
            this.setPwd.Name = "setPwd";
            this.setPwd.Size = new System.Drawing.Size(70, 23);
            this.setPwd.TabIndex = 2;
            this.setPwd.Text = "设置密码";
            this.setPwd.UseVisualStyleBackColor = true;
            this.setPwd.Click += new System.EventHandler(this.setPwd_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "工程名称:";
            // 
            // gccs
            // 
            this.gccs.Controls.Add(this.c1FlexGrid1);
            this.gccs.Image = ((System.Drawing.Image)(Resources.GetObject("gccs.Image")));
            this.gccs.Location = new System.Drawing.Point(118, 1);
            this.gccs.Name = "gccs";
            this.gccs.Size = new System.Drawing.Size(768, 483);
            this.gccs.TabIndex = 1;
            this.gccs.Tag = "";
            this.gccs.Text = "工程参数";
            // 
            // c1FlexGrid1
            // 
            this.c1FlexGrid1.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.c1FlexGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGrid1.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGrid1.Name = "c1FlexGrid1";
            this.c1FlexGrid1.Rows.DefaultSize = 20;
            this.c1FlexGrid1.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.c1FlexGrid1.Size = new System.Drawing.Size(768, 483);
            this.c1FlexGrid1.TabIndex = 0;
            this.c1FlexGrid1.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGrid1_StartEdit);
            this.c1FlexGrid1.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGrid1_AfterEdit);
            // 
            // bzsm
            // 
            this.bzsm.Image = ((System.Drawing.Image)(Resources.GetObject("bzsm.Image")));
            this.bzsm.Location = new System.Drawing.Point(118, 1);
            this.bzsm.Name = "bzsm";
            this.bzsm.Size = new System.Drawing.Size(768, 483);
            this.bzsm.TabIndex = 2;
            this.bzsm.Tag = "";
            this.bzsm.Text = "编制说明";
            // 
            // wjfj
            // 
            this.wjfj.Image = ((System.Drawing.Image)(Resources.GetObject("wjfj.Image")));
            this.wjfj.Location = new System.Drawing.Point(118, 1);
            this.wjfj.Name = "wjfj";
            this.wjfj.Size = new System.Drawing.Size(768, 483);
            this.wjfj.TabIndex = 3;
            this.wjfj.Tag = "";
            this.wjfj.Text = "文件附件";
            // 
            // jssx
            // 
            this.jssx.Image = ((System.Drawing.Image)(Resources.GetObject("jssx.Image")));
            this.jssx.Location = new System.Drawing.Point(118, 1);
            this.jssx.Name = "jssx";
            this.jssx.Size = new System.Drawing.Size(768, 483);
            this.jssx.TabIndex = 4;
            this.jssx.Tag = "";
            this.jssx.Text = "计算信息";
            // 
            // c1CommandHolder1
            // 
            this.c1CommandHolder1.Owner = this;
            this.c1CommandHolder1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2010Blue;
            // 
            // frmCost_gcxx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(889, 487);
            this.Controls.Add(this.c1SplitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmCost_gcxx";
            this.Text = "frmCost_gcxx";
            this.Load += new System.EventHandler(this.frmCost_gcxx_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer1)).EndInit();
            this.c1SplitContainer1.ResumeLayout(false);
            this.c1SplitterPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcxxTabs)).EndInit();
            this.gcxxTabs.ResumeLayout(false);
            this.gcxx.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer2)).EndInit();
            this.c1SplitContainer2.ResumeLayout(false);
            this.c1SplitterPanel3.ResumeLayout(false);
            this.c1SplitterPanel3.PerformLayout();
            this.gccs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).EndInit();
            this.ResumeLayout(false);
        }
		#endregion
		/// <summary>
		/// Id used in every Cost_tj_gcxx query here and copied to each child control; CreateTab
		/// does nothing while it or gcid is empty.
		/// </summary>
		public string xmid="";
		public string gcid="";
		/// <summary>
		/// Matched against pName in Cost_tj_settab by m_mthSetTab; null is treated as an empty
		/// filter there.
		/// </summary>
		public string m_strFilter = "";
		public string Tname = "";
		/// <summary>
		/// Style name handed to every child control except the rtfControl, and applied to this form
		/// at the end of Load.
		/// </summary>
		public string m_strVisualStyle="";
		byte m_bytDbIndex;
		/// <summary>
		/// Holds only the child controls that CreateControls put on a tab page; AddControlos
		/// searches it by control Name.
		/// </summary>
		private System.Collections.ArrayList arrayControls = new System.Collections.ArrayList();
		gcfjControl gcfj;
		jsxxControl jsxx;
		rtfControl rtf;
		private C1.Win.C1SplitContainer.C1SplitContainer c1SplitContainer1;
		private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel2;
		private C1.Win.C1Command.C1DockingTab gcxxTabs;
		private C1.Win.C1Command.C1DockingTabPage gcxx;
		private C1.Win.C1SplitContainer.C1SplitContainer c1SplitContainer2;
		private System.Windows.Forms.Label label1;
		private C1.Win.C1Command.C1DockingTabPage bzsm;
		private C1.Win.C1Command.C1DockingTabPage wjfj;
		private C1.Win.C1Command.C1DockingTabPage jssx;
		private C1.Win.C1Command.C1CommandHolder c1CommandHolder1;
        private string g_wheresql = string.Empty;
		/// <summary>
		/// Grid returned by the jsxxControl after its last reload; its editability follows isEdit.
		/// </summary>
		C1.Win.C1FlexGrid.C1FlexGrid cg;
        /// <summary>
        /// Edit flag parsed from the last selected tab Tag that had braces; it starts at -1, which
        /// counts as read-only.
        /// </summary>
        private int isEdit = -1;
		private C1.Win.C1Input.C1Button setPwd;
		public System.Windows.Forms.Label label2;
        /// <summary>
        /// Fills the parameter grid during Load and saves its edited cells in AfterEdit.
        /// </summary>
        public GridOperation go;
		private C1.Win.C1Command.C1DockingTabPage gccs;
		private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid1;
        public C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel3; 
      
		string oldValue = "";
		/// <summary>
		/// Builds the attriControl panel on the basic-info tab and lays it out in rows; an empty
		/// query result adds nothing.
		/// </summary>
		public void CreateTab()
		{

			DataTable tlist = new DataTable();

            try
            {
                if (xmid == "" || gcid == "")
                {
                    return;
                }
				// One attriControl is built per distinct flmc group. Non-numeric xmid or gcid
				// makes int.Parse throw, and that is shown only under a debugger.
				string sql = "select  flmc from Cost_tj_gcxx where xmid=" + int.Parse(xmid) + "  and gcid=" + int.Parse(gcid) + " and tname='基本信息'   group by flmc  ";
				Common.m_lngGetDataBySQL(Convert.ToByte(Tag),sql,out  tlist);

				if(tlist.Rows.Count > 0)
				{
					attriControl[] ControlArr=new attriControl[tlist.Rows.Count];

					for(int i = 0; i<tlist.Rows.Count ; i++)
					{
						attriControl ct = new attriControl();
						if (i == 0 || i == 2)
						{
							if (Common.m_strJjfs == "0")
							{
								ct.Height = ct.Height;
							}
						}
						else
						{
							if (i > 7)
							{
								ct.Height = ct.Height;
							}
						}
                        ct.m_strVisualStyle = this.m_strVisualStyle;
						ct.Tag=Tag;
						ct.xmid=xmid;
						ct.gcid=gcid;
						// Group names come from a group by, so each control created in one call
						// gets a different Name.
						ct.Name=tlist.Rows[i]["flmc"].ToString();
						ct.GetArrayData(tlist.Rows[i][0].ToString(),true,"Cost_tj_gcxx");
						ControlArr[i]=ct;
						
					}
					for(int i = 0; i<tlist.Rows.Count ; i++)
					{
						if(i == 0)
						{
							// Starts at Y=25 so the first row sits below the project-name label
							// and the password button.
							ControlArr[i].Location= new System.Drawing.Point(0,25);
                            ControlArr[i].m_strVisualStyle = this.m_strVisualStyle;
							this.c1SplitterPanel3.Controls.Add(ControlArr[i]);  
						}
						else
						{
							// Wraps to a new row at X=0, just below the previous control, once
							// placing this one beside it with room for one more would pass the
							// form width. With width 300 on an 889-wide form, the second control
							// goes to X=300 (0+600 ≤ 889) and the third wraps (300+600 > 889).
							if(ControlArr[i-1].Location.X+ControlArr[i].Width*2 > this.Width)
							{
								ControlArr[i].Location = new System.Drawing.Point(0,ControlArr[i-1].Location.Y+ControlArr[i-1].Height);
							}
							else
							{
								// Controls in a row are spaced by the current control's width, so
								// equal widths give evenly spaced columns.
								ControlArr[i].Location=new System.Drawing.Point(ControlArr[i-1].Location.X+ControlArr[i].Width,ControlArr[i-1].Location.Y);
							}
							this.c1SplitterPanel3.Controls.Add(ControlArr[i]);

						}
					}

				}

			}
			catch (Exception ex)
			{
				if (Debugger.IsAttached)
				{
					MessageBox.Show(ex.StackTrace,ex.Message);
				}
			}
					
		}

        public void Dispo()
        {
           
        }

		private void frmCost_gcxx_Load(object sender, System.EventArgs e)
		{
            try
            {
                // CreateNav must run before CreateControls, because CreateControls places the
                // child controls by tab title.
                CreateNav();
                CreateTab();
                CreateControls();

                string gcmc = "";
                // The row whose b1 is 'gcmc' supplies the nr text shown in label2, beside the 工程名称
                // label.
                string sql = "select nr from Cost_tj_gcxx where xmid=" + this.xmid + " and gcid=" + this.gcid + " and b1='gcmc'";
                Common.m_lngGetStringBySQL(Convert.ToByte(this.Tag), sql, ref gcmc);
                this.label2.Text = gcmc;

                // Tag must convert to a byte; every query here uses it as the database index.
                go.m_mthSetTableTitle(Convert.ToByte(this.Tag), "-1", this.c1FlexGrid1, "Cost_tj_gcxx");
                go.m_mthLoadGridData(Convert.ToByte(this.Tag), this.c1FlexGrid1, " tname='工程参数' and xmid=" + this.xmid
                            + " and gcid=" + this.gcid + " order by sortid", 0, 0, false);
                // Compares Tname with the designer Names (gcxx, gccs, bzsm, wjfj, jssx), not with
                // the titles CreateNav wrote.
                m_mthSetTab();
                DataTable sgsgs = new DataTable();
                // Filtered by xmid and gcid; the formulas go into shared Common fields. If b1
                // repeats, the last row wins, and a missing b1 leaves the earlier value in place.
                Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), "select nr,b1 from Cost_tj_gcxx where xmid=" + this.xmid + " and gcid=" + this.gcid + " and b1 in('rgsgs','jjsgs','cjsgs')",out sgsgs);
                foreach (DataRow row in sgsgs.Rows)
                {
                    switch (row["b1"].ToString())
                    {
                        case "rgsgs":
                            Common.rgsgs = row["nr"].ToString();
                            break;
                        case "jjsgs":
                            Common.jjsgs = row["nr"].ToString();
                            break;
                        case "cjsgs":
                            Common.cjsgs = row["nr"].ToString();
                            break;
                        default:
                            break;
                    }

                }

            }
            catch (Exception ex)
            {
                // Any failure skips the remaining steps; for example, a failed grid load means no
                // tabs are hidden and no formulas are read.
                MessageBox.Show(ex.Message);
            }
            // Outside the try, so the style is applied even when loading fails.
            NorlaLin.PublicTools.CommonFunction.m_mthSetVisualStyle(this, m_strVisualStyle);
		}

		private void m_mthSetTab()
		{
			System.Data.DataTable dtTemp = null;
			// Quotes in the filter are doubled so the value stays inside the SQL string literal.
			Common.m_lngGetDataBySQL(Convert.ToByte(Tag),
				"select id,Tname,ico,title,sortid,isyc,bz from Cost_tj_settab "
				+ " where  pName='" + (m_strFilter ?? "").Replace("'", "''") + "' and isyc=0 "
				+ " order by sortid", out dtTemp);

			// A row with isyc=0 for this filter hides the tab whose Name equals its Tname.
			for (int i = 0; i < dtTemp.Rows.Count; i++)
			{
				// A Tname that matches no page Name changes nothing.
				foreach (C1.Win.C1Command.C1DockingTabPage tpTemp in gcxxTabs.TabPages)
				{
					if (tpTemp.Name.ToString() == dtTemp.Rows[i]["Tname"].ToString() )
					{
						tpTemp.TabVisible = false;
					}
				}
			}
		}
		
		/// <summary>
		/// Creates the three child controls with this form's Tag and ids. A page title only decides
		/// whether a control is added; the target is always the designer page bzsm, wjfj or jssx. A
		/// title found on no page leaves that control out of arrayControls, so AddControlos can
		/// never reach it.
		/// </summary>
		private void CreateControls()
		{
            
			gcfj=new gcfjControl();
            gcfj.m_strVisualStyle = this.m_strVisualStyle;
		    gcfj.Tag=Tag;
		    gcfj.xmid=xmid;
		    gcfj.gcid=gcid;
		    gcfj.Dock=DockStyle.Fill;
            
			jsxx = new jsxxControl();
            jsxx.m_strVisualStyle = this.m_strVisualStyle;
		    jsxx.Tag=Tag;
		    jsxx.xmid=xmid;
		    jsxx.gcid=gcid;
		    jsxx.Dock=DockStyle.Fill;


			rtf = new rtfControl();
			rtf.Tag = Tag;
			rtf.Dock = DockStyle.Fill;
			rtf.xmid = xmid;
			rtf.gcid = gcid;

			// Registered only once per Tag, so a later form with the same Tag leaves the first
			// rtfControl in the dictionary.
			if (!Common.dicObject.ContainsKey(Tag.ToString() + "|rtfControl"))
			{
				Common.dicObject.Add(Tag.ToString() + "|rtfControl", rtf);
			}
            foreach (C1.Win.C1Command.C1DockingTabPage tpTemp in gcxxTabs.TabPages)
			{
                if (tpTemp.Text == "编制说明")
				{
					bzsm.Controls.Add(rtf);
					arrayControls.Add(rtf);
				}
                else if (tpTemp.Text == "文件附件")
				{
                    wjfj.Controls.Add(gcfj);
					arrayControls.Add(gcfj);

				}
                else if (tpTemp.Text == "计算信息")
				{
                    jssx.Controls.Add(jsxx);
					arrayControls.Add(jsxx);
				}
					
			}

			
		}

		private void CreateNav()
		{
			string sqlStr="";
			System.Data.DataTable dtbTemp = new DataTable();
			// ifnull turns a null cmd into '', so a row without cmd gives just the control name as
			// the Tag.
			sqlStr="select ico,Title,controlname ||  ifnull(cmd,'')cmd from Cost_tj_setcd  where Tname='xx'  order by sortid";

			Common.m_lngGetDataBySQL(Convert.ToByte(Tag),sqlStr, out dtbTemp);

			// Row i sets the title and Tag of tab page i in designer order, so the query must
			// return no more rows than there are pages.
			for (int i = 0; i < dtbTemp.Rows.Count; i++)
			{
				gcxxTabs.TabPages[i].Text = dtbTemp.Rows[i][1].ToString();
				gcxxTabs.TabPages[i].Tag = dtbTemp.Rows[i][2].ToString();
			}
			// Subscribed only after the titles are set, so renaming the tabs above does not run
			// the handler.
			gcxxTabs.TextChanged += new System.EventHandler(c1DockingTabPage_TextChanged);
		}

		private void c1DockingTabPage_TextChanged(object sender, EventArgs e)
		{
			try
			{
				// The tab Tag has the form "name{T;W;...;E}". Splitting "X{T;W;1}" gives "X" and
				// "T;W;1", so tname is T, the where text is W and isEdit is 1. A Tag without
				// braces leaves isEdit as it was.
				string[]ControlName = ((C1.Win.C1Command.C1DockingTab)sender).SelectedTab.Tag.ToString().Split(new Char[]{'{','}' });
                // The title is passed on so AddControlos can look up the rtfControl document by
                // it.
                string title = ((C1.Win.C1Command.C1DockingTab)sender).SelectedTab.Text;
				
				// A Tag with no braces names only a control; it gets an empty tname and where
				// text.
				if (ControlName.Length == 1)
				{
					AddControlos(ControlName[0],"",title,"");
				}
				else
				{
					string scrolldata="";
					// The braces must hold at least two parts, because arrName[1] is read below.
					string[] arrName = ControlName[1].Split(new Char[]{';'});

                    // The last part is the edit flag. A non-numeric flag throws here, and the
                    // message box appears before AddControlos runs.
                    isEdit =int.Parse( arrName[arrName.Length-1].ToString());

					if (arrName[1] != "")
					{
						scrolldata=arrName[1];
					}
					AddControlos(ControlName[0],arrName[0],title,scrolldata);
			}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Refreshes the child control whose Name matches. jsxxControl reloads its grid, rtfControl
		/// reloads, fills in and resaves its document, and any other name does nothing.
		/// </summary>
		private void AddControlos(String controlName , String tname , string title,string wheresql)
		{
            try
            {
                for (int i = 0; i < arrayControls.Count; i++)
                {

                    // Only controls added in CreateControls can match here, and they match by
                    // Name.
                    if (((System.Windows.Forms.Control)arrayControls[i]).Name.ToString() == controlName)
                    {
                        if (controlName == "jsxxControl")
                        {
                            // Passes the tname, a fixed "-2" and the where text to GetData, and
                            // keeps the returned string in g_wheresql.
                            g_wheresql = ((System.Windows.Forms.Control)arrayControls[i] as jsxxControl).GetData(tname, "-2", wheresql);
                            cg = ((System.Windows.Forms.Control)arrayControls[i] as jsxxControl).ReturnGrid();
                             
                            // Only 1 makes the grid editable; any other value, including the
                            // initial -1, makes it read-only.
                            if (isEdit == 1)
                            {
                                cg.AllowEditing = true;
                            }
                            else
                            {
                                cg.AllowEditing = false;
                            }
                        }

                        if (controlName == "rtfControl")
                        {
                            DataTable dataTable = new DataTable();



                            // The document is looked up by the selected tab's title, with quotes
                            // doubled.
                            string sqlSTr = "select url,code from Cost_tj_setcd where Title='" + (title ?? "").Replace("'", "''") + "'";

                            Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), sqlSTr, out dataTable);

                            if (dataTable.Rows.Count > 0)
                            {
                                if (dataTable.Rows[0][0] != null && dataTable.Rows[0][0] != null)
                                {
                                    // The url column is taken relative to the application folder.
                                    // Only the first matching row is used.
                                    this.rtf.url = Application.StartupPath + dataTable.Rows[0][0].ToString();

                                    // code is the second column and is handed to the control with
                                    // the url before loading.
                                    this.rtf.code = dataTable.Rows[0][1].ToString();
                                    // Loads the document, fills in the variables, then writes it
                                    // back to the same url.
                                    this.rtf.LoadRtf();

                                    this.rtf.ReplaceVar();

                                    this.rtf.SaveRtf();
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
			
		}

		private void c1SplitterPanel1_Click(object sender, EventArgs e)
		{

		}

		private void setPwd_Click(object sender, EventArgs e)
		{
            frmCost_SetPwd frm = new frmCost_SetPwd();
            frm.Tag = Tag;
            // VisualStyle is passed both as the enum value and as its name string.
            frm.VisualStyle = this.VisualStyle;
            frm.m_strVisualStyle = this.VisualStyle.ToString();
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.ShowInTaskbar = false;
            // Modal; it gets this form's Tag, which is the database index.
            frm.ShowDialog();
		}

		private void c1FlexGrid1_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			string newValue = "";

            // Reads the cell at the grid's Row and ColSel, the same cell StartEdit read.
            if (c1FlexGrid1.GetData(c1FlexGrid1.Row, c1FlexGrid1.ColSel) != null)
			{
                newValue = c1FlexGrid1.GetData(c1FlexGrid1.Row, c1FlexGrid1.ColSel).ToString();
				// oldValue comes from StartEdit, so a value is saved only when it changed. A cell
				// that ends up null is never saved.
				if (oldValue != newValue)
				{
	                // Saves the new text with the column index as a string and the edited row; Tag
	                // is the database index.
	                go.m_intSaveEdit("", Convert.ToByte(Tag), c1FlexGrid1, e.Col.ToString(), e.Row, newValue);
				}
			}
		}

		private void c1FlexGrid1_StartEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
            // Reset first so an empty cell counts as "" when compared after the edit.
            oldValue = "";
            if (c1FlexGrid1.GetData(c1FlexGrid1.Row, c1FlexGrid1.ColSel) != null)
            {
                oldValue = c1FlexGrid1.GetData(c1FlexGrid1.Row, c1FlexGrid1.ColSel).ToString();
            }

		}

    }
}
