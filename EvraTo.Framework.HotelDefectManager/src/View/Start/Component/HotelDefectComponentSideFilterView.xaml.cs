/*
 * Code-behind for a WPF user control that adds no logic of its own, only loading the side filter
 * layout declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.Component
{
    /// <summary>
    /// Interaction logic for HotelDefectComponentSideFilterView.xaml
    /// </summary>
    public partial class HotelDefectComponentSideFilterView : UserControl
    {
        public HotelDefectComponentSideFilterView()
        {
            InitializeComponent();
        }
    }
}
