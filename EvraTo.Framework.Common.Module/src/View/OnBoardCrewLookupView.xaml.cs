/*
 * Code-behind for a WPF user control whose layout and behaviour come from its markup; construction
 * only loads that markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;


namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for OnBoardCrewLookupView.xaml
    /// </summary>
    public partial class OnBoardCrewLookupView : UserControl
    {
        public OnBoardCrewLookupView()
        {
            // Loads the XAML markup and named elements, so it must run first.
            InitializeComponent();
        }
    }
}
