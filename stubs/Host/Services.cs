// Stand-in for the host program's library services (HostServices, exnLib.exnServices, bririzoServices):
// a library store over one DataSet XML file, with an in-memory lock registry.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ILVSLib.Drawings;

namespace HostServices
{
    public enum DataItem { RebarSizes, RebarTypes, StrctrlElmnts, PARAMETERS, UNITALIASES, SHAPES, QUANTITIES }

    public static class LibNames
    {
        public const string alcLIBRebarSizes = "alcLIBRebarSizes";
        public const string alcLIBRebarTypes = "alcLIBRebarTypes";
        public const string alcLIBStrctrlElmnts = "alcLIBStrctrlElmnts";
        public const string alcLIBParameters = "alcLIBParameters";
        public const string alcLIBUnitAliases = "alcLIBUnitAliases";
        public const string alcLIBShapes = "alcLIBShapes";
        public const string alcLIBShapeParams = "alcLIBShapeParams";
        public const string alcLIBShapeFormulae = "alcLIBShapeFormulae";
        public const string alcLIBShapesInStrctrlElmnts = "alcLIBShapesInStrctrlElmnts";
        public const string alcLIBMeasurements = "alcLIBMeasurements";
    }

    public static class LibData
    {
        public const string RTId = "RTId";
        public const string SEId = "SEId";
        public const string MPNo = "MPNo";
        public const string MPValue = "MPValue";
        public const string MSRMNTGID = "MSRMNTGID";
        public const string MSRMNTParams = "MSRMNTParams";
        public const string MSRMNTFuncs = "MSRMNTFuncs";
        public const string Code = "Code";
        public const string Descr = "Descr";
        public const string Value = "Value";
        public const string Func = "Func";
        public const string GetValueInDrawing = "GetValueInDrawing";
    }

    public class Services
    {
        static readonly Dictionary<DataItem, string> Tables = new Dictionary<DataItem, string>
        {
            { DataItem.RebarSizes, LibNames.alcLIBRebarSizes }, { DataItem.RebarTypes, LibNames.alcLIBRebarTypes },
            { DataItem.StrctrlElmnts, LibNames.alcLIBStrctrlElmnts }, { DataItem.PARAMETERS, LibNames.alcLIBParameters },
            { DataItem.UNITALIASES, LibNames.alcLIBUnitAliases }, { DataItem.SHAPES, LibNames.alcLIBShapes },
            { DataItem.QUANTITIES, LibNames.alcLIBMeasurements },
        };
        static readonly string[] ShapeTables = { LibNames.alcLIBShapes, LibNames.alcLIBShapeParams, LibNames.alcLIBShapeFormulae, LibNames.alcLIBShapesInStrctrlElmnts };
        readonly Dictionary<DataItem, Guid> Locks = new Dictionary<DataItem, Guid>();

        readonly string m_File;
        readonly DataSet m_Store = new DataSet();

        public Services(string file)
        {
            m_File = file;
            m_Store.ReadXml(file, XmlReadMode.ReadSchema);
        }

        public DataSet LoadData(DataItem[] items, object[] prms)
        {
            DataSet ds = new DataSet();
            foreach (DataItem item in items)
            {
                DataTable table = m_Store.Tables[Tables[item]].Copy();
                if (item == DataItem.QUANTITIES && prms != null && prms.OfType<CustomMsrmntsParams>().Any(p => p.VisibleOnly))
                    foreach (DataRow row in table.Select("MSRMNTVisible = false")) table.Rows.Remove(row);
                table.AcceptChanges();
                ds.Tables.Add(table);
            }
            return ds;
        }

        // Takes the items' locks for the operation; false when another operation holds one.
        public bool LockData(Guid operationId, DataItem[] items)
        {
            if (items.Any(i => Locks.ContainsKey(i) && Locks[i] != operationId)) return false;
            foreach (DataItem item in items) Locks[item] = operationId;
            return true;
        }

        public void ReleaseLocks(Guid operationId)
        {
            foreach (DataItem item in Locks.Where(l => l.Value == operationId).Select(l => l.Key).ToList()) Locks.Remove(item);
        }

        public void SaveData(Guid operationId, DataSet ds) { SaveData(ds); }

        // Merges added, changed and deleted rows into the store by primary key and writes the file.
        public void SaveData(DataSet ds)
        {
            foreach (DataTable table in ds.Tables)
            {
                DataTable target = m_Store.Tables[table.TableName];
                foreach (DataRow row in table.Rows)
                {
                    if (row.RowState == DataRowState.Deleted)
                        target.Rows.Find(table.PrimaryKey.Select(c => row[c, DataRowVersion.Original]).ToArray())?.Delete();
                    else if (row.RowState == DataRowState.Added || row.RowState == DataRowState.Modified)
                    {
                        DataRow old = target.Rows.Find(table.PrimaryKey.Select(c => row[c, row.RowState == DataRowState.Added ? DataRowVersion.Current : DataRowVersion.Original]).ToArray());
                        if (old == null) target.ImportRow(row);
                        else foreach (DataColumn col in table.Columns) if (target.Columns.Contains(col.ColumnName)) old[col.ColumnName] = row[col];
                    }
                }
            }
            m_Store.AcceptChanges();
            m_Store.WriteXml(m_File, XmlWriteMode.WriteSchema);
            ds.AcceptChanges();
        }

        public DataSet LoadShapes(List<Guid> ids)
        {
            DataSet ds = new DataSet();
            foreach (string name in ShapeTables)
            {
                DataTable table = m_Store.Tables[name].Clone();
                foreach (DataRow row in m_Store.Tables[name].Rows)
                    if (ids.Contains((Guid)row["ShpId"])) table.ImportRow(row);
                table.AcceptChanges();
                ds.Tables.Add(table);
            }
            return ds;
        }

        public DataTable UnitAliases { get { return m_Store.Tables[LibNames.alcLIBUnitAliases].Copy(); } }
    }
}

namespace exnLib.exnServices
{
    public static class ExnAppServices
    {
        public static HostServices.Services InstanceServices { get; set; }
        public static HostServices.Services Lib { get { return InstanceServices; } }
    }
}

namespace bririzoServices
{
    public static class BririzoAppServices
    {
        public static HostServices.Services Lib { get { return exnLib.exnServices.ExnAppServices.InstanceServices; } }
    }
}
