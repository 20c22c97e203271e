/// <summary>
/// NPC kinds; None is zero, so default values mean no NPC.
/// </summary>
public enum NpcEnum
{
	None,
	DeathGod,
}
