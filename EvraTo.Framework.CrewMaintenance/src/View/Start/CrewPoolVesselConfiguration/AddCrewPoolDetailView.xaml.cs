using System.Windows;
using System.Windows.Controls;



namespace EvraTo.Framework.CrewMaintenance.View.Start.CrewPoolVesselConfiguration
{
    /// <summary>
    /// Interaction logic for AddCrewPoolDetailView.xaml
    /// </summary>
    public partial class AddCrewPoolDetailView : UserControl
    {
        #region Constructor

        /// <summary>
        /// initialization of AddCrewPoolDetailView
        /// </summary>
        public AddCrewPoolDetailView()
        {
            // Builds the crew pool detail form from its markup.
            InitializeComponent();
        }
        #endregion

    }
}
