/*
 * Code-behind for the inspection and vetting control; its constructor only loads the layout
 * declared in the matching XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.View
{
    /// <summary>
    /// Interaction logic for InspectionAndVettingView.xaml
    /// </summary>
    public partial class InspectionAndVettingView : UserControl
    {
        public InspectionAndVettingView()
        {
            InitializeComponent();
        }
    }
}
