/*
 * Holds the ushort protocol codes: account operations at 1001–1004 and system time messages at
 * 14001–14002.
 */
using UnityEngine;

public class ProtoCodeDef
{
    public const ushort System_SendLocalTime = 14001;
    public const ushort System_ServerTimeReturn = 14002;
    public const ushort AccountOpertion_CreatAccount = 1001;
    public const ushort AccountOpertion_CreatAccountReturn = 1002;
    public const ushort AccountOperation_LogOn = 1003;
    public const ushort AccountOpertion_LogOnReturn = 1004;

}
