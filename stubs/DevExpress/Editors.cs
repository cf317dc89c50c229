// Stand-in for the DevExpress WinForms editors, tabs and utilities (a commercial UI library), mapped on
// their Windows Forms twins.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
}

namespace DevExpress.Utils
{
    public class AppearanceOptions { public bool UseFont { get; set; } }

    public class AppearanceObject
    {
        public Font Font { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
    }

    /// <summary>
    /// No tooltips are shown in this stub, while the DevExpress controller displays them with this
    /// appearance.
    /// </summary>
    public class ToolTipController : Component
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
}

namespace DevExpress.XtraEditors
{
    public class PanelControl : Panel, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class SimpleButton : Button { }

    public class TextEdit : TextBox { }

    public class LabelControl : Label { }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Combo }

    public class EditorButton
    {
        /// <summary>
        /// The kind is ignored in this stub.
        /// </summary>
        public EditorButton(ButtonPredefines kind) { }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public bool AutoHeight { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>
    /// Buttons and StoreColorAsInteger are only stored and no color editor exists in this stub,
    /// unlike DevExpress.
    /// </summary>
    public class RepositoryItemColorEdit : RepositoryItem
    {
        public List<Controls.EditorButton> Buttons { get; } = new List<Controls.EditorButton>();
        public bool StoreColorAsInteger { get; set; }
    }
}

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage { }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set { if (TabPages.Contains(value)) SelectedTab = value; }
        }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraEditors
{
    public class SplitContainerControl : SplitContainer, ISupportInitialize
    {
        public int SplitterPosition { get { return SplitterDistance; } set { SplitterDistance = value; } }
        public new void BeginInit() { }
        public new void EndInit() { }
    }
}
