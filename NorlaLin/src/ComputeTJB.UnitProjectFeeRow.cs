/*
 * Computes the amounts of one fee-table row from its base formula and registers them as variables
 * for the formulas of other rows. The method reads the row's rate and, when Common.isygz is "1",
 * its tax rate. It then takes one of four paths: a formula with bracketed names, an iif condition,
 * a plain formula, or, when the formula is empty, a sum over sibling or child rows. Each path
 * evaluates the formula through computetjbjs.GetJsblz several times with renamed variables, once
 * per amount column je, scje and nbje, plus schs and nbhs when isygz is "1". After the row is
 * written, its amounts are stored through computetjbjs.bl_edit under its code and under "f" plus
 * its sortid, each with column prefixes, so formulas that run after it can refer to it. Any
 * exception is caught at the end and is only shown when a debugger is attached.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using NCalc;
using LibComputeTJB;

namespace NorlaLin
{
	public partial class ComputeTJB
	{
        /// <summary>
        /// 补充添加费用表第一行 
        /// </summary>
        /// <param name="strcz">是新增还是复制</param>
        /// <param name="dr">当前行</param>
        /// <param name="dtChild">当前行的同一级的同级datatable</param>
        private void m_mthAddFyblsFirstRow1(string strcz, DataRow dr, DataTable dtChild)
        {

            // The whole computation sits in one try, so a failure at any step leaves the columns
            // already written in dr as they are and skips the variable registration at the end.
            try
            {
                // Row code, later used for the LR/GF/CWF special case and as the variable name
                // under which the amounts are registered.
                string strjsgs = "";
                // mjs, mscjs and mnbjs hold the je, scje and nbje amounts; they start at 0, which
                // is what gets written when an iif formula does not split into three parts.
                decimal mjs = 0;
                decimal mscjs = 0;
                decimal mnbjs = 0;
                // strqfjsjsbb holds the lower-cased formula and is reused for the iif branch
                // texts; strqfjsjsbb1 and strqfjsjsbb2 are working copies for the single-bracket
                // case.
                string strqfjsjsbb = "";
                string strqfjsjsbb1 = "";
                string strqfjsjsbb2 = "";
                // mfl is the rate as a fraction, mshssclx the tax rate as a fraction, and
                // mshsscjs/mshsnbjs the taxed amounts that are kept when the tax rate is zero.
                decimal mshsscjs = 0, mfl = 0, mshssclx = 0;

                // Taxed nbje amount; it stays 0 unless a taxed path assigns it.
                decimal mshsnbjs = 0;

                // Name found between the brackets in the single-bracket case; the multi-bracket
                // case reuses it as a loop temporary.
                string sfXE = "";
                // Lower-casing means every variable name passed to GetJsblz below is lower case,
                // including the f-prefixed row references.
                strqfjsjsbb = dr["qfjs"].ToString().ToLower();//取出取费基础基础表
                // The option value is compared as the text "1.00", so any other text, including
                // "1", selects the fl column instead of fl1.
                if (computetjbjs.GetJsblz("usefl1") == "1.00")
                {
                    // The rate is stored as a percentage, so "15" becomes 0.15. An empty cell is
                    // taken as 1 before the division, so it gives 0.01, not 1.
                    mfl = (dr["fl1"].ToString().Length == 0 ? 1 : Convert.ToDecimal(dr["fl1"])) / 100;
                }
                else
                {
                    // The same percentage rule applies to the fl column: "100" gives 1, the rate
                    // that leaves formula values unchanged.
                    mfl = (dr["fl"].ToString().Length == 0 ? 1 : Convert.ToDecimal(dr["fl"])) / 100;
                }
                // Tax-rate handling is only active in this mode; otherwise mshssclx stays 0 and
                // the schs/nbhs columns are never touched.
                if (Common.isygz == "1")
                {
                    // Tax rate as a fraction, so "9" gives 0.09. An empty cell gives 0, which
                    // later makes schs/nbhs fall back to the separately evaluated taxed amounts.
                    mshssclx = (dr["scsl"].ToString().Length == 0 ? 0 : Convert.ToDecimal(dr["scsl"])) / 100;//税率
                }
                // The code is kept in its stored case, unlike the formula.
                strjsgs = dr["code"].ToString();//取出编号
               
                


                    // An empty formula goes to the summing branch further down instead of being
                    // evaluated.
                    if (strqfjsjsbb.Length > 0)//基础不为0得到运算式
                    {
                        // Bracketed names mark the variables that get the s/n/hs renaming; the
                        // rest of the formula is left as written.
                        if (strqfjsjsbb.Contains("[") && strqfjsjsbb.Contains("]"))//含单括号
                        {
                            // The value returned for '[' decides between the single-name and
                            // multi-name handling; if it is neither 1 nor greater, this branch
                            // writes no amount and control goes on to registration.
                            int intcCount = ComputeTJBFB.m_intContainCount(strqfjsjsbb, "[", true);
                            if (intcCount == 1)
                            {
                                // Takes the text between the first '[' and the first ']': for
                                // "[a]*2" this is "a".
                                sfXE = strqfjsjsbb.Substring(strqfjsjsbb.IndexOf('[') + 1, strqfjsjsbb.IndexOf(']') - strqfjsjsbb.IndexOf('[') - 1);
                                // With the brackets removed, the formula becomes the plain
                                // expression evaluated for je, e.g. "a*2".
                                strqfjsjsbb = strqfjsjsbb.Replace("[", "").Replace("]", "");
                                // strqfjsjsbb2 keeps the bracket-free formula so that every
                                // renamed variant starts from the same text.
                                strqfjsjsbb2 = strqfjsjsbb;
                                // Each amount is the formula value times the rate, rounded to 2
                                // places with Math.Round's default to-even rule, so 2.345 becomes
                                // 2.34.
                                mjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strqfjsjsbb)) * mfl, 2);
                                // Each amount is written to dr right after it is computed, so an
                                // exception in a later evaluation leaves the earlier columns
                                // already updated.
                                dr["je"] = mjs;
                                // Replace acts on every occurrence of the name in the formula, so
                                // "a*2" becomes "sa*2" for the scje amount.
                                strqfjsjsbb1 = strqfjsjsbb2.Replace(sfXE, "s" + sfXE);
                                mscjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strqfjsjsbb1)) * mfl, 2);
                                dr["scje"] = mscjs;
                                // The same substitution with prefix "n" gives the nbje expression,
                                // e.g. "na*2".
                                strqfjsjsbb1 = strqfjsjsbb2.Replace(sfXE, "n" + sfXE);
                                mnbjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strqfjsjsbb1)) * mfl, 2);
                                dr["nbje"] = mnbjs;
                                if (Common.isygz == "1")
                                {
                                    // Taxed variants append "hs" to the name ("ahs*2", and
                                    // "nahs*2" on the next substitution).
                                    strqfjsjsbb1 = strqfjsjsbb2.Replace(sfXE, sfXE + "hs");
                                    // Here the tax factor is applied directly on top of the rate:
                                    // a value of 100 with rate 1 and tax 0.09 gives 109.00.
                                    mshsscjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strqfjsjsbb1)) * mfl * (1 + mshssclx), 2);
                                    dr["schs"] = mshsscjs;
                                    strqfjsjsbb1 = strqfjsjsbb2.Replace(sfXE, "n" + sfXE + "hs");
                                    mshsnbjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strqfjsjsbb1)) * mfl * (1 + mshssclx), 2);
                                    dr["nbhs"] = mshsnbjs;
                                }
                            }
                            else if (intcCount > 1)
                            {
                                // fbh collects the bracketed names in order of appearance.
                                string[] fbh = new string[intcCount];
                                string strq = strqfjsjsbb;
                                //获取[]中的变量
                                for (int j = 0; j < intcCount; j++)
                                {
                                    // Each pass reads the first remaining bracketed name, removes
                                    // every "[name]" occurrence, then drops the leading character,
                                    // which is the operator that followed it. For "[a]+[b]", pass
                                    // one gives "a" and leaves "+[b]", then "[b]"; pass two gives
                                    // "b" and leaves "".
                                    sfXE = strq.Substring(strq.IndexOf('[') + 1, strq.IndexOf(']') - strq.IndexOf('[') - 1);
                                    fbh[j] = sfXE;
                                    strq = strq.Replace("[" + sfXE + "]", "");
                                    if (strq.Length > 0)
                                    {
                                        strq = strq.Substring(1, strq.Length - 1);
                                    }
                                }
                                // Each amount starts again from the original formula, so the five
                                // expressions never build on one another's substitutions.
                                strq = strqfjsjsbb;
                                for (int j = 0; j < intcCount; j++)
                                {
                                    // Strips the brackets, so "[a]+[b]" becomes "a+b" for je.
                                    strq = strq.Replace("[" + fbh[j] + "]", fbh[j]);
                                }
                                // The je expression uses plain names, times the rate and rounded
                                // to 2 places.
                                mjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strq)) * mfl, 2);
                                dr["je"] = mjs;
                                strq = strqfjsjsbb;
                                for (int j = 0; j < intcCount; j++)
                                {
                                    // Prefixes "s" to every bracketed name: "sa+sb".
                                    strq = strq.Replace("[" + fbh[j] + "]", "s" + fbh[j]);
                                }
                                mscjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strq)) * mfl, 2);
                                dr["scje"] = mscjs;
                                strq = strqfjsjsbb;
                                for (int j = 0; j < intcCount; j++)
                                {
                                    // Prefixes "n": "na+nb".
                                    strq = strq.Replace("[" + fbh[j] + "]", "n" + fbh[j]);
                                }
                                mnbjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strq)) * mfl, 2);
                                dr["nbje"] = mnbjs;
                                // Taxed variants are only built in isygz mode; outside it, schs
                                // and nbhs are left untouched in this branch.
                                if (Common.isygz == "1")
                                {
                                    strq = strqfjsjsbb;
                                    for (int j = 0; j < intcCount; j++)
                                    {
                                        // Appends "hs": "ahs+bhs". The result is multiplied by 1
                                        // plus the tax rate as well as by the rate.
                                        strq = strq.Replace("[" + fbh[j] + "]", fbh[j] + "hs");
                                    }
                                    mshsscjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strq)) * mfl * (1 + mshssclx), 2);
                                    dr["schs"] = mshsscjs;
                                    strq = strqfjsjsbb;
                                    for (int j = 0; j < intcCount; j++)
                                    {
                                        // Adds prefix "n" and suffix "hs": "nahs+nbhs".
                                        strq = strq.Replace("[" + fbh[j] + "]", "n" + fbh[j] + "hs");
                                    }
                                    mshsnbjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strq)) * mfl * (1 + mshssclx), 2);
                                    dr["nbhs"] = mshsnbjs;
                                }
                            }
                        }
                        else//没[]
                        {
                            // Conditional formulas take the form iif(condition,then,else), e.g.
                            // "iif(a>100,b*2,c)".
                            if (strqfjsjsbb.ToLower().StartsWith("iif"))
                            {
                                // Left and right operands of the iif condition.
                                decimal mnbjsopvalueleft = 0;
                                decimal mfl1opvalueright = 0;
                                // Splitting on every comma means the formula is only handled when
                                // it has exactly two commas; a condition or branch that contains a
                                // comma leaves all amounts at 0.
                                string[] gszylb = strqfjsjsbb.Split(",".ToCharArray());
                                // Any other comma count skips the whole iif branch, so the zero
                                // amounts set at the start are written below.
                                if (gszylb.Length == 3)
                                {
                                    // Removes the leading "iif(" so that part 0 is the bare
                                    // condition, e.g. "a>100".
                                    gszylb[0] = gszylb[0].Remove(0, 4);
                                    if (gszylb[2].EndsWith(")"))
                                    {
                                        // Drops the closing parenthesis of the iif so the else
                                        // branch is a plain expression, e.g. "c".
                                        gszylb[2] = gszylb[2].Substring(0, gszylb[2].Length - 1);
                                    }
                                    string[] sztclvb = null;
                                    if (gszylb[0].Contains(">"))
                                    {
                                        // The operator is looked for as '>' first, then '<', then
                                        // '='. So "a>=100" splits on '>' into "a" and "=100",
                                        // "a<>100" into "a<" and "100", and "a!=100" splits on '='
                                        // into "a!" and "100".
                                        sztclvb = gszylb[0].Split(">".ToCharArray());
                                    }
                                    else if (gszylb[0].Contains("<"))
                                    {
                                        sztclvb = gszylb[0].Split("<".ToCharArray());
                                    }
                                    else if (gszylb[0].Contains("="))
                                    {
                                        sztclvb = gszylb[0].Split("=".ToCharArray());
                                    }

                                    // The then-branch is copied five times; each copy becomes the
                                    // expression for one amount column.
                                    strqfjsjsbb = gszylb[1];
                                    // The five copies are the plain, s, n, shs and nhs variants,
                                    // in that order.
                                    string strjs_opvalueleft = gszylb[1];
                                    string strscjs_opvalueleft = gszylb[1];
                                    string strnbjs_opvalueleft = gszylb[1];
                                    string strshssjs_opvalueleft = gszylb[1];
                                    string strshsnbjs_opvalueleft = gszylb[1];
                                    // The renaming below only happens when the branch refers to a
                                    // row by an f-number from f1 to f40; otherwise all five copies
                                    // stay identical.
                                    if (strqfjsjsbb.Contains("f1") || strqfjsjsbb.Contains("f2") || strqfjsjsbb.Contains("f3") || strqfjsjsbb.Contains("f4") || strqfjsjsbb.Contains("f5") || strqfjsjsbb.Contains("f6") || strqfjsjsbb.Contains("f7") || strqfjsjsbb.Contains("f8") || strqfjsjsbb.Contains("f9") || strqfjsjsbb.Contains("f10") || strqfjsjsbb.Contains("f11") || strqfjsjsbb.Contains("f12") || strqfjsjsbb.Contains("f13") || strqfjsjsbb.Contains("f14") || strqfjsjsbb.Contains("f15") || strqfjsjsbb.Contains("f16") || strqfjsjsbb.Contains("f17") || strqfjsjsbb.Contains("f18") || strqfjsjsbb.Contains("f19") || strqfjsjsbb.Contains("f20") || strqfjsjsbb.Contains("f21") || strqfjsjsbb.Contains("f22") || strqfjsjsbb.Contains("f23") || strqfjsjsbb.Contains("f24") || strqfjsjsbb.Contains("f25") || strqfjsjsbb.Contains("f26") || strqfjsjsbb.Contains("f27") || strqfjsjsbb.Contains("f28") || strqfjsjsbb.Contains("f29") || strqfjsjsbb.Contains("f30") || strqfjsjsbb.Contains("f31") || strqfjsjsbb.Contains("f32") || strqfjsjsbb.Contains("f33") || strqfjsjsbb.Contains("f34") || strqfjsjsbb.Contains("f35") || strqfjsjsbb.Contains("f36") || strqfjsjsbb.Contains("f37") || strqfjsjsbb.Contains("f38") || strqfjsjsbb.Contains("f39") || strqfjsjsbb.Contains("f40"))
                                    {
                                        // Inserts "s" after the f of each row reference, so "f3*2"
                                        // becomes "fs3*2" and points at the scje value registered
                                        // for row 3.
                                        strscjs_opvalueleft = strqfjsjsbb.Replace("f40", "fs40").Replace("f39", "fs39").Replace("f38", "fs38").Replace("f37", "fs37").Replace("f36", "fs36").Replace("f35", "fs35").Replace("f34", "fs34").Replace("f33", "fs33").Replace("f32", "fs32").Replace("f31", "fs31").Replace("f30", "fs30").Replace("f29", "fs29").Replace("f28", "fs28").Replace("f27", "fs27").Replace("f26", "fs26").Replace("f25", "fs25").Replace("f24", "fs24").Replace("f23", "fs23").Replace("f22", "fs22").Replace("f21", "fs21").Replace("f20", "fs20").Replace("f19", "fs19").Replace("f18", "fs18").Replace("f17", "fs17").Replace("f16", "fs16").Replace("f15", "fs15").Replace("f14", "fs14").Replace("f13", "fs13").Replace("f12", "fs12").Replace("f11", "fs11").Replace("f10", "fs10").Replace("f9", "fs9").Replace("f8", "fs8").Replace("f7", "fs7").Replace("f6", "fs6").Replace("f5", "fs5").Replace("f4", "fs4").Replace("f3", "fs3").Replace("f2", "fs2").Replace("f1", "fs1");
                                        // "fn" references point at nbje values, e.g. "fn3*2".
                                        strnbjs_opvalueleft = strqfjsjsbb.Replace("f40", "fn40").Replace("f39", "fn39").Replace("f38", "fn38").Replace("f37", "fn37").Replace("f36", "fn36").Replace("f35", "fn35").Replace("f34", "fn34").Replace("f33", "fn33").Replace("f32", "fn32").Replace("f31", "fn31").Replace("f30", "fn30").Replace("f29", "fn29").Replace("f28", "fn28").Replace("f27", "fn27").Replace("f26", "fn26").Replace("f25", "fn25").Replace("f24", "fn24").Replace("f23", "fn23").Replace("f22", "fn22").Replace("f21", "fn21").Replace("f20", "fn20").Replace("f19", "fn19").Replace("f18", "fn18").Replace("f17", "fn17").Replace("f16", "fn16").Replace("f15", "fn15").Replace("f14", "fn14").Replace("f13", "fn13").Replace("f12", "fn12").Replace("f11", "fn11").Replace("f10", "fn10").Replace("f9", "fn9").Replace("f8", "fn8").Replace("f7", "fn7").Replace("f6", "fn6").Replace("f5", "fn5").Replace("f4", "fn4").Replace("f3", "fn3").Replace("f2", "fn2").Replace("f1", "fn1");
                                        // Taxed variants are only built in isygz mode; otherwise
                                        // they remain the unchanged branch text and are never
                                        // evaluated.
                                        if (Common.isygz == "1")
                                        {
                                            // "fshs" and "fnhs" references point at the taxed
                                            // values registered at the end of this method.
                                            strshssjs_opvalueleft = strqfjsjsbb.Replace("f40", "fshs40").Replace("f39", "fshs39").Replace("f38", "fshs38").Replace("f37", "fshs37").Replace("f36", "fshs36").Replace("f35", "fshs35").Replace("f34", "fshs34").Replace("f33", "fshs33").Replace("f32", "fshs32").Replace("f31", "fshs31").Replace("f30", "fshs30").Replace("f29", "fshs29").Replace("f28", "fshs28").Replace("f27", "fshs27").Replace("f26", "fshs26").Replace("f25", "fshs25").Replace("f24", "fshs24").Replace("f23", "fshs23").Replace("f22", "fshs22").Replace("f21", "fshs21").Replace("f20", "fshs20").Replace("f19", "fshs19").Replace("f18", "fshs18").Replace("f17", "fshs17").Replace("f16", "fshs16").Replace("f15", "fshs15").Replace("f14", "fshs14").Replace("f13", "fshs13").Replace("f12", "fshs12").Replace("f11", "fshs11").Replace("f10", "fshs10").Replace("f9", "fshs9").Replace("f8", "fshs8").Replace("f7", "fshs7").Replace("f6", "fshs6").Replace("f5", "fshs5").Replace("f4", "fshs4").Replace("f3", "fshs3").Replace("f2", "fshs2").Replace("f1", "fshs1");
                                            strshsnbjs_opvalueleft = strqfjsjsbb.Replace("f40", "fnhs40").Replace("f39", "fnhs39").Replace("f38", "fnhs38").Replace("f37", "fnhs37").Replace("f36", "fnhs36").Replace("f35", "fnhs35").Replace("f34", "fnhs34").Replace("f33", "fnhs33").Replace("f32", "fnhs32").Replace("f31", "fnhs31").Replace("f30", "fnhs30").Replace("f29", "fnhs29").Replace("f28", "fnhs28").Replace("f27", "fnhs27").Replace("f26", "fnhs26").Replace("f25", "fnhs25").Replace("f24", "fnhs24").Replace("f23", "fnhs23").Replace("f22", "fnhs22").Replace("f21", "fnhs21").Replace("f20", "fnhs20").Replace("f19", "fnhs19").Replace("f18", "fnhs18").Replace("f17", "fnhs17").Replace("f16", "fnhs16").Replace("f15", "fnhs15").Replace("f14", "fnhs14").Replace("f13", "fnhs13").Replace("f12", "fnhs12").Replace("f11", "fnhs11").Replace("f10", "fnhs10").Replace("f9", "fnhs9").Replace("f8", "fnhs8").Replace("f7", "fnhs7").Replace("f6", "fnhs6").Replace("f5", "fnhs5").Replace("f4", "fnhs4").Replace("f3", "fnhs3").Replace("f2", "fnhs2").Replace("f1", "fnhs1");
                                        }
                                    }

                                    // The else-branch gets the same five-way renaming as the
                                    // then-branch.
                                    strqfjsjsbb = gszylb[2];
                                    string strjs_opvalueright = gszylb[2];
                                    string strscjs_opvalueright = gszylb[2];
                                    string strnbjs_opvalueright = gszylb[2];
                                    string strshssjs_opvalueright = gszylb[2];
                                    string strshsnbjs_opvalueright = gszylb[2];
                                    if (strqfjsjsbb.Contains("f1") || strqfjsjsbb.Contains("f2") || strqfjsjsbb.Contains("f3") || strqfjsjsbb.Contains("f4") || strqfjsjsbb.Contains("f5") || strqfjsjsbb.Contains("f6") || strqfjsjsbb.Contains("f7") || strqfjsjsbb.Contains("f8") || strqfjsjsbb.Contains("f9") || strqfjsjsbb.Contains("f10") || strqfjsjsbb.Contains("f11") || strqfjsjsbb.Contains("f12") || strqfjsjsbb.Contains("f13") || strqfjsjsbb.Contains("f14") || strqfjsjsbb.Contains("f15") || strqfjsjsbb.Contains("f16") || strqfjsjsbb.Contains("f17") || strqfjsjsbb.Contains("f18") || strqfjsjsbb.Contains("f19") || strqfjsjsbb.Contains("f20") || strqfjsjsbb.Contains("f21") || strqfjsjsbb.Contains("f22") || strqfjsjsbb.Contains("f23") || strqfjsjsbb.Contains("f24") || strqfjsjsbb.Contains("f25") || strqfjsjsbb.Contains("f26") || strqfjsjsbb.Contains("f27") || strqfjsjsbb.Contains("f28") || strqfjsjsbb.Contains("f29") || strqfjsjsbb.Contains("f30") || strqfjsjsbb.Contains("f31") || strqfjsjsbb.Contains("f32") || strqfjsjsbb.Contains("f33") || strqfjsjsbb.Contains("f34") || strqfjsjsbb.Contains("f35") || strqfjsjsbb.Contains("f36") || strqfjsjsbb.Contains("f37") || strqfjsjsbb.Contains("f38") || strqfjsjsbb.Contains("f39") || strqfjsjsbb.Contains("f40"))
                                    {
                                        strscjs_opvalueright = strqfjsjsbb.Replace("f40", "fs40").Replace("f39", "fs39").Replace("f38", "fs38").Replace("f37", "fs37").Replace("f36", "fs36").Replace("f35", "fs35").Replace("f34", "fs34").Replace("f33", "fs33").Replace("f32", "fs32").Replace("f31", "fs31").Replace("f30", "fs30").Replace("f29", "fs29").Replace("f28", "fs28").Replace("f27", "fs27").Replace("f26", "fs26").Replace("f25", "fs25").Replace("f24", "fs24").Replace("f23", "fs23").Replace("f22", "fs22").Replace("f21", "fs21").Replace("f20", "fs20").Replace("f19", "fs19").Replace("f18", "fs18").Replace("f17", "fs17").Replace("f16", "fs16").Replace("f15", "fs15").Replace("f14", "fs14").Replace("f13", "fs13").Replace("f12", "fs12").Replace("f11", "fs11").Replace("f10", "fs10").Replace("f9", "fs9").Replace("f8", "fs8").Replace("f7", "fs7").Replace("f6", "fs6").Replace("f5", "fs5").Replace("f4", "fs4").Replace("f3", "fs3").Replace("f2", "fs2").Replace("f1", "fs1");
                                        strnbjs_opvalueright = strqfjsjsbb.Replace("f40", "fn40").Replace("f39", "fn39").Replace("f38", "fn38").Replace("f37", "fn37").Replace("f36", "fn36").Replace("f35", "fn35").Replace("f34", "fn34").Replace("f33", "fn33").Replace("f32", "fn32").Replace("f31", "fn31").Replace("f30", "fn30").Replace("f29", "fn29").Replace("f28", "fn28").Replace("f27", "fn27").Replace("f26", "fn26").Replace("f25", "fn25").Replace("f24", "fn24").Replace("f23", "fn23").Replace("f22", "fn22").Replace("f21", "fn21").Replace("f20", "fn20").Replace("f19", "fn19").Replace("f18", "fn18").Replace("f17", "fn17").Replace("f16", "fn16").Replace("f15", "fn15").Replace("f14", "fn14").Replace("f13", "fn13").Replace("f12", "fn12").Replace("f11", "fn11").Replace("f10", "fn10").Replace("f9", "fn9").Replace("f8", "fn8").Replace("f7", "fn7").Replace("f6", "fn6").Replace("f5", "fn5").Replace("f4", "fn4").Replace("f3", "fn3").Replace("f2", "fn2").Replace("f1", "fn1");
                                        if (Common.isygz == "1")
                                        {
                                            strshssjs_opvalueright = strqfjsjsbb.Replace("f40", "fshs40").Replace("f39", "fshs39").Replace("f38", "fshs38").Replace("f37", "fshs37").Replace("f36", "fshs36").Replace("f35", "fshs35").Replace("f34", "fshs34").Replace("f33", "fshs33").Replace("f32", "fshs32").Replace("f31", "fshs31").Replace("f30", "fshs30").Replace("f29", "fshs29").Replace("f28", "fshs28").Replace("f27", "fshs27").Replace("f26", "fshs26").Replace("f25", "fshs25").Replace("f24", "fshs24").Replace("f23", "fshs23").Replace("f22", "fshs22").Replace("f21", "fshs21").Replace("f20", "fshs20").Replace("f19", "fshs19").Replace("f18", "fshs18").Replace("f17", "fshs17").Replace("f16", "fshs16").Replace("f15", "fshs15").Replace("f14", "fshs14").Replace("f13", "fshs13").Replace("f12", "fshs12").Replace("f11", "fshs11").Replace("f10", "fshs10").Replace("f9", "fshs9").Replace("f8", "fshs8").Replace("f7", "fshs7").Replace("f6", "fshs6").Replace("f5", "fshs5").Replace("f4", "fshs4").Replace("f3", "fshs3").Replace("f2", "fshs2").Replace("f1", "fshs1");
                                            strshsnbjs_opvalueright = strqfjsjsbb.Replace("f40", "fnhs40").Replace("f39", "fnhs39").Replace("f38", "fnhs38").Replace("f37", "fnhs37").Replace("f36", "fnhs36").Replace("f35", "fnhs35").Replace("f34", "fnhs34").Replace("f33", "fnhs33").Replace("f32", "fnhs32").Replace("f31", "fnhs31").Replace("f30", "fnhs30").Replace("f29", "fnhs29").Replace("f28", "fnhs28").Replace("f27", "fnhs27").Replace("f26", "fnhs26").Replace("f25", "fnhs25").Replace("f24", "fnhs24").Replace("f23", "fnhs23").Replace("f22", "fnhs22").Replace("f21", "fnhs21").Replace("f20", "fnhs20").Replace("f19", "fnhs19").Replace("f18", "fnhs18").Replace("f17", "fnhs17").Replace("f16", "fnhs16").Replace("f15", "fnhs15").Replace("f14", "fnhs14").Replace("f13", "fnhs13").Replace("f12", "fnhs12").Replace("f11", "fnhs11").Replace("f10", "fnhs10").Replace("f9", "fnhs9").Replace("f8", "fnhs8").Replace("f7", "fnhs7").Replace("f6", "fnhs6").Replace("f5", "fnhs5").Replace("f4", "fnhs4").Replace("f3", "fnhs3").Replace("f2", "fnhs2").Replace("f1", "fnhs1");
                                        }
                                    }
                                    // The left operand is the part before the operator, with
                                    // leftover operator characters trimmed, looked up through
                                    // GetJsblz and rounded to 2 places; "a>=100" gives "a". Only
                                    // the plain name is evaluated, so one condition result selects
                                    // the branch for all five amounts.
                                    mnbjsopvalueleft = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(sztclvb[0].TrimEnd("<>=!".ToCharArray()))), 2);//逻辑运算的左边的值
                                    // The right operand is the last split part parsed as a number:
                                    // for "a>=100" split on '>' it is "=100", trimmed to "100". It
                                    // must be a literal number, since a name here would not
                                    // convert.
                                    mfl1opvalueright = Convert.ToDecimal(sztclvb[sztclvb.Length - 1].TrimStart("<>=!".ToCharArray()));//逻辑运算的右边的值

                                    // The three operator branches run the same code. m_blnIifHolds
                                    // receives the whole condition text with both operands, and
                                    // its result picks the then or else expressions.
                                    if (gszylb[0].Contains(">"))
                                    {
                                        if (m_blnIifHolds(gszylb[0], mnbjsopvalueleft, mfl1opvalueright))
                                        {
                                            // Branch values are multiplied by the rate only. The
                                            // tax factor is added after the branch, and only when
                                            // the tax rate is non-zero.
                                            mjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strjs_opvalueleft)) * mfl, 2);
                                            mscjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strscjs_opvalueleft)) * mfl, 2);
                                            mnbjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strnbjs_opvalueleft)) * mfl, 2);
                                            if (Common.isygz == "1")
                                            {
                                                // Taxed branch values use the fshs/fnhs expressions
                                                // times the rate only.
                                                mshsscjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strshssjs_opvalueleft)) * mfl, 2);
                                                mshsnbjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strshsnbjs_opvalueleft)) * mfl, 2);
                                            }
                                        }
                                        else
                                        {
                                            // Else branch: the same five evaluations on the
                                            // right-hand expressions.
                                            mjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strjs_opvalueright)) * mfl, 2);
                                            mscjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strscjs_opvalueright)) * mfl, 2);
                                            mnbjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strnbjs_opvalueright)) * mfl, 2);
                                            if (Common.isygz == "1")
                                            {
                                                mshsscjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strshssjs_opvalueright)) * mfl, 2);
                                                mshsnbjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strshsnbjs_opvalueright)) * mfl, 2);
                                            }
                                        }
                                    }
                                    else if (gszylb[0].Contains("<"))
                                    {
                                        // Reached for "<" and "<=" conditions that contain no '>'.
                                        if (m_blnIifHolds(gszylb[0], mnbjsopvalueleft, mfl1opvalueright))
                                        {
                                            mjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strjs_opvalueleft)) * mfl, 2);
                                            mscjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strscjs_opvalueleft)) * mfl, 2);
                                            mnbjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strnbjs_opvalueleft)) * mfl, 2);
                                            if (Common.isygz == "1")
                                            {
                                                mshsscjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strshssjs_opvalueleft)) * mfl, 2);
                                                mshsnbjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strshsnbjs_opvalueleft)) * mfl, 2);
                                            }
                                        }
                                        else
                                        {
                                            mjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strjs_opvalueright)) * mfl, 2);
                                            mscjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strscjs_opvalueright)) * mfl, 2);
                                            mnbjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strnbjs_opvalueright)) * mfl, 2);
                                            if (Common.isygz == "1")
                                            {
                                                mshsscjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strshssjs_opvalueright)) * mfl, 2);
                                                mshsnbjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strshsnbjs_opvalueright)) * mfl, 2);
                                            }
                                        }
                                    }
                                    else if (gszylb[0].Contains("="))
                                    {
                                        // Reached only for conditions with '=' and neither '>' nor
                                        // '<', such as "a=100" or "a!=100".
                                        if (m_blnIifHolds(gszylb[0], mnbjsopvalueleft, mfl1opvalueright))
                                        {
                                            mjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strjs_opvalueleft)) * mfl, 2);
                                            mscjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strscjs_opvalueleft)) * mfl, 2);
                                            mnbjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strnbjs_opvalueleft)) * mfl, 2);
                                            if (Common.isygz == "1")
                                            {
                                                mshsscjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strshssjs_opvalueleft)) * mfl, 2);
                                                mshsnbjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strshsnbjs_opvalueleft)) * mfl, 2);
                                            }
                                        }
                                        else
                                        {
                                            mjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strjs_opvalueright)) * mfl, 2);
                                            mscjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strscjs_opvalueright)) * mfl, 2);
                                            mnbjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strnbjs_opvalueright)) * mfl, 2);
                                            if (Common.isygz == "1")
                                            {
                                                mshsscjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strshssjs_opvalueright)) * mfl, 2);
                                                mshsnbjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strshsnbjs_opvalueright)) * mfl, 2);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Working strings for the renamed expressions of a plain formula.
                                string strshsscjsq = "";
                                string strshsnbjsq = "";
                                string strshs = "", strhs = "";
                                // A plain formula that refers to rows by f-number is evaluated
                                // several times with renamed references; one without such
                                // references gives the same value for every column.
                                if (strqfjsjsbb.Contains("f1") || strqfjsjsbb.Contains("f2") || strqfjsjsbb.Contains("f3") || strqfjsjsbb.Contains("f4") || strqfjsjsbb.Contains("f5") || strqfjsjsbb.Contains("f6") || strqfjsjsbb.Contains("f7") || strqfjsjsbb.Contains("f8") || strqfjsjsbb.Contains("f9") || strqfjsjsbb.Contains("f10") || strqfjsjsbb.Contains("f11") || strqfjsjsbb.Contains("f12") || strqfjsjsbb.Contains("f13") || strqfjsjsbb.Contains("f14") || strqfjsjsbb.Contains("f15") || strqfjsjsbb.Contains("f16") || strqfjsjsbb.Contains("f17") || strqfjsjsbb.Contains("f18") || strqfjsjsbb.Contains("f19") || strqfjsjsbb.Contains("f20") || strqfjsjsbb.Contains("f21") || strqfjsjsbb.Contains("f22") || strqfjsjsbb.Contains("f23") || strqfjsjsbb.Contains("f24") || strqfjsjsbb.Contains("f25") || strqfjsjsbb.Contains("f26") || strqfjsjsbb.Contains("f27") || strqfjsjsbb.Contains("f28") || strqfjsjsbb.Contains("f29") || strqfjsjsbb.Contains("f30") || strqfjsjsbb.Contains("f31") || strqfjsjsbb.Contains("f32") || strqfjsjsbb.Contains("f33") || strqfjsjsbb.Contains("f34") || strqfjsjsbb.Contains("f35") || strqfjsjsbb.Contains("f36") || strqfjsjsbb.Contains("f37") || strqfjsjsbb.Contains("f38") || strqfjsjsbb.Contains("f39") || strqfjsjsbb.Contains("f40"))
                                {
                                    // je uses the formula as written: "f3+f5" with rate 0.1, and
                                    // f3 and f5 worth 100 and 200, gives 30.00.
                                    mjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strqfjsjsbb)) * mfl, 2);
                                    // "f3+f5" becomes "fs3+fs5" for scje.
                                    strshs = strqfjsjsbb.Replace("f40", "fs40").Replace("f39", "fs39").Replace("f38", "fs38").Replace("f37", "fs37").Replace("f36", "fs36").Replace("f35", "fs35").Replace("f34", "fs34").Replace("f33", "fs33").Replace("f32", "fs32").Replace("f31", "fs31").Replace("f30", "fs30").Replace("f29", "fs29").Replace("f28", "fs28").Replace("f27", "fs27").Replace("f26", "fs26").Replace("f25", "fs25").Replace("f24", "fs24").Replace("f23", "fs23").Replace("f22", "fs22").Replace("f21", "fs21").Replace("f20", "fs20").Replace("f19", "fs19").Replace("f18", "fs18").Replace("f17", "fs17").Replace("f16", "fs16").Replace("f15", "fs15").Replace("f14", "fs14").Replace("f13", "fs13").Replace("f12", "fs12").Replace("f11", "fs11").Replace("f10", "fs10").Replace("f9", "fs9").Replace("f8", "fs8").Replace("f7", "fs7").Replace("f6", "fs6").Replace("f5", "fs5").Replace("f4", "fs4").Replace("f3", "fs3").Replace("f2", "fs2").Replace("f1", "fs1");
                                    // The s-variant value times the rate, rounded to 2 places.
                                    mscjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strshs)) * mfl, 2);
                                    // "fn3+fn5" for nbje.
                                    strhs = strqfjsjsbb.Replace("f40", "fn40").Replace("f39", "fn39").Replace("f38", "fn38").Replace("f37", "fn37").Replace("f36", "fn36").Replace("f35", "fn35").Replace("f34", "fn34").Replace("f33", "fn33").Replace("f32", "fn32").Replace("f31", "fn31").Replace("f30", "fn30").Replace("f29", "fn29").Replace("f28", "fn28").Replace("f27", "fn27").Replace("f26", "fn26").Replace("f25", "fn25").Replace("f24", "fn24").Replace("f23", "fn23").Replace("f22", "fn22").Replace("f21", "fn21").Replace("f20", "fn20").Replace("f19", "fn19").Replace("f18", "fn18").Replace("f17", "fn17").Replace("f16", "fn16").Replace("f15", "fn15").Replace("f14", "fn14").Replace("f13", "fn13").Replace("f12", "fn12").Replace("f11", "fn11").Replace("f10", "fn10").Replace("f9", "fn9").Replace("f8", "fn8").Replace("f7", "fn7").Replace("f6", "fn6").Replace("f5", "fn5").Replace("f4", "fn4").Replace("f3", "fn3").Replace("f2", "fn2").Replace("f1", "fn1");
                                    mnbjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strhs)) * mfl, 2);
                                    if (Common.isygz == "1")
                                    {
                                        // Rows coded LR, GF or CWF copy je into the other four
                                        // amounts instead of evaluating renamed formulas. The
                                        // comparison is on the code as stored, not lower-cased.
                                        if (strjsgs == "LR" || strjsgs == "GF" || strjsgs == "CWF")
                                        {
                                            // These assignments overwrite the scje and nbje values
                                            // just evaluated from the fs/fn references.
                                            mscjs = mjs;
                                            mnbjs = mjs;
                                            mshsscjs = mjs;
                                            mshsnbjs = mjs;
                                        }
                                        else
                                        {
                                            // Taxed expressions use fshs/fnhs references and are
                                            // multiplied by 1 plus the tax rate.
                                            strshsscjsq = strqfjsjsbb.Replace("f40", "fshs40").Replace("f39", "fshs39").Replace("f38", "fshs38").Replace("f37", "fshs37").Replace("f36", "fshs36").Replace("f35", "fshs35").Replace("f34", "fshs34").Replace("f33", "fshs33").Replace("f32", "fshs32").Replace("f31", "fshs31").Replace("f30", "fshs30").Replace("f29", "fshs29").Replace("f28", "fshs28").Replace("f27", "fshs27").Replace("f26", "fshs26").Replace("f25", "fshs25").Replace("f24", "fshs24").Replace("f23", "fshs23").Replace("f22", "fshs22").Replace("f21", "fshs21").Replace("f20", "fshs20").Replace("f19", "fshs19").Replace("f18", "fshs18").Replace("f17", "fshs17").Replace("f16", "fshs16").Replace("f15", "fshs15").Replace("f14", "fshs14").Replace("f13", "fshs13").Replace("f12", "fshs12").Replace("f11", "fshs11").Replace("f10", "fshs10").Replace("f9", "fshs9").Replace("f8", "fshs8").Replace("f7", "fshs7").Replace("f6", "fshs6").Replace("f5", "fshs5").Replace("f4", "fshs4").Replace("f3", "fshs3").Replace("f2", "fshs2").Replace("f1", "fshs1");
                                            // fshs references worth 300 in total, with rate 0.1
                                            // and tax 0.09, give 32.70.
                                            mshsscjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strshsscjsq)) * mfl * (1 + mshssclx), 2);
                                            strshsnbjsq = strqfjsjsbb.Replace("f40", "fnhs40").Replace("f39", "fnhs39").Replace("f38", "fnhs38").Replace("f37", "fnhs37").Replace("f36", "fnhs36").Replace("f35", "fnhs35").Replace("f34", "fnhs34").Replace("f33", "fnhs33").Replace("f32", "fnhs32").Replace("f31", "fnhs31").Replace("f30", "fnhs30").Replace("f29", "fnhs29").Replace("f28", "fnhs28").Replace("f27", "fnhs27").Replace("f26", "fnhs26").Replace("f25", "fnhs25").Replace("f24", "fnhs24").Replace("f23", "fnhs23").Replace("f22", "fnhs22").Replace("f21", "fnhs21").Replace("f20", "fnhs20").Replace("f19", "fnhs19").Replace("f18", "fnhs18").Replace("f17", "fnhs17").Replace("f16", "fnhs16").Replace("f15", "fnhs15").Replace("f14", "fnhs14").Replace("f13", "fnhs13").Replace("f12", "fnhs12").Replace("f11", "fnhs11").Replace("f10", "fnhs10").Replace("f9", "fnhs9").Replace("f8", "fnhs8").Replace("f7", "fnhs7").Replace("f6", "fnhs6").Replace("f5", "fnhs5").Replace("f4", "fnhs4").Replace("f3", "fnhs3").Replace("f2", "fnhs2").Replace("f1", "fnhs1");
                                            mshsnbjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strshsnbjsq)) * mfl * (1 + mshssclx), 2);
                                        }
                                    }
                                }
                                else
                                {
                                    // With no row references there is a single evaluation, and
                                    // scje, nbje and the taxed amounts all equal je.
                                    mjs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strqfjsjsbb)) * mfl, 2);
                                    mscjs = mjs;
                                    mnbjs = mjs;
                                    if (Common.isygz == "1")
                                    {
                                        // Taxed amounts follow je too; with a non-zero tax rate
                                        // they are replaced below by scje/nbje times 1 plus the
                                        // rate.
                                        mshsscjs = mjs;
                                        mshsnbjs = mjs;
                                    }
                                }
                            }
                            // Shared write-out for the iif and plain formula paths.
                            dr["je"] = mjs;
                            dr["scje"] = mscjs;
                            dr["nbje"] = mnbjs;
                            if (Common.isygz == "1")
                            {
                                // With a non-zero tax rate, the taxed columns are recomputed from
                                // scje/nbje and replace any taxed value evaluated above: scje 100
                                // at 0.09 gives schs 109.00. Only a zero rate keeps the separately
                                // evaluated values.
                                if (mshssclx != 0)
                                {
                                    dr["schs"] = Math.Round(mscjs * (1 + mshssclx), 2);
                                    dr["nbhs"] = Math.Round(mnbjs * (1 + mshssclx), 2);
                                }
                                else
                                {
                                    dr["schs"] = mshsscjs;
                                    dr["nbhs"] = mshsnbjs;
                                }
                            }
                        }
                    }
                    else//没有计算公式
                    {
                        // The sums start from 0; mshsscjs and mshsnbjs already start at 0 from
                        // their declarations.
                        mjs = 0;
                        mscjs = 0;
                        mnbjs = 0;

                        //一级合计
                        if (dr["ishj"].ToString() == "1")
                        {

                            // A total row (ishj "1") sums the rows of its own table whose layerid
                            // has the same length, a smaller numeric value and the same fyid, so
                            // "003" sums "001" and "002". It reads whatever amounts those rows
                            // hold at this moment.
                            foreach (DataRow drk in dr.Table.Rows)
                            {
                                // Length is compared as text and order as an integer, so layerid
                                // must be numeric text; the equal-length test keeps rows of other
                                // levels out.
                                if (drk["layerid"].ToString().Length == dr["layerid"].ToString().Length && Convert.ToInt32(drk["layerid"]) < Convert.ToInt32(dr["layerid"]) && drk["fyid"].ToString() == dr["fyid"].ToString())
                                {

                                    mjs = mjs + Convert.ToDecimal(drk["je"]);
                                    mscjs = mscjs + Convert.ToDecimal(drk["scje"]);
                                    mnbjs = mnbjs + Convert.ToDecimal(drk["nbje"]);
                                    if (Common.isygz == "1")
                                    {
                                        // Taxed sums are only collected in isygz mode, matching
                                        // the columns written below.
                                        mshsscjs += Convert.ToDecimal(drk["schs"]);
                                        mshsnbjs += Convert.ToDecimal(drk["nbhs"]);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Other rows without a formula sum their direct children from dtChild:
                            // layerids that start with this row's layerid and are exactly 3
                            // characters longer. So "001" takes "001001" and "001002" but not
                            // "001001001".
                            foreach (DataRow dr_hsv in dtChild.Rows)
                            {
                                if (dr_hsv["layerid"].ToString().Length > dr["layerid"].ToString().Length && dr_hsv["layerid"].ToString().StartsWith(dr["layerid"].ToString()) && dr_hsv["layerid"].ToString().Length == (dr["layerid"].ToString().Length) + 3)
                                {
                                    mjs = mjs + Convert.ToDecimal(dr_hsv["je"]);
                                    mscjs = mscjs + Convert.ToDecimal(dr_hsv["scje"]);
                                    mnbjs = mnbjs + Convert.ToDecimal(dr_hsv["nbje"]);
                                    if (Common.isygz == "1")
                                    {
                                        mshsscjs += Convert.ToDecimal(dr_hsv["schs"]);
                                        mshsnbjs += Convert.ToDecimal(dr_hsv["nbhs"]);
                                    }
                                }
                            }
                        }
                        // Summed amounts are written without further rounding.
                        dr["je"] = mjs;
                        dr["scje"] = mscjs;
                        dr["nbje"] = mnbjs;
                        if (Common.isygz == "1")
                        {
                            // The same tax rule applies as for formulas: a non-zero rate rebuilds
                            // schs/nbhs from the summed scje/nbje, and a zero rate keeps the
                            // summed taxed amounts.
                            if (mshssclx != 0)
                            {
                                dr["schs"] = Math.Round(mscjs * (1 + mshssclx), 2);
                                dr["nbhs"] = Math.Round(mnbjs * (1 + mshssclx), 2);
                            }
                            else
                            {
                                dr["schs"] = mshsscjs;
                                dr["nbhs"] = mshsnbjs;
                            }
                        }
                    }
                    // A row with a code is also registered under that code, so other formulas can
                    // name it directly.
                    if (strjsgs.Length > 0)
                    {

                        // Values are passed as text from the row cells, so they carry whatever the
                        // row now holds, including amounts written by any branch above.
                        computetjbjs.bl_edit(strjsgs, dr["je"].ToString());//把计算公式的运算的值添加当计算公式的编号上去供其他公式调用
                        // scje is registered as "s" plus the code and nbje as "n" plus the code,
                        // the same prefixes the bracket form adds to names.
                        computetjbjs.bl_edit("s" + strjsgs, dr["scje"].ToString());//商城
                        computetjbjs.bl_edit("n" + strjsgs, dr["nbje"].ToString());
                        if (Common.isygz == "1")
                        {
                            // Taxed values are registered with the "shs" and "nhs" prefixes, and
                            // only in isygz mode.
                            computetjbjs.bl_edit("shs" + strjsgs, dr["schs"].ToString());
                            computetjbjs.bl_edit("nhs" + strjsgs, dr["nbhs"].ToString());
                        }
                    }
                    // Every row is registered by "f" plus its sortid; these are the names the f1
                    // to f40 renaming above points at. For sortid 3 the names are f3, fs3 and fn3,
                    // plus fshs3 and fnhs3 in isygz mode.
                    computetjbjs.bl_edit("f" + dr["sortid"].ToString(), dr["je"].ToString());//把计算公式的运算的值添加当计算公式的编号上去供其他公式调用
                    // The fs and fn names match the renamed references built from f-numbers above,
                    // so a later formula naming "fs3" reads this row's scje if its sortid is 3.
                    computetjbjs.bl_edit("fs" + dr["sortid"].ToString(), dr["scje"].ToString());//商城
                    computetjbjs.bl_edit("fn" + dr["sortid"].ToString(), dr["nbje"].ToString());
                    if (Common.isygz == "1")
                    {
                        // fshs/fnhs names are only set in isygz mode, and formulas renamed to
                        // these names are only evaluated in that mode.
                        computetjbjs.bl_edit("fshs" + dr["sortid"].ToString(), dr["schs"].ToString());
                        computetjbjs.bl_edit("fnhs" + dr["sortid"].ToString(), dr["nbhs"].ToString());
                    }
                }
            
            catch (Exception er)
            {
                // Outside a debugger the exception is swallowed with no message, so the row may be
                // left partly computed and unregistered.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    // The stack trace is shown as the box text, with the exception message as its
                    // caption.
                    MessageBox.Show(er.StackTrace, er.Message);
                }
            }

        



        }
        }
	

    
      



}
