using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// The progress bar of the views.
    /// </summary>
    public class VProgressBar : ProgressBar
    {
    }
}
