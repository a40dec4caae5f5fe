/*
 * Wraps a payroll contract entity for editing. Each bindable property reads from the wrapped
 * Entity and writes changes back to it, calling AddConditionalIsDirty only when the value actually
 * changes and calling RaisePropertyChanged whenever an entity is present. Both constructors run
 * OnInitialised, which seeds ContractStartDate, defaults IsActive for new records and registers
 * the description rule. Setting IsSavePressed later adds the code and start date rules. Editing
 * Description starts an asynchronous duplicate lookup whose answer reaches the description rule
 * through a shared flag, and ExecuteSave trims text fields, sends the entity to the crewing data
 * service and, on success, hands the saved result to SaveAttachmentsAction.
 */
using System.Collections.Generic;
using EvraTo.Contracts.DtoClasses.PayrollContractMainTypes;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Exceptions;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Crew;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PayrollContractMainViewModel : BaseEntityWrapper<PayrollContractMain>
    {
        /// <summary>
        /// Run after a successful save with the saved contract, so the owner can store its
        /// attachments against it.
        /// </summary>
        public Action<object> SaveAttachmentsAction;

        /// <summary>
        /// Held apart from the entity: it is seeded in OnInitialised and checked by the save-time
        /// rule, and nothing in this class copies it back into StartDate.
        /// </summary>
        private DateTime? _contractStartDate;
        /// <summary>
        /// Chooses which rules CreateValidations registers; it is cleared in OnInitialised and
        /// switched through IsSavePressed.
        /// </summary>
        private bool _isSavePressed;
        /// <summary>
        /// Every entity-backed property here follows one pattern. With no Entity the getter returns
        /// the type's default and the setter is ignored without notification. With an Entity, an
        /// unchanged value still calls RaisePropertyChanged but skips AddConditionalIsDirty.
        /// </summary>
        public bool IsCBAvailable
        {
            get { return Entity != null && Entity.IsCBAvailable; }
            set
            {
                if (Entity != null)
                {
                    // The static object.Equals boxes both bools and compares them by value, so
                    // setting true over true does not mark the wrapper dirty.
                    if (!Equals(Entity.IsCBAvailable, value))
                    {
                        Entity.IsCBAvailable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCBAvailable);
                }
            }
        }

        public string ContractId
        {
            get { return Entity != null ? Entity.ContractId : default(string); }
            set
            {
                if (Entity != null)
                {
                    // The string comparison is ordinal and case-sensitive, so changing "ab" to
                    // "AB" counts as a change, and null versus an empty string also differs.
                    if (!Equals(Entity.ContractId, value))
                    {
                        Entity.ContractId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractId);
                }
            }
        }

        public string Description
        {
            get { return Entity != null ? Entity.Description : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                        // Runs only when the text really changed, so setting the same description
                        // again does not start another duplicate lookup.
                        OnDescriptionChanged();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public DateTime? EndDate
        {
            get { return Entity == null ? null : Entity.EndDate; }
            set
            {
                if (Entity != null)
                {
                    // Nullable comparison: null to null is unchanged, while null to a date is a
                    // change.
                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        public bool IsActive
        {
            get { return Entity != null && Entity.IsActive; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        public DateTime StartDate
        {
            // Without an entity this returns DateTime.MinValue rather than null, unlike EndDate.
            get { return Entity == null ? default(DateTime) : Entity.StartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public string TypeCode
        {
            get { return Entity != null ? Entity.TypeCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TypeCode, value))
                    {
                        Entity.TypeCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TypeCode);
                }
            }
        }

        public string VesselWageGroupId
        {
            get { return Entity != null ? Entity.VesselWageGroupId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselWageGroupId, value))
                    {
                        Entity.VesselWageGroupId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselWageGroupId);
                }
            }
        }

        public string WageAgreementTypeId
        {
            get { return Entity != null ? Entity.WageAgreementTypeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WageAgreementTypeId, value))
                    {
                        Entity.WageAgreementTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WageAgreementTypeId);
                }
            }
        }

        /// <summary>
        /// Is exists flag for Contract description
        /// </summary>
        private bool _contractDescriptionAlreadyExists = false;

        /// <summary>
        /// Force suppress description changed notification
        /// </summary>
        private bool _suppressDescriptionChangedNotification = false;

        /// <summary>
        /// Extended constructor, with source entity as 
        /// Dependency injection for instance
        /// </summary>
        public PayrollContractMainViewModel(PayrollContractMain entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }


        /// <summary>
        /// Default constructor for simple instantiation
        /// </summary>
        public PayrollContractMainViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PayrollContractMain(), context, true, isStartMarkingDirty, true)
        {
            // Differs from the other constructor only in wrapping a freshly created entity and in
            // the third base argument.
            OnInitialised();
        }

        private void OnInitialised()
        {
            _suppressDescriptionChangedNotification = false;
            _isSavePressed = false;
            // A new contract starts at today's date. An existing one copies its stored StartDate
            // once, and later edits to StartDate are not reflected here.
            ContractStartDate = IsNew ? DateTime.Today : StartDate;

            // Set IsActive as true by default for New scenario
            if (IsNew)
            {
                // Goes through the property setter, so it calls AddConditionalIsDirty before
                // SetStartMarkDirty runs below.
                IsActive = true;
            }

            // _isSavePressed was just cleared, so this registers only the description rule.
            CreateValidations();

            SetStartMarkDirty();
        }

        /// <summary>
        /// Check Contract description is existing if description is valid
        /// </summary>
        private void OnDescriptionChanged()
        {
            if (Entity != null && !_suppressDescriptionChangedNotification)
            {
                // Only check exists if force suppress is false
                SetContractDescriptionExistsFlag();
            }
        }

        public bool Equals(PayrollContractMainViewModel vm)
        {
            // Identity is ContractId alone, so two view models with a null ContractId count as
            // equal; vm must not be null because its property is read directly.
            return Equals(vm.ContractId, ContractId);
        }

        protected override async Task<UpdateResponse<PayrollContractMain>> ExecuteSave(PayrollContractMain entity, System.Threading.CancellationToken token)
        {
            if (entity != null)
            {
                // Set only around the trim, so later description edits are still checked for
                // duplicates.
                _suppressDescriptionChangedNotification = true;
                // Whitespace-only values become null and other values lose their outer spaces, so
                // "  " gives null and " C12 " gives "C12". This rewrites the passed entity before
                // it is sent.
                entity.Description = !string.IsNullOrWhiteSpace(entity.Description) ? entity.Description.Trim() : default(string);
                entity.TypeCode = !string.IsNullOrWhiteSpace(entity.TypeCode) ? entity.TypeCode.Trim() : default(string);
                _suppressDescriptionChangedNotification = false;
            }

            var response = await VMService.DataService.CrewingDataserviceAPI.SavePayrollContractDetails(entity, token);
            // A null response and a failed operation are handled alike: both end in the null
            // return below.
            if (response != null && response.OperationSuccess)
            {
                // Reset IsDirty flag
                NavigationContext.ClearIsDirty();

                // Copying the delegate first means a reassignment to null between the check and
                // the call cannot cause a NullReferenceException.
                var saveAttachAct = SaveAttachmentsAction;
                if (saveAttachAct != null)
                {
                    // The callback receives the service's result, while the returned response
                    // carries the local trimmed entity.
                    saveAttachAct(response.Result);
                }
                return new UpdateResponse<PayrollContractMain>() { Result = entity };
            }
            // On this path neither ClearIsDirty nor the attachment callback runs.
            return null;
        }

        /// <summary>
        /// Create validations
        /// </summary>
        private void CreateValidations()
        {
            // This branch runs only once IsSavePressed has turned true; the description rule added
            // at initialisation is not touched here.
            if (_isSavePressed)
            {
                AddPropertyValidation(() => TypeCode, () =>
                {
                    // Each rule returns an empty string when it passes and its message otherwise.
                    string msg = string.Empty;
                    if (string.IsNullOrWhiteSpace(TypeCode))
                    {
                        msg = "Contract Code cannot be empty";
                    }
                    return msg;
                });

                // Checks the separate ContractStartDate field, not the entity's StartDate.
                AddPropertyValidation(() => ContractStartDate, () =>
                {
                    string msg = string.Empty;
                    if (!ContractStartDate.HasValue)
                    {
                        msg = "Start Date cannot be empty";
                    }
                    return msg;
                });
            }
            else
            {
                AddPropertyValidation(() => Description, () =>
                {
                    string msg = string.Empty;
                    // The empty check wins over the duplicate flag, so a stale flag left after
                    // clearing the text is not shown.
                    if (string.IsNullOrWhiteSpace(Description))
                    {
                        msg = "Description cannot be empty";
                    }
                    else
                    {
                        if (_contractDescriptionAlreadyExists)
                        {
                            // The flag is written by SetContractDescriptionExistsFlag, so this
                            // message appears only after that lookup has returned and called
                            // Validate.
                            msg = EnumsHelper.GetErrorMessageFromValue(BusinessExceptionDetail.DescriptionAlreadyExists);
                        }
                    }

                    return msg;
                });
            }
        }

        /// <summary>
        /// This is async void, so callers cannot await it. A blank description sends no request and
        /// leaves the previous flag unchanged.
        /// </summary>
        private async void SetContractDescriptionExistsFlag()
        {
            if (Entity != null && !string.IsNullOrWhiteSpace(Entity.Description))
            {
                // The trimmed text is both the query and the key used to recognise a stale reply.
                var requestedDescription = Entity.Description.Trim();
                try
                {
                    // Each call takes a token from CreateCurrentCancelationToken, and any
                    // exception from the call lands in the catch below.
                    var res = await VMService.DataService.CrewingDataserviceAPI.CheckContractDescriptionExists(new CheckContractDescriptionExistsRequest()
                    {
                        ContractDescription = requestedDescription,
                        ContractId = Entity.ContractId
                    }, CreateCurrentCancelationToken());

                    // A reply for text that has since changed is ignored.
                    if (Entity == null || Entity.Description == null || Entity.Description.Trim() != requestedDescription)
                    {
                        // For example, typing "Deck" and then "Deck A" fires two lookups; if the
                        // "Deck" reply arrives last, its text no longer matches and it is dropped
                        // here.
                        return;
                    }

                    _contractDescriptionAlreadyExists = res;
                    // Re-runs the rules so the description message appears or clears according to
                    // the new flag.
                    Validate();
                }
                catch (Exception)
                {
                    // The lookup is best effort; the previous answer stays in place.
                }
            }
        }

        public DateTime? ContractStartDate
        {
            get { return _contractStartDate; }
            set
            {
                // There is no equality check and no dirty marking: every assignment notifies, and
                // the entity is not written.
                _contractStartDate = value;
                RaisePropertyChanged(() => ContractStartDate);
            }
        }

        /// <summary>
        /// Set when the user saves; from then on the save-time rules are registered as well.
        /// </summary>
        public bool IsSavePressed
        {
            get { return _isSavePressed; }
            set
            {
                // The rules are added only on a false-to-true change reported by Set, so repeated
                // true assignments do not register them twice, and setting false adds nothing.
                if (Set(() => IsSavePressed, ref _isSavePressed, value) && value)
                {
                    CreateValidations();
                }
            }
        }

        /// <summary>
        /// Replaces the contract's lines with the given list and marks the wrapper dirty when it changed.
        /// </summary>
        public void UpdateContractLines(List<PayrollContractLine> contractLines)
        {
            // List<T> does not override Equals, so this is a reference check. A new list holding
            // the same items still replaces the old one and marks dirty, while the same instance
            // is ignored; no property notification is raised either way.
            if (Entity != null && !Object.Equals(Entity.PayrollContractLines, contractLines))
            {
                Entity.PayrollContractLines = contractLines;
                AddConditionalIsDirty();
            }
        }

        /// <summary>
        /// Chains to the two-argument constructor with isStartMarkingDirty set to true.
        /// </summary>
        public PayrollContractMainViewModel(INavigationContext context)
            : this(context, true)
        {
        }
    }
}
