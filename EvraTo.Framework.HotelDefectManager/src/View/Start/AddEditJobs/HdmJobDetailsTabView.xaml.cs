/*
 * Code-behind for a tab user control; constructing it only loads its XAML-defined elements.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.AddEditJobs
{
    /// <summary>
    /// Interaction logic for HdmJobDetailsTabView.xaml
    /// </summary>
    public partial class HdmJobDetailsTabView : UserControl
    {
        public HdmJobDetailsTabView()
        {
            // Named elements stay null until this runs, so any code that uses them must come after
            // it.
            this.InitializeComponent();
        }
    }
}
