/*
 * Checks that account messages survive a round trip. Each proto is turned into bytes, and Receive
 * splits off a two-byte code and dispatches the remainder through the shared EventDispatcher.
 * Listeners rebuild the proto from those bytes with GetProto. The listeners are added for this
 * test only and removed in finally, so a failed assert cannot leave them attached to the
 * singleton.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class ProtoTests : GameTest
{
    /// <summary>Sends the bytes as a receiver would: the leading code picks the listeners, the rest is theirs.</summary>
    private static void Receive(byte[] bytes)
    {
        // BitConverter reads in the machine's byte order, so ToArray must put the code first in
        // that same order.
        ushort code = BitConverter.ToUInt16(bytes, 0);
        // For bytes {c0, c1, x, y}, listeners get only {x, y}.
        EventDispatcher.Instance.Dispatch(code, bytes.Skip(2).ToArray());
    }

    [Fact]
    public void AccountProtosReachTheirListenersWithTheFieldsWritten()
    {
        // Non-ASCII names, an empty password and a negative message code check that strings and
        // signs come back unchanged.
        var logOn = new AccountOperation_LogOnProto { AccountName = "玩家一", AccountPassword = "pa55 wörd" };
        var create = new AccountOpertion_CreatAccountProto { AccountName = "Ünïcode名", AccountPassword = "", CharacterID = 70000 };
        var createReturn = new AccountOpertion_CreatAccountReturnProto { IsSuccess = false, MessageCode = -3 };
        var logOnReturn = new AccountOpertion_LogOnReturnProto { IsSuccess = true, MessageCode = 200, CharacterID = 70000, CharacterLevel = 42 };
        var got = new List<object>();
        var listeners = new Dictionary<ushort, EventDispatcher.OnActionHandler>
        {
            { ProtoCodeDef.AccountOperation_LogOn, b => got.Add(AccountOperation_LogOnProto.GetProto(b)) },
            { ProtoCodeDef.AccountOpertion_CreatAccount, b => got.Add(AccountOpertion_CreatAccountProto.GetProto(b)) },
            { ProtoCodeDef.AccountOpertion_CreatAccountReturn, b => got.Add(AccountOpertion_CreatAccountReturnProto.GetProto(b)) },
            { ProtoCodeDef.AccountOpertion_LogOnReturn, b => got.Add(AccountOpertion_LogOnReturnProto.GetProto(b)) },
        };
        foreach (var l in listeners) EventDispatcher.Instance.AddEventListener(l.Key, l.Value);
        try
        {
            Receive(logOn.ToArray());
            Receive(create.ToArray());
            Receive(createReturn.ToArray());
            Receive(logOnReturn.ToArray());
            // No listener here handles this code, so nothing may be added to got.
            EventDispatcher.Instance.Dispatch(ProtoCodeDef.System_SendLocalTime, new byte[] { 1, 2, 3 });
        }
        finally
        {
            foreach (var l in listeners) EventDispatcher.Instance.RemoveEventListener(l.Key, l.Value);
        }
        Assert.Equal(new object[] { logOn, create, createReturn, logOnReturn }, got);

        Receive(logOn.ToArray());
        // Once the listeners are removed, receiving again adds nothing and the count stays at 4.
        Assert.Equal(4, got.Count);
    }
}
