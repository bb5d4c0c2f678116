/*
 * Tests two file helpers of Common. GetIntTag registers a file path in a free slot of the shared
 * Common.strDBPath array, and SaveRowsToFile with LoadRowsFromFile copy summary rows from one unit
 * work to another through a file. Slots are cleared in finally blocks because strDBPath is static
 * and shared by every test.
 */
using System.Data;
using System.IO;
using LibComputeTJB;
using Xunit;

namespace DLCOST.Tests
{
    public class CommonFileTests
    {
        [Fact]
        public void GetIntTagReusesTheSlotOfARegisteredFile()
        {
            string a = Path.Combine(Path.GetTempPath(), "dlcost-a.crjj"), b = Path.Combine(Path.GetTempPath(), "dlcost-b.crjj");
            int tagA = Common.GetIntTag(a);
            try
            {
                // A path gets a slot from 26 to 255, and asking again for the same path returns
                // the same slot instead of taking a new one.
                Assert.InRange(tagA, 26, 255);
                Assert.Equal(a, Common.strDBPath[tagA]);
                Assert.Equal(tagA, Common.GetIntTag(a));
                int tagB = Common.GetIntTag(b);
                Assert.NotEqual(tagA, tagB);
                Assert.Equal(b, Common.strDBPath[tagB]);
                Common.strDBPath[tagB] = null;
            }
            finally
            {
                Common.strDBPath[tagA] = null;
            }
        }

        [Fact]
        public void SummaryRowsSavedToAFileLoadIntoAnotherUnitWork()
        {
            string file = Path.Combine(Path.GetTempPath(), "dlcost-" + System.Guid.NewGuid().ToString("N") + ".hzwj");
            using (TestDb db = new TestDb(
                "create table cost_tj_hzb (id integer, pid integer, xmid int, gcid int, code text, qfjs5 text)",
                "insert into cost_tj_hzb values (5,0,1,1,'A','x+1')",
                "insert into cost_tj_hzb values (6,5,1,1,'B','it''s')",
                "insert into cost_tj_hzb values (7,0,1,2,'OLD','')"))
            {
                int tag = Common.GetIntTag(db.Path);
                try
                {
                    Assert.True(Common.SaveRowsToFile(tag, file, "xmid = 1 and gcid = 1", "cost_tj_hzb"));
                    // Loading first removes the rows the where clause selects, here the OLD row.
                    // It then sets xmid and gcid from the "xmid =1|gcid =2" pairs and gives new
                    // ids above the largest one left: A becomes 7, and B's pid is remapped to
                    // follow it. The doubled quote in it's survives the round trip, and the source
                    // rows in gcid 1 stay, still 2.
                    Assert.True(Common.LoadRowsFromFile(tag, file, " xmid = 1 and gcid = 2", "cost_tj_hzb", "xmid =1|gcid =2", "id"));
                    DataTable dt;
                    Common.m_lngGetDataBySQL(tag, "select id,pid,code,qfjs5 from cost_tj_hzb where gcid=2 order by id", out dt);
                    Assert.Equal(2, dt.Rows.Count);
                    Assert.Equal("A", dt.Rows[0]["code"]);
                    Assert.Equal("it's", dt.Rows[1]["qfjs5"]);
                    Assert.Equal(dt.Rows[0]["id"].ToString(), dt.Rows[1]["pid"].ToString());
                    Assert.Equal("7", dt.Rows[0]["id"].ToString());
                    Assert.Equal("2", Common.m_getsqlblz("select count(*) from cost_tj_hzb where gcid=1", tag));
                }
                finally
                {
                    Common.strDBPath[tag] = null;
                    File.Delete(file);
                }
            }
        }
    }
}
