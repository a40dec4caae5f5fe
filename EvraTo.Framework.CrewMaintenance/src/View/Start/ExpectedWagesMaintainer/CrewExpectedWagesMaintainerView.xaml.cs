/*
 * Backs a WPF user control whose constructor does nothing but load the layout declared in its
 * paired XAML file.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ExpectedWagesMaintainer
{
    /// <summary>
    /// Interaction logic for CrewExpectedWagesMaintainerView.xaml
    /// </summary>
    public partial class CrewExpectedWagesMaintainerView : UserControl
    {
        public CrewExpectedWagesMaintainerView()
        {
            this.InitializeComponent();           
        }
    }
}
