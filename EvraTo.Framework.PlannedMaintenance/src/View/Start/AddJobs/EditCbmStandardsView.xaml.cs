/*
 * Code-behind for the CBM standards editing control that only loads the layout declared in its
 * XAML, with no event handlers or other logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Class;
using EvraTo.Framework.Resource.Common;
using EvraTo.Framework.Resource.Controls.Validations;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Gauge;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddJobs
{
    /// <summary>
    /// Interaction logic for EditCbmStandardsView.xaml
    /// </summary>
    public partial class EditCbmStandardsView : UserControl
    {
        public EditCbmStandardsView()
        {
            // Builds the element tree from the markup; named elements in the XAML are null until
            // this call has run.
            this.InitializeComponent();
        }
    }
}
