/*
 * Same pattern: a WPF user control defined entirely by its paired XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Summary
{
    /// <summary>
    /// Interaction logic for CleaningOfCargoTankSummaryView.xaml
    /// </summary>
    public partial class CleaningOfCargoTankSummaryView : UserControl
    {
        public CleaningOfCargoTankSummaryView()
        {
            // Loads and attaches the XAML content before the control is used.
            InitializeComponent();
        }
    }
}
