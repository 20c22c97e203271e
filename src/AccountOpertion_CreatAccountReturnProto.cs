/*
 * Serializes the reply to an account-creation request as its code, a success flag and an int
 * MessageCode, and reads the flag and MessageCode back.
 */
using UnityEngine;

/// //账户操作，服务器发送注册成功与否的通知（可能失败的包括账户国重复等）
public struct AccountOpertion_CreatAccountReturnProto : IProto{
    public bool IsSuccess;
	public int MessageCode;
	
	public ushort ProtoCode{
		get{
		return ProtoCodeDef.AccountOpertion_CreatAccountReturn; 
		}
	}
	
	
	public byte[] ToArray()
	{
		using (StreamTool info = new StreamTool())
		{
			info.WriteUShort(ProtoCode);
			info.WriteBool(IsSuccess);
			info.WriteInt(MessageCode);
			return info.ToArray();
		}		
	}
	/// <summary>
	/// Reads the first byte as IsSuccess, so the leading code must already be stripped.
	/// </summary>
	public static AccountOpertion_CreatAccountReturnProto GetProto(byte[] buffer)
	{
		AccountOpertion_CreatAccountReturnProto proto = new AccountOpertion_CreatAccountReturnProto();
		using (StreamTool info = new StreamTool(buffer))
		{
			proto.IsSuccess = info.ReadBool();
			proto.MessageCode = info.ReadInt();
		}
		return proto;
	}
	
}
