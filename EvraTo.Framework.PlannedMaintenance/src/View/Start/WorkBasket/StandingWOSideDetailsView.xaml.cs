/*
 * Code-behind for a XAML view; construction only builds its markup-defined elements.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkBasket
{
    using Telerik.Windows.Controls.GridView;

    public partial class StandingWOSideDetailsView
    {
        public StandingWOSideDetailsView() => this.InitializeComponent();
    }
}
