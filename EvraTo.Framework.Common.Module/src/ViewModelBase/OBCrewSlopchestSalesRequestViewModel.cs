/*
 * Exposes the vessel id, account type and transaction type of a slopchest sales request as
 * bindable properties over the wrapped entity, and saves that entity through the vessel onboard
 * crew data service. Each setter writes to the entity only when the new value differs, and only
 * then calls AddConditionalIsDirty. A change notification is raised on every assignment made while
 * an entity is present. With no entity, the getters return the type's default and the setters do
 * nothing. Saving overrides the base wrapper's ExecuteSave step.
 */
using System.Threading;

using System.Threading.Tasks;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps the <see cref="EvraTo.Contracts.Custom.CrewOnBoard.OBCrewSlopchestSalesRequest"/> type extending it with INotifyPropertyChanged interface.
    /// </summary>
    public class OBCrewSlopchestSalesRequestViewModel : BaseEntityWrapper<OBCrewSlopchestSalesRequest>
    {
        #region Properties

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewSlopchestSalesRequest.
        /// </remarks>
        public string VesId
        {
            get => Entity != null ? Entity.VesId : default;
            set
            {
                if (Entity != null)
                {
                    // Strings are compared by content, ordinally and case-sensitively, so only a
                    // real change reaches the entity and AddConditionalIsDirty.
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }

                    // This is raised even when the value was unchanged, so bound controls re-read
                    // the property after every assignment while an entity exists.
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewSlopchestSalesRequest.
        /// </remarks>
        public EvraTo.DataServices.Shared.Enumerations.Vessel.OBAccountType AccountType
        {
            get => Entity != null ? Entity.AccountType : default;
            set
            {
                if (Entity != null)
                {
                    // The boxed enums compare by value, so assigning the current account type
                    // writes nothing and leaves AddConditionalIsDirty uncalled.
                    if (!object.Equals(Entity.AccountType, value))
                    {
                        Entity.AccountType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountType);
                }
            }
        }

        /// <summary>
        /// The underlying .NET data model class name:
        /// </summary>
        /// <remarks>
        /// EvraTo.Contracts.Custom.CrewOnBoard.OBCrewSlopchestSalesRequest.
        /// </remarks>
        public EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType TransactionType
        {
            get => Entity != null ? Entity.TransactionType : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TransactionType, value))
                    {
                        Entity.TransactionType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TransactionType);
                }
            }
        }

        #endregion Properties

        #region Async Methods
        
        /// <summary>
        /// Forwards the entity, a fixed true argument and the cancellation token to
        /// SaveSlopchestSaleDetails, and returns its UpdateResponse as it is; a failure from the
        /// service surfaces through the awaited task.
        /// </summary>
        protected override async Task<UpdateResponse<OBCrewSlopchestSalesRequest>> ExecuteSave(OBCrewSlopchestSalesRequest entity, CancellationToken token) => await VMService.DataService.VesselOnboardCrewService.SaveSlopchestSaleDetails(entity, true, token);

        #endregion Async Methods
    }
}
