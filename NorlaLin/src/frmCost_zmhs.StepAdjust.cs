/*
 * Rebuilds material and machine quantity changes from the step grids whenever an actual value is
 * edited. EnterCell and RowColChange remember the current row's column-3 value in strOldValue.
 * AfterEdit compares the edit against that value and restores it if the text is not numeric.
 * Otherwise it clears hstAdjust2 and alSort2 and refills them from every row of all three grids
 * through m_mthAddAdjust. On close, OnReturnEditItem hands hstAdjust2, alSort2, dtNewCjb,
 * DialogResult and blnEditManual to its subscriber, with empty collections in the other slots.
 */
using System;
using System.Collections;
using System.Data;
using C1.Win.C1FlexGrid;
using LibComputeTJB;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    /// <summary>
    /// 子目换算。步距表（gridBuju、gridBuju1、sjbj）第 1 列基本值、第 2 列步距、第 3 列实际值，
    /// 第 5 列为换算内容 hsnr：首段为参数（sl、bj），其后每段为“材机编号,每步距数量”。
    /// 实际值改变后按步距数汇总出增减的材机到 hstAdjust2（材机编号 → "+数量"/"-数量"），次序记在 alSort2。
    /// </summary>
    public partial class frmCost_zmhs : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>当前子目的 zmid</summary>
        public string strZmid = "";
        /// <summary>子目的换算信息（cost_zy_hsxx：id、hslb、hsnr、tsxx）</summary>
        public DataTable dtParams = new DataTable();
        /// <summary>未计价材料（cjid、mc、xhgg、dw、dedj、scdj、sl、ggftype）</summary>
        public DataTable dtNewCjb = new DataTable();
        /// <summary>
        /// Rebuilt from scratch on each accepted edit, so it always reflects all rows of all grids,
        /// not just the edited one.
        /// </summary>
        public Hashtable hstAdjust2 = new Hashtable();
        /// <summary>
        /// Holds each cjid once, in the order it first appeared while summing.
        /// </summary>
        public ArrayList alSort2 = new ArrayList();
        public bool blnEditManual = false;
        /// <summary>
        /// When true, fractional step counts are rounded away from zero to whole steps.
        /// </summary>
        public bool blnHslb12 = false;
        public bool blnHslb15 = false;
        public bool m_blnShowSend = false;
        private bool blnLoading = false;
        private bool blnAdjust3 = false;
        private bool blnSpecialBuju = false;
        private string strOldValue = "";

        /// <summary>
        /// 窗口关闭时把换算结果（材机增减量）和所按按钮交给打开它的窗体
        /// </summary>
        public event ReturnEditItem OnReturnEditItem;

        protected override void OnFormClosed(System.Windows.Forms.FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // Fires whether the dialog ended with OK or Cancel; this.DialogResult is passed
            // through.
            if (OnReturnEditItem != null)
                OnReturnEditItem(false, new string[] { "", "", "" }, new Hashtable(), new Hashtable(), hstAdjust2, new Hashtable(), new SortedList(), "", dtNewCjb, null, null,
                    false, false, this.DialogResult, blnEditManual, new Hashtable(), new ArrayList(), alSort2, new ArrayList(), "", "", null, null, false);
        }

        public frmCost_zmhs()
        {
            InitializeComponent();
        }

        private void gridBuju_EnterCell(object sender, EventArgs e)
        {
            C1FlexGrid grid = sender as C1FlexGrid;
            // Header rows are skipped, and nothing happens while blnLoading is set.
            if (grid == null || blnLoading || grid.Row < grid.Rows.Fixed) return;
            // 只有“实际值”列可以输入
            if (grid.Col != 3)
            {
                // Forces the cursor onto the actual-value column, the only column that accepts
                // input.
                grid.Col = 3;
            }
            strOldValue = Convert.ToString(grid.GetData(grid.Row, 3));
        }

        private void gridBuju_RowColChange(object sender, EventArgs e)
        {
            C1FlexGrid grid = sender as C1FlexGrid;
            if (grid == null || blnLoading || grid.Row < grid.Rows.Fixed) return;
            strOldValue = Convert.ToString(grid.GetData(grid.Row, 3));
        }

        private void gridBuju_AfterEdit(object sender, RowColEventArgs e)
        {
            C1FlexGrid grid = sender as C1FlexGrid;
            if (grid == null || blnLoading || e.Col != 3 || e.Row < grid.Rows.Fixed) return;
            string strValue = Convert.ToString(grid.GetData(e.Row, 3)).Trim();
            // Re-entering the same value triggers no recalculation.
            if (strValue == strOldValue) return;
            decimal dcmValue;
            // Empty text is accepted; m_mthAddAdjust then skips that row because its value does
            // not parse.
            if (strValue.Length > 0 && !decimal.TryParse(strValue, out dcmValue))
            {
                CommonFunction.m_mthShowMsgBox("实际值必须是数字。", this.VisualStyle);
                grid.SetData(e.Row, 3, strOldValue);
                return;
            }
            strOldValue = strValue;
            hstAdjust2.Clear();
            alSort2.Clear();
            foreach (C1FlexGrid g in new C1FlexGrid[] { gridBuju, gridBuju1, sjbj })
            {
                for (int i = g.Rows.Fixed; i < g.Rows.Count; i++)
                {
                    m_mthAddAdjust(g, i);
                }
            }
        }

        /// <summary>
        /// 把一行实际值对应的材机增减量累加到 hstAdjust2
        /// </summary>
        private void m_mthAddAdjust(C1FlexGrid grid, int row)
        {
            decimal dcmSj, dcmJb, dcmBj;
            // Rows without a numeric actual value add nothing.
            if (!decimal.TryParse(Convert.ToString(grid.GetData(row, 3)), out dcmSj)) return;
            decimal.TryParse(Convert.ToString(grid.GetData(row, 1)), out dcmJb);
            // A missing or zero step becomes 1, which avoids dividing by zero.
            if (!decimal.TryParse(Convert.ToString(grid.GetData(row, 2)), out dcmBj) || dcmBj == 0) dcmBj = 1;
            // Example: base 10, step 5, actual 22 gives 2.4 steps; with blnHslb12 this becomes 3.
            // An actual of 3 gives -1.4, which becomes -2.
            decimal dcmStep = (dcmSj - dcmJb) / dcmBj;
            if (blnHslb12)
            {
                dcmStep = dcmStep > 0 ? Math.Ceiling(dcmStep) : Math.Floor(dcmStep);
            }
            if (dcmStep == 0) return;
            string[] arrHsnr = Convert.ToString(grid.GetData(row, 5)).Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            // Starts at 1 because the first segment holds parameters, not materials.
            for (int k = 1; k < arrHsnr.Length; k++)
            {
                // Accepts a half-width comma, a full-width comma, a colon or an equals sign
                // between cjid and quantity.
                string[] arrItem = arrHsnr[k].Split(",，:=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                decimal dcmSl;
                // Segments without a numeric quantity are ignored.
                if (arrItem.Length < 2 || !decimal.TryParse(arrItem[1], out dcmSl)) continue;
                string strCjid = arrItem[0].Trim();
                decimal dcmOld = 0;
                if (hstAdjust2.ContainsKey(strCjid))
                {
                    dcmOld = Convert.ToDecimal(hstAdjust2[strCjid].ToString());
                }
                else
                {
                    alSort2.Add(strCjid);
                }
                // Example: a stored "+0.5", quantity 0.2 and -3 steps give 0.5 - 0.6 = -0.1, which
                // is stored as "-0.1".
                decimal dcmTotal = Math.Round(dcmOld + dcmSl * dcmStep, Common.m_intAmountDigits, MidpointRounding.AwayFromZero);
                // The sign is always written out, and a zero total is stored with "+".
                hstAdjust2[strCjid] = (dcmTotal < 0 ? "-" : "+") + Math.Abs(dcmTotal).ToString();
            }
        }
    }
}
