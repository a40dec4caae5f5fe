/*
 * Code-behind for a WPF user control whose only code loads its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Insurance.View.Start
{
    /// <summary>
    /// Interaction logic for InsuranceSideFilterView.xaml
    /// </summary>
    public partial class InsuranceSideFilterView : UserControl
    {
        public InsuranceSideFilterView()
        {
            // Builds the controls declared in the markup.
            InitializeComponent();
        }
    }
}
