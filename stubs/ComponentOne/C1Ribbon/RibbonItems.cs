// Stands in for ComponentOne C1Ribbon: the ribbon's tabs, groups, items and their collections.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Ribbon
{
    public enum VisualStyle { Office2007Blue, Office2007Silver, Office2007Black, Windows7 }

    /// <summary>Base of everything shown in a ribbon; a change asks the owning ribbon to lay out again.</summary>
    public class RibbonComponent
    {
        internal object Owner; // the C1Ribbon or RibbonComponent whose collection holds this one first
        private string name = "";

        public string Name { get { return name; } set { name = value ?? ""; } }

        internal void Changed()
        {
            object o = this;
            while (o is RibbonComponent) o = ((RibbonComponent)o).Owner;
            C1Ribbon ribbon = o as C1Ribbon;
            if (ribbon != null) ribbon.Relayout();
        }
    }

    public class RibbonItem : RibbonComponent
    {
        private string text = "";
        private bool visible = true, enabled = true;
        private Image smallImage;

        public string Text { get { return text; } set { text = value ?? ""; Changed(); } }
        public bool Visible { get { return visible; } set { visible = value; Changed(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; Changed(); } }
        public Image SmallImage { get { return smallImage; } set { smallImage = value; Changed(); } }
        public object ToolTip { get; set; }

        internal virtual void OnClick() { }
    }

    public class RibbonButton : RibbonItem
    {
        public Keys ShortcutKeys { get; set; }
        public event EventHandler Click;

        internal override void OnClick()
        {
            if (Click != null) Click(this, EventArgs.Empty);
        }
    }

    public class RibbonGroup : RibbonComponent
    {
        private string text = "";

        public RibbonGroup() { Items = new RibbonItemCollection(this); }
        public string Text { get { return text; } set { text = value ?? ""; Changed(); } }
        public RibbonItemCollection Items { get; private set; }
    }

    public class RibbonTab : RibbonComponent
    {
        private string text = "";

        public RibbonTab() { Groups = new RibbonGroupCollection(this); }
        public string Text { get { return text; } set { text = value ?? ""; Changed(); } }
        public RibbonGroupCollection Groups { get; private set; }
    }

    /// <summary>The quick access toolbar; its MenuItems are shown above the tab headers.</summary>
    public class RibbonQat : RibbonComponent
    {
        internal RibbonQat(C1Ribbon owner) { Owner = owner; MenuItems = new RibbonItemCollection(this); }
        public RibbonItemCollection MenuItems { get; private set; }
    }

    /// <summary>The toolbar at the right end of the tab header row.</summary>
    public class RibbonConfigToolBar : RibbonComponent
    {
        internal RibbonConfigToolBar(C1Ribbon owner) { Owner = owner; Items = new RibbonItemCollection(this); }
        public RibbonItemCollection Items { get; private set; }
    }

    /// <summary>A list that adopts what is added to it and reports changes to the ribbon.</summary>
    public abstract class RibbonCollection<T> : CollectionBase where T : RibbonComponent
    {
        private readonly object owner;

        internal RibbonCollection(object owner) { this.owner = owner; }

        public T this[int index] { get { return (T)List[index]; } }
        public int Add(T item) { return List.Add(item); }
        internal int IndexOf(T item) { return List.IndexOf(item); }

        protected override void OnInsertComplete(int index, object value)
        {
            T item = (T)value;
            if (item.Owner == null) item.Owner = owner;
            Changed();
        }

        protected override void OnRemoveComplete(int index, object value) { Changed(); }
        protected override void OnClearComplete() { Changed(); }

        private void Changed()
        {
            if (owner is C1Ribbon) ((C1Ribbon)owner).Relayout();
            else ((RibbonComponent)owner).Changed();
        }
    }

    public class RibbonItemCollection : RibbonCollection<RibbonItem>
    {
        internal RibbonItemCollection(object owner) : base(owner) { }
    }

    public class RibbonGroupCollection : RibbonCollection<RibbonGroup>
    {
        internal RibbonGroupCollection(object owner) : base(owner) { }
    }

    public class RibbonTabCollection : RibbonCollection<RibbonTab>
    {
        internal RibbonTabCollection(object owner) : base(owner) { }
    }
}
