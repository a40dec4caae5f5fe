/*
 * Code-behind for a WPF user control built wholly from XAML; it adds no handlers, fields or
 * behaviour beyond initialization.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.LubeOilConsumption
{
    /// <summary>
    /// Interaction logic for LubeOilOpeningStockView.xaml
    /// </summary>
    public partial class LubeOilOpeningStockView : UserControl
    {
        public LubeOilOpeningStockView()
        {
            // Loads the XAML-declared elements for this control at construction time.
            InitializeComponent();
        }
    }
}
