/*
 * A Grid that, on each render pass, searches the visual tree above it for an enclosing Dashboard
 * and registers itself with it; since rendering can repeat, RegisterGrid may receive the same grid
 * more than once.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Common.Controls.Dashboard
{
    public class DashboardGrid : Grid
    {
        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            Dashboard dashboard = this.GetDashboard();
            if (dashboard != null)
            {
                dashboard.RegisterGrid(this);
            }
        }
    }
}
