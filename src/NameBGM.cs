/*
 * String keys for background music tracks, passed to the BGM manager's Play, as the opening scene
 * does with Opening.
 */
namespace naichilab
{
	public class NameBGM
	{
		public const string Event = "Event";
		public const string Home = "Home";
		public const string Neon = "Neon";
		public const string Opening = "Opening";
		public const string Park = "Park";
		public const string Shrine = "Shrine";
		public const string Sweets = "Sweets";
		public const string Zukan = "Zukan";
		public const string Ending = "Ending";
		public const string Ending_satori = "Ending_satori";
	}
}
