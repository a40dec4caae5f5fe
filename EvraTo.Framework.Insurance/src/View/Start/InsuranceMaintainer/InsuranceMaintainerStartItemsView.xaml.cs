/*
 * Code-behind for a WPF user control that declares its content in XAML and adds no behaviour
 * beyond building it.
 */
using Telerik.Windows.Controls;

using System.Windows.Controls;


namespace EvraTo.Framework.Insurance.View.Start.InsuranceMaintainer
{
    /// <summary>
    /// Interaction logic for InsuranceMaintainerStartItemsView.xaml
    /// </summary>
    public partial class InsuranceMaintainerStartItemsView : UserControl
    {
        public InsuranceMaintainerStartItemsView()
        {
            // Builds the markup's elements and any named fields; without this call the control
            // renders empty.
            this.InitializeComponent();
        }
    }
}
