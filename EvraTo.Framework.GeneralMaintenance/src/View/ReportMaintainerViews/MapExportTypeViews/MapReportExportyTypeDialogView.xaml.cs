using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.GeneralMaintenance.View.ReportMaintainerViews.MapExportTypeViews
{
    /// <summary>
    /// Interaction logic for MapReportExportTypeDialogView.xaml
    /// </summary>
    public partial class MapReportExportyTypeDialogView : UserControl
    {
        /// <summary>
        /// Constructor Of The Class
        /// </summary>
        public MapReportExportyTypeDialogView()
        {
            // Loads the markup, creating both export type grids and their select columns; until
            // this runs, every named control field is null.
            InitializeComponent();
        }
    }
}
