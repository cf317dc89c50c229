/*
 * Shows RebarsTableSpecFrm modally with prms as a string (null if prms is not one) and returns
 * true whatever the dialog result.
 */
using System.Windows.Forms;

using exnLib;

namespace bralaTo
{

    public class LibRebarsTableSpecAction : LibraryAction
    {

        public LibRebarsTableSpecAction(HostServices.Services services)
            : base(services)
        {

        }

        public override bool PerformAction(object prms)
        {
            using (RebarsTableSpecFrm frm = new RebarsTableSpecFrm(prms as string))
            {
                frm.ShowDialog();
            }
            return true;
        }
    }
}
