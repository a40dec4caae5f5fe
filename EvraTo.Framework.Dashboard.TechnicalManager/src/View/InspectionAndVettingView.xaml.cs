/*
 * WPF user control whose code-behind adds nothing beyond loading its paired XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.TechnicalManager.View
{
    /// <summary>
    /// Interaction logic for InspectionAndVettingView.xaml
    /// </summary>
    public partial class InspectionAndVettingView : UserControl
    {
        public InspectionAndVettingView()
        {
            // Creates the elements that the XAML declares.
            InitializeComponent();
        }
    }
}
