/*
 * Helpers for tests that drive the application's dialogs and drawing canvas the way a user would.
 * NewWorkFile gives each test its own copy of Library.xml and points the global services at it,
 * and Table reads the results back from that copy. Run executes a job that opens modal dialogs,
 * and hands each new form to a matching script from the Idle event. Other helpers locate controls,
 * type into grids and raise protected mouse and key handlers through reflection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using exnLib.exnServices;
using HostServices;
using VectorDraw.Professional.Control;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace bralaTo.Tests
{
    /// <summary>Drives the dialogs as a user does: each form that opens is handed once to the script for its type name.</summary>
    static class Ui
    {
        public static string NewWorkFile()
        {
            // A unique temp name lets each test edit its own copy without changing Library.xml.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            File.Copy("Library.xml", file);
            ExnAppServices.InstanceServices = new Services(file);
            return file;
        }

        public static DataTable Table(string file, string name)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(file, XmlReadMode.ReadSchema);
            // The indexer returns null when the file has no table of that name.
            return ds.Tables[name];
        }

        public static void Run(Action job, params (string form, Action<Form> script)[] scripts)
        {
            var seen = new HashSet<Form>();
            Exception error = null;
            // Idle fires while a modal dialog pumps messages, so scripts run while the job is
            // blocked inside ShowDialog.
            EventHandler idle = (s, e) =>
            {
                // Only the form opened last is handled: a form that opens another waits for it to close.
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(o => !o.IsDisposed && o.Visible);
                if (f != null && seen.Add(f))
                {
                    // The first entry whose key equals the type name or occurs in the caption
                    // wins, so a broad caption key should come after narrower ones.
                    var script = scripts.FirstOrDefault(x => f.GetType().Name == x.form || f.Text.Contains(x.form)).script;
                    try { (script ?? (x => throw new Exception("unexpected form " + f.GetType().Name + " " + f.Text)))(f); }
                    catch (Exception ex)
                    {
                        // Only the first failure is kept. Aborting every modal form unwinds nested
                        // dialogs so that the job can return.
                        error = error ?? ex;
                        foreach (Form o in Application.OpenForms.Cast<Form>().Where(o => o.Modal).ToList()) o.DialogResult = DialogResult.Abort;
                    }
                }
            };
            Application.Idle += idle;
            try { job(); }
            catch (Exception) when (error != null) { }
            finally { Application.Idle -= idle; }
            if (error != null) throw new Exception("script failed", error);
        }

        public static int Notices(Action job)
        {
            int count = 0;
            Action<ILVSLib.Notifications.LibraryNotificationMessage> h = m => count++;
            ILVSLib.Notifications.NotificationsManager.NotificationReceived += h;
            try { job(); }
            finally { ILVSLib.Notifications.NotificationsManager.NotificationReceived -= h; }
            return count;
        }

        /// <summary>
        /// Find searches all descendants, and Single throws when the name matches no control or
        /// more than one.
        /// </summary>
        public static T Get<T>(Control root, string name) where T : Control { return (T)root.Controls.Find(name, true).Single(); }

        public static void Click(Control root, string button) { Get<Button>(root, button).PerformClick(); }

        public static ToolStripItem Item(Form form, string text)
        {
            // Only ToolStrips placed directly on the form are searched.
            return form.Controls.OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).Single(i => i.Text == text);
        }

        /// <summary>
        /// The named control is expected to host the grid as its first child.
        /// </summary>
        public static DataGridView Grid(Control root, string name) { return (DataGridView)Get<Control>(root, name).Controls[0]; }

        /// <summary>Types the values into the grid's new-item row, one cell after another, then leaves the row.</summary>
        public static void TypeRow(DataGridView grid, params object[] values)
        {
            // Selects the tab that holds the grid before it is edited.
            if (grid.Parent.Parent is TabPage page) ((TabControl)page.Parent).SelectedTab = page;
            // The index is read once, so every value goes into the row that was new when typing
            // began, even after the grid appends a further new row.
            int r = grid.NewRowIndex;
            for (int i = 0; i < values.Length; i++)
            {
                // A null skips that column. For example, ("A", null, 5) fills cells 0 and 2.
                if (values[i] == null) continue;
                grid.CurrentCell = grid.Rows[r].Cells[i];
                grid.BeginEdit(true);
                grid.EditingControl.Text = values[i].ToString();
                grid.NotifyCurrentCellDirty(true);
                grid.EndEdit();
            }
            // Moving to row 0 leaves the typed row so that it is committed.
            grid.CurrentCell = grid.Rows[0].Cells[0];
        }

        public static void Select(DataGridView grid, Func<DataGridViewRow, bool> which)
        {
            // First throws if no row matches.
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(which).Cells[0];
        }

        /// <summary>Clicks the drawing at a point of the drawing, or presses Enter.</summary>
        public static void ClickAt(VectorDrawBaseControl canvas, double x, double y, MouseButtons button = MouseButtons.Left)
        {
            // Converts drawing coordinates to control pixels through the control's non-public
            // ToScreen method, and the result is then rounded.
            var at = (System.Drawing.PointF)typeof(VectorDrawBaseControl).GetMethod("ToScreen", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(canvas, new object[] { new VectorDraw.Geometry.gPoint(x, y) });
            var args = new MouseEventArgs(button, 1, (int)Math.Round(at.X), (int)Math.Round(at.Y), 0);
            // The move comes before the press so the control sees the cursor at the point before
            // the click.
            Invoke(canvas, "OnMouseMove", args);
            Invoke(canvas, "OnMouseDown", args);
        }

        public static void Enter(VectorDrawBaseControl canvas) { Invoke(canvas, "OnKeyDown", new KeyEventArgs(Keys.Enter)); }

        public static void Invoke(Control c, string method, EventArgs e)
        {
            // Calls Control's protected handler of that name, such as OnKeyDown, with the given
            // event arguments.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
        }
    }
}
