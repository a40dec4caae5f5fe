/*
 * WPF user control code-behind with no logic beyond loading its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.ViewWorkOrderDetails
{
    /// <summary>
    /// Interaction logic for ViewWODetailsDefectHistoryTabView.xaml
    /// </summary>
    public partial class ViewWODetailsDefectHistoryTabView : UserControl
    {
        public ViewWODetailsDefectHistoryTabView()
        {
            // Without this call, the elements declared in the XAML would never be created.
            InitializeComponent();
        }
    }
}
