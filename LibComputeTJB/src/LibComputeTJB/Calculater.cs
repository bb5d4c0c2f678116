/*
 * Evaluates arithmetic formulas as decimal integers, as hexadecimal integers with byte-cell
 * references, or as doubles. It also computes fees whose inputs come from a database and from
 * variable stores kept as "|key=value|" strings in NormalFunction's static fields. Calculate,
 * Calculateh and Calculated split the text with a regex and run one of three matching state
 * machines, which hold pending operand/operator pairs in ArthChain sheets and push a new sheet on
 * a LinkStack for each parenthesis or function. GetJsblz replaces identifiers with values from
 * m_strGetBLZ, which routes some names to the fee methods, before evaluating. InitialStrBl fills
 * the main store those lookups read.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Data;
using System.Globalization;
using LibComputeEVRIVEX;

namespace LibComputeTJB
{

    /// <summary>
    /// Calculater 的摘要说明。
    /// </summary>
    public class Calculater
    {
        /// <summary>
        /// Operator ranks read by FirstPrior, stored as boxed uint; a smaller number binds tighter,
        /// so ^ (10) comes before * and / (20), which come before + and - (30). FirstPrior treats a
        /// token missing from the table, including an empty operator, as a signal to evaluate the
        /// earlier operator at once.
        /// </summary>
        private Hashtable PriortyTable;

        /// <summary>
        /// Match callback that pads each function name with spaces; both splitters pass it to
        /// Regex.Replace, so the constructor must assign it before any Calculate call.
        /// </summary>
        private MatchEvaluator ReplaceSingleOpHandler;

        /// <summary>
        /// Chooses the rounding in GetJsblz: true rounds to Common.m_intHzbXsw decimal places,
        /// false to three.
        /// </summary>
        public bool m_blnXmHzb = false;

        public Calculater()
        {
            // The delegate field starts null, and += on a null delegate simply stores the new one.
            // InitialPriority must also run here, because FirstPrior reads PriortyTable, which
            // stays null until that call creates it.
            ReplaceSingleOpHandler += new MatchEvaluator(ReplaceSingleOP);
            InitialPriority();
        }

        /// <summary>
        /// 外部调用接口
        /// </summary>
        /// <param name="expression">公式</param>
        /// <returns>计算结果</returns>
        public int Calculate(string expression)
        {
            // Integer evaluation of a decimal-digit formula. A fractional token such as 2.5
            // matches neither IsNum nor any operator table, so the result is Int32.MinValue, the
            // same value returned for any malformed input.
            string[] elemts = SpilitdoubleExp(expression);
            return ExecuteLogici(elemts);
        }

        /// <summary>
        /// Evaluates a hexadecimal integer formula whose bracketed cell references read bytes from
        /// cellbytes. Example: "[0-1]+1" with bytes 0x12, 0x34 becomes the tokens "1234", "+", "1",
        /// which are read as hex and give 0x1235 = 4661.
        /// </summary>
        public int Calculateh(string expression, params byte[] cellbytes)
        {
            string[] elemts = SpilitExpression(expression);
            //把包含单元格的元素替换掉
            if (cellbytes != null && cellbytes.Length > 0)
            {
                for (int i = 0; i < elemts.Length; i++)
                {
                    // Only cell references can contain '[', because the hex splitter returns
                    // brackets solely as part of a whole [..] match.
                    if (elemts[i].Contains("["))
                    {
                        // "{0:X}" writes the value as unprefixed uppercase hex, the form
                        // StrTohexVal reads back. A negative value such as -1 becomes FFFFFFFF,
                        // which fits IsNum's eight-digit limit and parses back to -1 under
                        // NumberStyles.HexNumber.
                        elemts[i] = string.Format("{0:X}", GetPointVal(elemts[i], cellbytes));
                    }
                }
            }
            // When cellbytes is null or empty the bracket tokens stay as they are; ExecuteLogich
            // then classifies them as unknown and returns Int32.MinValue.
            return ExecuteLogich(elemts);
        }

        /// <summary>
        /// Double evaluation: returns 0.0 when the text yields no tokens, and Double.NaN for a
        /// malformed formula, a zero divisor or an exception.
        /// </summary>
        public double Calculated(string expression)
        {
            string[] elemts = SpilitdoubleExp(expression);
            return ExecuteLogicd(elemts);
        }

        //各个算符
        private string dualOpTable = ";+;-;*;/;^;";
        /// <summary>
        /// Lookups wrap the candidate in semicolons, so only whole names match. NEG is never
        /// produced by the splitters; the evaluators put it into a sheet's FinalOp when a minus
        /// sign comes before a function or a parenthesis.
        /// </summary>
        private string singleOpTable = ";ABS;ARCCOS;ARCSIN;ARCTG;CEIL;COS;COSH;EXP;LG;LN;NEG;RND;SIGN;SIN;SINH;SQRT;TG;TGH;TRUN;FACT;";
        /// <summary>
        /// Postfix operators act on the number just read without opening a sheet: ! computes a
        /// factorial, and in the double path % divides by 100.
        /// </summary>
        private string suffixOpTable = ";!;%;";

        /// <summary>
        /// 把常用的数学函数名称用空格前后包起来，便于分割
        /// </summary>
        /// <param name="match"></param>
        /// <returns></returns>
        string ReplaceSingleOP(Match match)
        {
            // Padding keeps a name apart from neighbouring hex digits. For example, "3COS" becomes
            // "3 COS ", so the hex splitter reads "3" and "COS" instead of the hex number "3C".
            return " " + match.Value + " ";
        }

        /// <summary>
        /// 分析表达式，把表达式分解成符号、函数名、数字 
        /// </summary>
        /// <param name="src">算术表达式</param>
        /// <returns>分解后的结果</returns>
        string[] SpilitExpression(string src)
        {
            //首先定义需要包含上空格的函数名称正则表达式
            string rpstr = "ABS|ARCCOS|ARCSIN|ARCTG|CEIL|COS|COSH|EXP|LG|LN|RND|SIGN|SIN|SINH|SQRT|TG|TGH|TRUN|FACT";
            // Runs before ToUpper and with IgnoreCase, so lower-case names are padded too.
            src = Regex.Replace(src, rpstr, ReplaceSingleOpHandler, RegexOptions.IgnoreCase);

            //再进行后续处理，以免pi被分解为p i
            //还要按照2进制数处理特殊字符
            src = src.ToUpper().Replace("PI", " 3 ");
            //匹配出所有的可知数据（0-9，A-F）
            //先匹配算符
            string regstr = @"\[[^\]]*\]|[\+\-\*\/\(\)\^\!]{1}|ABS|ARCCOS|ARCSIN|ARCTG|CEIL|COS|COSH|EXP|LG|LN|RND|SIGN|SIN|SINH|SQRT|TG|TGH|TRUN|FACT|[0-9A-F]+";
            // The order of the alternatives matters: bracketed cell references come first, then
            // single operator characters, then function names ahead of the hex-digit run, so "ABS"
            // is not read as the hex number "AB". Characters matched by none of them, such as
            // spaces, '%', '.', or letters outside A-F, are dropped without error.
            Regex r = new Regex(regstr, RegexOptions.IgnoreCase);
            MatchCollection mc = r.Matches(src);
            // Stays null when nothing matches; the Execute methods return 0 for a null array
            // rather than an error value.
            string[] elemts = null;

            if (mc.Count > 0)
            {
                elemts = new string[mc.Count];
                int k = 0;
                // Copies the match texts in order; k ends equal to mc.Count.
                foreach (Match m in mc)
                {
                    elemts[k] = m.Value;
                    k++;
                }
            }
            return elemts;
        }

        /// <summary>
        /// 分析表达式，把表达式分解成符号、函数名、数字 
        /// </summary>
        /// <param name="src">算术表达式</param>
        /// <returns>分解后的结果</returns>
        string[] SpilitdoubleExp(string src)
        {
            //首先定义需要包含上空格的函数名称正则表达式
            string rpstr = "ABS|ARCCOS|ARCSIN|ARCTG|CEIL|COS|COSH|EXP|LG|LN|RND|SIGN|SIN|SINH|SQRT|TG|TGH|TRUN|FACT";
            // Same padding as in the hex splitter, done before any constants are substituted.
            src = Regex.Replace(src, rpstr, ReplaceSingleOpHandler, RegexOptions.IgnoreCase);

            //再进行后续处理，以免pi被分解为p i
            //还要按照2进制数处理特殊字符
            src = src.ToUpper().Replace("PI", System.Math.PI.ToString());
            // EXP is hidden as FXP so that the next Replace, which turns every remaining E into
            // the digits of Math.E, does not break the name; it is restored right after.
            src = src.Replace("EXP", "FXP");
            src = src.Replace("E", System.Math.E.ToString());
            src = src.Replace("FXP", "EXP");


            //匹配出所有的可知数据（0-9，A-F）
            //先匹配算符
            string regstr = @"[\+\-\*\/\(\)\^\!\%]{1}|ABS|ARCCOS|ARCSIN|ARCTG|CEIL|COS|COSH|EXP|LG|LN|RND|SIGN|SIN|SINH|SQRT|TG|TGH|TRUN|FACT|\d+(\.\d+)?";
            // Numbers here are digit runs with at most one fractional part, so hex letters never
            // form numbers and are dropped; '%' is kept as a token for the postfix handling.
            Regex r = new Regex(regstr, RegexOptions.IgnoreCase);
            MatchCollection mc = r.Matches(src);
            string[] elemts = null;

            if (mc.Count > 0)
            {
                elemts = new string[mc.Count];
                int k = 0;
                foreach (Match m in mc)
                {
                    elemts[k] = m.Value;
                    k++;
                }
            }
            return elemts;
        }

        /// <summary>
        /// 执行运算符合
        /// </summary>
        /// <param name="elemts">基本元素，包括（0-9,A-F,+,-,*,/,^,abs,neg）</param>
        /// <returns></returns>
        private int ExecuteLogici(string[] elemts)
        {
            // Evaluates the tokens left to right with a state machine. Each ArthChain sheet keeps
            // Cur (left value and its operator) and Next (right value and the following operator),
            // and live says which slot is awaited. A pair whose operator binds less tightly than
            // the next is parked with PushArth and folded later. A parenthesis or function pushes
            // the current sheet on Stack, with St recording which slot receives the inner result,
            // and starts a sheet whose FinalOp is applied when it closes.
            int result = 0;

            // A null array, which a splitter returns when nothing matched, gives 0 rather than
            // Int32.MinValue.
            if (elemts == null || elemts.Length == 0)
                return result;

            //保存根组算式0和等待而产生的其它组算式
            LinkStack<ArthChain<int>> Stack = new LinkStack<ArthChain<int>>();
            // Root sheet. It goes onto Stack only when a parenthesis or function opens below it,
            // and its Cur.Num ends up holding the final value.
            ArthChain<int> cursheet = new ArthChain<int>();
            ArthChain<int> tempsheet = null;

            // The first token must be a left operand, a unary sign, a function name or '('.
            CalcuState live = CalcuState.WAITECURNUM;
            ReadType readType;


            int iloop = 0;
            try
            {
                // INVALID ends the loop at once. Branches that set it may skip advancing iloop,
                // because this condition is tested before the token is read again.
                while (iloop < elemts.Length && live != CalcuState.INVALID)
                {
                    string strelemt = elemts[iloop];

                    //判断当前元素的类型（数据 双目算符 左右括弧 单目算符）
                    int elemt_val = 0;
                    // IsNum is tested before the operator tables. This ordering does not swallow
                    // function names, because each name in singleOpTable contains a letter outside
                    // 0-9 and A-F, which IsNum rejects.
                    if (IsNum(strelemt))
                    {
                        readType = ReadType.READDATA;
                        // StrTointVal tries decimal first and then hex, so "10" is 10; only digit
                        // runs reach this point from the decimal splitter.
                        elemt_val = StrTointVal(strelemt);
                    }
                    else if (dualOpTable.Contains(strelemt))
                    {
                        readType = ReadType.READDUALOP;
                    }
                    else if (strelemt == "(")
                    {
                        readType = ReadType.READPUSH;
                    }
                    else if (strelemt == ")")
                    {
                        readType = ReadType.READPOP;
                    }
                    else if (singleOpTable.Contains(";" + strelemt.ToUpper() + ";"))
                    {
                        // The semicolon wrapping makes this an exact-name test: ";SIN;" is not
                        // found inside ";ARCSIN;".
                        readType = ReadType.READSIGLOP;
                    }
                    else if (suffixOpTable.Contains(";" + strelemt + ";"))
                    {
                        //如果为后缀就只改Num，不改结构
                        if (live == CalcuState.WAITECUROP)
                        {
                            // Postfix after a finished left value. For "3!+1", Cur.Num 3 becomes 6
                            // and the sum is 7. After a closing parenthesis the result already
                            // sits in Cur or Next, so "(2+1)!" gives 6. DoSingleArith has no '%'
                            // case, so '%' leaves an integer unchanged.
                            cursheet.Cur.Num = DoSingleArith(strelemt, cursheet.Cur.Num);
                        }
                        else if (live == CalcuState.WAITENEXTOP)
                        {
                            // Postfix on the right operand: in "2*3!" Next.Num becomes 6 before
                            // the multiplication, giving 12.
                            cursheet.Next.Num = DoSingleArith(strelemt, cursheet.Next.Num);
                        }
                        else
                        {
                            // A postfix where an operand is still expected, as in "!3" or "2+!",
                            // makes the expression malformed.
                            live = CalcuState.INVALID;
                        }
                        //读取下一个表达式
                        iloop++;
                        // Skipping the switch leaves live as it was, since a postfix does not
                        // change which slot comes next.
                        continue;
                    }
                    else
                    {
                        // An unclassified token, such as a decimal fraction or a leftover cell
                        // reference, makes the whole expression malformed.
                        live = CalcuState.INVALID;
                        continue;
                    }

                    // Dispatches on the sum of state and token type. The 25 case labels cover
                    // every pair of the five working states and five token types, and duplicate
                    // constant labels do not compile, so the enum values must keep all these sums
                    // distinct.
                    switch ((int)live + (int)readType)
                    {
                        case (int)CalcuState.WAITECURNUM + (int)ReadType.READDATA:
                            // First operand; its operator is not known yet.
                            cursheet.Cur.Num = elemt_val;
                            live = CalcuState.WAITECUROP;
                            break;
                        // Two values in a row multiply, so "2 3" gives 6, the same as "2*3".
                        case (int)CalcuState.WAITECUROP + (int)ReadType.READDATA:
                            //包含乘号的情况
                            cursheet.Cur.Op = "*";
                            cursheet.Next.Num = elemt_val;
                            live = CalcuState.WAITENEXTOP;
                            break;
                        // Right operand of the pending operator. Evaluation still waits for the
                        // priority of the operator that follows.
                        case (int)CalcuState.WAITENEXTNUM + (int)ReadType.READDATA:
                            cursheet.Next.Num = elemt_val;
                            live = CalcuState.WAITENEXTOP;
                            break;
                        // A value after a complete pair also multiplies: "1+2 3" reduces as
                        // "1+2*3" and gives 7. The reduction below is the same as in the
                        // explicit-operator case further down.
                        case (int)CalcuState.WAITENEXTOP + (int)ReadType.READDATA:
                            //包含乘号的情况
                            cursheet.Next.Op = "*";
                            if (FirstPrior(cursheet.Cur.Op, cursheet.Next.Op))
                            {
                                cursheet.Cur.Num = DoArithmetic(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                cursheet.Cur.Op = cursheet.Next.Op;
                                // After the fold, parked pairs are taken back one at a time, as
                                // long as their operator binds at least as tightly as the one now
                                // pending.
                                while (cursheet.StackCount > 0)
                                {
                                    cursheet.Next.Num = cursheet.Cur.Num;
                                    cursheet.Next.Op = cursheet.Cur.Op;
                                    cursheet.PopArth();
                                    if (FirstPrior(cursheet.Cur.Op, cursheet.Next.Op))
                                    {
                                        cursheet.Cur.Num = DoArithmetic(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                        cursheet.Cur.Op = cursheet.Next.Op;
                                    }
                                    else
                                    {
                                        //把数据先压入栈，把当前数据放回前结构
                                        cursheet.PushArth();
                                        cursheet.Cur = cursheet.Next;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                //把数据先压入栈，把当前数据放回前结构
                                cursheet.PushArth();
                                cursheet.Cur = cursheet.Next;
                            }
                            //以上之后把当前新数据移进来
                            cursheet.Next.Num = elemt_val;
                            live = CalcuState.WAITENEXTOP;
                            break;
                        // A function name followed directly by a number is applied at once. For
                        // "ABS 5", 5 goes into Result, the parent is popped and receives 5 in the
                        // slot St names. CalAfterPop is not checked here, so in "ABS SIN 5" only
                        // SIN is applied now, and ABS waits for ')' or the end.
                        case (int)CalcuState.WAITPUSHSIGN + (int)ReadType.READDATA:
                            //退栈期间不插入新表达式，否则退栈不回来
                            cursheet.Result = DoSingleArith(cursheet.FinalOp, elemt_val);
                            // tempsheet keeps the closed sheet reachable so its Result can still
                            // be copied after cursheet is replaced.
                            tempsheet = cursheet;
                            cursheet = Stack.Pop();
                            // St was set when this sheet was pushed. WAITECURNUM makes the inner
                            // value the left operand; WAITENEXTNUM makes it the right operand of
                            // Cur.Op. Any other St is malformed.
                            if (cursheet.St == CalcuState.WAITECURNUM)
                            {
                                cursheet.Cur.Num = tempsheet.Result;
                                live = CalcuState.WAITECUROP;
                            }
                            else if (cursheet.St == CalcuState.WAITENEXTNUM)
                            {
                                cursheet.Next.Num = tempsheet.Result;
                                live = CalcuState.WAITENEXTOP;
                            }
                            else
                            {
                                live = CalcuState.INVALID;
                            }
                            break;
                        // A sign where a left operand is expected. "-5" consumes the number and
                        // stores -5. "-SIN" opens a NEG sheet, so the name that follows arrives in
                        // WAITPUSHSIGN and chains onto it. "-(" opens a NEG sheet that doubles as
                        // the parenthesis. A leading '+' is ignored; any other operator, or '-' as
                        // the last token, is malformed.
                        case (int)CalcuState.WAITECURNUM + (int)ReadType.READDUALOP:
                            //需要判断 - - NEG处理
                            if (strelemt == "-" && iloop < elemts.Length - 1)
                            {
                                string tmpstr = elemts[iloop + 1];
                                if (IsNum(tmpstr))
                                {
                                    iloop++;
                                    strelemt = elemts[iloop];
                                    // Two tokens are used up here, the sign and the number: iloop
                                    // is advanced once now and again after the switch.
                                    cursheet.Cur.Num = -StrTointVal(strelemt);
                                    live = CalcuState.WAITECUROP;
                                }
                                else if (singleOpTable.Contains(";" + tmpstr.ToUpper() + ";"))
                                {
                                    //-函数名情况，括弧类似
                                    cursheet.St = CalcuState.WAITECURNUM;
                                    Stack.Push(cursheet);
                                    cursheet = new ArthChain<int>();
                                    cursheet.FinalOp = "NEG";
                                    live = CalcuState.WAITPUSHSIGN;
                                }
                                else if (tmpstr == "(")
                                {
                                    cursheet.St = CalcuState.WAITECURNUM;
                                    Stack.Push(cursheet);
                                    cursheet = new ArthChain<int>();
                                    cursheet.FinalOp = "NEG";
                                    // '(' is consumed here so it is not read again as another
                                    // parenthesis. The NEG sheet plays that role, and its ')'
                                    // applies the negation.
                                    iloop++;
                                    live = CalcuState.WAITECURNUM;
                                }
                                else
                                {
                                    //-不为数字不成立，这里不处理
                                    live = CalcuState.INVALID;
                                }
                            }
                            else if (strelemt != "+")
                            {
                                //不为-就不必NEG操作，遇到单目算符说明表达式错误
                                live = CalcuState.INVALID;
                            }
                            break;
                        case (int)CalcuState.WAITECUROP + (int)ReadType.READDUALOP:
                            //还不知道当前运算如何，要等下一操作符优先级比较后才能确定
                            cursheet.Cur.Op = strelemt;
                            live = CalcuState.WAITENEXTNUM;
                            break;
                        // Same sign handling for a right operand: "2*-3" gives -6. For "2*-(1+1)"
                        // the parent is pushed with St WAITENEXTNUM, so the negated inner value
                        // becomes its Next.Num.
                        case (int)CalcuState.WAITENEXTNUM + (int)ReadType.READDUALOP:
                            //需要判断 - - NEG处理
                            if (strelemt == "-" && iloop < elemts.Length - 1)
                            {
                                string tmpstr = elemts[iloop + 1];
                                if (IsNum(tmpstr))
                                {
                                    iloop++;
                                    strelemt = elemts[iloop];
                                    cursheet.Next.Num = -StrTointVal(strelemt);
                                    live = CalcuState.WAITENEXTOP;
                                }
                                else if (singleOpTable.Contains(";" + tmpstr.ToUpper() + ";"))
                                {
                                    //-函数名情况，括弧类似
                                    cursheet.St = CalcuState.WAITENEXTNUM;
                                    Stack.Push(cursheet);
                                    cursheet = new ArthChain<int>();
                                    cursheet.FinalOp = "NEG";
                                    live = CalcuState.WAITPUSHSIGN;
                                }
                                else if (tmpstr == "(")
                                {
                                    cursheet.St = CalcuState.WAITENEXTNUM;
                                    Stack.Push(cursheet);
                                    cursheet = new ArthChain<int>();
                                    cursheet.FinalOp = "NEG";
                                    iloop++;
                                    live = CalcuState.WAITECURNUM;
                                }
                                else
                                {
                                    //-不为数字不成立，这里不处理
                                    live = CalcuState.INVALID;
                                }
                            }
                            else if (strelemt != "+")
                            {
                                //不为-就不必NEG操作，遇到单目算符说明表达式错误
                                live = CalcuState.INVALID;
                            }
                            break;
                        // An operator after a complete pair decides whether Cur can be evaluated
                        // now.
                        case (int)CalcuState.WAITENEXTOP + (int)ReadType.READDUALOP:
                            cursheet.Next.Op = strelemt;
                            //比较优先级，按先乘除后加减的规则，必须先计算前面算式的内容, 把相乘结果通过while自动返回上层
                            if (FirstPrior(cursheet.Cur.Op, cursheet.Next.Op))
                            {
                                // Example "1+2*3-4". When '-' arrives, Cur is (2,'*') with (1,'+')
                                // parked, and Next is (3,'-'). Since '*' ranks 20 ≤ 30, Cur
                                // becomes (6,'-'). The loop then pops (1,'+'), and because '+' and
                                // '-' both rank 30 it gives (7,'-'); the final 4 leaves 3.
                                cursheet.Cur.Num = DoArithmetic(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                cursheet.Cur.Op = cursheet.Next.Op;
                                // Each round moves the running value and its operator into Next,
                                // and pops the most recently parked pair into Cur.
                                while (cursheet.StackCount > 0)
                                {
                                    cursheet.Next.Num = cursheet.Cur.Num;
                                    cursheet.Next.Op = cursheet.Cur.Op;
                                    cursheet.PopArth();
                                    if (FirstPrior(cursheet.Cur.Op, cursheet.Next.Op))
                                    {
                                        cursheet.Cur.Num = DoArithmetic(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                        cursheet.Cur.Op = cursheet.Next.Op;
                                    }
                                    else
                                    {  //把数据先压入栈，把当前数据放回前结构

                                        // Stops when the parked operator binds less tightly.
                                        // Example "1+2^3*4": at '*', 2^3 gives (8,'*'). The popped
                                        // (1,'+') ranks 30 > 20, so it is parked again and Cur
                                        // stays (8,'*'); the end gives 1+32 = 33.
                                        cursheet.PushArth();
                                        cursheet.Cur = cursheet.Next;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                //把数据先压入栈，把当前数据放回前结构
                                cursheet.PushArth();
                                // Reached when the earlier operator binds less tightly, as '+'
                                // before '*' in "1+2*": (1,'+') has just been parked and Cur takes
                                // the later pair. Equal ranks never come here, which makes every
                                // operator left-associative: "8-3-2" gives 3, and "2^3^2" gives
                                // 64.
                                cursheet.Cur = cursheet.Next;
                            }
                            live = CalcuState.WAITENEXTNUM;
                            break;
                        // A sign right after a function name. "ABS-5" applies ABS to -5 and hands
                        // 5 to the parent at once; '+' is ignored; any other operator is
                        // malformed.
                        case (int)CalcuState.WAITPUSHSIGN + (int)ReadType.READDUALOP:
                            //需要判断 - - NEG处理
                            if (strelemt == "-" && iloop < elemts.Length - 1)
                            {
                                string tmpstr = elemts[iloop + 1];
                                if (IsNum(tmpstr))
                                {
                                    iloop++;
                                    strelemt = elemts[iloop];
                                    cursheet.Result = DoSingleArith(cursheet.FinalOp, -StrTointVal(strelemt));
                                    tempsheet = cursheet;
                                    cursheet = Stack.Pop();
                                    if (cursheet.St == CalcuState.WAITECURNUM)
                                    {
                                        cursheet.Cur.Num = tempsheet.Result;
                                        live = CalcuState.WAITECUROP;
                                    }
                                    else if (cursheet.St == CalcuState.WAITENEXTNUM)
                                    {
                                        cursheet.Next.Num = tempsheet.Result;
                                        live = CalcuState.WAITENEXTOP;
                                    }
                                    else
                                    {
                                        live = CalcuState.INVALID;
                                    }
                                }
                                else if (singleOpTable.Contains(";" + tmpstr.ToUpper() + ";"))
                                {
                                    //-函数名情况，括弧类似
                                    cursheet.St = CalcuState.WAITENEXTNUM;//后面有个操作数（不只数据类型）
                                    Stack.Push(cursheet);
                                    cursheet = new ArthChain<int>();
                                    cursheet.FinalOp = "NEG";
                                    live = CalcuState.WAITPUSHSIGN;
                                }
                                else if (tmpstr == "(")
                                {
                                    cursheet.St = CalcuState.WAITENEXTNUM;
                                    Stack.Push(cursheet);
                                    cursheet = new ArthChain<int>();
                                    cursheet.FinalOp = "NEG";
                                    iloop++;
                                    live = CalcuState.WAITECURNUM;
                                }
                                else
                                {
                                    //-不为数字不成立，这里不处理
                                    live = CalcuState.INVALID;
                                }
                            }
                            else if (strelemt != "+")
                            {
                                //不为-就不必NEG操作，遇到单目算符说明表达式错误
                                live = CalcuState.INVALID;
                            }
                            break;
                        //单目表达式须分开处理
                        case (int)CalcuState.WAITECURNUM + (int)ReadType.READSIGLOP:
                            cursheet.St = CalcuState.WAITECURNUM;
                            Stack.Push(cursheet);
                            cursheet = new ArthChain<int>();
                            cursheet.FinalOp = strelemt;
                            live = CalcuState.WAITPUSHSIGN;
                            break;
                        // A function after a value multiplies. In the integer path "2ABS(-3)"
                        // becomes 2*ABS(-3) = 6, with the parent waiting in its Next slot.
                        case (int)CalcuState.WAITECUROP + (int)ReadType.READSIGLOP:
                            //包含乘号的情况
                            cursheet.Cur.Op = "*";
                            cursheet.St = CalcuState.WAITENEXTNUM;
                            Stack.Push(cursheet);
                            cursheet = new ArthChain<int>();
                            cursheet.FinalOp = strelemt;
                            live = CalcuState.WAITPUSHSIGN;
                            break;
                        // Function as a right operand, as in "2*ABS(-3)".
                        case (int)CalcuState.WAITENEXTNUM + (int)ReadType.READSIGLOP:
                            cursheet.St = CalcuState.WAITENEXTNUM;
                            Stack.Push(cursheet);
                            cursheet = new ArthChain<int>();
                            cursheet.FinalOp = strelemt;
                            live = CalcuState.WAITPUSHSIGN;
                            break;
                        // Function after a complete pair: the implicit '*' is reduced exactly like
                        // an explicit one, then the parent is pushed to wait for its right
                        // operand.
                        case (int)CalcuState.WAITENEXTOP + (int)ReadType.READSIGLOP:
                            //包含乘号的情况
                            cursheet.Next.Op = "*";
                            if (FirstPrior(cursheet.Cur.Op, cursheet.Next.Op))
                            {
                                cursheet.Cur.Num = DoArithmetic(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                cursheet.Cur.Op = cursheet.Next.Op;
                                while (cursheet.StackCount > 0)
                                {
                                    cursheet.Next.Num = cursheet.Cur.Num;
                                    cursheet.Next.Op = cursheet.Cur.Op;
                                    cursheet.PopArth();
                                    if (FirstPrior(cursheet.Cur.Op, cursheet.Next.Op))
                                    {
                                        cursheet.Cur.Num = DoArithmetic(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                        cursheet.Cur.Op = cursheet.Next.Op;
                                    }
                                    else
                                    {
                                        //把数据先压入栈，把当前数据放回前结构
                                        cursheet.PushArth();
                                        cursheet.Cur = cursheet.Next;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                //把数据先压入栈，把当前数据放回前结构
                                cursheet.PushArth();
                                cursheet.Cur = cursheet.Next;
                            }
                            cursheet.St = CalcuState.WAITENEXTNUM;
                            Stack.Push(cursheet);
                            cursheet = new ArthChain<int>();
                            cursheet.FinalOp = strelemt;
                            live = CalcuState.WAITPUSHSIGN;
                            break;
                        // Nested function names such as "ABS SIN(x)". The ABS sheet itself is
                        // pushed with CalAfterPop set and St WAITECURNUM. When SIN's sheet closes,
                        // the closing loop puts its value into ABS's Cur.Num, applies ABS, and
                        // pops on to the parent.
                        case (int)CalcuState.WAITPUSHSIGN + (int)ReadType.READSIGLOP:
                            //连续的单目符号操作
                            cursheet.St = CalcuState.WAITECURNUM;
                            cursheet.CalAfterPop = true;
                            Stack.Push(cursheet);
                            cursheet = new ArthChain<int>();
                            cursheet.FinalOp = strelemt;
                            live = CalcuState.WAITPUSHSIGN;
                            break;
                        // '(' where a left operand is expected. FinalOp "" makes the close apply
                        // nothing, because DoSingleArith returns the value unchanged for an
                        // unknown name.
                        case (int)CalcuState.WAITECURNUM + (int)ReadType.READPUSH:
                            cursheet.St = CalcuState.WAITECURNUM;
                            Stack.Push(cursheet);
                            cursheet = new ArthChain<int>();
                            cursheet.FinalOp = "";
                            live = CalcuState.WAITECURNUM;
                            break;
                        // "2(3+4)" multiplies: Cur.Op becomes '*' and the parenthesis result
                        // becomes the right operand, giving 14.
                        case (int)CalcuState.WAITECUROP + (int)ReadType.READPUSH:
                            //包含乘号的情况
                            cursheet.Cur.Op = "*";
                            cursheet.St = CalcuState.WAITENEXTNUM;
                            Stack.Push(cursheet);
                            cursheet = new ArthChain<int>();
                            cursheet.FinalOp = "";
                            live = CalcuState.WAITECURNUM;
                            break;
                        // '(' as a right operand, as in "2*(3+4)"; the parent waits with St
                        // WAITENEXTNUM.
                        case (int)CalcuState.WAITENEXTNUM + (int)ReadType.READPUSH:
                            cursheet.St = CalcuState.WAITENEXTNUM;
                            Stack.Push(cursheet);
                            cursheet = new ArthChain<int>();
                            cursheet.FinalOp = "";
                            live = CalcuState.WAITECURNUM;
                            break;
                        // "1+2(3)" first reduces the implicit '*' against the pending '+', then
                        // opens the parenthesis as its right operand.
                        case (int)CalcuState.WAITENEXTOP + (int)ReadType.READPUSH:
                            //包含乘号的情况
                            cursheet.Next.Op = "*";
                            if (FirstPrior(cursheet.Cur.Op, cursheet.Next.Op))
                            {
                                cursheet.Cur.Num = DoArithmetic(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                cursheet.Cur.Op = cursheet.Next.Op;
                                while (cursheet.StackCount > 0)
                                {
                                    cursheet.Next.Num = cursheet.Cur.Num;
                                    cursheet.Next.Op = cursheet.Cur.Op;
                                    cursheet.PopArth();
                                    if (FirstPrior(cursheet.Cur.Op, cursheet.Next.Op))
                                    {
                                        cursheet.Cur.Num = DoArithmetic(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                        cursheet.Cur.Op = cursheet.Next.Op;
                                    }
                                    else
                                    {
                                        //把数据先压入栈，把当前数据放回前结构
                                        cursheet.PushArth();
                                        cursheet.Cur = cursheet.Next;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                //把数据先压入栈，把当前数据放回前结构
                                cursheet.PushArth();
                                cursheet.Cur = cursheet.Next;
                            }
                            cursheet.St = CalcuState.WAITENEXTNUM;
                            Stack.Push(cursheet);
                            cursheet = new ArthChain<int>();
                            cursheet.FinalOp = "";
                            live = CalcuState.WAITECURNUM;
                            break;
                        // '(' right after a function name reuses the function's sheet as the
                        // parenthesis sheet, so its ')' applies FinalOp and no extra push is
                        // needed.
                        case (int)CalcuState.WAITPUSHSIGN + (int)ReadType.READPUSH:
                            live = CalcuState.WAITECURNUM;
                            break;
                        // ')' while an operand is still expected, as in "()", "2+)" or "SIN)", is
                        // malformed.
                        case (int)CalcuState.WAITECURNUM + (int)ReadType.READPOP:
                        case (int)CalcuState.WAITENEXTNUM + (int)ReadType.READPOP:
                        case (int)CalcuState.WAITPUSHSIGN + (int)ReadType.READPOP:
                            live = CalcuState.INVALID;
                            break;
                        // ')' after a single value, as in "(5)" or "ABS(-5)". FinalOp is applied,
                        // the parent is popped and given the value, and the loop repeats while the
                        // sheet just reached has CalAfterPop, so chained functions close together.
                        case (int)CalcuState.WAITECUROP + (int)ReadType.READPOP:
                            //退栈期间不插入新表达式，否则退栈不回来
                            do
                            {
                                cursheet.Result = DoSingleArith(cursheet.FinalOp, cursheet.Cur.Num);
                                tempsheet = cursheet;
                                cursheet = Stack.Pop();
                                if (cursheet.St == CalcuState.WAITECURNUM)
                                {
                                    cursheet.Cur.Num = tempsheet.Result;
                                    live = CalcuState.WAITECUROP;
                                }
                                else if (cursheet.St == CalcuState.WAITENEXTNUM)
                                {
                                    cursheet.Next.Num = tempsheet.Result;
                                    live = CalcuState.WAITENEXTOP;
                                }
                                else
                                {
                                    live = CalcuState.INVALID;
                                }
                            } while (cursheet.CalAfterPop);
                            break;
                        // ')' after a pair: Cur is folded with Next, then parked pairs are
                        // unparked. Next.Op is "" in every round, and FirstPrior returns true for
                        // an operator missing from the table, so every parked pair is folded
                        // before the sheet closes.
                        case (int)CalcuState.WAITENEXTOP + (int)ReadType.READPOP:
                            cursheet.Cur.Num = DoArithmetic(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                            cursheet.Cur.Op = "";
                            while (cursheet.StackCount > 0)
                            {
                                cursheet.Next.Num = cursheet.Cur.Num;
                                cursheet.Next.Op = cursheet.Cur.Op;
                                cursheet.PopArth();
                                if (FirstPrior(cursheet.Cur.Op, cursheet.Next.Op))
                                {
                                    cursheet.Cur.Num = DoArithmetic(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                    cursheet.Cur.Op = cursheet.Next.Op;
                                }
                                else
                                {
                                    //把数据先压入栈，把当前数据放回前结构
                                    cursheet.PushArth();
                                    cursheet.Cur = cursheet.Next;
                                    break;
                                }
                            }
                            do
                            {
                                cursheet.Result = DoSingleArith(cursheet.FinalOp, cursheet.Cur.Num);
                                tempsheet = cursheet;
                                cursheet = Stack.Pop();
                                if (cursheet.St == CalcuState.WAITECURNUM)
                                {
                                    cursheet.Cur.Num = tempsheet.Result;
                                    live = CalcuState.WAITECUROP;
                                }
                                else if (cursheet.St == CalcuState.WAITENEXTNUM)
                                {
                                    cursheet.Next.Num = tempsheet.Result;
                                    live = CalcuState.WAITENEXTOP;
                                }
                                else
                                {
                                    live = CalcuState.INVALID;
                                }
                            } while (cursheet.CalAfterPop);
                            break;
                    }

                    iloop++;
                }

                // After the last token only two states can give a value. An expression ending in
                // an operator, a function name or '(' falls to the default.
                switch (live)
                {
                    // Closes the sheets still open, so missing ')' are tolerated: "2*(3+4" gives
                    // 14. The loop goes on only while the sheet just reached has CalAfterPop. With
                    // an empty stack, the root's own FinalOp result becomes Cur.Num.
                    case CalcuState.WAITECUROP:
                        //next为0时，遇最高优先级3
                        do
                        {
                            cursheet.Result = DoSingleArith(cursheet.FinalOp, cursheet.Cur.Num);
                            if (Stack.Count > 0)
                            {
                                tempsheet = cursheet;
                                cursheet = Stack.Pop();
                                if (cursheet.St == CalcuState.WAITECURNUM)
                                {
                                    cursheet.Cur.Num = tempsheet.Result;
                                }
                                else if (cursheet.St == CalcuState.WAITENEXTNUM)
                                {
                                    // The parent was waiting for a right operand. The value is
                                    // combined with Cur.Op, then every parked pair is folded from
                                    // the most recent down, without priority checks. Example
                                    // "1+2*(3": (2,'*') gives 6, then the parked (1,'+') gives 7.
                                    cursheet.Cur.Num = DoArithmetic(cursheet.Cur.Num, cursheet.Cur.Op, tempsheet.Result);
                                    cursheet.Cur.Op = "";
                                    while (cursheet.StackCount > 0)
                                    {
                                        cursheet.Next.Num = cursheet.Cur.Num;
                                        cursheet.Next.Op = cursheet.Cur.Op;
                                        cursheet.PopArth();
                                        cursheet.Cur.Num = DoArithmetic(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                        cursheet.Cur.Op = cursheet.Next.Op;
                                    }
                                }
                                else
                                {
                                    live = CalcuState.INVALID;
                                }
                            }
                            else
                            {
                                cursheet.Cur.Num = cursheet.Result;
                            }
                        } while (cursheet.CalAfterPop);
                        result = cursheet.Cur.Num;
                        break;
                    // Folds the last pair and unparks the rest (FirstPrior is always true here
                    // because Next.Op is ""). It then jumps to WAITECUROP to apply FinalOp and
                    // close open sheets. Example "2+3*4": (3,'*') gives 12, then the parked
                    // (2,'+') gives 14.
                    case CalcuState.WAITENEXTOP:
                        cursheet.Cur.Num = DoArithmetic(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                        cursheet.Cur.Op = "";
                        while (cursheet.StackCount > 0)
                        {
                            cursheet.Next.Num = cursheet.Cur.Num;
                            cursheet.Next.Op = cursheet.Cur.Op;
                            cursheet.PopArth();
                            if (FirstPrior(cursheet.Cur.Op, cursheet.Next.Op))
                            {
                                cursheet.Cur.Num = DoArithmetic(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                cursheet.Cur.Op = cursheet.Next.Op;
                            }
                            else
                            {
                                //把数据先压入栈，把当前数据放回前结构
                                cursheet.PushArth();
                                cursheet.Cur = cursheet.Next;
                                break;
                            }
                        }
                        goto case CalcuState.WAITECUROP;
                    // "2+" ends in WAITENEXTNUM, "2+SIN" in WAITPUSHSIGN and "(" in WAITECURNUM.
                    // These and INVALID all report Int32.MinValue.
                    case CalcuState.INVALID:
                    case CalcuState.WAITPUSHSIGN:
                    default:
                        return Int32.MinValue;//说明最终表达式错误
                }

                return result;
            }
            catch (Exception e)
            {
                // Any exception raised during evaluation ends here, for example the
                // OverflowException from Math.Abs(Int32.MinValue) in DoSingleArith. A message box
                // appears only when a debugger is attached.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(e.StackTrace, e.Message);
                }
                return Int32.MinValue;
            }

        }

        /// <summary>
        /// 执行运算符合
        /// </summary>
        /// <param name="elemts">基本元素，包括（0-9,A-F,+,-,*,/,^,abs,neg）</param>
        /// <returns></returns>
        private int ExecuteLogich(string[] elemts)
        {
            // Same state machine as ExecuteLogici, but every number token is read as hexadecimal,
            // so "10" means 16 and "FF" means 255. Tokens come from SpilitExpression after
            // Calculateh has replaced cell references. The empty and error results are the same as
            // in the decimal version; keep the three evaluators in step when changing one.
            int result = 0;

            if (elemts == null || elemts.Length == 0)
                return result;

            //保存根组算式0和等待而产生的其它组算式
            LinkStack<ArthChain<int>> Stack = new LinkStack<ArthChain<int>>();
            ArthChain<int> cursheet = new ArthChain<int>();
            ArthChain<int> tempsheet = null;

            CalcuState live = CalcuState.WAITECURNUM;
            ReadType readType;


            int iloop = 0;
            try
            {
                while (iloop < elemts.Length && live != CalcuState.INVALID)
                {
                    string strelemt = elemts[iloop];

                    //判断当前元素的类型（数据 双目算符 左右括弧 单目算符）
                    int elemt_val = 0;
                    if (IsNum(strelemt))
                    {
                        readType = ReadType.READDATA;
                        // StrTohexVal has no decimal fallback: "10" gives 16, "FFFFFFFF" gives -1,
                        // and a failed parse gives 0.
                        elemt_val = StrTohexVal(strelemt);
                    }
                    else if (dualOpTable.Contains(strelemt))
                    {
                        readType = ReadType.READDUALOP;
                    }
                    else if (strelemt == "(")
                    {
                        readType = ReadType.READPUSH;
                    }
                    else if (strelemt == ")")
                    {
                        readType = ReadType.READPOP;
                    }
                    else if (singleOpTable.Contains(";" + strelemt.ToUpper() + ";"))
                    {
                        readType = ReadType.READSIGLOP;
                    }
                    else if (suffixOpTable.Contains(";" + strelemt + ";"))
                    {
                        //如果为后缀就只改Num，不改结构
                        if (live == CalcuState.WAITECUROP)
                        {
                            cursheet.Cur.Num = DoSingleArith(strelemt, cursheet.Cur.Num);
                        }
                        else if (live == CalcuState.WAITENEXTOP)
                        {
                            cursheet.Next.Num = DoSingleArith(strelemt, cursheet.Next.Num);
                        }
                        else
                        {
                            live = CalcuState.INVALID;
                        }
                        //读取下一个表达式
                        iloop++;
                        continue;
                    }
                    else
                    {
                        live = CalcuState.INVALID;
                        continue;
                    }

                    switch ((int)live + (int)readType)
                    {
                        case (int)CalcuState.WAITECURNUM + (int)ReadType.READDATA:
                            // Hex example "A+B": 10 lands here, 11 later becomes Next.Num, and the
                            // result is 21.
                            cursheet.Cur.Num = elemt_val;
                            live = CalcuState.WAITECUROP;
                            break;
                        case (int)CalcuState.WAITECUROP + (int)ReadType.READDATA:
                            //包含乘号的情况
                            cursheet.Cur.Op = "*";
                            cursheet.Next.Num = elemt_val;
                            live = CalcuState.WAITENEXTOP;
                            break;
                        case (int)CalcuState.WAITENEXTNUM + (int)ReadType.READDATA:
                            cursheet.Next.Num = elemt_val;
                            live = CalcuState.WAITENEXTOP;
                            break;
                        case (int)CalcuState.WAITENEXTOP + (int)ReadType.READDATA:
                            //包含乘号的情况
                            cursheet.Next.Op = "*";
                            if (FirstPrior(cursheet.Cur.Op, cursheet.Next.Op))
                            {
                                cursheet.Cur.Num = DoArithmetic(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                cursheet.Cur.Op = cursheet.Next.Op;
                                while (cursheet.StackCount > 0)
                                {
                                    cursheet.Next.Num = cursheet.Cur.Num;
                                    cursheet.Next.Op = cursheet.Cur.Op;
                                    cursheet.PopArth();
                                    if (FirstPrior(cursheet.Cur.Op, cursheet.Next.Op))
                                    {
                                        cursheet.Cur.Num = DoArithmetic(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                        cursheet.Cur.Op = cursheet.Next.Op;
                                    }
                                    else
                                    {
                                        //把数据先压入栈，把当前数据放回前结构
                                        cursheet.PushArth();
                                        cursheet.Cur = cursheet.Next;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                //把数据先压入栈，把当前数据放回前结构
                                cursheet.PushArth();
                                cursheet.Cur = cursheet.Next;
                            }
                            //以上之后把当前新数据移进来
                            cursheet.Next.Num = elemt_val;
                            live = CalcuState.WAITENEXTOP;
                            break;
                        case (int)CalcuState.WAITPUSHSIGN + (int)ReadType.READDATA:
                            //退栈期间不插入新表达式，否则退栈不回来
                            cursheet.Result = DoSingleArith(cursheet.FinalOp, elemt_val);
                            tempsheet = cursheet;
                            cursheet = Stack.Pop();
                            if (cursheet.St == CalcuState.WAITECURNUM)
                            {
                                cursheet.Cur.Num = tempsheet.Result;
                                live = CalcuState.WAITECUROP;
                            }
                            else if (cursheet.St == CalcuState.WAITENEXTNUM)
                            {
                                cursheet.Next.Num = tempsheet.Result;
                                live = CalcuState.WAITENEXTOP;
                            }
                            else
                            {
                                live = CalcuState.INVALID;
                            }
                            break;
                        case (int)CalcuState.WAITECURNUM + (int)ReadType.READDUALOP:
                            //需要判断 - - NEG处理
                            if (strelemt == "-" && iloop < elemts.Length - 1)
                            {
                                string tmpstr = elemts[iloop + 1];
                                if (IsNum(tmpstr))
                                {
                                    iloop++;
                                    strelemt = elemts[iloop];
                                    // The negated number is parsed as hex, so "-A" stores -10.
                                    cursheet.Cur.Num = -StrTohexVal(strelemt);
                                    live = CalcuState.WAITECUROP;
                                }
                                else if (singleOpTable.Contains(";" + tmpstr.ToUpper() + ";"))
                                {
                                    //-函数名情况，括弧类似
                                    cursheet.St = CalcuState.WAITECURNUM;
                                    Stack.Push(cursheet);
                                    cursheet = new ArthChain<int>();
                                    cursheet.FinalOp = "NEG";
                                    live = CalcuState.WAITPUSHSIGN;
                                }
                                else if (tmpstr == "(")
                                {
                                    cursheet.St = CalcuState.WAITECURNUM;
                                    Stack.Push(cursheet);
                                    cursheet = new ArthChain<int>();
                                    cursheet.FinalOp = "NEG";
                                    iloop++;
                                    live = CalcuState.WAITECURNUM;
                                }
                                else
                                {
                                    //-不为数字不成立，这里不处理
                                    live = CalcuState.INVALID;
                                }
                            }
                            else if (strelemt != "+")
                            {
                                //不为-就不必NEG操作，遇到单目算符说明表达式错误
                                live = CalcuState.INVALID;
                            }
                            break;
                        case (int)CalcuState.WAITECUROP + (int)ReadType.READDUALOP:
                            //还不知道当前运算如何，要等下一操作符优先级比较后才能确定
                            cursheet.Cur.Op = strelemt;
                            live = CalcuState.WAITENEXTNUM;
                            break;
                        case (int)CalcuState.WAITENEXTNUM + (int)ReadType.READDUALOP:
                            //需要判断 - - NEG处理
                            if (strelemt == "-" && iloop < elemts.Length - 1)
                            {
                                string tmpstr = elemts[iloop + 1];
                                if (IsNum(tmpstr))
                                {
                                    iloop++;
                                    strelemt = elemts[iloop];
                                    cursheet.Next.Num = -StrTohexVal(strelemt);
                                    live = CalcuState.WAITENEXTOP;
                                }
                                else if (singleOpTable.Contains(";" + tmpstr.ToUpper() + ";"))
                                {
                                    //-函数名情况，括弧类似
                                    cursheet.St = CalcuState.WAITENEXTNUM;
                                    Stack.Push(cursheet);
                                    cursheet = new ArthChain<int>();
                                    cursheet.FinalOp = "NEG";
                                    live = CalcuState.WAITPUSHSIGN;
                                }
                                else if (tmpstr == "(")
                                {
                                    cursheet.St = CalcuState.WAITENEXTNUM;
                                    Stack.Push(cursheet);
                                    cursheet = new ArthChain<int>();
                                    cursheet.FinalOp = "NEG";
                                    iloop++;
                                    live = CalcuState.WAITECURNUM;
                                }
                                else
                                {
                                    //-不为数字不成立，这里不处理
                                    live = CalcuState.INVALID;
                                }
                            }
                            else if (strelemt != "+")
                            {
                                //不为-就不必NEG操作，遇到单目算符说明表达式错误
                                live = CalcuState.INVALID;
                            }
                            break;
                        case (int)CalcuState.WAITENEXTOP + (int)ReadType.READDUALOP:
                            // Hex example "2*A-4": when '-' arrives, 2*10 is folded first, leaving
                            // (20,'-'), and the final result is 16.
                            cursheet.Next.Op = strelemt;
                            //比较优先级，按先乘除后加减的规则，必须先计算前面算式的内容, 把相乘结果通过while自动返回上层
                            if (FirstPrior(cursheet.Cur.Op, cursheet.Next.Op))
                            {
                                cursheet.Cur.Num = DoArithmetic(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                cursheet.Cur.Op = cursheet.Next.Op;
                                while (cursheet.StackCount > 0)
                                {
                                    cursheet.Next.Num = cursheet.Cur.Num;
                                    cursheet.Next.Op = cursheet.Cur.Op;
                                    cursheet.PopArth();
                                    if (FirstPrior(cursheet.Cur.Op, cursheet.Next.Op))
                                    {
                                        cursheet.Cur.Num = DoArithmetic(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                        cursheet.Cur.Op = cursheet.Next.Op;
                                    }
                                    else
                                    {  //把数据先压入栈，把当前数据放回前结构

                                        cursheet.PushArth();
                                        cursheet.Cur = cursheet.Next;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                //把数据先压入栈，把当前数据放回前结构
                                cursheet.PushArth();
                                cursheet.Cur = cursheet.Next;
                            }
                            live = CalcuState.WAITENEXTNUM;
                            break;
                        case (int)CalcuState.WAITPUSHSIGN + (int)ReadType.READDUALOP:
                            //需要判断 - - NEG处理
                            if (strelemt == "-" && iloop < elemts.Length - 1)
                            {
                                string tmpstr = elemts[iloop + 1];
                                if (IsNum(tmpstr))
                                {
                                    iloop++;
                                    strelemt = elemts[iloop];
                                    // Hex example "ABS-A": ABS of -10 gives 10, which is handed
                                    // straight to the parent.
                                    cursheet.Result = DoSingleArith(cursheet.FinalOp, -StrTohexVal(strelemt));
                                    tempsheet = cursheet;
                                    cursheet = Stack.Pop();
                                    if (cursheet.St == CalcuState.WAITECURNUM)
                                    {
                                        cursheet.Cur.Num = tempsheet.Result;
                                        live = CalcuState.WAITECUROP;
                                    }
                                    else if (cursheet.St == CalcuState.WAITENEXTNUM)
                                    {
                                        cursheet.Next.Num = tempsheet.Result;
                                        live = CalcuState.WAITENEXTOP;
                                    }
                                    else
                                    {
                                        live = CalcuState.INVALID;
                                    }
                                }
                                else if (singleOpTable.Contains(";" + tmpstr.ToUpper() + ";"))
                                {
                                    //-函数名情况，括弧类似
                                    cursheet.St = CalcuState.WAITENEXTNUM;//后面有个操作数（不只数据类型）
                                    Stack.Push(cursheet);
                                    cursheet = new ArthChain<int>();
                                    cursheet.FinalOp = "NEG";
                                    live = CalcuState.WAITPUSHSIGN;
                                }
                                else if (tmpstr == "(")
                                {
                                    cursheet.St = CalcuState.WAITENEXTNUM;
                                    Stack.Push(cursheet);
                                    cursheet = new ArthChain<int>();
                                    cursheet.FinalOp = "NEG";
                                    iloop++;
                                    live = CalcuState.WAITECURNUM;
                                }
                                else
                                {
                                    //-不为数字不成立，这里不处理
                                    live = CalcuState.INVALID;
                                }
                            }
                            else if (strelemt != "+")
                            {
                                //不为-就不必NEG操作，遇到单目算符说明表达式错误
                                live = CalcuState.INVALID;
                            }
                            break;
                        //单目表达式须分开处理
                        case (int)CalcuState.WAITECURNUM + (int)ReadType.READSIGLOP:
                            cursheet.St = CalcuState.WAITECURNUM;
                            Stack.Push(cursheet);
                            cursheet = new ArthChain<int>();
                            cursheet.FinalOp = strelemt;
                            live = CalcuState.WAITPUSHSIGN;
                            break;
                        case (int)CalcuState.WAITECUROP + (int)ReadType.READSIGLOP:
                            //包含乘号的情况
                            cursheet.Cur.Op = "*";
                            cursheet.St = CalcuState.WAITENEXTNUM;
                            Stack.Push(cursheet);
                            cursheet = new ArthChain<int>();
                            cursheet.FinalOp = strelemt;
                            live = CalcuState.WAITPUSHSIGN;
                            break;
                        case (int)CalcuState.WAITENEXTNUM + (int)ReadType.READSIGLOP:
                            cursheet.St = CalcuState.WAITENEXTNUM;
                            Stack.Push(cursheet);
                            cursheet = new ArthChain<int>();
                            cursheet.FinalOp = strelemt;
                            live = CalcuState.WAITPUSHSIGN;
                            break;
                        case (int)CalcuState.WAITENEXTOP + (int)ReadType.READSIGLOP:
                            //包含乘号的情况
                            cursheet.Next.Op = "*";
                            if (FirstPrior(cursheet.Cur.Op, cursheet.Next.Op))
                            {
                                cursheet.Cur.Num = DoArithmetic(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                cursheet.Cur.Op = cursheet.Next.Op;
                                while (cursheet.StackCount > 0)
                                {
                                    cursheet.Next.Num = cursheet.Cur.Num;
                                    cursheet.Next.Op = cursheet.Cur.Op;
                                    cursheet.PopArth();
                                    if (FirstPrior(cursheet.Cur.Op, cursheet.Next.Op))
                                    {
                                        cursheet.Cur.Num = DoArithmetic(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                        cursheet.Cur.Op = cursheet.Next.Op;
                                    }
                                    else
                                    {
                                        //把数据先压入栈，把当前数据放回前结构
                                        cursheet.PushArth();
                                        cursheet.Cur = cursheet.Next;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                //把数据先压入栈，把当前数据放回前结构
                                cursheet.PushArth();
                                cursheet.Cur = cursheet.Next;
                            }
                            cursheet.St = CalcuState.WAITENEXTNUM;
                            Stack.Push(cursheet);
                            cursheet = new ArthChain<int>();
                            cursheet.FinalOp = strelemt;
                            live = CalcuState.WAITPUSHSIGN;
                            break;
                        case (int)CalcuState.WAITPUSHSIGN + (int)ReadType.READSIGLOP:
                            //连续的单目符号操作
                            cursheet.St = CalcuState.WAITECURNUM;
                            cursheet.CalAfterPop = true;
                            Stack.Push(cursheet);
                            cursheet = new ArthChain<int>();
                            cursheet.FinalOp = strelemt;
                            live = CalcuState.WAITPUSHSIGN;
                            break;
                        case (int)CalcuState.WAITECURNUM + (int)ReadType.READPUSH:
                            cursheet.St = CalcuState.WAITECURNUM;
                            Stack.Push(cursheet);
                            cursheet = new ArthChain<int>();
                            cursheet.FinalOp = "";
                            live = CalcuState.WAITECURNUM;
                            break;
                        case (int)CalcuState.WAITECUROP + (int)ReadType.READPUSH:
                            //包含乘号的情况
                            cursheet.Cur.Op = "*";
                            cursheet.St = CalcuState.WAITENEXTNUM;
                            Stack.Push(cursheet);
                            cursheet = new ArthChain<int>();
                            cursheet.FinalOp = "";
                            live = CalcuState.WAITECURNUM;
                            break;
                        case (int)CalcuState.WAITENEXTNUM + (int)ReadType.READPUSH:
                            cursheet.St = CalcuState.WAITENEXTNUM;
                            Stack.Push(cursheet);
                            cursheet = new ArthChain<int>();
                            cursheet.FinalOp = "";
                            live = CalcuState.WAITECURNUM;
                            break;
                        case (int)CalcuState.WAITENEXTOP + (int)ReadType.READPUSH:
                            //包含乘号的情况
                            cursheet.Next.Op = "*";
                            if (FirstPrior(cursheet.Cur.Op, cursheet.Next.Op))
                            {
                                cursheet.Cur.Num = DoArithmetic(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                cursheet.Cur.Op = cursheet.Next.Op;
                                while (cursheet.StackCount > 0)
                                {
                                    cursheet.Next.Num = cursheet.Cur.Num;
                                    cursheet.Next.Op = cursheet.Cur.Op;
                                    cursheet.PopArth();
                                    if (FirstPrior(cursheet.Cur.Op, cursheet.Next.Op))
                                    {
                                        cursheet.Cur.Num = DoArithmetic(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                        cursheet.Cur.Op = cursheet.Next.Op;
                                    }
                                    else
                                    {
                                        //把数据先压入栈，把当前数据放回前结构
                                        cursheet.PushArth();
                                        cursheet.Cur = cursheet.Next;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                //把数据先压入栈，把当前数据放回前结构
                                cursheet.PushArth();
                                cursheet.Cur = cursheet.Next;
                            }
                            cursheet.St = CalcuState.WAITENEXTNUM;
                            Stack.Push(cursheet);
                            cursheet = new ArthChain<int>();
                            cursheet.FinalOp = "";
                            live = CalcuState.WAITECURNUM;
                            break;
                        case (int)CalcuState.WAITPUSHSIGN + (int)ReadType.READPUSH:
                            live = CalcuState.WAITECURNUM;
                            break;
                        case (int)CalcuState.WAITECURNUM + (int)ReadType.READPOP:
                        case (int)CalcuState.WAITENEXTNUM + (int)ReadType.READPOP:
                        case (int)CalcuState.WAITPUSHSIGN + (int)ReadType.READPOP:
                            live = CalcuState.INVALID;
                            break;
                        case (int)CalcuState.WAITECUROP + (int)ReadType.READPOP:
                            //退栈期间不插入新表达式，否则退栈不回来
                            do
                            {
                                cursheet.Result = DoSingleArith(cursheet.FinalOp, cursheet.Cur.Num);
                                tempsheet = cursheet;
                                cursheet = Stack.Pop();
                                if (cursheet.St == CalcuState.WAITECURNUM)
                                {
                                    cursheet.Cur.Num = tempsheet.Result;
                                    live = CalcuState.WAITECUROP;
                                }
                                else if (cursheet.St == CalcuState.WAITENEXTNUM)
                                {
                                    cursheet.Next.Num = tempsheet.Result;
                                    live = CalcuState.WAITENEXTOP;
                                }
                                else
                                {
                                    live = CalcuState.INVALID;
                                }
                            } while (cursheet.CalAfterPop);
                            break;
                        case (int)CalcuState.WAITENEXTOP + (int)ReadType.READPOP:
                            // Hex example "(A+6)": the inner sum 0x10 closes with FinalOp "", so
                            // the parent receives 16.
                            cursheet.Cur.Num = DoArithmetic(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                            cursheet.Cur.Op = "";
                            while (cursheet.StackCount > 0)
                            {
                                cursheet.Next.Num = cursheet.Cur.Num;
                                cursheet.Next.Op = cursheet.Cur.Op;
                                cursheet.PopArth();
                                if (FirstPrior(cursheet.Cur.Op, cursheet.Next.Op))
                                {
                                    cursheet.Cur.Num = DoArithmetic(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                    cursheet.Cur.Op = cursheet.Next.Op;
                                }
                                else
                                {
                                    //把数据先压入栈，把当前数据放回前结构
                                    cursheet.PushArth();
                                    cursheet.Cur = cursheet.Next;
                                    break;
                                }
                            }
                            do
                            {
                                cursheet.Result = DoSingleArith(cursheet.FinalOp, cursheet.Cur.Num);
                                tempsheet = cursheet;
                                cursheet = Stack.Pop();
                                if (cursheet.St == CalcuState.WAITECURNUM)
                                {
                                    cursheet.Cur.Num = tempsheet.Result;
                                    live = CalcuState.WAITECUROP;
                                }
                                else if (cursheet.St == CalcuState.WAITENEXTNUM)
                                {
                                    cursheet.Next.Num = tempsheet.Result;
                                    live = CalcuState.WAITENEXTOP;
                                }
                                else
                                {
                                    live = CalcuState.INVALID;
                                }
                            } while (cursheet.CalAfterPop);
                            break;
                    }

                    iloop++;
                }

                // As in the decimal version, the result is a plain int; Int32.MinValue here stands
                // for a malformed expression.
                switch (live)
                {
                    case CalcuState.WAITECUROP:
                        //next为0时，遇最高优先级3
                        do
                        {
                            cursheet.Result = DoSingleArith(cursheet.FinalOp, cursheet.Cur.Num);
                            if (Stack.Count > 0)
                            {
                                tempsheet = cursheet;
                                cursheet = Stack.Pop();
                                if (cursheet.St == CalcuState.WAITECURNUM)
                                {
                                    cursheet.Cur.Num = tempsheet.Result;
                                }
                                else if (cursheet.St == CalcuState.WAITENEXTNUM)
                                {
                                    cursheet.Cur.Num = DoArithmetic(cursheet.Cur.Num, cursheet.Cur.Op, tempsheet.Result);
                                    cursheet.Cur.Op = "";
                                    while (cursheet.StackCount > 0)
                                    {
                                        cursheet.Next.Num = cursheet.Cur.Num;
                                        cursheet.Next.Op = cursheet.Cur.Op;
                                        cursheet.PopArth();
                                        cursheet.Cur.Num = DoArithmetic(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                        cursheet.Cur.Op = cursheet.Next.Op;
                                    }
                                }
                                else
                                {
                                    live = CalcuState.INVALID;
                                }
                            }
                            else
                            {
                                cursheet.Cur.Num = cursheet.Result;
                            }
                        } while (cursheet.CalAfterPop);
                        result = cursheet.Cur.Num;
                        break;
                    case CalcuState.WAITENEXTOP:
                        cursheet.Cur.Num = DoArithmetic(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                        cursheet.Cur.Op = "";
                        while (cursheet.StackCount > 0)
                        {
                            cursheet.Next.Num = cursheet.Cur.Num;
                            cursheet.Next.Op = cursheet.Cur.Op;
                            cursheet.PopArth();
                            if (FirstPrior(cursheet.Cur.Op, cursheet.Next.Op))
                            {
                                cursheet.Cur.Num = DoArithmetic(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                cursheet.Cur.Op = cursheet.Next.Op;
                            }
                            else
                            {
                                //把数据先压入栈，把当前数据放回前结构
                                cursheet.PushArth();
                                cursheet.Cur = cursheet.Next;
                                break;
                            }
                        }
                        goto case CalcuState.WAITECUROP;
                    case CalcuState.INVALID:
                    case CalcuState.WAITPUSHSIGN:
                    default:
                        return Int32.MinValue;//说明最终表达式错误
                }

                return result;
            }
            catch (Exception e)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(e.StackTrace, e.Message);
                }
                return Int32.MinValue;
            }

        }

        private double ExecuteLogicd(string[] elemts)
        {
            // Double version of the same state machine. IsDouble recognises numbers and
            // StrTodoubleVal reads them; binary operators go through DoArithmeticd and functions
            // through DoSingleArithd, which implements every name in singleOpTable. Errors give
            // Double.NaN instead of Int32.MinValue; no tokens still gives 0.0.
            double result = 0.0;

            if (elemts == null || elemts.Length == 0)
                return result;

            //保存根组算式0和等待而产生的其它组算式
            LinkStack<ArthChain<double>> Stack = new LinkStack<ArthChain<double>>();
            ArthChain<double> cursheet = new ArthChain<double>();
            ArthChain<double> tempsheet = null;

            CalcuState live = CalcuState.WAITECURNUM;
            ReadType readType;


            int iloop = 0;
            try
            {
                while (iloop < elemts.Length && live != CalcuState.INVALID)
                {
                    string strelemt = elemts[iloop];

                    //判断当前元素的类型（数据 双目算符 左右括弧 单目算符）
                    double elemt_val = 0.0;
                    // IsDouble accepts digits with at most one fractional part. Signs are never
                    // part of a token, so negative values come from the unary-minus cases.
                    if (IsDouble(strelemt))
                    {
                        readType = ReadType.READDATA;
                        // StrTodoubleVal parses with the current culture and returns 0 when
                        // parsing fails.
                        elemt_val = StrTodoubleVal(strelemt);
                    }
                    else if (dualOpTable.Contains(strelemt))
                    {
                        readType = ReadType.READDUALOP;
                    }
                    else if (strelemt == "(")
                    {
                        readType = ReadType.READPUSH;
                    }
                    else if (strelemt == ")")
                    {
                        readType = ReadType.READPOP;
                    }
                    else if (singleOpTable.Contains(";" + strelemt.ToUpper() + ";"))
                    {
                        readType = ReadType.READSIGLOP;
                    }
                    else if (suffixOpTable.Contains(";" + strelemt + ";"))
                    {
                        //如果为后缀就只改Num，不改结构
                        if (live == CalcuState.WAITECUROP)
                        {
                            // In this path '%' divides by 100: "50%" leaves 0.5, and "200*5%"
                            // gives 10.
                            cursheet.Cur.Num = DoSingleArithd(strelemt, cursheet.Cur.Num);
                        }
                        else if (live == CalcuState.WAITENEXTOP)
                        {
                            cursheet.Next.Num = DoSingleArithd(strelemt, cursheet.Next.Num);
                        }
                        else
                        {
                            live = CalcuState.INVALID;
                        }
                        //读取下一个表达式
                        iloop++;
                        continue;
                    }
                    else
                    {
                        live = CalcuState.INVALID;
                        continue;
                    }

                    switch ((int)live + (int)readType)
                    {
                        case (int)CalcuState.WAITECURNUM + (int)ReadType.READDATA:
                            // Decimal example "1.5+2*3": 1.5 lands here, '*' parks (1.5,'+'), and
                            // the end folds 6 back in, giving 7.5.
                            cursheet.Cur.Num = elemt_val;
                            live = CalcuState.WAITECUROP;
                            break;
                        case (int)CalcuState.WAITECUROP + (int)ReadType.READDATA:
                            //包含乘号的情况
                            cursheet.Cur.Op = "*";
                            cursheet.Next.Num = elemt_val;
                            live = CalcuState.WAITENEXTOP;
                            break;
                        case (int)CalcuState.WAITENEXTNUM + (int)ReadType.READDATA:
                            cursheet.Next.Num = elemt_val;
                            live = CalcuState.WAITENEXTOP;
                            break;
                        case (int)CalcuState.WAITENEXTOP + (int)ReadType.READDATA:
                            //包含乘号的情况
                            cursheet.Next.Op = "*";
                            if (FirstPrior(cursheet.Cur.Op, cursheet.Next.Op))
                            {
                                // Implicit multiplication also holds for fractions: "0.5 4" gives
                                // 2.
                                cursheet.Cur.Num = DoArithmeticd(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                cursheet.Cur.Op = cursheet.Next.Op;
                                while (cursheet.StackCount > 0)
                                {
                                    cursheet.Next.Num = cursheet.Cur.Num;
                                    cursheet.Next.Op = cursheet.Cur.Op;
                                    cursheet.PopArth();
                                    if (FirstPrior(cursheet.Cur.Op, cursheet.Next.Op))
                                    {
                                        cursheet.Cur.Num = DoArithmeticd(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                        cursheet.Cur.Op = cursheet.Next.Op;
                                    }
                                    else
                                    {
                                        //把数据先压入栈，把当前数据放回前结构
                                        cursheet.PushArth();
                                        cursheet.Cur = cursheet.Next;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                //把数据先压入栈，把当前数据放回前结构
                                cursheet.PushArth();
                                cursheet.Cur = cursheet.Next;
                            }
                            //以上之后把当前新数据移进来
                            cursheet.Next.Num = elemt_val;
                            live = CalcuState.WAITENEXTOP;
                            break;
                        case (int)CalcuState.WAITPUSHSIGN + (int)ReadType.READDATA:
                            //退栈期间不插入新表达式，否则退栈不回来
                            cursheet.Result = DoSingleArithd(cursheet.FinalOp, elemt_val);
                            tempsheet = cursheet;
                            cursheet = Stack.Pop();
                            if (cursheet.St == CalcuState.WAITECURNUM)
                            {
                                cursheet.Cur.Num = tempsheet.Result;
                                live = CalcuState.WAITECUROP;
                            }
                            else if (cursheet.St == CalcuState.WAITENEXTNUM)
                            {
                                cursheet.Next.Num = tempsheet.Result;
                                live = CalcuState.WAITENEXTOP;
                            }
                            else
                            {
                                live = CalcuState.INVALID;
                            }
                            break;
                        case (int)CalcuState.WAITECURNUM + (int)ReadType.READDUALOP:
                            //需要判断 - - NEG处理
                            if (strelemt == "-" && iloop < elemts.Length - 1)
                            {
                                string tmpstr = elemts[iloop + 1];
                                if (IsDouble(tmpstr))
                                {
                                    iloop++;
                                    strelemt = elemts[iloop];
                                    // "-2.5" at the start stores -2.5 directly, without opening a
                                    // NEG sheet.
                                    cursheet.Cur.Num = -StrTodoubleVal(strelemt);
                                    live = CalcuState.WAITECUROP;
                                }
                                else if (singleOpTable.Contains(";" + tmpstr.ToUpper() + ";"))
                                {
                                    //-函数名情况，括弧类似
                                    cursheet.St = CalcuState.WAITECURNUM;
                                    Stack.Push(cursheet);
                                    cursheet = new ArthChain<double>();
                                    cursheet.FinalOp = "NEG";
                                    live = CalcuState.WAITPUSHSIGN;
                                }
                                else if (tmpstr == "(")
                                {
                                    cursheet.St = CalcuState.WAITECURNUM;
                                    Stack.Push(cursheet);
                                    cursheet = new ArthChain<double>();
                                    cursheet.FinalOp = "NEG";
                                    iloop++;
                                    live = CalcuState.WAITECURNUM;
                                }
                                else
                                {
                                    //-不为数字不成立，这里不处理
                                    live = CalcuState.INVALID;
                                }
                            }
                            else if (strelemt != "+")
                            {
                                //不为-就不必NEG操作，遇到单目算符说明表达式错误
                                live = CalcuState.INVALID;
                            }
                            break;
                        case (int)CalcuState.WAITECUROP + (int)ReadType.READDUALOP:
                            //还不知道当前运算如何，要等下一操作符优先级比较后才能确定
                            cursheet.Cur.Op = strelemt;
                            live = CalcuState.WAITENEXTNUM;
                            break;
                        case (int)CalcuState.WAITENEXTNUM + (int)ReadType.READDUALOP:
                            //需要判断 - - NEG处理
                            if (strelemt == "-" && iloop < elemts.Length - 1)
                            {
                                string tmpstr = elemts[iloop + 1];
                                if (IsDouble(tmpstr))
                                {
                                    iloop++;
                                    strelemt = elemts[iloop];
                                    cursheet.Next.Num = -StrTodoubleVal(strelemt);
                                    live = CalcuState.WAITENEXTOP;
                                }
                                else if (singleOpTable.Contains(";" + tmpstr.ToUpper() + ";"))
                                {
                                    //-函数名情况，括弧类似
                                    cursheet.St = CalcuState.WAITENEXTNUM;
                                    Stack.Push(cursheet);
                                    cursheet = new ArthChain<double>();
                                    cursheet.FinalOp = "NEG";
                                    live = CalcuState.WAITPUSHSIGN;
                                }
                                else if (tmpstr == "(")
                                {
                                    cursheet.St = CalcuState.WAITENEXTNUM;
                                    Stack.Push(cursheet);
                                    cursheet = new ArthChain<double>();
                                    cursheet.FinalOp = "NEG";
                                    iloop++;
                                    live = CalcuState.WAITECURNUM;
                                }
                                else
                                {
                                    //-不为数字不成立，这里不处理
                                    live = CalcuState.INVALID;
                                }
                            }
                            else if (strelemt != "+")
                            {
                                //不为-就不必NEG操作，遇到单目算符说明表达式错误
                                live = CalcuState.INVALID;
                            }
                            break;
                        case (int)CalcuState.WAITENEXTOP + (int)ReadType.READDUALOP:
                            cursheet.Next.Op = strelemt;
                            //比较优先级，按先乘除后加减的规则，必须先计算前面算式的内容, 把相乘结果通过while自动返回上层
                            if (FirstPrior(cursheet.Cur.Op, cursheet.Next.Op))
                            {
                                // Example "10/4-1": '/' ranks 20 ≤ 30, so 10/4 = 2.5 is folded
                                // before '-', giving 1.5.
                                cursheet.Cur.Num = DoArithmeticd(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                cursheet.Cur.Op = cursheet.Next.Op;
                                while (cursheet.StackCount > 0)
                                {
                                    cursheet.Next.Num = cursheet.Cur.Num;
                                    cursheet.Next.Op = cursheet.Cur.Op;
                                    cursheet.PopArth();
                                    if (FirstPrior(cursheet.Cur.Op, cursheet.Next.Op))
                                    {
                                        cursheet.Cur.Num = DoArithmeticd(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                        cursheet.Cur.Op = cursheet.Next.Op;
                                    }
                                    else
                                    {  //把数据先压入栈，把当前数据放回前结构

                                        cursheet.PushArth();
                                        cursheet.Cur = cursheet.Next;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                //把数据先压入栈，把当前数据放回前结构
                                cursheet.PushArth();
                                cursheet.Cur = cursheet.Next;
                            }
                            live = CalcuState.WAITENEXTNUM;
                            break;
                        case (int)CalcuState.WAITPUSHSIGN + (int)ReadType.READDUALOP:
                            //需要判断 - - NEG处理
                            if (strelemt == "-" && iloop < elemts.Length - 1)
                            {
                                string tmpstr = elemts[iloop + 1];
                                if (IsDouble(tmpstr))
                                {
                                    iloop++;
                                    strelemt = elemts[iloop];
                                    cursheet.Result = DoSingleArithd(cursheet.FinalOp, -StrTodoubleVal(strelemt));
                                    tempsheet = cursheet;
                                    cursheet = Stack.Pop();
                                    if (cursheet.St == CalcuState.WAITECURNUM)
                                    {
                                        cursheet.Cur.Num = tempsheet.Result;
                                        live = CalcuState.WAITECUROP;
                                    }
                                    else if (cursheet.St == CalcuState.WAITENEXTNUM)
                                    {
                                        cursheet.Next.Num = tempsheet.Result;
                                        live = CalcuState.WAITENEXTOP;
                                    }
                                    else
                                    {
                                        live = CalcuState.INVALID;
                                    }
                                }
                                else if (singleOpTable.Contains(";" + tmpstr.ToUpper() + ";"))
                                {
                                    //-函数名情况，括弧类似
                                    cursheet.St = CalcuState.WAITENEXTNUM;//后面有个操作数（不只数据类型）
                                    Stack.Push(cursheet);
                                    cursheet = new ArthChain<double>();
                                    cursheet.FinalOp = "NEG";
                                    live = CalcuState.WAITPUSHSIGN;
                                }
                                else if (tmpstr == "(")
                                {
                                    cursheet.St = CalcuState.WAITENEXTNUM;
                                    Stack.Push(cursheet);
                                    cursheet = new ArthChain<double>();
                                    cursheet.FinalOp = "NEG";
                                    iloop++;
                                    live = CalcuState.WAITECURNUM;
                                }
                                else
                                {
                                    //-不为数字不成立，这里不处理
                                    live = CalcuState.INVALID;
                                }
                            }
                            else if (strelemt != "+")
                            {
                                //不为-就不必NEG操作，遇到单目算符说明表达式错误
                                live = CalcuState.INVALID;
                            }
                            break;
                        //单目表达式须分开处理
                        case (int)CalcuState.WAITECURNUM + (int)ReadType.READSIGLOP:
                            cursheet.St = CalcuState.WAITECURNUM;
                            Stack.Push(cursheet);
                            cursheet = new ArthChain<double>();
                            cursheet.FinalOp = strelemt;
                            live = CalcuState.WAITPUSHSIGN;
                            break;
                        case (int)CalcuState.WAITECUROP + (int)ReadType.READSIGLOP:
                            //包含乘号的情况
                            cursheet.Cur.Op = "*";
                            cursheet.St = CalcuState.WAITENEXTNUM;
                            Stack.Push(cursheet);
                            cursheet = new ArthChain<double>();
                            cursheet.FinalOp = strelemt;
                            live = CalcuState.WAITPUSHSIGN;
                            break;
                        case (int)CalcuState.WAITENEXTNUM + (int)ReadType.READSIGLOP:
                            cursheet.St = CalcuState.WAITENEXTNUM;
                            Stack.Push(cursheet);
                            cursheet = new ArthChain<double>();
                            cursheet.FinalOp = strelemt;
                            live = CalcuState.WAITPUSHSIGN;
                            break;
                        case (int)CalcuState.WAITENEXTOP + (int)ReadType.READSIGLOP:
                            //包含乘号的情况
                            cursheet.Next.Op = "*";
                            if (FirstPrior(cursheet.Cur.Op, cursheet.Next.Op))
                            {
                                cursheet.Cur.Num = DoArithmeticd(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                cursheet.Cur.Op = cursheet.Next.Op;
                                while (cursheet.StackCount > 0)
                                {
                                    cursheet.Next.Num = cursheet.Cur.Num;
                                    cursheet.Next.Op = cursheet.Cur.Op;
                                    cursheet.PopArth();
                                    if (FirstPrior(cursheet.Cur.Op, cursheet.Next.Op))
                                    {
                                        cursheet.Cur.Num = DoArithmeticd(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                        cursheet.Cur.Op = cursheet.Next.Op;
                                    }
                                    else
                                    {
                                        //把数据先压入栈，把当前数据放回前结构
                                        cursheet.PushArth();
                                        cursheet.Cur = cursheet.Next;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                //把数据先压入栈，把当前数据放回前结构
                                cursheet.PushArth();
                                cursheet.Cur = cursheet.Next;
                            }
                            cursheet.St = CalcuState.WAITENEXTNUM;
                            Stack.Push(cursheet);
                            cursheet = new ArthChain<double>();
                            cursheet.FinalOp = strelemt;
                            live = CalcuState.WAITPUSHSIGN;
                            break;
                        case (int)CalcuState.WAITPUSHSIGN + (int)ReadType.READSIGLOP:
                            //连续的单目符号操作
                            cursheet.St = CalcuState.WAITECURNUM;
                            cursheet.CalAfterPop = true;
                            Stack.Push(cursheet);
                            cursheet = new ArthChain<double>();
                            cursheet.FinalOp = strelemt;
                            live = CalcuState.WAITPUSHSIGN;
                            break;
                        case (int)CalcuState.WAITECURNUM + (int)ReadType.READPUSH:
                            cursheet.St = CalcuState.WAITECURNUM;
                            Stack.Push(cursheet);
                            cursheet = new ArthChain<double>();
                            cursheet.FinalOp = "";
                            live = CalcuState.WAITECURNUM;
                            break;
                        case (int)CalcuState.WAITECUROP + (int)ReadType.READPUSH:
                            //包含乘号的情况
                            cursheet.Cur.Op = "*";
                            cursheet.St = CalcuState.WAITENEXTNUM;
                            Stack.Push(cursheet);
                            cursheet = new ArthChain<double>();
                            cursheet.FinalOp = "";
                            live = CalcuState.WAITECURNUM;
                            break;
                        case (int)CalcuState.WAITENEXTNUM + (int)ReadType.READPUSH:
                            cursheet.St = CalcuState.WAITENEXTNUM;
                            Stack.Push(cursheet);
                            cursheet = new ArthChain<double>();
                            cursheet.FinalOp = "";
                            live = CalcuState.WAITECURNUM;
                            break;
                        case (int)CalcuState.WAITENEXTOP + (int)ReadType.READPUSH:
                            //包含乘号的情况
                            cursheet.Next.Op = "*";
                            if (FirstPrior(cursheet.Cur.Op, cursheet.Next.Op))
                            {
                                cursheet.Cur.Num = DoArithmeticd(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                cursheet.Cur.Op = cursheet.Next.Op;
                                while (cursheet.StackCount > 0)
                                {
                                    cursheet.Next.Num = cursheet.Cur.Num;
                                    cursheet.Next.Op = cursheet.Cur.Op;
                                    cursheet.PopArth();
                                    if (FirstPrior(cursheet.Cur.Op, cursheet.Next.Op))
                                    {
                                        cursheet.Cur.Num = DoArithmeticd(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                        cursheet.Cur.Op = cursheet.Next.Op;
                                    }
                                    else
                                    {
                                        //把数据先压入栈，把当前数据放回前结构
                                        cursheet.PushArth();
                                        cursheet.Cur = cursheet.Next;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                //把数据先压入栈，把当前数据放回前结构
                                cursheet.PushArth();
                                cursheet.Cur = cursheet.Next;
                            }
                            cursheet.St = CalcuState.WAITENEXTNUM;
                            Stack.Push(cursheet);
                            cursheet = new ArthChain<double>();
                            cursheet.FinalOp = "";
                            live = CalcuState.WAITECURNUM;
                            break;
                        case (int)CalcuState.WAITPUSHSIGN + (int)ReadType.READPUSH:
                            live = CalcuState.WAITECURNUM;
                            break;
                        case (int)CalcuState.WAITECURNUM + (int)ReadType.READPOP:
                        case (int)CalcuState.WAITENEXTNUM + (int)ReadType.READPOP:
                        case (int)CalcuState.WAITPUSHSIGN + (int)ReadType.READPOP:
                            live = CalcuState.INVALID;
                            break;
                        case (int)CalcuState.WAITECUROP + (int)ReadType.READPOP:
                            //退栈期间不插入新表达式，否则退栈不回来
                            do
                            {
                                // Example "SQRT(16)": the SQRT sheet's Cur.Num 16 becomes Result
                                // 4, which moves to the parent.
                                cursheet.Result = DoSingleArithd(cursheet.FinalOp, cursheet.Cur.Num);
                                tempsheet = cursheet;
                                cursheet = Stack.Pop();
                                if (cursheet.St == CalcuState.WAITECURNUM)
                                {
                                    cursheet.Cur.Num = tempsheet.Result;
                                    live = CalcuState.WAITECUROP;
                                }
                                else if (cursheet.St == CalcuState.WAITENEXTNUM)
                                {
                                    cursheet.Next.Num = tempsheet.Result;
                                    live = CalcuState.WAITENEXTOP;
                                }
                                else
                                {
                                    live = CalcuState.INVALID;
                                }
                            } while (cursheet.CalAfterPop);
                            break;
                        case (int)CalcuState.WAITENEXTOP + (int)ReadType.READPOP:
                            // Example "(1+2)^0.5": the inner pair folds to 3 when ')' arrives, the
                            // parent receives 3 in Cur, and the power is applied at the end.
                            cursheet.Cur.Num = DoArithmeticd(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                            cursheet.Cur.Op = "";
                            while (cursheet.StackCount > 0)
                            {
                                cursheet.Next.Num = cursheet.Cur.Num;
                                cursheet.Next.Op = cursheet.Cur.Op;
                                cursheet.PopArth();
                                if (FirstPrior(cursheet.Cur.Op, cursheet.Next.Op))
                                {
                                    cursheet.Cur.Num = DoArithmeticd(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                    cursheet.Cur.Op = cursheet.Next.Op;
                                }
                                else
                                {
                                    //把数据先压入栈，把当前数据放回前结构
                                    cursheet.PushArth();
                                    cursheet.Cur = cursheet.Next;
                                    break;
                                }
                            }
                            do
                            {
                                cursheet.Result = DoSingleArithd(cursheet.FinalOp, cursheet.Cur.Num);
                                tempsheet = cursheet;
                                cursheet = Stack.Pop();
                                if (cursheet.St == CalcuState.WAITECURNUM)
                                {
                                    cursheet.Cur.Num = tempsheet.Result;
                                    live = CalcuState.WAITECUROP;
                                }
                                else if (cursheet.St == CalcuState.WAITENEXTNUM)
                                {
                                    cursheet.Next.Num = tempsheet.Result;
                                    live = CalcuState.WAITENEXTOP;
                                }
                                else
                                {
                                    live = CalcuState.INVALID;
                                }
                            } while (cursheet.CalAfterPop);
                            break;
                    }

                    iloop++;
                }

                switch (live)
                {
                    case CalcuState.WAITECUROP:
                        //next为0时，遇最高优先级3
                        do
                        {
                            // Functions still open at the end are applied here: "SQRT(16" gives 4,
                            // the same as "SQRT 16", which closes in the WAITPUSHSIGN data case.
                            cursheet.Result = DoSingleArithd(cursheet.FinalOp, cursheet.Cur.Num);
                            if (Stack.Count > 0)
                            {
                                tempsheet = cursheet;
                                cursheet = Stack.Pop();
                                if (cursheet.St == CalcuState.WAITECURNUM)
                                {
                                    cursheet.Cur.Num = tempsheet.Result;
                                }
                                else if (cursheet.St == CalcuState.WAITENEXTNUM)
                                {
                                    cursheet.Cur.Num = DoArithmeticd(cursheet.Cur.Num, cursheet.Cur.Op, tempsheet.Result);
                                    cursheet.Cur.Op = "";
                                    while (cursheet.StackCount > 0)
                                    {
                                        cursheet.Next.Num = cursheet.Cur.Num;
                                        cursheet.Next.Op = cursheet.Cur.Op;
                                        cursheet.PopArth();
                                        cursheet.Cur.Num = DoArithmeticd(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                        cursheet.Cur.Op = cursheet.Next.Op;
                                    }
                                }
                                else
                                {
                                    live = CalcuState.INVALID;
                                }
                            }
                            else
                            {
                                cursheet.Cur.Num = cursheet.Result;
                            }
                        } while (cursheet.CalAfterPop);
                        result = cursheet.Cur.Num;
                        break;
                    case CalcuState.WAITENEXTOP:
                        cursheet.Cur.Num = DoArithmeticd(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                        cursheet.Cur.Op = "";
                        while (cursheet.StackCount > 0)
                        {
                            cursheet.Next.Num = cursheet.Cur.Num;
                            cursheet.Next.Op = cursheet.Cur.Op;
                            cursheet.PopArth();
                            if (FirstPrior(cursheet.Cur.Op, cursheet.Next.Op))
                            {
                                cursheet.Cur.Num = DoArithmeticd(cursheet.Cur.Num, cursheet.Cur.Op, cursheet.Next.Num);
                                cursheet.Cur.Op = cursheet.Next.Op;
                            }
                            else
                            {
                                //把数据先压入栈，把当前数据放回前结构
                                cursheet.PushArth();
                                cursheet.Cur = cursheet.Next;
                                break;
                            }
                        }
                        goto case CalcuState.WAITECUROP;
                    case CalcuState.INVALID:
                    case CalcuState.WAITPUSHSIGN:
                    default:
                        // NaN marks malformed input; GetJsblz tests for it with Equals and returns
                        // "0".
                        return Double.NaN;//说明最终表达式错误
                }

                return result;
            }
            catch (Exception e)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(e.StackTrace, e.Message);
                }
                return Double.NaN;
            }
        }

        /// <summary>
        /// 初始化优先级
        /// </summary>
        private void InitialPriority()
        {
            // The values are boxed as uint because FirstPrior unboxes them with (uint); unboxing a
            // boxed int as uint would throw InvalidCastException.
            PriortyTable = new Hashtable();
            PriortyTable.Add("+", (uint)30);
            PriortyTable.Add("-", (uint)30);
            PriortyTable.Add("*", (uint)20);
            PriortyTable.Add("/", (uint)20);
            PriortyTable.Add("^", (uint)10);
        }

        /// <summary>
        /// 判断哪个优先级高，只有当次优放后，优先级高的才前移
        /// </summary>
        /// <param name="firstop">前个计算符</param>
        /// <param name="nextop">后个计算符</param>
        /// <returns>true/false</returns>
        bool FirstPrior(string firstop, string nextop)
        {
            // Returns true (evaluate the earlier operator now) when the earlier one ranks no
            // higher: '*' then '+' gives true (20 ≤ 30), '+' then '*' gives false. If either
            // operator is missing from the table, such as the empty operator set at ')' or at the
            // end, it returns true, which lets callers fold everything.
            if (PriortyTable.ContainsKey(firstop) && PriortyTable.ContainsKey(nextop))
            {
                if ((uint)PriortyTable[firstop] <= (uint)PriortyTable[nextop])
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 根据双目算符的类型进行计算
        /// </summary>
        /// <param name="num1">前操作数</param>
        /// <param name="op">操作符</param>
        /// <param name="num2">后操作数</param>
        /// <returns>计算结果</returns>
        int DoArithmetic(int num1, string op, int num2)
        {
            //计算第一个算式
            switch (op)
            {
                case "+":
                    return num1 + num2;
                case "-":
                    return num1 - num2;
                case "*":
                    return num1 * num2;
                case "/":
                    // Integer division truncates toward zero (7/2 is 3, -7/2 is -3). A zero
                    // divisor gives Int32.MinValue, the same value the evaluators return for
                    // malformed input.
                    return (num2 != 0) ? num1 / num2 : Int32.MinValue;
                case "^":
                    // The Math.Pow result is cast to int: 2^10 is 1024, while a negative exponent
                    // such as 2^-1 yields 0.5, which becomes 0.
                    return (int)Math.Pow(num1, num2);
                default:
                    // An empty or unknown operator returns num1 unchanged.
                    return num1;
            }
        }

        double DoArithmeticd(double num1, string op, double num2)
        {
            //计算第一个算式
            switch (op)
            {
                case "+":
                    return num1 + num2;
                case "-":
                    return num1 - num2;
                case "*":
                    return num1 * num2;
                case "/":
                    // A zero divisor gives NaN rather than infinity, so GetJsblz turns it into
                    // "0".
                    return (num2 != 0.0) ? num1 / num2 : Double.NaN;
                case "^":
                    return Math.Pow(num1, num2);
                default:
                    return num1;
            }
        }

        /// <summary>
        /// 单目操作
        /// </summary>
        /// <param name="op">单目算符</param>
        /// <param name="num">数据</param>
        /// <returns>计算结果</returns>
        int DoSingleArith(string op, int num)
        {
            // The integer path implements only ABS, NEG, SIGN and factorial. Other names, such as
            // SQRT or COS, return the argument unchanged, and so does '%'. Upper-casing makes the
            // FinalOp names case-insensitive.
            switch (op.ToUpper())
            {
                case "ABS":
                    return Math.Abs(num);
                case "NEG":
                    return -num;
                case "SIGN":
                    return Math.Sign(num);
                case "FACT":
                case "!":
                    return Factorial(num);
                default:
                    return num;
            }
        }

        double DoSingleArithd(string op, double num)
        {
            try
            {
                // Exceptions from this switch, for example the ArithmeticException that Math.Sign
                // throws for NaN, are caught below and give 0.
                switch (op.ToUpper())
                {
                    case "ABS":
                        return Math.Abs(num);
                    case "ARCCOS":
                        return Math.Acos(num);
                    case "ARCSIN":
                        return Math.Asin(num);
                    case "ARCTG":
                        return Math.Atan(num);
                    case "CEIL":
                        return Math.Ceiling(num);
                    case "COS":
                        return Math.Cos(num);
                    case "COSH":
                        return Math.Cosh(num);
                    case "EXP":
                        return Math.Exp(num);
                    case "LG":
                        return Math.Log10(num);
                    case "LN":
                        // Natural logarithm, taken through an explicit base of Math.E.
                        return Math.Log(num, Math.E);
                    case "NEG":
                        return -num;
                    case "RND":
                        // Math.Round defaults to banker's rounding: RND 2.5 gives 2, and RND 3.5
                        // gives 4.
                        return Math.Round(num);
                    case "SIGN":
                        return Math.Sign(num);
                    case "SIN":
                        return Math.Sin(num);
                    case "SINH":
                        return Math.Sinh(num);
                    case "SQRT":
                        return Math.Sqrt(num);
                    case "TG":
                        return Math.Tan(num);
                    case "TGH":
                        return Math.Tanh(num);
                    case "TRUN":
                        return Math.Truncate(num);
                    case "FACT":
                    case "!":
                        // The cast truncates before the factorial, so FACT 3.7 computes 3! = 6.
                        return Factorial((int)num);
                    case "%":
                        return num / 100.0;
                    default:
                        return num;
                }
            }
            catch (Exception e)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(e.StackTrace, e.Message);
                }
                // 0 is the value for any failed function call, so it cannot be told apart from a
                // genuine zero.
                return 0;
            }
        }

        /// <summary>
        /// 阶层运算
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public int Factorial(int num)
        {
            // Multiplies num down to 1. Zero or negative input gives 1, and 12! = 479001600 is the
            // largest result that fits in an int.
            int result = 1;
            while (num > 0)
            {
                result *= num;
                num--;
            }
            return result;
        }

        /// <summary>
        /// 将字符串类型转为int类型,如果字符串中不包含A-F即为10进制，否则为十六进制类型
        /// </summary>
        /// <param name="src">要转换的字符串</param>
        /// <returns></returns>
        int StrTointVal(string src)
        {
            int result = 0;
            // Decimal first, then hex: "26" gives 26, "1A" gives 26, and text that neither form
            // accepts leaves 0.
            if (!int.TryParse(src, out result))
            {
                int.TryParse(src, NumberStyles.HexNumber, null, out result);
            }
            return result;
        }

        int StrTohexVal(string src)
        {
            int result = 0;
            // Parses with NumberStyles.HexNumber only: "10" gives 16, and a failed parse gives 0.
            int.TryParse(src, NumberStyles.HexNumber, null, out result);
            return result;
        }

        double StrTodoubleVal(string src)
        {
            double result = 0;
            // Parses with the current culture; a failed parse leaves 0.
            double.TryParse(src, out result);
            return result;
        }

        /// <summary>
        /// 判断字符串类型是否为数字
        /// </summary>
        /// <param name="sval">字符串</param>
        /// <returns></returns>
        bool IsNum(string sval)
        {
            //正则匹配负数也为真
            return Regex.IsMatch(sval, @"^[-]*?[0-9A-F]{1,8}$|^[-]*?\d{1,10}$", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Matches plain decimal numbers with an optional fractional part, such as "3" or "3.25",
        /// but not ".5", "1e3" or hex letters.
        /// </summary>
        bool IsDouble(string sval)
        {
            return Regex.IsMatch(sval, @"^[-]*?\d+(\.\d+)?$", RegexOptions.IgnoreCase);
        }


        /// <summary>
        /// 转换指针数据
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        int GetPointVal(string cell, byte[] context)
        {
            // Parses a cell reference. "[idx]" returns one byte, and "[a-b]" packs the bytes from
            // a to b into an int with the first byte most significant. Indices are hex, so "[10]"
            // reads byte 16. Calculateh calls this only with a non-empty array.
            string IndexStr = "";
            //把中括号去掉
            if (cell.Contains("-"))
            {
                // A reference that does not split into exactly two parts, such as "[-3]" or
                // "[1-2-3]", gives 0.
                string[] IndexStrs = cell.TrimStart('[').TrimEnd(']').Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                if (IndexStrs.Length != 2)
                    return 0;
                else
                {
                    uint start = (uint)StrTohexVal(IndexStrs[0].Trim());
                    uint end = (uint)StrTohexVal(IndexStrs[1].Trim());
                    int val = 0;

                    if (start > end)
                    {
                        // Descending range: "[3-2]" takes byte 3 and then byte 2, reading the pair
                        // in reverse. iloop is unsigned, so after index 0 it wraps to
                        // uint.MaxValue, and the iloop <= start test ends the loop there.
                        for (uint iloop = start; iloop >= end && iloop <= start; iloop--)
                        {
                            if (iloop < context.Length)
                            {
                                // Each byte shifts the earlier ones up by eight bits, so bytes
                                // 0x12, 0x34 make 0x1234. Indices past the array are skipped, and
                                // beyond four bytes the oldest are shifted out of the 32-bit int.
                                val = val << 8 | context[iloop];
                            }
                        }
                    }
                    else
                    {
                        for (uint iloop = start; iloop <= end; iloop++)
                        {
                            if (iloop < context.Length)
                            {
                                val = val << 8 | context[iloop];
                            }
                        }
                    }

                    return val;
                }
            }
            else
            {
                IndexStr = cell.TrimStart('[').TrimEnd(']');
                uint Index = (uint)StrTohexVal(IndexStr);
                // A single index past the end reads the last byte instead of failing.
                if (Index < context.Length)
                    return context[Index];
                else
                    return context[context.Length - 1];//索引超出返回最大值
            }

        }

        /// <summary>
        /// 替换材料编制的标准块
        /// </summary>
        /// <param name="db">数据库连接</param>
        /// <param name="sql">查询语句</param>
        /// <returns>返回替换标准块代码的标识符字符串</returns>
        public string InitialStrBl(byte db, string sql)
        {
            //先清空公式里的符号
            NormalFunction.m_strGCBL = "";

            // Rebuilds the main variable store from a query. The sql text may hold several SELECTs
            // separated by ';', each returning columns code and nr. NormalFunction.m_strGCBL is
            // cleared first and then set to "|code=nr|code=nr|", the format m_strGetBLZ and
            // m_mthEditBLZ parse.
            DataTable dt = new DataTable();
            string m_SqlCmd = sql;
            string[] arr = m_SqlCmd.Split(';');
            string m_sqlcmd = "";
            for (int i = 0; i < arr.Length; i++)
            {
                // Joins the parts: "select a;select b" becomes "select a UNION ALL select b" once
                // the trailing separator is cut.
                m_sqlcmd += arr[i] + " UNION ALL ";
            }
            // Removes the trailing separator; " UNION ALL " is exactly 11 characters long.
            m_sqlcmd = m_sqlcmd.Substring(0, m_sqlcmd.Length - 11);
            // Common.m_lngGetDataBySQL fills dt from the database that db selects.
            Common.m_lngGetDataBySQL(db, m_sqlcmd, out dt);
            for (int j = 0; j < dt.Rows.Count; j++)
            {
                // Codes are copied as stored, but lookups lowercase the key and search
                // case-sensitively, so only lowercase codes can be found.
                NormalFunction.m_strGCBL = NormalFunction.m_strGCBL + dt.Rows[j]["code"].ToString() + "=" + dt.Rows[j]["nr"].ToString() + "|";
            }
            // The leading '|' lets the "|key=" search find the first entry; an empty result stays
            // "".
            if (NormalFunction.m_strGCBL.Length > 0)
                NormalFunction.m_strGCBL = "|" + NormalFunction.m_strGCBL;
            return NormalFunction.m_strGCBL;
        }

        /// <summary>
        /// 替换公式中的标识符为数据
        /// </summary>
        /// <param name="strcs"></param>
        /// <param name="BL"></param>
        /// <param name="lb"></param>
        /// <returns>返回计算结果</returns>
        public string m_strGetBLZ(string strcs, string BL, string lb)
        {
            // Returns the value text of variable BL. jsdwjf, jsdklx, jcybf and sjf are computed by
            // the fee methods; hj1./hj2./hj3. names sum a table column; other dotted names with a
            // letter after the dot read the fee table. If these yield "", the stores are searched.
            // A missing name gives "" when lb is "0" and "0" otherwise.
            BL = BL.ToLower();
            string Blz = "";
            switch (BL)
            {
                case "jsdwjf":
                    // The database index, xmid and gcid are themselves looked up in the stores
                    // with lb "1". A missing dbindex therefore becomes "0", and Convert.ToByte
                    // gives 0.
                    Blz = Jsdwjf(Convert.ToByte(m_strGetBLZ("", "dbindex", "1")), m_strGetBLZ("", "xmid", "1")).ToString();
                    break;
                case "jsdklx":
                    Blz = JsDklx(Convert.ToByte(m_strGetBLZ("", "dbindex", "1")), m_strGetBLZ("", "xmid", "1"), m_strGetBLZ("", "gcid", "1"));
                    break;
                case "jcybf":
                    Blz = Jcybf(Convert.ToByte(m_strGetBLZ("", "dbindex", "1")), m_strGetBLZ("", "xmid", "1"), m_strGetBLZ("", "gcid", "1"));
                    break;
                case "sjf":
                    Blz = dblGetDesignFee(Convert.ToByte(m_strGetBLZ("", "dbindex", "1")), m_strGetBLZ("", "xmid", "1"), m_strGetBLZ("", "gcid", "1")).ToString();
                    break;
                default:
                    break;
            }

            // For example, "hj2.je" sums column je for table id 2.
            if (BL.StartsWith("hj1.") || BL.StartsWith("hj2.") || BL.StartsWith("hj3."))
            {
                Blz = GetTjbHj(BL);
            }
            else if (BL.Contains("."))
            {
                int pointcount = BL.IndexOf('.');
                if (pointcount > 0)
                {
                    // "csf.hj" goes to GetFybHj, while a name like "a.5" stays a store lookup.
                    if (!Char.IsDigit(BL[pointcount + 1]))
                    {
                        Blz = GetFybHj(BL);
                    }
                }
            }

            // A computed value wins. JsDklx returns "" when it finds no rows, so jsdklx then falls
            // back to its stored entry.
            if (Blz.Length > 0)
                return Blz;

            string strgcbl = "";
            if (lb == "0") Blz = ""; else Blz = "0";
            if (strcs != "")
            {
                // A non-empty strcs replaces the main store for this lookup. It is kept in
                // NormalFunction.m_strGCBLstrcs, which m_mthEditBLZ also prefers while it is
                // non-empty.
                NormalFunction.m_strGCBLstrcs = strcs;
                strgcbl = NormalFunction.m_strGCBLstrcs + NormalFunction.m_strGCBL_ZDY + NormalFunction.m_strGCBL_ROW;
            }
            else
            {
                strgcbl = NormalFunction.m_strGCBL + NormalFunction.m_strGCBL_ZDY + NormalFunction.m_strGCBL_ROW;
            }
            int pos = -1;
            // The search text "|key=" needs a '|' before each key. Entries appended without one
            // still match, because the segment before them ends with '|'. The first match wins, so
            // an earlier store or entry hides later ones with the same key.
            pos = strgcbl.IndexOf("|" + BL + "=");
            if (pos >= 0)
            {
                Blz = strgcbl.Substring(pos);
                Blz = Blz.Replace("|" + BL + "=", "");
                pos = Blz.IndexOf('|');
                // Takes the text up to the next '|': for "|a=1|b=2|" and key "b" the tail "2|"
                // gives "2". Each store builder here ends every entry with '|', which this
                // Substring depends on.
                Blz = Blz.Substring(0, pos);
            }
            return Blz;
        }

        /// <summary>
        /// 编变标准块的值
        /// </summary>
        /// <param name="BL">标识符</param>
        /// <param name="BLZ">数据</param>
        public void m_mthEditBLZ(string BL, string BLZ)
        {

            // Replaces the value of an existing key in the first store that holds it: the main
            // store (or the strcs override), then m_strGCBL_ZDY, then m_strGCBL_ROW. A key found
            // in none of them is not added. The changed store is rebuilt in Hashtable order as
            // "|k=v|", so entry order is lost and duplicate keys collapse to their last value.
            BL = BL.ToLower();
            for (int looptable = 0; looptable < 3; looptable++)
            {
                Hashtable htBl = new Hashtable();
                string[] strpar = null;
                if (looptable == 0)
                {
                    if (NormalFunction.m_strGCBLstrcs.Length > 0)
                        strpar = NormalFunction.m_strGCBLstrcs.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);/*分割符a*/
                    else
                        strpar = NormalFunction.m_strGCBL.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);/*分割符a*/
                }
                else if (looptable == 1)
                {
                    strpar = NormalFunction.m_strGCBL_ZDY.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);/*分割符a*/
                }
                else
                {
                    strpar = NormalFunction.m_strGCBL_ROW.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);/*分割符a*/
                }
                string[] strcode = null;
                foreach (string temp in strpar)
                {
                    // Each entry must have the form "key=value"; any text after a second '=' is
                    // dropped.
                    strcode = temp.Split('=');
                    if (htBl.ContainsKey(strcode[0]))
                    {
                        htBl[strcode[0]] = strcode[1];
                    }
                    else
                    {
                        htBl.Add(strcode[0], strcode[1]);
                    }
                }
                bool berrs = false;
                IDictionaryEnumerator enumerator = htBl.GetEnumerator();
                // The ContainsKey test does not depend on the enumerator, so every pass gives the
                // same answer; the loop only matters because it does not run at all for an empty
                // store.
                while (enumerator.MoveNext())
                {
                    if (htBl.ContainsKey(BL))
                    {
                        berrs = true;
                        htBl[BL] = BLZ;
                        break;
                    }
                }
                if (berrs == true)
                {
                    string pz1 = "";/*定额*/
                    IDictionaryEnumerator enumerator1 = htBl.GetEnumerator();
                    while (enumerator1.MoveNext())
                    {
                        pz1 = pz1 + enumerator1.Key.ToString() + "=" + enumerator1.Value.ToString() + "|";
                    }
                    if (looptable == 0)
                    {
                        if (NormalFunction.m_strGCBLstrcs.Length > 0)
                            NormalFunction.m_strGCBLstrcs = "|" + pz1;
                        else
                            NormalFunction.m_strGCBL = "|" + pz1;
                    }
                    else if (looptable == 1) NormalFunction.m_strGCBL_ZDY = "|" + pz1;
                    else NormalFunction.m_strGCBL_ROW = "|" + pz1;
                    // Stops after the first store that had the key, so copies in later stores keep
                    // their old values.
                    return;
                }
            }
        }

        /// <summary>
        /// 计算结果值
        /// </summary>
        /// <param name="gs"></param>
        /// <returns></returns>
        public string GetJsblz(string gs)
        {
            // Identifiers are substituted (lb "1") and no variable is written back, because BL is
            // empty.
            return GetJsblz("", gs, "1", "");
        }

        /// <summary>
        /// 计算结果值
        /// </summary>
        /// <param name="strcs"></param>
        /// <param name="gs"></param>
        /// <returns></returns>
        public string GetJsblz(string strcs, string gs)
        {
            // Like the one-argument form, but with strcs as the override store for identifier
            // lookups.
            return GetJsblz(strcs, gs, "1", "");
        }

        /// <summary>
        /// 计算结果值
        /// </summary>
        /// <param name="strcs"></param>
        /// <param name="gs"></param>
        /// <param name="lb"></param>
        /// <param name="BL"></param>
        /// <returns></returns>
        public string GetJsblz(string strcs, string gs, string lb, string BL)
        {
            // With lb "0", gs goes straight to Calculated. Otherwise each identifier is first
            // replaced by its m_strGetBLZ value: with fz1=10 and fz2=3, "fz1+fz2*2" becomes
            // "10+3*2" and gives 16. NaN returns "0"; any other result is rounded and returned as
            // text.
            gs = gs.ToLower();
            BL = BL.ToLower();
            double Blz = 0;
            if (lb == "0")
            {
                Blz = Calculated(gs);
            }
            else
            {
                string Gszd = "";
                string str = "";
                for (int i = 0; i < gs.Length; i++)
                {
                    char a = gs[i];
                    string s = a.ToString();
                    if (!char.IsDigit(a))
                    {
                        // '×' counts as '*', and '元' is removed before the switch.
                        if (s == "×") s = "*";
                        if (s == "元") s = "";
                        switch (s)
                        {
                            case "+":
                            case "-":
                            case "*":
                            case "(":
                            case ")":
                            case "^":
                            case "/":
                                if (str != "")
                                {
                                    // A finished identifier is replaced by its value. An unknown
                                    // one becomes "0", so a misspelt name yields zero instead of
                                    // an error.
                                    str = m_strGetBLZ(strcs, str, "1");
                                }
                                Gszd = Gszd + str + s;
                                str = "";
                                break;
                            case ".":
                                // A dot followed by a non-digit belongs to an identifier, as in
                                // "hj1.je". Followed by a digit it is a decimal point, so "2.5"
                                // passes through unchanged.
                                if (!char.IsDigit(gs[i + 1]))
                                {
                                    str = str + s;
                                    break;
                                }
                                if (str != "")
                                {
                                    str = m_strGetBLZ(strcs, str, "1");
                                }
                                Gszd = Gszd + str + s;
                                str = "";
                                break;
                            case "%":
                                if (str != "")
                                {
                                    str = m_strGetBLZ(strcs, str, "1");
                                }
                                // '%' multiplies the preceding term by 0.01: with a=50, "a%"
                                // becomes "50*0.01".
                                Gszd = Gszd + str + "*0.01";
                                str = "";
                                break;
                            default:
                                // Letters and other characters add to the identifier being built.
                                str = str + s;
                                break;
                        }
                    }
                    else
                    {
                        if (str != "")
                        {
                            // A digit after letters stays in the identifier, so "fz12" is one
                            // name. A digit with no identifier pending goes straight into the
                            // formula.
                            str = str + s;
                        }
                        else
                        {
                            Gszd = Gszd + s;
                        }
                    }
                }
                if (str != "")
                {
                    // Replaces an identifier left at the end of the text.
                    Gszd = Gszd + m_strGetBLZ(strcs, str, "1");
                }
                Blz = Calculated(Gszd);
            }
            // Double.Equals treats NaN as equal to NaN, so this test works where == would always
            // be false.
            if (!Blz.Equals(double.NaN))
            {
                if (BL.Length > 0)
                {
                    // Stores the unrounded value, before the rounding below, and only if BL
                    // already exists in one of the stores.
                    m_mthEditBLZ(BL, Blz.ToString());
                }
                if (m_blnXmHzb)
                {
                    //建筑工程项目，｛概预算书汇总表｝精度
                    Blz = Math.Round(Blz, Common.m_intHzbXsw, MidpointRounding.AwayFromZero);
                }
                else
                {
                    // MidpointRounding.AwayFromZero: 1.0625 gives 1.063, where the default
                    // banker's rounding would give 1.062.
                    Blz = Math.Round(Blz, 3, MidpointRounding.AwayFromZero);
                }
                return Blz.ToString();
            }
            else
            {
                return "0";
            }
        }
        /// <summary>
        /// Adds or updates a custom entry in m_strGCBL_ZDY. The existence test looks only in that
        /// store, using the lowercased key. When it finds a non-empty value, m_mthEditBLZ edits the
        /// first store holding the key, which is the main store if that also has it. New entries
        /// keep the key's case as passed, while lookups use lowercase.
        /// </summary>
        public void m_mthAddZdyBLZ(string strBL, string strValue)/*新增自定义标块*/
        {
            string BL = strBL.ToLower();
            string Blz = "";
            int pos = -1;
            pos = NormalFunction.m_strGCBL_ZDY.IndexOf("|" + BL + "=");
            if (pos >= 0)
            {
                Blz = NormalFunction.m_strGCBL_ZDY.Substring(pos);
                Blz = Blz.Replace("|" + BL + "=", "");
                pos = Blz.IndexOf('|');
                Blz = Blz.Substring(0, pos);
            }
            if (Blz.Length > 0)
            {
                m_mthEditBLZ(strBL, strValue);
            }
            else
            {
                NormalFunction.m_strGCBL_ZDY = NormalFunction.m_strGCBL_ZDY + strBL + "=" + strValue + "|";
            }
        }

        /// <summary>
        /// Appends without checking for duplicates. Lookups return the first match, so m_strGetBLZ
        /// does not see a second entry for an existing key.
        /// </summary>
        public void m_mthAddRowBLZ(string strBL, string strValue)/*新增行自定义标块*/
        {
            NormalFunction.m_strGCBL_ROW = NormalFunction.m_strGCBL_ROW + strBL + "=" + strValue + "|";
        }
        /// <summary>
        /// Computes the sjf fee. If the project setting zdsj is "0", it returns the stored sjf
        /// value. Otherwise it evaluates the gcsjf rule formula, maps the result through a banded
        /// fee table, and evaluates every rule row in order, publishing each result as row variable
        /// fzN. The last row's amount is saved as sjf and returned.
        /// </summary>
        public double dblGetDesignFee(byte bytDbIndex, string xmid, string gcid)/*计算设计费*/
        {
            double m_decGcsjf = 0.0;
            string zdsj = "";
            // Common.m_lngGetStringBySQL writes the first value into zdsj; the same variable is
            // reused for later reads.
            Common.m_lngGetStringBySQL(bytDbIndex, "select nr from cost_tj_set where xmid='" + xmid + "' and code = 'zdsj'", ref zdsj);
            // "0" means the stored amount is used directly; TryParse leaves 0 when that amount is
            // empty or not numeric.
            if (zdsj == "0")
            {
                Common.m_lngGetStringBySQL(bytDbIndex, "select nr from cost_tj_gcbl where code = 'sjf' and xmid = '" + xmid + "' and gcid = '" + gcid + "'", ref zdsj);
                Double.TryParse(zdsj, out m_decGcsjf);
                return m_decGcsjf;
            }
            DataTable SjData = null, dtSjgz = null;
            decimal sjcs = 0.0M;
            string gcsjfjss = "", sfjj = "";
            // sjcs is the percentage applied below the first band.
            Common.m_lngGetStringBySQL(bytDbIndex, "select nr from cost_tj_set where xmid='" + xmid + "' and code = 'sjcs'", ref zdsj);
            decimal.TryParse(zdsj, out sjcs);

            // Band table with columns totalfee and basefee, read from database index 21 in sortid
            // order. The band search below expects totalfee to rise with sortid.
            Common.m_lngGetDataBySQL(21, "select totalfee,basefee from cost_tj_sjck order by sortid", out SjData);

            Common.m_lngGetDataBySQL(bytDbIndex, "select id,xh,mc,jssortid,code,jsgs,je from cost_tj_sjgz where xmid = '" + xmid + "' and gcid=" + gcid + " order by sortid", out dtSjgz);
            int j = 0;
            // Keeps the formula text of the last rows coded gcsjf and sfjj.
            for (; j < dtSjgz.Rows.Count; j++)
            {
                if (dtSjgz.Rows[j]["code"].ToString() == "gcsjf")
                {
                    gcsjfjss = dtSjgz.Rows[j]["jsgs"].ToString();
                }
                else if (dtSjgz.Rows[j]["code"].ToString() == "sfjj")
                {
                    sfjj = dtSjgz.Rows[j]["jsgs"].ToString();
                }
            }
            // The ZDY store is passed as strcs. When it is non-empty it replaces the main store
            // for identifier lookups and stays set in m_strGCBLstrcs afterwards.
            zdsj = GetJsblz(NormalFunction.m_strGCBL_ZDY, gcsjfjss);
            decimal gcsjf = 0.0M;
            decimal.TryParse(zdsj, out gcsjf);
            if (Common.m_intHzbType == 1 && Common.m_strJjfs == "1")
            {
                // Under this configuration the base is scaled by 10000 before the band search.
                gcsjf = gcsjf * 10000;
            }

            decimal totalfee = new decimal(0), basefee = new decimal(0), beforetotalfee = new decimal(0), beforebasefee = new decimal(0);
            bool needgs = false;
            String gcsjfgs = "";
            j = 0;
            // Band search. Below the first band: gcsjf*sjcs/100. Exactly on a band: its basefee.
            // Between bands: linear interpolation. With bands (100,5) and (200,9) and gcsjf 150,
            // the first row is passed, then ((9-5)/(200-100))*(150-100)+5 gives 7. Above every
            // band no formula is built, Calculated("") returns 0, and the fee is 0.
            for (; j < SjData.Rows.Count; j++)
            {
                decimal.TryParse(SjData.Rows[j]["totalfee"].ToString(), out totalfee);
                decimal.TryParse(SjData.Rows[j]["basefee"].ToString(), out basefee);
                if (gcsjf < totalfee && !needgs)
                {
                    gcsjfgs = gcsjf + "*" + sjcs + "/100";
                    break;
                }
                else if (gcsjf == totalfee)
                {
                    gcsjfgs = basefee.ToString();
                    break;
                }
                else if (gcsjf < totalfee)
                {
                    gcsjfgs = "((" + basefee + "-" + beforebasefee + ")/(" + totalfee + "-" + beforetotalfee + "))*(" + gcsjf + "-" + beforetotalfee + ")+" + beforebasefee;
                    break;
                }
                else
                {
                    beforetotalfee = totalfee;
                    beforebasefee = basefee;
                    needgs = true;
                }
            }
            // Rounded to two decimals; this is also the value glcs publishes for the sfjj row.
            double gcsjfz = Math.Round(Calculated(gcsjfgs), 2);

            decimal Sjjg = new decimal(0);
            string glcs = "", sfgs = "";
            for (j = 0; j < dtSjgz.Rows.Count; j++)
            {
                // Rows with neither code nor formula keep their stored je and still publish it as
                // fzN, so later rows can refer to it.
                if (dtSjgz.Rows[j]["code"].ToString() == "" && dtSjgz.Rows[j]["jsgs"].ToString() == "")
                {
                    m_mthAddRowBLZ("fz" + (j + 1), dtSjgz.Rows[j]["je"].ToString());
                    continue;
                }
                // Compares the row code with the formula text read for gcsjf; a matching row takes
                // the banded formula instead of its own.
                if (dtSjgz.Rows[j]["code"].ToString() == gcsjfjss)
                {
                    sfgs = gcsjfgs;
                }
                else if (dtSjgz.Rows[j]["code"].ToString() == sfjj)
                {
                    // For this row, glcs becomes a one-entry store that maps the sfjj formula text
                    // to the banded fee. It stays in effect as strcs for every following row.
                    glcs = "|" + sfjj + "=" + gcsjfz + "|";
                    sfgs = dtSjgz.Rows[j]["jsgs"].ToString();
                }
                else
                {
                    sfgs = dtSjgz.Rows[j]["jsgs"].ToString();
                }
                // References F1 to F64 in a rule formula become fz1 to fz64, the names under which
                // row results are published. Row j (counting from 0) is published as fz(j+1), so
                // F3 refers to the third row.
                if (sfgs.Contains("F1") || sfgs.Contains("F2") || sfgs.Contains("F3") || sfgs.Contains("F4") || sfgs.Contains("F5") || sfgs.Contains("F6") || sfgs.Contains("F7") || sfgs.Contains("F8") || sfgs.Contains("F9") || sfgs.Contains("F10") || sfgs.Contains("F11") || sfgs.Contains("F12") || sfgs.Contains("F13") || sfgs.Contains("F14") || sfgs.Contains("F15") || sfgs.Contains("F16") || sfgs.Contains("F17") || sfgs.Contains("F18") || sfgs.Contains("F19") || sfgs.Contains("F20") || sfgs.Contains("F21") || sfgs.Contains("F22") || sfgs.Contains("F23") || sfgs.Contains("F24") || sfgs.Contains("F25") || sfgs.Contains("F26") || sfgs.Contains("F27") || sfgs.Contains("F28") || sfgs.Contains("F29") || sfgs.Contains("F30") || sfgs.Contains("F31") || sfgs.Contains("F32") || sfgs.Contains("F33") || sfgs.Contains("F34") || sfgs.Contains("F35") || sfgs.Contains("F36") || sfgs.Contains("F37") || sfgs.Contains("F38") || sfgs.Contains("F39") || sfgs.Contains("F40") || sfgs.Contains("F41") || sfgs.Contains("F42") || sfgs.Contains("F43") || sfgs.Contains("F44") || sfgs.Contains("F45") || sfgs.Contains("F46") || sfgs.Contains("F47") || sfgs.Contains("F48") || sfgs.Contains("F49") || sfgs.Contains("F50") || sfgs.Contains("F51") || sfgs.Contains("F52") || sfgs.Contains("F53") || sfgs.Contains("F54") || sfgs.Contains("F55") || sfgs.Contains("F56") || sfgs.Contains("F57") || sfgs.Contains("F58") || sfgs.Contains("F59") || sfgs.Contains("F60") || sfgs.Contains("F61") || sfgs.Contains("F62") || sfgs.Contains("F63") || sfgs.Contains("F64"))
                {
                    sfgs = sfgs.Replace("F64", "fz64").Replace("F63", "fz63").Replace("F62", "fz62").Replace("F61", "fz61").Replace("F60", "fz60").Replace("F59", "fz59").Replace("F58", "fz58").Replace("F57", "fz57").Replace("F56", "fz56").Replace("F55", "fz55").Replace("F54", "fz54").Replace("F53", "fz53").Replace("F52", "fz52").Replace("F51", "fz51").Replace("F50", "fz50").Replace("F49", "fz49").Replace("F48", "fz48").Replace("F47", "fz47").Replace("F46", "fz46").Replace("F45", "fz45").Replace("F44", "fz44").Replace("F43", "fz43").Replace("F42", "fz42").Replace("F41", "fz41").Replace("F40", "fz40").Replace("F39", "fz39").Replace("F38", "fz38").Replace("F37", "fz37").Replace("F36", "fz36").Replace("F35", "fz35").Replace("F34", "fz34").Replace("F33", "fz33").Replace("F32", "fz32").Replace("F31", "fz31").Replace("F30", "fz30").Replace("F29", "fz29").Replace("F28", "fz28").Replace("F27", "fz27").Replace("F26", "fz26").Replace("F25", "fz25").Replace("F24", "fz24").Replace("F23", "fz23").Replace("F22", "fz22").Replace("F21", "fz21").Replace("F20", "fz20").Replace("F19", "fz19").Replace("F18", "fz18").Replace("F17", "fz17").Replace("F16", "fz16").Replace("F15", "fz15").Replace("F14", "fz14").Replace("F13", "fz13").Replace("F12", "fz12").Replace("F11", "fz11").Replace("F10", "fz10").Replace("F9", "fz9").Replace("F8", "fz8").Replace("F7", "fz7").Replace("F6", "fz6").Replace("F5", "fz5").Replace("F4", "fz4").Replace("F3", "fz3").Replace("F2", "fz2").Replace("F1", "fz1");
                }
                // Only earlier rows have been published in this call. A reference to a later row
                // finds no entry from this run and counts as 0, unless an earlier call left one in
                // the row store.
                Sjjg = System.Math.Round(System.Convert.ToDecimal(GetJsblz(glcs, sfgs)), 2);
                dtSjgz.Rows[j]["je"] = Sjjg;
                // Publishes the rounded amount for the rows that follow.
                m_mthAddRowBLZ("fz" + (j + 1), Sjjg.ToString());
            }
            if (dtSjgz.Rows.Count > 0)
            {
                zdsj = dtSjgz.Rows[dtSjgz.Rows.Count - 1]["je"].ToString();
                Double.TryParse(zdsj, out m_decGcsjf);
                // The last row's amount is the fee. With no rule rows nothing is written and 0 is
                // returned.
                Common.m_lngEditDataBySQL(bytDbIndex, "update cost_tj_gcbl set nr = '" + m_decGcsjf + "' where xmid = '" + xmid + "' and gcid=" + gcid + " and code = 'sjf'");
            }
            return m_decGcsjf;

        }
        /// <summary>
        /// Computes jsdwjf from the total zzj using tiered rates. The total, divided by 10000, is
        /// split across the rate bands for the project type, and each part is multiplied by its
        /// DefaultRate percent. The sum times 10000 is written to Cost_tj_gcbl and returned.
        /// </summary>
        public double Jsdwjf(byte db, string xmid)/*计算单位建安*/
        {
            double je = Convert.ToDouble(m_strGetBLZ("", "zzj", "1")) / 10000;
            DataTable dtjsd = new DataTable();
            Common.m_lngGetDataBySQL(db, "select xmlx from cost_tj_prj where xmid='" + xmid + "'", out dtjsd);
            string xmlx = "";
            if (dtjsd.Rows.Count > 0)
                xmlx = dtjsd.Rows[0][0].ToString();
            int mbid = 4;/*按网省设置*/
            // Selects the bands at or below the total, plus the lowest band for the type, in
            // ascending je order.
            Common.m_lngGetDataBySQL((byte)mbid, "select je,DefaultRate from cost_fl_flxx where xmlx='" + xmlx + "' and (je<=" + je + " or je=(select min(je) from cost_fl_flxx where xmlx='" + xmlx + "' and mbid=" + Common.strMBID + " group by xmlx))  and mbid=" + Common.strMBID + "  ORDER BY je", out dtjsd);/*取得费率信息表：工程总造价与费率对应关系*/
            double jsje = 0;
            int iRecordCount = 0;
            if (dtjsd.Rows.Count > 0)
                iRecordCount = dtjsd.Rows.Count;
            // Example with bands (100, 2%) and (500, 1.5%) and a total of 800. The first band
            // gives 100*2% = 2 and the second (500-100)*1.5% = 6. Since 500 < 800, the remaining
            // 300 takes the rate of the next band above the total, say 1%, giving 3. The sum 11 is
            // returned as 110000.
            for (int j = 0; j < dtjsd.Rows.Count; j++)
            {
                if (j == 0)
                {
                    // A total below the lowest band is charged entirely at that band's rate.
                    if (je < Convert.ToDouble(dtjsd.Rows[j]["je"]))
                        jsje = je * Convert.ToDouble(dtjsd.Rows[j]["DefaultRate"]) * 0.01;
                    else
                        jsje = Convert.ToDouble(dtjsd.Rows[j]["je"]) * Convert.ToDouble(dtjsd.Rows[j]["DefaultRate"]) * 0.01;
                }
                if (j != 0)
                {
                    jsje = (Convert.ToDouble(dtjsd.Rows[j]["je"]) - Convert.ToDouble(dtjsd.Rows[j - 1]["je"])) * Convert.ToDouble(dtjsd.Rows[j]["DefaultRate"]) * 0.01 + jsje;
                }
                // Convert.ToInt32 rounds both sides before comparing, so a total within rounding
                // distance of the last band adds nothing more.
                if (j + 1 == iRecordCount && Convert.ToInt32(dtjsd.Rows[j]["je"]) < Convert.ToInt32(je))
                {
                    DataTable dtdw = new DataTable();
                    Common.m_lngGetDataBySQL((byte)mbid, "select je,DefaultRate from cost_fl_flxx where xmlx='" + xmlx + "' and je>" + je + " and DefaultRate<>0 and mbid=" + Common.strMBID + " ORDER BY je limit 1 ", out dtdw);/*此工程造价高于网省最高费率基数，则取网省最高费率基数,高于部分的费率基数*/
                    // Uses the last selected band's rate when no higher band with a non-zero rate
                    // exists.
                    DataRow drRate = dtdw.Rows.Count > 0 ? dtdw.Rows[0] : dtjsd.Rows[j];
                    jsje = (Convert.ToDouble(je) - Convert.ToDouble(dtjsd.Rows[j]["je"])) * Convert.ToDouble(drRate["DefaultRate"]) * 0.01 + jsje;
                }
            }
            Common.m_lngEditDataBySQL(db, "update  Cost_tj_gcbl SET nr='" + jsje * 10000 + "' where code='jsdwjf' and xmid='" + xmid + "'");
            return jsje * 10000;
        }
        /// <summary>
        /// Computes interest from the project's Cost_tj_JsRate rows, in id order. Rate, share and
        /// amount rows must come before the "贷款" period rows that use them. Each period takes a
        /// share of the amount and adds interest. The total goes to cost_tj_gcbl as jsdklx and to
        /// the matching rate row, and is returned as text ("" when there are no rows).
        /// </summary>
        public string JsDklx(byte db, string xmid, string gcid)/*计算贷款利息*/
        {
            string Blz = "";
            DataTable dtrate = new DataTable();
            string DKbl = "", DKbl1 = "", DKbl2 = "", DKbl3 = "", DKbl4 = "";
            double DKbl5 = 0, DKbl7 = 0;
            string DKbl10 = "", DKbl11 = "";
            string strsql1 = "";
            string strsql = "";
            double DKYear = 0.00, beforerate = 0.00, dkqzje = 0.00;
            string dkgs = "", je9 = "";
            Common.m_lngGetDataBySQL(db, "select * from Cost_tj_JsRate where xmid='" + xmid + "' and gcid='" + gcid + "' order by id", out dtrate);
            if (dtrate.Rows.Count > 0)
            {
                for (int j = 0; j < dtrate.Rows.Count; j++)
                {
                    // Rows with an empty DKbl are skipped entirely.
                    DKbl10 = dtrate.Rows[j]["DKbl"].ToString();
                    if (!string.IsNullOrEmpty(DKbl10))
                    {

                        switch (dtrate.Rows[j]["dbType"].ToString())
                        {
                            case "全期":
                                DKbl = DKbl10;
                                break;
                            case "贷款年数":
                                DKbl1 = DKbl10;
                                break;
                            case "年利率":
                                DKbl2 = DKbl10;
                                break;
                            case "贷款比例":
                                DKbl11 = DKbl10;
                                break;
                            case "贷款金额":
                                // A "贷款比例" row read earlier scales the amount by that percentage:
                                // amount "1000" with 60 becomes "(1000)*60/100", which is 600.
                                if (DKbl11.Trim() != "")
                                {
                                    DKbl4 = GetJsblz("(" + DKbl10 + ")*" + DKbl11 + "/100");
                                }
                                else
                                {
                                    DKbl4 = GetJsblz(DKbl10);
                                }
                                break;
                            case "利息公式":
                                DKbl3 = DKbl10;
                                break;
                            case "贷款":
                                // This period's share of the amount, rounded to two places.
                                dkqzje = System.Math.Round(Convert.ToDouble(DKbl4) * Convert.ToDouble(DKbl10) / 100.00, 2);/*当期应计利息贷款额*/
                                DKYear = Convert.ToDouble(dtrate.Rows[j]["DkYear"]);/*贷款年份*/
                                if (je9 == "")
                                {
                                    // First period: rate% × half the share × DkYear/12. With
                                    // amount 1000, rate 5, share 60% and DkYear 12, the share is
                                    // 600 and the interest 5*600/100/2*12/12 = 15.
                                    DKbl5 = System.Math.Round(Convert.ToDouble(DKbl2) * dkqzje / 100.00 / 2.00 * Convert.ToDouble(DKYear) / 12, 2);/*利息额*/
                                    dkgs = "(" + dkqzje.ToString() + "/2)×" + DKbl2 + "/100×(" + DKYear.ToString() + "/12)";
                                    je9 = "1";
                                }
                                else
                                {
                                    // Later periods: rate% × (earlier shares and interest + half
                                    // this share), without the DkYear factor. Continuing the
                                    // example, a 40% share gives 400, interest (615+200)*5% =
                                    // 40.75, and a total of 55.75.
                                    DKbl5 = System.Math.Round((Convert.ToDouble(beforerate) + dkqzje / 2.00) * Convert.ToDouble(DKbl2) / 100.00, 2); /*利息额*/
                                    dkgs = "(" + (Convert.ToDouble(beforerate) + dkqzje).ToString() + "/2)×" + DKbl2 + "/100×(" + DKYear.ToString() + "/12)";
                                }
                                // The statements are collected into one ';'-separated string and
                                // run together at the end.
                                strsql = strsql + "update  Cost_tj_JsRate set dkgs='" + dkgs + "',dkcost='" + dkqzje + "',beforerate='" + beforerate + "',afterrate='" + DKbl5 + "' where id='" + dtrate.Rows[j]["id"].ToString() + "' and xmid='" + xmid + "' and gcid='" + gcid + "';";
                                // beforerate accumulates shares plus interest; DKbl7 accumulates
                                // interest only.
                                beforerate = Convert.ToDouble(beforerate) + Convert.ToDouble(dkqzje) + Convert.ToDouble(DKbl5);
                                DKbl7 = DKbl7 + Convert.ToDouble(DKbl5);
                                break;
                            default:
                                break;
                        }
                    }
                }
                DataTable dtdkzc = new DataTable();
                Common.m_lngGetDataBySQL(db, "select nid from cost_tj_gcbl  where code='jsdklx' and xmid='" + xmid + "' and gcid='" + gcid + "'", out dtdkzc);
                // Updates the jsdklx entry when it exists and inserts one otherwise.
                if (dtdkzc.Rows.Count > 0)
                {
                    strsql = strsql + "update  Cost_tj_gcbl SET nr='" + DKbl7 + "' where code='jsdklx' and xmid='" + xmid + "' and gcid='" + gcid + "';";
                }
                else
                {
                    strsql = strsql + "insert into  Cost_tj_gcbl (xmid,gcid,type,code,mc,nr) values('" + xmid + "','" + gcid + "','0','jsdklx','贷款利息','" + DKbl7 + "');";
                }
                strsql1 = strsql + "update  Cost_tj_JsRate SET DKBL='" + DKbl7 + "' where dbtype='贷款利息' and xmid='" + xmid + "' and gcid='" + gcid + "';";
                Common.m_lngEditDataBySQL(db, strsql1);

                Blz = DKbl7.ToString();
            }

            return Blz;

        }
        /// <summary>
        /// Computes jcybf from Cost_tj_JcJs. The '变量' rows set the base amounts. Each '百分比' row
        /// then adds base × its share × ((1+index)^n − 1), where n counts the rows used so far. The
        /// total is written back and returned.
        /// </summary>
        public string Jcybf(byte db, string xmid, string gcid)/*计算价差预备费*/
        {
            double Blz = 0;
            double Sjjtz = 0;/*静态投资变量*/
            double zjzs = 0;/*造价指数，也可能是增减造价金额*/
            double hsj = 0;/*含税价*/
            double bnkgns = 0;/*编年开工年数*/
            double kgjgns = 0;/*开工竣工年数*/
            double tjjz = 0;/*统计静值*/
            double pbjbl = 0;/*百分比变量*/
            DataTable dtbl = new DataTable();
            Common.m_lngGetDataBySQL(db, "select parname,parvalue from Cost_tj_JcJs where parType='变量' and xmid='" + xmid + "' and gcid='" + gcid + "'", out dtbl);
            if (dtbl.Rows.Count > 0)
            {
                for (int j = 0; j < dtbl.Rows.Count; j++)
                {
                    String BLT = dtbl.Rows[j]["parname"].ToString();
                    if (!string.IsNullOrEmpty(dtbl.Rows[j]["parvalue"].ToString()))
                    {
                        String BLZ = dtbl.Rows[j]["parvalue"].ToString();
                        // Parameter names not handled by this switch are ignored.
                        switch (BLT)
                        {
                            case "造价指数"://直接替换
                                zjzs = System.Convert.ToDouble(BLZ);
                                break;
                            case "编年开工年数":
                                bnkgns = System.Convert.ToDouble(BLZ);
                                break;
                            case "开工竣工年数":
                                kgjgns = System.Convert.ToDouble(BLZ);
                                break;
                            case "静态投资变量":
                                // Formulas are evaluated with GetJsblz, so these values are
                                // already rounded.
                                Sjjtz =System.Convert.ToDouble(GetJsblz(BLZ));
                                break;
                            case "增减投资金额":
                                tjjz =System.Convert.ToDouble(GetJsblz(BLZ));
                                break;

                        }
                    }
                }
                // Sjjtz is turned back into text and evaluated again, which applies GetJsblz's
                // rounding a second time.
                Sjjtz = System.Convert.ToDouble(GetJsblz(Sjjtz.ToString()));
                //建筑工程项目，｛价差预备费｝的过程量精度
                if (Common.m_intHzbType == 1 && Common.m_strJjfs == "1")
                {
                    Sjjtz = System.Math.Round(Sjjtz, 2, MidpointRounding.AwayFromZero);

                }
                // hsj is the sum of the two base amounts.
                hsj = System.Convert.ToDouble(Sjjtz) * 1 + System.Convert.ToDouble(tjjz) * 1;
                // n starts at 1 whatever value was read above.
                kgjgns = 1;
                // The index percent becomes a rate rounded to two places: 5 gives 0.05.
                double zjzsbl = System.Math.Round(System.Convert.ToDouble(zjzs) / 100.00, 2);/*转换成比例*/
                DataTable dt = new DataTable();/*动态百分比变量*/
                double Pbjb1 = 0.00;
                string pargs = "", strsql1 = "";
                double JE1 = 0.00;
                Common.m_lngGetDataBySQL(db, "select id,parvalue,parid from Cost_tj_JcJs where partype='百分比' and xmid='" + xmid + "' and gcid='" + gcid + "'", out dt);/*动态变类的价差预备费*/
                if (dt.Rows.Count > 0)
                {
                    for (int k = 0; k < dt.Rows.Count; k++)
                    {
                        if (!string.IsNullOrEmpty(dt.Rows[k]["parvalue"].ToString()))
                        {
                            Pbjb1 = System.Convert.ToDouble(dt.Rows[k]["parvalue"]);/*百分比基本比例*/
                            // Uses Math.Round's default banker's rounding: 12.5 gives 0.125, then
                            // 0.12.
                            pbjbl = System.Math.Round(Pbjb1 / 100.00, 2);
                            // Example with hsj 1000, share 0.5 and rate 0.05: the first row gives
                            // 1000*0.5*(1.05^1-1) = 25, a second such row 500*(1.05^2-1) = 51.25,
                            // for a total of 76.25.
                            Blz = System.Math.Round(Convert.ToDouble(GetJsblz(hsj + "*" + pbjbl + "*((1+" + zjzsbl + ")^(1+" + kgjgns + "-1)-1)")), 2);
                            pargs = System.Math.Round(hsj * pbjbl, 2) + "×((1+" + zjzs + "%)^(1+" + kgjgns + "-1)";/*公式*/
                            strsql1 = strsql1 + "update Cost_tj_JcJs set pargs='" + pargs + "',je='" + Blz + "' where id='" + dt.Rows[k]["id"].ToString() + "' and xmid='" + xmid + "' and gcid='" + gcid + "';";
                            JE1 = JE1 + Blz;
                            // Rows with an empty parvalue do not advance n.
                            kgjgns = kgjgns + 1;
                        }
                    }
                    DataTable dtjcyb = new DataTable();
                    Common.m_lngGetDataBySQL(db, "select nid from cost_tj_gcbl  where code='jcybf' and xmid='" + xmid + "' and gcid='" + gcid + "'", out dtjcyb);
                    if (dtjcyb.Rows.Count > 0)
                    {
                        strsql1 = strsql1 + "update  Cost_tj_gcbl SET nr='" + JE1 + "' where code='jcybf' and xmid='" + xmid + "' and gcid='" + gcid + "';";
                    }
                    else
                    {
                        strsql1 = strsql1 + "insert into  Cost_tj_gcbl (xmid,gcid,type,code,mc,nr) values('" + xmid + "','" + gcid + "','0','jcybf','价差预备费','" + JE1 + "');";
                    }
                    strsql1 = strsql1 + "update Cost_tj_JcJs set parvalue='" + JE1 + "' where parname='价差预备费' and xmid='" + xmid + "' and gcid='" + gcid + "';";
                    Common.m_lngEditDataBySQL(db, strsql1);
                }
                // Returns 0 when there are no '百分比' rows.
                return JE1.ToString();
            }
            else
                return "0";
        }
        /// <summary>
        /// Sums one column of cost_tj_tjb for a table id, project and gcid, counting only rows with
        /// delb 0. An empty result or any exception gives "0".
        /// </summary>
        public string GetTjbHj(string strBL)
        {
            try
            {
                // For "hj2.je", TrimStart removes the leading 'h' and 'j' characters, leaving id
                // "2", and the column is "je".
                string tjId = strBL.Split('.')[0].TrimStart("hj".ToCharArray());
                string Colename = strBL.Split('.')[1];
                // The column name is double-quoted with any embedded quotes doubled; the other
                // values go through SqlText.
                string strcmd = "select sum(\"" + Colename.Replace("\"", "\"\"") + "\") from cost_tj_tjb where tjid = '" + SqlText(tjId) + "' and delb = 0 and xmid = '"
                    + SqlText(m_strGetBLZ("", "xmid", "1")) + "' and gcid = '" + SqlText(m_strGetBLZ("", "gcid", "1")) + "'";
                string value = "0";
                Common.m_lngGetStringBySQL(Convert.ToByte(m_strGetBLZ("", "dbindex", "1")), strcmd, ref value);
                // An empty sum, for example when no rows match, is reported as "0".
                if (value == "") value = "0";
                return value;
            }
            catch (Exception e)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(e.StackTrace, e.Message);
                }
                return "0";
            }
        }

        /// <summary>
        /// 取得费用表中的汇总
        /// </summary>
        /// <param name="strBL"></param>
        /// <returns></returns>
        public string GetFybHj(string strBL)/*csf.hj或sbgzf.je*/
        {
            // Reads je from cost_tj_fyb for "list.item" names. "csf.hj" finds the list by tname
            // and any other "x.hj" by code, both taking the total row (ishj = 1); "x.y" takes the
            // row whose code is y. Only the first two dot-separated parts are used.
            string s = strBL;
            string fyclcode = s.Split('.')[0];
            string codetype = s.Split('.')[1];
            string strcmd = "";
            if (codetype == "hj")
            {
                if (fyclcode == "csf")
                {
                    strcmd = "select je from cost_tj_fyb where fyid in (select id from Cost_tj_fylist where tname = '" + SqlText(fyclcode) + "'and xmid=" + m_strGetBLZ("", "xmid", "1") + " and gcid=" + m_strGetBLZ("", "gcid", "1") + " ) and ishj = 1 and xmid ='" + SqlText(m_strGetBLZ("", "xmid", "1")) + "' and gcid = '" + SqlText(m_strGetBLZ("", "gcid", "1")) + "'";

                }
                else
                {
                    strcmd = "select je from cost_tj_fyb where fyid in (select id from Cost_tj_fylist where code = '" + SqlText(fyclcode) + "'and xmid=" + m_strGetBLZ("", "xmid", "1") + " and gcid=" + m_strGetBLZ("", "gcid", "1") + " ) and ishj = 1 and xmid ='" + SqlText(m_strGetBLZ("", "xmid", "1")) + "' and gcid = '" + SqlText(m_strGetBLZ("", "gcid", "1")) + "'";
                }
            }
            else
            {
                strcmd = "select je from cost_tj_fyb where fyid in (select id from Cost_tj_fylist where code = '" + SqlText(fyclcode) + "'and xmid=" + m_strGetBLZ("", "xmid", "1") + " and gcid=" + m_strGetBLZ("", "gcid", "1") + ") and code = '" + SqlText(codetype) + "' and xmid ='" + SqlText(m_strGetBLZ("", "xmid", "1")) + "' and gcid = '" + SqlText(m_strGetBLZ("", "gcid", "1")) + "'";
            }
            string value = "";
            // Returns "" when nothing is found, which makes m_strGetBLZ fall back to the stores.
            Common.m_lngGetStringBySQL(Convert.ToByte(m_strGetBLZ("", "dbindex", "1")), strcmd, ref value);
            return value;
        }

        /// <summary>
        /// Doubles single quotes so the value can be placed inside a quoted SQL literal; null
        /// becomes "".
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
