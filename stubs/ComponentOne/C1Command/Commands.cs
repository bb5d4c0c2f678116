// Stands in for ComponentOne C1Command: commands, links, holders, menus and toolbars, shown through ToolStrips.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.C1Command
{
    public enum VisualStyle { Custom, System, Office2007Blue, Office2007Silver, Office2007Black, Office2007WhiteTheme, Office2010Blue, Office2013White }

    [Flags]
    public enum ButtonLookFlags { Default = 0, Text = 1, Image = 2, TextAndImage = 3 }

    public class ClickEventArgs : EventArgs
    {
    }

    public delegate void ClickEventHandler(object sender, ClickEventArgs e);

    /// <summary>An action shown by links in menus and toolbars; any change makes the toolbars rebuild.</summary>
    public class C1Command : Component
    {
        private string text = "", shortcutText = "";
        private bool visible = true, pressed;
        private Image image;

        /// <summary>Raised when a command or a link list changes, so that every toolbar rebuilds.</summary>
        internal static event EventHandler StateChanged;

        internal static void OnStateChanged()
        {
            if (StateChanged != null) StateChanged(null, EventArgs.Empty);
        }

        public string Name { get; set; }
        public object UserData { get; set; }
        public string Text { get { return text; } set { text = value ?? ""; OnStateChanged(); } }
        public string ShortcutText { get { return shortcutText; } set { shortcutText = value ?? ""; OnStateChanged(); } }
        public bool Visible { get { return visible; } set { visible = value; OnStateChanged(); } }
        public bool Pressed { get { return pressed; } set { pressed = value; OnStateChanged(); } }
        public Image Image { get { return image; } set { image = value; OnStateChanged(); } }

        public event ClickEventHandler Click;

        public void PerformClick()
        {
            if (Click != null) Click(this, new ClickEventArgs());
        }
    }

    /// <summary>A command that opens a list of links.</summary>
    public class C1CommandMenu : C1Command
    {
        public C1CommandMenu() { CommandLinks = new C1CommandLinks(); }
        public C1CommandLinks CommandLinks { get; private set; }
        public VisualStyle VisualStyle { get; set; }
        public VisualStyle VisualStyleBase { get; set; }
    }

    /// <summary>A menu shown on demand at a point of a control.</summary>
    public class C1ContextMenu : C1CommandMenu
    {
        private ContextMenuStrip shown;

        public bool DropDown { get; set; }

        public void ShowContextMenu(Control control, Point pos)
        {
            if (shown != null) shown.Dispose();
            shown = new ContextMenuStrip();
            CommandLinks.Fill(shown.Items, true);
            shown.Show(control, pos);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && shown != null) shown.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>A command whose link hosts a control, such as a combo box on a toolbar.</summary>
    public class C1CommandControl : C1Command
    {
        private Control control;
        public Control Control { get { return control; } set { control = value; OnStateChanged(); } }
    }

    /// <summary>Places a command in a menu or toolbar; its own Text, if set, replaces the command's.</summary>
    public class C1CommandLink : Component
    {
        private C1Command command;
        private string text = "";
        private int sortOrder;
        private ButtonLookFlags buttonLook;

        public C1CommandLink() { }
        public C1CommandLink(C1Command command) { this.command = command; }

        public C1Command Command { get { return command; } set { command = value; C1Command.OnStateChanged(); } }
        public string Text { get { return text; } set { text = value ?? ""; C1Command.OnStateChanged(); } }
        public int SortOrder { get { return sortOrder; } set { sortOrder = value; C1Command.OnStateChanged(); } }
        public ButtonLookFlags ButtonLook { get { return buttonLook; } set { buttonLook = value; C1Command.OnStateChanged(); } }
    }

    public class C1CommandLinks : CollectionBase
    {
        public C1CommandLink this[int index] { get { return (C1CommandLink)List[index]; } }
        public int Add(C1CommandLink link) { return List.Add(link); }

        public void AddRange(C1CommandLink[] links)
        {
            foreach (C1CommandLink link in links) List.Add(link);
        }

        protected override void OnInsertComplete(int index, object value) { C1Command.OnStateChanged(); }
        protected override void OnRemoveComplete(int index, object value) { C1Command.OnStateChanged(); }
        protected override void OnClearComplete() { C1Command.OnStateChanged(); }

        /// <summary>Adds one ToolStrip item per link to a visible command, in SortOrder.</summary>
        internal void Fill(ToolStripItemCollection items, bool menu)
        {
            foreach (C1CommandLink link in InnerList.Cast<C1CommandLink>().OrderBy(l => l.SortOrder))
            {
                C1Command cmd = link.Command;
                if (cmd != null && cmd.Visible) items.Add(MakeItem(link, cmd, menu));
            }
        }

        private static ToolStripItem MakeItem(C1CommandLink link, C1Command cmd, bool menu)
        {
            C1CommandControl hosted = cmd as C1CommandControl;
            if (hosted != null && hosted.Control != null) return new ToolStripControlHost(hosted.Control);
            ToolStripItem item;
            C1CommandMenu sub = cmd as C1CommandMenu;
            if (sub != null)
            {
                ToolStripDropDownItem dd = menu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
                sub.CommandLinks.Fill(dd.DropDownItems, true);
                item = dd;
            }
            else if (menu)
            {
                item = new ToolStripMenuItem { ShortcutKeyDisplayString = cmd.ShortcutText, Checked = cmd.Pressed };
            }
            else
            {
                item = new ToolStripButton { Checked = cmd.Pressed };
            }
            item.Text = link.Text.Length > 0 ? link.Text : cmd.Text;
            item.Image = cmd.Image;
            ButtonLookFlags look = link.ButtonLook;
            if (look == ButtonLookFlags.Default) look = menu || cmd.Image == null ? ButtonLookFlags.TextAndImage : ButtonLookFlags.Image;
            item.DisplayStyle = look == ButtonLookFlags.Text ? ToolStripItemDisplayStyle.Text
                : look == ButtonLookFlags.Image ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
            if (!menu && look == ButtonLookFlags.Image) item.ToolTipText = item.Text;
            item.Click += delegate { cmd.PerformClick(); };
            return item;
        }
    }

    public class CommandCollection : CollectionBase
    {
        public C1Command this[int index] { get { return (C1Command)List[index]; } }
        public int Add(C1Command command) { return List.Add(command); }
    }

    /// <summary>Keeps the commands of a form together.</summary>
    public class C1CommandHolder : Component, ISupportInitialize
    {
        public C1CommandHolder() { Commands = new CommandCollection(); }

        public CommandCollection Commands { get; private set; }
        public Control Owner { get; set; }
        public VisualStyle VisualStyle { get; set; }

        public static C1CommandHolder CreateCommandHolder(Control owner)
        {
            return new C1CommandHolder { Owner = owner };
        }

        /// <summary>Creates a command of the given C1Command type and adds it to Commands.</summary>
        public C1Command CreateCommand(Type type)
        {
            C1Command cmd = (C1Command)Activator.CreateInstance(type);
            Commands.Add(cmd);
            return cmd;
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A bar of command links, drawn by a ToolStrip that is rebuilt after each command change.</summary>
    public class C1ToolBar : Control, ISupportInitialize
    {
        private readonly ToolStrip strip;
        private bool pending;

        public C1ToolBar()
        {
            CommandLinks = new C1CommandLinks();
            strip = CreateStrip();
            strip.Dock = DockStyle.Fill;
            strip.GripStyle = ToolStripGripStyle.Hidden;
            Controls.Add(strip);
            AutoSize = true;
            Height = strip.PreferredSize.Height;
            C1Command.StateChanged += OnCommandsChanged;
        }

        public C1CommandLinks CommandLinks { get; private set; }
        public C1CommandHolder CommandHolder { get; set; }
        /// <summary>
        /// Stored only in this stub; the ToolStrip drawn here cannot be dragged, whereas a
        /// C1ToolBar with Movable set lets the user move it.
        /// </summary>
        public bool Movable { get; set; }
        /// <summary>
        /// Stored only in this stub and never applied to the ToolStrip, whereas in C1Command the
        /// visual style changes how the bar is drawn.
        /// </summary>
        public VisualStyle VisualStyle { get; set; }
        public VisualStyle VisualStyleBase { get; set; }

        internal virtual ToolStrip CreateStrip() { return new ToolStrip(); }

        private void OnCommandsChanged(object sender, EventArgs e)
        {
            if (pending || IsDisposed) return;
            pending = true;
            if (IsHandleCreated) BeginInvoke((MethodInvoker)Rebuild);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            pending = true;
            Rebuild();
        }

        private void Rebuild()
        {
            if (!pending || IsDisposed) return;
            pending = false;
            strip.SuspendLayout();
            strip.Items.Clear();
            CommandLinks.Fill(strip.Items, strip is MenuStrip);
            strip.ResumeLayout();
            if (!AutoSize) return;
            Size pref = strip.PreferredSize;
            if (Dock == DockStyle.None) Size = pref;
            else if (Dock == DockStyle.Top || Dock == DockStyle.Bottom) Height = pref.Height;
        }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing) C1Command.StateChanged -= OnCommandsChanged;
            base.Dispose(disposing);
        }
    }

    /// <summary>A menu bar: the same links shown through a MenuStrip.</summary>
    public class C1MainMenu : C1ToolBar
    {
        internal override ToolStrip CreateStrip() { return new MenuStrip(); }
    }
}
