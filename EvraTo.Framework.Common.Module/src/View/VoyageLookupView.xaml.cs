/*
 * Applies localized captions to the voyage lookup screen after its XAML loads: the company id
 * label, watermark and column share one framework string, and the start and end port columns, the
 * search group and the title use local strings.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using EvraTo.ResourceStrings;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for VoyageLookupView.xaml
    /// </summary>
    public partial class VoyageLookupView : UserControl
    {
        public VoyageLookupView()
        {
            // This must come first, because the named controls below do not exist until it builds
            // the tree.
            InitializeComponent();

            LabelControlCoyId.DisplayName = Framework.ResourceStrings.lbl_VOYAGE_ACCOUNTING_COMPANY_ID;
            WatermarkTextBoxVoyageId.WatermarkContent = Framework.ResourceStrings.lbl_VOYAGE_ACCOUNTING_COMPANY_ID;
            GridViewDataColumnVoyageCruiseNo.Header = Framework.ResourceStrings.lbl_VOYAGE_ACCOUNTING_COMPANY_ID;

            // Only the port column headers are set here; their cell content comes from the XAML.
            GridViewDataColumnStartPortName.Header = LocalStrings.lbl_VOYAGE_START;
            GridViewDataColumnEndPortName.Header = LocalStrings.lbl_VOYAGE_END;
            
            GroupBoxSearchVessel.Header = LocalStrings.lbl_VSL_ADVANCE_QUERY;
            TextBlockTitle.Text = LocalStrings.lbl_VOYAGE_LOOKUP_TABLE;
        }
    }
}
