/*
 * Computes one fee summary row's amounts at three price levels (je, scje and nbje) and passes them
 * to computetjbjs so that rows handled later can refer to them. m_mthAddFyblsLastRow reads the
 * row's lowercased qfjs formula and its rate. For a formula, it passes the text to
 * computetjbjs.GetJsblz once per level, giving bracketed names an "s" or "n" prefix and rewriting
 * each fN reference to fsN or fnN. A row without a formula instead adds up rows of its own table
 * or of dtChild. An iif formula is split into a condition and two branches, and m_blnIifHolds
 * picks the branch by comparing the rounded left side with a numeric right side. Each finished row
 * is published under its code and under f, fs and fn plus its sortid, so a row can only use values
 * from rows that went through this method before it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;

namespace LibComputeTJB
{
    /// <summary>
    /// 预算或结算计算
    /// </summary>
    public partial class ComputeTJB1 {
        /// <summary>
        /// Whether an iif condition holds for its two sides. The operator is read from the
        /// condition text: "<>" and "!=" unequal, then ">=", "<=", ">", "<", else equal.
        /// </summary>
        public static bool m_blnIifHolds(string strCondition, decimal dcmLeft, decimal dcmRight) {
            // Checked first because "<>" also contains ">" and "<", and "!=" would otherwise fall
            // through to the equal case; "rgf<>5" with left 5 and right 5 gives false.
            if (strCondition.Contains("<>") || strCondition.Contains("!=")) return dcmLeft != dcmRight;
            // ">=" is tested before ">" because any text holding ">=" also holds ">"; "rgf>=100"
            // with 100 and 100 holds, where a plain ">" test would not.
            if (strCondition.Contains(">=")) return dcmLeft >= dcmRight;
            // Reached only when "<>", "!=" and ">=" are absent, so "<=" here is unambiguous; left
            // 3.5 and right 4 holds.
            if (strCondition.Contains("<=")) return dcmLeft <= dcmRight;
            // A lone ">" once the two-character forms are ruled out; text such as "=>" also lands
            // here and is treated as greater than.
            if (strCondition.Contains(">")) return dcmLeft > dcmRight;
            // Only strict less-than is left at this point, because "<=" and "<>" were caught
            // above.
            if (strCondition.Contains("<")) return dcmLeft < dcmRight;
            // Anything else, including "=", "==" or a condition with no operator at all, is
            // treated as an equality test of the two numbers.
            return dcmLeft == dcmRight;
        }

        /// <summary>
        /// 获取汇总行的值
        /// </summary>
        /// <param name="strcz">计算方式</param>
        /// <param name="dr"></param>
        /// <param name="dtChild"></param>
        /// <param name="dcmDehj">dehj 的值</param>
        private void m_mthAddFyblsLastRow(string strcz, DataRow dr, DataTable dtChild,decimal dcmDehj) {
            // Fills je, scje and nbje of one fee summary row at three price levels, then publishes
            // them as variables for later rows. A non-empty qfjs formula is evaluated and
            // multiplied by the rate; an empty one sums other rows. Any exception goes to the
            // caller, so the row can be left part written.
            try {
                // Holds the formula text and is rewritten in place as the method works through its
                // forms; after an iif it holds the chosen branch.
                string strfz = "";
                // The three totals for je, scje and nbje. Their starting value of 0 is what gets
                // written when an iif has no usable condition or does not split into three comma
                // parts.
                decimal dcmhjz = 0;
                decimal dcmhjz_s = 0;
                decimal dcmhjz_n = 0;
                // Always replaced from fl1 or fl below before it is used.
                decimal dcmfl = 0;
                // strxx and stryy hold the scje and nbje variants of a formula; in the bracket
                // path strxx instead holds a bracketed name.
                string strxx = "";
                string stryy = "";
                // rr keeps the lowercased formula before it is rewritten, so the bracket rewrites
                // and the xxgcf rule can start again from the full text.
                string rr = "";
                string strCode = "";
                if (dr[7].ToString() == "ZZFY") {

                }
                // The formula is lowercased so "iif", "[", "dehj" and the f-number checks match
                // however it was typed. Variable names it refers to must therefore be lowercase
                // wherever they are read.
                strfz = dr["qfjs"].ToString().ToLower();
                // The flag is compared as the text "1.00", so the variable store must return it in
                // that exact form for fl1 to be used. An empty rate counts as factor 1, not 0. A
                // rate is a percentage, so 12 gives 0.12.
                if (computetjbjs.GetJsblz("usefl1") == "1.00") {
                    // Example: with usefl1 set and fl1 = 12, the rate is 0.12, so a formula result
                    // of 1234.567 becomes Math.Round(148.14804, 2) = 148.15. Convert.ToDecimal
                    // throws on non-numeric text, and that exception reaches the caller.
                    dcmfl = dr["fl1"].ToString().Length == 0 ? 1 : (Convert.ToDecimal(dr["fl1"]) / 100);
                }
                else {
                    // The same percentage rule applies to fl when usefl1 is anything else,
                    // including a missing or differently formatted flag; fl = 100 leaves results
                    // unscaled and fl = 0 makes every amount 0.
                    dcmfl = dr["fl"].ToString().Length == 0 ? 1 : (Convert.ToDecimal(dr["fl"]) / 100);
                }
                // The code keeps its case here; it is published under this exact spelling at the
                // end.
                strCode = dr["code"].ToString();
                // A row with a formula is evaluated; a row without one becomes a sum of other rows
                // in the else branch.
                if (strfz.Length > 0) {
                    // Bracket form: each [name] is a variable that also exists as "s"+name and
                    // "n"+name. The formula is evaluated three times: bare for je, with the "s"
                    // prefix for scje, and with the "n" prefix for nbje.
                    if (strfz.Contains("[") && strfz.Contains("]")) {
                        //计算方式中包含[*]
                        int strcount = ComputeTJBFB.m_intContainCount(strfz, "[", true);
                        // Only the count that ComputeTJBFB.m_intContainCount returns for "["
                        // decides between the single-name path and the multi-name path.
                        if (strcount == 1) {
                            // Single bracket example: "[rgf]*0.5" gives strxx "rgf", and je is
                            // evaluated from "rgf*0.5".
                            strxx = strfz.Substring(strfz.IndexOf('[') + 1, strfz.IndexOf(']') - (strfz.IndexOf('[') + 1)); //获取两个[]之间的字符串
                            // rr keeps the bracketed text, because strfz loses its brackets on the
                            // next line and the s and n rewrites need to find "[rgf]" again.
                            rr = strfz;
                            // Removing every bracket turns the formula into plain variable names
                            // for the base level: "[rgf]*0.5" becomes "rgf*0.5".
                            strfz = strfz.Replace("[", "").Replace("]", "");
                            //计算
                            dcmhjz = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strfz)) * dcmfl, 2);
                            // Math.Round on a decimal without a mode rounds halves to even, so
                            // 2.345 becomes 2.34 and 2.355 becomes 2.36; the rate is applied
                            // before this rounding.
                            dr["je"] = dcmhjz;
                            // Only the bracketed name gets the prefix: "[rgf]*0.5" becomes
                            // "srgf*0.5".
                            strfz = rr.Replace("[" + strxx + "]", "s" + strxx);
                            // scje comes from the "s" variable that the row coded rgf published,
                            // using the same rate. It is written before nbje is computed, so a
                            // failure in the next call leaves je and scje already set.
                            dcmhjz_s = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strfz)) * dcmfl, 2);
                            dr["scje"] = dcmhjz_s;
                            // Rebuilt from rr rather than from the "s" text, so the prefix is
                            // applied to the bare name only once: "[rgf]*0.5" gives "nrgf*0.5".
                            strfz = rr.Replace("[" + strxx + "]", "n" + strxx);
                            dcmhjz_n = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strfz)) * dcmfl, 2);
                            // Apart from the publishing at the end, nothing else changes the row
                            // in this path; the xxgcf rule and the f-number rewrites apply only to
                            // formulas without brackets.
                            dr["nbje"] = dcmhjz_n;

                        }
                        else {
                            // Several brackets: the names are collected first, then the formula is
                            // rebuilt once per price level. Here only the bracketed occurrences
                            // get the prefix.
                            string[] str = new string[strcount];
                            // tempstr is a scratch copy consumed token by token, while strfz stays
                            // whole for the three rebuilds below.
                            string tempstr = strfz;
                            // After a token is removed, the leading character of the rest is also
                            // dropped. For "[a]+[b]", removing "[a]" leaves "+[b]", which is cut
                            // to "[b]" for the next pass.
                            for (int ll = 0; ll < strcount; ll++) {
                                // Each pass takes the first remaining "[...]" pair, so names are
                                // collected in the order they appear: "[a]+[b]" gives str = {"a",
                                // "b"}.
                                strxx = tempstr.Substring(tempstr.IndexOf('[') + 1, tempstr.IndexOf(']') - (tempstr.IndexOf('[') + 1)); //获取两个[]之间的字符串
                                // A name used twice is stored twice; replacing it a second time
                                // finds nothing and changes nothing.
                                str[ll] = strxx;
                                // Removes the name plus its two brackets, which is strxx.Length +
                                // 2 characters; for "[ab]" that is 4.
                                tempstr = tempstr.Remove(tempstr.IndexOf('['), strxx.Length + 2);
                                // Without this check the last token would leave an empty string,
                                // and Substring(1, -1) would throw.
                                if (tempstr.Length > 0)
                                    tempstr = tempstr.Substring(1, tempstr.Length - 1);
                            }
                            // Each level restarts from the full bracketed formula, so one level's
                            // prefix never carries into another.
                            tempstr = strfz;
                            // Example: "[a]+[b]" becomes "a+b" for je, "sa+sb" for scje and
                            // "na+nb" for nbje.
                            for (int ll = 0; ll < strcount; ll++) {
                                // Replace covers every occurrence of the token, so "[a]*[a]"
                                // becomes "a*a" in one pass.
                                tempstr = tempstr.Replace("[" + str[ll] + "]", str[ll]);
                            }
                            // Uses the same rate and two-place rounding as the single-name path.
                            dcmhjz = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(tempstr)) * dcmfl, 2);
                            // je is stored before the other two levels are evaluated, so a failure
                            // in either later call leaves only je updated.
                            dr["je"] = dcmhjz;
                            tempstr = strfz;
                            for (int ll = 0; ll < strcount; ll++) {
                                // Names outside brackets keep their spelling: "[a]+b" becomes
                                // "sa+b", so b contributes its base value at this level.
                                tempstr = tempstr.Replace("[" + str[ll] + "]", "s" + str[ll]);
                            }
                            dcmhjz_s = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(tempstr)) * dcmfl, 2);
                            dr["scje"] = dcmhjz_s;
                            tempstr = strfz;
                            for (int ll = 0; ll < strcount; ll++) {
                                // Example: "[rgf]+[clf]*0.1" is evaluated as "nrgf+nclf*0.1" for
                                // nbje.
                                tempstr = tempstr.Replace("[" + str[ll] + "]", "n" + str[ll]);
                            }
                            dcmhjz_n = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(tempstr)) * dcmfl, 2);
                            dr["nbje"] = dcmhjz_n;
                        }
                    }
                    else {
                        // rr keeps the whole lowercased formula for the xxgcf check further down,
                        // because strfz is overwritten with the chosen iif branch.
                        rr = strfz;
                        // dc1 and dc2 are shared by the iif test and the xxgcf rule; each use
                        // assigns them before reading them.
                        decimal dc1, dc2;
                        // Conditional form iif(cond,then,else). The condition is tested once, at
                        // the base price level. The scje and nbje values come from the same chosen
                        // branch, even if their own values would have tested differently.
                        if (strfz.ToLower().StartsWith("iif")) {
                            strxx = ""; stryy = "";
                            //以下判断方式中是否包含小标B【数量】，如果包含，则将数量替换成对应的数量大写英文如SLFX,并且给数量赋值，其他类型依此类推								 
                            if (strfz.Contains("f1") || strfz.Contains("f2") || strfz.Contains("f3") || strfz.Contains("f4") || strfz.Contains("f5") || strfz.Contains("f6") || strfz.Contains("f7") || strfz.Contains("f8") || strfz.Contains("f9") || strfz.Contains("f10") || strfz.Contains("f11") || strfz.Contains("f12") || strfz.Contains("f13") || strfz.Contains("f14") || strfz.Contains("f15") || strfz.Contains("f16") || strfz.Contains("f17") || strfz.Contains("f18") || strfz.Contains("f19") || strfz.Contains("f20") || strfz.Contains("f21") || strfz.Contains("f22") || strfz.Contains("f23") || strfz.Contains("f24") || strfz.Contains("f25") || strfz.Contains("f26") || strfz.Contains("f27") || strfz.Contains("f28") || strfz.Contains("f29") || strfz.Contains("f30") || strfz.Contains("f31") || strfz.Contains("f32") || strfz.Contains("f33") || strfz.Contains("f34") || strfz.Contains("f35") || strfz.Contains("f36") || strfz.Contains("f37") || strfz.Contains("f38") || strfz.Contains("f39") || strfz.Contains("f40")) {
                                //给技术工资
                                strxx = strfz.Replace("f40", "fs40").Replace("f39", "fs39").Replace("f38", "fs38").Replace("f37", "fs37").Replace("f36", "fs36").Replace("f35", "fs35").Replace("f34", "fs34").Replace("f33", "fs33").Replace("f32", "fs32").Replace("f31", "fs31").Replace("f30", "fs30").Replace("f29", "fs29").Replace("f28", "fs28").Replace("f27", "fs27").Replace("f26", "fs26").Replace("f25", "fs25").Replace("f24", "fs24").Replace("f23", "fs23").Replace("f22", "fs22").Replace("f21", "fs21").Replace("f20", "fs20").Replace("f19", "fs19").Replace("f18", "fs18").Replace("f17", "fs17").Replace("f16", "fs16").Replace("f15", "fs15").Replace("f14", "fs14").Replace("f13", "fs13").Replace("f12", "fs12").Replace("f11", "fs11").Replace("f10", "fs10").Replace("f9", "fs9").Replace("f8", "fs8").Replace("f7", "fs7").Replace("f6", "fs6").Replace("f5", "fs5").Replace("f4", "fs4").Replace("f3", "fs3").Replace("f2", "fs2").Replace("f1", "fs1");
                                //给内部材料
                                stryy = strfz.Replace("f40", "fn40").Replace("f39", "fn39").Replace("f38", "fn38").Replace("f37", "fn37").Replace("f36", "fn36").Replace("f35", "fn35").Replace("f34", "fn34").Replace("f33", "fn33").Replace("f32", "fn32").Replace("f31", "fn31").Replace("f30", "fn30").Replace("f29", "fn29").Replace("f28", "fn28").Replace("f27", "fn27").Replace("f26", "fn26").Replace("f25", "fn25").Replace("f24", "fn24").Replace("f23", "fn23").Replace("f22", "fn22").Replace("f21", "fn21").Replace("f20", "fn20").Replace("f19", "fn19").Replace("f18", "fn18").Replace("f17", "fn17").Replace("f16", "fn16").Replace("f15", "fn15").Replace("f14", "fn14").Replace("f13", "fn13").Replace("f12", "fn12").Replace("f11", "fn11").Replace("f10", "fn10").Replace("f9", "fn9").Replace("f8", "fn8").Replace("f7", "fn7").Replace("f6", "fn6").Replace("f5", "fn5").Replace("f4", "fn4").Replace("f3", "fn3").Replace("f2", "fn2").Replace("f1", "fn1");
                            }
                            // Both sides start at zero so that a condition with no recognised
                            // operator leaves all three amounts at 0.
                            dc1 = 0;
                            dc2 = 0;
                            // A plain comma split, so the iif must have exactly three comma parts.
                            // A comma inside the condition or a branch breaks this. The row is
                            // then written as 0 at all three levels by the shared write after this
                            // block.
                            string[] a = strfz.Split(",".ToCharArray());
                            // Example: "iif(rgf>=100,f1*0.1,0)" splits into "iif(rgf>=100",
                            // "f1*0.1" and "0)". With two or four parts, everything inside is
                            // skipped and je, scje and nbje stay 0.
                            if (a.Length == 3) {
                                // Removes the four leading characters "iif(" and the one trailing
                                // ")" that closes the iif; a bracket closing inside the else
                                // branch stays.
                                a[0] = a[0].Remove(0, 4);
                                // Only one ")" is cut, so "0)" becomes "0", while an else branch
                                // such as "(f1+f2))" keeps its own closing bracket.
                                if (a[2].EndsWith(")")) {
                                    a[2] = a[2].Substring(0, a[2].Length - 1);
                                }
                                // b receives the two sides of the condition. b[1] is always read,
                                // so a condition with an operator but nothing after it leaves an
                                // empty right side, and Convert.ToDecimal throws.
                                string[] b;
                                // The operator is looked for in the order >, <, =; two-character
                                // forms ">=", "<>", "<=" and "!=" are split on as a whole.
                                if (a[0].Contains(">")) {
                                    // "<>" is in this list because "rgf<>5" also contains ">" and
                                    // so arrives here. When separators could match at the same
                                    // position, Split uses the one listed first, so ">=" is
                                    // removed whole rather than as ">".
                                    b = a[0].Split(new string[] { ">=", "<>", ">" }, StringSplitOptions.None);
                                    // The left side is a variable or expression rounded to 2
                                    // places. The right side must be a plain number, because
                                    // Convert.ToDecimal throws on anything else.
                                    dc1 = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(b[0])), 2);   //预算人工合计
                                    dc2 = Convert.ToDecimal(b[1]);            //预算定额数量
                                    // m_blnIifHolds reads the operator from the whole condition
                                    // again, so "<>" gives unequal and ">=" gives at-least, even
                                    // though all three forms came down this branch.
                                    if (m_blnIifHolds(a[0], dc1, dc2)) {
                                        //工程量大于定额量，执行A1点后的公式.人工合计是从此公式中取
                                        dcmhjz = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(a[1])) * dcmfl, 2);
                                        // The chosen branch is kept so it can be re-evaluated at
                                        // the other two price levels with its row references
                                        // rewritten.
                                        strfz = a[1];
                                        // Only references to other rows change between price
                                        // levels here. A branch without f-numbers gives the same
                                        // value at all three levels.
                                        if (strfz.Contains("f1") || strfz.Contains("f2") || strfz.Contains("f3") || strfz.Contains("f4") || strfz.Contains("f5") || strfz.Contains("f6") || strfz.Contains("f7") || strfz.Contains("f8") || strfz.Contains("f9") || strfz.Contains("f10") || strfz.Contains("f11") || strfz.Contains("f12") || strfz.Contains("f13") || strfz.Contains("f14") || strfz.Contains("f15") || strfz.Contains("f16") || strfz.Contains("f17") || strfz.Contains("f18") || strfz.Contains("f19") || strfz.Contains("f20") || strfz.Contains("f21") || strfz.Contains("f22") || strfz.Contains("f23") || strfz.Contains("f24") || strfz.Contains("f25") || strfz.Contains("f26") || strfz.Contains("f27") || strfz.Contains("f28") || strfz.Contains("f29") || strfz.Contains("f30") || strfz.Contains("f31") || strfz.Contains("f32") || strfz.Contains("f33") || strfz.Contains("f34") || strfz.Contains("f35") || strfz.Contains("f36") || strfz.Contains("f37") || strfz.Contains("f38") || strfz.Contains("f39") || strfz.Contains("f40")) {
                                            //给技术工资
                                            strxx = strfz.Replace("f40", "fs40").Replace("f39", "fs39").Replace("f38", "fs38").Replace("f37", "fs37").Replace("f36", "fs36").Replace("f35", "fs35").Replace("f34", "fs34").Replace("f33", "fs33").Replace("f32", "fs32").Replace("f31", "fs31").Replace("f30", "fs30").Replace("f29", "fs29").Replace("f28", "fs28").Replace("f27", "fs27").Replace("f26", "fs26").Replace("f25", "fs25").Replace("f24", "fs24").Replace("f23", "fs23").Replace("f22", "fs22").Replace("f21", "fs21").Replace("f20", "fs20").Replace("f19", "fs19").Replace("f18", "fs18").Replace("f17", "fs17").Replace("f16", "fs16").Replace("f15", "fs15").Replace("f14", "fs14").Replace("f13", "fs13").Replace("f12", "fs12").Replace("f11", "fs11").Replace("f10", "fs10").Replace("f9", "fs9").Replace("f8", "fs8").Replace("f7", "fs7").Replace("f6", "fs6").Replace("f5", "fs5").Replace("f4", "fs4").Replace("f3", "fs3").Replace("f2", "fs2").Replace("f1", "fs1");
                                            // Example: a true branch "f1*0.1" with rate 1 is
                                            // evaluated as "fs1*0.1", using the scje that the row
                                            // with sortid 1 published as fs1.
                                            dcmhjz_s = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strxx)) * dcmfl, 2);
                                            //给内部材料
                                            stryy = strfz.Replace("f40", "fn40").Replace("f39", "fn39").Replace("f38", "fn38").Replace("f37", "fn37").Replace("f36", "fn36").Replace("f35", "fn35").Replace("f34", "fn34").Replace("f33", "fn33").Replace("f32", "fn32").Replace("f31", "fn31").Replace("f30", "fn30").Replace("f29", "fn29").Replace("f28", "fn28").Replace("f27", "fn27").Replace("f26", "fn26").Replace("f25", "fn25").Replace("f24", "fn24").Replace("f23", "fn23").Replace("f22", "fn22").Replace("f21", "fn21").Replace("f20", "fn20").Replace("f19", "fn19").Replace("f18", "fn18").Replace("f17", "fn17").Replace("f16", "fn16").Replace("f15", "fn15").Replace("f14", "fn14").Replace("f13", "fn13").Replace("f12", "fn12").Replace("f11", "fn11").Replace("f10", "fn10").Replace("f9", "fn9").Replace("f8", "fn8").Replace("f7", "fn7").Replace("f6", "fn6").Replace("f5", "fn5").Replace("f4", "fn4").Replace("f3", "fn3").Replace("f2", "fn2").Replace("f1", "fn1");
                                            // nbje uses "fn1*0.1", the same branch read at the
                                            // third level.
                                            dcmhjz_n = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(stryy)) * dcmfl, 2);
                                        }
                                        else {
                                            //固定值
                                            dcmhjz_s = dcmhjz;
                                            // Copying the base value means a branch using only
                                            // named variables gives scje = nbje = je, even if
                                            // those names have s and n variants.
                                            dcmhjz_n = dcmhjz;
                                        }
                                    }
                                    else {
                                        //工程量不大于定额量，执行,后的公式
                                        dcmhjz = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(a[2])) * dcmfl, 2);
                                        // The else branch becomes the formula whose row references
                                        // are rewritten, just as a[1] does in the true case.
                                        strfz = a[2];
                                        // Any "f" followed by a digit from 1 to 9 passes this
                                        // test, because "f10" to "f40" all contain one of "f1" to
                                        // "f4"; "f0" alone does not.
                                        if (strfz.Contains("f1") || strfz.Contains("f2") || strfz.Contains("f3") || strfz.Contains("f4") || strfz.Contains("f5") || strfz.Contains("f6") || strfz.Contains("f7") || strfz.Contains("f8") || strfz.Contains("f9") || strfz.Contains("f10") || strfz.Contains("f11") || strfz.Contains("f12") || strfz.Contains("f13") || strfz.Contains("f14") || strfz.Contains("f15") || strfz.Contains("f16") || strfz.Contains("f17") || strfz.Contains("f18") || strfz.Contains("f19") || strfz.Contains("f20") || strfz.Contains("f21") || strfz.Contains("f22") || strfz.Contains("f23") || strfz.Contains("f24") || strfz.Contains("f25") || strfz.Contains("f26") || strfz.Contains("f27") || strfz.Contains("f28") || strfz.Contains("f29") || strfz.Contains("f30") || strfz.Contains("f31") || strfz.Contains("f32") || strfz.Contains("f33") || strfz.Contains("f34") || strfz.Contains("f35") || strfz.Contains("f36") || strfz.Contains("f37") || strfz.Contains("f38") || strfz.Contains("f39") || strfz.Contains("f40")) {
                                            //给技术工资
                                            strxx = strfz.Replace("f40", "fs40").Replace("f39", "fs39").Replace("f38", "fs38").Replace("f37", "fs37").Replace("f36", "fs36").Replace("f35", "fs35").Replace("f34", "fs34").Replace("f33", "fs33").Replace("f32", "fs32").Replace("f31", "fs31").Replace("f30", "fs30").Replace("f29", "fs29").Replace("f28", "fs28").Replace("f27", "fs27").Replace("f26", "fs26").Replace("f25", "fs25").Replace("f24", "fs24").Replace("f23", "fs23").Replace("f22", "fs22").Replace("f21", "fs21").Replace("f20", "fs20").Replace("f19", "fs19").Replace("f18", "fs18").Replace("f17", "fs17").Replace("f16", "fs16").Replace("f15", "fs15").Replace("f14", "fs14").Replace("f13", "fs13").Replace("f12", "fs12").Replace("f11", "fs11").Replace("f10", "fs10").Replace("f9", "fs9").Replace("f8", "fs8").Replace("f7", "fs7").Replace("f6", "fs6").Replace("f5", "fs5").Replace("f4", "fs4").Replace("f3", "fs3").Replace("f2", "fs2").Replace("f1", "fs1");
                                            // strxx here was built from the else branch, so an
                                            // else branch "f12*0.5" is evaluated as "fs12*0.5" for
                                            // scje.
                                            dcmhjz_s = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strxx)) * dcmfl, 2);
                                            //给内部材料
                                            stryy = strfz.Replace("f40", "fn40").Replace("f39", "fn39").Replace("f38", "fn38").Replace("f37", "fn37").Replace("f36", "fn36").Replace("f35", "fn35").Replace("f34", "fn34").Replace("f33", "fn33").Replace("f32", "fn32").Replace("f31", "fn31").Replace("f30", "fn30").Replace("f29", "fn29").Replace("f28", "fn28").Replace("f27", "fn27").Replace("f26", "fn26").Replace("f25", "fn25").Replace("f24", "fn24").Replace("f23", "fn23").Replace("f22", "fn22").Replace("f21", "fn21").Replace("f20", "fn20").Replace("f19", "fn19").Replace("f18", "fn18").Replace("f17", "fn17").Replace("f16", "fn16").Replace("f15", "fn15").Replace("f14", "fn14").Replace("f13", "fn13").Replace("f12", "fn12").Replace("f11", "fn11").Replace("f10", "fn10").Replace("f9", "fn9").Replace("f8", "fn8").Replace("f7", "fn7").Replace("f6", "fn6").Replace("f5", "fn5").Replace("f4", "fn4").Replace("f3", "fn3").Replace("f2", "fn2").Replace("f1", "fn1");
                                            // The rewrite is plain text replacement, so every "f"
                                            // followed by a digit anywhere in the branch gets the
                                            // "n", not only whole row references.
                                            dcmhjz_n = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(stryy)) * dcmfl, 2);
                                        }
                                        else {
                                            //固定值
                                            dcmhjz_s = dcmhjz;
                                            // A fixed branch such as "0" gives 0 at all three
                                            // levels once the rate is applied.
                                            dcmhjz_n = dcmhjz;
                                        }
                                    }
                                }
                                else if (a[0].Contains("<")) {
                                    // "<>" never gets here because the ">" branch takes it. Only
                                    // "<=" and "<" are split on, with "<=" listed first so it is
                                    // removed whole.
                                    b = a[0].Split(new string[] { "<=", "<" }, StringSplitOptions.None);
                                    // Example: "iif(rgf<50,...)" where GetJsblz returns 49.996 for
                                    // rgf gives dc1 = 50.00, so the less-than test fails.
                                    dc1 = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(b[0])), 2);   //预算人工合计
                                    dc2 = Convert.ToDecimal(b[1]);            //预算定额数量
                                    // Each operator's two cases together cover every outcome, so
                                    // one branch is always taken once the operator is found.
                                    if (m_blnIifHolds(a[0], dc1, dc2)) {
                                        //工程量小于定额量，执行A1点后的公式.人工合计是从此公式中取
                                        dcmhjz = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(a[1])) * dcmfl, 2);
                                        // From here the true branch is handled as in the ">" case:
                                        // the base value comes from a[1], then fs and fn variants
                                        // are evaluated if the branch has row references.
                                        strfz = a[1];
                                        if (strfz.Contains("f1") || strfz.Contains("f2") || strfz.Contains("f3") || strfz.Contains("f4") || strfz.Contains("f5") || strfz.Contains("f6") || strfz.Contains("f7") || strfz.Contains("f8") || strfz.Contains("f9") || strfz.Contains("f10") || strfz.Contains("f11") || strfz.Contains("f12") || strfz.Contains("f13") || strfz.Contains("f14") || strfz.Contains("f15") || strfz.Contains("f16") || strfz.Contains("f17") || strfz.Contains("f18") || strfz.Contains("f19") || strfz.Contains("f20") || strfz.Contains("f21") || strfz.Contains("f22") || strfz.Contains("f23") || strfz.Contains("f24") || strfz.Contains("f25") || strfz.Contains("f26") || strfz.Contains("f27") || strfz.Contains("f28") || strfz.Contains("f29") || strfz.Contains("f30") || strfz.Contains("f31") || strfz.Contains("f32") || strfz.Contains("f33") || strfz.Contains("f34") || strfz.Contains("f35") || strfz.Contains("f36") || strfz.Contains("f37") || strfz.Contains("f38") || strfz.Contains("f39") || strfz.Contains("f40")) {
                                            //给技术工资
                                            strxx = strfz.Replace("f40", "fs40").Replace("f39", "fs39").Replace("f38", "fs38").Replace("f37", "fs37").Replace("f36", "fs36").Replace("f35", "fs35").Replace("f34", "fs34").Replace("f33", "fs33").Replace("f32", "fs32").Replace("f31", "fs31").Replace("f30", "fs30").Replace("f29", "fs29").Replace("f28", "fs28").Replace("f27", "fs27").Replace("f26", "fs26").Replace("f25", "fs25").Replace("f24", "fs24").Replace("f23", "fs23").Replace("f22", "fs22").Replace("f21", "fs21").Replace("f20", "fs20").Replace("f19", "fs19").Replace("f18", "fs18").Replace("f17", "fs17").Replace("f16", "fs16").Replace("f15", "fs15").Replace("f14", "fs14").Replace("f13", "fs13").Replace("f12", "fs12").Replace("f11", "fs11").Replace("f10", "fs10").Replace("f9", "fs9").Replace("f8", "fs8").Replace("f7", "fs7").Replace("f6", "fs6").Replace("f5", "fs5").Replace("f4", "fs4").Replace("f3", "fs3").Replace("f2", "fs2").Replace("f1", "fs1");
                                            // The chain above replaces from f40 down to f1, so
                                            // "f12" becomes "fs12" before the "f1" replacement
                                            // runs, and "fs12" no longer contains "f1".
                                            dcmhjz_s = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strxx)) * dcmfl, 2);
                                            //给内部材料
                                            stryy = strfz.Replace("f40", "fn40").Replace("f39", "fn39").Replace("f38", "fn38").Replace("f37", "fn37").Replace("f36", "fn36").Replace("f35", "fn35").Replace("f34", "fn34").Replace("f33", "fn33").Replace("f32", "fn32").Replace("f31", "fn31").Replace("f30", "fn30").Replace("f29", "fn29").Replace("f28", "fn28").Replace("f27", "fn27").Replace("f26", "fn26").Replace("f25", "fn25").Replace("f24", "fn24").Replace("f23", "fn23").Replace("f22", "fn22").Replace("f21", "fn21").Replace("f20", "fn20").Replace("f19", "fn19").Replace("f18", "fn18").Replace("f17", "fn17").Replace("f16", "fn16").Replace("f15", "fn15").Replace("f14", "fn14").Replace("f13", "fn13").Replace("f12", "fn12").Replace("f11", "fn11").Replace("f10", "fn10").Replace("f9", "fn9").Replace("f8", "fn8").Replace("f7", "fn7").Replace("f6", "fn6").Replace("f5", "fn5").Replace("f4", "fn4").Replace("f3", "fn3").Replace("f2", "fn2").Replace("f1", "fn1");
                                            // The rate applies at every level: a branch "f3" with
                                            // rate 0.5 and fn3 = 200 stores 100 as nbje.
                                            dcmhjz_n = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(stryy)) * dcmfl, 2);
                                        }
                                        else {
                                            //固定值
                                            dcmhjz_s = dcmhjz;
                                            dcmhjz_n = dcmhjz;
                                        }
                                    }
                                    else if (dc1 >= dc2) {
                                        //工程量不小于定额量，执行,后的公式
                                        dcmhjz = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(a[2])) * dcmfl, 2);
                                        // For "<", a false test means dc1 >= dc2, and for "<=" it
                                        // means dc1 > dc2, which also passes the check above; so
                                        // this branch handles every false result.
                                        strfz = a[2];
                                        if (strfz.Contains("f1") || strfz.Contains("f2") || strfz.Contains("f3") || strfz.Contains("f4") || strfz.Contains("f5") || strfz.Contains("f6") || strfz.Contains("f7") || strfz.Contains("f8") || strfz.Contains("f9") || strfz.Contains("f10") || strfz.Contains("f11") || strfz.Contains("f12") || strfz.Contains("f13") || strfz.Contains("f14") || strfz.Contains("f15") || strfz.Contains("f16") || strfz.Contains("f17") || strfz.Contains("f18") || strfz.Contains("f19") || strfz.Contains("f20") || strfz.Contains("f21") || strfz.Contains("f22") || strfz.Contains("f23") || strfz.Contains("f24") || strfz.Contains("f25") || strfz.Contains("f26") || strfz.Contains("f27") || strfz.Contains("f28") || strfz.Contains("f29") || strfz.Contains("f30") || strfz.Contains("f31") || strfz.Contains("f32") || strfz.Contains("f33") || strfz.Contains("f34") || strfz.Contains("f35") || strfz.Contains("f36") || strfz.Contains("f37") || strfz.Contains("f38") || strfz.Contains("f39") || strfz.Contains("f40")) {
                                            //给技术工资
                                            strxx = strfz.Replace("f40", "fs40").Replace("f39", "fs39").Replace("f38", "fs38").Replace("f37", "fs37").Replace("f36", "fs36").Replace("f35", "fs35").Replace("f34", "fs34").Replace("f33", "fs33").Replace("f32", "fs32").Replace("f31", "fs31").Replace("f30", "fs30").Replace("f29", "fs29").Replace("f28", "fs28").Replace("f27", "fs27").Replace("f26", "fs26").Replace("f25", "fs25").Replace("f24", "fs24").Replace("f23", "fs23").Replace("f22", "fs22").Replace("f21", "fs21").Replace("f20", "fs20").Replace("f19", "fs19").Replace("f18", "fs18").Replace("f17", "fs17").Replace("f16", "fs16").Replace("f15", "fs15").Replace("f14", "fs14").Replace("f13", "fs13").Replace("f12", "fs12").Replace("f11", "fs11").Replace("f10", "fs10").Replace("f9", "fs9").Replace("f8", "fs8").Replace("f7", "fs7").Replace("f6", "fs6").Replace("f5", "fs5").Replace("f4", "fs4").Replace("f3", "fs3").Replace("f2", "fs2").Replace("f1", "fs1");
                                            // The else branch's row references are read at the
                                            // scje level, with the same rate and rounding as je.
                                            dcmhjz_s = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strxx)) * dcmfl, 2);
                                            //给内部材料
                                            stryy = strfz.Replace("f40", "fn40").Replace("f39", "fn39").Replace("f38", "fn38").Replace("f37", "fn37").Replace("f36", "fn36").Replace("f35", "fn35").Replace("f34", "fn34").Replace("f33", "fn33").Replace("f32", "fn32").Replace("f31", "fn31").Replace("f30", "fn30").Replace("f29", "fn29").Replace("f28", "fn28").Replace("f27", "fn27").Replace("f26", "fn26").Replace("f25", "fn25").Replace("f24", "fn24").Replace("f23", "fn23").Replace("f22", "fn22").Replace("f21", "fn21").Replace("f20", "fn20").Replace("f19", "fn19").Replace("f18", "fn18").Replace("f17", "fn17").Replace("f16", "fn16").Replace("f15", "fn15").Replace("f14", "fn14").Replace("f13", "fn13").Replace("f12", "fn12").Replace("f11", "fn11").Replace("f10", "fn10").Replace("f9", "fn9").Replace("f8", "fn8").Replace("f7", "fn7").Replace("f6", "fn6").Replace("f5", "fn5").Replace("f4", "fn4").Replace("f3", "fn3").Replace("f2", "fn2").Replace("f1", "fn1");
                                            dcmhjz_n = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(stryy)) * dcmfl, 2);
                                        }
                                        else {
                                            //固定值
                                            dcmhjz_s = dcmhjz;
                                            dcmhjz_n = dcmhjz;
                                        }
                                    }
                                }
                                else if (a[0].Contains("=")) {
                                    // Reached only when the condition holds neither ">" nor "<".
                                    // "!=" is listed first so its "!" does not stay on the left
                                    // side. A doubled "==" splits into three parts with an empty
                                    // middle, and the empty b[1] makes Convert.ToDecimal throw.
                                    b = a[0].Split(new string[] { "!=", "=" }, StringSplitOptions.None);
                                    // Example: "iif(zje=0,f2,f3)" where zje is 0.004 gives dc1 =
                                    // 0.00, which equals 0 and selects f2.
                                    dc1 = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(b[0])), 2);   //预算人工合计
                                    dc2 = Convert.ToDecimal(b[1]);            //预算定额数量
                                    // The comparison is exact after rounding the left side to 2
                                    // places. A value of 9.996 rounds to 10.00 and so counts as
                                    // equal to 10.
                                    if (m_blnIifHolds(a[0], dc1, dc2)) {
                                        //工程量等于定额量，执行A1点后的公式.人工合计是从此公式中取
                                        dcmhjz = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(a[1])) * dcmfl, 2);
                                        strfz = a[1];
                                        if (strfz.Contains("f1") || strfz.Contains("f2") || strfz.Contains("f3") || strfz.Contains("f4") || strfz.Contains("f5") || strfz.Contains("f6") || strfz.Contains("f7") || strfz.Contains("f8") || strfz.Contains("f9") || strfz.Contains("f10") || strfz.Contains("f11") || strfz.Contains("f12") || strfz.Contains("f13") || strfz.Contains("f14") || strfz.Contains("f15") || strfz.Contains("f16") || strfz.Contains("f17") || strfz.Contains("f18") || strfz.Contains("f19") || strfz.Contains("f20") || strfz.Contains("f21") || strfz.Contains("f22") || strfz.Contains("f23") || strfz.Contains("f24") || strfz.Contains("f25") || strfz.Contains("f26") || strfz.Contains("f27") || strfz.Contains("f28") || strfz.Contains("f29") || strfz.Contains("f30") || strfz.Contains("f31") || strfz.Contains("f32") || strfz.Contains("f33") || strfz.Contains("f34") || strfz.Contains("f35") || strfz.Contains("f36") || strfz.Contains("f37") || strfz.Contains("f38") || strfz.Contains("f39") || strfz.Contains("f40")) {
                                            //给技术工资
                                            strxx = strfz.Replace("f40", "fs40").Replace("f39", "fs39").Replace("f38", "fs38").Replace("f37", "fs37").Replace("f36", "fs36").Replace("f35", "fs35").Replace("f34", "fs34").Replace("f33", "fs33").Replace("f32", "fs32").Replace("f31", "fs31").Replace("f30", "fs30").Replace("f29", "fs29").Replace("f28", "fs28").Replace("f27", "fs27").Replace("f26", "fs26").Replace("f25", "fs25").Replace("f24", "fs24").Replace("f23", "fs23").Replace("f22", "fs22").Replace("f21", "fs21").Replace("f20", "fs20").Replace("f19", "fs19").Replace("f18", "fs18").Replace("f17", "fs17").Replace("f16", "fs16").Replace("f15", "fs15").Replace("f14", "fs14").Replace("f13", "fs13").Replace("f12", "fs12").Replace("f11", "fs11").Replace("f10", "fs10").Replace("f9", "fs9").Replace("f8", "fs8").Replace("f7", "fs7").Replace("f6", "fs6").Replace("f5", "fs5").Replace("f4", "fs4").Replace("f3", "fs3").Replace("f2", "fs2").Replace("f1", "fs1");
                                            dcmhjz_s = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strxx)) * dcmfl, 2);
                                            //给内部材料
                                            stryy = strfz.Replace("f40", "fn40").Replace("f39", "fn39").Replace("f38", "fn38").Replace("f37", "fn37").Replace("f36", "fn36").Replace("f35", "fn35").Replace("f34", "fn34").Replace("f33", "fn33").Replace("f32", "fn32").Replace("f31", "fn31").Replace("f30", "fn30").Replace("f29", "fn29").Replace("f28", "fn28").Replace("f27", "fn27").Replace("f26", "fn26").Replace("f25", "fn25").Replace("f24", "fn24").Replace("f23", "fn23").Replace("f22", "fn22").Replace("f21", "fn21").Replace("f20", "fn20").Replace("f19", "fn19").Replace("f18", "fn18").Replace("f17", "fn17").Replace("f16", "fn16").Replace("f15", "fn15").Replace("f14", "fn14").Replace("f13", "fn13").Replace("f12", "fn12").Replace("f11", "fn11").Replace("f10", "fn10").Replace("f9", "fn9").Replace("f8", "fn8").Replace("f7", "fn7").Replace("f6", "fn6").Replace("f5", "fn5").Replace("f4", "fn4").Replace("f3", "fn3").Replace("f2", "fn2").Replace("f1", "fn1");
                                            dcmhjz_n = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(stryy)) * dcmfl, 2);
                                        }
                                        else {
                                            //固定值
                                            dcmhjz_s = dcmhjz;
                                            dcmhjz_n = dcmhjz;
                                        }
                                    }
                                    else {
                                        //工程量不等于定额量，执行,后的公式
                                        dcmhjz = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(a[2])) * dcmfl, 2);
                                        // In the "=" case, the false side covers "!=" conditions
                                        // whose sides are equal and "=" conditions whose sides
                                        // differ.
                                        strfz = a[2];
                                        if (strfz.Contains("f1") || strfz.Contains("f2") || strfz.Contains("f3") || strfz.Contains("f4") || strfz.Contains("f5") || strfz.Contains("f6") || strfz.Contains("f7") || strfz.Contains("f8") || strfz.Contains("f9") || strfz.Contains("f10") || strfz.Contains("f11") || strfz.Contains("f12") || strfz.Contains("f13") || strfz.Contains("f14") || strfz.Contains("f15") || strfz.Contains("f16") || strfz.Contains("f17") || strfz.Contains("f18") || strfz.Contains("f19") || strfz.Contains("f20") || strfz.Contains("f21") || strfz.Contains("f22") || strfz.Contains("f23") || strfz.Contains("f24") || strfz.Contains("f25") || strfz.Contains("f26") || strfz.Contains("f27") || strfz.Contains("f28") || strfz.Contains("f29") || strfz.Contains("f30") || strfz.Contains("f31") || strfz.Contains("f32") || strfz.Contains("f33") || strfz.Contains("f34") || strfz.Contains("f35") || strfz.Contains("f36") || strfz.Contains("f37") || strfz.Contains("f38") || strfz.Contains("f39") || strfz.Contains("f40")) {
                                            //给技术工资
                                            strxx = strfz.Replace("f40", "fs40").Replace("f39", "fs39").Replace("f38", "fs38").Replace("f37", "fs37").Replace("f36", "fs36").Replace("f35", "fs35").Replace("f34", "fs34").Replace("f33", "fs33").Replace("f32", "fs32").Replace("f31", "fs31").Replace("f30", "fs30").Replace("f29", "fs29").Replace("f28", "fs28").Replace("f27", "fs27").Replace("f26", "fs26").Replace("f25", "fs25").Replace("f24", "fs24").Replace("f23", "fs23").Replace("f22", "fs22").Replace("f21", "fs21").Replace("f20", "fs20").Replace("f19", "fs19").Replace("f18", "fs18").Replace("f17", "fs17").Replace("f16", "fs16").Replace("f15", "fs15").Replace("f14", "fs14").Replace("f13", "fs13").Replace("f12", "fs12").Replace("f11", "fs11").Replace("f10", "fs10").Replace("f9", "fs9").Replace("f8", "fs8").Replace("f7", "fs7").Replace("f6", "fs6").Replace("f5", "fs5").Replace("f4", "fs4").Replace("f3", "fs3").Replace("f2", "fs2").Replace("f1", "fs1");
                                            dcmhjz_s = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strxx)) * dcmfl, 2);
                                            //给内部材料
                                            stryy = strfz.Replace("f40", "fn40").Replace("f39", "fn39").Replace("f38", "fn38").Replace("f37", "fn37").Replace("f36", "fn36").Replace("f35", "fn35").Replace("f34", "fn34").Replace("f33", "fn33").Replace("f32", "fn32").Replace("f31", "fn31").Replace("f30", "fn30").Replace("f29", "fn29").Replace("f28", "fn28").Replace("f27", "fn27").Replace("f26", "fn26").Replace("f25", "fn25").Replace("f24", "fn24").Replace("f23", "fn23").Replace("f22", "fn22").Replace("f21", "fn21").Replace("f20", "fn20").Replace("f19", "fn19").Replace("f18", "fn18").Replace("f17", "fn17").Replace("f16", "fn16").Replace("f15", "fn15").Replace("f14", "fn14").Replace("f13", "fn13").Replace("f12", "fn12").Replace("f11", "fn11").Replace("f10", "fn10").Replace("f9", "fn9").Replace("f8", "fn8").Replace("f7", "fn7").Replace("f6", "fn6").Replace("f5", "fn5").Replace("f4", "fn4").Replace("f3", "fn3").Replace("f2", "fn2").Replace("f1", "fn1");
                                            dcmhjz_n = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(stryy)) * dcmfl, 2);
                                        }
                                        else {
                                            //固定值
                                            dcmhjz_s = dcmhjz;
                                            dcmhjz_n = dcmhjz;
                                        }
                                    }
                                }
                                // Written only when the condition had three parts. Otherwise the
                                // shared write below stores the zero defaults.
                                dr["je"] = dcmhjz;
                                dr["scje"] = dcmhjz_s;
                                dr["nbje"] = dcmhjz_n;
                            }
                        }
                        else {
                            // Plain formula: evaluated bare for je. The scje and nbje levels
                            // differ only through rewritten row references.
                            strxx = ""; stryy = "";
                            //以下判断方式中是否包含小标B【数量】，如果包含，则将数量替换成对应的数量大写英文如SLFX,并且给数量赋值，其他类型依此类推								 
                            if (strfz.Contains("f1") || strfz.Contains("f2") || strfz.Contains("f3") || strfz.Contains("f4") || strfz.Contains("f5") || strfz.Contains("f6") || strfz.Contains("f7") || strfz.Contains("f8") || strfz.Contains("f9") || strfz.Contains("f10") || strfz.Contains("f11") || strfz.Contains("f12") || strfz.Contains("f13") || strfz.Contains("f14") || strfz.Contains("f15") || strfz.Contains("f16") || strfz.Contains("f17") || strfz.Contains("f18") || strfz.Contains("f19") || strfz.Contains("f20") || strfz.Contains("f21") || strfz.Contains("f22") || strfz.Contains("f23") || strfz.Contains("f24") || strfz.Contains("f25") || strfz.Contains("f26") || strfz.Contains("f27") || strfz.Contains("f28") || strfz.Contains("f29") || strfz.Contains("f30") || strfz.Contains("f31") || strfz.Contains("f32") || strfz.Contains("f33") || strfz.Contains("f34") || strfz.Contains("f35") || strfz.Contains("f36") || strfz.Contains("f37") || strfz.Contains("f38") || strfz.Contains("f39") || strfz.Contains("f40")) {
                                // The base level evaluates the formula unchanged, so "f3+f4" reads
                                // the je values that the rows with sortid 3 and 4 published as f3
                                // and f4.
                                dcmhjz = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strfz)) * dcmfl, 2);
                                //给技术工资
                                strxx = strfz.Replace("f40", "fs40").Replace("f39", "fs39").Replace("f38", "fs38").Replace("f37", "fs37").Replace("f36", "fs36").Replace("f35", "fs35").Replace("f34", "fs34").Replace("f33", "fs33").Replace("f32", "fs32").Replace("f31", "fs31").Replace("f30", "fs30").Replace("f29", "fs29").Replace("f28", "fs28").Replace("f27", "fs27").Replace("f26", "fs26").Replace("f25", "fs25").Replace("f24", "fs24").Replace("f23", "fs23").Replace("f22", "fs22").Replace("f21", "fs21").Replace("f20", "fs20").Replace("f19", "fs19").Replace("f18", "fs18").Replace("f17", "fs17").Replace("f16", "fs16").Replace("f15", "fs15").Replace("f14", "fs14").Replace("f13", "fs13").Replace("f12", "fs12").Replace("f11", "fs11").Replace("f10", "fs10").Replace("f9", "fs9").Replace("f8", "fs8").Replace("f7", "fs7").Replace("f6", "fs6").Replace("f5", "fs5").Replace("f4", "fs4").Replace("f3", "fs3").Replace("f2", "fs2").Replace("f1", "fs1");
                                // Example: "f3+f4" becomes "fs3+fs4"; with fs3 = 100, fs4 = 50 and
                                // rate 0.1, scje is 15.00.
                                dcmhjz_s = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strxx)) * dcmfl, 2);
                                //给内部材料
                                stryy = strfz.Replace("f40", "fn40").Replace("f39", "fn39").Replace("f38", "fn38").Replace("f37", "fn37").Replace("f36", "fn36").Replace("f35", "fn35").Replace("f34", "fn34").Replace("f33", "fn33").Replace("f32", "fn32").Replace("f31", "fn31").Replace("f30", "fn30").Replace("f29", "fn29").Replace("f28", "fn28").Replace("f27", "fn27").Replace("f26", "fn26").Replace("f25", "fn25").Replace("f24", "fn24").Replace("f23", "fn23").Replace("f22", "fn22").Replace("f21", "fn21").Replace("f20", "fn20").Replace("f19", "fn19").Replace("f18", "fn18").Replace("f17", "fn17").Replace("f16", "fn16").Replace("f15", "fn15").Replace("f14", "fn14").Replace("f13", "fn13").Replace("f12", "fn12").Replace("f11", "fn11").Replace("f10", "fn10").Replace("f9", "fn9").Replace("f8", "fn8").Replace("f7", "fn7").Replace("f6", "fn6").Replace("f5", "fn5").Replace("f4", "fn4").Replace("f3", "fn3").Replace("f2", "fn2").Replace("f1", "fn1");
                                dcmhjz_n = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(stryy)) * dcmfl, 2);
                            }
                            else {
                                // With no row references, all three levels take the same value.
                                dcmhjz = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strfz)) * dcmfl, 2);
                                dcmhjz_s = dcmhjz;
                                dcmhjz_n = dcmhjz;
                            }
                        }
                        // Shared write for the iif and plain paths; for an iif that did not split
                        // into three parts, it stores the starting zeros.
                        dr["je"] = dcmhjz;
                        dr["scje"] = dcmhjz_s;
                        dr["nbje"] = dcmhjz_n;
                        // Extra rule for the row coded xxgcf. The original formula is re-read with
                        // dehj replaced by the value passed in. If its "<" condition does not
                        // hold, all three amounts are zeroed after they were already computed.
                        if (strCode.ToLower() == "xxgcf") {
                            //如果这一行引用了价差超过一定比例进行调整
                            if (dcmDehj > 0) {
                                // rr is the whole lowercased formula, so "dehj" matches whatever
                                // its original case; a formula without it keeps the amounts
                                // already written.
                                if (rr.Contains("dehj")) {
                                    //引用了dehj的值
                                    string[] dhds = rr.Replace("dehj", dcmDehj.ToString()).Split(",".ToCharArray());
                                    // Example: with dcmDehj = 1500, every "dehj" in the formula is
                                    // replaced by "1500" before the comma split, and the split
                                    // must give exactly three parts, as for an iif.
                                    if (dhds.Length == 3) {
                                        // Only a "<" in the first comma part is handled here; any
                                        // other operator leaves the amounts as computed.
                                        if (dhds[0].Contains("<")) {
                                            // strdhsz[0] is everything before the "<" in the first
                                            // comma part, and strdhsz[1] is the number after it.
                                            string[] strdhsz = dhds[0].Split("<".ToCharArray());
                                            dc1 = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strdhsz[0])), 2);   //预算人工合计
                                            dc2 = Convert.ToDecimal(strdhsz[1]);            //预算定额数量
                                            // Zeroing happens when the "<" condition fails. For
                                            // "jc<dehj" with dehj 1500, a left side of 1600 zeroes
                                            // je, scje and nbje, while 1400 keeps them.
                                            if (dc1 >= dc2) {
                                                //价差数量大于人材机合计数量，执行,后的公式
                                                dr["je"] = 0;
                                                // These zeros are what gets published under the code
                                                // and the sortid below, so later rows see 0 for this
                                                // row.
                                                dr["scje"] = 0;
                                                dr["nbje"] = 0;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    // Summing branch: all three totals start at zero, so a row with nothing to add
                    // publishes 0.
                    dcmhjz = 0; dcmhjz_s = 0; dcmhjz_n = 0;
                    // ishj "1" sums earlier rows at the same level in this row's own table. These
                    // are rows whose layerid has the same length and a smaller numeric value, and
                    // the same fyid. For example, row "0103" adds "0101" and "0102". Those rows
                    // must already be computed, and an empty amount makes Convert.ToDecimal throw.
                    if (dr["ishj"].ToString() == "1") {
                        //采取自动同层级计算模式，如果该行设置了自动求和，则跟此行同层级，且 code相同的行自动求和。计算效率最高。
                        foreach (DataRow ddr in dr.Table.Rows) {
                            // The length check keeps only the same level. The numeric comparison
                            // keeps only rows above this one.
                            if (ddr["layerid"].ToString().Length == dr["layerid"].ToString().Length && Convert.ToInt32(ddr["layerid"]) < Convert.ToInt32(dr["layerid"])) {
                                // fyid must match as text, so rows of another fee group at the
                                // same level are left out even when their layerid is smaller. A
                                // row with an empty fyid matches only other rows with an empty
                                // fyid.
                                if (ddr["fyid"].ToString() == dr["fyid"].ToString()) {
                                    // Example: with 0101 je = 100 and 0102 je = 250, row 0103 gets
                                    // je = 350. Values are read as the rows currently stand.
                                    dcmhjz += Convert.ToDecimal(ddr["je"]);
                                    dcmhjz_s += Convert.ToDecimal(ddr["scje"]);
                                    dcmhjz_n += Convert.ToDecimal(ddr["nbje"]);
                                }
                            }
                        }
                    }
                    else {
                        // Otherwise this sums every row in dtChild whose layerid starts with this
                        // row's layerid and is longer. Grandchildren count as well: "01" adds both
                        // "0101" and "010101".
                        foreach (DataRow ddr in dtChild.Rows) {
                            // Unlike the ishj path, this reads dtChild rather than the row's own
                            // table and ignores fyid. For example, "01" with 0101 = 100 and 010101
                            // = 40 gets 140.
                            if (ddr["layerid"].ToString().Length > dr["layerid"].ToString().Length && ddr["layerid"].ToString().StartsWith(dr["layerid"].ToString())) {
                                // No rate is applied to summed amounts; the children's values are
                                // added as stored.
                                dcmhjz += Convert.ToDecimal(ddr["je"]);
                                dcmhjz_s += Convert.ToDecimal(ddr["scje"]);
                                // A sibling such as "02" and the row itself are both excluded: the
                                // first fails the prefix test and the second fails the length
                                // test.
                                dcmhjz_n += Convert.ToDecimal(ddr["nbje"]);
                            }
                        }
                    }
                    dr["je"] = dcmhjz;
                    dr["scje"] = dcmhjz_s;
                    dr["nbje"] = dcmhjz_n;
                }
                // A coded row is published three times, as code, "s"+code and "n"+code. These are
                // the names that bracketed formulas expand to. A row without a code skips this
                // step.
                if (strCode.Length > 0) {
                    // Values are published as the text of the row's cells after any xxgcf zeroing,
                    // so later formulas see exactly what the row holds.
                    computetjbjs.bl_edit(strCode, dr["je"].ToString());
                    // These names match what the bracket rewrites produce: "[rgf]" in a later row
                    // is read as "srgf" for scje and "nrgf" for nbje.
                    computetjbjs.bl_edit("s" + strCode, dr["scje"].ToString());
                    computetjbjs.bl_edit("n" + strCode, dr["nbje"].ToString());
                }
                //用行层级作桥梁传递行数据的值，从而实现计算公式依据层级动态更改
                computetjbjs.bl_edit("f" + dr["sortid"].ToString(), dr["je"].ToString());
                // sortid links a row to the fN names: a row with sortid 12 publishes f12, fs12 and
                // fn12, which other rows' formulas and their fs and fn rewrites read.
                computetjbjs.bl_edit("fs" + dr["sortid"].ToString(), dr["scje"].ToString());
                // Every row publishes these, even one without a code, so any row can be addressed
                // by its sortid.
                computetjbjs.bl_edit("fn" + dr["sortid"].ToString(), dr["nbje"].ToString());
            }
            catch (Exception ex) {
                // The exception is rethrown to the caller; amounts written to dr before the
                // failure stay in place.
                throw ex;
            }
        }
    }
}
