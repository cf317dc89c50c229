/*
 * Opens Msrmnts2dTableSpecFrm with prms passed as a string (null when prms is anything else) and
 * always reports success.
 */
using System.Windows.Forms;

using exnLib;

namespace bralaTo
{
    public class LibMsrmnts2dTableSpecAction : LibraryAction
    {

        public LibMsrmnts2dTableSpecAction(HostServices.Services services): base(services)
        {

        }

        public override bool PerformAction(object prms)
        {
            using (Msrmnts2dTableSpecFrm frm = new Msrmnts2dTableSpecFrm(prms as string))
                frm.ShowDialog();
            return true;
        }
    }
}
