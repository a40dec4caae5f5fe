/*
 * Code-behind for a WPF user control whose visuals come wholly from its XAML; the constructor only
 * builds them.
 */
using System.Windows.Controls;



namespace EvraTo.Framework.Insurance.View.Start.InsuranceMaintainer
{
    /// <summary>
    /// Interaction logic for InsuranceMaintainerStartItemView.xaml
    /// </summary>
    public partial class InsuranceMaintainerStartItemView : UserControl
    {
        public InsuranceMaintainerStartItemView()
        {
            // Builds the elements declared in the XAML when the control is created.
            this.InitializeComponent();
        }
    }
}
