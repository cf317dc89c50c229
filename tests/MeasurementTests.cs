using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using HostServices;
using Xunit;

namespace bralaTo.Tests
{
    public class MeasurementTests
    {
        static string[] Codes(Form f) { return Ui.Grid(f, "xgMeasurements").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray(); }

        /// <summary>
        /// The code is pasted into the filter unquoted, so callers pass only fixed codes without
        /// apostrophes.
        /// </summary>
        static DataRow[] Rows(string file, string code) { return Ui.Table(file, LibNames.alcLIBMeasurements).Select("MSRMNTCode = '" + code + "'"); }

        static void Run(params (string, Action<Form>)[] scripts) { Ui.Run(() => new LibCustomMeasurementsAction(null).PerformAction(null), scripts); }

        /// <summary>
        /// Shared by two tests. In the second, it runs after the list was cancelled, so its OK must
        /// not leave PER saved.
        /// </summary>
        static Action<Form> NewMeasurement = f =>
        {
            Ui.Get<TextBox>(f, "teCode").Text = "PER";
            DataGridView p = Ui.Grid(f, "xgParams");
            Ui.TypeRow(p, "P1", "Side 1", "2");
            // A new parameter row gets 0 in its fourth column before anything is typed there.
            Assert.Equal(0, p.Rows[0].Cells[3].Value);
            Ui.TypeRow(p, "P2", "Side 2", "3");
            Ui.TypeRow(Ui.Grid(f, "xgFuncs"), "Perimeter", "2*(P1+P2)");
            Ui.TypeRow(Ui.Grid(f, "xgFuncs"), "Sum", "P1+P2");
            Ui.Click(f, "sbOK");
        };

        [Fact]
        public void CustomMeasurements_ListShowsVisibleOnesAndNewIsSavedOnOk()
        {
            string file = Ui.NewWorkFile();
            // OLD is in the file (see the duplicate test) but is not listed, so only AREA and VOL
            // show.
            int notices = Ui.Notices(() => Run(("LibMeasurementsFrm", f => { Assert.Equal(new[] { "AREA", "VOL" }, Codes(f)); Ui.Click(f, "sbNew"); Ui.Click(f, "sbOK"); }), ("LibMeasurementFrm", NewMeasurement)));
            DataRow row = Rows(file, "PER").Single();
            Assert.Contains("P2", (string)row["MSRMNTParams"]);
            Assert.Contains("P1+P2", (string)row["MSRMNTFuncs"]);
            Assert.Equal(1, notices);
        }

        [Fact]
        public void CustomMeasurements_EditSavesChanges()
        {
            string file = Ui.NewWorkFile();
            Run(("LibMeasurementsFrm", f => { Ui.Select(Ui.Grid(f, "xgMeasurements"), r => (string)r.Cells[0].Value == "VOL"); Ui.Click(f, "sbEdit"); Ui.Click(f, "sbOK"); }),
                ("LibMeasurementFrm", f =>
                {
                    Assert.Equal("T", Ui.Grid(f, "xgParams").Rows[1].Cells[0].Value);
                    Ui.Get<TextBox>(f, "teDescr").Text = "Volume";
                    Ui.TypeRow(Ui.Grid(f, "xgFuncs"), "Weight", "A*T*25");
                    Ui.Click(f, "sbOK");
                }));
            DataRow row = Rows(file, "VOL").Single();
            Assert.Equal("Volume", row["MSRMNTDescr"]);
            Assert.Contains("A*T*25", (string)row["MSRMNTFuncs"]);
        }

        [Fact]
        public void CustomMeasurements_DuplicateAndDeleteAreSavedAtOnceAndCancelDropsTheNewOne()
        {
            string file = Ui.NewWorkFile();
            Run(("LibMeasurementsFrm", f =>
            {
                DataGridView grid = Ui.Grid(f, "xgMeasurements");
                Ui.Click(f, "sbDuplicate");
                // The duplicate is written at once: the file holds two AREA rows with distinct ids
                // while the list is still open.
                Assert.Equal(2, Rows(file, "AREA").Select(r => r["MSRMNTGID"]).Distinct().Count());
                Ui.Select(grid, r => (string)r.Cells[0].Value == "VOL");
                Ui.Click(f, "sbDelete");
                Assert.Empty(Rows(file, "VOL"));
                Ui.Click(f, "sbNew");
                Ui.Click(f, "sbCancel");
            }), ("LibMeasurementFrm", NewMeasurement));
            // NewMeasurement clicked OK on the detail form, yet Cancel on the list dropped PER.
            Assert.Empty(Rows(file, "PER"));
            Assert.Single(Rows(file, "OLD"));
        }

        [Fact]
        public void StoredTablesRoundTripAndUnknownIdsChangeNothing()
        {
            string file = Ui.NewWorkFile();
            var action = new LibCustomMeasurementsAction(null);
            action.LoadData();
            string id = action.CustomMeasurements.Rows[0]["MSRMNTGID"].ToString();
            DataTable funcs = action.CustomMeasurementTable(id, LibData.MSRMNTFuncs, "");
            funcs.Rows.Add("Twice", "2*L");
            action.StoreMeasurementData(funcs, id, LibData.MSRMNTFuncs);
            // The stored row already had L*W; the added function follows it.
            Assert.Equal(new[] { "L*W", "2*L" }, action.CustomMeasurementTable(id, LibData.MSRMNTFuncs, "").Rows.Cast<DataRow>().Select(r => r[LibData.Func]));
            DataTable prms = action.CustomMeasurementTable(id, LibData.MSRMNTParams, "");
            // An 11-character parameter name is rejected by the table itself.
            Assert.Throws<ArgumentException>(() => prms.Rows.Add("ABCDEFGHIJK"));

            string before = File.ReadAllText(file);
            // Unknown ids, Guid.Empty included, must leave the file byte-identical and the row
            // count at 2.
            foreach (Guid unknown in new[] { Guid.Empty, Guid.NewGuid() })
            {
                action.DuplicateCustomMeasurement(unknown);
                action.DeleteCustomMeasurement(unknown);
            }
            Assert.Equal(before, File.ReadAllText(file));
            Assert.Equal(2, action.CustomMeasurements.Rows.Count);
            string added = Guid.NewGuid().ToString();
            // Storing under an id with no measurement row still gives back both functions and no
            // parameters.
            action.StoreMeasurementData(funcs, added, LibData.MSRMNTFuncs);
            Assert.Equal(2, action.CustomMeasurementTable(added, LibData.MSRMNTFuncs, "").Rows.Count);
            Assert.Empty(action.CustomMeasurementTable(added, LibData.MSRMNTParams, "").Rows);
            action.ReleaseLocks();
        }
    }
}
