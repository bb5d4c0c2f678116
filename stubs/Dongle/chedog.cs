// Stand-in for the hardware licence key (dongle) reader that Common.m_checkdek calls.
// No key can be present here, so it always answers that none is found; the trial limits stay in force.
public static class chedog
{
    /// <summary>
    /// Opens the key for library zykid; "1" would mean a key licensed for it was found.
    /// </summary>
    public static string opendog(int zykid, string sfid, string cpid, int yhcount, int prjsl)
    {
        return "0";
    }
}
