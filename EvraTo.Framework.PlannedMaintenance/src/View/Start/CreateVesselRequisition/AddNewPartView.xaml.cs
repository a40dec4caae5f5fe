using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for AddNewPartView.xaml
    /// </summary>
    public partial class AddNewPartView : UserControl
    {
        /// <summary>
        /// Initializes the new instance of the AddNewPartView class
        /// </summary>
        public AddNewPartView()
        {
            // View initialization
            InitializeComponent();
        }
    }
}
