// Stand-in for the DevExpress bars (a commercial UI library): bars become ToolStrips and popup menus
// context menus; their items raise ItemClick.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public enum BarItemPaintStyle { Standard, Caption, CaptionGlyph, CaptionInMenu }
    public enum BarButtonStyle { Default, Check }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public class BarShortcut
    {
        /// <summary>
        /// The key is dropped, so an ItemShortcut does nothing in this stub, while in DevExpress
        /// the key combination invokes the item.
        /// </summary>
        public BarShortcut(Keys key) { }
    }

    public class BarItem : Component
    {
        protected readonly List<ToolStripItem> m_Links = new List<ToolStripItem>();
        string m_Caption = "";
        bool m_Enabled = true;

        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// PaintStyle is only stored here, and links show just the caption as text, unlike
        /// DevExpress, where it chooses between caption and glyph.
        /// </summary>
        public BarItemPaintStyle PaintStyle { get; set; }
        public event ItemClickEventHandler ItemClick;

        public string Caption
        {
            get { return m_Caption; }
            set { m_Caption = value; m_Links.ForEach(l => l.Text = value); }
        }

        public bool Enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; m_Links.ForEach(l => l.Enabled = value); }
        }

        internal virtual ToolStripItem CreateLink(bool inMenu)
        {
            ToolStripItem link = inMenu ? (ToolStripItem)new ToolStripMenuItem(Caption) : new ToolStripButton(Caption);
            link.Name = Name;
            link.Enabled = Enabled;
            // The strip lets go of the mouse first, so a command that waits for clicks gets them all.
            link.Click += (s, e) =>
            {
                if (link.Owner != null) link.Owner.Capture = false;
                OnClick();
            };
            m_Links.Add(link);
            return link;
        }

        protected virtual void OnClick() { ItemClick?.Invoke(this, new ItemClickEventArgs(this)); }
    }

    public class BarButtonItem : BarItem
    {
        bool m_Down;

        public BarButtonStyle ButtonStyle { get; set; }
        public BarShortcut ItemShortcut { get; set; }

        public bool Down
        {
            get { return m_Down; }
            set
            {
                m_Down = value;
                foreach (ToolStripItem link in m_Links)
                {
                    if (link is ToolStripButton button) button.Checked = value;
                    if (link is ToolStripMenuItem menuItem) menuItem.Checked = value;
                }
            }
        }

        protected override void OnClick()
        {
            if (ButtonStyle == BarButtonStyle.Check) Down = !Down;
            base.OnClick();
        }
    }

    // A drop-down item: raises GetItemData as it opens; BarMngr fills its sub-items.
    public class BarSubItem : BarItem
    {
        internal readonly List<BarItem> SubItems = new List<BarItem>();
        public event EventHandler GetItemData;

        internal override ToolStripItem CreateLink(bool inMenu)
        {
            ToolStripDropDownItem link = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem(Caption) : new ToolStripDropDownButton(Caption);
            link.Name = Name;
            link.DropDownItems.Add("");
            link.DropDownOpening += (s, e) =>
            {
                GetItemData?.Invoke(this, EventArgs.Empty);
                link.DropDownItems.Clear();
                foreach (BarItem item in SubItems) link.DropDownItems.Add(item.CreateLink(true));
            };
            m_Links.Add(link);
            return link;
        }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item, bool beginGroup = false) { Item = item; BeginGroup = beginGroup; }
        public BarItem Item { get; }
        public bool BeginGroup { get; }
    }

    public class LinkPersistInfoCollection : List<LinkPersistInfo>
    {
        readonly ToolStrip m_Strip;
        readonly bool m_InMenu;
        internal LinkPersistInfoCollection(ToolStrip strip, bool inMenu) { m_Strip = strip; m_InMenu = inMenu; }

        public new void AddRange(IEnumerable<LinkPersistInfo> infos)
        {
            foreach (LinkPersistInfo info in infos)
            {
                Add(info);
                if (info.BeginGroup && m_Strip.Items.Count > 0) m_Strip.Items.Add(new ToolStripSeparator());
                m_Strip.Items.Add(info.Item.CreateLink(m_InMenu));
            }
        }
    }

    public class BarItemLink
    {
        internal BarItemLink(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    /// <summary>
    /// This stub acts on none of these flags, while in DevExpress they control how the bar is drawn
    /// and customized.
    /// </summary>
    public class OptionsBar
    {
        public bool AllowQuickCustomization { get; set; }
        public bool DisableCustomization { get; set; }
        public bool DrawDragBorder { get; set; }
        public bool UseWholeRow { get; set; }
        public bool MultiLine { get; set; }
    }

    public class Bar
    {
        internal readonly ToolStrip Strip = new ToolStrip();

        public Bar(string name) { Strip.Name = name; LinksPersistInfo = new LinkPersistInfoCollection(Strip, false); }

        public LinkPersistInfoCollection LinksPersistInfo { get; }
        public OptionsBar OptionsBar { get; } = new OptionsBar();
    }

    public class PopupMenu : Component, ISupportInitialize
    {
        internal readonly ContextMenuStrip Menu = new ContextMenuStrip();

        public PopupMenu(IContainer container)
        {
            container?.Add(this);
            LinksPersistInfo = new LinkPersistInfoCollection(Menu, true);
            Menu.Opening += (s, e) => BeforePopup?.Invoke(this, e);
        }

        public LinkPersistInfoCollection LinksPersistInfo { get; }
        /// <summary>
        /// A fresh list is built on each read, so adding to it changes no menu, unlike the live
        /// ItemLinks collection in DevExpress.
        /// </summary>
        public List<BarItemLink> ItemLinks { get { return LinksPersistInfo.Select(i => new BarItemLink(i.Item)).ToList(); } }
        public BarManager Manager { get; set; }
        public string Name { get; set; }
        public event CancelEventHandler BeforePopup;

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class BarManager : Component, ISupportInitialize
    {
        public List<BarItem> Items { get; } = new List<BarItem>();
        public int MaxItemId { get; set; }

        public void SetPopupContextMenu(Control control, PopupMenu menu) { control.ContextMenuStrip = menu.Menu; }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
