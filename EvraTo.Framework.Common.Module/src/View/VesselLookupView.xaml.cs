/*
 * Sets the vessel lookup screen's captions from resource strings after the XAML loads, so labels,
 * search hints, grid headers, the search group and the title follow the resource language.
 */
using System.Windows.Controls;
using EvraTo.ResourceStrings;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for VesselLookupView.xaml
    /// </summary>
    public partial class VesselLookupView : UserControl
    {
        public VesselLookupView()
        {
            // The named elements stay null until this call builds the XAML tree, so every
            // assignment below has to come after it.
            InitializeComponent();

            this.LabelControlCoyId.DisplayName = Framework.ResourceStrings.lbl_VOYAGE_ACCOUNTING_COMPANY_ID;
            this.WatermarkTextBoxAccountingCompanyId.WatermarkContent = Framework.ResourceStrings.lbl_VOYAGE_ACCOUNTING_COMPANY_ID;
            this.GridViewDataColumnAccountingCompanyId.Header = Framework.ResourceStrings.lbl_VOYAGE_ACCOUNTING_COMPANY_ID;

            this.LabelControlVesselName.DisplayName = EvraTo.ResourceStrings.LocalStrings.lbl_VESSEL_NAME;
            // The vessel name search hint comes from a different string than the label and the
            // column header on either side of it.
            this.WatermarkTextBoxVesselName.WatermarkContent = EvraTo.ResourceStrings.LocalStrings.lbl_VSL_COY_NAME;
            this.GridViewDataColumnVesselName.Header = EvraTo.ResourceStrings.LocalStrings.lbl_VESSEL_NAME;

            this.GroupBoxSearchVessel.Header = LocalStrings.lbl_VSL_ADVANCE_QUERY;
            this.TextBlockTitle.Text = LocalStrings.lbl_VOYAGE_LOOKUP_TABLE;
        }
    }
}
