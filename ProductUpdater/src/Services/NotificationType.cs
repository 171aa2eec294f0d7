/*
 * The three kinds of notification: update, offer and gift.
 */
namespace ProductUpdater.Services
{
    public enum NotificationType
    {
        Update,
        Offer,
        Gift
    }
}
