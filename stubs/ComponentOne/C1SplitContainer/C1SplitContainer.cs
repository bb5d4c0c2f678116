// Stands in for ComponentOne C1SplitContainer: a container of docked, resizable panels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1SplitContainer
{
    public enum VisualStyle { Office2007Blue, Office2007Silver, Office2007Black, Windows7 }
    public enum PanelDockStyle { Left, Top, Right, Bottom }
    public enum ToolTipGradient { Blue, GlassSheen, Office2007Blue, WinVista, Select }

    /// <summary>
    /// A panel docked to one side of what the earlier panels leave; its size is SizeRatio percent of the
    /// container if set, else the Width/Height last set on it. A header shows its Text when the container has one.
    /// </summary>
    public class C1SplitterPanel : Panel
    {
        private PanelDockStyle dock = PanelDockStyle.Top;
        private double sizeRatio;
        internal int WantedWidth, WantedHeight;
        internal bool Placing;
        internal bool Collapsed;

        public C1SplitterPanel() { WantedWidth = Width; WantedHeight = Height; }

        public new PanelDockStyle Dock { get { return dock; } set { dock = value; Relayout(); } }
        public double SizeRatio { get { return sizeRatio; } set { sizeRatio = value; Relayout(); } }
        public bool Collapsible { get; set; }
        public bool ResizeWhileDragging { get; set; }
        /// <summary>
        /// BorderWidth is only stored in this stub and never read by layout or painting, so it
        /// draws no border and takes no space, unlike the library's panel, which draws a border of
        /// that width.
        /// </summary>
        public int BorderWidth { get; set; }

        internal bool Horizontal { get { return dock == PanelDockStyle.Left || dock == PanelDockStyle.Right; } }

        internal C1SplitContainer Host { get { return Parent as C1SplitContainer; } }

        /// <summary>Width or Height set by the caller becomes the panel's size; a panel sized by ratio gets the matching ratio.</summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (!Placing)
            {
                if ((specified & BoundsSpecified.Width) != 0) WantedWidth = width;
                if ((specified & BoundsSpecified.Height) != 0) WantedHeight = height;
                bool along = (specified & (Horizontal ? BoundsSpecified.Width : BoundsSpecified.Height)) != 0;
                int total = Host == null ? 0 : Horizontal ? Host.Width : Host.Height;
                if (along && sizeRatio > 0 && total > 0) sizeRatio = (Horizontal ? width : height) * 100.0 / total;
            }
            base.SetBoundsCore(x, y, width, height, specified);
            if (!Placing) Relayout();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Relayout();
        }

        private void Relayout()
        {
            if (Host != null) Host.PerformLayout();
        }

        internal int HeaderHeight
        {
            get { return Host != null && Host.HeaderHeight > 0 && Text.Length > 0 ? Host.HeaderHeight : 0; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int h = HeaderHeight;
            if (h == 0) return;
            Rectangle r = new Rectangle(0, 0, Width, h);
            e.Graphics.FillRectangle(SystemBrushes.ControlLight, r);
            TextRenderer.DrawText(e.Graphics, Text, Font, r, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }

    public class C1SplitterPanelCollection : IEnumerable
    {
        private readonly C1SplitContainer owner;
        internal readonly List<C1SplitterPanel> List = new List<C1SplitterPanel>();

        internal C1SplitterPanelCollection(C1SplitContainer owner) { this.owner = owner; }

        public C1SplitterPanel this[int index] { get { return List[index]; } }
        public int Count { get { return List.Count; } }

        public void Add(C1SplitterPanel panel)
        {
            List.Add(panel);
            owner.Controls.Add(panel);
        }

        public void AddRange(C1SplitterPanel[] panels)
        {
            foreach (C1SplitterPanel p in panels) Add(p);
        }

        public IEnumerator GetEnumerator() { return List.GetEnumerator(); }
    }

    /// <summary>Lays its panels out in order, the last one filling the rest, with draggable splitters between.</summary>
    public class C1SplitContainer : Control, ISupportInitialize
    {
        private readonly List<KeyValuePair<Rectangle, C1SplitterPanel>> splitters = new List<KeyValuePair<Rectangle, C1SplitterPanel>>();
        private C1SplitterPanel dragging;
        private Point dragStart;
        private int headerHeight = 22, splitterWidth = 4;
        private Color splitterColor = SystemColors.ControlDark;

        public C1SplitContainer()
        {
            Panels = new C1SplitterPanelCollection(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public C1SplitterPanelCollection Panels { get; private set; }
        public int HeaderHeight { get { return headerHeight; } set { headerHeight = value; PerformLayout(); } }
        public int SplitterWidth { get { return splitterWidth; } set { splitterWidth = value; PerformLayout(); } }
        public Color SplitterColor { get { return splitterColor; } set { splitterColor = value; Invalidate(); } }
        /// <summary>
        /// These colours, ToolTipGradient, UseParentVisualStyle and VisualStyle are only stored in
        /// this stub and never read, so they change nothing on screen, whereas the library's
        /// container draws its splitters, collapse cues and panel headers with them.
        /// </summary>
        public Color CollapsingAreaColor { get; set; }
        public Color CollapsingCueColor { get; set; }
        public Color FixedLineColor { get; set; }
        public ToolTipGradient ToolTipGradient { get; set; }
        public bool UseParentVisualStyle { get; set; }
        public VisualStyle VisualStyle { get; set; }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            Panels.List.Remove(e.Control as C1SplitterPanel);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            List<C1SplitterPanel> panels = Panels.List;
            foreach (C1SplitterPanel p in panels) p.Placing = true;
            base.OnLayout(e);
            splitters.Clear();
            Rectangle rest = ClientRectangle;
            for (int i = 0; i < panels.Count; i++)
            {
                C1SplitterPanel p = panels[i];
                Rectangle r = rest;
                if (i < panels.Count - 1)
                {
                    int total = p.Horizontal ? Width : Height;
                    int size = p.Collapsed ? 0 : p.SizeRatio > 0 ? (int)(total * p.SizeRatio / 100) : p.Horizontal ? p.WantedWidth : p.WantedHeight;
                    size = Math.Max(0, Math.Min(size, (p.Horizontal ? rest.Width : rest.Height) - splitterWidth));
                    Rectangle s;
                    switch (p.Dock)
                    {
                        case PanelDockStyle.Left:
                            r.Width = size; s = new Rectangle(r.Right, r.Y, splitterWidth, r.Height);
                            rest = Rectangle.FromLTRB(s.Right, rest.Top, rest.Right, rest.Bottom); break;
                        case PanelDockStyle.Right:
                            r = Rectangle.FromLTRB(rest.Right - size, rest.Top, rest.Right, rest.Bottom); s = new Rectangle(r.X - splitterWidth, r.Y, splitterWidth, r.Height);
                            rest = Rectangle.FromLTRB(rest.Left, rest.Top, s.Left, rest.Bottom); break;
                        case PanelDockStyle.Bottom:
                            r = Rectangle.FromLTRB(rest.Left, rest.Bottom - size, rest.Right, rest.Bottom); s = new Rectangle(r.X, r.Y - splitterWidth, r.Width, splitterWidth);
                            rest = Rectangle.FromLTRB(rest.Left, rest.Top, rest.Right, s.Top); break;
                        default:
                            r.Height = size; s = new Rectangle(r.X, r.Bottom, r.Width, splitterWidth);
                            rest = Rectangle.FromLTRB(rest.Left, s.Bottom, rest.Right, rest.Bottom); break;
                    }
                    splitters.Add(new KeyValuePair<Rectangle, C1SplitterPanel>(s, p));
                }
                p.Bounds = r;
                p.Padding = new Padding(0, p.HeaderHeight, 0, 0);
            }
            foreach (C1SplitterPanel p in panels) p.Placing = false;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            using (Brush b = new SolidBrush(splitterColor))
                foreach (KeyValuePair<Rectangle, C1SplitterPanel> s in splitters)
                    e.Graphics.FillRectangle(b, s.Key);
        }

        private C1SplitterPanel SplitterAt(Point p)
        {
            foreach (KeyValuePair<Rectangle, C1SplitterPanel> s in splitters)
            {
                Rectangle r = s.Key;
                r.Inflate(2, 2);
                if (r.Contains(p)) return s.Value;
            }
            return null;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            dragging = SplitterAt(e.Location);
            dragStart = e.Location;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            C1SplitterPanel p = dragging ?? SplitterAt(e.Location);
            Cursor = p == null ? Cursors.Default : p.Horizontal ? Cursors.VSplit : Cursors.HSplit;
            if (dragging != null && dragging.ResizeWhileDragging) MoveSplitter(dragging, e.Location);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (dragging != null && e.Location != dragStart) MoveSplitter(dragging, e.Location);
            dragging = null;
        }

        /// <summary>A double click on the splitter of a collapsible panel folds it away or brings it back.</summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            C1SplitterPanel p = SplitterAt(e.Location);
            if (p == null || !p.Collapsible) return;
            p.Collapsed = !p.Collapsed;
            PerformLayout();
        }

        /// <summary>Moves the panel's splitter to the mouse, keeping the panel's way of sizing (ratio or pixels).</summary>
        private void MoveSplitter(C1SplitterPanel p, Point m)
        {
            Rectangle b = p.Bounds;
            int size;
            switch (p.Dock)
            {
                case PanelDockStyle.Left: size = m.X - b.Left; break;
                case PanelDockStyle.Right: size = b.Right - m.X; break;
                case PanelDockStyle.Bottom: size = b.Bottom - m.Y; break;
                default: size = m.Y - b.Top; break;
            }
            size = Math.Max(0, size);
            p.Collapsed = false;
            if (p.SizeRatio > 0) p.SizeRatio = size * 100.0 / (p.Horizontal ? Width : Height);
            else if (p.Horizontal) p.WantedWidth = size;
            else p.WantedHeight = size;
            PerformLayout();
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
