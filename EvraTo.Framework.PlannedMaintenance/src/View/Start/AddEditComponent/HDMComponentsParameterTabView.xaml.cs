using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent
{
    /// <summary>
    /// Interaction logic for HDMComponentsParameterTabView.xaml
    /// </summary>
    public partial class HDMComponentsParameterTabView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="HDMComponentsParameterTabView"/> class.
        /// </summary>
        public HDMComponentsParameterTabView()
        {
            // Builds the profile selector and the available and mapped role grids defined in the
            // markup.
            this.InitializeComponent();
        }
        #endregion
    }
}
