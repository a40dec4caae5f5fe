/*
 * Adds a derived status code and a required-name validation rule to a sales invoice template
 * wrapper: deleted templates read "I", all others "A".
 */
using GalaSoft.MvvmLight;

using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class SalesInvoiceTemplateDataViewModel : BaseEntityWrapper<SalesInvoiceTemplateData>
    {
        public string Status
        {
            get
            {
                if (IsDeleted)
                {
                    return "I";
                }

                return "A";
            }
        }

        /// <summary>
        /// Registers a check keyed by the property name; a null, empty or whitespace-only
        /// VtdTemplateName yields the missing-name message, otherwise null.
        /// </summary>
        private void AddValidationRules()
        {
            ValidationRules.Add(ObservableObject.GetPropertyName(() => this.VtdTemplateName), () =>
            {
                if (string.IsNullOrWhiteSpace(VtdTemplateName))
                {
                    return "Template Name is Missing";
                }
                return null;
            }
           );
        }
    }
}
