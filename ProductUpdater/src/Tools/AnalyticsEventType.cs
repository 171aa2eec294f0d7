/*
 * Internal analytics event kinds for showing, clicking and closing the fake in the main window.
 */
namespace ProductUpdater.Tools
{
    internal enum AnalyticsEventType
    {
        ShowFakeInMainWindow,
        ClickFakeInMainWindow,
        CloseFakeInMainWindow
    }
}
