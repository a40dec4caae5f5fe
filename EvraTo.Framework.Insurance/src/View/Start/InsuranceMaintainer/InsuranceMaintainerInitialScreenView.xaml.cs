/*
 * Code-behind for a WPF user control whose content is declared in XAML; its constructor only
 * builds that markup.
 */
using System.Windows.Controls;



namespace EvraTo.Framework.Insurance.View.Start.InsuranceMaintainer
{
    /// <summary>
    /// Interaction logic for InsuranceMaintainerInitialScreenView.xaml
    /// </summary>
    public partial class InsuranceMaintainerInitialScreenView : UserControl
    {
        public InsuranceMaintainerInitialScreenView()
        {
            // Creates the child elements and named fields from the XAML; skipping it leaves the
            // control empty.
            this.InitializeComponent();
        }
    }
}
