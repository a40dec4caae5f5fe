/*
 * Code-behind whose base type comes from its XAML root, as this partial names none.
 */
using System.Windows;

namespace EvraTo.Framework.HotelDefectManager.View.Start.ViewWorkOrderDetails
{
    /// <summary>
    /// Interaction logic for ViewWODetailsNavigationView.xaml
    /// </summary>
    public partial class ViewWODetailsNavigationView
    {
        public ViewWODetailsNavigationView()
        {
            // Loads the XAML content.
            InitializeComponent();
        }
    }
}
