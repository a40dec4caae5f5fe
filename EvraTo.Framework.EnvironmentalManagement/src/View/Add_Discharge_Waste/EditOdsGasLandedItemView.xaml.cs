/*
 * WPF user control whose code-behind only loads its paired XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste
{
    /// <summary>
    /// Interaction logic for EditOdsGasLandedItemView.xaml
    /// </summary>
    public partial class EditOdsGasLandedItemView : UserControl
    {
        public EditOdsGasLandedItemView()
        {
            // Must run in the constructor so that named XAML elements exist before anything uses
            // them.
            InitializeComponent();
        }
    }
}
