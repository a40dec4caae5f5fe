using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Management
{
    /// <summary>
    /// Interaction logic for ManagementResponsibility.xaml
    /// </summary>
    public partial class ManagementResponsibility : UserControl
    {
       
        #region "Constructors"
        /// <summary>
        /// Initializes a new instance of the <see cref="ManagementResponsibility"/> class.
        /// </summary>
        public ManagementResponsibility()
        {
            // InitializeComponent builds the available and mapped responsibility grids and their
            // toolbars from the XAML. Named fields like GridViewResponsibilities stay null until
            // it has run.
            InitializeComponent();
        }
        #endregion
    }
}
