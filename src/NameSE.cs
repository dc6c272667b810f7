/*
 * String keys for sound effects, passed to the sound effect manager's Play; the message window
 * uses serihu_ppp for printed characters and button for page feeds.
 */
namespace naichilab
{
	public class NameSE
	{
		public const string button = "button";
		public const string button2 = "button2";
		public const string close = "close";
		public const string countup = "countup";
		public const string error = "error";
		public const string musuko = "musuko";
		public const string orb = "orb";
		public const string evoStart = "evoStart";
		public const string evoEnd = "evoEnd";
		public const string start = "start";
		public const string EventAnswerSelected = "EventAnswerSelected";
		public const string TabButton = "TabButton";
		public const string RaiseEvent = "RaiseEvent";
		public const string serihu_ppp = "serihu_ppp";
	}
}
