// Stand-in for ComponentOne C1FlexGrid: converts values to a column's DataType.
using System;
using System.Globalization;

namespace C1.Win.C1FlexGrid.Util
{
    internal static class CellValueConverter
    {
        // Empty text becomes null for non-text types; DBNull is kept as it is. False when the
        // value can't be read as the type.
        public static bool TryConvert(object value, Type type, out object result)
        {
            result = value;
            if (type == null || value == null || value is DBNull || type.IsInstanceOfType(value)) return true;
            type = Nullable.GetUnderlyingType(type) ?? type;
            string s = value as string;
            if (s != null && type != typeof(string) && s.Trim().Length == 0)
            {
                result = null;
                return true;
            }
            try
            {
                if (type == typeof(bool) && s != null)
                {
                    s = s.Trim();
                    double d;
                    result = double.TryParse(s, NumberStyles.Any, CultureInfo.CurrentCulture, out d) ? d != 0 : bool.Parse(s);
                }
                else result = Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
                return true;
            }
            catch (Exception)
            {
                result = null;
                return false;
            }
        }
    }
}
