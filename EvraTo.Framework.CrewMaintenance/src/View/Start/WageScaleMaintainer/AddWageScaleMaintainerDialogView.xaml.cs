/*
 * Code-behind for a WPF user control laid out in its XAML, with no logic beyond construction.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.DataServices.Shared;

namespace EvraTo.Framework.CrewMaintenance.View.Start.WageScaleMaintainer
{
    /// <summary>
    /// Interaction logic for AddWageScaleMaintainerDialogView.xaml
    /// </summary>
    public partial class AddWageScaleMaintainerDialogView : UserControl
    {
        public AddWageScaleMaintainerDialogView()
        {
            // Must run first: it builds the elements declared in the XAML.
            InitializeComponent();
        }
    }
}
