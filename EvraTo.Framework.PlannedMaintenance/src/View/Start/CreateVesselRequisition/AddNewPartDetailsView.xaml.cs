/*
 * WPF user control whose code-behind only loads the layout declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for AddNewPartDetailsView.xaml
    /// </summary>
    public partial class AddNewPartDetailsView : UserControl
    {
        public AddNewPartDetailsView()
        {
            // Named XAML elements stay null until this call builds them.
            InitializeComponent();
        }
    }
}
