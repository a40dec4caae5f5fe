using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Picks a fleet and lists the charts of its vessels; the data context is a
    /// FleetVesselsListControlViewModel, handed on by the view that holds this one.
    /// </summary>
    public partial class FleetVesselsListControlView : UserControl
    {
        public FleetVesselsListControlView()
        {
            InitializeComponent();
        }
    }
}
