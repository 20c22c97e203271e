/*
 * Serializes a logon request as its code, then the account name and password as UTF-8 strings, and
 * reads them back in that order.
 */
using UnityEngine;

/// //账户操作，登陆角色
public struct AccountOperation_LogOnProto : IProto{
    public string AccountName;
	public string AccountPassword;
	
	public ushort ProtoCode{
		get{
		return ProtoCodeDef.AccountOperation_LogOn; 
		}
	}
	
	
	public byte[] ToArray()
	{
		using (StreamTool info = new StreamTool())
		{
			info.WriteUShort(ProtoCode);
            info.WriteUTF8String(AccountName);
            info.WriteUTF8String(AccountPassword);
			return info.ToArray();
		}		
	}
	/// <summary>
	/// Reading begins at AccountName, so the buffer must start after the code that ToArray writes
	/// first.
	/// </summary>
	public static AccountOperation_LogOnProto GetProto(byte[] buffer)
	{
		AccountOperation_LogOnProto proto = new AccountOperation_LogOnProto();
		using (StreamTool info = new StreamTool(buffer))
		{
            proto.AccountName = info.ReadUTF8String();
            proto.AccountPassword = info.ReadUTF8String();
		}
		return proto;
	}
	
}
