using System.Windows.Controls;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares
{
    /// <summary>
    /// Interaction logic for SpareAttributesNavigationView.xaml
    /// </summary>
    public partial class SpareAttributesNavigationView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Constructor of SpareAttributesNavigationView
        /// </summary>
        public SpareAttributesNavigationView()
        {
            // Must run before any use of named elements like BusyIndicatorMain or
            // GridViewAttributesList; until then those fields are null.
            InitializeComponent();
        }

        #endregion
    }
}
