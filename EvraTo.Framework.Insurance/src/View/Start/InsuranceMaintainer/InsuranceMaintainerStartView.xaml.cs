/*
 * Code-behind for a WPF user control defined in XAML; the constructor only builds its markup.
 */
using System.Windows.Controls;



namespace EvraTo.Framework.Insurance.View.Start.InsuranceMaintainer
{
    /// <summary>
    /// Interaction logic for InsuranceMaintainerStartView.xaml
    /// </summary>
    public partial class InsuranceMaintainerStartView : UserControl
    {
        public InsuranceMaintainerStartView()
        {
            // Creates the elements declared in the XAML, which the control needs before it can
            // display anything.
            this.InitializeComponent();
        }
    }
}
