using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.CreateMasterInvoiceWizardViews
{
    /// <summary>
    /// Interaction Logic For <see cref="MasterScheduleStepView"/>.
    /// </summary>
    public partial class MasterScheduleStepView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of <see cref="MasterScheduleStepView"/>
        /// </summary>
        public MasterScheduleStepView()
        {
            // InitializeComponent loads the XAML and creates the busy indicator; any code touching
            // BusyIndicatorMain must run after this call or it finds a null field.
            this.InitializeComponent();
        }
    }
}
