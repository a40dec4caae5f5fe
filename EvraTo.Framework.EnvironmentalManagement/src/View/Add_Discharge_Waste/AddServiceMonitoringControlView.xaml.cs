/*
 * A WPF user control whose code-behind does nothing beyond loading the layout declared in its
 * paired XAML markup when constructed.
 */
namespace EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste
{
    using System.Windows;
    using System.Windows.Controls;
    using Telerik.Windows.Controls;
    using EvraTo.DataServices;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.Module;
    using EvraTo.Framework.EnvironmentalManagement.ViewModel;
    using EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Interaction logic for AddServiceMonitoringControlView.xaml
    /// </summary>
    public partial class AddServiceMonitoringControlView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddServiceMonitoringControlView"/> class.
        /// </summary>
        public AddServiceMonitoringControlView()
        {
            // InitializeComponent loads the matching XAML layout and assigns its named elements to
            // fields, so any code added to this constructor that touches those elements must come
            // after this call.
            this.InitializeComponent();
        }
    }
}
