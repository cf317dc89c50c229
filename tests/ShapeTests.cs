using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using bririzoLib;
using exnLib.exnServices;
using HostServices;
using ILVSLib;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using Xunit;

namespace bralaTo.Tests
{
    public class ShapeTests
    {
        static readonly Guid Sample = new Guid("bbabfdcb-7ae0-4059-8640-1ab45c27ad01");

        static string Params(LibShape shape) { return string.Join(" ", shape.GetParams().Select(p => p.Name + "=" + p.Value)); }

        static string[] Labels(vdDocument doc) { return doc.ActiveLayOut.Entities.OfType<vdText>().Select(t => t.TextString).OrderBy(t => t).ToArray(); }

        [Fact]
        public void Shape_StoredValuesAreRescaledToTheUnit()
        {
            Ui.NewWorkFile();
            var shape = new LibShape(Sample);
            shape.StoreParamValues(new List<ilNameValue> { new ilNameValue { Name = "A", Value = 0.5 } });
            shape.AdjustParamsValues("mm");
            // The stored A of 0.5 m gives 500 mm. B keeps the file's 0.4 m, so 400 mm.
            Assert.Equal("A=500 B=400", Params(shape));
            // The drawing labels carry the rescaled values, sorted as strings.
            Assert.Equal(new[] { "400", "500" }, Labels(shape.LibShpDoc));
            Assert.True(shape.GetImage().Width > 100);
            // StoreParamValues changed only that instance: a fresh LibShape still reads A=0.25.
            shape = new LibShape(Sample);
            shape.AdjustParamsValues("m");
            Assert.Equal("A=0.25 B=0.4", Params(shape));
        }

        [Fact]
        public void Shape_OnlyLabelledParametersAreRescaledAndHiddenLabelsStayEmpty()
        {
            Ui.NewWorkFile();
            DataSet ds = ExnAppServices.Lib.LoadShapes(new List<Guid> { Sample });
            // C has no label in the drawing, so below it stays 0.1 while A goes from 0.25 m to 25
            // cm.
            ds.Tables[LibNames.alcLIBShapeParams].Rows.Add(Guid.NewGuid(), Sample, "C", 1, 0.1);
            DataRow row = ds.Tables[LibNames.alcLIBShapes].Rows[0];
            var doc = new vdDocument();
            doc.LoadFromMemory(new MemoryStream((byte[])row["ShpFigure"]), true);
            // Hiding B's label leaves its text empty, though B itself is still rescaled to 40.
            doc.ActiveLayOut.Entities.OfType<vdText>().Single(t => t.TextString == "B").SetXProp("ShapeParamHidden", 1);
            var ms = new MemoryStream();
            doc.SaveToMemory(ms);
            row["ShpFigure"] = ms.ToArray();
            ExnAppServices.Lib.SaveData(ds);

            var shape = new LibShape(Sample);
            shape.AdjustParamsValues("cm");
            Assert.Equal("A=25 B=40 C=0.1", Params(shape));
            Assert.Equal(new[] { "", "25" }, Labels(shape.LibShpDoc));
        }

        static IEnumerable<Control> All(Control c) { return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x))); }

        static VectorDrawBaseControl Canvas(Form f) { return All(f).OfType<VectorDrawBaseControl>().Single(); }

        /// <summary>Runs each step once the drawing waits for input, as a user's clicks come one at a time.</summary>
        static void Later(VectorDrawBaseControl c, params Action[] steps)
        {
            var queue = new Queue<Action>(steps);
            // Waiting is not public, so it is read by reflection. A tick does nothing until the
            // document waits for input.
            var waiting = typeof(vdDocument).GetProperty("Waiting", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            // A Windows Forms timer ticks on the UI thread, so each step runs on the thread that
            // owns the canvas.
            var timer = new Timer { Interval = 1 };
            timer.Tick += (s, e) =>
            {
                if (!(bool)waiting.GetValue(c.ActiveDocument)) return;
                // Disposed before the last step runs so the timer cannot fire again after the
                // queue is empty.
                if (queue.Count == 1) timer.Dispose();
                queue.Dequeue()();
            };
            timer.Start();
        }

        static void DrawPolyline(Form f, params double[] xy)
        {
            var c = Canvas(f);
            // Steps are queued before the command starts, because PerformClick enters the drawing
            // command that waits for them. There is one click per x,y pair, then Enter to finish.
            Later(c, Enumerable.Range(0, xy.Length / 2).Select(i => (Action)(() => Ui.ClickAt(c, xy[2 * i], xy[2 * i + 1]))).Concat(new Action[] { () => Ui.Enter(c) }).ToArray());
            Ui.Item(f, "Add polyline").PerformClick();
        }

        static void LabelSide(Form f, string code, double x, double y)
        {
            var menu = (ToolStripDropDownItem)Ui.Item(f, "Param To Side");
            menu.ShowDropDown();
            // Queued before the menu item is clicked, for the same reason as in DrawPolyline.
            Later(Canvas(f), () => Ui.ClickAt(Canvas(f), x, y));
            menu.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == code).PerformClick();
            menu.HideDropDown();
        }

        static string Refused(Action a) { return Assert.Throws<MessageException>(a).Message; }

        [Fact]
        public void Shapes_NewShapeIsDrawnLabelledAndSaved()
        {
            string file = Ui.NewWorkFile();
            Ui.Run(() => new LibShapesAction(null).PerformAction(null),
                ("LibShapesFrm", f =>
                {
                    Ui.Click(f, "sbNew");
                    Assert.Equal(2, Ui.Grid(f, "xgShapes").Rows.Count);
                    Ui.Click(f, "sbOK");
                }),
                ("LibShapeFrm", f =>
                {
                    Ui.TypeRow(Ui.Grid(f, "xgParams"), "A", null, "0.25");
                    Ui.TypeRow(Ui.Grid(f, "xgParams"), "B", null, "0.4");
                    Ui.TypeRow(Ui.Grid(f, "xgFormulae"), "L", "Length", "2*(A+B)");
                    // Saving without a code is refused before anything is drawn.
                    Assert.Equal("ShapeCodeEmpty", Refused(() => Ui.Item(f, "Save and close").PerformClick()));
                    DrawPolyline(f, 0.4, 0.1, 2.8, 0.1, 2.8, 0.6, 0.4, 0.6, 0.4, 0.1);
                    // A shape takes only one polyline.
                    Assert.Equal("ShapeExists", Refused(() => Ui.Item(f, "Add polyline").PerformClick()));
                    // Relabelling the bottom side A, B, then A, and the left side B, must end with
                    // exactly one A and one B label.
                    LabelSide(f, "A", 1.0, 0.1);
                    LabelSide(f, "B", 1.0, 0.1);
                    LabelSide(f, "A", 1.0, 0.1);
                    LabelSide(f, "B", 0.4, 0.25);
                    vdDocument doc = Canvas(f).ActiveDocument;
                    Assert.Equal(new[] { "A", "B" }, Labels(doc));
                    // This point lies left of the polyline, which starts at x = 0.4. The rectangle
                    // must survive the delete.
                    Ui.ClickAt(Canvas(f), 0, 0.3);
                    Ui.Item(f, "Delete selected").PerformClick();
                    Assert.Single(doc.ActiveLayOut.Entities.OfType<vdRect>());
                    Ui.Get<TextBox>(f, "teCode").Text = "U1";
                    Ui.Item(f, "Save and close").PerformClick();
                }));
            DataRow shape = Ui.Table(file, LibNames.alcLIBShapes).Select("ShpCode = 'U1'").Single();
            Assert.Equal(2, Ui.Table(file, LibNames.alcLIBShapeParams).Select("ShpId = '" + shape["ShpId"] + "'").Length);
            Assert.Single(Ui.Table(file, LibNames.alcLIBShapeFormulae).Select("ShpId = '" + shape["ShpId"] + "'"));
            var libShape = new LibShape((Guid)shape["ShpId"]);
            libShape.AdjustParamsValues("mm");
            // 0.25 m and 0.4 m read back as 250 and 400 mm.
            Assert.Equal("A=250 B=400", Params(libShape));
        }

        [Fact]
        public void Shapes_EditReopensTheShapeAndDeletingThePolylineKeepsTheRectangle()
        {
            string file = Ui.NewWorkFile();
            Ui.Run(() => new LibShapesAction(null).PerformAction(null),
                ("LibShapesFrm", f => { Ui.Click(f, "sbEdit"); Ui.Click(f, "sbOK"); }),
                ("LibShapeFrm", f =>
                {
                    vdDocument doc = Canvas(f).ActiveDocument;
                    Assert.Equal(new[] { "A", "B" }, Labels(doc));
                    // Minus one for the grid's new-row placeholder.
                    Assert.Equal(2, Ui.Grid(f, "xgParams").Rows.Count - 1);
                    // The click lands on the polyline's first side. Deleting it removes its labels
                    // too but keeps the rectangle.
                    Ui.ClickAt(Canvas(f), 1.0, doc.ActiveLayOut.Entities.OfType<vdPolyline>().Single().VertexList[0].y);
                    Ui.Item(f, "Delete selected").PerformClick();
                    Assert.Empty(Labels(doc));
                    Assert.Single(doc.ActiveLayOut.Entities.OfType<vdRect>());
                    Ui.Get<TextBox>(f, "teDescr").Text = "Edited";
                    Ui.Item(f, "Save and close").PerformClick();
                }));
            Assert.Equal("Edited", Ui.Table(file, LibNames.alcLIBShapes).Rows[0]["ShpDescr"]);
        }

        [Fact]
        public void Shapes_DeleteRemovesTheShapeWithItsRows()
        {
            string file = Ui.NewWorkFile();
            Ui.Run(() => new LibShapesAction(null).PerformAction(null), ("LibShapesFrm", f =>
            {
                Ui.Click(f, "sbDelete");
                Assert.Empty(Ui.Grid(f, "xgShapes").Rows.Cast<DataGridViewRow>());
                Ui.Click(f, "sbCancel");
            }));
            // Deleting the shape must also remove its parameters, formulae and structural element
            // links.
            foreach (string table in new[] { LibNames.alcLIBShapes, LibNames.alcLIBShapeParams, LibNames.alcLIBShapeFormulae, LibNames.alcLIBShapesInStrctrlElmnts })
                Assert.Empty(Ui.Table(file, table).Rows.Cast<DataRow>());
        }
    }
}
