/*
 * Declares an empty class with no members or behaviour.
 */
namespace LormeVel.FLE {
	public class CEvent {
	}
}
