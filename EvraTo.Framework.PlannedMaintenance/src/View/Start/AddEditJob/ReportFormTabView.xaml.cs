/*
 * Code-behind for a WPF user control whose class body holds only a constructor, so its content and
 * behavior come from the XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Telerik.Windows.Documents.Fixed.Model;
using Telerik.Windows.Documents.Fixed.UI;
using Telerik.Windows.Documents.FormatProviders.Xaml;
using Telerik.Windows.Documents.Model;
using EvraTo.Framework.Resource.Common;


namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditJob
{
    /// <summary>
    /// ReportFormTabView.xaml の相互作用ロジック
    /// </summary>
    public partial class ReportFormTabView : UserControl
    {
        #region Constructors

        /// <summary>
        /// Primary constructor
        /// </summary>
        public ReportFormTabView()
        {
            // Builds the control from its XAML markup; no further setup follows, so the class
            // keeps no state of its own.
            InitializeComponent();
        }
        #endregion Constructors
    }
}
