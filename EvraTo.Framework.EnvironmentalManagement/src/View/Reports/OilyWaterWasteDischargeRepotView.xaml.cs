/*
 * WPF control whose only work is in its constructor, which creates the elements its XAML markup
 * declares.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Reports
{
    /// <summary>
    /// OilyWaterWasteDischargeRepotView
    /// </summary>
    public partial class OilyWaterWasteDischargeRepotView : UserControl
    {
        public OilyWaterWasteDischargeRepotView()
        {
            InitializeComponent();
        }
    }
}
