/*
 * Code-behind for a WPF user control whose constructor builds the element tree from its paired
 * XAML and does nothing more.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.AddHotelDefect
{
    /// <summary>
    /// Interaction logic for SelectCrewDialogView.xaml
    /// </summary>
    public partial class SelectCrewDialogView : UserControl
    {
        public SelectCrewDialogView()
        {
            // Without this call the control has no visual content.
            InitializeComponent();
        }
    }
}
