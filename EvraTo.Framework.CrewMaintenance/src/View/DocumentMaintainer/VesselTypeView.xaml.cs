/*
 * Builds a WPF user control by loading its XAML markup in the constructor; no further logic
 * appears here.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.DocumentMaintainer
{
    public partial class VesselTypeView : UserControl
    {
        public VesselTypeView()
        {
            this.InitializeComponent();
        }
    }
}
