/*
 * Backs the custom-measurements library editor. PerformAction loads the dataset, shows the list
 * form and saves only on OK; it releases locks and broadcasts DataChanged either way. While open,
 * the form calls back here to duplicate, delete, edit or add CustomMeasurements rows, each found
 * by its MSRMNTGID value. Each row keeps its parameter and function tables as XML text in the
 * column named by GetWhat. CustomMeasurementTable turns that text into a typed DataTable, and
 * StoreMeasurementData writes an edited table back.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Text;

using exnLib;
using ILVSLib;
using ILVSLib.Notifications;
using ILVSLib.Drawings;
using HostServices;

namespace bralaTo
{

    public class LibCustomMeasurementsAction : LibraryAction
    {

        public LibCustomMeasurementsAction(Services services): base(services)
        {

        }

        public override bool PerformAction(object prms)
        {
            this.LoadData();
            using (LibMeasurementsFrm frm = new LibMeasurementsFrm(this))
            {
                // SaveChanges runs only for OK, but ReleaseLocks and the notification run after
                // any close, so a cancel still unlocks and still tells listeners the data changed.
                if (frm.ShowDialog() == DialogResult.OK)
                    this.SaveChanges();
                this.ReleaseLocks();

                NotificationsManager.SendNotification(new LibraryNotificationMessage(LibraryNotificationCode.DataChanged, null));
            }
            return true;
        }

        public override object[] MethodsParams
        {
            get { return new object[] { new CustomMsrmntsParams() { VisibleOnly = true } }; }
        }

        public override DataItem[] ActionItems
        {
            get { return new DataItem[] { DataItem.QUANTITIES }; }
        }
        public DataTable CustomMeasurements
        {
            get { return m_Dataset.Tables[LibNames.alcLIBMeasurements]; }
        }

        public void DuplicateCustomMeasurement(Guid msrmntId)
        {
            if (msrmntId == Guid.Empty)
                return;
            // Exactly one row must match the id; zero or several matches leave the table
            // untouched.
            DataRow[] selectedRows = this.CustomMeasurements.Select(string.Format("MSRMNTGID = '{0}'", msrmntId));
            if (selectedRows.Length != 1)
                return;

            DataRow msrmntRow = this.CustomMeasurements.NewRow();
            // Copying ItemArray brings every column, including the XML params and funcs, so the
            // copy needs a fresh MSRMNTGID before Add or it would share the source's key.
            msrmntRow.ItemArray = selectedRows[0].ItemArray;
			msrmntRow[LibData.MSRMNTGID] = Guid.NewGuid();
            this.CustomMeasurements.Rows.Add(msrmntRow);
            // Duplicate and delete are saved through Services.SaveData at once, without waiting
            // for the list form's OK.
            Services.SaveData(this.OperationId, this.Dataset);
        }

        public void DeleteCustomMeasurement(Guid msrmntId)
        {
            if (msrmntId == Guid.Empty)
                return;
            DataRow[] selectedRows = this.CustomMeasurements.Select(string.Format("MSRMNTGID = '{0}'", msrmntId));
            if (selectedRows.Length != 1)
                return;

            selectedRows[0].Delete();
            Services.SaveData(this.OperationId, this.Dataset);
        }

        public void EditMeasurement(Guid msrmntId)
        {
            // The empty GUID is refused here; NewMeasurement passes it to the same form instead.
            if (msrmntId == Guid.Empty)
                return;
            using (LibMeasurementFrm frm = new LibMeasurementFrm(this, msrmntId.ToString()))
            {
                frm.ShowDialog();
            }
        }

        public void NewMeasurement()
        {
            using (LibMeasurementFrm frm = new LibMeasurementFrm(this, Guid.Empty.ToString()))
            {
                frm.ShowDialog();
            }

        }


        public void StoreMeasurementData(DataTable dt, string aMSRMNTGID, string GetWhat)
        {
            // Func2Store is applied to the caller's table itself before serializing, so dt is
            // changed in place; CustomMeasurementTable applies Func2View on the way back.
            if (ilLIB.IsEqual(GetWhat, LibData.MSRMNTFuncs))
            {
                foreach (DataRow row in dt.Rows)
                {
                    if (row[LibData.Func] != DBNull.Value)
                        row[LibData.Func] = ilLIB.Func2Store(row[LibData.Func].ToString());
                }
            }

            DataRow[] mRows = CustomMeasurements.Select(string.Format("MSRMNTGID = '{0}'", aMSRMNTGID));
            DataRow mRow;
            // When zero or several rows match, a new row keyed by aMSRMNTGID is built; new Guid
            // throws FormatException if the string is not in GUID format.
            if (mRows.Length == 1)
                mRow = mRows[0];
            else
            {
                mRow = CustomMeasurements.NewRow();
                mRow[LibData.MSRMNTGID] = new Guid(aMSRMNTGID);
            }

            MemoryStream stream = new MemoryStream();
            dt.WriteXml(stream);
            Byte[] fileBA = stream.ToArray();
            stream.Close();
            mRow[GetWhat] = new UTF8Encoding().GetString(fileBA);

            // A new row is added only after its XML column is filled; an existing row is simply
            // updated in place.
            if (mRows.Length != 1)
                CustomMeasurements.Rows.Add(mRow);
        }

        public DataTable CustomMeasurementTable(string aMSRMNTGID, string GetWhat, string Data)
        {
            // The schema depends on GetWhat: MSRMNTParams gets Code (10 chars), Descr (100), Value
            // (double) and GetValueInDrawing (int); anything else gets Descr (100) and Func (500).
            // ReadXml then fills the matching columns.
            DataTable result = new DataTable(GetWhat);
            if (GetWhat == LibData.MSRMNTParams)
            {
                result.TableNewRow += MSRMNTParams_TableNewRow;
                DataColumn col = result.Columns.Add(LibData.Code, typeof(string));
                col.MaxLength = 10;
                col = result.Columns.Add(LibData.Descr, typeof(string));
                col.MaxLength = 100;
                result.Columns.Add(LibData.Value, typeof(double));
                result.Columns.Add(LibData.GetValueInDrawing, typeof(int));
            }
            else
            {
                DataColumn col = result.Columns.Add(LibData.Descr, typeof(string));
                col.MaxLength = 100;
                col = result.Columns.Add(LibData.Func, typeof(string));
                col.MaxLength = 500;
            }

            // Non-empty Data takes precedence. Otherwise the stored text of the matching row is
            // read, and with no single match or empty text the table comes back empty.
            if (Data != "")
            {
                byte[] inMemXML = new UTF8Encoding(true).GetBytes(Data);
                MemoryStream mStream = new MemoryStream(inMemXML);
                mStream.Position = 0;

                result.ReadXml(mStream);
            }
            else
            {
                DataRow[] mRows = CustomMeasurements.Select(string.Format("MSRMNTGID = '{0}'", aMSRMNTGID));
                if (mRows.Length == 1 && mRows[0][GetWhat].ToString() != "")
                {
                    byte[] inMemXML = new UTF8Encoding(true).GetBytes(mRows[0][GetWhat].ToString());
                    MemoryStream mStream = new MemoryStream(inMemXML);
                    mStream.Position = 0;

                    result.ReadXml(mStream);
                }
            }

            if (ilLIB.IsEqual(GetWhat, LibData.MSRMNTFuncs))
            {
                foreach (DataRow row in result.Rows)
                {
                    if (row[LibData.Func] != DBNull.Value)
                        row[LibData.Func] = ilLIB.Func2View(row[LibData.Func].ToString());
                }
            }

            return result;
        }

        /// <summary>
        /// New parameter rows start with GetValueInDrawing 0 instead of DBNull.
        /// </summary>
        void MSRMNTParams_TableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            e.Row[LibData.GetValueInDrawing] = 0;
        }
    }
}
