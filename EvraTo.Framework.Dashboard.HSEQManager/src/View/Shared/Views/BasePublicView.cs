using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.HSEQManager.View.Shared.Views
{
    /// <summary>
    /// Base of the dashboard's maximised views.
    /// </summary>
    public class BasePublicView : UserControl
    {
    }
}
