using System.Windows.Controls;
namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicing.Subviews
{
    /// <summary>
    /// Interaction logic for CreateFromMasterVesselSideDetailsView.xaml
    /// </summary>
    public partial class CreateFromMasterVesselSideDetailsView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateFromMasterVesselSideDetailsView" /> class.
        /// </summary>
        public CreateFromMasterVesselSideDetailsView()
        {
            // Must run first; the named grid and header fields are null until InitializeComponent
            // assigns them from the XAML.
            this.InitializeComponent();
        }

        #endregion
    }
}
