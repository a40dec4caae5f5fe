/*
 * Loads this user control's XAML at construction; no data context, handlers or state are set in
 * code.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for VesselSentinelRatingDetailView.xaml
    /// </summary>
    public partial class VesselSentinelRatingDetailView : UserControl
    {
        public VesselSentinelRatingDetailView()
        {
            InitializeComponent();
        }
    }
}
