/*
 * Serializes the logon reply as its code, a success flag and three ints (MessageCode, CharacterID,
 * CharacterLevel), and rebuilds it by reading the same fields in the same order.
 */
using UnityEngine;

/// //服务器发送登陆成功与否的通知（可能失败原因包括账户或密码不正确）
public struct AccountOpertion_LogOnReturnProto : IProto{
    public bool IsSuccess;
	public int MessageCode;
	public int CharacterID;
	public int CharacterLevel;
	
	public ushort ProtoCode{
		get{
		return ProtoCodeDef.AccountOpertion_LogOnReturn; 
		}
	}
	
	
	public byte[] ToArray()
	{
		using (StreamTool info = new StreamTool())
		{
			info.WriteUShort(ProtoCode);
			info.WriteBool(IsSuccess);
			info.WriteInt(MessageCode);
			info.WriteInt(CharacterID);
			info.WriteInt(CharacterLevel);
			return info.ToArray();
		}		
	}
	/// <summary>
	/// The buffer must start at IsSuccess, not at the code; a field reordered in ToArray shifts
	/// every later value read here.
	/// </summary>
	public static AccountOpertion_LogOnReturnProto GetProto(byte[] buffer)
	{
		AccountOpertion_LogOnReturnProto proto = new AccountOpertion_LogOnReturnProto();
		using (StreamTool info = new StreamTool(buffer))
		{
			proto.IsSuccess = info.ReadBool();
			proto.MessageCode = info.ReadInt();
			proto.CharacterID = info.ReadInt();
			proto.CharacterLevel = info.ReadInt();
		}
		return proto;
	}
	
}
