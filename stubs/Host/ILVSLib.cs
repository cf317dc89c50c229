// Stand-in for the host program's UI framework (ILVSLib): the base forms, the base of the library
// controls, grid and bar helpers, settings and notifications. Layout save/restore and XLS export do
// nothing here.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdObjects;

namespace ILVSLib
{
    public class MessageException : Exception
    {
        public MessageException(string key) : base(key) { }
    }

    public class ilNameValue
    {
        public string Name { get; set; }
        public double Value { get; set; }
    }

    public class ilAppSettings
    {
        public static ilAppSettings AppSettings { get; } = new ilAppSettings();
        public double ShapeWidth { get; set; }
        public double ShapeHeight { get; set; }
    }

    public class MeasurementSettings
    {
        public static MeasurementSettings MsrmntSettings { get; } = new MeasurementSettings();
        public double PolarTrackAngle { get; set; } = 15;
    }

    public static class ilLIB
    {
        public static void SetupGridColumns(GridView view) { }
        public static void RestoreControlLayout(Control control, string key) { }
        public static void SaveControlLayout(Control control, string key) { }
        public static void ExportFormControls(string fileName, Control control, BarManager barManager) { }

        public static bool IsZero(double value) { return Math.Abs(value) < 1e-9; }
        public static bool IsEqual(string a, string b) { return string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }
        public static void MessageExceptionRsrc(string key) { throw new MessageException(key); }

        public static double s2d(string s)
        {
            double.TryParse(s.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out double d);
            return d;
        }

        public static string Num2View(string s) { return s2d(s).ToString(CultureInfo.InvariantCulture); }
        public static string Func2Store(string func) { return func; }
        public static string Func2View(string func) { return func; }
    }

    public static class ilUIUtils
    {
        public static void AssignDataSource(GridControl grid, object dataSource) { grid.DataSource = dataSource; }

        // Read-only makes the grids read-only and disables the OK buttons.
        internal static void ApplyReadOnly(Control root, bool readOnly)
        {
            if (!readOnly) return;
            foreach (Control c in root.Controls)
            {
                if (c is GridControl grid) grid.SetReadOnly(true);
                else if (c is Button button && button.DialogResult == DialogResult.OK) button.Enabled = false;
                else ApplyReadOnly(c, true);
            }
        }
    }

    public static class DataTableExt
    {
        public static void DeleteRows(this DataTable table)
        {
            foreach (DataRow row in table.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).ToList()) row.Delete();
        }
    }

    public static class BarMngr
    {
        // Each "Caption=…;Tag=…" entry becomes a sub-item that raises handler.
        public static void FillDropDown(BarSubItem subItem, List<string> entries, ItemClickEventHandler handler)
        {
            subItem.SubItems.Clear();
            foreach (string entry in entries)
            {
                string caption = entry.Split(';').First(p => p.StartsWith("Caption=")).Substring("Caption=".Length);
                BarButtonItem item = new BarButtonItem { Caption = caption };
                item.ItemClick += handler;
                subItem.SubItems.Add(item);
            }
        }
    }

    public class ilForm : Form
    {
        protected DevExpress.Utils.ToolTipController ttcCommon = new DevExpress.Utils.ToolTipController();

        public bool FrmIsReadOnly { get; set; }
        public string FrmLayoutVersion { get; set; }

        public virtual void SetControlsLayoutVersion() { }
        public virtual void ExportFormToXLS(string XLSFilename) { }
        public void PrepareDXPopupMenuItem(GridControl grid, string tag) { }

        public void PrepareControls(BarManager barManager, object editors = null, object layout = null)
        {
            SetControlsLayoutVersion();
            ilUIUtils.ApplyReadOnly(this, FrmIsReadOnly);
        }

        public void AdjustScreenSize(double part)
        {
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            Size = new Size(Math.Max(Width, (int)(area.Width * part)), Math.Max(Height, (int)(area.Height * part)));
        }
    }

    public class ilUserCtrl : UserControl
    {
        public Form AssociatedForm { get; set; }
        public string FrmCode { get; set; }
        public DataSet FrmDataSet { get; set; }
        public bool FrmIsReadOnly { get; set; }
        public object[] RsrcAuxContainers { get; set; }

        public void PrepareControls(BarManager barManager, object editors, string layout, bool restoreLayout)
        {
            ilUIUtils.ApplyReadOnly(this, FrmIsReadOnly);
        }
    }

    // The host's drawing form: bars, a split panel and a drawing control; Save-and-close runs DoChecks, StoreDrawing, then closes with OK.
    public class DrawingFrm : ilForm
    {
        protected BarManager bmDrawing = new BarManager();
        protected Bar bar1 = new Bar("Tools"), bar2 = new Bar("Main menu"), bar3 = new Bar("Status bar");
        protected BarButtonItem bbiSave__AndClose = new BarButtonItem { Caption = "Save and close", Name = "bbiSave__AndClose" };
        protected vdFramedControl vdfcDrawing = new vdFramedControl { Dock = DockStyle.Fill };
        protected SplitContainerControl sccDrawing = new SplitContainerControl { Dock = DockStyle.Fill };

        public DrawingFrm()
        {
            sccDrawing.Panel2.Controls.Add(vdfcDrawing);
            bar2.LinksPersistInfo.AddRange(new[] { new LinkPersistInfo(bbiSave__AndClose) });
            bar3.Strip.Dock = DockStyle.Bottom;
            Controls.AddRange(new Control[] { sccDrawing, bar1.Strip, bar3.Strip, bar2.Strip });
            bbiSave__AndClose.ItemClick += (s, e) =>
            {
                if (!DoChecks()) return;
                StoreDrawing();
                DialogResult = DialogResult.OK;
            };
        }

        protected vdDocument vdDoc { get { return vdfcDrawing.BaseControl.ActiveDocument; } }

        protected virtual void LoadDrawing() { }
        protected virtual void StoreDrawing() { }
        protected virtual bool DoChecks() { return true; }

        protected override void OnLoad(EventArgs e)
        {
            LoadDrawing();
            base.OnLoad(e);
        }
    }
}

namespace ILVSLib.Notifications
{
    public enum LibraryNotificationCode { DataChanged }

    public class LibraryNotificationMessage
    {
        public LibraryNotificationMessage(LibraryNotificationCode code, object data) { Code = code; Data = data; }
        public LibraryNotificationCode Code { get; }
        public object Data { get; }
    }

    public static class NotificationsManager
    {
        public static event Action<LibraryNotificationMessage> NotificationReceived;
        public static void SendNotification(LibraryNotificationMessage message) { NotificationReceived?.Invoke(message); }
    }
}

namespace ILVSLib.Drawings
{
    public class CustomMsrmntsParams
    {
        public bool VisibleOnly { get; set; }
    }
}
