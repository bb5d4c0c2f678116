// Stands in for ComponentOne C1Command: the tab control C1DockingTab and its pages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Command
{
    public enum TabStyleEnum { Classic, Office2003, Office2007, Office2010, MicrosoftOfficeDocuments, VisualStudio2013Dark }
    public enum TabTextDirectionEnum { Horizontal, Vertical_BottomToTop }
    public enum TabSizeModeEnum { Fit }

    public class SelectedIndexChangingEventArgs : CancelEventArgs
    {
    }

    public delegate void SelectedIndexChangingEventHandler(object sender, SelectedIndexChangingEventArgs e);

    public class C1DockingTabPage : Panel
    {
        private bool tabVisible = true;
        private Image image;

        public bool TabVisible { get { return tabVisible; } set { tabVisible = value; Changed(); } }
        public Image Image { get { return image; } set { image = value; Changed(); } }
        public string CaptionText { get; set; }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Changed();
        }

        private void Changed()
        {
            if (Parent is C1DockingTab) Parent.PerformLayout();
        }
    }

    /// <summary>The pages of a tab control, in the order they were added to its Controls.</summary>
    public class C1DockingTabPageCollection : IEnumerable
    {
        private readonly List<C1DockingTabPage> pages;

        internal C1DockingTabPageCollection(List<C1DockingTabPage> pages) { this.pages = pages; }

        public C1DockingTabPage this[int index] { get { return pages[index]; } }
        public int Count { get { return pages.Count; } }

        public int VisibleCount
        {
            get { return pages.FindAll(p => p.TabVisible).Count; }
        }

        public IEnumerator GetEnumerator() { return pages.ToArray().GetEnumerator(); }
    }

    /// <summary>A header strip along one side and the selected page filling the rest; only that page is visible.</summary>
    public class C1DockingTab : Control, ISupportInitialize
    {
        private readonly List<C1DockingTabPage> pages = new List<C1DockingTabPage>();
        private readonly List<Rectangle> headers = new List<Rectangle>();
        private int selected = -1;
        private TabAlignment alignment = TabAlignment.Top;
        private TabTextDirectionEnum textDirection;
        private Point padding = new Point(6, 3);
        private bool selectedTabBold;
        private Font boldFont;
        private ButtonLookFlags tabLook = ButtonLookFlags.TextAndImage;

        public C1DockingTab()
        {
            TabPages = new C1DockingTabPageCollection(pages);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public event EventHandler SelectedIndexChanged;
        public event SelectedIndexChangingEventHandler SelectedIndexChanging;

        public C1DockingTabPageCollection TabPages { get; private set; }

        public TabAlignment Alignment { get { return alignment; } set { alignment = value; PerformLayout(); } }
        public TabTextDirectionEnum TextDirection { get { return textDirection; } set { textDirection = value; PerformLayout(); } }
        public new Point Padding { get { return padding; } set { padding = value; PerformLayout(); } }
        public bool SelectedTabBold { get { return selectedTabBold; } set { selectedTabBold = value; PerformLayout(); } }
        public ButtonLookFlags TabLook { get { return tabLook; } set { tabLook = value; PerformLayout(); } }
        public int TabsSpacing { get; set; }
        public int TabAreaSpacing { get; set; }
        public int Indent { get; set; }
        /// <summary>
        /// TabStyle, VisualStyle, VisualStyleBase, BorderStyle and the other plain auto-properties
        /// here are only stored. OnPaint always draws flat headers in system colors, unlike
        /// C1DockingTab, which draws its tabs in the chosen style.
        /// </summary>
        public TabStyleEnum TabStyle { get; set; }
        public VisualStyle VisualStyle { get; set; }
        public VisualStyle VisualStyleBase { get; set; }
        public BorderStyle BorderStyle { get; set; }
        public bool TabsCanFocus { get; set; }
        public TabSizeModeEnum TabSizeMode { get; set; }
        public bool TabsShowFocusCues { get; set; }
        public bool TabAreaBorder { get; set; }
        public ImageList ImageList { get; set; }
        /// <summary>
        /// AutoHiding and CanAutoHide are only stored, so no auto-hide ever happens in this stub,
        /// unlike C1DockingTab, which can collapse to its tab strip when docked.
        /// </summary>
        public bool AutoHiding { get; set; }
        public bool CanAutoHide { get; set; }

        public int SelectedIndex
        {
            get { return selected; }
            set
            {
                if (value == selected || value < 0 || value >= pages.Count) return;
                SelectedIndexChangingEventArgs e = new SelectedIndexChangingEventArgs();
                if (SelectedIndexChanging != null) SelectedIndexChanging(this, e);
                if (e.Cancel) return;
                selected = value;
                PerformLayout();
                if (SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty);
                OnTextChanged(EventArgs.Empty);
            }
        }

        public C1DockingTabPage SelectedTab
        {
            get { return selected >= 0 ? pages[selected] : null; }
            set { SelectedIndex = pages.IndexOf(value); }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            C1DockingTabPage page = e.Control as C1DockingTabPage;
            if (page == null) return;
            pages.Add(page);
            if (selected < 0) selected = 0;
            PerformLayout();
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            C1DockingTabPage page = e.Control as C1DockingTabPage;
            if (page == null || !pages.Contains(page)) return;
            C1DockingTabPage current = SelectedTab;
            pages.Remove(page);
            selected = current == page ? -1 : pages.IndexOf(current);
            PerformLayout();
        }

        private bool Vertical { get { return alignment == TabAlignment.Left || alignment == TabAlignment.Right; } }

        private Font HeaderFont(int index)
        {
            if (!selectedTabBold || index != selected) return Font;
            if (boldFont == null || boldFont.Size != Font.Size) boldFont = new Font(Font, FontStyle.Bold);
            return boldFont;
        }

        private bool ShowImage(C1DockingTabPage page)
        {
            return page.Image != null && (tabLook & ButtonLookFlags.Image) != 0;
        }

        /// <summary>Length of a header along the strip, and its thickness across it.</summary>
        private Size HeaderSize(int index)
        {
            C1DockingTabPage page = pages[index];
            Size text = TextRenderer.MeasureText(page.Text, HeaderFont(index));
            int along = text.Width + 2 * padding.X + (ShowImage(page) ? 20 : 0);
            int across = Math.Max(text.Height, 16) + 2 * padding.Y;
            return Vertical && textDirection == TabTextDirectionEnum.Horizontal ? new Size(across, along) : new Size(along, across);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (selected >= 0 && !pages[selected].TabVisible) selected = pages.FindIndex(p => p.TabVisible);
            if (selected < 0 && pages.Count > 0) selected = Math.Max(0, pages.FindIndex(p => p.TabVisible));
            headers.Clear();
            int thick = 0;
            for (int i = 0; i < pages.Count; i++)
                if (pages[i].TabVisible) thick = Math.Max(thick, HeaderSize(i).Height);
            int pos = 2 + Indent;
            for (int i = 0; i < pages.Count; i++)
            {
                if (!pages[i].TabVisible) { headers.Add(Rectangle.Empty); continue; }
                int len = HeaderSize(i).Width;
                switch (alignment)
                {
                    case TabAlignment.Left: headers.Add(new Rectangle(0, pos, thick, len)); break;
                    case TabAlignment.Right: headers.Add(new Rectangle(Width - thick, pos, thick, len)); break;
                    case TabAlignment.Bottom: headers.Add(new Rectangle(pos, Height - thick, len, thick)); break;
                    default: headers.Add(new Rectangle(pos, 0, len, thick)); break;
                }
                pos += len + Math.Max(1, TabsSpacing);
            }
            Rectangle body = new Rectangle(0, 0, Width, Height);
            switch (alignment)
            {
                case TabAlignment.Left: body = new Rectangle(thick, 0, Width - thick, Height); break;
                case TabAlignment.Right: body = new Rectangle(0, 0, Width - thick, Height); break;
                case TabAlignment.Bottom: body = new Rectangle(0, 0, Width, Height - thick); break;
                default: body = new Rectangle(0, thick, Width, Height - thick); break;
            }
            body.Inflate(-1, -1);
            SuspendLayout();
            for (int i = 0; i < pages.Count; i++)
            {
                pages[i].Bounds = body;
                pages[i].Visible = i == selected;
            }
            ResumeLayout(false);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(SystemColors.Control);
            for (int i = 0; i < pages.Count && i < headers.Count; i++)
            {
                Rectangle r = headers[i];
                if (r.IsEmpty) continue;
                g.FillRectangle(i == selected ? SystemBrushes.Window : SystemBrushes.ControlLight, r);
                g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
                DrawHeader(g, i, r);
            }
            if (selected >= 0)
            {
                Rectangle b = pages[selected].Bounds;
                g.DrawRectangle(SystemPens.ControlDark, b.X - 1, b.Y - 1, b.Width + 1, b.Height + 1);
            }
        }

        private void DrawHeader(Graphics g, int index, Rectangle r)
        {
            C1DockingTabPage page = pages[index];
            Font font = HeaderFont(index);
            bool rotate = Vertical && textDirection == TabTextDirectionEnum.Vertical_BottomToTop;
            Rectangle content = rotate ? new Rectangle(0, 0, r.Height, r.Width) : r;
            if (rotate)
            {
                g.TranslateTransform(r.X, r.Bottom);
                g.RotateTransform(-90);
            }
            int x = content.X + padding.X;
            if (ShowImage(page))
            {
                g.DrawImage(page.Image, x, content.Y + (content.Height - 16) / 2, 16, 16);
                x += 20;
            }
            if ((tabLook & ButtonLookFlags.Text) != 0 || !ShowImage(page))
            {
                StringFormat sf = new StringFormat { LineAlignment = StringAlignment.Center };
                g.DrawString(page.Text, font, SystemBrushes.ControlText, new RectangleF(x, content.Y, content.Right - x, content.Height), sf);
            }
            if (rotate) g.ResetTransform();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            for (int i = 0; i < headers.Count; i++)
                if (headers[i].Contains(e.Location)) SelectedIndex = i;
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
