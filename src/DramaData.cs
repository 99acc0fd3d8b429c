/// <summary>
/// ドラマデータ
/// </summary>
public class DramaData {
	/// <summary>
	/// drama_id is a long, the same type as CharacterBase.drama_id.
	/// </summary>
	public long drama_id;
	/// <summary>
	/// Arrays default to null, not empty, until assigned.
	/// </summary>
	public int[] characters;
	public string[] effects;
	public string[] backgrounds;
	public string[] bgms;
	public string[] ses;
	public string[] movies;
	public string script;
}
