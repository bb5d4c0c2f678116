// Stands in for ComponentOne C1Ribbon: the ribbon control (owner-drawn) and the ribbon form.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Ribbon
{
    /// <summary>A form whose ribbon colours follow VisualStyle; it hands shortcut keys to its ribbons.</summary>
    public class C1RibbonForm : Form
    {
        private VisualStyle visualStyle = VisualStyle.Office2007Blue;

        public VisualStyle VisualStyle
        {
            get { return visualStyle; }
            set { visualStyle = value; Invalidate(true); }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            foreach (Control c in Controls)
            {
                C1Ribbon ribbon = c as C1Ribbon;
                if (ribbon != null && ribbon.ProcessShortcut(keyData)) return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }

    /// <summary>
    /// Docked at the top: an optional quick access row, a row of tab headers with the config toolbar
    /// at its right end, and the groups of the selected tab with their buttons.
    /// </summary>
    public class C1Ribbon : Control
    {
        private const int TabH = 24, GroupH = 76, ItemH = 50;

        private class Box
        {
            public Rectangle Rect;
            public RibbonTab Tab;
            public RibbonGroup Group;
            public RibbonItem Item;
            public bool Small; // a quick access or config toolbar item
        }

        private readonly List<Box> boxes = new List<Box>();
        private readonly ToolTip toolTip = new ToolTip();
        private readonly Timer tipTimer = new Timer { Interval = 600 };
        private int selected;
        private bool dirty = true;
        private RibbonItem hot;
        private Box hotBox;

        public C1Ribbon()
        {
            Tabs = new RibbonTabCollection(this);
            Qat = new RibbonQat(this);
            ConfigToolBar = new RibbonConfigToolBar(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Dock = DockStyle.Top;
            tipTimer.Tick += ShowTip;
            Height = TabH + GroupH;
        }

        public RibbonTabCollection Tabs { get; private set; }
        public RibbonQat Qat { get; private set; }
        public RibbonConfigToolBar ConfigToolBar { get; private set; }

        /// <summary>Marks the layout stale; it is rebuilt before the next paint or hit test.</summary>
        internal void Relayout()
        {
            dirty = true;
            int h = (VisibleItems(Qat.MenuItems).Count > 0 ? 24 : 0) + TabH + GroupH;
            if (Height != h) Height = h;
            Invalidate();
        }

        private void EnsureLayout()
        {
            if (!dirty) return;
            dirty = false;
            boxes.Clear();
            int qatH = Height - TabH - GroupH;
            int x = 4;
            foreach (RibbonItem item in VisibleItems(Qat.MenuItems))
                x += AddSmall(item, x, 1) + 2;
            x = 4;
            for (int i = 0; i < Tabs.Count; i++)
            {
                int w = TextWidth(Tabs[i].Text) + 20;
                boxes.Add(new Box { Rect = new Rectangle(x, qatH + 2, w, TabH - 2), Tab = Tabs[i] });
                x += w + 2;
            }
            List<RibbonItem> config = VisibleItems(ConfigToolBar.Items);
            x = Width - 4;
            for (int i = config.Count - 1; i >= 0; i--)
                x -= SmallWidth(config[i]) + 2;
            foreach (RibbonItem item in config)
                x += AddSmall(item, x, qatH + 1) + 2;
            if (selected >= Tabs.Count) selected = 0;
            if (Tabs.Count > 0) LayoutGroups(Tabs[selected], qatH + TabH);
        }

        private void LayoutGroups(RibbonTab tab, int top)
        {
            int x = 4;
            foreach (RibbonGroup group in tab.Groups)
            {
                Box groupBox = new Box { Group = group };
                boxes.Add(groupBox);
                int ix = x + 4;
                foreach (RibbonItem item in VisibleItems(group.Items))
                {
                    int w = Math.Max(TextWidth(item.Text) + 10, 40);
                    boxes.Add(new Box { Rect = new Rectangle(ix, top + 4, w, ItemH), Item = item });
                    ix += w + 2;
                }
                int gw = Math.Max(ix - x + 2, TextWidth(group.Text) + 12);
                groupBox.Rect = new Rectangle(x, top + 1, gw, GroupH - 3);
                x += gw + 4;
            }
        }

        private int AddSmall(RibbonItem item, int x, int y)
        {
            int w = SmallWidth(item);
            boxes.Add(new Box { Rect = new Rectangle(x, y, w, 22), Item = item, Small = true });
            return w;
        }

        private int SmallWidth(RibbonItem item)
        {
            return item.SmallImage != null ? 22 : TextWidth(item.Text) + 10;
        }

        private int TextWidth(string s)
        {
            return TextRenderer.MeasureText(s, Font).Width;
        }

        private static List<RibbonItem> VisibleItems(RibbonItemCollection items)
        {
            List<RibbonItem> list = new List<RibbonItem>();
            foreach (RibbonItem item in items)
                if (item.Visible) list.Add(item);
            return list;
        }

        private Color BackTone()
        {
            C1RibbonForm form = FindForm() as C1RibbonForm;
            switch (form == null ? VisualStyle.Office2007Blue : form.VisualStyle)
            {
                case VisualStyle.Office2007Silver: return Color.FromArgb(221, 224, 229);
                case VisualStyle.Office2007Black: return Color.FromArgb(180, 184, 190);
                case VisualStyle.Windows7: return Color.FromArgb(233, 238, 245);
                default: return Color.FromArgb(214, 227, 243);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            EnsureLayout();
            Graphics g = e.Graphics;
            Color back = BackTone();
            g.Clear(back);
            StringFormat center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            using (Pen border = new Pen(ControlPaint.Dark(back)))
            using (Brush groupBack = new SolidBrush(ControlPaint.LightLight(back)))
            using (Brush hotBack = new SolidBrush(Color.FromArgb(255, 226, 140)))
            {
                int top = Height - GroupH;
                g.FillRectangle(groupBack, 0, top, Width, GroupH);
                g.DrawLine(border, 0, top, Width, top);
                foreach (Box b in boxes)
                {
                    Rectangle r = b.Rect;
                    if (b.Tab != null)
                    {
                        if (Tabs.IndexOf(b.Tab) == selected)
                        {
                            g.FillRectangle(groupBack, r.X, r.Y, r.Width, r.Height + 1);
                            g.DrawLines(border, new[] { new Point(r.X, r.Bottom), r.Location, new Point(r.Right - 1, r.Y), new Point(r.Right - 1, r.Bottom) });
                        }
                        g.DrawString(b.Tab.Text, Font, Brushes.Black, r, center);
                    }
                    else if (b.Group != null)
                    {
                        g.DrawRectangle(border, r.X, r.Y, r.Width - 1, r.Height - 1);
                        g.DrawString(b.Group.Text, Font, SystemBrushes.GrayText, new Rectangle(r.X, r.Bottom - 18, r.Width, 16), center);
                    }
                    else
                    {
                        PaintItem(g, b, b.Item == hot && b.Item.Enabled ? hotBack : null, center);
                    }
                }
                g.DrawLine(border, 0, Height - 1, Width, Height - 1);
            }
        }

        private void PaintItem(Graphics g, Box b, Brush hotBack, StringFormat center)
        {
            RibbonItem item = b.Item;
            Rectangle r = b.Rect;
            if (hotBack != null) g.FillRectangle(hotBack, r);
            Image img = item.SmallImage;
            Rectangle text = r;
            if (img != null)
            {
                // Group buttons here take their picture only from SmallImage, drawn 16 by 16 above
                // the text, while the library's ribbon buttons can also show a large image in
                // groups, which this stub has no property for.
                Rectangle ir = b.Small ? new Rectangle(r.X + 3, r.Y + 3, 16, 16) : new Rectangle(r.X + (r.Width - 16) / 2, r.Y + 6, 16, 16);
                if (item.Enabled) g.DrawImage(img, ir);
                else ControlPaint.DrawImageDisabled(g, img, ir.X, ir.Y, Color.Transparent);
                text = new Rectangle(r.X, r.Y + 24, r.Width, r.Height - 24);
            }
            if (!b.Small || img == null)
                g.DrawString(item.Text, Font, item.Enabled ? Brushes.Black : SystemBrushes.GrayText, text, center);
        }

        private Box HitTest(Point p)
        {
            EnsureLayout();
            foreach (Box b in boxes)
                if (b.Group == null && b.Rect.Contains(p)) return b;
            return null;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Box b = HitTest(e.Location);
            RibbonItem item = b == null ? null : b.Item;
            if (item == hot) return;
            hot = item;
            hotBox = b;
            toolTip.Hide(this);
            tipTimer.Stop();
            if (item != null) tipTimer.Start();
            Invalidate();
        }

        /// <summary>Shows the hovered item's ToolTip (an image-only button's Text if it has none) under it.</summary>
        private void ShowTip(object sender, EventArgs e)
        {
            tipTimer.Stop();
            if (hot == null) return;
            string tip = hot.ToolTip == null ? "" : hot.ToolTip.ToString();
            if (tip.Length == 0 && hotBox.Small && hot.SmallImage != null) tip = hot.Text;
            if (tip.Length > 0) toolTip.Show(tip, this, hotBox.Rect.X, hotBox.Rect.Bottom + 2);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hot = null;
            tipTimer.Stop();
            toolTip.Hide(this);
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button != MouseButtons.Left) return;
            Box b = HitTest(e.Location);
            if (b == null) return;
            if (b.Tab != null)
            {
                selected = Tabs.IndexOf(b.Tab);
                Relayout();
            }
            else if (b.Item.Enabled)
            {
                b.Item.OnClick();
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Relayout();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            Relayout();
        }

        /// <summary>Clicks the first visible, enabled button with these shortcut keys.</summary>
        internal bool ProcessShortcut(Keys keys)
        {
            if (keys == Keys.None) return false;
            List<RibbonItem> all = new List<RibbonItem>();
            foreach (RibbonTab tab in Tabs)
                foreach (RibbonGroup group in tab.Groups)
                    all.AddRange(VisibleItems(group.Items));
            all.AddRange(VisibleItems(Qat.MenuItems));
            all.AddRange(VisibleItems(ConfigToolBar.Items));
            foreach (RibbonItem item in all)
            {
                RibbonButton button = item as RibbonButton;
                if (button != null && button.Enabled && button.ShortcutKeys == keys)
                {
                    button.OnClick();
                    return true;
                }
            }
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                tipTimer.Dispose();
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
