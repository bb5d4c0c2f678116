/*
 * Declares three enumerations of numeric codes: data-source kinds, command codes stored as ushort,
 * and error codes stored as uint. The command and error enums have no access modifier, so they are
 * internal to the assembly, while enmSecurityStringType is public. The file contains only these
 * value names, no logic.
 */
namespace LibComputeEVRIVEX
{
    public enum enmSecurityStringType
    {
        /// <summary>
        /// Values run from 0 to 6 without gaps; casting any other int gives an unnamed value.
        /// </summary>
        SQLITE = 0,
        ORACLE = 1,
        SQL_SERVER = 2,
        ODBC = 3,
        DB2 = 4,
        SYBASE = 5,
        OLEDB = 6
    }

    //命令码
    enum Ry4Cmd : ushort
    {
        /// <summary>
        /// The numbers skip 9, 11 and 13, so the command codes do not form a continuous range.
        /// </summary>
        RY_FIND = 1,
        RY_FIND_NEXT = 2,
        RY_OPEN = 3,
        RY_CLOSE = 4,
        RY_READ = 5,
        RY_WRITE = 6,
        RY_RANDOM = 7,
        RY_SEED = 8,
        RY_READ_USERID = 10,
        RY_CHECK_MODULE = 12,
        RY_CALCULATE1 = 14,
        RY_CALCULATE2 = 15,
        RY_CALCULATE3 = 16,
    }
    //错误代码
    enum Ry4ErrCode : uint
    {
        /// <summary>
        /// Zero means success; every other value shares the high half 0x8030 and differs only in
        /// the low 16 bits.
        /// </summary>
        ERR_SUCCESS = 0x00000000,
        ERR_NO_PARALLEL_PORT = 0x80300001,
        ERR_NO_DRIVER = 0x80300002,
        ERR_NO_ROCKEY = 0x80300003,
        ERR_INVALID_PASSWORD = 0x80300004,
        ERR_INVALID_PASSWORD_OR_ID = 0x80300005,
        ERR_SETID = 0x80300006,
        ERR_INVALID_ADDR_OR_SIZE = 0x80300007,
        ERR_UNKNOWN_COMMAND = 0x80300008,
        ERR_NOTBELEVEL3 = 0x80300009,
        ERR_READ = 0x8030000A,
        ERR_WRITE = 0x8030000B,
        ERR_RANDOM = 0x8030000C,
        ERR_SEED = 0x8030000D,
        ERR_CALCULATE = 0x8030000E,
        ERR_NO_OPEN = 0x8030000F,
        ERR_OPEN_OVERFLOW = 0x80300010,
        ERR_NOMORE = 0x80300011,
        ERR_NEED_FIND = 0x80300012,
        ERR_DECREASE = 0x80300013,
        ERR_AR_BADCOMMAND = 0x80300014,
        ERR_AR_UNKNOWN_OPCODE = 0x80300015,
        ERR_AR_WRONGBEGIN = 0x80300016,
        ERR_AR_WRONG_END = 0x80300017,
        ERR_AR_VALUEOVERFLOW = 0x80300018,
        ERR_UNKNOWN = 0x8030FFFF,
        ERR_RECEIVE_NULL = 0x80300100,
        ERR_PRNPORT_BUSY = 0x80300101,

    }
}
