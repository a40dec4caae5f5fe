/*
 * WPF user control whose layout lives in its XAML; the class itself holds no state or logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.SystemArea
{
    /// <summary>
    /// Interaction logic for HotelDefectComponentCategorySystemAreaTreeView.xaml
    /// </summary>
    public partial class HotelDefectComponentCategorySystemAreaTreeView : UserControl
    {
        public HotelDefectComponentCategorySystemAreaTreeView()
        {
            // Loads the XAML content into this control.
            InitializeComponent();
        }
    }
}
