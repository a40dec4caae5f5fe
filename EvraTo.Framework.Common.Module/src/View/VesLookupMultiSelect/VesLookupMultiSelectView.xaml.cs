using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.VesLookupMultiSelect
{
    /// <summary>
    ///     Interaction logic for VesLookupMultiSelectView.xaml
    /// </summary>
    public partial class VesLookupMultiSelectView : UserControl
    {
        /// <summary>
        ///     Constructor for this class.
        /// </summary>
        public VesLookupMultiSelectView()
        {
            // Creates the named search fields and the vessel grid; they are null until this call
            // returns.
            InitializeComponent();
        }
    }
}
