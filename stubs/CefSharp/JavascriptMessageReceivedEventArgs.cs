// Stand-in for CefSharp's JavascriptMessageReceivedEventArgs: a message a page's script posted to the host.
using System;

namespace CefSharp
{
    public class JavascriptMessageReceivedEventArgs : EventArgs
    {
        public JavascriptMessageReceivedEventArgs(IBrowser browser, IFrame frame, object message)
        {
            Browser = browser;
            Frame = frame;
            Message = message;
        }

        public IBrowser Browser { get; }

        public IFrame Frame { get; }

        public object Message { get; }
    }
}
