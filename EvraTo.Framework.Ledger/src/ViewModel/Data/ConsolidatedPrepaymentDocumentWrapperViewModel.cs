using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    /// <summary>
    /// Class reprsents the methods and members of <see cref="EvraTo.Framework.Ledger.ViewModel.Data.ConsolidatedPrepaymentDocumentWrapperViewModel"/>
    /// </summary>
    public class ConsolidatedPrepaymentDocumentWrapperViewModel : ConsolidatedPrepaymentLineDetailResponseViewModel
    {
        /// <summary>
        /// File Uploaded Indicator
        /// </summary>
        public string IsDocumentAvailable
        {
            get 
            {
                // Without an entity the result is null, while an entity with no document gives an
                // empty string, so the two cases stay distinct.
                if (Entity != null)
                {
                    if (!string.IsNullOrEmpty(this.Entity.DocumentIdentifier))
                    {
                        // "Y" marks that a document identifier is present on the line.
                        return "Y";
                    }
                    else
                    {
                        return "";
                    }
                }
                return default(string);
            }
           
        }

        /// <summary>
        /// Consolidated Prepayment Document Wrapper View Model Constructor
        /// </summary>
        /// <param name="navigationContext">navigation context</param>
        /// <param name="entity">Entity</param>
        public ConsolidatedPrepaymentDocumentWrapperViewModel(INavigationContext navigationContext, ConsolidatedPrepaymentLineDetailResponse entity) : base(entity, navigationContext)
        {
            // Raised once at construction because the flag depends on the entity, which this class
            // never reassigns.
            this.RaisePropertyChanged(() => IsDocumentAvailable);
        }

        /// <summary>
        /// Consolidated Prepayment Document Wrapper View Model Constructor
        /// </summary>
        public ConsolidatedPrepaymentDocumentWrapperViewModel()
        {
        }
    }
}
