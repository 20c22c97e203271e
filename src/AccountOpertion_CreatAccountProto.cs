/*
 * Serializes an account-creation request as its code, then name and password strings and an int
 * CharacterID, and rebuilds it from bytes in the same order.
 */
using UnityEngine;

/// //帐户操作，服务器收到客户端的账户注册请求
public struct AccountOpertion_CreatAccountProto : IProto{
    public string AccountName;
	public string AccountPassword;
	public int CharacterID;
	
	public ushort ProtoCode{
		get{
		return ProtoCodeDef.AccountOpertion_CreatAccount; 
		}
	}
	
	
	public byte[] ToArray()
	{
		using (StreamTool info = new StreamTool())
		{
			info.WriteUShort(ProtoCode);
            info.WriteUTF8String(AccountName);
            info.WriteUTF8String(AccountPassword);
			// CharacterID goes last, and GetProto reads it last, so the two orders must change
			// together.
			info.WriteInt(CharacterID);
			return info.ToArray();
		}		
	}
	/// <summary>
	/// Expects the buffer without its leading code.
	/// </summary>
	public static AccountOpertion_CreatAccountProto GetProto(byte[] buffer)
	{
		AccountOpertion_CreatAccountProto proto = new AccountOpertion_CreatAccountProto();
		using (StreamTool info = new StreamTool(buffer))
		{
            proto.AccountName = info.ReadUTF8String();
            proto.AccountPassword = info.ReadUTF8String();
			proto.CharacterID = info.ReadInt();
		}
		return proto;
	}
	
}
