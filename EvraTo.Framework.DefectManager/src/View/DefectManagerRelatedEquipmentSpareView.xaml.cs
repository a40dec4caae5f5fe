using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View
{
    /// <summary>
    /// Defect Manager Related Equipment Spare Interaction logic
    /// </summary>
    public partial class DefectManagerRelatedEquipmentSpareView : UserControl 
    {
        /// <summary>
        /// The view model is paired with this view by the module registration, not here.
        /// </summary>
        public DefectManagerRelatedEquipmentSpareView()
        {
            // This builds the details and related-spares grid declared in the XAML.
            InitializeComponent();
        }
    }
}
