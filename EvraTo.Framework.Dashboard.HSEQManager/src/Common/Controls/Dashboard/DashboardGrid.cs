/*
 * A Grid that registers itself with its nearest Dashboard ancestor on every render pass, and does
 * nothing when it has none.
 */
using System.Windows.Controls;
using System.Windows.Media;

namespace EvraTo.Framework.Dashboard.HSEQManager.Common.Controls.Dashboard
{
    public class DashboardGrid : Grid
    {
        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            var dashboard = this.GetDashboard();
            if (dashboard != null)
            {
                dashboard.RegisterGrid(this);
            }
        }
    }
}
