using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Common.Controls.Dashboard
{
    /// <summary>
    /// A tile of the dashboard: a framed, captioned part of the start view.
    /// </summary>
    public class DashboardTile : HeaderedContentControl
    {
    }
}
