/*
 * Code-behind for a WPF user control whose constructor only loads the control's XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Operations.AllowanceTracking
{
    /// <summary>
    /// Interaction logic for AllowanceTrackingStartView.xaml
    /// </summary>
    public partial class AllowanceTrackingStartView : UserControl
    {
        #region --Constructor--
        public AllowanceTrackingStartView()
        {
            // Builds the elements from the markup; named elements stay null until this runs.
            InitializeComponent();
        } 
        #endregion
    }
}
