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
    /// Interaction logic for CrewExcludeIncludeNavigationView_MV.xaml
    /// </summary>
    public partial class CrewExcludeIncludeNavigationView_MV : UserControl
    {
        #region Public Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewExcludeIncludeNavigationView_MV"/> class.
        /// </summary>
        public CrewExcludeIncludeNavigationView_MV()
        {
            // Builds the XAML-declared tree; everything here binds to the DataContext, so the
            // included and excluded lists, the Exclude, Include, Save and Cancel commands all come
            // from that view model.
            InitializeComponent();
        }

        #endregion
    }
}
