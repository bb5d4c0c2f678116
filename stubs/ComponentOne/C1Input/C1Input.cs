// Stands in for ComponentOne C1Input: input controls built on the matching WinForms controls.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Input
{
    public enum VisualStyle { Office2007Blue, Office2007Silver, Office2007Black, Office2010Blue }

    /// <summary>A TextBox whose Value is its text.</summary>
    public class C1TextBox : TextBox, ISupportInitialize
    {
        public bool TextDetached { get; set; }
        /// <summary>
        /// BorderColor and the two visual styles are only kept and change nothing that is drawn,
        /// unlike C1TextBox, which paints its border and look by them.
        /// </summary>
        public Color BorderColor { get; set; }
        public VisualStyle VisualStyle { get; set; }
        public VisualStyle VisualStyleBaseStyle { get; set; }

        /// <summary>
        /// Value is always the text as a string, and null gives an empty text, where C1TextBox
        /// converts Value to and from its DataType.
        /// </summary>
        public object Value
        {
            get { return Text; }
            set { Text = value == null ? "" : value.ToString(); }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class C1Button : Button
    {
        public VisualStyle VisualStyle { get; set; }
        public VisualStyle VisualStyleBaseStyle { get; set; }
    }

    public class C1Label : Label, ISupportInitialize
    {
        public bool TextDetached { get; set; }
        public VisualStyle VisualStyle { get; set; }
        public VisualStyle VisualStyleBaseStyle { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A CheckBox whose Value is its checked state (null is unchecked), with an optional border.</summary>
    public class C1CheckBox : CheckBox
    {
        private BorderStyle borderStyle;
        private Color borderColor = SystemColors.ControlDark;

        public BorderStyle BorderStyle { get { return borderStyle; } set { borderStyle = value; Invalidate(); } }
        public Color BorderColor { get { return borderColor; } set { borderColor = value; Invalidate(); } }
        public VisualStyle VisualStyle { get; set; }
        public VisualStyle VisualStyleBaseStyle { get; set; }

        public object Value
        {
            get { return Checked; }
            set { Checked = value is bool && (bool)value; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (borderStyle == BorderStyle.None || borderColor.A == 0) return;
            using (Pen pen = new Pen(borderColor))
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
        }
    }

    /// <summary>PictureBox already implements ISupportInitialize.</summary>
    public class C1PictureBox : PictureBox
    {
    }
}
