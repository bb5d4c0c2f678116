/*
 * Computes the amount columns of one fee row in a DataTable and then passes those amounts to the
 * computetjbjs evaluator under names derived from the row. A row with a formula in qfjs has that
 * formula rewritten into up to five variants (plain, s, n, hs and nhs forms of each variable),
 * each evaluated through GetJsblz, scaled by the row's percentage and rounded to two places. A row
 * without a formula instead sums either earlier sibling rows or its direct child rows. The schs
 * and nbhs columns are computed only when Common.isygz is "1". The summing branch reads amounts
 * already stored on other rows, so those rows must be processed first.
 */
using System;
using System.Collections.Generic;
using LibComputeTJB;
using NCalc;
using System.Data;
using log4net;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace NorlaLin
{
    public partial class ComputeTJB
    {
        /// <summary>
        /// Fills je, scje and nbje on dr, plus schs and nbhs when Common.isygz is "1", and then
        /// passes those values to computetjbjs.bl_edit. There are four routes: a formula with
        /// [field] markers, a formula starting with iif, any other formula, and an empty formula
        /// that sums other rows. dtChild is read only by the empty-formula route when ishj is not
        /// "1". dcmDehj is read only by the xxgcf check that follows a non-bracket formula.
        /// </summary>
        private void m_mthAddFyblsLastRow(string strcz, DataRow dr, DataTable dtChild, decimal dcmDehj)
        {
            // Every step inside this block writes to dr or to computetjbjs as soon as its value is
            // known. A failure partway through therefore leaves the earlier writes in place.
            try
            {
                string qfjs = "";
                // All five amounts start at 0, and every formula route ends by writing them to dr.
                // A path that assigns none of them, such as an iif formula that does not split
                // into three parts, stores 0 in the amount columns.
                decimal decJe = 0;
                decimal decScje = 0;
                decimal decNbje = 0;
                decimal decSchs = 0;
                decimal decNbhs = 0;
                // decFl is the multiplier applied to every formula result. It is set once below
                // and is not changed afterwards.
                decimal decFl = 0;
                // decScsl is applied only to the hs amounts, as a factor of (1 + decScsl). It
                // stays 0 unless Common.isygz is "1".
                decimal decScsl = 0;
                // m_strField holds the name inside one pair of square brackets. m_strfunc holds
                // the formula that later variants and the xxgcf check are built from.
                string m_strField = "";
                string m_strfunc = "";
                string m_strCode = "";
                // The formula is lowercased once here, so the bracket, iif, fN and dehj matching
                // below works on lowercase text. Field names handed to GetJsblz are lowercase too.
                // A DBNull qfjs cell gives an empty string and sends the row to the summing branch
                // at the end.
                qfjs = dr["qfjs"].ToString().ToLower();
                // This is a string comparison, so fl1 is chosen only when the evaluator returns
                // exactly the text "1.00". Any other text, including "1" or "1.0", falls back to
                // the fl column.
                if (computetjbjs.GetJsblz("usefl1") == "1.00")
                {
                    // The column holds a percentage: fl1 = 95 gives decFl = 0.95. An empty or
                    // DBNull cell gives 1, so the amount is left unscaled. A value of 0 gives 0
                    // and zeroes every amount computed from a formula. Non-numeric text makes
                    // Convert.ToDecimal throw.
                    decFl = dr["fl1"].ToString().Length == 0 ? 1 : Convert.ToDecimal(dr["fl1"]) / new Decimal(100);
                }
                else
                {
                    // Same rule as for fl1: the cell is divided by 100, and an empty or DBNull
                    // cell means a factor of 1.
                    decFl = dr["fl"].ToString().Length == 0 ? 1 : Convert.ToDecimal(dr["fl"]) / new Decimal(100);
                }
                if (Common.isygz == "1")
                {
                    // scsl is also a percentage, but an empty cell gives 0 instead of 1. For
                    // example, scsl = 9 gives 0.09, which multiplies the hs amounts by 1.09. When
                    // Common.isygz is not "1" the column is not read and decScsl stays 0.
                    decScsl = dr["scsl"].ToString().Length == 0 ? 0 : Convert.ToDecimal(dr["scsl"]) / new Decimal(100);
                }
                // The code keeps its stored case. The LR, GF and CWF test below compares it
                // exactly, the xxgcf test lowercases it, and bl_edit receives it as typed.
                m_strCode = dr["code"].ToString();
                // An empty formula skips all formula work and goes to the summing branch near the
                // end. The bl_edit calls after that branch still run for every row.
                if (qfjs.Length > 0)
                {
                    // A formula takes the bracket route only if it contains both a [ and a ].
                    // Bracket formulas write their columns directly, so they skip the scsl
                    // recomputation and the xxgcf check that follow the other formula routes.
                    if (qfjs.Contains("[") && qfjs.Contains("]"))
                    {
                        // The returned count is used as the number of [field] markers to extract.
                        // Exactly one marker takes the simple path just below; any other count
                        // takes the loop-based path.
                        int num = ComputeTJBFB.m_intContainCount(qfjs, "[", true);
                        if (num == 1)
                        {
                            // Takes the text between the first [ and the first ]. For "[rgf]*0.5"
                            // the field is "rgf", and the next step leaves the stripped formula
                            // "rgf*0.5", which is evaluated for je.
                            m_strField = qfjs.Substring(qfjs.IndexOf('[') + 1, qfjs.IndexOf(']') - (qfjs.IndexOf('[') + 1));
                            qfjs = qfjs.Replace("[", "").Replace("]", "");
                            // The bracket-free formula is kept in m_strfunc. Each following
                            // variant is built from it, not from the previous variant.
                            m_strfunc = qfjs;

                            // Each amount is the evaluated value times decFl, rounded to two
                            // places with Math.Round's default to-even rule. A value of 1234.567
                            // with decFl 0.95 gives 1172.83865, stored as 1172.84. An exact
                            // midpoint such as 0.125 becomes 0.12.
                            decJe = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(qfjs)) * decFl, 2);
                            dr["je"] = decJe;
                            // String.Replace prefixes every occurrence of the field text in the
                            // stripped formula. So "rgf*0.5" becomes "srgf*0.5" for scje and, two
                            // steps later, "nrgf*0.5" for nbje.
                            qfjs = m_strfunc.Replace(m_strField, "s" + m_strField);

                            decScje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(qfjs)) * decFl, 2);
                            dr["scje"] = decScje;
                            qfjs = m_strfunc.Replace(m_strField, "n" + m_strField);

                            // dr is updated right after each evaluation. If a later variant fails
                            // to evaluate, the columns already assigned keep their new values.
                            decNbje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(qfjs)) * decFl, 2);
                            dr["nbje"] = decNbje;
                            if (Common.isygz == "1")
                            {
                                // The hs variants append a suffix instead of a prefix: "rgfhs*0.5"
                                // for schs and "nrgfhs*0.5" for nbhs.
                                qfjs = m_strfunc.Replace(m_strField, m_strField + "hs");
                                // decFl and the scsl factor are both applied before the single
                                // rounding step. A raw value of 200 with decFl 1 and decScsl 0.09
                                // gives 218.00.
                                decSchs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(qfjs)) * decFl * (1 + decScsl), 2);
                                dr["schs"] = decSchs;
                                qfjs = m_strfunc.Replace(m_strField, "n" + m_strField + "hs");
                                decNbhs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(qfjs)) * decFl * (1 + decScsl), 2);
                                dr["nbhs"] = decNbhs;
                            }

                        }
                        else//超晗多 变量替换
                        {
                            // With several markers, every field name is collected first. Then the
                            // untouched formula is rewritten once per variant by replacing each
                            // whole "[name]" token, so the brackets bound exactly which text
                            // receives a prefix or suffix.
                            string[] arrField = new string[num];
                            string newqfjs = qfjs;
                            for (int i = 0; i < num; i++)
                            {
                                // Each pass takes the first remaining [name], deletes that token,
                                // and then drops the first character of what remains. For
                                // "[a]+[b]*2": pass one records "a", leaving "+[b]*2" and then
                                // "[b]*2". Pass two records "b", leaving "*2" and then "2".
                                m_strField = newqfjs.Substring(newqfjs.IndexOf('[') + 1, newqfjs.IndexOf(']') - (newqfjs.IndexOf('[') + 1));
                                arrField[i] = m_strField;
                                newqfjs = newqfjs.Remove(newqfjs.IndexOf("[" + m_strField + "]"), m_strField.Length + 2);
                                // The length check avoids calling Substring(1, -1) on an empty
                                // string, which would throw, once the last token has been removed
                                // from the end of the text.
                                if (newqfjs.Length > 0)
                                {
                                    newqfjs = newqfjs.Substring(1, newqfjs.Length - 1);
                                }
                            }
                            // Each variant restarts from the original qfjs, which still has its
                            // brackets. For "[a]+[b]*2" the five variants are "a+b*2", "sa+sb*2",
                            // "na+nb*2", "ahs+bhs*2" and "nahs+nbhs*2".
                            newqfjs = qfjs;
                            for (int i = 0; i < num; i++)
                            {
                                newqfjs = newqfjs.Replace("[" + arrField[i] + "]", arrField[i]);
                            }
                            // Same scaling and rounding as in the single-field path. Each result
                            // goes into dr at once, before the next variant is built.
                            decJe = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(newqfjs)) * decFl, 2);
                            dr["je"] = decJe;
                            newqfjs = qfjs;
                            for (int i = 0; i < num; i++)
                            {
                                newqfjs = newqfjs.Replace("[" + arrField[i] + "]", "s" + arrField[i]);
                            }
                            decScje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(newqfjs)) * decFl, 2);
                            dr["scje"] = decScje;
                            newqfjs = qfjs;
                            for (int i = 0; i < num; i++)
                            {
                                newqfjs = newqfjs.Replace("[" + arrField[i] + "]", "n" + arrField[i]);
                            }
                            decNbje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(newqfjs)) * decFl, 2);
                            dr["nbje"] = decNbje;
                            // The hs variants are built and evaluated only when Common.isygz is
                            // "1". Otherwise this path leaves the schs and nbhs cells of dr
                            // untouched.
                            if (Common.isygz == "1")
                            {
                                newqfjs = qfjs;
                                for (int i = 0; i < num; i++)
                                {
                                    newqfjs = newqfjs.Replace("[" + arrField[i] + "]", arrField[i] + "hs");
                                }
                                // As in the single-field path, decFl and (1 + decScsl) are applied
                                // to the raw value before rounding to two places.
                                decSchs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(newqfjs)) * decFl * (1 + decScsl), 2);
                                dr["schs"] = decSchs;
                                newqfjs = qfjs;
                                for (int i = 0; i < num; i++)
                                {
                                    newqfjs = newqfjs.Replace("[" + arrField[i] + "]", "n" + arrField[i] + "hs");
                                }
                                decNbhs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(newqfjs)) * decFl * (1 + decScsl), 2);
                                dr["nbhs"] = decNbhs;
                            }
                        }
                    }
                    else
                    {
                        // m_strfunc keeps the complete lowercased formula for the xxgcf check
                        // after the amounts are written. For iif formulas, qfjs itself is later
                        // reassigned to the chosen branch.
                        m_strfunc = qfjs;
                        // A formula starting with iif is parsed by hand instead of being evaluated
                        // whole. The condition's left side is evaluated, one branch is chosen, and
                        // only that branch is evaluated for the amount columns.
                        if (qfjs.ToLower().StartsWith("iif"))
                        {
                            string m_strsfqfjs = "";
                            string m_strnbqfjs = "";
                            string m_strshs = "";
                            string m_strnhs = "";
                            // The test is true whenever an f is followed directly by a digit from
                            // 1 to 9. The names f10 to f40 also contain one of f1 to f4, so the
                            // longer checks add no new cases.
                            if (qfjs.Contains("f1") || qfjs.Contains("f2") || qfjs.Contains("f3") || qfjs.Contains("f4") ||
                                qfjs.Contains("f5") || qfjs.Contains("f6") || qfjs.Contains("f7") || qfjs.Contains("f8") ||
                                qfjs.Contains("f9") || qfjs.Contains("f10") || qfjs.Contains("f11") || qfjs.Contains("f12") ||
                                qfjs.Contains("f13") || qfjs.Contains("f14") || qfjs.Contains("f15") || qfjs.Contains("f16") ||
                                qfjs.Contains("f17") || qfjs.Contains("f18") || qfjs.Contains("f19") || qfjs.Contains("f20") ||
                                qfjs.Contains("f21") || qfjs.Contains("f22") || qfjs.Contains("f23") || qfjs.Contains("f24") ||
                                qfjs.Contains("f25") || qfjs.Contains("f26") || qfjs.Contains("f27") || qfjs.Contains("f28") ||
                                qfjs.Contains("f29") || qfjs.Contains("f30") || qfjs.Contains("f31") || qfjs.Contains("f32") ||
                                qfjs.Contains("f33") || qfjs.Contains("f34") || qfjs.Contains("f35") || qfjs.Contains("f36") ||
                                qfjs.Contains("f37") || qfjs.Contains("f38") || qfjs.Contains("f39") || qfjs.Contains("f40"))
                            {
                                // Each fN token gets an s inserted after the f, so
                                // "iif(f3>1000,f3*0.02,0)" becomes "iif(fs3>1000,fs3*0.02,0)". A
                                // rewritten token no longer has a digit right after its f, so no
                                // later call in the chain rewrites it again. For example, "f12"
                                // becomes "fs12", not "fs1s2".
                                m_strsfqfjs = qfjs.Replace("f40", "fs40").Replace("f39", "fs39").Replace("f38", "fs38").Replace("f37", "fs37").Replace("f36", "fs36")
                                    .Replace("f35", "fs35").Replace("f34", "fs34").Replace("f33", "fs33").Replace("f32", "fs32").Replace("f31", "fs31")
                                    .Replace("f30", "fs30").Replace("f29", "fs29").Replace("f28", "fs28").Replace("f27", "fs27").Replace("f26", "fs26")
                                    .Replace("f25", "fs25").Replace("f24", "fs24").Replace("f23", "fs23").Replace("f22", "fs22").Replace("f21", "fs21")
                                    .Replace("f20", "fs20").Replace("f19", "fs19").Replace("f18", "fs18").Replace("f17", "fs17").Replace("f16", "fs16")
                                    .Replace("f15", "fs15").Replace("f14", "fs14").Replace("f13", "fs13").Replace("f12", "fs12").Replace("f11", "fs11")
                                    .Replace("f10", "fs10").Replace("f9", "fs9").Replace("f8", "fs8").Replace("f7", "fs7").Replace("f6", "fs6")
                                    .Replace("f5", "fs5").Replace("f4", "fs4").Replace("f3", "fs3").Replace("f2", "fs2").Replace("f1", "fs1");
                                // The same rewrite with n produces fnN names, for example f3
                                // becoming fn3. Text with no f-digit pair passes through
                                // unchanged.
                                m_strnbqfjs = qfjs.Replace("f40", "fn40").Replace("f39", "fn39").Replace("f38", "fn38").Replace("f37", "fn37").Replace("f36", "fn36")
                                    .Replace("f35", "fn35").Replace("f34", "fn34").Replace("f33", "fn33").Replace("f32", "fn32").Replace("f31", "fn31")
                                    .Replace("f30", "fn30").Replace("f29", "fn29").Replace("f28", "fn28").Replace("f27", "fn27").Replace("f26", "fn26")
                                    .Replace("f25", "fn25").Replace("f24", "fn24").Replace("f23", "fn23").Replace("f22", "fn22").Replace("f21", "fn21")
                                    .Replace("f20", "fn20").Replace("f19", "fn19").Replace("f18", "fn18").Replace("f17", "fn17").Replace("f16", "fn16")
                                    .Replace("f15", "fn15").Replace("f14", "fn14").Replace("f13", "fn13").Replace("f12", "fn12").Replace("f11", "fn11")
                                    .Replace("f10", "fn10").Replace("f9", "fn9").Replace("f8", "fn8").Replace("f7", "fn7").Replace("f6", "fn6")
                                    .Replace("f5", "fn5").Replace("f4", "fn4").Replace("f3", "fn3").Replace("f2", "fn2").Replace("f1", "fn1");
                                if (Common.isygz == "1")
                                {
                                    // The hs forms insert shs or nhs after the f, so f3 becomes
                                    // fshs3 or fnhs3. These are the same name patterns passed to
                                    // bl_edit at the end of the method.
                                    m_strshs = qfjs.Replace("f40", "fshs40").Replace("f39", "fshs39").Replace("f38", "fshs38").Replace("f37", "fshs37").Replace("f36", "fshs36")
                                    .Replace("f35", "fshs35").Replace("f34", "fshs34").Replace("f33", "fshs33").Replace("f32", "fshs32").Replace("f31", "fshs31")
                                    .Replace("f30", "fshs30").Replace("f29", "fshs29").Replace("f28", "fshs28").Replace("f27", "fshs27").Replace("f26", "fshs26")
                                    .Replace("f25", "fshs25").Replace("f24", "fshs24").Replace("f23", "fshs23").Replace("f22", "fshs22").Replace("f21", "fshs21")
                                    .Replace("f20", "fshs20").Replace("f19", "fshs19").Replace("f18", "fshs18").Replace("f17", "fshs17").Replace("f16", "fshs16")
                                    .Replace("f15", "fshs15").Replace("f14", "fshs14").Replace("f13", "fshs13").Replace("f12", "fshs12").Replace("f11", "fshs11")
                                    .Replace("f10", "fshs10").Replace("f9", "fshs9").Replace("f8", "fshs8").Replace("f7", "fshs7").Replace("f6", "fshs6")
                                    .Replace("f5", "fshs5").Replace("f4", "fshs4").Replace("f3", "fshs3").Replace("f2", "fshs2").Replace("f1", "fshs1");
                                    m_strnhs = qfjs.Replace("f40", "fnhs40").Replace("f39", "fnhs39").Replace("f38", "fnhs38").Replace("f37", "fnhs37").Replace("f36", "fnhs36")
                                    .Replace("f35", "fnhs35").Replace("f34", "fnhs34").Replace("f33", "fnhs33").Replace("f32", "fnhs32").Replace("f31", "fnhs31")
                                    .Replace("f30", "fnhs30").Replace("f29", "fnhs29").Replace("f28", "fnhs28").Replace("f27", "fnhs27").Replace("f26", "fnhs26")
                                    .Replace("f25", "fnhs25").Replace("f24", "fnhs24").Replace("f23", "fnhs23").Replace("f22", "fnhs22").Replace("f21", "fnhs21")
                                    .Replace("f20", "fnhs20").Replace("f19", "fnhs19").Replace("f18", "fnhs18").Replace("f17", "fnhs17").Replace("f16", "fnhs16")
                                    .Replace("f15", "fnhs15").Replace("f14", "fnhs14").Replace("f13", "fnhs13").Replace("f12", "fnhs12").Replace("f11", "fnhs11")
                                    .Replace("f10", "fnhs10").Replace("f9", "fnhs9").Replace("f8", "fnhs8").Replace("f7", "fnhs7").Replace("f6", "fnhs6")
                                    .Replace("f5", "fnhs5").Replace("f4", "fnhs4").Replace("f3", "fnhs3").Replace("f2", "fnhs2").Replace("f1", "fnhs1");
                                }
                            }
                            // d1 receives the evaluated left side of the condition and d2 the
                            // literal on its right. Both stay 0 if the condition contains no
                            // comparison character.
                            decimal d1 = 0;
                            decimal d2 = 0;
                            // The formula must split on commas into exactly three parts. For
                            // example, "iif(f3>1000,f3*0.02,f3*0.03)" gives "iif(f3>1000",
                            // "f3*0.02" and "f3*0.03)". A branch with its own comma, such as a
                            // function call, gives more parts, and then no amount is computed and
                            // all stay 0.
                            string[] arrqfjs2 = qfjs.Split(",".ToCharArray());
                            if (arrqfjs2.Length == 3)
                            {
                                // Removing four characters strips "iif(" and leaves the condition,
                                // here "f3>1000". The formula must therefore begin with exactly
                                // those four characters; "iif (" would leave "(f3>1000".
                                arrqfjs2[0] = arrqfjs2[0].Remove(0, 4);
                                // Only the one trailing ")" that closes the iif is removed. A
                                // branch that ends in its own closing bracket keeps that bracket.
                                if (arrqfjs2[2].EndsWith(")"))
                                {
                                    // In the example the last part "f3*0.03)" becomes "f3*0.03". A
                                    // last part that does not end in a bracket is used unchanged.
                                    arrqfjs2[2] = arrqfjs2[2].Substring(0, arrqfjs2[2].Length - 1);
                                }
                                string[] arr2 = null;
                                // The comparison character is found by testing >, then <, then =.
                                // A condition such as "f3<>0" contains > and is handled here, and
                                // the TrimEnd below removes its <. A condition with none of the
                                // three characters leaves every amount at 0.
                                if (arrqfjs2[0].Contains(">"))
                                {
                                    arr2 = arrqfjs2[0].Split(">".ToCharArray());
                                    // The left side is evaluated and rounded to two places before
                                    // it is compared; under the to-even rule, 999.995 becomes
                                    // 1000.00. For "f3>=1000" the split gives "f3" and "=1000",
                                    // and the two trims strip the leftover operator characters
                                    // from each side.
                                    d1 = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(arr2[0].TrimEnd("<>=!".ToCharArray()))), 2);
                                    // The right side is parsed as a number, not evaluated. A
                                    // variable name there, as in "f3>f4", makes Convert.ToDecimal
                                    // throw.
                                    d2 = Convert.ToDecimal(arr2[arr2.Length - 1].TrimStart("<>=!".ToCharArray()));
                                    // The decision is delegated to m_blnIifHolds, which receives
                                    // the whole condition text along with d1 and d2, because the
                                    // two numbers alone do not show which operator was written.
                                    // True selects the second part; false selects the third.
                                    if (m_blnIifHolds(arrqfjs2[0], d1, d2))
                                    {
                                        // je comes from evaluating the chosen branch exactly as
                                        // written, then scaling by decFl and rounding to two
                                        // places.
                                        decJe = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(arrqfjs2[1])) * decFl, 2);
                                        // qfjs now holds only the chosen branch. The fN test and
                                        // the rewrites below therefore look at that branch alone
                                        // and ignore the condition and the other branch.
                                        qfjs = arrqfjs2[1];
                                        if (qfjs.Contains("f1") || qfjs.Contains("f2") || qfjs.Contains("f3") || qfjs.Contains("f4") ||
                                        qfjs.Contains("f5") || qfjs.Contains("f6") || qfjs.Contains("f7") || qfjs.Contains("f8") ||
                                        qfjs.Contains("f9") || qfjs.Contains("f10") || qfjs.Contains("f11") || qfjs.Contains("f12") ||
                                        qfjs.Contains("f13") || qfjs.Contains("f14") || qfjs.Contains("f15") || qfjs.Contains("f16") ||
                                        qfjs.Contains("f17") || qfjs.Contains("f18") || qfjs.Contains("f19") || qfjs.Contains("f20") ||
                                        qfjs.Contains("f21") || qfjs.Contains("f22") || qfjs.Contains("f23") || qfjs.Contains("f24") ||
                                        qfjs.Contains("f25") || qfjs.Contains("f26") || qfjs.Contains("f27") || qfjs.Contains("f28") ||
                                        qfjs.Contains("f29") || qfjs.Contains("f30") || qfjs.Contains("f31") || qfjs.Contains("f32") ||
                                        qfjs.Contains("f33") || qfjs.Contains("f34") || qfjs.Contains("f35") || qfjs.Contains("f36") ||
                                        qfjs.Contains("f37") || qfjs.Contains("f38") || qfjs.Contains("f39") || qfjs.Contains("f40"))
                                        {
                                            // The fs form of the chosen branch feeds scje. For the
                                            // branch "f3*0.02" the text evaluated is "fs3*0.02".
                                            m_strsfqfjs = qfjs.Replace("f40", "fs40").Replace("f39", "fs39").Replace("f38", "fs38").Replace("f37", "fs37").Replace("f36", "fs36")
                                    .Replace("f35", "fs35").Replace("f34", "fs34").Replace("f33", "fs33").Replace("f32", "fs32").Replace("f31", "fs31")
                                    .Replace("f30", "fs30").Replace("f29", "fs29").Replace("f28", "fs28").Replace("f27", "fs27").Replace("f26", "fs26")
                                    .Replace("f25", "fs25").Replace("f24", "fs24").Replace("f23", "fs23").Replace("f22", "fs22").Replace("f21", "fs21")
                                    .Replace("f20", "fs20").Replace("f19", "fs19").Replace("f18", "fs18").Replace("f17", "fs17").Replace("f16", "fs16")
                                    .Replace("f15", "fs15").Replace("f14", "fs14").Replace("f13", "fs13").Replace("f12", "fs12").Replace("f11", "fs11")
                                    .Replace("f10", "fs10").Replace("f9", "fs9").Replace("f8", "fs8").Replace("f7", "fs7").Replace("f6", "fs6")
                                    .Replace("f5", "fs5").Replace("f4", "fs4").Replace("f3", "fs3").Replace("f2", "fs2").Replace("f1", "fs1");
                                            decScje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(m_strsfqfjs)) * decFl, 2);
                                            // The fn form feeds nbje; for the same branch it is
                                            // "fn3*0.02". Both scje and nbje use the same decFl as
                                            // je.
                                            m_strnbqfjs = qfjs.Replace("f40", "fn40").Replace("f39", "fn39").Replace("f38", "fn38").Replace("f37", "fn37").Replace("f36", "fn36")
                                    .Replace("f35", "fn35").Replace("f34", "fn34").Replace("f33", "fn33").Replace("f32", "fn32").Replace("f31", "fn31")
                                    .Replace("f30", "fn30").Replace("f29", "fn29").Replace("f28", "fn28").Replace("f27", "fn27").Replace("f26", "fn26")
                                    .Replace("f25", "fn25").Replace("f24", "fn24").Replace("f23", "fn23").Replace("f22", "fn22").Replace("f21", "fn21")
                                    .Replace("f20", "fn20").Replace("f19", "fn19").Replace("f18", "fn18").Replace("f17", "fn17").Replace("f16", "fn16")
                                    .Replace("f15", "fn15").Replace("f14", "fn14").Replace("f13", "fn13").Replace("f12", "fn12").Replace("f11", "fn11")
                                    .Replace("f10", "fn10").Replace("f9", "fn9").Replace("f8", "fn8").Replace("f7", "fn7").Replace("f6", "fn6")
                                    .Replace("f5", "fn5").Replace("f4", "fn4").Replace("f3", "fn3").Replace("f2", "fn2").Replace("f1", "fn1");
                                            decNbje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(m_strnbqfjs)) * decFl, 2);
                                            // The hs values are computed only when Common.isygz is
                                            // "1". They reach dr only when decScsl is 0, because
                                            // otherwise the block after the formula routes
                                            // rebuilds schs and nbhs from scje and nbje.
                                            if (Common.isygz == "1")
                                            {
                                                m_strshs = qfjs.Replace("f40", "fshs40").Replace("f39", "fshs39").Replace("f38", "fshs38").Replace("f37", "fshs37").Replace("f36", "fshs36")
                                        .Replace("f35", "fshs35").Replace("f34", "fshs34").Replace("f33", "fshs33").Replace("f32", "fshs32").Replace("f31", "fshs31")
                                        .Replace("f30", "fshs30").Replace("f29", "fshs29").Replace("f28", "fshs28").Replace("f27", "fshs27").Replace("f26", "fshs26")
                                        .Replace("f25", "fshs25").Replace("f24", "fshs24").Replace("f23", "fshs23").Replace("f22", "fshs22").Replace("f21", "fshs21")
                                        .Replace("f20", "fshs20").Replace("f19", "fshs19").Replace("f18", "fshs18").Replace("f17", "fshs17").Replace("f16", "fshs16")
                                        .Replace("f15", "fshs15").Replace("f14", "fshs14").Replace("f13", "fshs13").Replace("f12", "fshs12").Replace("f11", "fshs11")
                                        .Replace("f10", "fshs10").Replace("f9", "fshs9").Replace("f8", "fshs8").Replace("f7", "fshs7").Replace("f6", "fshs6")
                                        .Replace("f5", "fshs5").Replace("f4", "fshs4").Replace("f3", "fshs3").Replace("f2", "fshs2").Replace("f1", "fshs1");
                                                // decSchs is scaled by both decFl and (1 + decScsl).
                                                // With decScsl 0 it equals the fshs value times
                                                // decFl.
                                                decSchs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(m_strshs)) * decFl * (1 + decScsl), 2);
                                                m_strnhs = qfjs.Replace("f40", "fnhs40").Replace("f39", "fnhs39").Replace("f38", "fnhs38").Replace("f37", "fnhs37").Replace("f36", "fnhs36")
                                        .Replace("f35", "fnhs35").Replace("f34", "fnhs34").Replace("f33", "fnhs33").Replace("f32", "fnhs32").Replace("f31", "fnhs31")
                                        .Replace("f30", "fnhs30").Replace("f29", "fnhs29").Replace("f28", "fnhs28").Replace("f27", "fnhs27").Replace("f26", "fnhs26")
                                        .Replace("f25", "fnhs25").Replace("f24", "fnhs24").Replace("f23", "fnhs23").Replace("f22", "fnhs22").Replace("f21", "fnhs21")
                                        .Replace("f20", "fnhs20").Replace("f19", "fnhs19").Replace("f18", "fnhs18").Replace("f17", "fnhs17").Replace("f16", "fnhs16")
                                        .Replace("f15", "fnhs15").Replace("f14", "fnhs14").Replace("f13", "fnhs13").Replace("f12", "fnhs12").Replace("f11", "fnhs11")
                                        .Replace("f10", "fnhs10").Replace("f9", "fnhs9").Replace("f8", "fnhs8").Replace("f7", "fnhs7").Replace("f6", "fnhs6")
                                        .Replace("f5", "fnhs5").Replace("f4", "fnhs4").Replace("f3", "fnhs3").Replace("f2", "fnhs2").Replace("f1", "fnhs1");
                                                decNbhs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(m_strnhs)) * decFl * (1 + decScsl), 2);
                                            }
                                        }
                                        else
                                        {
                                            // A chosen branch with no fN token, such as a plain
                                            // number, gives the same value for je, scje and nbje.
                                            // decSchs and decNbhs are not assigned on this path.
                                            decScje = decJe;
                                            decNbje = decJe;
                                        }
                                    }
                                    else
                                    {
                                        // When the condition does not hold, the third part,
                                        // already stripped of its closing bracket, is evaluated
                                        // and treated exactly like the second part above.
                                        decJe = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(arrqfjs2[2])) * decFl, 2);
                                        // From here on qfjs holds the false branch, so the
                                        // rewrites below work on that text alone.
                                        qfjs = arrqfjs2[2];
                                        if (qfjs.Contains("f1") || qfjs.Contains("f2") || qfjs.Contains("f3") || qfjs.Contains("f4") ||
                                        qfjs.Contains("f5") || qfjs.Contains("f6") || qfjs.Contains("f7") || qfjs.Contains("f8") ||
                                        qfjs.Contains("f9") || qfjs.Contains("f10") || qfjs.Contains("f11") || qfjs.Contains("f12") ||
                                        qfjs.Contains("f13") || qfjs.Contains("f14") || qfjs.Contains("f15") || qfjs.Contains("f16") ||
                                        qfjs.Contains("f17") || qfjs.Contains("f18") || qfjs.Contains("f19") || qfjs.Contains("f20") ||
                                        qfjs.Contains("f21") || qfjs.Contains("f22") || qfjs.Contains("f23") || qfjs.Contains("f24") ||
                                        qfjs.Contains("f25") || qfjs.Contains("f26") || qfjs.Contains("f27") || qfjs.Contains("f28") ||
                                        qfjs.Contains("f29") || qfjs.Contains("f30") || qfjs.Contains("f31") || qfjs.Contains("f32") ||
                                        qfjs.Contains("f33") || qfjs.Contains("f34") || qfjs.Contains("f35") || qfjs.Contains("f36") ||
                                        qfjs.Contains("f37") || qfjs.Contains("f38") || qfjs.Contains("f39") || qfjs.Contains("f40"))
                                        {
                                            m_strsfqfjs = qfjs.Replace("f40", "fs40").Replace("f39", "fs39").Replace("f38", "fs38").Replace("f37", "fs37").Replace("f36", "fs36")
                                    .Replace("f35", "fs35").Replace("f34", "fs34").Replace("f33", "fs33").Replace("f32", "fs32").Replace("f31", "fs31")
                                    .Replace("f30", "fs30").Replace("f29", "fs29").Replace("f28", "fs28").Replace("f27", "fs27").Replace("f26", "fs26")
                                    .Replace("f25", "fs25").Replace("f24", "fs24").Replace("f23", "fs23").Replace("f22", "fs22").Replace("f21", "fs21")
                                    .Replace("f20", "fs20").Replace("f19", "fs19").Replace("f18", "fs18").Replace("f17", "fs17").Replace("f16", "fs16")
                                    .Replace("f15", "fs15").Replace("f14", "fs14").Replace("f13", "fs13").Replace("f12", "fs12").Replace("f11", "fs11")
                                    .Replace("f10", "fs10").Replace("f9", "fs9").Replace("f8", "fs8").Replace("f7", "fs7").Replace("f6", "fs6")
                                    .Replace("f5", "fs5").Replace("f4", "fs4").Replace("f3", "fs3").Replace("f2", "fs2").Replace("f1", "fs1");
                                            // scje and nbje of the false branch come from its fs
                                            // and fn forms, with the same decFl scaling as je.
                                            decScje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(m_strsfqfjs)) * decFl, 2);
                                            m_strnbqfjs = qfjs.Replace("f40", "fn40").Replace("f39", "fn39").Replace("f38", "fn38").Replace("f37", "fn37").Replace("f36", "fn36")
                                    .Replace("f35", "fn35").Replace("f34", "fn34").Replace("f33", "fn33").Replace("f32", "fn32").Replace("f31", "fn31")
                                    .Replace("f30", "fn30").Replace("f29", "fn29").Replace("f28", "fn28").Replace("f27", "fn27").Replace("f26", "fn26")
                                    .Replace("f25", "fn25").Replace("f24", "fn24").Replace("f23", "fn23").Replace("f22", "fn22").Replace("f21", "fn21")
                                    .Replace("f20", "fn20").Replace("f19", "fn19").Replace("f18", "fn18").Replace("f17", "fn17").Replace("f16", "fn16")
                                    .Replace("f15", "fn15").Replace("f14", "fn14").Replace("f13", "fn13").Replace("f12", "fn12").Replace("f11", "fn11")
                                    .Replace("f10", "fn10").Replace("f9", "fn9").Replace("f8", "fn8").Replace("f7", "fn7").Replace("f6", "fn6")
                                    .Replace("f5", "fn5").Replace("f4", "fn4").Replace("f3", "fn3").Replace("f2", "fn2").Replace("f1", "fn1");
                                            decNbje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(m_strnbqfjs)) * decFl, 2);
                                            if (Common.isygz == "1")
                                            {
                                                m_strshs = qfjs.Replace("f40", "fshs40").Replace("f39", "fshs39").Replace("f38", "fshs38").Replace("f37", "fshs37").Replace("f36", "fshs36")
                                        .Replace("f35", "fshs35").Replace("f34", "fshs34").Replace("f33", "fshs33").Replace("f32", "fshs32").Replace("f31", "fshs31")
                                        .Replace("f30", "fshs30").Replace("f29", "fshs29").Replace("f28", "fshs28").Replace("f27", "fshs27").Replace("f26", "fshs26")
                                        .Replace("f25", "fshs25").Replace("f24", "fshs24").Replace("f23", "fshs23").Replace("f22", "fshs22").Replace("f21", "fshs21")
                                        .Replace("f20", "fshs20").Replace("f19", "fshs19").Replace("f18", "fshs18").Replace("f17", "fshs17").Replace("f16", "fshs16")
                                        .Replace("f15", "fshs15").Replace("f14", "fshs14").Replace("f13", "fshs13").Replace("f12", "fshs12").Replace("f11", "fshs11")
                                        .Replace("f10", "fshs10").Replace("f9", "fshs9").Replace("f8", "fshs8").Replace("f7", "fshs7").Replace("f6", "fshs6")
                                        .Replace("f5", "fshs5").Replace("f4", "fshs4").Replace("f3", "fshs3").Replace("f2", "fshs2").Replace("f1", "fshs1");
                                                // The hs amounts of the false branch follow the same
                                                // formula as those of the true branch.
                                                decSchs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(m_strshs)) * decFl * (1 + decScsl), 2);
                                                m_strnhs = qfjs.Replace("f40", "fnhs40").Replace("f39", "fnhs39").Replace("f38", "fnhs38").Replace("f37", "fnhs37").Replace("f36", "fnhs36")
                                        .Replace("f35", "fnhs35").Replace("f34", "fnhs34").Replace("f33", "fnhs33").Replace("f32", "fnhs32").Replace("f31", "fnhs31")
                                        .Replace("f30", "fnhs30").Replace("f29", "fnhs29").Replace("f28", "fnhs28").Replace("f27", "fnhs27").Replace("f26", "fnhs26")
                                        .Replace("f25", "fnhs25").Replace("f24", "fnhs24").Replace("f23", "fnhs23").Replace("f22", "fnhs22").Replace("f21", "fnhs21")
                                        .Replace("f20", "fnhs20").Replace("f19", "fnhs19").Replace("f18", "fnhs18").Replace("f17", "fnhs17").Replace("f16", "fnhs16")
                                        .Replace("f15", "fnhs15").Replace("f14", "fnhs14").Replace("f13", "fnhs13").Replace("f12", "fnhs12").Replace("f11", "fnhs11")
                                        .Replace("f10", "fnhs10").Replace("f9", "fnhs9").Replace("f8", "fnhs8").Replace("f7", "fnhs7").Replace("f6", "fnhs6")
                                        .Replace("f5", "fnhs5").Replace("f4", "fnhs4").Replace("f3", "fnhs3").Replace("f2", "fnhs2").Replace("f1", "fnhs1");
                                                decNbhs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(m_strnhs)) * decFl * (1 + decScsl), 2);
                                            }
                                        }
                                        else
                                        {
                                            // A false branch without fN tokens copies je into scje
                                            // and nbje.
                                            decScje = decJe;
                                            decNbje = decJe;
                                        }
                                    }
                                }
                                else if (arrqfjs2[0].Contains("<"))
                                {
                                    // Only conditions with < and no > reach this branch, that is <
                                    // and <=. For "f3<=500" the split gives "f3" and "=500", and
                                    // TrimStart removes the =.
                                    arr2 = arrqfjs2[0].Split("<".ToCharArray());
                                    d1 = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(arr2[0].TrimEnd("<>=!".ToCharArray()))), 2);
                                    d2 = Convert.ToDecimal(arr2[arr2.Length - 1].TrimStart("<>=!".ToCharArray()));
                                    // The whole condition text is passed along with d1 and d2, so
                                    // the operator can be read from it; the same call serves both
                                    // < and <=.
                                    if (m_blnIifHolds(arrqfjs2[0], d1, d2))
                                    {
                                        // The true branch of a < condition is evaluated the same
                                        // way as in the > branch: the raw value times decFl,
                                        // rounded to two places.
                                        decJe = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(arrqfjs2[1])) * decFl, 2);
                                        qfjs = arrqfjs2[1];
                                        if (qfjs.Contains("f1") || qfjs.Contains("f2") || qfjs.Contains("f3") || qfjs.Contains("f4") ||
                                        qfjs.Contains("f5") || qfjs.Contains("f6") || qfjs.Contains("f7") || qfjs.Contains("f8") ||
                                        qfjs.Contains("f9") || qfjs.Contains("f10") || qfjs.Contains("f11") || qfjs.Contains("f12") ||
                                        qfjs.Contains("f13") || qfjs.Contains("f14") || qfjs.Contains("f15") || qfjs.Contains("f16") ||
                                        qfjs.Contains("f17") || qfjs.Contains("f18") || qfjs.Contains("f19") || qfjs.Contains("f20") ||
                                        qfjs.Contains("f21") || qfjs.Contains("f22") || qfjs.Contains("f23") || qfjs.Contains("f24") ||
                                        qfjs.Contains("f25") || qfjs.Contains("f26") || qfjs.Contains("f27") || qfjs.Contains("f28") ||
                                        qfjs.Contains("f29") || qfjs.Contains("f30") || qfjs.Contains("f31") || qfjs.Contains("f32") ||
                                        qfjs.Contains("f33") || qfjs.Contains("f34") || qfjs.Contains("f35") || qfjs.Contains("f36") ||
                                        qfjs.Contains("f37") || qfjs.Contains("f38") || qfjs.Contains("f39") || qfjs.Contains("f40"))
                                        {
                                            m_strsfqfjs = qfjs.Replace("f40", "fs40").Replace("f39", "fs39").Replace("f38", "fs38").Replace("f37", "fs37").Replace("f36", "fs36")
                                    .Replace("f35", "fs35").Replace("f34", "fs34").Replace("f33", "fs33").Replace("f32", "fs32").Replace("f31", "fs31")
                                    .Replace("f30", "fs30").Replace("f29", "fs29").Replace("f28", "fs28").Replace("f27", "fs27").Replace("f26", "fs26")
                                    .Replace("f25", "fs25").Replace("f24", "fs24").Replace("f23", "fs23").Replace("f22", "fs22").Replace("f21", "fs21")
                                    .Replace("f20", "fs20").Replace("f19", "fs19").Replace("f18", "fs18").Replace("f17", "fs17").Replace("f16", "fs16")
                                    .Replace("f15", "fs15").Replace("f14", "fs14").Replace("f13", "fs13").Replace("f12", "fs12").Replace("f11", "fs11")
                                    .Replace("f10", "fs10").Replace("f9", "fs9").Replace("f8", "fs8").Replace("f7", "fs7").Replace("f6", "fs6")
                                    .Replace("f5", "fs5").Replace("f4", "fs4").Replace("f3", "fs3").Replace("f2", "fs2").Replace("f1", "fs1");
                                            // Same fs rewrite as in the > branch; scje is
                                            // evaluated from the chosen branch only.
                                            decScje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(m_strsfqfjs)) * decFl, 2);
                                            m_strnbqfjs = qfjs.Replace("f40", "fn40").Replace("f39", "fn39").Replace("f38", "fn38").Replace("f37", "fn37").Replace("f36", "fn36")
                                    .Replace("f35", "fn35").Replace("f34", "fn34").Replace("f33", "fn33").Replace("f32", "fn32").Replace("f31", "fn31")
                                    .Replace("f30", "fn30").Replace("f29", "fn29").Replace("f28", "fn28").Replace("f27", "fn27").Replace("f26", "fn26")
                                    .Replace("f25", "fn25").Replace("f24", "fn24").Replace("f23", "fn23").Replace("f22", "fn22").Replace("f21", "fn21")
                                    .Replace("f20", "fn20").Replace("f19", "fn19").Replace("f18", "fn18").Replace("f17", "fn17").Replace("f16", "fn16")
                                    .Replace("f15", "fn15").Replace("f14", "fn14").Replace("f13", "fn13").Replace("f12", "fn12").Replace("f11", "fn11")
                                    .Replace("f10", "fn10").Replace("f9", "fn9").Replace("f8", "fn8").Replace("f7", "fn7").Replace("f6", "fn6")
                                    .Replace("f5", "fn5").Replace("f4", "fn4").Replace("f3", "fn3").Replace("f2", "fn2").Replace("f1", "fn1");
                                            decNbje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(m_strnbqfjs)) * decFl, 2);
                                            if (Common.isygz == "1")
                                            {
                                                m_strshs = qfjs.Replace("f40", "fshs40").Replace("f39", "fshs39").Replace("f38", "fshs38").Replace("f37", "fshs37").Replace("f36", "fshs36")
                                        .Replace("f35", "fshs35").Replace("f34", "fshs34").Replace("f33", "fshs33").Replace("f32", "fshs32").Replace("f31", "fshs31")
                                        .Replace("f30", "fshs30").Replace("f29", "fshs29").Replace("f28", "fshs28").Replace("f27", "fshs27").Replace("f26", "fshs26")
                                        .Replace("f25", "fshs25").Replace("f24", "fshs24").Replace("f23", "fshs23").Replace("f22", "fshs22").Replace("f21", "fshs21")
                                        .Replace("f20", "fshs20").Replace("f19", "fshs19").Replace("f18", "fshs18").Replace("f17", "fshs17").Replace("f16", "fshs16")
                                        .Replace("f15", "fshs15").Replace("f14", "fshs14").Replace("f13", "fshs13").Replace("f12", "fshs12").Replace("f11", "fshs11")
                                        .Replace("f10", "fshs10").Replace("f9", "fshs9").Replace("f8", "fshs8").Replace("f7", "fshs7").Replace("f6", "fshs6")
                                        .Replace("f5", "fshs5").Replace("f4", "fshs4").Replace("f3", "fshs3").Replace("f2", "fshs2").Replace("f1", "fshs1");
                                                // hs amounts for a < condition use decFl and (1 +
                                                // decScsl) before rounding, as in every other
                                                // branch.
                                                decSchs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(m_strshs)) * decFl * (1 + decScsl), 2);
                                                m_strnhs = qfjs.Replace("f40", "fnhs40").Replace("f39", "fnhs39").Replace("f38", "fnhs38").Replace("f37", "fnhs37").Replace("f36", "fnhs36")
                                        .Replace("f35", "fnhs35").Replace("f34", "fnhs34").Replace("f33", "fnhs33").Replace("f32", "fnhs32").Replace("f31", "fnhs31")
                                        .Replace("f30", "fnhs30").Replace("f29", "fnhs29").Replace("f28", "fnhs28").Replace("f27", "fnhs27").Replace("f26", "fnhs26")
                                        .Replace("f25", "fnhs25").Replace("f24", "fnhs24").Replace("f23", "fnhs23").Replace("f22", "fnhs22").Replace("f21", "fnhs21")
                                        .Replace("f20", "fnhs20").Replace("f19", "fnhs19").Replace("f18", "fnhs18").Replace("f17", "fnhs17").Replace("f16", "fnhs16")
                                        .Replace("f15", "fnhs15").Replace("f14", "fnhs14").Replace("f13", "fnhs13").Replace("f12", "fnhs12").Replace("f11", "fnhs11")
                                        .Replace("f10", "fnhs10").Replace("f9", "fnhs9").Replace("f8", "fnhs8").Replace("f7", "fnhs7").Replace("f6", "fnhs6")
                                        .Replace("f5", "fnhs5").Replace("f4", "fnhs4").Replace("f3", "fnhs3").Replace("f2", "fnhs2").Replace("f1", "fnhs1");
                                                decNbhs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(m_strnhs)) * decFl * (1 + decScsl), 2);
                                            }
                                        }
                                        else
                                        {
                                            // Without fN tokens in the chosen branch, scje and
                                            // nbje repeat je.
                                            decScje = decJe;
                                            decNbje = decJe;
                                        }
                                    }
                                    else
                                    {
                                        // The false branch of a < condition mirrors the true
                                        // branch, with the third part in place of the second.
                                        decJe = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(arrqfjs2[2])) * decFl, 2);
                                        qfjs = arrqfjs2[2];
                                        if (qfjs.Contains("f1") || qfjs.Contains("f2") || qfjs.Contains("f3") || qfjs.Contains("f4") ||
                                        qfjs.Contains("f5") || qfjs.Contains("f6") || qfjs.Contains("f7") || qfjs.Contains("f8") ||
                                        qfjs.Contains("f9") || qfjs.Contains("f10") || qfjs.Contains("f11") || qfjs.Contains("f12") ||
                                        qfjs.Contains("f13") || qfjs.Contains("f14") || qfjs.Contains("f15") || qfjs.Contains("f16") ||
                                        qfjs.Contains("f17") || qfjs.Contains("f18") || qfjs.Contains("f19") || qfjs.Contains("f20") ||
                                        qfjs.Contains("f21") || qfjs.Contains("f22") || qfjs.Contains("f23") || qfjs.Contains("f24") ||
                                        qfjs.Contains("f25") || qfjs.Contains("f26") || qfjs.Contains("f27") || qfjs.Contains("f28") ||
                                        qfjs.Contains("f29") || qfjs.Contains("f30") || qfjs.Contains("f31") || qfjs.Contains("f32") ||
                                        qfjs.Contains("f33") || qfjs.Contains("f34") || qfjs.Contains("f35") || qfjs.Contains("f36") ||
                                        qfjs.Contains("f37") || qfjs.Contains("f38") || qfjs.Contains("f39") || qfjs.Contains("f40"))
                                        {
                                            m_strsfqfjs = qfjs.Replace("f40", "fs40").Replace("f39", "fs39").Replace("f38", "fs38").Replace("f37", "fs37").Replace("f36", "fs36")
                                    .Replace("f35", "fs35").Replace("f34", "fs34").Replace("f33", "fs33").Replace("f32", "fs32").Replace("f31", "fs31")
                                    .Replace("f30", "fs30").Replace("f29", "fs29").Replace("f28", "fs28").Replace("f27", "fs27").Replace("f26", "fs26")
                                    .Replace("f25", "fs25").Replace("f24", "fs24").Replace("f23", "fs23").Replace("f22", "fs22").Replace("f21", "fs21")
                                    .Replace("f20", "fs20").Replace("f19", "fs19").Replace("f18", "fs18").Replace("f17", "fs17").Replace("f16", "fs16")
                                    .Replace("f15", "fs15").Replace("f14", "fs14").Replace("f13", "fs13").Replace("f12", "fs12").Replace("f11", "fs11")
                                    .Replace("f10", "fs10").Replace("f9", "fs9").Replace("f8", "fs8").Replace("f7", "fs7").Replace("f6", "fs6")
                                    .Replace("f5", "fs5").Replace("f4", "fs4").Replace("f3", "fs3").Replace("f2", "fs2").Replace("f1", "fs1");
                                            // scje for the false branch of a < condition, from the
                                            // fs form of that branch.
                                            decScje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(m_strsfqfjs)) * decFl, 2);
                                            m_strnbqfjs = qfjs.Replace("f40", "fn40").Replace("f39", "fn39").Replace("f38", "fn38").Replace("f37", "fn37").Replace("f36", "fn36")
                                    .Replace("f35", "fn35").Replace("f34", "fn34").Replace("f33", "fn33").Replace("f32", "fn32").Replace("f31", "fn31")
                                    .Replace("f30", "fn30").Replace("f29", "fn29").Replace("f28", "fn28").Replace("f27", "fn27").Replace("f26", "fn26")
                                    .Replace("f25", "fn25").Replace("f24", "fn24").Replace("f23", "fn23").Replace("f22", "fn22").Replace("f21", "fn21")
                                    .Replace("f20", "fn20").Replace("f19", "fn19").Replace("f18", "fn18").Replace("f17", "fn17").Replace("f16", "fn16")
                                    .Replace("f15", "fn15").Replace("f14", "fn14").Replace("f13", "fn13").Replace("f12", "fn12").Replace("f11", "fn11")
                                    .Replace("f10", "fn10").Replace("f9", "fn9").Replace("f8", "fn8").Replace("f7", "fn7").Replace("f6", "fn6")
                                    .Replace("f5", "fn5").Replace("f4", "fn4").Replace("f3", "fn3").Replace("f2", "fn2").Replace("f1", "fn1");
                                            decNbje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(m_strnbqfjs)) * decFl, 2);
                                            if (Common.isygz == "1")
                                            {
                                                m_strshs = qfjs.Replace("f40", "fshs40").Replace("f39", "fshs39").Replace("f38", "fshs38").Replace("f37", "fshs37").Replace("f36", "fshs36")
                                        .Replace("f35", "fshs35").Replace("f34", "fshs34").Replace("f33", "fshs33").Replace("f32", "fshs32").Replace("f31", "fshs31")
                                        .Replace("f30", "fshs30").Replace("f29", "fshs29").Replace("f28", "fshs28").Replace("f27", "fshs27").Replace("f26", "fshs26")
                                        .Replace("f25", "fshs25").Replace("f24", "fshs24").Replace("f23", "fshs23").Replace("f22", "fshs22").Replace("f21", "fshs21")
                                        .Replace("f20", "fshs20").Replace("f19", "fshs19").Replace("f18", "fshs18").Replace("f17", "fshs17").Replace("f16", "fshs16")
                                        .Replace("f15", "fshs15").Replace("f14", "fshs14").Replace("f13", "fshs13").Replace("f12", "fshs12").Replace("f11", "fshs11")
                                        .Replace("f10", "fshs10").Replace("f9", "fshs9").Replace("f8", "fshs8").Replace("f7", "fshs7").Replace("f6", "fshs6")
                                        .Replace("f5", "fshs5").Replace("f4", "fshs4").Replace("f3", "fshs3").Replace("f2", "fshs2").Replace("f1", "fshs1");
                                                // schs for the false branch of a < condition, from
                                                // the fshs form of that branch.
                                                decSchs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(m_strshs)) * decFl * (1 + decScsl), 2);
                                                m_strnhs = qfjs.Replace("f40", "fnhs40").Replace("f39", "fnhs39").Replace("f38", "fnhs38").Replace("f37", "fnhs37").Replace("f36", "fnhs36")
                                        .Replace("f35", "fnhs35").Replace("f34", "fnhs34").Replace("f33", "fnhs33").Replace("f32", "fnhs32").Replace("f31", "fnhs31")
                                        .Replace("f30", "fnhs30").Replace("f29", "fnhs29").Replace("f28", "fnhs28").Replace("f27", "fnhs27").Replace("f26", "fnhs26")
                                        .Replace("f25", "fnhs25").Replace("f24", "fnhs24").Replace("f23", "fnhs23").Replace("f22", "fnhs22").Replace("f21", "fnhs21")
                                        .Replace("f20", "fnhs20").Replace("f19", "fnhs19").Replace("f18", "fnhs18").Replace("f17", "fnhs17").Replace("f16", "fnhs16")
                                        .Replace("f15", "fnhs15").Replace("f14", "fnhs14").Replace("f13", "fnhs13").Replace("f12", "fnhs12").Replace("f11", "fnhs11")
                                        .Replace("f10", "fnhs10").Replace("f9", "fnhs9").Replace("f8", "fnhs8").Replace("f7", "fnhs7").Replace("f6", "fnhs6")
                                        .Replace("f5", "fnhs5").Replace("f4", "fnhs4").Replace("f3", "fnhs3").Replace("f2", "fnhs2").Replace("f1", "fnhs1");
                                                decNbhs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(m_strnhs)) * decFl * (1 + decScsl), 2);
                                            }
                                        }
                                        else
                                        {
                                            // As elsewhere, a branch with no fN token gives equal
                                            // je, scje and nbje.
                                            decScje = decJe;
                                            decNbje = decJe;
                                        }
                                    }
                                }
                                else if (arrqfjs2[0].Contains("="))
                                {
                                    // Only conditions with = and neither > nor < get here, such as
                                    // =, == and !=. For "f3!=0" the split gives "f3!" and "0", and
                                    // TrimEnd drops the !. For "f3==0" the split gives "f3", ""
                                    // and "0", and taking the last part skips the empty middle
                                    // one.
                                    arr2 = arrqfjs2[0].Split("=".ToCharArray());
                                    d1 = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(arr2[0].TrimEnd("<>=!".ToCharArray()))), 2);
                                    d2 = Convert.ToDecimal(arr2[arr2.Length - 1].TrimStart("<>=!".ToCharArray()));
                                    // Each of the three operator branches holds its own copy of
                                    // the true and false amount logic. A change to how a branch is
                                    // evaluated has to be made in all six copies.
                                    if (m_blnIifHolds(arrqfjs2[0], d1, d2))
                                    {
                                        // The true branch of an = condition: its value times
                                        // decFl, rounded to two places, goes to je.
                                        decJe = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(arrqfjs2[1])) * decFl, 2);
                                        qfjs = arrqfjs2[1];
                                        if (qfjs.Contains("f1") || qfjs.Contains("f2") || qfjs.Contains("f3") || qfjs.Contains("f4") ||
                                        qfjs.Contains("f5") || qfjs.Contains("f6") || qfjs.Contains("f7") || qfjs.Contains("f8") ||
                                        qfjs.Contains("f9") || qfjs.Contains("f10") || qfjs.Contains("f11") || qfjs.Contains("f12") ||
                                        qfjs.Contains("f13") || qfjs.Contains("f14") || qfjs.Contains("f15") || qfjs.Contains("f16") ||
                                        qfjs.Contains("f17") || qfjs.Contains("f18") || qfjs.Contains("f19") || qfjs.Contains("f20") ||
                                        qfjs.Contains("f21") || qfjs.Contains("f22") || qfjs.Contains("f23") || qfjs.Contains("f24") ||
                                        qfjs.Contains("f25") || qfjs.Contains("f26") || qfjs.Contains("f27") || qfjs.Contains("f28") ||
                                        qfjs.Contains("f29") || qfjs.Contains("f30") || qfjs.Contains("f31") || qfjs.Contains("f32") ||
                                        qfjs.Contains("f33") || qfjs.Contains("f34") || qfjs.Contains("f35") || qfjs.Contains("f36") ||
                                        qfjs.Contains("f37") || qfjs.Contains("f38") || qfjs.Contains("f39") || qfjs.Contains("f40"))
                                        {
                                            m_strsfqfjs = qfjs.Replace("f40", "fs40").Replace("f39", "fs39").Replace("f38", "fs38").Replace("f37", "fs37").Replace("f36", "fs36")
                                    .Replace("f35", "fs35").Replace("f34", "fs34").Replace("f33", "fs33").Replace("f32", "fs32").Replace("f31", "fs31")
                                    .Replace("f30", "fs30").Replace("f29", "fs29").Replace("f28", "fs28").Replace("f27", "fs27").Replace("f26", "fs26")
                                    .Replace("f25", "fs25").Replace("f24", "fs24").Replace("f23", "fs23").Replace("f22", "fs22").Replace("f21", "fs21")
                                    .Replace("f20", "fs20").Replace("f19", "fs19").Replace("f18", "fs18").Replace("f17", "fs17").Replace("f16", "fs16")
                                    .Replace("f15", "fs15").Replace("f14", "fs14").Replace("f13", "fs13").Replace("f12", "fs12").Replace("f11", "fs11")
                                    .Replace("f10", "fs10").Replace("f9", "fs9").Replace("f8", "fs8").Replace("f7", "fs7").Replace("f6", "fs6")
                                    .Replace("f5", "fs5").Replace("f4", "fs4").Replace("f3", "fs3").Replace("f2", "fs2").Replace("f1", "fs1");
                                            // scje from the fs form of the chosen branch of an =
                                            // condition.
                                            decScje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(m_strsfqfjs)) * decFl, 2);
                                            m_strnbqfjs = qfjs.Replace("f40", "fn40").Replace("f39", "fn39").Replace("f38", "fn38").Replace("f37", "fn37").Replace("f36", "fn36")
                                    .Replace("f35", "fn35").Replace("f34", "fn34").Replace("f33", "fn33").Replace("f32", "fn32").Replace("f31", "fn31")
                                    .Replace("f30", "fn30").Replace("f29", "fn29").Replace("f28", "fn28").Replace("f27", "fn27").Replace("f26", "fn26")
                                    .Replace("f25", "fn25").Replace("f24", "fn24").Replace("f23", "fn23").Replace("f22", "fn22").Replace("f21", "fn21")
                                    .Replace("f20", "fn20").Replace("f19", "fn19").Replace("f18", "fn18").Replace("f17", "fn17").Replace("f16", "fn16")
                                    .Replace("f15", "fn15").Replace("f14", "fn14").Replace("f13", "fn13").Replace("f12", "fn12").Replace("f11", "fn11")
                                    .Replace("f10", "fn10").Replace("f9", "fn9").Replace("f8", "fn8").Replace("f7", "fn7").Replace("f6", "fn6")
                                    .Replace("f5", "fn5").Replace("f4", "fn4").Replace("f3", "fn3").Replace("f2", "fn2").Replace("f1", "fn1");
                                            decNbje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(m_strnbqfjs)) * decFl, 2);
                                            if (Common.isygz == "1")
                                            {
                                                m_strshs = qfjs.Replace("f40", "fshs40").Replace("f39", "fshs39").Replace("f38", "fshs38").Replace("f37", "fshs37").Replace("f36", "fshs36")
                                        .Replace("f35", "fshs35").Replace("f34", "fshs34").Replace("f33", "fshs33").Replace("f32", "fshs32").Replace("f31", "fshs31")
                                        .Replace("f30", "fshs30").Replace("f29", "fshs29").Replace("f28", "fshs28").Replace("f27", "fshs27").Replace("f26", "fshs26")
                                        .Replace("f25", "fshs25").Replace("f24", "fshs24").Replace("f23", "fshs23").Replace("f22", "fshs22").Replace("f21", "fshs21")
                                        .Replace("f20", "fshs20").Replace("f19", "fshs19").Replace("f18", "fshs18").Replace("f17", "fshs17").Replace("f16", "fshs16")
                                        .Replace("f15", "fshs15").Replace("f14", "fshs14").Replace("f13", "fshs13").Replace("f12", "fshs12").Replace("f11", "fshs11")
                                        .Replace("f10", "fshs10").Replace("f9", "fshs9").Replace("f8", "fshs8").Replace("f7", "fshs7").Replace("f6", "fshs6")
                                        .Replace("f5", "fshs5").Replace("f4", "fshs4").Replace("f3", "fshs3").Replace("f2", "fshs2").Replace("f1", "fshs1");
                                                // schs from the fshs form, scaled by decFl and (1 +
                                                // decScsl).
                                                decSchs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(m_strshs)) * decFl * (1 + decScsl), 2);
                                                m_strnhs = qfjs.Replace("f40", "fnhs40").Replace("f39", "fnhs39").Replace("f38", "fnhs38").Replace("f37", "fnhs37").Replace("f36", "fnhs36")
                                        .Replace("f35", "fnhs35").Replace("f34", "fnhs34").Replace("f33", "fnhs33").Replace("f32", "fnhs32").Replace("f31", "fnhs31")
                                        .Replace("f30", "fnhs30").Replace("f29", "fnhs29").Replace("f28", "fnhs28").Replace("f27", "fnhs27").Replace("f26", "fnhs26")
                                        .Replace("f25", "fnhs25").Replace("f24", "fnhs24").Replace("f23", "fnhs23").Replace("f22", "fnhs22").Replace("f21", "fnhs21")
                                        .Replace("f20", "fnhs20").Replace("f19", "fnhs19").Replace("f18", "fnhs18").Replace("f17", "fnhs17").Replace("f16", "fnhs16")
                                        .Replace("f15", "fnhs15").Replace("f14", "fnhs14").Replace("f13", "fnhs13").Replace("f12", "fnhs12").Replace("f11", "fnhs11")
                                        .Replace("f10", "fnhs10").Replace("f9", "fnhs9").Replace("f8", "fnhs8").Replace("f7", "fnhs7").Replace("f6", "fnhs6")
                                        .Replace("f5", "fnhs5").Replace("f4", "fnhs4").Replace("f3", "fnhs3").Replace("f2", "fnhs2").Replace("f1", "fnhs1");
                                                decNbhs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(m_strnhs)) * decFl * (1 + decScsl), 2);
                                            }
                                        }
                                        else
                                        {
                                            // A branch with no fN token copies je into scje and
                                            // nbje.
                                            decScje = decJe;
                                            decNbje = decJe;
                                        }
                                    }
                                    else
                                    {
                                        // The false branch of an = condition is evaluated the same
                                        // way as its true branch.
                                        decJe = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(arrqfjs2[2])) * decFl, 2);
                                        qfjs = arrqfjs2[2];
                                        if (qfjs.Contains("f1") || qfjs.Contains("f2") || qfjs.Contains("f3") || qfjs.Contains("f4") ||
                                        qfjs.Contains("f5") || qfjs.Contains("f6") || qfjs.Contains("f7") || qfjs.Contains("f8") ||
                                        qfjs.Contains("f9") || qfjs.Contains("f10") || qfjs.Contains("f11") || qfjs.Contains("f12") ||
                                        qfjs.Contains("f13") || qfjs.Contains("f14") || qfjs.Contains("f15") || qfjs.Contains("f16") ||
                                        qfjs.Contains("f17") || qfjs.Contains("f18") || qfjs.Contains("f19") || qfjs.Contains("f20") ||
                                        qfjs.Contains("f21") || qfjs.Contains("f22") || qfjs.Contains("f23") || qfjs.Contains("f24") ||
                                        qfjs.Contains("f25") || qfjs.Contains("f26") || qfjs.Contains("f27") || qfjs.Contains("f28") ||
                                        qfjs.Contains("f29") || qfjs.Contains("f30") || qfjs.Contains("f31") || qfjs.Contains("f32") ||
                                        qfjs.Contains("f33") || qfjs.Contains("f34") || qfjs.Contains("f35") || qfjs.Contains("f36") ||
                                        qfjs.Contains("f37") || qfjs.Contains("f38") || qfjs.Contains("f39") || qfjs.Contains("f40"))
                                        {
                                            m_strsfqfjs = qfjs.Replace("f40", "fs40").Replace("f39", "fs39").Replace("f38", "fs38").Replace("f37", "fs37").Replace("f36", "fs36")
                                    .Replace("f35", "fs35").Replace("f34", "fs34").Replace("f33", "fs33").Replace("f32", "fs32").Replace("f31", "fs31")
                                    .Replace("f30", "fs30").Replace("f29", "fs29").Replace("f28", "fs28").Replace("f27", "fs27").Replace("f26", "fs26")
                                    .Replace("f25", "fs25").Replace("f24", "fs24").Replace("f23", "fs23").Replace("f22", "fs22").Replace("f21", "fs21")
                                    .Replace("f20", "fs20").Replace("f19", "fs19").Replace("f18", "fs18").Replace("f17", "fs17").Replace("f16", "fs16")
                                    .Replace("f15", "fs15").Replace("f14", "fs14").Replace("f13", "fs13").Replace("f12", "fs12").Replace("f11", "fs11")
                                    .Replace("f10", "fs10").Replace("f9", "fs9").Replace("f8", "fs8").Replace("f7", "fs7").Replace("f6", "fs6")
                                    .Replace("f5", "fs5").Replace("f4", "fs4").Replace("f3", "fs3").Replace("f2", "fs2").Replace("f1", "fs1");
                                            // scje from the fs form of the false branch of an =
                                            // condition.
                                            decScje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(m_strsfqfjs)) * decFl, 2);
                                            m_strnbqfjs = qfjs.Replace("f40", "fn40").Replace("f39", "fn39").Replace("f38", "fn38").Replace("f37", "fn37").Replace("f36", "fn36")
                                    .Replace("f35", "fn35").Replace("f34", "fn34").Replace("f33", "fn33").Replace("f32", "fn32").Replace("f31", "fn31")
                                    .Replace("f30", "fn30").Replace("f29", "fn29").Replace("f28", "fn28").Replace("f27", "fn27").Replace("f26", "fn26")
                                    .Replace("f25", "fn25").Replace("f24", "fn24").Replace("f23", "fn23").Replace("f22", "fn22").Replace("f21", "fn21")
                                    .Replace("f20", "fn20").Replace("f19", "fn19").Replace("f18", "fn18").Replace("f17", "fn17").Replace("f16", "fn16")
                                    .Replace("f15", "fn15").Replace("f14", "fn14").Replace("f13", "fn13").Replace("f12", "fn12").Replace("f11", "fn11")
                                    .Replace("f10", "fn10").Replace("f9", "fn9").Replace("f8", "fn8").Replace("f7", "fn7").Replace("f6", "fn6")
                                    .Replace("f5", "fn5").Replace("f4", "fn4").Replace("f3", "fn3").Replace("f2", "fn2").Replace("f1", "fn1");
                                            decNbje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(m_strnbqfjs)) * decFl, 2);
                                            if (Common.isygz == "1")
                                            {
                                                m_strshs = qfjs.Replace("f40", "fshs40").Replace("f39", "fshs39").Replace("f38", "fshs38").Replace("f37", "fshs37").Replace("f36", "fshs36")
                                        .Replace("f35", "fshs35").Replace("f34", "fshs34").Replace("f33", "fshs33").Replace("f32", "fshs32").Replace("f31", "fshs31")
                                        .Replace("f30", "fshs30").Replace("f29", "fshs29").Replace("f28", "fshs28").Replace("f27", "fshs27").Replace("f26", "fshs26")
                                        .Replace("f25", "fshs25").Replace("f24", "fshs24").Replace("f23", "fshs23").Replace("f22", "fshs22").Replace("f21", "fshs21")
                                        .Replace("f20", "fshs20").Replace("f19", "fshs19").Replace("f18", "fshs18").Replace("f17", "fshs17").Replace("f16", "fshs16")
                                        .Replace("f15", "fshs15").Replace("f14", "fshs14").Replace("f13", "fshs13").Replace("f12", "fshs12").Replace("f11", "fshs11")
                                        .Replace("f10", "fshs10").Replace("f9", "fshs9").Replace("f8", "fshs8").Replace("f7", "fshs7").Replace("f6", "fshs6")
                                        .Replace("f5", "fshs5").Replace("f4", "fshs4").Replace("f3", "fshs3").Replace("f2", "fshs2").Replace("f1", "fshs1");
                                                // schs from the fshs form of the false branch, with
                                                // both factors applied before rounding.
                                                decSchs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(m_strshs)) * decFl * (1 + decScsl), 2);
                                                m_strnhs = qfjs.Replace("f40", "fnhs40").Replace("f39", "fnhs39").Replace("f38", "fnhs38").Replace("f37", "fnhs37").Replace("f36", "fnhs36")
                                        .Replace("f35", "fnhs35").Replace("f34", "fnhs34").Replace("f33", "fnhs33").Replace("f32", "fnhs32").Replace("f31", "fnhs31")
                                        .Replace("f30", "fnhs30").Replace("f29", "fnhs29").Replace("f28", "fnhs28").Replace("f27", "fnhs27").Replace("f26", "fnhs26")
                                        .Replace("f25", "fnhs25").Replace("f24", "fnhs24").Replace("f23", "fnhs23").Replace("f22", "fnhs22").Replace("f21", "fnhs21")
                                        .Replace("f20", "fnhs20").Replace("f19", "fnhs19").Replace("f18", "fnhs18").Replace("f17", "fnhs17").Replace("f16", "fnhs16")
                                        .Replace("f15", "fnhs15").Replace("f14", "fnhs14").Replace("f13", "fnhs13").Replace("f12", "fnhs12").Replace("f11", "fnhs11")
                                        .Replace("f10", "fnhs10").Replace("f9", "fnhs9").Replace("f8", "fnhs8").Replace("f7", "fnhs7").Replace("f6", "fnhs6")
                                        .Replace("f5", "fnhs5").Replace("f4", "fnhs4").Replace("f3", "fnhs3").Replace("f2", "fnhs2").Replace("f1", "fnhs1");
                                                decNbhs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(m_strnhs)) * decFl * (1 + decScsl), 2);
                                            }
                                        }
                                        else
                                        {
                                            // Without fN tokens the false branch's je is copied to
                                            // scje and nbje.
                                            decScje = decJe;
                                            decNbje = decJe;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // This handles formulas with neither brackets nor a leading iif. With
                            // fN tokens each column gets its own rewritten form; without them,
                            // every column repeats je.
                            string m_strsfqfjs1 = "";
                            string m_strnbqfjs1 = "";
                            string m_strshs1 = "";
                            string m_strnhs1 = "";
                            if (qfjs.Contains("f1") || qfjs.Contains("f2") || qfjs.Contains("f3") || qfjs.Contains("f4") ||
                             qfjs.Contains("f5") || qfjs.Contains("f6") || qfjs.Contains("f7") || qfjs.Contains("f8") ||
                             qfjs.Contains("f9") || qfjs.Contains("f10") || qfjs.Contains("f11") || qfjs.Contains("f12") ||
                             qfjs.Contains("f13") || qfjs.Contains("f14") || qfjs.Contains("f15") || qfjs.Contains("f16") ||
                             qfjs.Contains("f17") || qfjs.Contains("f18") || qfjs.Contains("f19") || qfjs.Contains("f20") ||
                             qfjs.Contains("f21") || qfjs.Contains("f22") || qfjs.Contains("f23") || qfjs.Contains("f24") ||
                             qfjs.Contains("f25") || qfjs.Contains("f26") || qfjs.Contains("f27") || qfjs.Contains("f28") ||
                             qfjs.Contains("f29") || qfjs.Contains("f30") || qfjs.Contains("f31") || qfjs.Contains("f32") ||
                             qfjs.Contains("f33") || qfjs.Contains("f34") || qfjs.Contains("f35") || qfjs.Contains("f36") ||
                             qfjs.Contains("f37") || qfjs.Contains("f38") || qfjs.Contains("f39") || qfjs.Contains("f40"))
                            {
                                // When Common.isygz is "1", all four derived amounts are computed
                                // here. Otherwise only scje and nbje are computed, and the schs
                                // and nbhs cells are left as they were on dr.
                                if (Common.isygz == "1")
                                {
                                    decJe = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(qfjs)) * decFl, 2);
                                    // Rows coded exactly LR, GF or CWF copy je into all four
                                    // amounts without evaluating the fs, fn or hs forms; the
                                    // comparison is case-sensitive. decSchs here is je without the
                                    // scsl factor. When scsl is set, the block below replaces it
                                    // with scje times (1 + scsl), so je 500 with scsl 9 gives schs
                                    // 545.00.
                                    if (m_strCode == "LR" || m_strCode == "GF" || m_strCode == "CWF")
                                    {
                                        decScje = decJe;
                                        decNbje = decJe;
                                        decSchs = decJe;
                                        decNbhs = decJe;
                                    }
                                    else
                                    {
                                        m_strsfqfjs1 = qfjs.Replace("f40", "fs40").Replace("f39", "fs39").Replace("f38", "fs38").Replace("f37", "fs37").Replace("f36", "fs36")
                                                .Replace("f35", "fs35").Replace("f34", "fs34").Replace("f33", "fs33").Replace("f32", "fs32").Replace("f31", "fs31")
                                                .Replace("f30", "fs30").Replace("f29", "fs29").Replace("f28", "fs28").Replace("f27", "fs27").Replace("f26", "fs26")
                                                .Replace("f25", "fs25").Replace("f24", "fs24").Replace("f23", "fs23").Replace("f22", "fs22").Replace("f21", "fs21")
                                                .Replace("f20", "fs20").Replace("f19", "fs19").Replace("f18", "fs18").Replace("f17", "fs17").Replace("f16", "fs16")
                                                .Replace("f15", "fs15").Replace("f14", "fs14").Replace("f13", "fs13").Replace("f12", "fs12").Replace("f11", "fs11")
                                                .Replace("f10", "fs10").Replace("f9", "fs9").Replace("f8", "fs8").Replace("f7", "fs7").Replace("f6", "fs6")
                                                .Replace("f5", "fs5").Replace("f4", "fs4").Replace("f3", "fs3").Replace("f2", "fs2").Replace("f1", "fs1");
                                        // scje uses the fs form and nbje the fn form. For example,
                                        // "f2*0.1" is evaluated as "fs2*0.1" and as "fn2*0.1".
                                        decScje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(m_strsfqfjs1)) * decFl, 2);
                                        m_strnbqfjs1 = qfjs.Replace("f40", "fn40").Replace("f39", "fn39").Replace("f38", "fn38").Replace("f37", "fn37").Replace("f36", "fn36")
                                                .Replace("f35", "fn35").Replace("f34", "fn34").Replace("f33", "fn33").Replace("f32", "fn32").Replace("f31", "fn31")
                                                .Replace("f30", "fn30").Replace("f29", "fn29").Replace("f28", "fn28").Replace("f27", "fn27").Replace("f26", "fn26")
                                                .Replace("f25", "fn25").Replace("f24", "fn24").Replace("f23", "fn23").Replace("f22", "fn22").Replace("f21", "fn21")
                                                .Replace("f20", "fn20").Replace("f19", "fn19").Replace("f18", "fn18").Replace("f17", "fn17").Replace("f16", "fn16")
                                                .Replace("f15", "fn15").Replace("f14", "fn14").Replace("f13", "fn13").Replace("f12", "fn12").Replace("f11", "fn11")
                                                .Replace("f10", "fn10").Replace("f9", "fn9").Replace("f8", "fn8").Replace("f7", "fn7").Replace("f6", "fn6")
                                                .Replace("f5", "fn5").Replace("f4", "fn4").Replace("f3", "fn3").Replace("f2", "fn2").Replace("f1", "fn1");
                                        // nbje gets the same decFl scaling and rounding as je and
                                        // scje.
                                        decNbje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(m_strnbqfjs1)) * decFl, 2);
                                        m_strshs1 = qfjs.Replace("f40", "fshs40").Replace("f39", "fshs39").Replace("f38", "fshs38").Replace("f37", "fshs37").Replace("f36", "fshs36")
                                                .Replace("f35", "fshs35").Replace("f34", "fshs34").Replace("f33", "fshs33").Replace("f32", "fshs32").Replace("f31", "fshs31")
                                                .Replace("f30", "fshs30").Replace("f29", "fshs29").Replace("f28", "fshs28").Replace("f27", "fshs27").Replace("f26", "fshs26")
                                                .Replace("f25", "fshs25").Replace("f24", "fshs24").Replace("f23", "fshs23").Replace("f22", "fshs22").Replace("f21", "fshs21")
                                                .Replace("f20", "fshs20").Replace("f19", "fshs19").Replace("f18", "fshs18").Replace("f17", "fshs17").Replace("f16", "fshs16")
                                                .Replace("f15", "fshs15").Replace("f14", "fshs14").Replace("f13", "fshs13").Replace("f12", "fshs12").Replace("f11", "fshs11")
                                                .Replace("f10", "fshs10").Replace("f9", "fshs9").Replace("f8", "fshs8").Replace("f7", "fshs7").Replace("f6", "fshs6")
                                                .Replace("f5", "fshs5").Replace("f4", "fshs4").Replace("f3", "fshs3").Replace("f2", "fshs2").Replace("f1", "fshs1");
                                        // schs and nbhs come from the fshs and fnhs forms, with
                                        // both decFl and (1 + decScsl) applied before rounding.
                                        decSchs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(m_strshs1)) * decFl * (1 + decScsl), 2);
                                        m_strnhs1 = qfjs.Replace("f40", "fnhs40").Replace("f39", "fnhs39").Replace("f38", "fnhs38").Replace("f37", "fnhs37").Replace("f36", "fnhs36")
                                    .Replace("f35", "fnhs35").Replace("f34", "fnhs34").Replace("f33", "fnhs33").Replace("f32", "fnhs32").Replace("f31", "fnhs31")
                                    .Replace("f30", "fnhs30").Replace("f29", "fnhs29").Replace("f28", "fnhs28").Replace("f27", "fnhs27").Replace("f26", "fnhs26")
                                    .Replace("f25", "fnhs25").Replace("f24", "fnhs24").Replace("f23", "fnhs23").Replace("f22", "fnhs22").Replace("f21", "fnhs21")
                                    .Replace("f20", "fnhs20").Replace("f19", "fnhs19").Replace("f18", "fnhs18").Replace("f17", "fnhs17").Replace("f16", "fnhs16")
                                    .Replace("f15", "fnhs15").Replace("f14", "fnhs14").Replace("f13", "fnhs13").Replace("f12", "fnhs12").Replace("f11", "fnhs11")
                                    .Replace("f10", "fnhs10").Replace("f9", "fnhs9").Replace("f8", "fnhs8").Replace("f7", "fnhs7").Replace("f6", "fnhs6")
                                    .Replace("f5", "fnhs5").Replace("f4", "fnhs4").Replace("f3", "fnhs3").Replace("f2", "fnhs2").Replace("f1", "fnhs1");
                                        decNbhs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(m_strnhs1)) * decFl * (1 + decScsl), 2);
                                    }
                                }
                                else
                                {
                                    // When Common.isygz is not "1", only je, scje and nbje are
                                    // evaluated, and the hs forms are never built.
                                    decJe = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(qfjs)) * decFl, 2);
                                    m_strsfqfjs1 = qfjs.Replace("f40", "fs40").Replace("f39", "fs39").Replace("f38", "fs38").Replace("f37", "fs37").Replace("f36", "fs36")
                                                .Replace("f35", "fs35").Replace("f34", "fs34").Replace("f33", "fs33").Replace("f32", "fs32").Replace("f31", "fs31")
                                                .Replace("f30", "fs30").Replace("f29", "fs29").Replace("f28", "fs28").Replace("f27", "fs27").Replace("f26", "fs26")
                                                .Replace("f25", "fs25").Replace("f24", "fs24").Replace("f23", "fs23").Replace("f22", "fs22").Replace("f21", "fs21")
                                                .Replace("f20", "fs20").Replace("f19", "fs19").Replace("f18", "fs18").Replace("f17", "fs17").Replace("f16", "fs16")
                                                .Replace("f15", "fs15").Replace("f14", "fs14").Replace("f13", "fs13").Replace("f12", "fs12").Replace("f11", "fs11")
                                                .Replace("f10", "fs10").Replace("f9", "fs9").Replace("f8", "fs8").Replace("f7", "fs7").Replace("f6", "fs6")
                                                .Replace("f5", "fs5").Replace("f4", "fs4").Replace("f3", "fs3").Replace("f2", "fs2").Replace("f1", "fs1");
                                    decScje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(m_strsfqfjs1)) * decFl, 2);
                                    m_strnbqfjs1 = qfjs.Replace("f40", "fn40").Replace("f39", "fn39").Replace("f38", "fn38").Replace("f37", "fn37").Replace("f36", "fn36")
                                            .Replace("f35", "fn35").Replace("f34", "fn34").Replace("f33", "fn33").Replace("f32", "fn32").Replace("f31", "fn31")
                                            .Replace("f30", "fn30").Replace("f29", "fn29").Replace("f28", "fn28").Replace("f27", "fn27").Replace("f26", "fn26")
                                            .Replace("f25", "fn25").Replace("f24", "fn24").Replace("f23", "fn23").Replace("f22", "fn22").Replace("f21", "fn21")
                                            .Replace("f20", "fn20").Replace("f19", "fn19").Replace("f18", "fn18").Replace("f17", "fn17").Replace("f16", "fn16")
                                            .Replace("f15", "fn15").Replace("f14", "fn14").Replace("f13", "fn13").Replace("f12", "fn12").Replace("f11", "fn11")
                                            .Replace("f10", "fn10").Replace("f9", "fn9").Replace("f8", "fn8").Replace("f7", "fn7").Replace("f6", "fn6")
                                            .Replace("f5", "fn5").Replace("f4", "fn4").Replace("f3", "fn3").Replace("f2", "fn2").Replace("f1", "fn1");
                                    // nbje here comes from the fn form, just as in the
                                    // Common.isygz "1" path.
                                    decNbje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(m_strnbqfjs1)) * decFl, 2);
                                }
                            }
                            else
                            {
                                // A formula with no fN token, such as "rgf*0.2", is evaluated once
                                // and copied to scje and nbje. When Common.isygz is "1", schs and
                                // nbhs then depend on scsl in the block below.
                                decJe = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(qfjs)) * decFl, 2);
                                decScje = decJe;
                                decNbje = decJe;
                            }
                        }
                        // These writes happen for every non-bracket formula. That includes an iif
                        // that could not be parsed, in which case all three columns get 0.
                        dr["je"] = decJe;
                        dr["scje"] = decScje;
                        dr["nbje"] = decNbje;
                        //Common.isygz为1时，dr["schs"]此处取值的含税金额为表头金额与转换系数的积
                        //但经过计算后会出现实体转换系数维护表头含税金额不为0的情况dr["schs"]会出现为0的问题，所以需要检查对应的值
                        if (Common.isygz == "1")
                        {
                            // When scsl is set, schs and nbhs are rebuilt from the already rounded
                            // scje and nbje; for example, scje 1000.00 with decScsl 0.09 gives
                            // 1090.00. The decSchs and decNbhs values computed above are used only
                            // when scsl is empty or 0.
                            if (decScsl != 0)
                            {
                                dr["schs"] = Math.Round(decScje * (1 + decScsl), 2);//以decScsl优先计算
                                dr["nbhs"] = Math.Round(decNbje * (1 + decScsl), 2);
                            }
                            else
                            {
                                dr["schs"] = decSchs;
                                dr["nbhs"] = decNbhs;
                            }
                        }
                        // The xxgcf code is compared in lowercase. The check runs only with a
                        // positive dcmDehj and a formula text that mentions dehj, and it can
                        // overwrite the amounts just written with 0.
                        if ((m_strCode.ToLower() == "xxgcf") && dcmDehj > 0 && m_strfunc.Contains("dehj"))
                        {
                            // The dehj name is replaced by the number's default string form. For
                            // "iif(dehj<50000,dehj*0.01,0)" and dcmDehj 60000, the parts are
                            // "iif(60000<50000", "60000*0.01" and "0".
                            string[] m_arrDehj = m_strfunc.Replace("dehj", dcmDehj.ToString()).Split(",".ToCharArray());
                            // Only a formula with exactly three comma parts and a < in the first
                            // part is checked. Any other formula keeps its computed amounts.
                            if (m_arrDehj.Length == 3 && m_arrDehj[0].Contains("<"))
                            {
                                // Continuing the example, the condition "60000<50000" splits into
                                // "60000" and "50000".
                                string[] m_arr2 = m_arrDehj[0].Remove(0, 4).Split("<".ToCharArray());
                                // The four characters "iif(" were removed before the split, so
                                // the evaluator receives only the left side of the condition.
                                decimal decCurrentDehj = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(m_arr2[0])), 2);
                                // The limit is parsed directly from the second piece, so it must
                                // be a plain number. A "<=" condition would leave "=50000" there
                                // and make Convert.ToDecimal throw.
                                decimal decOldDehj = Convert.ToDecimal(m_arr2[1]);
                                // When the evaluated left side reaches or passes the limit, all
                                // amount columns are zeroed. In the example, 60000 >= 50000, so
                                // je, scje and nbje become 0, and schs and nbhs too when
                                // Common.isygz is "1". The later bl_edit calls then pass these
                                // zeros.
                                if (decCurrentDehj >= decOldDehj)
                                {
                                    dr["je"] = 0;
                                    dr["scje"] = 0;
                                    dr["nbje"] = 0;
                                    if (Common.isygz == "1")
                                    {
                                        dr["schs"] = 0;
                                        dr["nbhs"] = 0;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // An empty formula marks a summing row. je, scje and nbje restart at 0, and
                    // decSchs and decNbhs are still 0 from their declarations, so all five sums
                    // begin from zero.
                    decJe = 0;
                    decScje = 0;
                    decNbje = 0;
                    // When ishj is "1", the row's earlier siblings in its own table are summed.
                    // Any other value sums the direct children found in dtChild.
                    if (dr["ishj"].ToString() == "1")
                    {
                        foreach (DataRow mydr in dr.Table.Rows)
                        {
                            // Siblings are rows whose layerid has the same length and a smaller
                            // numeric value, with the same fyid. For layerid "003", the rows "001"
                            // and "002" of that fyid are added. layerid must be integer text
                            // because Convert.ToInt32 parses it, and a row never matches itself.
                            if (mydr["layerid"].ToString().Length == dr["layerid"].ToString().Length &&
                                Convert.ToInt32(mydr["layerid"]) < Convert.ToInt32(dr["layerid"]) && mydr["fyid"].ToString() == dr["fyid"].ToString())
                            {
                                // Amounts are read as they stand now, so sibling rows must already
                                // be computed. A DBNull cell in a summed column makes
                                // Convert.ToDecimal throw.
                                decJe += Convert.ToDecimal(mydr["je"]);
                                decScje += Convert.ToDecimal(mydr["scje"]);
                                decNbje += Convert.ToDecimal(mydr["nbje"]);
                                if (Common.isygz == "1")
                                {
                                    // The hs sums are collected only when Common.isygz is "1",
                                    // matching the columns written in that mode.
                                    decSchs += Convert.ToDecimal(mydr["schs"]);
                                    decNbhs += Convert.ToDecimal(mydr["nbhs"]);
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (DataRow mydr in dtChild.Rows)
                        {
                            // A direct child's layerid starts with this row's layerid and is
                            // exactly three characters longer. For "002", the rows "002001" and
                            // "002002" are added, but "002001001" is not.
                            if (mydr["layerid"].ToString().Length > dr["layerid"].ToString().Length
                                && mydr["layerid"].ToString().StartsWith(dr["layerid"].ToString())
                                && mydr["layerid"].ToString().Length == dr["layerid"].ToString().Length + 3)
                            {
                                // Children must be processed before their parent, for the same
                                // reason as siblings: their stored je, scje and nbje are read as
                                // they are.
                                decJe += Convert.ToDecimal(mydr["je"]);
                                decScje += Convert.ToDecimal(mydr["scje"]);
                                decNbje += Convert.ToDecimal(mydr["nbje"]);
                                if (Common.isygz == "1")
                                {
                                    decSchs += Convert.ToDecimal(mydr["schs"]);
                                    decNbhs += Convert.ToDecimal(mydr["nbhs"]);
                                }
                            }
                        }
                    }
                    // Summing rows write their totals directly. They skip the scsl recomputation
                    // and the xxgcf check used by formula rows.
                    dr["je"] = decJe;
                    dr["scje"] = decScje;
                    dr["nbje"] = decNbje;
                    if (Common.isygz == "1")
                    {
                        dr["schs"] = decSchs;
                        dr["nbhs"] = decNbhs;
                    }
                }
                /*********记录安第表体项目的名称，工程量，单价，合价的值*****/
                if (m_strCode.Length > 0)
                {
                    // Rows with a code pass their amounts to bl_edit under the code itself and its
                    // s, n, shs and nhs prefixed forms. Code RGF gives RGF, sRGF, nRGF, shsRGF and
                    // nhsRGF. The values are read back from dr as strings, so any zeroing or
                    // summing done above is what gets passed.
                    computetjbjs.bl_edit(m_strCode, dr["je"].ToString());
                    computetjbjs.bl_edit("s" + m_strCode, dr["scje"].ToString());
                    computetjbjs.bl_edit("n" + m_strCode, dr["nbje"].ToString());
                    if (Common.isygz == "1")
                    {
                        computetjbjs.bl_edit("shs" + m_strCode, dr["schs"].ToString());
                        computetjbjs.bl_edit("nhs" + m_strCode, dr["nbhs"].ToString());
                    }
                }
                /*********记录安第表头费用程序的值*****/
                computetjbjs.bl_edit("f" + dr["sortid"].ToString(), dr["je"].ToString());
                // Every row, with or without a code, is also passed under names built from sortid.
                // Sortid 3 gives f3, fs3 and fn3, plus fshs3 and fnhs3 when Common.isygz is "1".
                // These are the same names the formula rewriting above produces from the token f3.
                computetjbjs.bl_edit("fs" + dr["sortid"].ToString(), dr["scje"].ToString());
                computetjbjs.bl_edit("fn" + dr["sortid"].ToString(), dr["nbje"].ToString());
                if (Common.isygz == "1")
                {
                    // The hs names are passed only when Common.isygz is "1", because only then are
                    // schs and nbhs computed for the row.
                    computetjbjs.bl_edit("fshs" + dr["sortid"].ToString(), dr["schs"].ToString());
                    computetjbjs.bl_edit("fnhs" + dr["sortid"].ToString(), dr["nbhs"].ToString());
                }
            }
            catch (Exception err)
            {
                // Any exception from parsing, conversion or evaluation leaves the method here.
                // Columns of dr and names already passed to computetjbjs stay as they were set
                // before the failure.
                throw err;
            }
        }
    }
}
