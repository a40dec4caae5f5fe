using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.TechnicalDirector.Common.Controls.Dashboard
{
    /// <summary>
    /// A dashboard page: hosts its tiles under a title.
    /// </summary>
    public class Dashboard : HeaderedContentControl
    {
    }
}
