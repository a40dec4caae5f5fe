/*
 * Adds validation rules requiring a guideline id and a non-blank job description. The description
 * is treated as HTML and counts as blank when converting it to plain text with the Telerik format
 * providers leaves no visible text.
 */
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.FormatProviders.Txt;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class JobDescriptionViewModel : BaseEntityWrapper<JobDescription>
    {
        private void CreateValidation()
        {
            // Each rule returns an empty string for valid and a message otherwise.
            this.AddPropertyValidation(() => this.PgtId,
                        () => string.IsNullOrWhiteSpace(this.PgtId) ? "Guideline cannot be blank." : string.Empty);
            this.AddPropertyValidation(() => this.Description,
                        () => IsJobDescriptionBlank() ? "Job description cannot be blank." : string.Empty);
        }

        private bool IsJobDescriptionBlank()
        {
            if (string.IsNullOrWhiteSpace(Description))
            {
                return true;
            }
            else
            {
                ITextBasedDocumentFormatProvider txtProvider = new TxtFormatProvider();
                HtmlFormatProvider htmlProvider = new HtmlFormatProvider();
                // Importing as HTML and exporting as text strips the markup, so a description such
                // as "<p> </p>" counts as blank even though the raw string is not.
                string plainText=txtProvider.Export(htmlProvider.Import(Description));
                return string.IsNullOrWhiteSpace(plainText);

            }
        }
    }
}
