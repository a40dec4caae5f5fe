/*
 * WPF user control defined by its XAML, whose code-behind only constructs it.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary>
    /// Interaction logic for AdditionalCrewDetailsView.xaml
    /// </summary>
    public partial class AdditionalCrewDetailsView : UserControl
    {
        public AdditionalCrewDetailsView()
        {
            // Loads the markup's elements into this instance during construction.
            InitializeComponent();
        }
    }
}
