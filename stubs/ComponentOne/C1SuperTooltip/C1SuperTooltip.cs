// Stands in for ComponentOne C1SuperTooltip: tooltips drawn by a WinForms ToolTip in the set font and colours.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1SuperTooltip
{
    /// <summary>
    /// Owner-draws a WinForms ToolTip: OnPopup sizes it from the measured text plus a 10×8 margin,
    /// and OnDraw paints it in Font, ForeColor and BorderColor. Opacity and HitTestVisible are
    /// stored but never read. Setting IsBalloon hands drawing back to the system.
    /// </summary>
    public class C1SuperTooltip : Component
    {
        private readonly ToolTip tip = new ToolTip();
        private Control shownOn;
        private string lastText = "";

        public C1SuperTooltip() : this(null) { }

        public C1SuperTooltip(IContainer container)
        {
            if (container != null) container.Add(this);
            Font = SystemFonts.DefaultFont;
            ForeColor = SystemColors.InfoText;
            BorderColor = SystemColors.WindowFrame;
            tip.OwnerDraw = true;
            tip.Popup += OnPopup;
            tip.Draw += OnDraw;
        }

        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }
        public double Opacity { get; set; }
        public bool HitTestVisible { get; set; }
        public int AutoPopDelay { get { return tip.AutoPopDelay; } set { tip.AutoPopDelay = value; } }

        /// <summary>Balloon tips are drawn by the system, in its own font.</summary>
        public bool IsBalloon
        {
            get { return tip.IsBalloon; }
            set { tip.IsBalloon = value; tip.OwnerDraw = !value; }
        }

        private void OnPopup(object sender, PopupEventArgs e)
        {
            string text = tip.GetToolTip(e.AssociatedControl);
            if (text.Length == 0) text = lastText;
            e.ToolTipSize = TextRenderer.MeasureText(text, Font) + new Size(10, 8);
        }

        private void OnDraw(object sender, DrawToolTipEventArgs e)
        {
            e.Graphics.FillRectangle(SystemBrushes.Info, e.Bounds);
            using (Pen pen = new Pen(BorderColor))
                e.Graphics.DrawRectangle(pen, 0, 0, e.Bounds.Width - 1, e.Bounds.Height - 1);
            TextRenderer.DrawText(e.Graphics, e.ToolTipText, Font, e.Bounds, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
        }

        public void SetToolTip(Control control, string text)
        {
            tip.SetToolTip(control, text);
        }

        /// <summary>Shows the text just below the control.</summary>
        public void Show(string text, Control control)
        {
            lastText = text ?? "";
            shownOn = control;
            tip.Show(lastText, control, 0, control.Height, tip.AutoPopDelay);
        }

        public void Hide(Control control)
        {
            tip.Hide(control);
        }

        public void Hide()
        {
            if (shownOn != null) tip.Hide(shownOn);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) tip.Dispose();
            base.Dispose(disposing);
        }
    }
}
