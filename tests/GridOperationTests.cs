/*
 * Checks that GridOperation builds a C1FlexGrid's columns from stbgset rows, fills the grid from
 * the table, and writes edits and new rows back. Each test registers its own TestDb file in its
 * own strDBPath slot (40, 41), so the tests never share a database.
 */
using C1.Win.C1FlexGrid;
using LibComputeTJB;
using NorlaLin;
using Xunit;

namespace DLCOST.Tests
{
    public class GridOperationTests
    {
        /// <summary>
        /// stbgset describes three columns: code and nr are visible, while id has width 0 and isyc
        /// 1. The data table holds ids 1 and 2.
        /// </summary>
        private static TestDb Table()
        {
            return new TestDb(
                "create table stbgset (id integer, tname text, zhlb text, datafield text, mc text, width integer, isyc integer, sortid integer)",
                "create table stxmsy (tname text, onlyid text)",
                "create table Cost_tj_set (id integer, code text, nr text)",
                "insert into stbgset values (1,'Cost_tj_set','-1','code','代码',80,0,1),(2,'Cost_tj_set','-1','nr','内容',80,0,2),(3,'Cost_tj_set','-1','id','ID',0,1,3)",
                "insert into Cost_tj_set values (1,'dekmc','电力定额'),(2,'ver','1')");
        }

        private static C1FlexGrid Load(byte slot, GridOperation go)
        {
            C1FlexGrid grid = new C1FlexGrid();
            // The columns are set up first. The load then fills them, and the tests read cells
            // back by column name, such as "nr".
            go.m_mthSetTableTitle(slot, "-1", grid, "Cost_tj_set");
            // The where text is ordered by id, so grid row Rows.Fixed holds id 1 and the row after
            // it holds id 2.
            go.m_mthLoadGridData(slot, grid, "1=1 order by id");
            return grid;
        }

        [Fact]
        public void AnEditedCellIsSavedToItsRow()
        {
            using (TestDb file = Table())
            {
                Common.strDBPath[40] = file.Path;
                GridOperation go = new GridOperation();
                C1FlexGrid grid = Load(40, go);
                Assert.Equal("电力定额", grid.GetData(grid.Rows.Fixed, "nr"));
                // The call returns 1 here. The value contains an apostrophe, so reading it back
                // shows that the quote survives the write.
                Assert.Equal(1, go.m_intSaveEdit("", 40, grid, "nr", grid.Rows.Fixed + 1, "2 O'Neil"));
                Assert.Equal("2 O'Neil", Common.m_getsqlblz("select nr from Cost_tj_set where id=2", 40));
                // A freshly loaded grid shows the stored value, not just the edited cell.
                Assert.Equal("2 O'Neil", Load(40, go).GetData(grid.Rows.Fixed + 1, "nr"));
            }
        }

        [Fact]
        public void AnAddedRowGetsTheNextKeyAndTheGivenValues()
        {
            using (TestDb file = Table())
            {
                Common.strDBPath[41] = file.Path;
                GridOperation go = new GridOperation();
                C1FlexGrid grid = Load(41, go);
                // A row is added after the last one. It gets id 3, one past the highest id, and
                // its code and nr come from the assignment text.
                int row = go.m_intAddRow(grid, grid.Rows.Count - 1, -1, 41, "code='mbwj',nr='输电线路工程'");
                Assert.True(row >= grid.Rows.Fixed);
                Assert.Equal("输电线路工程", Common.m_getsqlblz("select nr from Cost_tj_set where id=3 and code='mbwj'", 41));
            }
        }
    }
}
