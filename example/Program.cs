// The host's part, no more: sets the host services over WORKFILE, prints each notification, shows a
// host error message for an exception that reaches the UI, and runs JOB.
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using bralaTo;
using exnLib;
using exnLib.exnServices;
using ILVSLib;
using ILVSLib.Notifications;

static class Program
{
    /// <summary>
    /// STAThread is required by WinForms, whose Application and MessageBox calls this host makes.
    /// Main returns 2 for fewer than two arguments or an unknown job, while both job helpers return
    /// 0; an exception thrown by a job is not caught here.
    /// </summary>
    [STAThread]
    static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.Error.WriteLine("usage: LibraryHost WORKFILE JOB [ARG ...]");
            return 2;
        }
        // The host services are installed before any job runs; LibShapeCtrl.Prepare, for one,
        // reads ExnAppServices.InstanceServices.
        ExnAppServices.InstanceServices = new HostServices.Services(args[0]);
        NotificationsManager.NotificationReceived += m => Console.WriteLine("Notification: " + m.Code);
        // CatchException makes an exception on the UI thread raise ThreadException, which the next
        // line handles, instead of ending the process.
        Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
        Application.ThreadException += (s, e) => MessageBox.Show(e.Exception.Message, "Host error", MessageBoxButtons.OK, MessageBoxIcon.Error);

        // Job names must match exactly, including case. ElementAtOrDefault passes null when no
        // third argument is given.
        switch (args[1])
        {
            case "RebarSizes": return Run(new LibRebarSizesAction(null), null);
            case "RebarData": return Run(new LibRebarDataAction(null), null);
            case "UnitAliases": return Run(new LibUnitAliasesAction(null), null);
            case "Params": return Run(new LibParamsAction(null), null);
            case "Shapes": return Run(new LibShapesAction(null), null);
            case "CustomMeasurements": return Run(new LibCustomMeasurementsAction(null), null);
            case "RebarsTableSpec": return Run(new LibRebarsTableSpecAction(null), args.ElementAtOrDefault(2));
            case "Msrmnts2dTableSpec": return Run(new LibMsrmnts2dTableSpecAction(null), args.ElementAtOrDefault(2));
            case "Shape": return Shape(args);
        }
        Console.Error.WriteLine("unknown job " + args[1]);
        return 2;
    }

    static int Run(exnBaseAction action, object prms)
    {
        action.PerformAction(prms);
        return 0;
    }

    /// <summary>
    /// Expects args[2] as a shape Guid, args[3] for AdjustParamsValues, args[4] as the JPEG path,
    /// and Name=Value pairs from args[5] on. For example, "Shape &lt;guid&gt; X out.jpg L=1.5"
    /// stores L, adjusts, then prints each parameter with the invariant culture, so 1.5 prints with
    /// a point.
    /// </summary>
    static int Shape(string[] args)
    {
        LibShape shape = new LibShape(new Guid(args[2]));
        shape.StoreParamValues(args.Skip(5).Select(a => a.Split('=')).Select(p => new ilNameValue { Name = p[0], Value = ilLIB.s2d(p[1]) }).ToList());
        shape.AdjustParamsValues(args[3]);
        foreach (ilNameValue p in shape.GetParams())
            Console.WriteLine(p.Name + "=" + p.Value.ToString(CultureInfo.InvariantCulture));
        shape.GetImage().Save(args[4], System.Drawing.Imaging.ImageFormat.Jpeg);
        return 0;
    }
}
