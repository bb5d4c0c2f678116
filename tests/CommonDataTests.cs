/*
 * Checks that Common's SQL helpers open the database file registered at the slot they are given,
 * and how they report results. m_getsqlblz returns the first cell as text, or an empty string when
 * no row matches, and a failed query yields an empty DataTable rather than an exception.
 */
using System.Data;
using LibComputeTJB;
using Xunit;

namespace DLCOST.Tests
{
    public class CommonDataTests
    {
        [Fact]
        public void SlotSelectsTheDatabaseFile()
        {
            using (TestDb a = new TestDb("create table cost_tj_set (code text, nr text)", "insert into cost_tj_set values ('ver','A')"))
            using (TestDb b = new TestDb("create table cost_tj_set (code text, nr text)", "insert into cost_tj_set values ('ver','B')"))
            {
                // Both files hold a single row that differs only in nr, so reading from the wrong
                // slot would return the other letter.
                Common.strDBPath[30] = a.Path;
                Common.strDBPath[31] = b.Path;
                string nr = null;
                Common.m_lngGetStringBySQL(31, "select nr from cost_tj_set where code='ver'", ref nr);
                Assert.Equal("B", nr);
                Assert.Equal("A", Common.m_getsqlblz("select nr from cost_tj_set where code='ver'", 30));
                Assert.Equal("", Common.m_getsqlblz("select nr from cost_tj_set where code='none'", 30));
                Assert.Equal("1", Common.m_getsqlblz("select len(nr) from cost_tj_set where code='ver'", 30));

                Common.m_lngEditDataBySQL(30, "update cost_tj_set set nr='C'");
                DataTable dt;
                Common.m_lngGetDataBySQL(30, "select nr from cost_tj_set", out dt);
                Assert.Equal("C", dt.Rows[0][0]);
            }
        }

        [Fact]
        public void FailedQueryGivesAnEmptyTable()
        {
            using (TestDb a = new TestDb())
            {
                Common.strDBPath[32] = a.Path;
                DataTable dt;
                Common.m_lngGetDataBySQL(32, "select * from no_such_table", out dt);
                Assert.Equal(0, dt.Rows.Count);
                // GetMaxid also gets through the missing table and gives 1, the id a first row
                // would take.
                Assert.Equal(1, Common.GetMaxid("no_such_table", "id", 32));
            }
        }
    }
}
