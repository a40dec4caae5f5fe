/*
 * Holds the save call, the validation rules, the parent-claim lookup and the wrappers for
 * CreatedOn, Date, IsDeleted and UpdatedOn. The entity constructors run OnInitialised, which calls
 * CreateValidations to register the Name and Date rules. GetClaimInfo stores the fetched claim in
 * Claim, which the Date rule then reads. The base save flow calls ExecuteSave. _claimId is state
 * shared with the ClaimId property in the other part of the class.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using GalaSoft.MvvmLight;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InsuranceClaimActionsViewModel : BaseEntityWrapper<InsuranceClaimActions>
    {

        #region PrivateFields
        /// <summary>
        /// Backing field for ClaimId, changed only through Set so that bindings are notified.
        /// </summary>
        private string _claimId;
        #endregion

        #region Methods

        /// <summary>
        /// Called by the base save flow. The entity and token are passed straight to the service.
        /// </summary>
        protected override async Task<UpdateResponse<InsuranceClaimActions>> ExecuteSave(InsuranceClaimActions entity, System.Threading.CancellationToken token)
        {
            // Awaits the service and hands its response back unchanged for the base flow to act
            // on.
            return await VMService.DataService.VesselServiceCoreAPI.SaveInsuranceClaimAction(entity, false, token);
        }

        /// <summary>
        /// Builds one rule each for Name and Date, keyed by the property lambdas.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => Name, () =>
            {
                // An empty string from a rule means the property is valid.
                var error = string.Empty;
                // IsNullOrEmpty treats null and "" the same, but a name of only spaces such as "
                // " passes with no error.
                if (string.IsNullOrEmpty(Name))
                {
                    error = "Action name cannot be blank";
                }
                return error;
            });
            AddPropertyValidation(() => Date, () =>
            {
                var error = string.Empty;
                if (Date == null)
                {
                    // This text comes from the shared Messages resource, while the other errors
                    // here are literals.
                    error = Messages.DateBlankMessage;
                }
                else if (Date < Claim.OpenDate)
                {
                    // A Date one day before the claim's OpenDate gives this message, but a Date
                    // equal to OpenDate passes because the comparison is a strict less-than.
                    error = "Date cannot be older than the Claim Open date.";
                }
                return error;
            });
        }

        public async Task<InsuranceClaim> GetClaimInfo(string InsuranceClaimId)
        {
            if (InsuranceClaimId != null)
            {
                ReleaseCurrentCancelationToken();

                var token = new System.Threading.CancellationToken();

                // Claim is kept on the view model as well as returned, because the Date rule reads
                // it.
                Claim = await VMService.DataService.VesselServiceCoreAPI.GetInsuranceClaimById(InsuranceClaimId, token);

                // Returns only after the await completes, so Claim is already set when the caller
                // resumes.
                return Claim;
            }
            // A null id leaves Claim as it was and returns null.
            return null;
        }
        #endregion

        #region Properties Wrappers

        public DateTime? CreatedOn
        {
            // Reads null without an entity, so an empty field can be told apart from a real value,
            // unlike the non-nullable Date below.
            get { return Entity == null ? null : Entity.CreatedOn; }
            set
            {
                if (Entity != null)
                {
                    // Two nulls compare equal here, so clearing a value that is already empty adds
                    // no dirty mark.
                    if (!Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedOn);
                }
            }
        }

        public DateTime Date
        {
            // Without an entity, Date reads as DateTime.MinValue and the setter ignores writes.
            get { return Entity == null ? default(DateTime) : Entity.Date; }
            set
            {
                if (Entity != null)
                {
                    // Only a real change marks the entity dirty. The notification is raised either
                    // way.
                    if (!Equals(Entity.Date, value))
                    {
                        Entity.Date = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Date);
                }
            }
        }
        public bool? IsDeleted
        {
            // Has three states: null means either no entity or no value on the entity.
            get { return Entity == null ? null : Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public DateTime? UpdatedOn
        {
            get { return Entity == null ? null : Entity.UpdatedOn; }
            set
            {
                if (Entity != null)
                {
                    // Same rule as CreatedOn: an unchanged or still-null value leaves the dirty
                    // flag alone but still raises the notification.
                    if (!Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }

        #endregion
    }
}
