/*
 * Handles the cost form's control events. It records a grid cell's text before editing and deletes
 * the selected unpriced-material row from both gridUnPrice and dtNewCjb. Enter moves focus through
 * the coefficient boxes, then advances the docking tabs, or clicks OK on the last visible tab. The
 * checkbox handlers copy their state into form flags. cbx12 also clears hstAdjust2 and alSort2 and
 * replays a column 3 edit on every gridBuju row through gridBuju_RowColChange and
 * gridBuju_AfterEdit, setting the shared strOldValue first.
 */
namespace NorlaLin
{
	using System;
	using System.Data;
	using System.Windows.Forms;	
	using C1.Win.C1Ribbon;
	using C1.Win.C1FlexGrid;
	using log4net;
	using NorlaLin.PublicTools;
	using C1.Win.C1Input;

	public partial class frmCost_zmhs : C1.Win.C1Ribbon.C1RibbonForm 
	{
		private void gridUnPrice_StartEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// The text captured here goes into strOldValue, which the cbx12 replay also sets
			// before it calls gridBuju_AfterEdit.
			strOldValue = gridUnPrice.GetData(e.Row, e.Col).ToString();
		}
		#region 删除选择材料
		private void btnDel_Click(object sender, System.EventArgs e)
		{
			// A row index below Rows.Fixed, such as -1 or a header row, means no data row is
			// selected, so nothing is deleted.
			if(gridUnPrice.Row < gridUnPrice.Rows.Fixed)
			{
				return;
			}
            if (CommonFunction.m_AskMsgBox("是否确认删除当前选择的未计价材料？", VisualStyle) == DialogResult.Cancel)
			{
				return;
			}
			// Column 0 of the selected grid row holds the cjid used for matching. Only the first
			// matching table row is removed, and break stops the loop because RemoveAt shifts the
			// later indices.
			for (int i=0; i<dtNewCjb.Rows.Count; i++)
			{
				if(dtNewCjb.Rows[i]["cjid"].ToString() == gridUnPrice.GetData(gridUnPrice.Row, 0).ToString())
				{
					dtNewCjb.Rows.RemoveAt(i);
					break;
				}
			}
			// The grid row is removed after the table row so that the GetData call above still
			// reads the row being deleted.
			gridUnPrice.RemoveItem(gridUnPrice.Row);
		}
		#endregion 删除选择材料

		private void txtXs_TextChanged(object sender, System.EventArgs e)
		{
			C1.Win.C1Input.C1TextBox txtValue = sender as C1.Win.C1Input.C1TextBox;
			// Only a change made while the box has focus sets blnEditManual. Once it is true, this
			// handler never resets it.
			if(txtValue.Focused && !blnEditManual)
			{
				blnEditManual = true;
			}
		}

		private void txtXs_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter moves focus along the chain txtXs, txtRgxs, txtClxs, txtJxxs.
			if(e.KeyCode == System.Windows.Forms.Keys.Return)
			{
				txtRgxs.Focus();
			}
		}

		private void txtRgxs_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == System.Windows.Forms.Keys.Return)
			{
				txtClxs.Focus();
			}
		}

		private void txtClxs_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == System.Windows.Forms.Keys.Return)
			{
				txtJxxs.Focus();
			}
		}

		private void txtJxxs_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == System.Windows.Forms.Keys.Return)
			{
				// With three visible tabs, SelectedIndex 2 equals 3 - 1, so Enter clicks OK. On
				// any earlier tab it moves to the next tab instead.
				if(c1DockingTab1.SelectedIndex == c1DockingTab1.TabPages.VisibleCount -1)
				{
					btnOK.PerformClick();
				}
				else
				{
					c1DockingTab1.SelectedIndex += 1;				
				}
			}
		}

		private void gridBuju_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			C1.Win.C1FlexGrid.C1FlexGrid grid = sender as C1.Win.C1FlexGrid.C1FlexGrid;
			if(e.KeyCode == System.Windows.Forms.Keys.Return)
			{
				// Only Enter on the last grid row leaves the grid. Enter on any other row does
				// nothing here.
				if(grid.Row == grid.Rows.Count - 1)
				{
					if(c1DockingTab1.SelectedIndex == c1DockingTab1.TabPages.VisibleCount -1)
					{
						btnOK.PerformClick();
					}
					else
					{
						c1DockingTab1.SelectedIndex += 1;				
					}
				}
			}
		}

		private void txtValue_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == System.Windows.Forms.Keys.Return)
			{
				if(c1DockingTab1.SelectedIndex == c1DockingTab1.TabPages.VisibleCount -1)
				{
					btnOK.PerformClick();
				}
				else
				{
					c1DockingTab1.SelectedIndex += 1;				
				}
			}
		}

		private void gridUnPrice_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == System.Windows.Forms.Keys.Return)
			{
				if(gridUnPrice.Row == gridUnPrice.Rows.Count - 1)
				{
					if(c1DockingTab1.SelectedIndex == c1DockingTab1.TabPages.VisibleCount -1)
					{
						btnOK.PerformClick();
					}
					else
					{
						c1DockingTab1.SelectedIndex += 1;				
					}
				}
			}
		}

		private void dtpBcp_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == System.Windows.Forms.Keys.Return)
			{
				if(c1DockingTab1.SelectedIndex == c1DockingTab1.TabPages.VisibleCount -1)
				{
					btnOK.PerformClick();
				}
				else
				{
					c1DockingTab1.SelectedIndex += 1;				
				}
			}
		}

		private void frmCost_zmhs_FormClosing(object sender, FormClosingEventArgs e)
		{
		}

		private void cbx10_CheckedChanged(object sender, System.EventArgs e)
		{
			combo10.Visible = cbx10.Checked;
		}

		private void cbx12_CheckedChanged(object sender, System.EventArgs e)
		{
			blnHslb12 = cbx12.Checked;
			// The replay runs only when hstAdjust2 has entries.
			if(hstAdjust2.Count > 0)
			{
				hstAdjust2.Clear();
				alSort2.Clear();
				// EnterCell is detached so that Select does not fire it for every row. It is
				// reattached after the loop.
				gridBuju.EnterCell -= new EventHandler(gridBuju_EnterCell);
				for (int i=gridBuju.Rows.Fixed; i<gridBuju.Rows.Count; i++)
				{
					gridBuju.Select(i, 3);
					gridBuju_RowColChange(gridBuju, null);

                    string strOld = gridBuju.GetData(i, 3).ToString();
                    // Setting the cell to 0 and strOldValue to "0", then restoring the original
                    // value, makes AfterEdit treat the row as edited from 0 to its original value.
                    gridBuju.SetData(i, 3, 0);
					strOldValue = "0";

					gridBuju.SetData(i, 3, strOld);
					C1.Win.C1FlexGrid.RowColEventArgs eArgs = new C1.Win.C1FlexGrid.RowColEventArgs(i, 3);
                    // blnAdjust3 is reset to false before each replayed AfterEdit call.
                    blnAdjust3 = false;
					gridBuju_AfterEdit(gridBuju, eArgs);
				}
				gridBuju.EnterCell += new EventHandler(gridBuju_EnterCell);
			}
		}

		private void cbxSend_CheckedChanged(object sender, System.EventArgs e)
		{
			m_blnShowSend = cbxSend.Checked;
		}

		private void cbx15_CheckedChanged(object sender, EventArgs e)
		{
			blnHslb15 = cbx15.Checked;
		}

		protected override void Dispose(bool disposing)
		{
			// components is released only during managed disposal.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
