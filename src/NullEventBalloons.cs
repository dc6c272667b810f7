/*
 * IEventBalloons that does nothing: every method is empty and IsBalloonExist always returns false.
 */
namespace naichilab
{
    public class NullEventBalloons : IEventBalloons
    {
        public void ShowRandomBalloon() { }
        public void BalloonClicked(EventScriptableObject ev) { }
        public void HideEventBalloon() { }
        public bool IsBalloonExist
        {
            get
            {
                return false;
            }
        }
    }
}
