/*
 * Empty subtype of PopupWindowParameter that adds no fields or behaviour.
 */
namespace ellania.Home {
	public class ReturnToTitleWindowParameter : PopupWindowParameter
	{
	}
}
