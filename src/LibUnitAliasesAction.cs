/*
 * Edits unit aliases held in the first table of the loaded dataset. PerformAction shows
 * LibUnitAliasesFrm and saves on OK, then releases locks and sends DataChanged regardless of the
 * result.
 */
using System.Data;
using System.Windows.Forms;

using ILVSLib;
using ILVSLib.Notifications;
using HostServices;

namespace bralaTo
{

    public class LibUnitAliasesAction: LibraryAction
    {

        public LibUnitAliasesAction(Services services): base(services)
        {
        }

        public override bool PerformAction(object prms)
        {
            this.LoadData();
            using (LibUnitAliasesFrm frm = new LibUnitAliasesFrm(this))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                    this.SaveChanges();
                this.ReleaseLocks();

                NotificationsManager.SendNotification(new LibraryNotificationMessage(LibraryNotificationCode.DataChanged, null));
            }
            return true;
        }

        public DataTable UnitAliases
        {
            // UnitAliases is read by position as Tables[0]; ActionItems names the single
            // UNITALIASES item.
            get { return m_Dataset.Tables[0]; }
        }

        public override DataItem[] ActionItems
        {
            get { return new DataItem[] { DataItem.UNITALIASES }; }
        }
    }
}
