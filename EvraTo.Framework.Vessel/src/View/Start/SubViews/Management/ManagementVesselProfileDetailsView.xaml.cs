/*
 * Plain WPF user control; the constructor only loads the associated XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Management
{
    public partial class ManagementVesselProfileDetailsView : UserControl
    {
        public ManagementVesselProfileDetailsView()
        {
            InitializeComponent();
        }
    }
}
