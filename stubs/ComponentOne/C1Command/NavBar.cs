// Stands in for ComponentOne C1Command: the navigation bar and the topic bar.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Command
{
    public class NavBarButton
    {
        private readonly C1NavBarPanel panel;
        private string text = "";

        internal NavBarButton(C1NavBarPanel panel) { this.panel = panel; }

        public string Text
        {
            get { return text; }
            set { text = value ?? ""; if (panel.Parent != null) panel.Parent.PerformLayout(); }
        }
    }

    public class C1NavBarPanel : Panel
    {
        public C1NavBarPanel() { Button = new NavBarButton(this); }
        public NavBarButton Button { get; private set; }
    }

    /// <summary>Shows the selected panel, with a header button per panel stacked at the bottom.</summary>
    public class C1NavBar : Control
    {
        private const int ButtonH = 26;
        private C1NavBarPanel selected;

        public C1NavBar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        private C1NavBarPanel[] Panels()
        {
            ArrayList list = new ArrayList();
            foreach (Control c in Controls)
                if (c is C1NavBarPanel) list.Add(c);
            return (C1NavBarPanel[])list.ToArray(typeof(C1NavBarPanel));
        }

        private Rectangle ButtonRect(int index, int count)
        {
            return new Rectangle(0, Height - (count - index) * ButtonH, Width, ButtonH);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            C1NavBarPanel[] panels = Panels();
            if (selected == null || Array.IndexOf(panels, selected) < 0) selected = panels.Length > 0 ? panels[0] : null;
            foreach (C1NavBarPanel p in panels)
            {
                p.Visible = p == selected;
                p.Bounds = new Rectangle(0, 0, Width, Math.Max(0, Height - panels.Length * ButtonH));
            }
            Invalidate();
        }

        protected override void OnControlAdded(ControlEventArgs e) { base.OnControlAdded(e); PerformLayout(); }
        protected override void OnControlRemoved(ControlEventArgs e) { base.OnControlRemoved(e); PerformLayout(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            C1NavBarPanel[] panels = Panels();
            e.Graphics.Clear(SystemColors.Control);
            for (int i = 0; i < panels.Length; i++)
            {
                Rectangle r = ButtonRect(i, panels.Length);
                if (panels[i] == selected) e.Graphics.FillRectangle(SystemBrushes.ControlLight, r);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
                TextRenderer.DrawText(e.Graphics, panels[i].Button.Text, Font, r, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            C1NavBarPanel[] panels = Panels();
            for (int i = 0; i < panels.Length; i++)
                if (ButtonRect(i, panels.Length).Contains(e.Location))
                {
                    selected = panels[i];
                    PerformLayout();
                }
        }
    }

    /// <summary>A list that asks its topic bar to repaint when it changes.</summary>
    public abstract class TopicCollection<T> : CollectionBase
    {
        internal Control Bar;

        public T this[int index] { get { return (T)List[index]; } }
        public int Add(T item) { return List.Add(item); }

        protected override void OnInsertComplete(int index, object value) { Changed(); }
        protected override void OnRemoveComplete(int index, object value) { Changed(); }
        protected override void OnClearComplete() { Changed(); }

        internal virtual void Changed()
        {
            if (Bar != null) Bar.Invalidate();
        }
    }

    public class C1TopicLinkCollection : TopicCollection<C1TopicLink>
    {
    }

    public class C1TopicPageCollection : TopicCollection<C1TopicPage>
    {
        internal override void Changed()
        {
            foreach (C1TopicPage page in List) page.Links.Bar = Bar;
            base.Changed();
        }
    }

    public class C1TopicLink
    {
        public string Text { get; set; }
        public int ImageIndex { get; set; } = -1;
    }

    public class C1TopicPage
    {
        public C1TopicPage() { Links = new C1TopicLinkCollection(); }

        public string Text { get; set; }
        public object Tag { get; set; }
        public ImageList ImageList { get; set; }
        public int ImageIndex { get; set; } = -1;
        public C1TopicLinkCollection Links { get; private set; }
        internal bool Collapsed;
    }

    /// <summary>Pages drawn one under another as a caption and its links; clicking a caption folds the page.</summary>
    public class C1TopicBar : Control
    {
        private const int RowH = 22;

        public C1TopicBar()
        {
            Pages = new C1TopicPageCollection { Bar = this };
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public C1TopicPageCollection Pages { get; private set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            int y = 0;
            foreach (C1TopicPage page in Pages)
            {
                Rectangle r = new Rectangle(0, y, Width, RowH);
                g.FillRectangle(SystemBrushes.ActiveCaption, r);
                DrawRow(g, page.Text, page.ImageList, page.ImageIndex, r, SystemColors.ActiveCaptionText);
                y += RowH;
                if (page.Collapsed) continue;
                foreach (C1TopicLink link in page.Links)
                {
                    DrawRow(g, link.Text, page.ImageList, link.ImageIndex, new Rectangle(12, y, Width - 12, RowH), ForeColor);
                    y += RowH;
                }
            }
        }

        private void DrawRow(Graphics g, string text, ImageList images, int index, Rectangle r, Color color)
        {
            if (images != null && index >= 0 && index < images.Images.Count)
            {
                g.DrawImage(images.Images[index], r.X + 3, r.Y + (RowH - 16) / 2, 16, 16);
                r = new Rectangle(r.X + 22, r.Y, r.Width - 22, r.Height);
            }
            TextRenderer.DrawText(g, text, Font, r, color, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            int y = 0;
            foreach (C1TopicPage page in Pages)
            {
                if (e.Y >= y && e.Y < y + RowH)
                {
                    page.Collapsed = !page.Collapsed;
                    Invalidate();
                    return;
                }
                y += RowH * (1 + (page.Collapsed ? 0 : page.Links.Count));
            }
        }
    }
}
