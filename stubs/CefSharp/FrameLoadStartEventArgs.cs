// Stand-in for CefSharp's FrameLoadStartEventArgs: a frame started loading.
using System;

namespace CefSharp
{
    public class FrameLoadStartEventArgs : EventArgs
    {
        public FrameLoadStartEventArgs(IBrowser browser, IFrame frame)
        {
            Browser = browser;
            Frame = frame;
        }

        public IBrowser Browser { get; }

        public IFrame Frame { get; }
    }
}
