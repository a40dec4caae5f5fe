using CefSharp;

namespace EvraTo.Framework.Common.Module.Provider
{
    /// <summary>
    /// The life span handler the notification browsers are given, so their pop-ups are handled
    /// the same way in every notification view.
    /// </summary>
    public class PopUpHandler : ILifeSpanHandler
    {
    }
}
