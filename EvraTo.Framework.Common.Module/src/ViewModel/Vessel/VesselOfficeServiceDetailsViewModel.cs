/*
 * Wraps a vessel office service entity so it can be edited, and lets the user pick its company
 * from a lookup limited to management offices and service centers. Setters for entity-backed
 * properties write straight to the entity, let a partial hook adjust the value first, and mark the
 * wrapper dirty only when the value really changes. Both constructors end in OnInitialised, which
 * copies display values from the entity and builds the company lookup. Each lookup selection sets
 * CmpId and then asks the owner's OnChangeCheckServiceValue delegate whether that service and
 * company pair already exists. If it does, the selection is undone. Cleanup releases the lookup
 * and the delegate before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Vessel
{
    public partial class VesselOfficeServiceDetailsViewModel : Framework.Common.ViewModel.BaseEntityWrapper<VesselOfficeServiceDetails>
    {
        #region Private member fields
        /// <summary>
        /// Set by the owner and given this instance after CmpId has taken the newly picked company.
        /// Returning true marks the pair as a duplicate, which raises an error alert and clears
        /// both the lookup selection and CmpId. When the delegate is null, no duplicate check is
        /// made.
        /// </summary>
        public Func<VesselOfficeServiceDetailsViewModel, bool> OnChangeCheckServiceValue;

        private string _serviceName;
        private bool? _isPrimary;
        private CompanyLookupControlViewModel _companyLookup;
        /// <summary>
        /// A copy of the entity's CmpId taken in OnInitialised; nothing here changes it when CmpId
        /// changes later.
        /// </summary>
        private string _selectedCompanyId;

        #endregion

        #region Public properties
        /// <summary>
        /// All six entity-backed properties follow this pattern. The getter returns null when there
        /// is no entity, and the setter does nothing at all in that case.
        /// </summary>
        public string VosId
        {
            get { return Entity != null ? Entity.VosId : null; }
            set
            {
                if (Entity != null)
                {
                    // The hook receives the value by reference, so it can replace it before the
                    // comparison below.
                    OnVosIdChanging(ref value);

                    // Assigning the current value neither marks the wrapper dirty nor runs the
                    // Changed hook.
                    if (!Equals(Entity.VosId, value))
                    {
                        Entity.VosId = value;
                        AddConditionalIsDirty();
                        OnVosIdChanged();
                    }

                    // Raised even when the value is unchanged, so bindings also refresh after a
                    // hook has rewritten the value.
                    RaisePropertyChanged(() => VosId);
                }
            }
        }
        public bool? VosDeleted
        {
            get { return Entity != null ? Entity.VosDeleted : null; }
            set
            {
                if (Entity != null)
                {
                    OnVosDeletedChanging(ref value);

                    if (!Equals(Entity.VosDeleted, value))
                    {
                        Entity.VosDeleted = value;
                        AddConditionalIsDirty();
                        OnVosDeletedChanged();
                    }

                    RaisePropertyChanged(() => VosDeleted);
                }
            }
        }
        /// <summary>
        /// Besides normal binding, this is set and cleared by CompanyLookupSelectionChanged.
        /// </summary>
        public string CmpId
        {
            get { return Entity != null ? Entity.CmpId : null; }
            set
            {
                if (Entity != null)
                {
                    OnCmpIdChanging(ref value);

                    if (!Equals(Entity.CmpId, value))
                    {
                        Entity.CmpId = value;
                        AddConditionalIsDirty();
                        OnCmpIdChanged();
                    }

                    RaisePropertyChanged(() => CmpId);
                }
            }
        }
        public string VotId
        {
            get { return Entity != null ? Entity.VotId : null; }
            set
            {
                if (Entity != null)
                {
                    OnVotIdChanging(ref value);

                    if (!Equals(Entity.VotId, value))
                    {
                        Entity.VotId = value;
                        AddConditionalIsDirty();
                        OnVotIdChanged();
                    }

                    RaisePropertyChanged(() => VotId);
                }
            }
        }
        public VesselOfficeTypeDetails VesselOfficeType
        {
            get { return Entity != null ? Entity.VesselOfficeType : null; }
            set
            {
                if (Entity != null)
                {
                    OnVesselOfficeTypeChanging(ref value);

                    if (!Equals(Entity.VesselOfficeType, value))
                    {
                        Entity.VesselOfficeType = value;
                        AddConditionalIsDirty();
                        OnVesselOfficeTypeChanged();
                    }

                    RaisePropertyChanged(() => VesselOfficeType);
                }
            }
        }

        public EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails Company
        {
            get { return Entity != null ? Entity.Company : null; }
            set
            {
                if (Entity != null)
                {
                    OnCompanyChanging(ref value);

                    if (!Equals(Entity.Company, value))
                    {
                        Entity.Company = value;
                        AddConditionalIsDirty();
                        OnCompanyChanged();
                    }

                    RaisePropertyChanged(() => Company);
                }
            }
        }
        /// <summary>
        /// ServiceName and IsPrimary hold only copies taken from the office type at initialisation;
        /// their setters never write back to the entity.
        /// </summary>
        public string ServiceName
        {
            get => _serviceName;
            set => Set(() => ServiceName, ref _serviceName, value);
        }
        public bool? IsPrimary
        {
            get => _isPrimary;
            set => Set(() => IsPrimary, ref _isPrimary, value);
        }
        public CompanyLookupControlViewModel CompanyLookup
        {
            get => _companyLookup;
            set => Set(() => CompanyLookup, ref _companyLookup, value);
        }

        /// <summary>
        /// Read-only; its only assignment is in OnInitialised.
        /// </summary>
        public string SelectedCompanyId
        {
            get => _selectedCompanyId;
        }
        #endregion

        #region Constructors and Initialization

        /// <summary>
        /// Builds a wrapper around a new empty entity. Unlike the constructors that take an
        /// existing entity, it passes true as the base's third argument and runs OnCreated before
        /// OnInitialised.
        /// </summary>
        public VesselOfficeServiceDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public VesselOfficeServiceDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselOfficeServiceDetails(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        public VesselOfficeServiceDetailsViewModel(VesselOfficeServiceDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public VesselOfficeServiceDetailsViewModel(VesselOfficeServiceDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Entity is read here without a null check, so the wrapped entity must be non-null.
        /// </summary>
        private void OnInitialised()
        {
            _selectedCompanyId = Entity.CmpId;
            // With no office type, the null-conditional access leaves both ServiceName and
            // IsPrimary null.
            ServiceName = Entity.VesselOfficeType?.VotDesc;
            IsPrimary = Entity.VesselOfficeType?.VotPrimary;
            CompanyLookup = BindCompanyLookup();
        }

        /// <summary>
        /// The preselected item comes from Entity.Company, not from CmpId. An entity that has a
        /// CmpId but no Company object therefore opens with an empty lookup.
        /// </summary>
        private CompanyLookupControlViewModel BindCompanyLookup()
        {
            CompanySearchResponse companyLookup = null;
            if (Entity != null && Entity.Company != null)
            {
                companyLookup = new CompanySearchResponse
                {
                    CompanyId = Entity.Company.CmpId,
                    CompanyName = Entity.Company.CmpName,
                };
            }

            var companyLookupParameters = new CompanyLookupParameters();
            companyLookupParameters.CompanyTypes = new List<CompanyTypeEnum> {
                        CompanyTypeEnum.ManagementOffice,
                        CompanyTypeEnum.ServiceCenter};
            companyLookupParameters.SelectedItem = companyLookup;
            companyLookupParameters.IsFullTextSearch = true;

            // The lookup reports each selection change to CompanyLookupSelectionChanged.
            var companyLookupViewModel = new CompanyLookupControlViewModel(NavigationContext, companyLookupParameters, CompanyLookupSelectionChanged);
            return companyLookupViewModel;
        }

        private void CompanyLookupSelectionChanged(Framework.Common.ViewModel.BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            // A null item, a null entity, or a blank or whitespace-only id all count as a cleared
            // selection and end in the else branch.
            if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrWhiteSpace(selectedItem.Entity.CompanyId))
            {
                // CmpId is assigned before the check, so the delegate inspects this instance with
                // the candidate company already in place.
                this.CmpId = selectedItem.Entity.CompanyId;
                if (OnChangeCheckServiceValue != null)
                {
                    var result = OnChangeCheckServiceValue.Invoke(this);
                    if (result)
                    {
                        VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Service and company combination is already exists.");
                        // Undoes the rejected choice in both places: the visible lookup selection
                        // and the entity's company id.
                        CompanyLookup.SelectedItem = null;
                        this.CmpId = null;
                    }
                }
            }
            else
            {
                CmpId = null;
            }
        }
        /// <summary>
        /// Cleans up and drops the lookup and the duplicate-check delegate, then runs the base
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if(CompanyLookup != null)
            {
                CompanyLookup.Cleanup();
                CompanyLookup = null;
            }
            if (OnChangeCheckServiceValue != null)
            {
                OnChangeCheckServiceValue = null;
            }
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// These are C# partial methods, so any hook without an implementation is removed by the
        /// compiler together with its calls.
        /// </summary>
        partial void OnVosIdChanging(ref string value);
        partial void OnVosIdChanged();
        partial void OnVosDeletedChanging(ref bool? value);
        partial void OnVosDeletedChanged();
        partial void OnCmpIdChanging(ref string value);
        partial void OnCmpIdChanged();
        partial void OnVotIdChanging(ref string value);
        partial void OnVotIdChanged();
        partial void OnVesselOfficeTypeChanging(ref VesselOfficeTypeDetails value);
        partial void OnVesselOfficeTypeChanged();
        partial void OnCompanyChanging(ref EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails value);
        partial void OnCompanyChanged();
    }
}
