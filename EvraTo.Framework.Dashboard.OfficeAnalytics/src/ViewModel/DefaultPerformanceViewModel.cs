/*
 * A tile view model with no data or commands of its own; its Refresh only defers to the base tile.
 */
using EvraTo.Framework.Dashboard.OfficeAnalytics.Model;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.ViewModel
{
    public class DefaultPerformanceViewModel : BaseTileViewModel
    {
        public DefaultPerformanceViewModel()
        {

        }

        public override void Refresh(object parameter)
        {
            base.Refresh(parameter);
        }
    }
}
