/*
 * Empty subtype of LoginBonusWindowParameter that adds no members.
 */
namespace ellania.Home {
	public class LoginBonusAndNextBonusWindowParameter : LoginBonusWindowParameter
	{
	}
}
