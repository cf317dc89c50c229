using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using exnLib.exnServices;
using DevExpress.XtraTab;
using Xunit;

namespace bralaTo.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void RebarSizes_RowTypedOnImperialTabIsSavedAsImperial()
        {
            string file = Ui.NewWorkFile();
            int notices = Ui.Notices(() => Ui.Run(() => new LibRebarSizesAction(null).PerformAction(null), ("LibRebarSizesFrm", f =>
            {
                // The seed file holds three metric and two imperial sizes. The new-row placeholder
                // is left out of the comparison.
                Assert.Equal(new[] { "Φ8", "Φ10", "Φ12" }, Ui.Grid(f, "xgRebarSizesMetric").Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[0].Value));
                Assert.Equal(new[] { "#3", "#4" }, Ui.Grid(f, "xgRebarSizesImperial").Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[0].Value));
                // The imperial tab is selected before typing, because the unit type saved for the
                // row (2 below) comes from the tab it was typed on.
                Ui.Get<XtraTabControl>(f, "xtcRebarSizes").SelectedTab = Ui.Get<XtraTabPage>(f, "xtpImperial");
                Ui.TypeRow(Ui.Grid(f, "xgRebarSizesImperial"), "#6", "1.502");
                Ui.Click(f, "sbOK");
            })));
            Assert.Equal(2, Ui.Table(file, "alcLIBRebarSizes").Select("RSCode = '#6'").Single()["RSUnitType"]);
            // Saving shows exactly one notice.
            Assert.Equal(1, notices);
        }

        [Fact]
        public void RebarSizes_LockedByAnotherActionOpensReadOnlyWithWarning()
        {
            Ui.NewWorkFile();
            // Loading data first makes this action hold the lock, so the second action below has
            // to open read-only.
            var holder = new LibRebarSizesAction(null);
            holder.LoadData();
            bool warned = false;
            try
            {
                // Scripts run in the order the forms appear: the DataNotEditable box first, then
                // the read-only form.
                Ui.Run(() => new LibRebarSizesAction(null).PerformAction(null),
                    ("DataNotEditable", box => { warned = true; box.Close(); }),
                    ("LibRebarSizesFrm", f =>
                    {
                        Assert.True(Ui.Grid(f, "xgRebarSizesMetric").ReadOnly);
                        Assert.False(Ui.Get<Button>(f, "sbOK").Enabled);
                        Ui.Click(f, "sbCancel");
                    }));
            }
            finally { holder.ReleaseLocks(); }
            Assert.True(warned);
        }

        [Theory]
        [InlineData("RebarsTableSpecFrm")]
        [InlineData("Msrmnts2dTableSpecFrm")]
        public void TableSpec_DialogShowsTheSpec(string form)
        {
            Ui.NewWorkFile();
            string shown = null;
            var action = form == "RebarsTableSpecFrm" ? (exnLib.exnBaseAction)new LibRebarsTableSpecAction(null) : new LibMsrmnts2dTableSpecAction(null);
            // The spec passed to PerformAction must reach tbSpec unchanged.
            Ui.Run(() => action.PerformAction("Mark;Length"), (form, f => { shown = Ui.Get<TextBox>(f, "tbSpec").Text; Ui.Click(f, "btOK"); }));
            Assert.Equal("Mark;Length", shown);
        }

        [Fact]
        public void UnitAliases_AddAndDeleteAreSavedOnOkOnly()
        {
            string file = Ui.NewWorkFile();
            Action<Form> edit = f =>
            {
                DataGridView grid = Ui.Grid(f, "xgUnitAliases");
                Ui.TypeRow(grid, "millimetre", "mm");
                Ui.Select(grid, r => (string)r.Cells[0].Value == "feet");
                grid.Rows[grid.CurrentRow.Index].Selected = true;
                Ui.Invoke(grid, "OnKeyDown", new KeyEventArgs(Keys.Delete));
            };
            // Cancel first: the table still has its eight seed rows, so the add and the delete
            // were both discarded.
            Ui.Run(() => new LibUnitAliasesAction(null).PerformAction(null), ("LibUnitAliasesFrm", f => { edit(f); Ui.Click(f, "sbCancel"); }));
            Assert.Equal(8, Ui.Table(file, "alcLIBUnitAliases").Rows.Count);
            int notices = Ui.Notices(() => Ui.Run(() => new LibUnitAliasesAction(null).PerformAction(null), ("LibUnitAliasesFrm", f => { edit(f); Ui.Click(f, "sbOK"); })));
            var aliases = Ui.Table(file, "alcLIBUnitAliases").Rows.Cast<DataRow>().Select(r => (string)r["UAAlias"]).ToList();
            Assert.Contains("millimetre", aliases);
            Assert.DoesNotContain("feet", aliases);
            Assert.Equal(1, notices);
        }

        [Fact]
        public void Params_NewRowIsNumberedOnePastTheRowCountWithValueZero()
        {
            string file = Ui.NewWorkFile();
            Ui.Run(() => new LibParamsAction(null).PerformAction(null), ("LibMeasurementsParamsFrm", f =>
            {
                DataGridView grid = Ui.Grid(f, "xgParams");
                // MPNo is left empty for the form to fill. With three rows already present, the
                // new row gets 4, and MPValue defaults to 0.
                Ui.TypeRow(grid, null, "BEND", "Bend radius");
                Ui.Select(grid, r => (string)r.Cells[1].Value == "LAP");
                // The value goes through the editing control, as a user's typing would, and is
                // committed by EndEdit.
                grid.CurrentCell = grid.CurrentRow.Cells[3];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "40";
                grid.EndEdit();
                Ui.Click(f, "sbOK");
            }));
            DataTable table = Ui.Table(file, "alcLIBParameters");
            DataRow bend = table.Select("MPCode = 'BEND'").Single();
            Assert.Equal(4, bend["MPNo"]);
            Assert.Equal(0.0, bend["MPValue"]);
            Assert.Equal(40.0, table.Select("MPCode = 'LAP'").Single()["MPValue"]);
        }

        [Fact]
        public void RebarData_NewRowsGetIdsOnTheirOwnTable()
        {
            string file = Ui.NewWorkFile();
            Ui.Run(() => new LibRebarDataAction(null).PerformAction(null), ("LibRebarDataFrm", f =>
            {
                Ui.TypeRow(Ui.Grid(f, "xgRebarTypes"), "TIE", "Ties");
                Ui.TypeRow(Ui.Grid(f, "xgStrctrlElmnts"), "WALL", "Walls");
                Ui.Click(f, "sbOK");
            }));
            // Each grid's new row must get a Guid id on its own table, not on the other grid's
            // table.
            Assert.IsType<Guid>(Ui.Table(file, "alcLIBRebarTypes").Select("RTCode = 'TIE'").Single()["RTId"]);
            Assert.IsType<Guid>(Ui.Table(file, "alcLIBStrctrlElmnts").Select("SECode = 'WALL'").Single()["SEId"]);
        }
    }
}
