/*
 * Stores a speaker name together with one message line.
 */
namespace ellania.Adventure {
public class AdventureBacklog {
	public string name;
	public string message;

	public AdventureBacklog(string in_name, string in_message)
	{
		this.name = in_name;
		this.message = in_message;
	}
}
}
