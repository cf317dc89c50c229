/*
 * Edits the shapes library. PerformAction shows LibShapesFrm over the loaded data and saves only
 * on OK, sending no DataChanged notification. The form calls EditShape and DeleteShape, which work
 * through their own dialog or their own dataset from ExnAppServices.Lib. Both then call LoadData
 * again so LibShapes reflects the change.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using exnLib;
using exnLib.exnServices;
using ILVSLib;
using ILVSLib.Notifications;
using HostServices;

namespace bralaTo
{

    public class LibShapesAction : LibraryAction
    {
      
        public LibShapesAction(Services services): base(services)
        {

        }

        public override bool PerformAction(object prms)
        {
            this.LoadData();
            using (LibShapesFrm frm = new LibShapesFrm(this, false))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                    this.SaveChanges();
                this.ReleaseLocks();
            }
            return true;
        }
        public override DataItem[] ActionItems
        {
            get { return new DataItem[] { DataItem.SHAPES }; }
        }

        public DataTable LibShapes
        {
            get { return m_Dataset.Tables[LibNames.alcLIBShapes]; }
        }

        public Guid EditShape(Guid shpId)
        {
            using (LibShapeFrm frm = new LibShapeFrm(shpId))
            {
                // Only an OK result reloads the data and returns the form's ShapeId; cancelling
                // returns Guid.Empty.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    this.LoadData();
                    return frm.ShapeId;
                }
            }
            return Guid.Empty;
        }

        public void DeleteShape(Guid shpId)
        {
            List<Guid> ids = new List<Guid>();
            ids.Add(shpId);
            DataSet shpDS = ExnAppServices.Lib.LoadShapes(ids);
            // The shape's formulae, params and ShapesInStrctrlElmnts rows are deleted before the
            // shape row itself, and all of them go out in one SaveData call.
            shpDS.Tables[LibNames.alcLIBShapeFormulae].DeleteRows();
            shpDS.Tables[LibNames.alcLIBShapeParams].DeleteRows();
            shpDS.Tables[LibNames.alcLIBShapesInStrctrlElmnts].DeleteRows();
            shpDS.Tables[LibNames.alcLIBShapes].DeleteRows();
            ExnAppServices.Lib.SaveData(shpDS);
            this.LoadData();
        }
   }
}
