/*
 * WPF user control whose code-behind only loads the markup defined in its XAML file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.SEEMP.SubViews
{
    /// <summary>
    /// CargoTargetView.xaml
    /// </summary>
    public partial class CargoTargetView : UserControl
    {
        public CargoTargetView()
        {
            InitializeComponent();
        }
    }
}
