/*
 * WPF user control code-behind with no logic of its own; the constructor's single step turns the
 * paired XAML markup into live elements.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;


namespace EvraTo.Framework.CrewMaintenance.View.Start.SalaryTransferLetterMaintainer
{
    /// <summary>
    /// Interaction logic for SalaryTransferLetterMaintainerStartView.xaml
    /// </summary>
    public partial class SalaryTransferLetterMaintainerStartView : UserControl
    {
        public SalaryTransferLetterMaintainerStartView()
        {
            // Builds the visual tree from the markup.
            InitializeComponent();
        }
    }
}
