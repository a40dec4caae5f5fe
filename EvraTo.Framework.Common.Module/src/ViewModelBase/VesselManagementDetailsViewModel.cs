/*
 * Wraps a VesselManagementDetails entity so a screen can edit it. Most properties pass straight
 * through to the entity: they mark the wrapper dirty and raise change notifications, and the date
 * setters also run private hooks that call externally assigned Action callbacks and recompute the
 * start/end document flags. Each constructor ends in OnInitialised, which snapshots the management
 * dates, builds the management-company child, registers the validation rules, builds the company
 * lookups and starts a background fetch of parent companies. Security-key permissions decide
 * whether generated-company data can be edited. ExecuteSave attaches the company detail only while
 * IsGenerateCompany is on, and Cleanup releases the children and callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Common;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselManagementDetailsViewModel : BaseEntityWrapper<VesselManagementDetails>
    {
        #region Properties

        /// <summary>
        /// Callbacks that outside code assigns. The matching private On...Changed hook invokes each
        /// one, and only after the entity value has really changed. Cleanup sets them all to null
        /// so this object holds no external delegates afterwards.
        /// </summary>
        public Action OnManagementEndDateChangedAction;

        public Action OnManagementStartDateChangedAction;
        /// <summary>
        /// Invoked through OnManagementOfficeTypeIdChanged when the ManagementOfficeTypeId setter
        /// stores a different value.
        /// </summary>
        public Action OnManagementOfficeTypeIdChangedAction;

        /// <summary>
        /// Invoked when EstimatedStartDate changes; the property name and the callback name differ.
        /// </summary>
        public Action OnEstimatedManagementStartDateChangedAction;

        /// <summary>
        /// Invoked when EstimatedEndDate changes.
        /// </summary>
        public Action OnEstimatedManagementEndDateChangedAction;

        /// <summary>
        /// Invoked when ProcurementStartDate changes.
        /// </summary>
        public Action OnProcurementStartDateChangedAction;

        /// <summary>
        /// Invoked when ProcurementEndDate changes.
        /// </summary>
        public Action OnProcurementEndDateChangedAction;
        /// <summary>
        /// The management dates as they were when OnInitialised ran. IsStartDateUpdated and
        /// IsEndDateUpdated compare against these, and nothing in this class refreshes them after
        /// construction.
        /// </summary>
        private DateTime? _previousManagementStartDate;
        private DateTime? _previousManagementEndDate;
        /// <summary>
        /// Threshold for the document flags, read from the global settings at the end of
        /// OnInitialised. If the settings are not available it keeps default(DateTime), so every
        /// non-null date compares as on or after it.
        /// </summary>
        private DateTime _validationDate;
        /// <summary>
        /// Set once in OnInitialised from CoyId. ValidateAuthorisationOfficeLimit checks the office
        /// limit only while this is true.
        /// </summary>
        private bool _isOfficeLimitMandatory;

        private bool _isInvoiceTypeEnabled;

        /// <summary>
        /// True only while the body of OnInitialised runs.
        /// </summary>
        private bool _isInitialised;

        /// <summary>
        /// Copied from FundingRequired in OnInitialised only, so later edits to FundingRequired do
        /// not change it here.
        /// </summary>
        private bool _fundingAvailable;
        /// <summary>
        /// The chosen management type. OnVesselManagementTypeChanged reads its flags to derive
        /// GeneratingCompanyDetailsApplicable, the mandatory flags and the generate-company
        /// permissions.
        /// </summary>
        private VesselManagementTypeViewModel _selectedManagementOfficeType;
        private CompanySearchResponseViewModel _groupEffectiveClientDetail;
        private CompanyLookupControlViewModel _ownerLookup;
        private CompanyLookupControlViewModel _beneficiaryOwnerLookup;
        private CompanyLookupControlViewModel _registeredOwnerLookup;
        private CompanyLookupControlViewModel _shipManagmentContactCompanyLookup;
        /// <summary>
        /// When true, ExecuteSave sends ManagementCompanyDetail's entity as the management company,
        /// and IsDetailstabValid also requires that child to be valid.
        /// </summary>
        private bool _isGenerateCompany;
        private bool _canUpdateCompanyDetails;
        /// <summary>
        /// OnIsGenerateCompanyChanged and OnVesselManagementTypeChanged write this field directly
        /// instead of using the setter, so each raises the CanEditAuxCode notification itself
        /// afterwards.
        /// </summary>
        private bool _canEditAuxCode;
        private bool _canChangeGenerateCompany;
        private bool _generatingCompanyDetailsApplicable;
        /// <summary>
        /// OnInitialised always creates this child, either wrapping an existing ManagementCompany
        /// or as an empty detail. Several methods read it without a null check.
        /// </summary>
        private VesselManagementCompanyDetailViewModel _managementCompanyDetail;
        private CompanyLookupControlViewModel _effectiveGroupClientLookup;
        /// <summary>
        /// GetParentCompanyById replaces this collection with the companies the service returns, or
        /// with an empty collection.
        /// </summary>
        private SpecialisedObservableCollection<CompanySearchResponseViewModel> _groupEffectiveClients;
        private CompanySearchResponseViewModel _selectedGroupEffectiveClientDetail;
        /// <summary>
        /// Written directly by GetParentCompanyById. SetEffectiveGroupClient uses it to decide
        /// whether to match a selection, and the group-client validation uses it to decide whether
        /// a selection is required.
        /// </summary>
        private bool _hasEffectiveGroupClients;
        /// <summary>
        /// Set by OnManagementStartDateChanged when the new start date is on or after
        /// _validationDate.
        /// </summary>
        private bool _showStartDateDocs;
        /// <summary>
        /// Set by OnManagementEndDateChanged in the same way, using the end date.
        /// </summary>
        private bool _showEndDateDocs;
        /// <summary>
        /// Derived in OnVesselManagementTypeChanged; ValidateVesselOwner reads it.
        /// </summary>
        private bool _isclientMandatory;
        private bool _isTechOffMandatory;
        private bool _isTechFleetMandatory;

        #region Binding Store

        #region Management Start Date

        /// <summary>
        ///     Gets or sets the <see cref="VesselManagementDetails.ManagementStartDate"/> value.
        /// </summary>
        public DateTime? ManagementStartDate
        {
            get => Entity?.ManagementStartDate;
            set
            {
                // With no Entity this setter does nothing at all, not even raise a notification.
                // Every pass-through property below behaves the same way.
                if (Entity is not null)
                {
                    // An equal value skips the dirty mark and the hook, but the notification below
                    // is still raised, so bindings refresh even when the same date is entered
                    // again.
                    if (!Equals(Entity.ManagementStartDate, value))
                    {
                        Entity.ManagementStartDate = value;
                        AddConditionalIsDirty();
                        // The hook runs after the entity has been updated, so callbacks and the
                        // document-flag check see the new date.
                        OnManagementStartDateChanged();
                    }

                    RaisePropertyChanged(() => ManagementStartDate);
                }
            }
        }

        #endregion

        #region Management End Date

        /// <summary>
        ///     Gets or sets the <see cref="VesselManagementDetails.ManagementEndDate"/> value.
        /// </summary>
        public DateTime? ManagementEndDate
        {
            get => Entity?.ManagementEndDate;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.ManagementEndDate, value))
                    {
                        Entity.ManagementEndDate = value;
                        AddConditionalIsDirty();
                        // The hook invokes the end-date callback and then recomputes
                        // ShowEndDateDocs against _validationDate.
                        OnManagementEndDateChanged();
                    }

                    RaisePropertyChanged(() => ManagementEndDate);
                }
            }
        }

        #endregion

        #region Authorisation Vessel Limit

        /// <summary>
        ///     Gets or sets the <see cref="VesselManagementDetails.AuthorisationVesselLimit"/> value.
        /// </summary>
        public decimal? AuthorisationVesselLimit
        {
            get => Entity?.AuthorisationVesselLimit;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.AuthorisationVesselLimit, value))
                    {
                        // No hook here. The vessel limit only feeds the level 1 rule in
                        // CreateValidations, where a null value counts as zero.
                        Entity.AuthorisationVesselLimit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AuthorisationVesselLimit);
                }
            }
        }

        #endregion

        #region Authorisation Office Limit

        /// <summary>
        ///     Gets or sets the <see cref="VesselManagementDetails.AuthorisationOfficeLimit"/> value.
        /// </summary>
        public decimal? AuthorisationOfficeLimit
        {
            get => Entity?.AuthorisationOfficeLimit;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.AuthorisationOfficeLimit, value))
                    {
                        // Checked by ValidateAuthorisationOfficeLimit while the office limit is
                        // mandatory. It is also the second input to the level 1 maximum.
                        Entity.AuthorisationOfficeLimit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AuthorisationOfficeLimit);
                }
            }
        }

        #endregion

        #region Authorisation Limit Level 1

        /// <summary>
        ///     Gets or sets the <see cref="VesselManagementDetails.AuthorisationLimitLevel1"/> value.
        /// </summary>
        public decimal? AuthorisationLimitLevel1
        {
            get => Entity?.AuthorisationLimitLevel1;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.AuthorisationLimitLevel1, value))
                    {
                        // The level 1 rule compares this with the larger of the vessel and office
                        // limits, and reports a blank level 1 when level 2 is set.
                        Entity.AuthorisationLimitLevel1 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AuthorisationLimitLevel1);
                }
            }
        }

        #endregion

        #region Authorisation Limit Level 2

        /// <summary>
        ///     Gets or sets the <see cref="VesselManagementDetails.AuthorisationLimitLevel2"/> value.
        /// </summary>
        public decimal? AuthorisationLimitLevel2
        {
            get => Entity?.AuthorisationLimitLevel2;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.AuthorisationLimitLevel2, value))
                    {
                        // The level 2 rule requires this to be above level 1 and to be present
                        // when level 3 is set.
                        Entity.AuthorisationLimitLevel2 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AuthorisationLimitLevel2);
                }
            }
        }

        #endregion

        #region Authorisation Limit Level 3

        /// <summary>
        ///     Gets or sets the <see cref="VesselManagementDetails.AuthorisationLimitLevel3"/> value.
        /// </summary>
        public decimal? AuthorisationLimitLevel3
        {
            get => Entity?.AuthorisationLimitLevel3;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.AuthorisationLimitLevel3, value))
                    {
                        // The level 3 rule only requires this to be above level 2 when level 2 is
                        // present.
                        Entity.AuthorisationLimitLevel3 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AuthorisationLimitLevel3);
                }
            }
        }

        #endregion

        #region Client Authorisation Limit

        /// <summary>
        ///     Gets or sets the <see cref="VesselManagementDetails.ClientAuthorisationLimit"/> value.
        /// </summary>
        public decimal? ClientAuthorisationLimit
        {
            get => Entity?.ClientAuthorisationLimit;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.ClientAuthorisationLimit, value))
                    {
                        // No validation rule is registered for this limit.
                        Entity.ClientAuthorisationLimit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ClientAuthorisationLimit);
                }
            }
        }

        #endregion

        #region Procurement Start Date

        /// <summary>
        ///     Gets or sets the <see cref="VesselManagementDetails.ProcurementStartDate"/> value.
        /// </summary>
        public DateTime? ProcurementStartDate
        {
            get => Entity?.ProcurementStartDate;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.ProcurementStartDate, value))
                    {
                        Entity.ProcurementStartDate = value;
                        AddConditionalIsDirty();
                        // Runs the procurement-start callback; no validation rule is tied to this
                        // date.
                        OnProcurementStartDateChanged();
                    }

                    RaisePropertyChanged(() => ProcurementStartDate);
                }
            }
        }

        #endregion

        #region Procurement End Date

        /// <summary>
        ///     Gets or sets the <see cref="VesselManagementDetails.ProcurementEndDate"/> value.
        /// </summary>
        public DateTime? ProcurementEndDate
        {
            get => Entity?.ProcurementEndDate;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.ProcurementEndDate, value))
                    {
                        Entity.ProcurementEndDate = value;
                        AddConditionalIsDirty();
                        // The procurement end date is checked against AccountEndDate, but only for
                        // records that already have a VesselManagementId.
                        OnProcurementEndDateChanged();
                    }

                    RaisePropertyChanged(() => ProcurementEndDate);
                }
            }
        }

        #endregion

        #region Estimated Start Date

        /// <summary>
        ///     Gets or sets the <see cref="VesselManagementDetails.EstimatedStartDate"/> value.
        /// </summary>
        public DateTime? EstimatedStartDate
        {
            get => Entity?.EstimatedStartDate;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.EstimatedStartDate, value))
                    {
                        Entity.EstimatedStartDate = value;
                        AddConditionalIsDirty();
                        // Either this or ManagementStartDate must be set for Validate and
                        // IsDetailstabValid to pass.
                        OnEstimatedStartDateChanged();
                    }

                    RaisePropertyChanged(() => EstimatedStartDate);
                }
            }
        }

        #endregion

        #region EstimatedEndDate

        /// <summary>
        ///     Gets or sets the <see cref="VesselManagementDetails.EstimatedEndDate"/> value.
        /// </summary>
        public DateTime? EstimatedEndDate
        {
            get => Entity?.EstimatedEndDate;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.EstimatedEndDate, value))
                    {
                        Entity.EstimatedEndDate = value;
                        AddConditionalIsDirty();
                        OnEstimatedEndDateChanged();
                    }

                    RaisePropertyChanged(() => EstimatedEndDate);
                }
            }
        }

        #endregion

        #region Account End Date

        /// <summary>
        ///     Gets or sets the <see cref="VesselManagementDetails.AccountEndDate"/> value.
        /// </summary>
        public DateTime? AccountEndDate
        {
            get => Entity?.AccountEndDate;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.AccountEndDate, value))
                    {
                        // No rule of its own. ValidateProcurementEndDate uses it as the upper
                        // bound for the procurement end date.
                        Entity.AccountEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountEndDate);
                }
            }
        }

        #endregion

        #region FundingRequired

        /// <summary>
        ///     Gets or sets the <see cref="VesselManagementDetails.FundingRequired"/> value.
        /// </summary>
        public bool? FundingRequired
        {
            get => Entity?.FundingRequired;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.FundingRequired, value))
                    {
                        // FundingAvailable is not recalculated here; it is derived from this value
                        // only once, in OnInitialised.
                        Entity.FundingRequired = value;
                        AddConditionalIsDirty();
                    }


                    RaisePropertyChanged(() => FundingRequired);
                }
            }
        }

        #endregion

        #region AuthorisationFreightLimit

        /// <summary>
        ///     Gets or sets the <see cref="VesselManagementDetails.AuthorisationFreightLimit"/> value.
        /// </summary>
        public decimal? AuthorisationFreightLimit
        {
            get => Entity?.AuthorisationFreightLimit;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.AuthorisationFreightLimit, value))
                    {
                        // No validation rule is registered for the freight limit.
                        Entity.AuthorisationFreightLimit = value;
                        AddConditionalIsDirty();
                    }


                    RaisePropertyChanged(() => AuthorisationFreightLimit);
                }
            }
        }

        #endregion
        #endregion
        #endregion

        /// <summary>
        /// Shared initialisation for every constructor. The order matters: the company detail must
        /// exist before IsGenerateCompany is set and before validations read it; the lookups are
        /// built after the rules; permission-based flags are computed last.
        /// </summary>
        private void OnInitialised()
        {
            _isInitialised = true;
            // Example: CoyId "A1" gives true, while null, whitespace or exactly "0000" give false,
            // which switches off the office-limit check.
            IsOfficeLimitMandatory = !string.IsNullOrWhiteSpace(CoyId) && CoyId != "0000";
            // A null FundingRequired counts as false.
            FundingAvailable = FundingRequired.HasValue ? FundingRequired.Value : false;
            // Snapshots for IsStartDateUpdated and IsEndDateUpdated, taken before any edit can
            // happen.
            _previousManagementStartDate = ManagementStartDate;
            _previousManagementEndDate = ManagementEndDate;

            // An existing management company is wrapped first. Setting IsGenerateCompany to true
            // then flips the field from false and runs OnIsGenerateCompanyChanged, which needs the
            // detail to be present. After that, switching generation off is disabled.
            if (ManagementCompany is not null)
            {
                ManagementCompanyDetail = new VesselManagementCompanyDetailViewModel(ManagementCompany,
                    NavigationContext, false);
                IsGenerateCompany = true;
                CanChangeGenerateCompany = false;
            }
            else
            {
                // Without a saved company an empty detail is still created, so
                // ManagementCompanyDetail is never null after initialisation.
                ManagementCompanyDetail = new VesselManagementCompanyDetailViewModel(NavigationContext);
            }

            CreateValidations();
            // Each lookup is seeded with the entity's current company, so the lookups must be
            // built after the entity is in place.
            BindLookup();
            if (GroupEffectiveClient is not null)
            {
                // Wraps the saved group client for display. This is separate from
                // SelectedGroupEffectiveClientDetail, which is matched later from the fetched
                // list.
                GroupEffectiveClientDetail = new CompanySearchResponseViewModel(GroupEffectiveClient, NavigationContext);
            }

            if (VesselOwner is not null && !string.IsNullOrWhiteSpace(VesselOwner.CompanyId))
            {
                // The task is discarded, so initialisation carries on before the fetch finishes.
                // When the fetch completes it fills GroupEffectiveClients and reselects
                // GroupEffectiveClient by CompanyId.
                var _ = GetParentCompanyById(VesselOwner.CompanyId);
            }
            _isInitialised = false;

            // Computed after the lookups and the company detail exist, because both methods read
            // VesselOwner, CompanyId and the generate flags.
            UpdateEnabilities();
            UpdateInvoiceTypeSelection();
            // Read last, so this method does not compute ShowStartDateDocs or ShowEndDateDocs.
            // Those flags only change when a date setter later stores a different value.
            if (VMService.ModuleService != null
                && VMService.ModuleService.GlobalSettings != null)
                _validationDate = VMService.ModuleService.GlobalSettings.VesselManagementDate;
        }
        /// <summary>
        /// Forwards to the outside callback and does nothing else.
        /// </summary>
        private void OnManagementOfficeTypeIdChanged()
        {
            OnManagementOfficeTypeIdChangedAction?.Invoke();
        }
        private void OnManagementStartDateChanged()
        {
            OnManagementStartDateChangedAction?.Invoke();
            // The callback runs before the flag is updated. A start date equal to _validationDate
            // counts as on or after it, and a null date compares false, so clearing the date hides
            // the documents.
            ShowStartDateDocs = ManagementStartDate >= _validationDate;
        }

        private void OnManagementEndDateChanged()
        {
            OnManagementEndDateChangedAction?.Invoke();
            // The same rule as the start date, applied to the end date: null gives false, and a
            // date equal to the threshold gives true.
            ShowEndDateDocs = ManagementEndDate >= _validationDate;
        }

        /// <summary>
        /// Forwards to the procurement-start callback.
        /// </summary>
        private void OnProcurementStartDateChanged()
        {
            OnProcurementStartDateChangedAction?.Invoke();
        }
        /// <summary>
        /// Forwards to the procurement-end callback.
        /// </summary>
        private void OnProcurementEndDateChanged()
        {
            OnProcurementEndDateChangedAction?.Invoke();
        }

        /// <summary>
        /// Bridges EstimatedStartDate to the callback named for the estimated management start.
        /// </summary>
        private void OnEstimatedStartDateChanged()
        {
            OnEstimatedManagementStartDateChangedAction?.Invoke();
        }
        /// <summary>
        /// Bridges EstimatedEndDate to the callback named for the estimated management end.
        /// </summary>
        private void OnEstimatedEndDateChanged()
        {
            OnEstimatedManagementEndDateChangedAction?.Invoke();
        }
        /// <summary>
        /// Changes the entity it is given before the service call. With generation off,
        /// ManagementCompany is sent as null even if the entity held one, so switching generation
        /// off drops the company from the saved data.
        /// </summary>
        protected override async Task<UpdateResponse<VesselManagementDetails>> ExecuteSave(
            VesselManagementDetails entity, CancellationToken token)
        {
            entity.ManagementCompany = IsGenerateCompany && ManagementCompanyDetail is not null
                ? ManagementCompanyDetail.Entity
                : null;
            return await VMService.DataService.VesselServiceCoreAPI.SaveVesselManagementDetails(entity, true, token);
        }

        /// <summary>
        /// Calling this has a side effect: each call shows an error alert when both start dates are
        /// missing, even if other checks fail too.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;

            if (!ManagementStartDate.HasValue && !EstimatedStartDate.HasValue)
            {
                isValid = false;
                VMService.DialogService.AlertOnUI(MessageType.Error,
                    "Either Management start date or Est. Management start date is mandatory.");
            }

            // Short-circuits from left to right. If base.Validate fails, the company detail's
            // Validate is not called; a null detail counts as valid.
            return base.Validate()
                   && (ManagementCompanyDetail == null || ManagementCompanyDetail.Validate())
                   && isValid;
        }

        /// <summary>
        /// The invoice type can be edited only when a vessel owner exists and the user holds the
        /// Vessel security key checked here; without an owner the security key is not looked up.
        /// </summary>
        private void UpdateInvoiceTypeSelection()
        {
            IsInvoiceTypeEnabled = VesselOwner is not null &&
                                   VMService.ModuleService.GetSecurityKey("Vessel",
                                            "980E4518-4355-4CF6-AEEB-2B8DCC556131")
                                        .Permission;
            // The value is cleared through the property setter, so clearing a value that was set
            // marks the wrapper dirty.
            if (VesselOwner is null || string.IsNullOrWhiteSpace(VesselOwner.CompanyId))
            {
                VlkIdInvoiceType = null;
            }
        }

        /// <summary>
        /// Compares with the snapshot from OnInitialised. A null date that becomes set counts as
        /// updated, and so does a changed date. A date that is cleared counts as not updated, and
        /// so does one left null.
        /// </summary>
        public bool IsStartDateUpdated()
        {
            if (!_previousManagementStartDate.HasValue && ManagementStartDate.HasValue)
                return true;
            return _previousManagementStartDate.HasValue && ManagementStartDate.HasValue &&
                   _previousManagementStartDate.Value != ManagementStartDate.Value;
        }

        public bool IsEndDateUpdated()
        {
            // Same rule as IsStartDateUpdated, applied to the end date; clearing an existing end
            // date returns false.
            if (!_previousManagementEndDate.HasValue && ManagementEndDate.HasValue) return true;
            return _previousManagementEndDate.HasValue && ManagementEndDate.HasValue &&
                   _previousManagementEndDate.Value != ManagementEndDate.Value;
        }

        /// <summary>
        ///     Invalidates the generated company characteristics if false.
        /// </summary>
        private void OnIsGenerateCompanyChanged()
        {
            // Switching generation off clears company data only when the selected management type
            // allows generating a company. Otherwise the detail's fields are kept and only
            // auxiliary-code editing is disabled.
            if (!_isGenerateCompany)
            {
                if (SelectedManagementOfficeType is not null && SelectedManagementOfficeType.ApplicableForGeneratingCompany)
                {
                    if (ManagementCompanyDetail is not null)
                    {
                        // The child's validation is reset before its fields are nulled.
                        ManagementCompanyDetail.ResetValidation();
                    }

                    ClearCompanyDetails();
                    // Clearing CompanyId and AuxiliaryCode on this entity lets the blank-CompanyId
                    // condition in UpdateEnabilities pass again if generation is switched back on.
                    CompanyId = null;
                    AuxiliaryCode = null;
                }

                _canEditAuxCode = false;
            }
            else
            {
                if (ManagementCompanyDetail is not null)
                {
                    // Links the child to this record and vessel, putting back the ids that
                    // ClearCompanyDetails nulls, and then rebuilds the child's validation rules.
                    ManagementCompanyDetail.ManagementCompanyId = VesselManagementId;
                    ManagementCompanyDetail.VesselId = VesselId;
                    ManagementCompanyDetail.ResetValidation();
                    ManagementCompanyDetail.CreateValidations();
                    // Editing the auxiliary code needs the company-update security key, a blank
                    // auxiliary code on the child, and an applicable management type. A child that
                    // already carries a code stays read-only.
                    _canEditAuxCode = VMService.ModuleService.GetSecurityKey("Vessel",
                                            "AF2768F1-F89E-4C55-8DD4-8705EE660B98")
                                        .Permission &&
                                      string.IsNullOrWhiteSpace(ManagementCompanyDetail.AuxiliaryCode) &&
                                      GeneratingCompanyDetailsApplicable;
                }
            }

            // Needed because _canEditAuxCode was written without its setter.
            RaisePropertyChanged(() => CanEditAuxCode);
            UpdateEnabilities();
        }

        /// <summary>
        /// All four conditions must hold. Example: with the permission, generation on and an
        /// applicable type, a CompanyId of "C1" still gives false, so the details of an existing
        /// company cannot be updated.
        /// </summary>
        private void UpdateEnabilities()
        {
            CanUpdateCompanyDetails =
                VMService.ModuleService.GetSecurityKey("Vessel", "AF2768F1-F89E-4C55-8DD4-8705EE660B98")
                    .Permission &&
                IsGenerateCompany && GeneratingCompanyDetailsApplicable && string.IsNullOrWhiteSpace(CompanyId);
        }

        /// <summary>
        /// Nulls every field of the child through its properties, including its ManagementCompanyId
        /// and VesselId links. Does nothing when there is no child.
        /// </summary>
        private void ClearCompanyDetails()
        {
            if (ManagementCompanyDetail != null)
            {
                ManagementCompanyDetail.AlternateCode = null;
                ManagementCompanyDetail.AuxiliaryCode = null;
                ManagementCompanyDetail.CompanyAddress = null;
                ManagementCompanyDetail.CompanyName = null;
                ManagementCompanyDetail.CompanyPostCode = null;
                ManagementCompanyDetail.CompanyState = null;
                ManagementCompanyDetail.CompanyTown = null;
                ManagementCompanyDetail.CountryID = null;
                ManagementCompanyDetail.CurrencyId = null;
                ManagementCompanyDetail.ManagementCompanyId = null;
                ManagementCompanyDetail.VesselId = null;
            }
        }

        /// <summary>
        ///     Updates the <see cref="CanChangeGenerateCompany"/> based on settings.
        /// </summary>
        private void OnVesselManagementTypeChanged()
        {
            // A type that is not selected counts as not applicable.
            GeneratingCompanyDetailsApplicable = SelectedManagementOfficeType is not null &&
                                                 SelectedManagementOfficeType.ApplicableForGeneratingCompany;

            // Whether VesselManagementId is blank or not, the same rule follows: an applicable
            // type takes the permission from the security key, and any other type disables the
            // generate option and switches generation off.
            if (string.IsNullOrWhiteSpace(VesselManagementId))
            {
                if (SelectedManagementOfficeType != null && SelectedManagementOfficeType.ApplicableForGeneratingCompany)
                {
                    CanChangeGenerateCompany = VMService.ModuleService
                        .GetSecurityKey("Vessel", "AF2768F1-F89E-4C55-8DD4-8705EE660B98")
                        .Permission;
                }
                else
                {
                    CanChangeGenerateCompany = false;
                    // Setting IsGenerateCompany to false runs OnIsGenerateCompanyChanged only if
                    // it was true. With a type that is not applicable, that handler keeps the
                    // company fields and only disables auxiliary-code editing.
                    IsGenerateCompany = false;
                }
            }
            else
            {
                if (SelectedManagementOfficeType != null && SelectedManagementOfficeType.ApplicableForGeneratingCompany)
                {
                    CanChangeGenerateCompany = VMService.ModuleService
                        .GetSecurityKey("Vessel", "AF2768F1-F89E-4C55-8DD4-8705EE660B98")
                        .Permission;
                }
                else
                {
                    CanChangeGenerateCompany = false;
                    IsGenerateCompany = false;
                }
            }

            // True only when ClientDetailsMandatory is exactly true; a null value or false gives
            // false.
            IsclientMandatory = SelectedManagementOfficeType is not null
                                && SelectedManagementOfficeType.ClientDetailsMandatory.HasValue
                                && SelectedManagementOfficeType.ClientDetailsMandatory == true;

            // Needs ClientDetailsMandatory to have a value as well as TechFleetMandatory to be
            // true.
            IsTechFleetMandatory = SelectedManagementOfficeType is not null
                                && SelectedManagementOfficeType.ClientDetailsMandatory.HasValue
                                && SelectedManagementOfficeType.TechFleetMandatory == true;
            
            // Uses the same pattern with TechOffMandatory.
            IsTechOffMandatory = SelectedManagementOfficeType is not null 
                                && SelectedManagementOfficeType.ClientDetailsMandatory.HasValue 
                                && SelectedManagementOfficeType.TechOffMandatory == true;

            // Narrows the earlier result further. Example: the permission is granted and the type
            // is applicable, but CompanyId "C1" is set, so the generate option is locked.
            CanChangeGenerateCompany = CanChangeGenerateCompany && GeneratingCompanyDetailsApplicable &&
                                       string.IsNullOrWhiteSpace(CompanyId);

            // Reads ManagementCompanyDetail without a null check, so this method relies on
            // OnInitialised having created the child and on Cleanup not having run yet.
            _canEditAuxCode = VMService.ModuleService.GetSecurityKey("Vessel", "AF2768F1-F89E-4C55-8DD4-8705EE660B98")
                                  .Permission &&
                              string.IsNullOrWhiteSpace(ManagementCompanyDetail.AuxiliaryCode) &&
                              IsGenerateCompany && GeneratingCompanyDetailsApplicable;

            RaisePropertyChanged(() => CanEditAuxCode);
            UpdateEnabilities();
        }

        /// <summary>
        /// Recomputes a subset of the rules without showing any dialog: type, name, owner, end
        /// date, the generated company's validity and the start-date requirement. The office limit,
        /// the level limits, the procurement rule and the group-client rule are not part of this
        /// check.
        /// </summary>
        public bool IsDetailstabValid()
        {
            var isValid = true;
            if (!string.IsNullOrWhiteSpace(ValidateManagementOfficeTypeId()))
            {
                isValid = false;
            }

            if (!string.IsNullOrWhiteSpace(ValidateVesselName()))
            {
                isValid = false;
            }

            if (!string.IsNullOrWhiteSpace(ValidateVesselOwner()))
            {
                isValid = false;
            }

            if (!string.IsNullOrWhiteSpace(ValidateManagementEndDate()))
            {
                isValid = false;
            }

            if (_isGenerateCompany)
            {
                // The &= keeps any earlier failure. With generation on, a missing or invalid
                // company detail makes the tab invalid.
                isValid &= _managementCompanyDetail != null && _managementCompanyDetail.IsValid;
            }

            if (!ManagementStartDate.HasValue && !EstimatedStartDate.HasValue)
            {
                isValid = false;
            }

            return isValid;
        }
        
        #region Validation

        /// <summary>
        /// Registers each rule against its property. A rule returns an empty string when the value
        /// passes and a message when it fails.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => ManagementOfficeTypeId, ValidateManagementOfficeTypeId);
            AddPropertyValidation(() => ManagementStartDate,
                () => managementStartDateValidation());
            AddPropertyValidation(() => VesselOwner, ValidateVesselOwner);
            AddPropertyValidation(() => VesselName, ValidateVesselName);
            AddPropertyValidation(() => ManagementEndDate,
                ValidateManagementEndDate);
            AddPropertyValidation(() => AuthorisationOfficeLimit,
                ValidateAuthorisationOfficeLimit);
            // The vessel limit converts null to 0. Example: vessel 100 and office 200 give a
            // maximum of 200, so level 1 = 150 fails, level 1 = 250 passes, and a blank level 1
            // fails only if level 2 is set.
            AddPropertyValidation(() => AuthorisationLimitLevel1,
                () => AuthorisationLimitLevel1.HasValue
                      && AuthorisationLimitLevel1 <=
                      Math.Max(Convert.ToDecimal(AuthorisationVesselLimit),
                          AuthorisationOfficeLimit.HasValue
                              ? Convert.ToDecimal(AuthorisationOfficeLimit)
                              : decimal.Zero)
                    ? "Level 1 limit cannot be less than or equal to maximum of vessel limit and office limit."
                    : AuthorisationLimitLevel1.HasValue == false && AuthorisationLimitLevel2.HasValue
                        ? "Level 1 limit cannot be blank."
                        : string.Empty);
            // Example: level 1 = 300 with level 2 = 300 fails. A blank level 2 fails whenever
            // level 3 is set, and a blank level 1 or level 2 skips the ordering test.
            AddPropertyValidation(() => AuthorisationLimitLevel2,
                () => AuthorisationLimitLevel1.HasValue
                      && AuthorisationLimitLevel2.HasValue
                      && AuthorisationLimitLevel1 >= AuthorisationLimitLevel2
                    ? "Level 2 limit cannot be less than or equal to level 1 limit."
                    : AuthorisationLimitLevel3.HasValue && AuthorisationLimitLevel2.HasValue == false ||
                      AuthorisationLimitLevel1.HasValue &&
                      AuthorisationLimitLevel3.HasValue &&
                      AuthorisationLimitLevel2.HasValue == false
                        ? "Level 2 limit cannot be blank."
                        : string.Empty);
            // A blank level 3 passes because comparing with null is false. Example: level 2 = 500
            // with level 3 = 400 fails, and with level 3 = 600 it passes.
            AddPropertyValidation(() => AuthorisationLimitLevel3,
                () => AuthorisationLimitLevel2.HasValue && AuthorisationLimitLevel2 >= AuthorisationLimitLevel3
                    ? "Level 3 limit cannot be less than or equal to level 2 limit."
                    : string.Empty);
            AddPropertyValidation(() => ProcurementEndDate, () => ValidateProcurementEndDate());
            AddPropertyValidation(() => SelectedGroupEffectiveClientDetail,
                ValidateSelectedGroupEffectiveClientDetail);
        }

        private string ValidateAuthorisationOfficeLimit()
        {
            // Applies only when the office limit is mandatory. Null gives the blank message, and
            // exactly 0 gives the zero message. Only equality with zero is tested, so for example
            // -5 returns an empty string.
            return _isOfficeLimitMandatory
                ? AuthorisationOfficeLimit is null
                    ? "Office limit cannot be blank."
                    : AuthorisationOfficeLimit == decimal.Zero
                        ? "Office limit cannot be less than or equal to 0"
                        : string.Empty
                : string.Empty;
        }

        private string ValidateManagementEndDate()
        {
            // Both dates must be present. An end date equal to the start date fails, and an end
            // date one day later passes.
            return ManagementStartDate.HasValue &&
                   ManagementEndDate.HasValue &&
                   ManagementStartDate >= ManagementEndDate
                ? "Management end date cannot be less than or equal to management start date."
                : string.Empty;
        }

        /// <summary>
        /// A selection is required only after the parent-company fetch has returned at least one
        /// client.
        /// </summary>
        private string ValidateSelectedGroupEffectiveClientDetail()
        {
            return _hasEffectiveGroupClients == true && SelectedGroupEffectiveClientDetail is null
                ? "Please select effective group client."
                : string.Empty;
        }

        private string ValidateVesselOwner()
        {
            // The client is required only when the selected type marks client details as mandatory
            // and a management start date is set; an estimated start date alone does not make it
            // required.
            return IsclientMandatory && ManagementStartDate.HasValue && VesselOwner == null
                ? "Client Details cannot be blank."
                : string.Empty;
        }

        /// <summary>
        /// Validates the Vessel name.
        /// </summary>
        private string ValidateVesselName()
        {
            // Whitespace-only names count as blank.
            return string.IsNullOrWhiteSpace(VesselName)
                ? "Vessel management name cannot be blank."
                : string.Empty;
        }

        /// <summary>
        /// Validates the management type.
        /// </summary>
        private string ValidateManagementOfficeTypeId()
        {
            // Checks the type id, not SelectedManagementOfficeType.
            return string.IsNullOrWhiteSpace(ManagementOfficeTypeId)
                ? "Management type cannot be blank."
                : string.Empty;
        }

        private string managementStartDateValidation()
        {
            // The same comparison as ValidateManagementEndDate, registered on the start date, so
            // both fields show an error when the dates overlap.
            return ManagementStartDate.HasValue &&
                   ManagementEndDate.HasValue &&
                   ManagementStartDate >= ManagementEndDate
                ? "Management start date cannot be greater than or equal to management end date."
                : string.Empty;
        }

        private string ValidateProcurementEndDate()
        {
            // Despite its name, isValid holds the error condition. It applies only to saved
            // records with both dates set and fails only when the procurement end date is strictly
            // later; an equal date passes.
            bool isValid = !string.IsNullOrWhiteSpace(VesselManagementId) && ProcurementEndDate is not null &&
                           AccountEndDate is not null && ProcurementEndDate > AccountEndDate;
            if (isValid)
            {
                return "Procurement end date cannot be after account end date.";
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds five company lookups. Each is seeded with the entity's current company and wired
        /// to a callback that writes the user's choice back through the matching property.
        /// </summary>
        private void BindLookup()
        {
            OwnerLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters
            {
                CompanyType = CompanyTypeEnum.ShipOwner,
                CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.ShipOwner },
                SelectedItem = VesselOwner,
            }, OwnerLookupValueChange, false);

            BeneficiaryOwnerLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters
            {
                CompanyType = CompanyTypeEnum.BeneficialOwner,
                CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.BeneficialOwner },
                SelectedItem = BeneficiaryOwner,
            }, BeneficiaryLookupValueChange, false);

            RegisteredOwnerLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters
            {
                CompanyType = CompanyTypeEnum.RegisteredOwner,
                CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.RegisteredOwner },
                SelectedItem = RegisteredOwner,
            }, RegisteredlookupValueChange, false);

            // This lookup accepts five company types and sets no single CompanyType, unlike the
            // others.
            ShipManagmentContactCompanyLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters
            {
                CompanyTypes = new List<CompanyTypeEnum>()
                {
                    CompanyTypeEnum.ShipSupervisory,
                    CompanyTypeEnum.ServiceProvider,
                    CompanyTypeEnum.RegisteredOwner,
                    CompanyTypeEnum.ShipOwner,
                    CompanyTypeEnum.Bimco,
                },
                SelectedItem = ManagementContractingCompany,
            }, ContractingCompanyLookupValueChange, false);

            EffectiveGroupClientLookup = new CompanyLookupControlViewModel(NavigationContext,
                new CompanyLookupParameters
                {
                    CompanyType = CompanyTypeEnum.EffectiveGroupClient,
                    CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.EffectiveGroupClient },
                    SelectedItem = GroupEffectiveClient,
                }, EffectiveGroupClientLookupValueChange, false);
        }

        private void RegisteredlookupValueChange(
            BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            // A null selection, or a selection with no entity, clears the registered owner. Each
            // lookup callback below follows the same rule.
            if (selectedItem != null && selectedItem.Entity != null)
            {
                RegisteredOwner = selectedItem.Entity;
            }
            else
            {
                RegisteredOwner = null;
            }
        }

        private void ContractingCompanyLookupValueChange(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                // Stores the chosen company as the contracting company; no other state is touched.
                ManagementContractingCompany = selectedItem.Entity;
            }
            else
            {
                ManagementContractingCompany = null;
            }
        }

        private void BeneficiaryLookupValueChange(
            BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                BeneficiaryOwner = selectedItem.Entity;
            }
            else
            {
                BeneficiaryOwner = null;
            }
        }

        private void OwnerLookupValueChange(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                // Choosing an owner also starts a fetch of its parent companies, which refreshes
                // the group-client list, without waiting for it.
                VesselOwner = selectedItem.Entity;
                var _ = GetParentCompanyById(selectedItem.Entity.CompanyId);
            }
            else
            {
                VesselOwner = null;
            }

            // Runs for both a selection and a clear, so removing the owner disables the invoice
            // type and empties it.
            UpdateInvoiceTypeSelection();
        }

        /// <summary>
        /// Loads the group clients of the given company. A cancelled request leaves data null and
        /// produces an empty list. Other exceptions leave the method after RemoveIsBusy, without
        /// updating the list.
        /// </summary>
        private async Task GetParentCompanyById(string parentCompanyId)
        {
            // Pairs with RemoveIsBusy in the finally block, so the busy state is released whether
            // the call succeeds, is cancelled or throws.
            AddIsBusy();
            List<CompanySearchResponse> data = null;
            // The current token is released before a new one is created for this request.
            ReleaseCurrentCancelationToken();
            try
            {
                data = await VMService.DataService.VesselServiceCoreAPI
                    .GetParentCompanyById(parentCompanyId, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
                // Operation was cancelled, do nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            if (data is not null)
            {
                GroupEffectiveClients = new SpecialisedObservableCollection<CompanySearchResponseViewModel>(
                    NavigationContext, data.Select(x => new CompanySearchResponseViewModel(x, NavigationContext)));
            }
            else
            {
                GroupEffectiveClients =
                    new SpecialisedObservableCollection<CompanySearchResponseViewModel>(NavigationContext);
            }

            // Written to the field instead of the setter, so the notification is raised on the
            // next line.
            _hasEffectiveGroupClients = GroupEffectiveClients is not null && GroupEffectiveClients.Any();
            RaisePropertyChanged(() => HasEffectiveGroupClients);
            // Reselects the entity's saved group client in the new list, or clears the selection
            // if the list is empty.
            SetEffectiveGroupClient(GroupEffectiveClient);
        }

        private void EffectiveGroupClientLookupValueChange(
            BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                // This sets the entity's group client only. SelectedGroupEffectiveClientDetail is
                // changed only by SetEffectiveGroupClient or its own setter.
                GroupEffectiveClient = selectedItem.Entity;
            }
            else
            {
                GroupEffectiveClient = null;
            }
        }

        /// <summary>
        /// Three cases. With clients and a non-null argument, the entry with the same CompanyId is
        /// selected, or null if none matches. With clients and a null argument, the selection is
        /// left as it was. With no clients, the selection is cleared.
        /// </summary>
        public void SetEffectiveGroupClient(
            CompanySearchResponse selectedEffectiveGroupClient)
        {
            if (_hasEffectiveGroupClients)
            {
                if (selectedEffectiveGroupClient is not null)
                {
                    _selectedGroupEffectiveClientDetail = GroupEffectiveClients.FirstOrDefault(x =>
                        x.CompanyId == selectedEffectiveGroupClient.CompanyId);
                }
            }
            else
            {
                _selectedGroupEffectiveClientDetail = null;
            }

            // Needed because the field was written without its setter.
            RaisePropertyChanged(() => SelectedGroupEffectiveClientDetail);
        }
        #endregion

        #region Overridden Methods

        /// <summary>
        /// Cleans each child view model that is present and then nulls its field. The selected
        /// management type is only dropped, not cleaned. Callbacks are cleared before base.Cleanup
        /// runs last.
        /// </summary>
        public override void Cleanup()
        {

            if (_selectedManagementOfficeType != null)
            {
                _selectedManagementOfficeType = null;
            }

            if (_ownerLookup != null)
            {
                _ownerLookup.Cleanup();
                _ownerLookup = null;
            }

            if (_beneficiaryOwnerLookup != null)
            {
                _beneficiaryOwnerLookup.Cleanup();
                _beneficiaryOwnerLookup = null;
            }

            if (_registeredOwnerLookup != null)
            {
                _registeredOwnerLookup.Cleanup();
                _registeredOwnerLookup = null;
            }

            if (_shipManagmentContactCompanyLookup != null)
            {
                _shipManagmentContactCompanyLookup.Cleanup();
                _shipManagmentContactCompanyLookup = null;
            }

            if (_managementCompanyDetail != null)
            {
                _managementCompanyDetail.Cleanup();
                _managementCompanyDetail = null;
            }

            if (_effectiveGroupClientLookup != null)
            {
                _effectiveGroupClientLookup.Cleanup();
                _effectiveGroupClientLookup = null;
            }

            if (_groupEffectiveClientDetail != null)
            {
                _groupEffectiveClientDetail.Cleanup();
                _groupEffectiveClientDetail = null;
            }

            if (_groupEffectiveClients != null)
            {
                _groupEffectiveClients.Cleanup();
                _groupEffectiveClients = null;
            }

            if (_selectedGroupEffectiveClientDetail != null)
            {
                _selectedGroupEffectiveClientDetail.Cleanup();
                _selectedGroupEffectiveClientDetail = null;
            }

            OnManagementEndDateChangedAction = null;
            OnManagementOfficeTypeIdChangedAction = null;
            OnManagementStartDateChangedAction = null;
            OnEstimatedManagementStartDateChangedAction = null;
            OnEstimatedManagementEndDateChangedAction = null;
            OnProcurementStartDateChangedAction = null;
            OnProcurementEndDateChangedAction = null;

            base.Cleanup();
        }

        #endregion

        public bool IsOfficeLimitMandatory
        {
            get { return _isOfficeLimitMandatory; }
            set
            {
                _isOfficeLimitMandatory = value;
                RaisePropertyChanged(() => IsOfficeLimitMandatory);
            }
        }

        public bool IsInvoiceTypeEnabled
        {
            get { return _isInvoiceTypeEnabled; }
            set
            {
                _isInvoiceTypeEnabled = value;
                RaisePropertyChanged(() => IsInvoiceTypeEnabled);
            }
        }

        public bool FundingAvailable
        {
            get { return _fundingAvailable; }
            set
            {
                _fundingAvailable = value;
                RaisePropertyChanged(() => FundingAvailable);
            }
        }

        public VesselManagementTypeViewModel SelectedManagementOfficeType
        {
            get { return _selectedManagementOfficeType; }
            set
            {
                _selectedManagementOfficeType = value;
                RaisePropertyChanged(() => SelectedManagementOfficeType);
            }
        }

        public CompanySearchResponseViewModel GroupEffectiveClientDetail
        {
            get { return _groupEffectiveClientDetail; }
            set
            {
                _groupEffectiveClientDetail = value;
                RaisePropertyChanged(() => GroupEffectiveClientDetail);
            }
        }

        public CompanyLookupControlViewModel OwnerLookup
        {
            get { return _ownerLookup; }
            set
            {
                _ownerLookup = value;
                RaisePropertyChanged(() => OwnerLookup);
            }
        }

        public CompanyLookupControlViewModel BeneficiaryOwnerLookup
        {
            get { return _beneficiaryOwnerLookup; }
            set
            {
                _beneficiaryOwnerLookup = value;
                RaisePropertyChanged(() => BeneficiaryOwnerLookup);
            }
        }

        public CompanyLookupControlViewModel RegisteredOwnerLookup
        {
            get { return _registeredOwnerLookup; }
            set
            {
                _registeredOwnerLookup = value;
                RaisePropertyChanged(() => RegisteredOwnerLookup);
            }
        }

        public CompanyLookupControlViewModel ShipManagmentContactCompanyLookup
        {
            get { return _shipManagmentContactCompanyLookup; }
            set
            {
                _shipManagmentContactCompanyLookup = value;
                RaisePropertyChanged(() => ShipManagmentContactCompanyLookup);
            }
        }

        public bool IsGenerateCompany
        {
            get { return _isGenerateCompany; }
            set
            {
                // Set returns true only when the value really changes, so setting the same flag
                // again does not rerun the clearing or linking in OnIsGenerateCompanyChanged.
                if (Set(() => IsGenerateCompany, ref _isGenerateCompany, value))
                {
                    OnIsGenerateCompanyChanged();
                }
            }
        }

        public bool CanUpdateCompanyDetails
        {
            get { return _canUpdateCompanyDetails; }
            set
            {
                _canUpdateCompanyDetails = value;
                RaisePropertyChanged(() => CanUpdateCompanyDetails);
            }
        }

        public bool CanEditAuxCode
        {
            get { return _canEditAuxCode; }
            set
            {
                // Other methods in this class write the field directly; this setter is used for
                // outside changes.
                _canEditAuxCode = value;
                RaisePropertyChanged(() => CanEditAuxCode);
            }
        }

        public bool CanChangeGenerateCompany
        {
            get { return _canChangeGenerateCompany; }
            set
            {
                _canChangeGenerateCompany = value;
                RaisePropertyChanged(() => CanChangeGenerateCompany);
            }
        }

        public bool GeneratingCompanyDetailsApplicable
        {
            get { return _generatingCompanyDetailsApplicable; }
            set
            {
                _generatingCompanyDetailsApplicable = value;
                RaisePropertyChanged(() => GeneratingCompanyDetailsApplicable);
            }
        }

        public VesselManagementCompanyDetailViewModel ManagementCompanyDetail
        {
            get { return _managementCompanyDetail; }
            set
            {
                // Replacing the detail does not clean up the previous instance; Cleanup only
                // handles the instance held at that time.
                _managementCompanyDetail = value;
                RaisePropertyChanged(() => ManagementCompanyDetail);
            }
        }

        public CompanyLookupControlViewModel EffectiveGroupClientLookup
        {
            get { return _effectiveGroupClientLookup; }
            set
            {
                _effectiveGroupClientLookup = value;
                RaisePropertyChanged(() => EffectiveGroupClientLookup);
            }
        }

        public SpecialisedObservableCollection<CompanySearchResponseViewModel> GroupEffectiveClients
        {
            get { return _groupEffectiveClients; }
            set
            {
                _groupEffectiveClients = value;
                RaisePropertyChanged(() => GroupEffectiveClients);
            }
        }

        public CompanySearchResponseViewModel SelectedGroupEffectiveClientDetail
        {
            get { return _selectedGroupEffectiveClientDetail; }
            set
            {
                _selectedGroupEffectiveClientDetail = value;
                RaisePropertyChanged(() => SelectedGroupEffectiveClientDetail);
            }
        }

        public bool HasEffectiveGroupClients
        {
            get { return _hasEffectiveGroupClients; }
            set
            {
                // GetParentCompanyById keeps the backing field in step; an outside set changes
                // whether a group-client selection is required.
                _hasEffectiveGroupClients = value;
                RaisePropertyChanged(() => HasEffectiveGroupClients);
            }
        }

        public bool ShowStartDateDocs
        {
            get { return _showStartDateDocs; }
            set
            {
                _showStartDateDocs = value;
                RaisePropertyChanged(() => ShowStartDateDocs);
            }
        }

        public bool ShowEndDateDocs
        {
            get { return _showEndDateDocs; }
            set
            {
                _showEndDateDocs = value;
                RaisePropertyChanged(() => ShowEndDateDocs);
            }
        }

        public bool IsclientMandatory
        {
            get { return _isclientMandatory; }
            set
            {
                _isclientMandatory = value;
                RaisePropertyChanged(() => IsclientMandatory);
            }
        }

        public bool IsTechOffMandatory
        {
            get { return _isTechOffMandatory; }
            set
            {
                _isTechOffMandatory = value;
                RaisePropertyChanged(() => IsTechOffMandatory);
            }
        }

        public bool IsTechFleetMandatory
        {
            get { return _isTechFleetMandatory; }
            set
            {
                _isTechFleetMandatory = value;
                RaisePropertyChanged(() => IsTechFleetMandatory);
            }
        }

        public string VesselManagementId
        {
            get { return Entity != null ? Entity.VesselManagementId : default(string); }
            set
            {
                if (Entity != null)
                {
                    // Same pass-through pattern as the date properties. ValidateProcurementEndDate
                    // and OnVesselManagementTypeChanged treat a blank id as an unsaved record.
                    if (!object.Equals(Entity.VesselManagementId, value))
                    {
                        Entity.VesselManagementId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselManagementId);
                }
            }
        }

        public CompanySearchResponse BeneficiaryOwner
        {
            get { return Entity != null ? Entity.BeneficiaryOwner : default(CompanySearchResponse); }
            set
            {
                if (Entity != null)
                {
                    // The lookup callbacks assign the company object itself, so the equality check
                    // decides whether the wrapper is marked dirty.
                    if (!object.Equals(Entity.BeneficiaryOwner, value))
                    {
                        Entity.BeneficiaryOwner = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BeneficiaryOwner);
                }
            }
        }

        public CompanySearchResponse GroupEffectiveClient
        {
            get { return Entity != null ? Entity.GroupEffectiveClient : default(CompanySearchResponse); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GroupEffectiveClient, value))
                    {
                        // The lookup writes here. GetParentCompanyById and OnInitialised read this
                        // value to pick the matching detail.
                        Entity.GroupEffectiveClient = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.GroupEffectiveClient);
                }
            }
        }

        public string VlkIdInvoiceType
        {
            get { return Entity != null ? Entity.VlkIdInvoiceType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VlkIdInvoiceType, value))
                    {
                        // UpdateInvoiceTypeSelection clears this through the setter when there is
                        // no owner or the owner has no CompanyId.
                        Entity.VlkIdInvoiceType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VlkIdInvoiceType);
                }
            }
        }

        public string AuxiliaryCode
        {
            get { return Entity != null ? Entity.AuxiliaryCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AuxiliaryCode, value))
                    {
                        // OnIsGenerateCompanyChanged clears this value when generation is switched
                        // off for an applicable type.
                        Entity.AuxiliaryCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuxiliaryCode);
                }
            }
        }

        public VesselManagementCompanyDetail ManagementCompany
        {
            get { return Entity != null ? Entity.ManagementCompany : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ManagementCompany, value))
                    {
                        // OnInitialised reads this to decide whether a generated company already
                        // exists. ExecuteSave overwrites it on the entity it saves.
                        Entity.ManagementCompany = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ManagementCompany);
                }
            }
        }

        public string ManagementOfficeTypeId
        {
            get { return Entity != null ? Entity.ManagementOfficeTypeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ManagementOfficeTypeId, value))
                    {
                        Entity.ManagementOfficeTypeId = value;
                        AddConditionalIsDirty();
                        // Only the outside callback runs on a change. The mandatory and generate
                        // flags are derived from SelectedManagementOfficeType, not from this id.
                        OnManagementOfficeTypeIdChanged();
                    }
                    RaisePropertyChanged(() => this.ManagementOfficeTypeId);
                }
            }
        }

        public CompanySearchResponse ManagementContractingCompany
        {
            get { return Entity != null ? Entity.ManagementContractingCompany : default(CompanySearchResponse); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ManagementContractingCompany, value))
                    {
                        Entity.ManagementContractingCompany = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagementContractingCompany);
                }
            }
        }

        public CompanySearchResponse RegisteredOwner
        {
            get { return Entity != null ? Entity.RegisteredOwner : default(CompanySearchResponse); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RegisteredOwner, value))
                    {
                        Entity.RegisteredOwner = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RegisteredOwner);
                }
            }
        }

        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        public CompanySearchResponse VesselOwner
        {
            get { return Entity != null ? Entity.VesselOwner : default(CompanySearchResponse); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselOwner, value))
                    {
                        // Assigned by OwnerLookupValueChange. The parent-company fetch and the
                        // invoice-type update are started there, not here.
                        Entity.VesselOwner = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselOwner);
                }
            }
        }

        public string CompanyId
        {
            get { return Entity != null ? Entity.CompanyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyId, value))
                    {
                        // A non-blank value disables both CanUpdateCompanyDetails and
                        // CanChangeGenerateCompany the next time those flags are computed.
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CompanyId);
                }
            }
        }

        public string CoyId
        {
            get { return Entity != null ? Entity.CoyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        // IsOfficeLimitMandatory is derived from this value only in OnInitialised,
                        // so changing it later does not switch the office-limit rule.
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public EvraTo.DataServices.Shared.Contracts.Vessel.VesselManagementShipMoneyDetails ShipMoneyDetails
        {
            get { return Entity != null ? Entity.ShipMoneyDetails : default(EvraTo.DataServices.Shared.Contracts.Vessel.VesselManagementShipMoneyDetails); }
            set
            {
                if (Entity != null)
                {
                    // The dirty mark depends on object.Equals between the current and the new
                    // details object.
                    if (!object.Equals(Entity.ShipMoneyDetails, value))
                    {
                        Entity.ShipMoneyDetails = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ShipMoneyDetails);
                }
            }
        }

        public bool IsRelieverNotRequired
        {
            get { return Entity != null ? Entity.IsRelieverNotRequired : default(bool); }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed for object.Equals, which compares their values.
                    if (!object.Equals(Entity.IsRelieverNotRequired, value))
                    {
                        Entity.IsRelieverNotRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsRelieverNotRequired);
                }
            }
        }


        /// <summary>
        /// Existing entity with dirty marking on by default.
        /// </summary>
        public VesselManagementDetailsViewModel(VesselManagementDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// The third base argument is false for a supplied entity; the parameterless variant below
        /// passes true with a new entity.
        /// </summary>
        public VesselManagementDetailsViewModel(VesselManagementDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor, so Entity and NavigationContext are set before
            // initialisation reads them.
            OnInitialised();
        }

        public VesselManagementDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Starts from a new VesselManagementDetails, so the ids and dates are unset and the
        /// new-record rules apply.
        /// </summary>
        public VesselManagementDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselManagementDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}
