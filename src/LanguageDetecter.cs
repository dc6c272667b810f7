/*
 * Static shortcut to the saved language choice.
 */
namespace naichilab
{
	public class LanguageDetecter
	{
		public static bool IsJapanese
		{
			get
			{
				// Reads the save data on every access, so a changed setting is seen on the next
				// read.
				return SingletonMonoBehaviour<GameManager>.Instance.SaveData.IsJapanese;
			}
		}
	}
}
