using Telerik.Windows;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.AddDefect
{
    /// <summary>
    /// Interaction logic for DefectReportDetailsSubTabView.
    /// </summary>
    public partial class DefectReportDetailsSubTabView
    {
        /// <summary>
        /// This is default c'tor
        /// </summary>
        public DefectReportDetailsSubTabView()
        {
            // InitializeComponent builds the named elements from the XAML, so no field such as
            // TextBlockReportedDate exists before this call returns.
            InitializeComponent();
        }
    }
}
