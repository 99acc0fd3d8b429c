/*
 * Holds the edited user name and profile, both starting empty.
 */
namespace ellania.ChangeName {
public class ChangeNameData{
	public string	user_name = string.Empty;
	public string	user_profile = string.Empty;
}
}
