/*
 * Edits rebar types and structural elements in one dataset. PerformAction loads the data, shows
 * the form and saves only on OK; it releases locks and sends DataChanged in every case.
 */
using System;
using System.Data;
using System.Windows.Forms;

using exnLib;
using ILVSLib;
using ILVSLib.Notifications;
using HostServices;

namespace bralaTo
{

    public class LibRebarDataAction: LibraryAction
    {

        public LibRebarDataAction(Services services): base(services) 
        {
        }

        public override bool PerformAction(object prms)
        {
            this.LoadData();
            using (LibRebarDataFrm frm = new LibRebarDataFrm(this))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                    this.SaveChanges();
                this.ReleaseLocks();

                NotificationsManager.SendNotification(new LibraryNotificationMessage(LibraryNotificationCode.DataChanged, null));
            }
            return true;
        }

        public override DataItem[] ActionItems
        {
            // Two data items are requested, and LoadData binds handlers to Tables[0] and Tables[1]
            // by position, so the first table must hold RTId and the second SEId.
            get { return new DataItem[] { HostServices.DataItem.RebarTypes, HostServices.DataItem.StrctrlElmnts }; }
        }

        public override void LoadData()
        {
            if (m_Dataset == null)
            {
                base.LoadData();
                m_Dataset.Tables[0].TableNewRow += RebarTypes_TableNewRow;
                m_Dataset.Tables[1].TableNewRow += StrctrlElmnts_TableNewRow;
            }
        }

        /// <summary>
        /// Each new row gets a fresh GUID key as soon as it is created, before the user fills in
        /// any other column.
        /// </summary>
        void RebarTypes_TableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            e.Row[LibData.RTId] = Guid.NewGuid();
        }

        void StrctrlElmnts_TableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            e.Row[LibData.SEId] = Guid.NewGuid();
        }
    }

}
