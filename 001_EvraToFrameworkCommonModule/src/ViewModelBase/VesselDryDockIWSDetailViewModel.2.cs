using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one dry-dock stay of a vessel. Type, port, yard and both dates are required, and From
    /// must not be later than To.
    /// </summary>
    public class VesselDryDockIwsdetailViewModel : BaseEntityWrapper<VesselDryDockIwsdetail>
    {
        #region Events
        private Action onDryDockDetailsUpdated;
        #endregion

        #region Entity Properties
        public string CmpIdYard
        {
            get
            {
                return Entity == null ? null : Entity.CmpIdYard;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CmpIdYard, value))
                    {
                        Entity.CmpIdYard = value;
                        AddConditionalIsDirty();
                    }

                    // The change event is raised even when the value is unchanged, so bound views
                    // and validations refresh. IsDirty is only touched on a real change. With no
                    // Entity the setter does nothing, and raises nothing.
                    RaisePropertyChanged(() => CmpIdYard);
                }
            }
        }

        public VesselDryDockIwsdetailTypes.Company Company
        {
            get
            {
                return Entity == null ? null : Entity.Company;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Company, value))
                    {
                        Entity.Company = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Company);
                }
            }
        }

        public VesselDryDockIwsdetailTypes.Port Port
        {
            get
            {
                return Entity == null ? null : Entity.Port;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Port, value))
                    {
                        Entity.Port = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Port);
                }
            }
        }

        public string PrtId
        {
            get
            {
                return Entity == null ? null : Entity.PrtId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PrtId, value))
                    {
                        Entity.PrtId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PrtId);
                }
            }
        }

        public bool? VdiDeleted
        {
            get
            {
                return Entity == null ? (bool?)null : Entity.VdiDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VdiDeleted, value))
                    {
                        Entity.VdiDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VdiDeleted);
                }
            }
        }

        public System.DateTime? VdiFromDate
        {
            get
            {
                return Entity == null ? (DateTime?)null : Entity.VdiFromDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VdiFromDate, value))
                    {
                        Entity.VdiFromDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VdiFromDate);
                }
            }
        }

        public string VdiId
        {
            get
            {
                return Entity == null ? null : Entity.VdiId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VdiId, value))
                    {
                        Entity.VdiId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VdiId);
                }
            }
        }

        public string VdiRemark
        {
            get
            {
                return Entity == null ? null : Entity.VdiRemark;
            }
            set
            {
                if (Entity != null)
                {
                    // Unlike the other fields, a real remark change also calls the owner's
                    // callback, after the dirty mark.
                    if (!object.Equals(Entity.VdiRemark, value))
                    {
                        Entity.VdiRemark = value;
                        AddConditionalIsDirty();
                        OnVdiRemarkChanged();
                    }

                    RaisePropertyChanged(() => VdiRemark);
                }
            }
        }

        public System.DateTime? VdiToDate
        {
            get
            {
                return Entity == null ? (DateTime?)null : Entity.VdiToDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VdiToDate, value))
                    {
                        Entity.VdiToDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VdiToDate);
                }
            }
        }

        public string VesId
        {
            get
            {
                return Entity == null ? null : Entity.VesId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public VesselDryDockIwsdetailTypes.VesselAttributeLookup VesselAttributeLookup
        {
            get
            {
                return Entity == null ? null : Entity.VesselAttributeLookup;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselAttributeLookup, value))
                    {
                        Entity.VesselAttributeLookup = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselAttributeLookup);
                }
            }
        }

        public string VlkIdType
        {
            get
            {
                return Entity == null ? null : Entity.VlkIdType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VlkIdType, value))
                    {
                        Entity.VlkIdType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VlkIdType);
                }
            }
        }

        public string YardCompanyName
        {
            get
            {
                return Entity == null ? null : Entity.YardCompanyName;
            }
            set
            {
                if (Entity != null)
                {
                    // The Changing hook gets the value by ref, so it may rewrite it before the
                    // equality check. The check and the store then use the rewritten value.
                    OnYardCompanyNameChanging(ref value);
                    if (!object.Equals(Entity.YardCompanyName, value))
                    {
                        Entity.YardCompanyName = value;
                        AddConditionalIsDirty();
                        OnYardCompanyNameChanged();
                    }

                    RaisePropertyChanged(() => YardCompanyName);
                }
            }
        }

        public string CountryId
        {
            get
            {
                return Entity == null ? null : Entity.CountryId;
            }
            set
            {
                if (Entity != null)
                {
                    OnCountryIdChanging(ref value);
                    if (!object.Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        AddConditionalIsDirty();
                        OnCountryIdChanged();
                    }

                    RaisePropertyChanged(() => CountryId);
                }
            }
        }

        public string PortName
        {
            get
            {
                return Entity == null ? null : Entity.PortName;
            }
            set
            {
                if (Entity != null)
                {
                    OnPortNameChanging(ref value);
                    if (!object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                        OnPortNameChanged();
                    }

                    RaisePropertyChanged(() => PortName);
                }
            }
        }

        public string CntId
        {
            get
            {
                return Entity == null ? null : Entity.CntId;
            }
            set
            {
                if (Entity != null)
                {
                    OnCntIdChanging(ref value);
                    if (!object.Equals(Entity.CntId, value))
                    {
                        Entity.CntId = value;
                        AddConditionalIsDirty();
                        OnCntIdChanged();
                    }

                    RaisePropertyChanged(() => CntId);
                }
            }
        }

        #endregion

        #region Constructors

        public VesselDryDockIwsdetailViewModel(VesselDryDockIwsdetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public VesselDryDockIwsdetailViewModel(VesselDryDockIwsdetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public VesselDryDockIwsdetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Only this path creates its own entity, and it is the only one that passes true as the
        /// third base argument.
        /// </summary>
        public VesselDryDockIwsdetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselDryDockIwsdetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// This constructor creates no validations and no lookups, and the entity stays unset, so
        /// every entity-backed setter does nothing.
        /// </summary>
        public VesselDryDockIwsdetailViewModel()
        {
        }


        private void OnInitialised()
        {
            CreateValidations();
        }

        #endregion


        #region Events Handlers
        /// <summary>
        /// This does nothing until the five-argument constructor has supplied a callback, and again
        /// after Cleanup.
        /// </summary>
        private void OnVdiRemarkChanged()
        {
            if (onDryDockDetailsUpdated != null)
                onDryDockDetailsUpdated();
        }

        private void OnYardCompanyNameChanged()
        {

        }
        private void OnYardCompanyNameChanging(ref string value)
        {

        }

        private void OnCountryIdChanged()
        {

        }
        private void OnCountryIdChanging(ref string value)
        {

        }

        private void OnCntIdChanged()
        {

        }
        private void OnCntIdChanging(ref string value)
        {

        }
        private void OnPortNameChanged()
        {

        }
        private void OnPortNameChanging(ref string value)
        {

        }

        #endregion

        #region Methods
        /// <summary>
        /// Identity is VdiId only. Two wrappers with null VdiId compare equal, and a null argument
        /// throws. This overload does not replace Equals(object), so hashing and object comparisons
        /// ignore it.
        /// </summary>
        public bool Equals(VesselDryDockIwsdetailViewModel vm)
        {
            return Equals(vm.VdiId, VdiId);
        }
        #endregion

        #region Other
        #region Properties
        private string _sequenceNo;
        public string SequenceNo
        {
            get { return _sequenceNo; }
            // SequenceNo, VmaId and the lookups live only on the view model. Set raises a change
            // only when the value differs, and never marks the entity dirty.
            set { Set(() => SequenceNo, ref _sequenceNo, value); }
        }

        private PortLookupControlViewModel _portLookupControl;
        public PortLookupControlViewModel PortLookupControl
        {
            get { return _portLookupControl; }
            set { Set(() => PortLookupControl, ref _portLookupControl, value); }
        }

        private CompanyLookupControlViewModel _yardLookup;
        public CompanyLookupControlViewModel YardLookup
        {
            get { return _yardLookup; }
            set { Set(() => YardLookup, ref _yardLookup, value); }
        }

        private string _vmaId;
        public string VmaId
        {
            get { return _vmaId; }
            set { Set(() => VmaId, ref _vmaId, value); }
        }
        #endregion

        #region Constructor
        public VesselDryDockIwsdetailViewModel(VesselDryDockIwsdetail entity, INavigationContext context, string vesselId, bool isStartMarkingDirty, Action dryDockDetailsUpdated)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // The port lookup always starts with no selection, even when the entity already holds
            // a Port. Port is set before PrtId because only PrtId is checked by the "Port is
            // mandatory" rule.
            PortLookupControl = new PortLookupControlViewModel(context, (PortLookupWrapper)null, vesselId, (PortLookupWrapper selectedItem) =>
              {

                  // A null or empty selection leaves Port and PrtId as they were, so clearing the
                  // lookup does not clear the stored port.
                  if (selectedItem != null && selectedItem.Entity != null)
                  {
                      this.Port = new VesselDryDockIwsdetailTypes.Port
                      {
                          CntId = selectedItem.Entity.CountryCode,
                          PrtId = selectedItem.Entity.PortIdentifier,
                          PrtName = selectedItem.Entity.PortName
                      };
                      this.PrtId = selectedItem.Entity.PortIdentifier;
                  }

              });

            CompanySearchResponse selectedItem1 = null;
            // The yard lookup opens on the entity's current company, if any, so an existing yard
            // shows as selected.
            if (entity != null && entity.Company != null)
            {
                selectedItem1 = new CompanySearchResponse()
                {
                    CompanyId = entity.Company.CmpId,
                    CompanyName = entity.Company.CmpName
                };
                selectedItem1 = new CompanySearchResponse()
                {
                    CompanyId = entity.Company.CmpId,
                    CompanyName = entity.Company.CmpName
                };
            }

            var searchParameters = new CompanyLookupParameters();
            searchParameters.CompanyType = CompanyTypeEnum.Yard;
            searchParameters.SelectedItem = selectedItem1;
            searchParameters.CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.Yard };
            YardLookup = new CompanyLookupControlViewModel(NavigationContext,
                                                          searchParameters,
                                                          YardLookupOnSelectedItemChanged, false);

            // Only this constructor stores an owner callback. Wrappers built by the other
            // constructors never notify anyone when the remark changes.
            onDryDockDetailsUpdated = dryDockDetailsUpdated;
            // Validations are created last, after both lookups exist.
            OnInitialised();
        }
        #endregion

        #region Destructor
        private void CreateValidations()
        {
            AddPropertyValidation(() => VlkIdType, () => string.IsNullOrWhiteSpace(VlkIdType) ? "Type connot be blank." : string.Empty);
            AddPropertyValidation(() => PrtId, () => string.IsNullOrWhiteSpace(PrtId) ? "Port is mandatory." : string.Empty);
            AddPropertyValidation(() => CmpIdYard, () => string.IsNullOrWhiteSpace(CmpIdYard) ? "Yard is mandatory." : string.Empty);
            // The lifted comparison VdiFromDate > VdiToDate is false when either date is null, so
            // with only From set, only the To rule fails, as "blank". With From 10 March and To 5
            // March both rules fail; equal dates pass.
            AddPropertyValidation(() => VdiFromDate, () => VdiFromDate == null ? "From date cannot be blank." : VdiFromDate > VdiToDate ? "From date cannot be greater than To Date." : string.Empty);
            // This mirrors the From rule, so one reversed pair of dates marks both fields invalid
            // together.
            AddPropertyValidation(() => VdiToDate, () => VdiToDate == null ? "To date cannot be blank." : (VdiFromDate > VdiToDate) ? "To date cannot be less than From date." : string.Empty);
        }

        /// <summary>
        /// A usable pick needs a non-empty CompanyId. Anything else clears Company only; CmpIdYard
        /// keeps its last value, and the Yard rule reads CmpIdYard.
        /// </summary>
        private void YardLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrEmpty(selectedItem.Entity.CompanyId))
            {
                Company = new VesselDryDockIwsdetailTypes.Company
                {
                    CmpId = selectedItem.Entity.CompanyId,
                    CmpName = selectedItem.Entity.CompanyName

                };
                // CmpIdYard is set after Company because the Yard validation reads CmpIdYard, not
                // Company.
                CmpIdYard = selectedItem.Entity.CompanyId;
            }
            else
            {
                Company = null;
            }
        }

        /// <summary>
        /// Cleanup everything in here, for instance by deregistering message registrations that have been made.
        /// </summary>
        public override void Cleanup()
        {

            // The lookups are released through their fields, so no change notification is raised
            // for PortLookupControl or YardLookup.
            if (_portLookupControl != null)
            {
                _portLookupControl.Cleanup();
                _portLookupControl = null;
            }
            if (_yardLookup != null)
            {
                _yardLookup.Cleanup();
                _yardLookup = null;
            }

            // The owner callback is dropped so that a remark edited after cleanup no longer
            // reaches the owner.
            if (onDryDockDetailsUpdated != null)
            {
                onDryDockDetailsUpdated = null;
            }

            // Base cleanup runs last, after this class has released what it owns.
            base.Cleanup();
        }

        #endregion

        #endregion

    }
}
