// Stand-in for the host program's action framework (exnLib): the base of the library actions and the
// host's table-setup dialogs.
using System;
using System.Data;
using System.Windows.Forms;
using HostServices;

namespace exnLib
{
    public class exnBaseAction
    {
        protected DataSet m_Dataset;

        public exnBaseAction(Guid operationId)
        {
            OperationId = operationId == Guid.Empty ? Guid.NewGuid() : operationId;
        }

        public virtual Services Services { get; set; }
        public Guid OperationId { get; private set; }
        public DataSet Dataset { get { return m_Dataset; } }
        public bool DataLocked { get; private set; }
        public virtual DataItem[] ActionItems { get { return new DataItem[0]; } }
        public virtual object[] MethodsParams { get { return null; } }

        public virtual bool PerformAction(object prms) { return false; }

        public virtual void LoadData()
        {
            m_Dataset = Services.LoadData(ActionItems, MethodsParams);
            DataLocked = Services.LockData(OperationId, ActionItems);
        }

        public void SaveChanges() { Services.SaveData(OperationId, m_Dataset); }

        public void ReleaseLocks()
        {
            Services.ReleaseLocks(OperationId);
            DataLocked = false;
        }

        public void WarnIfDataNotEditable()
        {
            string message = ILStandardLIB.ilStandardLIB.RsrcMngr.rsrcGetMessage("DataNotEditable");
            if (!DataLocked) MessageBox.Show(message, message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }

    // The host's plain table-setup dialog: shows the spec it was given, with OK and Cancel.
    public class TableSpecFrm : Form
    {
        public TableSpecFrm(string title, string spec)
        {
            Text = title;
            var text = new TextBox { Name = "tbSpec", Text = spec ?? "", Multiline = true, ReadOnly = true, Dock = DockStyle.Fill };
            var ok = new Button { Name = "btOK", Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var cancel = new Button { Name = "btCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var panel = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            panel.Controls.AddRange(new Control[] { ok, cancel });
            Controls.AddRange(new Control[] { text, panel });
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }

    public class RebarsTableSpecFrm : TableSpecFrm
    {
        public RebarsTableSpecFrm(string spec) : base("RebarsTableSpec", spec) { }
    }

    public class Msrmnts2dTableSpecFrm : TableSpecFrm
    {
        public Msrmnts2dTableSpecFrm(string spec) : base("Msrmnts2dTableSpec", spec) { }
    }
}
