/*
 * User control defined entirely in XAML; the code-behind just runs the generated loader.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for CrewUserVesselLookupView.xaml
    /// </summary>
    public partial class CrewUserVesselLookupView : UserControl
    {
        public CrewUserVesselLookupView()
        {
            InitializeComponent();
        }
    }
}
