/*
 * Wraps a purchasing additional-info request entity for binding. Each property reads from the
 * wrapped Entity and writes back to it only while an entity is present, marking the wrapper dirty
 * only when the value actually changes. ExecuteSave sends the same entity through the purchasing
 * data service without asking for a refetch, and turns the reply into an UpdateResponse whose
 * Result is the local instance. A private method registers a rule that rejects blank Notes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Module.Utility;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{  
    /// <summary>
    /// This is the wrapper to wrap Additional Info Request Entity.
    /// </summary>
    public class AdditionalInfoRequestViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Purchasing.AdditionalInfoRequest>
    {
		 /// <summary>
		///  Accounting Company Id.
        /// </summary>
		public System.String AccountingCompanyId
		{
			get
			{
				// Yields null when no entity is wrapped, so bindings see an empty value instead of
				// an exception.
				return Entity?.AccountingCompanyId;
			}
			set
			{
				// With no entity the assignment is dropped and no change notification is raised;
				// the same guard appears in every setter below.
				if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and tolerates a null on either side,
                    // so assigning the current value leaves the dirty state untouched while the
                    // notification below still fires.
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => AccountingCompanyId);
                }
			}
		}

		 /// <summary>
		///  Order number.
        /// </summary>
		public System.String OrderNumber
		{
			get
			{
				return Entity?.OrderNumber;
			}
			set
			{
				if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => OrderNumber);
                }
			}
		}

		 /// <summary>
		///  Is request or not.
        /// </summary>
		public System.Boolean IsRequest
		{
			get
			{
				// The bool property falls back to false when no entity is wrapped.
				return Entity?.IsRequest ?? false;
			}
			set
			{
				if (Entity != null)
                {
                    if (!object.Equals(Entity.IsRequest, value))
                    {
                        Entity.IsRequest = value;
                        AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => IsRequest);
                }
			}
		}

		 /// <summary>
		///  Notes.
        /// </summary>
		public System.String Notes
		{
			get
			{
				return Entity?.Notes;
			}
			set
			{
				if (Entity != null)
                {
                    if (!object.Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => Notes);
                }
			}
		}

        private void CreatevalidationRules()
        {
            // Null, empty or whitespace-only Notes such as "   " produce the message; any other
            // text produces an empty string.
            AddPropertyValidation(() => Notes, () => (string.IsNullOrWhiteSpace(Notes) ? "Message cannot be blank." : string.Empty));
        }

        /// <summary>
        /// Execute save.
        /// </summary>
        /// <param name="entity"> entity.</param>
        /// <param name="token">cancel token object.</param>
        /// <returns>update response object.</returns>
        protected override async Task<UpdateResponse<EvraTo.Contracts.Custom.Purchasing.AdditionalInfoRequest>> ExecuteSave(EvraTo.Contracts.Custom.Purchasing.AdditionalInfoRequest entity, CancellationToken token)
        {
            // RefetchAfterSave is false, so the result below is built from the entity passed in
            // rather than from a server copy.
            var req = new EvraTo.Framework.Common.Model.Purchasing.RequestAdditionalInfoRequest { AdditionalInfoRequest = entity, RefetchAfterSave = false };
            var response = await VMService.DataService.PurchasingDataserviceAPI.RequestAdditionalInfo(req, token);

            if (response != null)
            {
                // Only RecordsAffected is taken from the reply; Result is the same entity instance
                // that was sent.
                return new UpdateResponse<EvraTo.Contracts.Custom.Purchasing.AdditionalInfoRequest>
                {
                    RecordsAffected = response.RecordsAffected,
                    Result = entity
                };
            }
            else
            {
                // A null reply is passed on as a null UpdateResponse, so callers of ExecuteSave
                // must handle null.
                return null;
            }
        }
    }   
}
