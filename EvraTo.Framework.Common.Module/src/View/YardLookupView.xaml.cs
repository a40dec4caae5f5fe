/*
 * Sets the yard lookup screen's captions after its XAML loads, giving the search labels, the
 * watermark, the grid headers and the full-text checkbox their text.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using EvraTo.ResourceStrings;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for YardLookupView.xaml
    /// </summary>
    public partial class YardLookupView : UserControl
    {
        public YardLookupView()
        {
            InitializeComponent();

            this.LabelControlCompanyName.DisplayName = LocalStrings.lbl_COMPANY_NAME;
            // The company name search hint reuses the label text.
            this.WatermarkTextBoxSearchCompanyName.WatermarkContent = LocalStrings.lbl_COMPANY_NAME;
            this.GridViewDataColumnCompanyName.Header = LocalStrings.lbl_COMPANY_NAME;
            
            // Company type and country get a label and a column header only; no watermark is set
            // for them here.
            this.LabelControlCompanyType.DisplayName = LocalStrings.lbl_COMPANY_TYPE;
            this.GridViewDataColumnCompanyType.Header = LocalStrings.lbl_COMPANY_TYPE;
            // This caption is a literal, so it stays the same whatever resource language is
            // active.
            this.CheckBoxSearchFullText.Content = "Full text search";

            this.LabelControlCountry.DisplayName = LocalStrings.lbl_COUNTRY;
            this.GridViewDataColumnCompanyCountry.Header = LocalStrings.lbl_COUNTRY;
        }
    }
}
