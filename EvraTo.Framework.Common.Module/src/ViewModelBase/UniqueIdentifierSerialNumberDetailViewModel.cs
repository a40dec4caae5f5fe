/*
 * Wraps one serial-number detail record for editing and validation in the UI. Each entity-backed
 * property reads through to Entity and returns null, false or 0 when there is no entity. Its
 * setter writes to the entity only when the value differs, marks the row dirty only on a real
 * change, and raises a change notification whenever an entity exists. Both constructors run
 * OnInitialised after the base constructor. That method builds a company lookup, a location lookup
 * scoped by VesselId and an attachment collection keyed by SsnId, then registers the validation
 * rules. Lookup selections and attachment changes write back through the public setters, so they
 * reach the entity and the dirty state. Validation depends on IsSelected, IsAdded and
 * IsDischargedToAtmos, and SetFinalROB derives FinalROB from the initial and recharge quantities.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class UniqueIdentifierSerialNumberDetailViewModel : BaseEntityWrapper<UniqueIdentifierSerialNumberDetail>
    {
        /// <summary>
        /// Callback slot for the owning view to react when the row's selection changes.
        /// </summary>
        public Action IsSelectionChanged;
        private bool _isSelected;
        private ODSGasSupplytoShipDetailViewModel _supplyDetail;
        /// <summary>
        /// Backing fields for the properties declared after the partial hooks. Unlike the
        /// entity-backed properties, those setters store and notify with no equality check and no
        /// dirty marking.
        /// </summary>
        private DocumentDetailCollectionViewModel _documentItems;
        private bool _hasAttachments;
        private bool _isAdded;
        private bool _isDischargedToAtmos;
        private LocationLookupControlViewModel _locationLookup;
        private CompanyLookupControlViewModel _companyLookup;
        #region Public properties

        // Properties of Unique Identifier Serial Number Detail
        public string SnhId
        {
            // Every entity-backed property below follows this pattern. The getter yields null when
            // Entity is null. The setter silently drops the value when there is no entity, so
            // nothing is stored or raised in that case.
            get
            {
                return Entity?.SnhId;
            }
            set
            {
                if (Entity != null)
                {
                    // The static Equals compares by value, strings by content, so assigning an
                    // identical value leaves the dirty state untouched.
                    if (!Equals(Entity.SnhId, value))
                    {
                        Entity.SnhId = value;
                        AddConditionalIsDirty();
                    }
                    // This notification is raised even when the value did not change, so bindings
                    // refresh on every assignment while an entity exists.
                    RaisePropertyChanged(() => SnhId);
                }
            }
        }

        /// <summary>
        /// OnInitialised passes this value as the attachment SourceId. Assigning it afterwards does
        /// not touch DocumentItems.
        /// </summary>
        public string SsnId
        {
            get
            {
                return Entity?.SsnId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SsnId, value))
                    {
                        Entity.SsnId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SsnId);
                }
            }
        }

        /// <summary>
        /// The location lookup and the attachment collection read this value once, in
        /// OnInitialised. This setter does not rebuild either of them.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity?.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VivId
        {
            get
            {
                return Entity?.VivId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VivId);
                }
            }
        }

        public string PartName
        {
            get
            {
                return Entity?.PartName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartName);
                }
            }
        }

        public string SerialNumber
        {
            get
            {
                return Entity?.SerialNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SerialNumber, value))
                    {
                        Entity.SerialNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SerialNumber);
                }
            }
        }

        /// <summary>
        /// The location lookup callback sets this together with LocationId and LocationHierarchy,
        /// and sets all three to empty strings when the selection is cleared.
        /// </summary>
        public string Location
        {
            get
            {
                return Entity?.Location;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Location, value))
                    {
                        Entity.Location = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Location);
                }
            }
        }

        public string Condition
        {
            get
            {
                return Entity?.Condition;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Condition, value))
                    {
                        Entity.Condition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Condition);
                }
            }
        }

        public decimal? InitialROB
        {
            get
            {
                return Entity?.InitialROB;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InitialROB, value))
                    {
                        Entity.InitialROB = value;
                        AddConditionalIsDirty();
                        // The hook runs only when the value really changed, and before the
                        // notification. Calling it does nothing if no part of the partial class
                        // gives it a body.
                        OnInitialROBChanged();
                    }
                    RaisePropertyChanged(() => InitialROB);
                }
            }
        }

        public decimal? RechargeRepairROB
        {
            get
            {
                return Entity?.RechargeRepairROB;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RechargeRepairROB, value))
                    {
                        Entity.RechargeRepairROB = value;
                        AddConditionalIsDirty();
                        // Same rule as the InitialROB hook: it is called only on a real change,
                        // and does nothing without a body.
                        OnRechargeRepairROBChanged();
                    }
                    RaisePropertyChanged(() => RechargeRepairROB);
                }
            }
        }

        /// <summary>
        /// Changing InitialROB or RechargeRepairROB here does not recompute this value; SetFinalROB
        /// has to be called to derive it.
        /// </summary>
        public decimal? FinalROB
        {
            get
            {
                return Entity?.FinalROB;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FinalROB, value))
                    {
                        Entity.FinalROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FinalROB);
                }
            }
        }

        public bool IsRented
        {
            get
            {
                return Entity != null ? Entity.IsRented : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRented, value))
                    {
                        Entity.IsRented = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRented);
                }
            }
        }

        /// <summary>
        /// This holds the company name that pairs with CompanyId. The company lookup sets or clears
        /// both together, and OnInitialised uses it as the preselected name.
        /// </summary>
        public string RentalCompany
        {
            get
            {
                return Entity?.RentalCompany;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RentalCompany, value))
                    {
                        Entity.RentalCompany = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RentalCompany);
                }
            }
        }

        public bool IsCerticicateReceived
        {
            get
            {
                return Entity != null ? Entity.IsCerticicateReceived : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCerticicateReceived, value))
                    {
                        Entity.IsCerticicateReceived = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCerticicateReceived);
                }
            }
        }

        /// <summary>
        /// RaiseDocChanges refreshes this from DocumentItems. Because the count lives on the
        /// entity, adding or removing an attachment marks the row dirty.
        /// </summary>
        public int AttachmentCount
        {
            get
            {
                return Entity != null ? Entity.AttachmentCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AttachmentCount, value))
                    {
                        Entity.AttachmentCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttachmentCount);
                }
            }
        }

        public bool IsDeleted
        {
            get
            {
                return Entity != null ? Entity.IsDeleted : false;
            }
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


        /// <summary>
        /// A validation rule requires this; null, empty or whitespace yields "Location cannot be
        /// blank".
        /// </summary>
        public string LocationId
        {
            get
            {
                return Entity?.LocationId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocationId, value))
                    {
                        Entity.LocationId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LocationId);
                }
            }
        }

        /// <summary>
        /// A validation rule requires this to be non-blank. Nothing in this class assigns it.
        /// </summary>
        public string ConditionId
        {
            get
            {
                return Entity?.ConditionId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ConditionId, value))
                    {
                        Entity.ConditionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ConditionId);
                }
            }
        }

        /// <summary>
        /// A non-blank value when OnInitialised runs makes the company lookup open with this
        /// company preselected.
        /// </summary>
        public string CompanyId
        {
            get
            {
                return Entity?.CompanyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }

        public string PilId
        {
            get
            {
                return Entity?.PilId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PilId, value))
                    {
                        Entity.PilId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PilId);
                }
            }
        }

        public string MlaIdUISource
        {
            get
            {
                return Entity?.MlaIdUISource;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MlaIdUISource, value))
                    {
                        Entity.MlaIdUISource = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdUISource);
                }
            }
        }

        public string MlaIdStatus
        {
            get
            {
                return Entity?.MlaIdStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MlaIdStatus, value))
                    {
                        Entity.MlaIdStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdStatus);
                }
            }
        }

        public bool IsNewEntity
        {
            get
            {
                return Entity != null ? Entity.IsNewEntity : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsNewEntity, value))
                    {
                        Entity.IsNewEntity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsNewEntity);
                }
            }
        }

        public string HistorySourceId
        {
            get
            {
                return Entity?.HistorySourceId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HistorySourceId, value))
                    {
                        Entity.HistorySourceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HistorySourceId);
                }
            }
        }

        /// <summary>
        /// The location lookup callback fills this from the selected item's LongDescription.
        /// </summary>
        public string LocationHierarchy
        {
            get
            {
                return Entity?.LocationHierarchy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocationHierarchy, value))
                    {
                        Entity.LocationHierarchy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LocationHierarchy);
                }
            }
        }
        #endregion

        #region Private Functions

        /// <summary>
        /// This runs once from each constructor, after the base constructor has taken the entity,
        /// so every property read here reflects the loaded record. The lookups and attachments are
        /// built before CreateValidations runs.
        /// </summary>
        private void OnInitialised()
        {
            // The variable stays null when CompanyId is blank, so the lookup starts with no
            // selection rather than a half-filled one.
            CompanySearchResponse companySearch = null;
            if (!string.IsNullOrWhiteSpace(CompanyId))
            {
                companySearch = new CompanySearchResponse()
                {
                    CompanyId = CompanyId,
                    CompanyName = RentalCompany
                };
            }
            CompanyLookupParameters companyLookupParameters = new CompanyLookupParameters();
            companyLookupParameters.CompanyType = CompanyTypeEnum.ODSCompany;
            companyLookupParameters.SelectedItem = companySearch;
            // The lookup is restricted to the ODS company type, both through the single type and
            // through the type list.
            companyLookupParameters.CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.ODSCompany };
            CompanyLookup = new CompanyLookupControlViewModel(NavigationContext, companyLookupParameters,
               CompanyLookupOnSelectedItemChanged);
            LocationLookup = new LocationLookupControlViewModel(
                                    NavigationContext,
                                    VesselId,
                                        (selectedItem) =>
                                        {
                                            // A null selection, or one without an entity, clears
                                            // all three location fields to empty strings. An empty
                                            // LocationId then fails the "Location cannot be blank"
                                            // rule.
                                            LocationId = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.Identifier : string.Empty;
                                            Location = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.Description : string.Empty;
                                            LocationHierarchy = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.LongDescription : string.Empty;
                                        });
            // This is first taken from the stored count, before the collection reports anything.
            // RaiseDocChanges keeps it current afterwards.
            HasAttachments = AttachmentCount > 0;
            DocumentItems = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
            {
                SourceId = SsnId,
                VesselId = VesselId,
                DocumentSubModule = SubModule.ODSEmergencyStock,
                Category = DocumentCategory.ODSCurrentROB,
                IsFinalSave = false,
                IsLinkButtonVisible = false,
                EtxId = "GLAS00000151"
            });
            // Each change to the attachment collection copies its count back into the entity
            // through RaiseDocChanges.
            DocumentItems.OnDocumentCollectionChanged += RaiseDocChanges;

            // The rules are registered last, once every property and lookup they read has been set
            // up.
            CreateValidations();
        }

        /// <summary>
        /// A selection whose CompanyId is null or empty is treated like clearing the lookup.
        /// Clearing sets both fields to null, unlike the location lookup, which uses empty strings.
        /// </summary>
        private void CompanyLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> detail)
        {
            if (detail != null && detail.Entity != null && !string.IsNullOrEmpty(detail.Entity.CompanyId))
            {
                CompanyId = detail.Entity.CompanyId;
                RentalCompany = detail.Entity.CompanyName;
            }
            else
            {
                CompanyId = null;
                RentalCompany = null;
            }
        }
        /// <summary>
        /// This derives HasAttachments from the refreshed count. For example, a count of 0 after
        /// the last attachment is removed sets HasAttachments to false.
        /// </summary>
        private void RaiseDocChanges()
        {
            AttachmentCount = DocumentItems != null ? DocumentItems.AttachmentCount : 0;
            HasAttachments = AttachmentCount > 0;
        }

        /// <summary>
        /// This forwards the base class's selection change to whichever callback the owning view
        /// assigned. With no callback, nothing happens.
        /// </summary>
        protected override void OnIsSelectedChanged()
        {
            IsSelectionChanged?.Invoke();
        }
        #endregion

        #region validator
        /// <summary>
        /// Each rule returns an empty string when the property is valid and a message otherwise.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => SerialNumber, () =>
              string.IsNullOrWhiteSpace(SerialNumber)
              ? string.Format("{0} cannot be blank", "Serial number")
              : string.Empty);

            AddPropertyValidation(() => LocationId, () =>
            string.IsNullOrWhiteSpace(LocationId)
            ? string.Format("{0} cannot be blank", "Location")
            : string.Empty);

            AddPropertyValidation(() => ConditionId, () =>
             string.IsNullOrWhiteSpace(ConditionId)
             ? string.Format("{0} cannot be blank", "Condition")
             : string.Empty);
            // The checks run in order and the first match wins: blank while selected, then zero or
            // negative, then larger than InitialROB on an added row, where a missing InitialROB
            // counts as 0. For example, with IsAdded, InitialROB 5 and a value of 7, the message
            // is "Recharge Qty cannot be greater than Initial ROB." A blank value on an unselected
            // row passes.
            AddPropertyValidation(() => RechargeRepairROB, () =>
                (IsSelected && !RechargeRepairROB.HasValue) ? //check if not blank
                 string.Format("{0} cannot be blank", SetRechargeRepairLabel())
                 : (RechargeRepairROB.HasValue && RechargeRepairROB.Value <= 0)//check if less than 0
                     ? string.Format("{0} cannot be less than or equal to zero.", SetRechargeRepairLabel())
                     : (RechargeRepairROB.HasValue && IsAdded == true && RechargeRepairROB > (InitialROB ?? 0)) // check if charged is greater than initial rob
                         ? SetRechargeRepairLabel() + " cannot be greater than Initial ROB."
                         : string.Empty
                );
            // A blank value is rejected only for a selected, added row, and zero only for an added
            // row; on other rows only negatives fail. For example, a row that is not added accepts
            // 0, while -1 gives "Initial ROB cannot be less than zero."
            AddPropertyValidation(() => InitialROB, () =>
                (IsSelected && IsAdded == true && !InitialROB.HasValue) ? // check if not blank
                string.Format("{0} cannot be blank", "Initial ROB")
                : (IsAdded == true && InitialROB.HasValue && InitialROB.Value <= 0) //check if less than 0
                ? string.Format("{0} cannot be less than or equal to zero.", "Initial ROB")
                : (InitialROB.HasValue && InitialROB.Value < 0) //check if less than 0
                ? string.Format("{0} cannot be less than zero.", "Initial ROB")
                : string.Empty
            );
        }

        /// <summary>
        /// IsDischargedToAtmos takes precedence, so a row that is both added and discharged is
        /// labelled "Discharge Qty".
        /// </summary>
        private string SetRechargeRepairLabel()
        {
            return IsDischargedToAtmos ?
                    "Discharge Qty" :
                        (IsAdded ? "Recharge Qty" : "Recovered Qty");
        }

        /// <summary>
        /// Callers must invoke this explicitly. Added rows subtract the recharge quantity and other
        /// rows add it, with a missing InitialROB treated as 0. For example, InitialROB 10 and
        /// RechargeRepairROB 3 give 7 when IsAdded is set and 13 otherwise. With IsAdded and a
        /// blank recharge, the result is just InitialROB, or 0 if that is also blank.
        /// </summary>
        public void SetFinalROB()
        {
            if(IsAdded)
            {
                FinalROB = (InitialROB != null && RechargeRepairROB != null) ? 
                            InitialROB - RechargeRepairROB : InitialROB ?? 0;
            }
            else
            {
                FinalROB = RechargeRepairROB == null ? 
                    InitialROB  ?? 0 : (InitialROB ?? 0) + RechargeRepairROB;
            }
        }
        #endregion
        /// <summary>
        /// These are optional hooks that the InitialROB and RechargeRepairROB setters call after a
        /// real change.
        /// </summary>
        partial void OnInitialROBChanged();
        partial void OnRechargeRepairROBChanged();

        public DocumentDetailCollectionViewModel DocumentItems
        {
            get { return _documentItems; }
            set
            {
                _documentItems = value;
                RaisePropertyChanged(() => DocumentItems);
            }
        }

        public bool HasAttachments
        {
            get { return _hasAttachments; }
            set
            {
                _hasAttachments = value;
                RaisePropertyChanged(() => HasAttachments);
            }
        }

        /// <summary>
        /// This flag lives only on the view model, not on the entity, and changing it never marks
        /// the row dirty. It selects the validation branches, the quantity label and the direction
        /// of SetFinalROB.
        /// </summary>
        public bool IsAdded
        {
            get { return _isAdded; }
            set
            {
                _isAdded = value;
                RaisePropertyChanged(() => IsAdded);
            }
        }

        /// <summary>
        /// This flag changes only the label used in the RechargeRepairROB messages.
        /// </summary>
        public bool IsDischargedToAtmos
        {
            get { return _isDischargedToAtmos; }
            set
            {
                _isDischargedToAtmos = value;
                RaisePropertyChanged(() => IsDischargedToAtmos);
            }
        }

        public LocationLookupControlViewModel LocationLookup
        {
            get { return _locationLookup; }
            set
            {
                _locationLookup = value;
                RaisePropertyChanged(() => LocationLookup);
            }
        }

        public CompanyLookupControlViewModel CompanyLookup
        {
            get { return _companyLookup; }
            set
            {
                _companyLookup = value;
                RaisePropertyChanged(() => CompanyLookup);
            }
        }
        /// <summary>
        /// This holds a related supply detail view model; nothing in this class reads it.
        /// </summary>
        public ODSGasSupplytoShipDetailViewModel SupplyDetail
        {
            get { return _supplyDetail; }
            set
            {
                _supplyDetail = value;
                RaisePropertyChanged(() => SupplyDetail);
            }
        }

        /// <summary>
        /// Both constructors defer to the base class for the entity and context, then build the
        /// lookups, attachments and rules. This one leaves the new-record flag at the base default.
        /// </summary>
        public UniqueIdentifierSerialNumberDetailViewModel(UniqueIdentifierSerialNumberDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// This overload passes an explicit isNew flag to the base constructor.
        /// </summary>
        public UniqueIdentifierSerialNumberDetailViewModel(UniqueIdentifierSerialNumberDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            OnInitialised();
        }
    }
}
