/*
 * Code-behind for a WPF user control; its constructor only loads the layout declared in the paired
 * XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Insurance.View.Start.InsuranceMaintainer
{
    /// <summary>
    /// Interaction logic for InsuranceMaintainerDetailsTabView.xaml
    /// </summary>
    public partial class InsuranceMaintainerDetailsTabView : UserControl
    {
        #region Construtor

        public InsuranceMaintainerDetailsTabView()
        {
            // Builds the XAML-declared elements; without this call the control shows nothing.
            InitializeComponent();
        }

        #endregion
    }
}
