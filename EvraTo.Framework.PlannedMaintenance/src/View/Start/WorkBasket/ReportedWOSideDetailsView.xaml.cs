/*
 * Code-behind whose only work is loading the layout that the paired XAML file defines for this
 * control.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.PlannedMaintenance.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkBasket
{
    /// <summary>
    /// Interaction logic for ReportedWOSideDetailsView.xaml
    /// </summary>
    public partial class ReportedWOSideDetailsView : UserControl
    {
        #region Construction
        /// <summary>
        /// Constructor
        /// </summary>
        public ReportedWOSideDetailsView()
        {
            // This has to run before any code reads the elements named in the markup.
            InitializeComponent();
        }
        #endregion
    }
}
