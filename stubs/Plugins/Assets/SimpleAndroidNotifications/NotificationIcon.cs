// Stand-in for the Simple Android Notifications plug-in: the small icons a notification can show.
namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon
    {
        Bell,
        Clock,
        Event,
        Heart,
        Message,
        Star
    }
}
