using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// Hosts the detail part of a start view.
    /// </summary>
    public class DetailContentControl : ContentControl
    {
    }
}
