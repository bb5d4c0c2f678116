using System;

namespace LibComputeEVRIVEX
{
    /// <summary>
    /// 状态
    /// </summary>
    public enum CalcuState
    {
        /// <summary>
        /// INVALID is 0, so a default CalcuState starts here.
        /// </summary>
        INVALID = 0,
        WAITECURNUM = 1,        //等待操作数1（第一个数）
        WAITECUROP = 2,         //等待操作符
        WAITENEXTNUM = 3,       //等待操作数2（下一个数）
        WAITENEXTOP = 4,        //等待计算当前
        WAITPUSHSIGN = 5,       //等待压栈
    }


    /// <summary>
    /// ArthCell 类型,提供一个计算单元
    /// </summary>
    /// <typeparam name="TS">数值</typeparam>
    public struct ArthCell<TS>
    {
        public TS Num;  //数值 
        public String Op;  //操作符
    }
}
