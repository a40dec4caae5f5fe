/*
 * Code-behind for a XAML user control whose constructor builds the markup-declared element tree;
 * this part of the class adds no event handlers or fields.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Controls.Filter.Filtering_UI;
using EvraTo.Framework.Resource.Controls.HelperClass;

namespace EvraTo.Framework.EnvironmentalManagement.View.EnviromentalManagement
{
    /// <summary>
    /// Interaction logic for ODSRecordBookActionsNavigationView.xaml
    /// </summary>
    public partial class ODSRecordBookActionsNavigationView : UserControl
    {
        /// <summary>
        /// With no parameters, the control can be instantiated from XAML as well as code.
        /// </summary>
        public ODSRecordBookActionsNavigationView()
        {
            // Must run first, since markup-named fields are unset before this call returns.
            InitializeComponent();
        }
    }
}
