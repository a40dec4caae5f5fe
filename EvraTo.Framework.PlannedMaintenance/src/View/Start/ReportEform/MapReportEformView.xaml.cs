/*
 * Code-behind for a WPF user control whose layout and bindings are defined in its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportEform
{
    /// <summary>
    /// Interaction logic for MapReportEformView.xaml
    /// </summary>
    public partial class MapReportEformView : UserControl
    {
        #region Constructor

        public MapReportEformView()
        {
            // Loads the compiled XAML; named elements stay unset until this call runs.
            this.InitializeComponent();           
        }
       

        #endregion Constructor

     
    }
}
