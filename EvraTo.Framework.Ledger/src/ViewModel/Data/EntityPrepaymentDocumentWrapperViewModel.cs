/*
 * Wraps an entity prepayment line detail and hides the base IsDocumentAvailable with a string flag
 * derived from the entity's DocumentIdentifier.
 */
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Services;
using EntityPrepaymentLineDetailResponse = EvraTo.Contracts.Custom.Accounts.EntityPrepaymentLineDetailResponse;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class EntityPrepaymentDocumentWrapperViewModel : EntityPrepaymentLineDetailResponseViewModel
    {
        /// <summary>
        /// Because this uses new rather than override, code that reads the property through the
        /// base type still gets the base version. The getter returns "Y" for a non-empty
        /// identifier, "" for a null or empty one, and null when Entity itself is null.
        /// </summary>
        public new string IsDocumentAvailable
        {
            get
            {
                if (Entity != null)
                {
                    if (!string.IsNullOrEmpty(Entity.DocumentIdentifier))
                    {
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
        public EntityPrepaymentDocumentWrapperViewModel(INavigationContext navigationContext, EntityPrepaymentLineDetailResponse entity) : base(entity, navigationContext)
        {
            // Raises a change notification so that bindings re-read the flag for the entity just
            // passed in.
            RaisePropertyChanged(() => IsDocumentAvailable);
        }
        /// <summary>
        /// When this constructor is used and Entity is null, IsDocumentAvailable returns null.
        /// </summary>
        public EntityPrepaymentDocumentWrapperViewModel()
        {
        }
    }
}
