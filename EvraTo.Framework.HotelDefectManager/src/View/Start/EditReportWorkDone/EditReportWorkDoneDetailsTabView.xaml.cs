/*
 * Code-behind for a WPF user control; its constructor does nothing beyond loading the paired XAML
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Controls.Localization;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.HotelDefectManager.View.Start.EditReportWorkDone
{
    /// <summary>
    /// Interaction logic for EditReportWorkDoneDetailsTabView.xaml
    /// </summary>
    public partial class EditReportWorkDoneDetailsTabView : UserControl
    {
        public EditReportWorkDoneDetailsTabView()
        {
            // Builds the element tree from the markup; named elements cannot be used before this
            // call.
            InitializeComponent();
        }
    }
}
