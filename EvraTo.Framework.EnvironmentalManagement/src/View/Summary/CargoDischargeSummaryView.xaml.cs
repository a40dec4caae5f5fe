/*
 * WPF user control whose whole layout comes from its paired XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Summary
{
    /// <summary>
    /// Interaction logic for CargoDischargeSummaryView.xaml   
    /// </summary>
    public partial class CargoDischargeSummaryView : UserControl
    {
        public CargoDischargeSummaryView()
        {
            // Must run first; elements named in the markup are null before it.
            InitializeComponent();
        }
    }
}
