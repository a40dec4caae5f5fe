using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.AddEditComponent.SubTabView
{
    /// <summary>
    /// Interaction logic for HdmCounterDetailsTabView.xaml
    /// </summary>
    public partial class HdmCounterDetailsTabView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public HdmCounterDetailsTabView()
        {
            // Counter checkboxes, date pickers and numeric fields are created here, so touch them
            // only after this call.
            InitializeComponent();
        }
    }
}
