/*
 * Code-behind for a WPF user control that only loads its paired XAML when constructed.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
namespace EvraTo.Framework.HotelDefectManager.View.Start.AddHotelDefect
{
    /// <summary>
    /// Interaction logic for ViewDefectRwdTabView.xaml
    /// </summary>
    public partial class ViewDefectRwdTabView : UserControl
    {
        public ViewDefectRwdTabView()
        {
            // This fills the control with the elements defined in the markup.
            InitializeComponent();
        }
    }
}
