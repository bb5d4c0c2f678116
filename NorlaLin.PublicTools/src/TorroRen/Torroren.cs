using System.Windows.Forms;

namespace TorroRen
{
    /// <summary>
    /// Command codes for the dongle; the values are fixed by the device interface, so do not
    /// renumber them.
    /// </summary>
    internal enum Ry4Cmd : ushort   //用户自定义指令枚举
    {
        RY_FIND = 0x0001,   //Find指令
        RY_FIND_NEXT = 0x0002,   //Find next指令
        RY_OPEN = 0x0003,   //Open指令
        RY_CLOSE = 0x0004,   //Close指令
        RY_READ = 0x0005,   //Read指令
        RY_WRITE = 0x0006,   //Write指令
        RY_RANDOM = 0x0007,   //以当前编号种子获取随机数
        RY_SEED = 0x0008,

        RY_READ_USERID = 0x000A,   //Read userid
        RY_CHECK_MODULE = 0x000C,   //Check module指令
        RY_CALCULATE1 = 0x000E,   //Calculate1指令
        RY_CALCULATE2 = 0x000F,   //Calculate2指令
        RY_CALCULATE3 = 0x0010,   //Calculate3指令
    }

    /// <summary>
    /// Dongle error codes. Success is 0 and every failure sits in the 0x8030xxxx range, so a
    /// nonzero value means failure.
    /// </summary>
    internal enum Ry4ErrCode : uint    //Ry4锁的异常类型枚举
    {
        ERR_SUCCESS = 0x00000000,   //没有错误。本次操作成功。
        ERR_NO_PARALLEL_PORT = 0x80300001,   //计算机没有并口，无法使用UBTY系列加密锁。
        ERR_NO_DRIVER = 0x80300002,   //打开驱动程序失败。
        ERR_NO_ROCKEY = 0x80300003,   //没有找到指定的加密锁。
        ERR_INVALID_PASSWORD = 0x80300004,   //指令中提供的密码错误。密码算法错误。
        ERR_INVALID_PASSWORD_OR_ID = 0x80300005,   //指令序列号无效或者密码错误。
        ERR_SETID = 0x80300006,   //序列号重复。
        ERR_INVALID_ADDR_OR_SIZE = 0x80300007,   //存取地址或长度无效。
        ERR_UNKNOWN_COMMAND = 0x80300008,   //指定的命令无效。
        ERR_NOTBELEVEL3 = 0x80300009,   //指定的命令在2级锁中无效。
        ERR_READ = 0x8030000A,   //读锁失败。
        ERR_WRITE = 0x8030000B,   //写锁失败。
        ERR_RANDOM = 0x8030000C,   //获取随机数失败。
        ERR_SEED = 0x8030000D,   //种子码无效。
        ERR_CALCULATE = 0x8030000E,   //计算失败。

        ERR_NO_OPEN = 0x8030000F,   //超出加密锁的并发数
        ERR_OPEN_OVERFLOW = 0x80300010,   //加密锁打开数超出允许范围。
        ERR_NOMORE = 0x80300011,   //搜索不到更多的指定的加密锁。

        ERR_NEED_FIND = 0x80300012,   //必须要调用Rockey4ND.Find方法；函数参数中指定的句柄无效。
        ERR_DECREASE = 0x80300013,   //加密锁运算次数为0。

        ERR_AR_BADCOMMAND = 0x80300014,   //预编程命令错误
        ERR_AR_UNKNOWN_OPCODE = 0x80300015,   //预编程运算符错误
        ERR_AR_WRONGBEGIN = 0x80300016,   //预编程表达式开始非数据定义域
        ERR_AR_WRONG_END = 0x80300017,   //预编程表达式结尾非结束指令
        ERR_AR_VALUEOVERFLOW = 0x80300018,   //预编程表达式数据类型溢出


        ERR_UNKNOWN = 0x8030FFFF,   //未知错误

        ERR_RECEIVE_NULL = 0x80300100,   //没有接收到返回信号
        ERR_PRNPORT_BUSY = 0x80300101,   //打印口忙
    }

}
