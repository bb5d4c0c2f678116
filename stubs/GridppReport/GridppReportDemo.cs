// Stand-in for GridppReportDemo.Utility, the report maker's sample helper that frmCost_ReprotRead.cs
// calls to fill a report with query results: it keeps a copy of the rows in the report's recordset.
using System.Data;
using grproLib;

namespace GridppReportDemo
{
    public static class Utility
    {
        public static void FillRecordToReport(GridppReport report, DataTable table)
        {
            report.DetailGrid.Recordset.Records = table?.Copy();
        }
    }
}
