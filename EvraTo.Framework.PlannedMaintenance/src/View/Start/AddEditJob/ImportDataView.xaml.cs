/*
 * Code-behind for a WPF user control whose behavior lives entirely in its XAML markup; the class
 * adds no fields or handlers.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;


namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditJob
{
    /// <summary>
    /// ImportDataView.xaml の相互作用ロジック
    /// </summary>
    public partial class ImportDataView : UserControl
    {
        #region Constructors

        /// <summary>
        /// Primary constructor
        /// </summary>
        public ImportDataView()
        {
            // Builds the control's content from the XAML, and nothing else runs on construction.
            InitializeComponent();
        }

        #endregion Constructors
    }
}
