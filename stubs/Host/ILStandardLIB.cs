// Stand-in for the host program's standard library (ILStandardLIB): string, resource, unit and number
// helpers. Resource keys are handed back as they are: no message text is written for them.
using System;
using System.Collections.Generic;
using System.Data;

namespace ILStandardLIB
{
    public static class ilStandardLIB
    {
        public static class RsrcMngr
        {
            public static string rsrcGetMessage(string key) { return key; }
        }

        public static string StrUpToToken(ref string s, string token)
        {
            int i = s.IndexOf(token, StringComparison.Ordinal);
            string result = i < 0 ? s : s.Substring(0, i);
            s = i < 0 ? "" : s.Substring(i + token.Length);
            return result;
        }
    }

    public static class UnitsLIB
    {
        static readonly Dictionary<string, double> Metres = new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase)
        {
            { "m", 1 }, { "cm", 0.01 }, { "mm", 0.001 }, { "in", 0.0254 }, { "ft", 0.3048 },
        };

        // The factor that turns a value in unit from into unit to; both are resolved through the alias table.
        public static double UnitToUnitCoef(DataTable aliases, string from, string to)
        {
            return Metres[Resolve(aliases, from)] / Metres[Resolve(aliases, to)];
        }

        static string Resolve(DataTable aliases, string name)
        {
            foreach (DataRow row in aliases.Rows)
                if (string.Equals(row["UAAlias"].ToString(), name, StringComparison.OrdinalIgnoreCase)) return row["UAUnit"].ToString();
            return name;
        }
    }

    public static class numericExt
    {
        public static double Rnd(double value, int decimals) { return Math.Round(value, decimals, MidpointRounding.AwayFromZero); }
    }
}
