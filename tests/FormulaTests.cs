/*
 * Tests the formula engines. Calc keeps variables set with bl_edit and evaluates expression
 * strings against them. Calculater reads variables from the static NormalFunction strings, which
 * m_strEditBLZ builds. The loan test loads rows from a temporary database slot through
 * m_mthGetGcbl before evaluating. Results come back as text, so every check compares strings such
 * as "60.9".
 */
using LibComputeTJB;
using Xunit;

namespace DLCOST.Tests
{
    public class FormulaTests
    {
        [Fact]
        public void CalcEvaluatesEachNewFormulaWithTheSameVariables()
        {
            // Variables stay in the Calc instance across GetJsblz calls until bl_clear, so every
            // formula below sees the same two values: rgf+clf gives 120+30 = 150.
            Calc calc = new Calc();
            calc.bl_edit("rgf", "120");
            calc.bl_edit("clf", "30");
            Assert.Equal("150", calc.GetJsblz("rgf+clf"));
            // The lookup ignores case, so RGF finds rgf: 120 × 0.1 = 12.
            Assert.Equal("12", calc.GetJsblz("RGF*0.1"));
            // An unknown name turns the whole result into "0" instead of raising an error.
            Assert.Equal("0", calc.GetJsblz("rgf+nosuch"));
            calc.bl_clear();
            // After bl_clear, rgf is unknown as well, so the result is "0".
            Assert.Equal("0", calc.GetJsblz("rgf"));
        }

        [Fact]
        public void CalculaterReadsProjectVariables()
        {
            // These statics are shared by every test, so they are cleared. That leaves m_strGCBL
            // as the only variable source.
            NormalFunction.m_strGCBLstrcs = "";
            NormalFunction.m_strGCBL_ZDY = "";
            NormalFunction.m_strGCBL_ROW = "";
            NormalFunction.m_strGCBL = NormalFunction.m_strEditBLZ("", "a", "2");
            NormalFunction.m_strGCBL = NormalFunction.m_strEditBLZ(NormalFunction.m_strGCBL, "b", "5");
            // Editing an existing name replaces its value in place instead of appending it, so the
            // order stays a, then b.
            NormalFunction.m_strGCBL = NormalFunction.m_strEditBLZ(NormalFunction.m_strGCBL, "a", "3");
            Assert.Equal("|a=3|b=5|", NormalFunction.m_strGCBL);
            // The formula reads a=3 and b=5: 3 × 5 + 1 = 16.
            Assert.Equal("16", new Calculater().GetJsblz("a*b+1"));
        }

        [Fact]
        public void LoanInterestFormulaComputesAndStoresTheInterest()
        {
            using (TestDb file = new TestDb(
                "create table Cost_tj_JsRate (id int, xmid int, gcid int, dbType text, DKbl text, DkYear numeric, dkgs text, dkcost numeric, beforerate numeric, afterrate numeric)",
                "create table Cost_tj_gcbl (nid integer primary key, xmid int, gcid int, type text, code text, mc text, nr text, sortid int)",
                "insert into Cost_tj_JsRate (id,xmid,gcid,dbType,DKbl) values (1,1,2,'年利率','6')",
                "insert into Cost_tj_JsRate (id,xmid,gcid,dbType,DKbl) values (2,1,2,'贷款金额','1000')",
                "insert into Cost_tj_JsRate (id,xmid,gcid,dbType,DKbl,DkYear) values (3,1,2,'贷款','50',12)",
                "insert into Cost_tj_JsRate (id,xmid,gcid,dbType,DKbl,DkYear) values (4,1,2,'贷款','50',12)",
                "insert into Cost_tj_JsRate (id,xmid,gcid,dbType,DKbl) values (5,1,2,'贷款利息','')"))
            {
                // strDBPath is indexed by slot number. Pointing slot 33 at the temporary file
                // sends every call given 33 to that file.
                Common.strDBPath[33] = file.Path;
                Calc calc = new Calc();
                calc.m_mthGetGcbl(new[] { "1" }, "2", 33);
                // first year: 500/2 x 6% = 15; second: (515 + 250) x 6% = 45.9
                Assert.Equal("60.9", calc.GetJsblz("jsdklx"));
                // The result is written back twice: to Cost_tj_gcbl under code jsdklx, and to row
                // 5, which started with an empty DKbl.
                Assert.Equal("60.9", Common.m_getsqlblz("select nr from Cost_tj_gcbl where code='jsdklx' and xmid=1 and gcid=2", 33));
                Assert.Equal("60.9", Common.m_getsqlblz("select DKbl from Cost_tj_JsRate where id=5", 33));
            }
        }
    }
}
