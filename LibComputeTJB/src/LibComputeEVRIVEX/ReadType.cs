namespace LibComputeEVRIVEX
{
     /// <summary>
     /// 数据类型
     /// </summary>
    public enum ReadType
    {
        /// <summary>
        /// Values run in steps of 10 and do not overlap CalcuState's 0 to 5.
        /// </summary>
        READDATA = 10,          //读到数据
        READDUALOP = 20,        //读到双操作符
        READSIGLOP = 30,        //读到单操作符
        READPUSH = 40,          //读到数据前
        READPOP = 50,           //读到数据后
    }
}
