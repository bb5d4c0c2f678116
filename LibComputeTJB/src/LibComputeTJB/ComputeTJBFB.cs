/*
 * Computes the money amounts of one fee row (je, scje, nbje and, when Common.isygz is "1", schs
 * and nbhs) and stores them back into the row. The amounts come either from the row's lowercased
 * qfjs formula, evaluated through the Calc in computetjbjs, or, when qfjs is empty, by summing
 * other rows. Formula results are scaled by the row's fl or fl1 percentage and rounded to two
 * places. The row then writes its amounts back into that same Calc under names built from its
 * code, tjbfid and sortid, so formulas of rows handled later can refer to them. The constructor
 * separately reaches into a form type in DLCOST.exe for a progress control and keeps whatever
 * handles it manages to get.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace LibComputeTJB
{
    /// <summary>
    /// 定额计算器/按照分部分项单位工程费/建设项目来计算
    /// </summary>
    public class ComputeTJBFB
    {
        public string strgetdeh; //取得定额号
        public string strgetitem; //工程量计算式
        public string strgetgcl; //工程量
        public string strgetzcgc; //取数据的表名，原材表还是gc表
        public string strgettjlx; //计算类型()如1东北1省价 1东北1专业价

        private Calculater clt = new Calculater();
        /// <summary>
        /// Shared evaluator for every formula and the store the computed amounts are written back
        /// to. It is null until a caller assigns it, and m_mthComputeFybjsRow dereferences it on
        /// its first statement, so it must be set before any row is computed.
        /// </summary>
        public Calc computetjbjs = null;

        public string xmid = "";
        public string gcid = "0";
        public bool boozcde = false;
        public decimal xtzl = 0;
        public decimal xtgcl1 = 0;
        public decimal xtsl1 = 0;
        public decimal xtjl1 = 0;
        public decimal xtgcl2 = 0;
        public decimal xtgcl7 = 0;
        public decimal xtsl2 = 0;
        public decimal xtsl3 = 0;
        public decimal xtjl2 = 0;
        public decimal xtjl = 0;
        public decimal xtgcl3 = 0;
        public decimal xtgcl8 = 0;
        public decimal xtsl = 0;
        public decimal xtjl3 = 0;
        public decimal xtgcl4 = 0;
        public decimal xtgcl9 = 0;
        public decimal xtsl4 = 0;
        public decimal xtjl4 = 0;
        public decimal xtgcl5 = 0;
        public decimal xtsl5 = 0;
        public decimal xtjl5 = 0;
        public decimal xtgcl6 = 0;
        public decimal xtjl6 = 0;
        public decimal xtgcl0 = 0;
        public decimal sdbl = 0;
        public decimal gsbl = 0;
        public decimal jlbl = 0;
        public decimal ybbl = 0;
        public decimal zlbl = 0;
        public bool jsbl = true; //是否计管理费,建设项目右部标题选择
        public string[] strdlxltz = new string[10];
        public Dictionary<string, string> dic = new Dictionary<string, string>();
        public bool jsfy = true;
        public ArrayList altjbid = new ArrayList();

        /// <summary>
        /// Loads DLCOST.exe from the application folder and creates an instance of a form type from
        /// it. Through reflection it then reads the form's "cpb" field and looks up the "Value" and
        /// "Step" fields and the "PerformStep" method on that object's type.
        /// </summary>
        public ComputeTJBFB()
        {
            // Any failure here, such as a missing file, type or field, is swallowed, and the
            // handles below keep whatever values were assigned before the exception.
            try
            {
                //动态绑定DLL库
                Assembly ass = Assembly.LoadFile(Application.StartupPath + "\\DLCOST.exe");
                object obj = ass.CreateInstance("NorlaLin.frmCost_Mainform");
                Type newFormType = ass.GetType("NorlaLin.frmCost_Mainform");

                //取控件的属性
                obj1 = newFormType.GetField("cpb").GetValue(obj);
                // Looks up the members on the runtime type of the cpb object, not on the form
                // type.
                Type t = obj1.GetType();
                f1 = t.GetField("Value");
                f2 = t.GetField("Step");
                //取控件的方法
                m1 = t.GetMethod("PerformStep", BindingFlags.Public);
            }
            catch { }
        }

        /// <summary>
        /// These initializers run before the constructor body even though they are written after
        /// it, so they cannot overwrite the values the constructor assigns.
        /// </summary>
        private object obj1 = null;
        private System.Reflection.FieldInfo f1 = null;
        private System.Reflection.FieldInfo f2 = null;
        private MethodInfo m1 = null;

        //统计指定字符出现的次数
        public static int m_intContainCount(string str, string strFind, bool blnCase)
        {
            // A true blnCase lowers both strings, so true means a case-insensitive count and false
            // means an exact-case count.
            if (blnCase)
            {
                str = str.ToLower();
                strFind = strFind.ToLower();
            }
            int intCount = 0;
            int i;
            // Each search restarts just past the previous match, so the matches counted never
            // overlap. For example, "[a]+[b]" with "[" gives 2, and "aaaa" with "aa" gives 2, not
            // 3.
            for (i = 0; (i = str.IndexOf(strFind, i)) >= 0; i = i + strFind.Length)
            {
                intCount++;
            }
            return intCount;
        }

        /// <summary>
        /// Fills je/scje/nbje (and schs/nbhs) of dr and then writes them into computetjbjs under
        /// names derived from the row. The strcz parameter is not read. dtChild is read only for a
        /// summary row whose ishj is not "1".
        /// </summary>
        public void m_mthComputeFybjsRow(string strcz, DataRow dr, DataTable dtChild)
        {
            string strqfjs = "", strgsbm = "", strshow = "";
            decimal dcmje = 0, dcmscje = 0, dcmnbje = 0;
            decimal dcmschs = 0, dcmnbhs = 0;//原木规则开关增加木材含税计算
            decimal dcmfl = 0;
            string strf = "";
            string strzm = "";

            #region 分量计算
            // The formula is lowercased once, so every later name comparison and Replace works on
            // lowercase text.
            strqfjs = dr["qfjs"].ToString().ToLower();
            // The switch counts as on only when the calculator returns exactly the text "1.00". In
            // that case the percentage comes from fl1 instead of fl.
            if (computetjbjs.GetJsblz("usefl1") == "1.00")
            {
                // An empty percentage means a factor of 1. Otherwise the value is a percentage:
                // fl1 = 80 gives 0.8, so a formula value of 125.50 becomes 100.40.
                dcmfl = dr["fl1"].ToString().Length == 0 ? 1.00m : Convert.ToDecimal(dr["fl1"]) / 100.00m;
            }
            else
            {
                dcmfl = dr["fl"].ToString().Length == 0 ? 1.00m : Convert.ToDecimal(dr["fl"]) / 100.00m;
            }
            // The code and tjbfid values are lowercased here as well. Near the end of the method
            // they become the names under which this row's results are published.
            strgsbm = dr["code"].ToString().ToLower();
            string strtjbfid = dr["tjbfid"].ToString().ToLower();
            // A non-empty formula is evaluated. An empty formula marks a summary row that adds up
            // other rows, in the else branch further down.
            if (strqfjs.Length > 0)
            {
                #region 无规则性修改过快
                // Bracketed names mark variables that have price variants. Each variant is
                // evaluated by renaming the bracketed name and keeping the rest of the formula
                // unchanged.
                if (strqfjs.Contains("[") && strqfjs.Contains("]"))
                {
                    string strczcode = "";
                    // True lowers both strings, so the count matches "[" regardless of case.
                    int f = m_intContainCount(strqfjs, "[", true);
                    if (f == 1)
                    {
                        // Takes the text between the first "[" and the first "]", e.g. "a" from
                        // "[a]*gcl".
                        strczcode = strqfjs.Substring(strqfjs.IndexOf('[') + 1, strqfjs.IndexOf(']') - strqfjs.IndexOf('[') - 1);
                        // The zcdej name has its own variant names, zcscj and zcnbj, instead of
                        // the s/n prefixes used for other names.
                        if (strczcode == "zcdej")
                        {
                            strzm = strqfjs;
                            strqfjs = strqfjs.Replace("[", "").Replace("]", "");
                            // For je, only the brackets are dropped, so the plain name is
                            // evaluated, e.g. "[a]*gcl" becomes "a*gcl".
                            dcmje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strqfjs)) * dcmfl, 2);
                            dr["je"] = dcmje;

                            // strzm keeps the bracketed formula, so each variant is built from
                            // the same base text and not from the result of the previous Replace.
                            strqfjs = strzm.Replace("[" + strczcode + "]", "zcscj");
                            dcmscje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strqfjs)) * dcmfl, 2);
                            dr["scje"] = dcmscje;

                            strqfjs = strzm.Replace("[" + strczcode + "]", "zcnbj");
                            dcmnbje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strqfjs)) * dcmfl, 2);
                            dr["nbje"] = dcmnbje;
                        }
                        else
                        {

                            strzm = strqfjs;
                            strqfjs = strqfjs.Replace("[", "").Replace("]", "");
                            dcmje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strqfjs)) * dcmfl, 2);
                            dr["je"] = dcmje;
                            // Only the bracketed name is replaced. For example, with code "a", the
                            // formula "[a]+ab" becomes "sa+ab".
                            strqfjs = strzm.Replace("[" + strczcode + "]", "s" + strczcode);
                            // The scje variant uses "s" plus the name and the nbje variant uses
                            // "n" plus the name. These match the "s"/"n" names published further
                            // down in this method.
                            dcmscje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strqfjs)) * dcmfl, 2);
                            dr["scje"] = dcmscje;
                            strqfjs = strzm.Replace("[" + strczcode + "]", "n" + strczcode);
                            dcmnbje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strqfjs)) * dcmfl, 2);
                            dr["nbje"] = dcmnbje;
                            // In this mode two more variants are evaluated, with "shs" and "nhs"
                            // prefixes, for the schs and nbhs columns.
                            if (Common.isygz == "1") //木材有含税与除税金额
                            {
                                strqfjs = strzm.Replace("[" + strczcode + "]", "shs" + strczcode);
                                dcmschs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strqfjs)) * dcmfl, 2);
                                dr["schs"] = dcmschs;
                                strqfjs = strzm.Replace("[" + strczcode + "]", "nhs" + strczcode);
                                dcmnbhs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strqfjs)) * dcmfl, 2);
                                dr["nbhs"] = dcmnbhs;
                            }
                        }
                    }
                    else
                    {
                        // With several bracketed names, every name is collected first, and then
                        // each variant is produced by replacing all of them in a fresh copy of the
                        // original formula.
                        string[] strczcodes = new string[f];
                        string strqfjsbmp = strqfjs;
                        for (int j = 0; j < f; j++)
                        {
                            // Reads the name of the leftmost bracket that remains in the working
                            // copy.
                            strczcode = strqfjsbmp.Substring(strqfjsbmp.IndexOf('[') + 1, strqfjsbmp.IndexOf(']') - strqfjsbmp.IndexOf('[') - 1);
                            strczcodes[j] = strczcode;
                            // Removes that "[name]" and then drops the first character of what is
                            // left. For "[a]+[b]": code "a", then "+[b]", then "[b]", then code
                            // "b".
                            strqfjsbmp = strqfjsbmp.Remove(strqfjsbmp.IndexOf('['), strczcode.Length + 2);
                            if (strqfjsbmp.Length > 0)
                                strqfjsbmp = strqfjsbmp.Substring(1, strqfjsbmp.Length - 1);
                        }
                        // Each of the variant passes below starts again from the unchanged
                        // formula, so one pass's renames never feed into the next.
                        strqfjsbmp = strqfjs;
                        for (int j = 0; j < f; j++)
                        {
                            strqfjsbmp = strqfjsbmp.Replace("[" + strczcodes[j] + "]", strczcodes[j]);

                        }
                        dcmje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strqfjsbmp)) * dcmfl, 2);
                        dr["je"] = dcmje;

                        strqfjsbmp = strqfjs;
                        for (int j = 0; j < f; j++)
                        {
                            // scje uses "s" plus each name and nbje uses "n" plus each name, e.g.
                            // "[a]+[b]" becomes "sa+sb".
                            strqfjsbmp = strqfjsbmp.Replace("[" + strczcodes[j] + "]", "s" + strczcodes[j]);

                        }
                        dcmscje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strqfjsbmp)) * dcmfl, 2);
                        dr["scje"] = dcmscje;

                        strqfjsbmp = strqfjs;
                        for (int j = 0; j < f; j++)
                        {
                            strqfjsbmp = strqfjsbmp.Replace("[" + strczcodes[j] + "]", "n" + strczcodes[j]);

                        }
                        dcmnbje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strqfjsbmp)) * dcmfl, 2);
                        dr["nbje"] = dcmnbje;

                        // Here schs is built with the suffix "hs" (name + "hs") and nbhs with "n"
                        // + name + "hs". This differs from the "shs"/"nhs" prefixes used in the
                        // single-name branch above.
                        if (Common.isygz == "1") //木材有含税与除税金额
                        {
                            strqfjsbmp = strqfjs;
                            for (int j = 0; j < f; j++)
                            {
                                strqfjsbmp = strqfjsbmp.Replace("[" + strczcodes[j] + "]", strczcodes[j] + "hs");

                            }
                            dcmnbhs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strqfjsbmp)) * dcmfl, 2);
                            dr["schs"] = dcmnbhs;
                            strqfjsbmp = strqfjs;
                            for (int j = 0; j < f; j++)
                            {
                                strqfjsbmp = strqfjsbmp.Replace("[" + strczcodes[j] + "]", "n" + strczcodes[j] + "hs");

                            }
                            dcmnbhs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strqfjsbmp)) * dcmfl, 2);
                            dr["nbhs"] = dcmnbhs;
                        }

                    }
                }
                else
                {
                    // Handles a conditional of the form iif(condition,then,else). Only the
                    // selected branch is evaluated for je.
                    if (strqfjs.ToLower().StartsWith("iif"))
                    {
                        decimal d1 = 0, d2 = 0;
                        // The formula is split on every comma, so it is handled only when exactly
                        // three parts result. Any other count leaves all amounts at 0.
                        string[] s1 = strqfjs.Split(",".ToCharArray());
                        if (s1.Length == 3)
                        {
                            // Removes the leading "iif(" (4 characters) from the condition, and
                            // the trailing ")" is cut from the else part. For example,
                            // "iif(gcl>10,a,b)" gives "gcl>10", "a" and "b".
                            s1[0] = s1[0].Remove(0, 4);
                            if (s1[2].EndsWith(")"))
                            {
                                s1[2] = s1[2].Substring(0, s1[2].Length - 1);
                            }
                            string[] s2 = null;
                            // The order of the checks matters: "<>" and ">=" contain ">", so they
                            // are caught by this first test, which is why its separator list also
                            // includes "<>". A condition with none of ">", "<" or "=" leaves je at
                            // 0.
                            if (s1[0].Contains(">"))
                            {
                                // When several separators could match at the same position,
                                // String.Split prefers the one listed first, so ">=" is listed
                                // before ">". This makes "a>=5" split into "a" and "5" instead of
                                // "a" and "=5".
                                s2 = s1[0].Split(new string[] { ">=", "<>", ">" }, StringSplitOptions.None);
                                d1 = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(s2[0])) * dcmfl, 2);
                                d2 = Convert.ToDecimal(s2[1]);
                                // The left side is evaluated and scaled by the percentage, while
                                // the right side must be a decimal literal.
                                // ComputeTJB1.m_blnIifHolds receives the full condition text
                                // together with both numbers and decides which branch is used.
                                if (ComputeTJB1.m_blnIifHolds(s1[0], d1, d2))
                                {
                                    dcmje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(s1[1])) * dcmfl, 2);
                                }
                                else
                                {
                                    dcmje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(s1[2])) * dcmfl, 2);
                                }
                            }
                            else if (s1[0].Contains("<"))
                            {
                                // "<=" is listed before "<" for the same reason as above. "<>"
                                // never reaches here because the ">" test comes first.
                                s2 = s1[0].Split(new string[] { "<=", "<" }, StringSplitOptions.None);
                                d1 = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(s2[0])) * dcmfl, 2);
                                d2 = Convert.ToDecimal(s2[1]);
                                if (ComputeTJB1.m_blnIifHolds(s1[0], d1, d2))
                                {
                                    dcmje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(s1[1])) * dcmfl, 2);
                                }
                                else
                                {
                                    dcmje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(s1[2])) * dcmfl, 2);
                                }
                            }
                            else if (s1[0].Contains("="))
                            {
                                // "!=" is listed before "=" so that "a!=0" splits into "a" and
                                // "0".
                                s2 = s1[0].Split(new string[] { "!=", "=" }, StringSplitOptions.None);
                                d1 = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(s2[0])) * dcmfl, 2);
                                d2 = Convert.ToDecimal(s2[1]);
                                if (ComputeTJB1.m_blnIifHolds(s1[0], d1, d2))
                                {
                                    dcmje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(s1[1])) * dcmfl, 2);
                                }
                                else
                                {
                                    dcmje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(s1[2])) * dcmfl, 2);
                                }
                            }
                            // A conditional has no price variants, so scje and nbje copy je. schs
                            // and nbhs stay 0.
                            dcmscje = dcmje;
                            dcmnbje = dcmje;
                        }
                    }
                    else
                    {
                        // Formulas that refer to f-numbered results of other rows are evaluated
                        // three times: as written for je, with fN renamed to fsN for scje, and
                        // with fN renamed to fnN for nbje.
                        strf = "";
                        if (strqfjs.Contains("f1") || strqfjs.Contains("f2") || strqfjs.Contains("f3") || strqfjs.Contains("f4") || strqfjs.Contains("f5") || strqfjs.Contains("f6") || strqfjs.Contains("f7") ||
                            strqfjs.Contains("f8") || strqfjs.Contains("f9") || strqfjs.Contains("f10") || strqfjs.Contains("f11") || strqfjs.Contains("f12") || strqfjs.Contains("f13") || strqfjs.Contains("f14") ||
                            strqfjs.Contains("f15") || strqfjs.Contains("f16") || strqfjs.Contains("f17") || strqfjs.Contains("f18") || strqfjs.Contains("f19") || strqfjs.Contains("f20") ||
                            strqfjs.Contains("f21") || strqfjs.Contains("f22") || strqfjs.Contains("f23") || strqfjs.Contains("f24") || strqfjs.Contains("f25") || strqfjs.Contains("f26") ||
                            strqfjs.Contains("f27") || strqfjs.Contains("f28") || strqfjs.Contains("f29") || strqfjs.Contains("f30") || strqfjs.Contains("f31") || strqfjs.Contains("f32") ||
                            strqfjs.Contains("f33") || strqfjs.Contains("f34") || strqfjs.Contains("f35") || strqfjs.Contains("f36") || strqfjs.Contains("f37") || strqfjs.Contains("f38") ||
                            strqfjs.Contains("f39") || strqfjs.Contains("f40"))
                        {
                            // The fN, fsN and fnN values are the ones earlier rows published under
                            // their sortid at the end of this method. A row therefore sees the
                            // results of rows that were computed before it.
                            dcmje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strqfjs)) * dcmfl, 2);

                            // Replacing from f40 down to f1 renames "f12" before "f1" is tried,
                            // and the inserted "s" separates "f" from the digits so nothing is
                            // renamed twice. For example, "f1+f12" becomes "fs1+fs12".
                            strf = strqfjs.Replace("f40", "fs40").Replace("f39", "fs39").Replace("f38", "fs38").Replace("f37", "fs37").Replace("f36", "fs36").Replace("f35", "fs35").Replace("f34", "fs34").Replace("f33", "fs33").Replace("f32", "fs32").Replace("f31", "fs31")
                                 .Replace("f30", "fs30").Replace("f29", "fs29").Replace("f28", "fs28").Replace("f27", "fs27").Replace("f26", "fs26").Replace("f25", "fs25").Replace("f24", "fs24").Replace("f23", "fs23").Replace("f22", "fs22").Replace("f21", "fs21").Replace("f20", "fs20")
                                 .Replace("f19", "fs19").Replace("f18", "fs18").Replace("f17", "fs17").Replace("f16", "fs16").Replace("f15", "fs15").Replace("f14", "fs14").Replace("f13", "fs13").Replace("f12", "fs12").Replace("f11", "fs11").Replace("f10", "fs10").Replace("f9", "fs9")
                                 .Replace("f8", "fs8").Replace("f7", "fs7").Replace("f6", "fs6").Replace("f5", "fs5").Replace("f4", "fs4").Replace("f3", "fs3").Replace("f2", "fs2").Replace("f1", "fs1");
                            dcmscje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strf)) * dcmfl, 2);

                            strf = strqfjs.Replace("f40", "fn40").Replace("f39", "fn39").Replace("f38", "fn38").Replace("f37", "fn37").Replace("f36", "fn36").Replace("f35", "fn35").Replace("f34", "fn34").Replace("f33", "fn33").Replace("f32", "fn32").Replace("f31", "fn31")
                                .Replace("f30", "fn30").Replace("f29", "fn29").Replace("f28", "fn28").Replace("f27", "fn27").Replace("f26", "fn26").Replace("f25", "fn25").Replace("f24", "fn24").Replace("f23", "fn23").Replace("f22", "fn22").Replace("f21", "fn21").Replace("f20", "fn20")
                                .Replace("f19", "fn19").Replace("f18", "fn18").Replace("f17", "fn17").Replace("f16", "fn16").Replace("f15", "fn15").Replace("f14", "fn14").Replace("f13", "fn13").Replace("f12", "fn12").Replace("f11", "fn11").Replace("f10", "fn10").Replace("f9", "fn9")
                                .Replace("f8", "fn8").Replace("f7", "fn7").Replace("f6", "fn6").Replace("f5", "fn5").Replace("f4", "fn4").Replace("f3", "fn3").Replace("f2", "fn2").Replace("f1", "fn1");
                            dcmnbje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strf)) * dcmfl, 2);
                        }
                        else
                        {
                            // The exact formula "dj*gcl" has its own variant names (scdj, nbdj,
                            // shsdj, nhsdj). These are the same names a row with tjbfid "[dj]"
                            // publishes below.
                            if (strqfjs == "dj*gcl")
                            {
                                dcmje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz("dj*gcl")) * dcmfl, 2);
                                dcmscje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz("scdj*gcl")) * dcmfl, 2);
                                dcmnbje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz("nbdj*gcl")) * dcmfl, 2);
                                if (Common.isygz == "1") //木材有含税与除税金额
                                {
                                    dcmschs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz("shsdj*gcl")) * dcmfl, 2);
                                    dcmnbhs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz("nhsdj*gcl")) * dcmfl, 2);
                                }
                            }
                            else
                            {
                                // Any other formula has no price variants, so scje and nbje take
                                // the same value as je.
                                dcmje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strqfjs)) * dcmfl, 2);
                                dcmscje = dcmje;
                                dcmnbje = dcmje;
                            }

                        }
                    }
                    // The bracket branch stores its results inside that branch. The iif and plain
                    // branches store them here. The hs columns are written only in the isygz mode.
                    dr["je"] = dcmje;
                    dr["scje"] = dcmscje;
                    dr["nbje"] = dcmnbje;
                    if (Common.isygz == "1") //木材有含税与除税金额
                    {
                        dr["schs"] = dcmschs;
                        dr["nbhs"] = dcmnbhs;
                    }
                }
                #endregion
            }
            else //没有清单计算式的计算分部项目合计
            {
                // A summary row is not scaled by the percentage. It is the plain sum of the
                // amounts already stored in the matching rows, so those rows must be computed
                // first.
                dcmje = 0;  //分部分项
                dcmscje = 0;
                dcmnbje = 0;
                // With ishj "1", the sum covers rows in the same table whose layerid has the same
                // length, is numerically smaller and shares this row's fyid, i.e. the earlier rows
                // at the same level. For example, layerid 0103 adds 0101 and 0102.
                if (dr["ishj"].ToString() == "1")
                {
                    foreach (DataRow dr1 in dr.Table.Rows)
                    {
                        // Convert.ToInt32 throws on a layerid that is not numeric. Comparing
                        // lengths first keeps "0103" from being compared with rows at another
                        // depth, such as "01".
                        if (dr1["layerid"].ToString().Length == dr["layerid"].ToString().Length && Convert.ToInt32(dr1["layerid"]) < Convert.ToInt32(dr["layerid"]) && dr1["fyid"].ToString() == dr["fyid"].ToString())
                        {
                            dcmje = dcmje + Convert.ToDecimal(dr1["je"]);
                            dcmscje = dcmscje + Convert.ToDecimal(dr1["scje"]);
                            dcmnbje = dcmnbje + Convert.ToDecimal(dr1["nbje"]);
                            if (Common.isygz == "1") //木材有含税与除税金额
                            {
                                dcmschs = dcmschs + Convert.ToDecimal(dr1["schs"]);
                                dcmnbhs = dcmnbhs + Convert.ToDecimal(dr1["nbhs"]);
                            }
                        }
                    }
                }
                else
                {
                    // Otherwise every row of dtChild whose layerid starts with this one and is
                    // longer is added. This includes all deeper levels: "01" adds "0101" and also
                    // "010101".
                    foreach (DataRow dr1 in dtChild.Rows)
                    {
                        if (dr1["layerid"].ToString().Length > dr["layerid"].ToString().Length && dr1["layerid"].ToString().StartsWith(dr["layerid"].ToString()))
                        {
                            dcmje = dcmje + Convert.ToDecimal(dr1["je"]);
                            dcmscje = dcmscje + Convert.ToDecimal(dr1["scje"]);
                            dcmnbje = dcmnbje + Convert.ToDecimal(dr1["nbje"]);
                            if (Common.isygz == "1") //木材有含税与除税金额
                            {
                                dcmschs = dcmschs + Convert.ToDecimal(dr1["schs"]);
                                dcmnbhs = dcmnbhs + Convert.ToDecimal(dr1["nbhs"]);
                            }
                        }
                    }
                }
                // The sums overwrite whatever was stored in the row before.
                dr["je"] = dcmje;
                dr["scje"] = dcmscje;
                dr["nbje"] = dcmnbje;
                if (Common.isygz == "1") //木材有含税与除税金额
                {
                    dr["schs"] = dcmschs;
                    dr["nbhs"] = dcmnbhs;
                }
            }
            #endregion
            #region 给g1赋值
            // Publishes the amounts under the row's code with "s" and "n" prefixes, so bracketed
            // formulas of later rows (e.g. "[code]") can read all three variants.
            if (strgsbm.Length > 0)
            {
                computetjbjs.bl_edit(strgsbm, dr["je"].ToString());
                computetjbjs.bl_edit("s" + strgsbm, dr["scje"].ToString());
                computetjbjs.bl_edit("n" + strgsbm, dr["nbje"].ToString());
            }
            // tjbfid is a second name under which the amounts are published. Its bracketed form
            // selects the naming scheme.
            if (strtjbfid.Length > 0)
            {
                if (strtjbfid.StartsWith("["))
                {
                    // Removes every leading "[" and every trailing "]", leaving the bare name.
                    strshow = strtjbfid.TrimStart("[".ToCharArray()).TrimEnd("]".ToCharArray());
                    // The name "dj" is published with "sc"/"nb" prefixes, which are the names the
                    // "dj*gcl" formula reads.
                    if (strshow.ToLower() == "dj")
                    {
                        computetjbjs.bl_edit(strshow, dr["je"].ToString());
                        computetjbjs.bl_edit("sc" + strshow, dr["scje"].ToString());
                        computetjbjs.bl_edit("nb" + strshow, dr["nbje"].ToString());
                        if (Common.isygz == "1") //木材有含税与除税金额
                        {
                            computetjbjs.bl_edit("shs" + strshow, dr["schs"].ToString());
                            computetjbjs.bl_edit("nhs" + strshow, dr["nbhs"].ToString());
                        }

                    }
                    else if (strshow.ToLower() == "dehj")
                    {
                        // The name "dehj" uses fixed variant names (schj, nbhj, schshj, nbhshj)
                        // instead of prefixes.
                        computetjbjs.bl_edit(strshow, dr["je"].ToString());
                        computetjbjs.bl_edit("schj", dr["scje"].ToString());
                        computetjbjs.bl_edit("nbhj", dr["nbje"].ToString());
                        if (Common.isygz == "1") //木材有含税与除税金额
                        {
                            computetjbjs.bl_edit("schshj", dr["schs"].ToString());
                            computetjbjs.bl_edit("nbhshj", dr["nbhs"].ToString());
                        }
                    }
                    else
                    {
                        // Any other bracketed name gets the same "s"/"n" (and "shs"/"nhs")
                        // prefixes that the bracket branch above uses when it evaluates "[name]".
                        computetjbjs.bl_edit(strshow, dr["je"].ToString());
                        computetjbjs.bl_edit("s" + strshow, dr["scje"].ToString());
                        computetjbjs.bl_edit("n" + strshow, dr["nbje"].ToString());
                        if (Common.isygz == "1") //木材有含税与除税金额
                        {
                            computetjbjs.bl_edit("shs" + strshow, dr["schs"].ToString());
                            computetjbjs.bl_edit("nhs" + strshow, dr["nbhs"].ToString());
                        }
                    }
                }
                else
                {
                    // An unbracketed tjbfid publishes only je, scje and nbje, without the hs
                    // variants.
                    computetjbjs.bl_edit(strtjbfid, dr["je"].ToString());
                    computetjbjs.bl_edit("s" + strtjbfid, dr["scje"].ToString());
                    computetjbjs.bl_edit("n" + strtjbfid, dr["nbje"].ToString());
                }
            }
            // Every row, whatever its formula, publishes its amounts as fN, fsN and fnN with N =
            // sortid. These are the names the f1..f40 branch reads and renames.
            computetjbjs.bl_edit("f" + dr["sortid"].ToString(), dr["je"].ToString());
            computetjbjs.bl_edit("fs" + dr["sortid"].ToString(), dr["scje"].ToString());
            computetjbjs.bl_edit("fn" + dr["sortid"].ToString(), dr["nbje"].ToString());
            // The hs values are published only in the isygz mode, matching the columns that mode
            // writes.
            if (Common.isygz == "1") //木材有含税与除税金额
            {
                computetjbjs.bl_edit("fshs" + dr["sortid"].ToString(), dr["schs"].ToString());
                computetjbjs.bl_edit("fnhs" + dr["sortid"].ToString(), dr["nbhs"].ToString());
            } 
            #endregion
            strqfjs = null;
            strgsbm = null;
            strshow = null;
        }
    }
}
