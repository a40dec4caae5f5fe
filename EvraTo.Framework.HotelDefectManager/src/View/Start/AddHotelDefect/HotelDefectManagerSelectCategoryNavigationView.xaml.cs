/*
 * Code-behind for a WPF user control; creating it loads the paired XAML markup, and the class
 * defines no fields, events or other methods.
 */
using System.Windows;
using System.Windows.Controls;
using Unity;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
namespace EvraTo.Framework.HotelDefectManager.View.Start.AddHotelDefect
{
    /// <summary>
    /// Interaction logic for HotelDefectManagerSelectCategoryNavigationView.xaml
    /// </summary>
    public partial class HotelDefectManagerSelectCategoryNavigationView : UserControl
    {
        public HotelDefectManagerSelectCategoryNavigationView()
        {
            // The markup must load here, before anything reads the control's named parts.
            InitializeComponent();
        }
    }
}
