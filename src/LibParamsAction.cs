/*
 * Edits the library parameters table. LoadData attaches a new-row handler once. PerformAction
 * shows the form and saves on OK; it releases locks and sends DataChanged however the dialog
 * closes.
 */
using System.Data;
using System.Windows.Forms;

using ILVSLib;
using ILVSLib.Notifications;
using HostServices;

namespace bralaTo
{
    public class LibParamsAction : LibraryAction
    {

        public LibParamsAction(Services services): base(services)
        {
        }

        public override bool PerformAction(object prms)
        {
            this.LoadData();
            using (LibMeasurementsParamsFrm frm = new LibMeasurementsParamsFrm(this))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                    this.SaveChanges();
                this.ReleaseLocks();

                NotificationsManager.SendNotification(new LibraryNotificationMessage(LibraryNotificationCode.DataChanged, null));
            }
            return true;
        }

        public DataTable LibraryParameters
        {
            get { return m_Dataset.Tables[0]; }
        }

        public override DataItem[] ActionItems
        {
            get { return new DataItem[] { HostServices.DataItem.PARAMETERS }; }
        }

        void MeasurementsParams_TableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            DataRow newRow = e.Row;
            // TableNewRow fires on NewRow before the row is added, so Count excludes it: with 3
            // rows present, the new row gets MPNo 4 and MPValue 0.
            newRow[LibData.MPNo] = LibraryParameters.Rows.Count + 1;
            newRow[LibData.MPValue] = 0;
        }

        public override void LoadData()
        {
            // The null check attaches the handler only on first load; later calls do not reload
            // the dataset.
            if (m_Dataset == null)
            {
                base.LoadData();
                m_Dataset.Tables[0].TableNewRow += MeasurementsParams_TableNewRow;
            }
        }

    }

}
