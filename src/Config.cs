/// <summary>
/// User settings saved with the records: music, sound effects, tips, hints owned and whether
/// the review reward was granted.
/// </summary>
public class Config
{
	public bool bgm = true;
	public bool sfx = true;
	public bool tip = true;
	public int hint = 3;
	public bool review = false;
}
