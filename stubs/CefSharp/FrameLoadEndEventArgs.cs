// Stand-in for CefSharp's FrameLoadEndEventArgs: a frame finished loading.
using System;

namespace CefSharp
{
    public class FrameLoadEndEventArgs : EventArgs
    {
        public FrameLoadEndEventArgs(IBrowser browser, IFrame frame)
        {
            Browser = browser;
            Frame = frame;
        }

        public IBrowser Browser { get; }

        public IFrame Frame { get; }
    }
}
