using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for AddNotesView.xaml
    /// </summary>
    public partial class AddNotesView : UserControl
    {
        /// <summary>
        /// The base constructor for initializing the view component
        /// </summary>
        public AddNotesView()
        {
            // Loads the notes view from its XAML. This file adds no other behaviour to the view.
            InitializeComponent();
        }
    }
}
