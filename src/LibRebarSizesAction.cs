/*
 * Edits the rebar sizes library. It loads the RebarSizes data and shows LibRebarSizesFrm, calling
 * SaveChanges only when the form returns OK. It then releases locks and sends a DataChanged
 * notification, whichever button closed the form.
 */
using System.Windows.Forms;

using exnLib;
using ILVSLib;
using ILVSLib.Notifications;
using HostServices;

namespace bralaTo
{
    public class LibRebarSizesAction: LibraryAction
    {

        public LibRebarSizesAction(Services services): base(services) 
        {

        }

        public override bool PerformAction(object prms)
        {
            this.LoadData();
            using (LibRebarSizesFrm frm = new LibRebarSizesFrm(this))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                    this.SaveChanges();
                // ReleaseLocks runs after a cancel too.
                this.ReleaseLocks();

                NotificationsManager.SendNotification(new LibraryNotificationMessage(LibraryNotificationCode.DataChanged, null));
            }
            return true;
        }

        public override DataItem[] ActionItems
        {
            get { return new DataItem[] { HostServices.DataItem.RebarSizes }; }
        }
    }

}
