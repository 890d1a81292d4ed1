/// <summary>
/// One item of MonsterContainer's list.
/// </summary>
public class Monster
{
}
