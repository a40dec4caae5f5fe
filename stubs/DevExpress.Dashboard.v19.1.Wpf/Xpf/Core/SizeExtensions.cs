// Stand-in for the DevExpress WPF core size conversion.
using System;

namespace DevExpress.Xpf.Core
{
    public static class SizeExtensions
    {
        /// <summary>
        /// The WPF size rounded to whole pixels.
        /// </summary>
        public static System.Drawing.Size ConvertSize(this System.Windows.Size size)
        {
            return new System.Drawing.Size((int)Math.Round(size.Width), (int)Math.Round(size.Height));
        }
    }
}
