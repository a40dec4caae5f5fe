/*
 * Markup-driven user control with no logic in code.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for CrewHOBGroupAdvanceVesselLookupControlView.xaml
    /// </summary>
    public partial class CrewHOBGroupAdvanceVesselLookupControlView : UserControl
    {
        public CrewHOBGroupAdvanceVesselLookupControlView()
        {
            // Loads the XAML; named elements are unusable before this returns.
            InitializeComponent();
        }
    }
}
