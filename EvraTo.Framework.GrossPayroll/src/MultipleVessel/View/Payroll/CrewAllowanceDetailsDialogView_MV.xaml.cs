#region References
using System.Windows;
using System.Windows.Controls;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using CommonServiceLocator;

using EvraToResource = EvraTo.Framework.Resource.Controls;
#endregion


namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for CrewAllowanceDetailsDialogView_MV.xaml
    /// </summary>
    public partial class CrewAllowanceDetailsDialogView_MV : UserControl
    {
        #region Public Methods
        /// <summary>
        /// Initializes a new instance of the <see cref="CrewAllowanceDetailsDialogView_MV"/> class.
        /// </summary>
        public CrewAllowanceDetailsDialogView_MV()
        {
            // Required to initialize variables
            InitializeComponent();
        }
        #endregion
    }
}
