/*
 * Opens registry sessions: one for reading only, one that can also write.
 */
namespace Common.Tools
{
	public interface IRegedit
	{
		RegeditSession OpenReadonlySession();
		RegeditSession OpenSession();
	}
}
