/*
 * Fills in the captions of the voyage lookup screen once its XAML has loaded, drawing them from
 * the shared framework strings and the local string resources.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using EvraTo.ResourceStrings;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for PFVoyageLookupView.xaml
    /// </summary>
    public partial class PFVoyageLookupView : UserControl
    {
        public PFVoyageLookupView()
        {
            InitializeComponent();

            // One string feeds the label, the watermark and the column header, so these three
            // always show the same text.
            LabelControlCoyId.DisplayName = Framework.ResourceStrings.lbl_VOYAGE_ACCOUNTING_COMPANY_ID;
            WatermarkTextBoxVoyageId.WatermarkContent = Framework.ResourceStrings.lbl_VOYAGE_ACCOUNTING_COMPANY_ID;
            GridViewDataColumnVoyageCruiseNo.Header = Framework.ResourceStrings.lbl_VOYAGE_ACCOUNTING_COMPANY_ID;
            
            GroupBoxSearchVessel.Header = LocalStrings.lbl_VSL_ADVANCE_QUERY;
            TextBlockTitle.Text = LocalStrings.lbl_VOYAGE_LOOKUP_TABLE;
        }
    }
}
