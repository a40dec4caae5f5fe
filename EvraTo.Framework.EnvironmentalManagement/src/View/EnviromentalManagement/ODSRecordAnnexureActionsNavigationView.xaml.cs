/*
 * Code-behind for a XAML user control: constructing it builds the control tree declared in its
 * markup, and this part of the class adds no handlers or state.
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
    /// Interaction logic for ODSRecordAnnexureActionsNavigationView.xaml
    /// </summary>
    public partial class ODSRecordAnnexureActionsNavigationView : UserControl
    {
        /// <summary>
        /// A parameterless constructor lets the control be created from other XAML or from code.
        /// </summary>
        public ODSRecordAnnexureActionsNavigationView()
        {
            // Loads the compiled markup; named elements stay null until this runs, so other
            // constructor code belongs after it.
            InitializeComponent();
        }
    }
}
