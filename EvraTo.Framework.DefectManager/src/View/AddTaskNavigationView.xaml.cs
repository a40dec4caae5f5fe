/*
 * Code-behind for the add-task navigation view. Its constructor only loads the XAML layout, and
 * its view model is paired with it by the module's view registration.
 */
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Navigation;
using EvraTo.Framework.DefectManager.ViewModel;

namespace EvraTo.Framework.DefectManager.View
{
    /// <summary>
    ///     Interaction logic for AddTaskNavigationView.xaml
    /// </summary>
    public partial class AddTaskNavigationView
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public AddTaskNavigationView()
        {
            InitializeComponent();
        }

        #endregion

    }
}
