/*
 * Code-behind for a WPF user control; all of its content comes from the paired XAML, which the
 * constructor loads once per instance.
 */
using Unity;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.AddHotelDefect
{
    /// <summary>
    /// Interaction logic for AddEditHotelDefectTaskDetailsTabView.xaml
    /// </summary>
    public partial class AddEditHotelDefectTaskDetailsTabView : UserControl
    {
        public AddEditHotelDefectTaskDetailsTabView()
        {
            // Skipping this would leave the control blank.
            InitializeComponent();
        }
    }
}
