/*
 * Wraps a vessel management detail entity for data binding: each entity-backed property reads from
 * the wrapped Entity and, on set, writes back to it, calls AddConditionalIsDirty and raises change
 * notification. A setter first passes the incoming value through a partial Changing hook, which
 * may replace it. Only when the result differs from the stored value does the setter write it and
 * run the Changed step, but the notification is raised either way. The entity's two child service
 * lists are wrapped into observable collections of per-item view models when the object is
 * constructed. A VmoId change can fire the VmoIdChanged callback, which Cleanup drops before the
 * base cleanup runs.
 */
using System;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Vessel
{
    public partial class VesselManagementDetailResponseViewModel:
        BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail>
    {

        #region Callbacks
        /// <summary>
        /// Public delegate field, not an event, so assigning with = replaces any earlier handler
        /// and outside code can invoke or clear it; it is invoked only through RaiseVmoIdChanged
        /// and set to null in Cleanup.
        /// </summary>
        public Action VmoIdChanged;
        #endregion
        /// <summary>
        /// Earlier VmoId value that OnVmoIdChanged compares with the new one; while it is null that
        /// check always lets the callback fire.
        /// </summary>
        private string _previousVmoId;
        #region Collections
        /// <summary>
        /// Backing field for the responsibility service wrappers; it stays null until OnInitialised
        /// assigns it, so anything running before that, such as OnCreated, sees null.
        /// </summary>
        private SpecialisedObservableCollection<VesselResponsibilityServiceDetailsViewModel> _vesselResponsibilityServices;
        /// <summary>
        /// Backing field for the office service wrappers, assigned by OnInitialised in the same way
        /// as the responsibility list.
        /// </summary>
        private SpecialisedObservableCollection<VesselOfficeServiceDetailsViewModel> _vesselOfficeServices;
        /// <summary>
        /// Not routed through Entity, so it keeps working when Entity is null; after any
        /// constructor it holds a collection, empty if the entity had no list, unless a caller
        /// later assigns null.
        /// </summary>
        public SpecialisedObservableCollection<VesselResponsibilityServiceDetailsViewModel> VesselResponsibilityServices
        {
            get { return _vesselResponsibilityServices; }
            // Set receives the backing field by reference together with the property expression,
            // so replacing the whole collection and its notification both go through the base
            // class.
            set { Set(() => VesselResponsibilityServices, ref _vesselResponsibilityServices, value); }
        }
        /// <summary>
        /// Same arrangement as VesselResponsibilityServices, filled from
        /// Entity.VesselOfficeServices.
        /// </summary>
        public SpecialisedObservableCollection<VesselOfficeServiceDetailsViewModel> VesselOfficeServices
        {
            get { return _vesselOfficeServices; }
            set { Set(() => VesselOfficeServices, ref _vesselOfficeServices, value); }
        }
        #endregion

        #region Entity
        #region VesId
        /// <summary>
        /// The VesId property of the wrapped EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail object.
        /// </summary>
        public string VesId
        {
            // With no Entity the getter yields null, the default for string, rather than throwing.
            get { return Entity != null ? Entity.VesId : default; }
            set
            {
                // With a null Entity the assignment is dropped silently: nothing is stored,
                // nothing is marked dirty and no notification is raised.
                if (Entity != null)
                {
                    // The hook gets the value by reference, so whatever it leaves in value is what
                    // gets compared and stored below.
                    OnVesIdChanging(ref value);
                    // object.Equals on strings compares ordinally and case-sensitively, so
                    // changing "A1" to "a1" counts as a change and marks the wrapper dirty.
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        // The value is stored before AddConditionalIsDirty and the Changed hook
                        // run, so both see the new value through the getter.
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }
                    // Raised outside the inequality check, so assigning the current value still
                    // notifies; a bound view re-reads the property even when the Changing hook
                    // turned the typed value back into the stored one.
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        #endregion

        #region CoyId
        /// <summary>
        /// The CoyId property of the wrapped EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail object.
        /// </summary>
        public string CoyId
        {
            get { return Entity != null ? Entity.CoyId : default; }
            set
            {
                if (Entity != null)
                {
                    OnCoyIdChanging(ref value);
                    // object.Equals(null, "") is false, so moving from null to an empty string
                    // counts as a change and marks the wrapper dirty.
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                        OnCoyIdChanged();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        #endregion

        #region WelnerenAlternativeCode
        /// <summary>
        /// The WelnerenAlternativeCode property of the wrapped EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail object.
        /// </summary>
        public string WelnerenAlternativeCode
        {
            get { return Entity != null ? Entity.WelnerenAlternativeCode : default; }
            set
            {
                if (Entity != null)
                {
                    OnWelnerenAlternativeCodeChanging(ref value);
                    // Two nulls compare equal here, so clearing an already null code stores
                    // nothing and skips the Changed hook, though the notification still follows.
                    if (!object.Equals(Entity.WelnerenAlternativeCode, value))
                    {
                        Entity.WelnerenAlternativeCode = value;
                        AddConditionalIsDirty();
                        OnWelnerenAlternativeCodeChanged();
                    }
                    RaisePropertyChanged(() => WelnerenAlternativeCode);
                }
            }
        }
        #endregion

        #region WelnerenId
        /// <summary>
        /// The WelnerenId property of the wrapped EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail object.
        /// </summary>
        public string WelnerenId
        {
            get { return Entity != null ? Entity.WelnerenId : default; }
            set
            {
                if (Entity != null)
                {
                    // The comparison uses the value after OnWelnerenIdChanging, so a hook that
                    // rewrites the input can make an edit count as no change at all.
                    OnWelnerenIdChanging(ref value);
                    if (!object.Equals(Entity.WelnerenId, value))
                    {
                        Entity.WelnerenId = value;
                        AddConditionalIsDirty();
                        OnWelnerenIdChanged();
                    }
                    RaisePropertyChanged(() => WelnerenId);
                }
            }
        }
        #endregion

        #region VmoId
        /// <summary>
        /// The VmoId property of the wrapped EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail object.
        /// </summary>
        public string VmoId
        {
            // Returns null while Entity is null, which OnVmoIdChanged then compares against the
            // enumeration keys like any other value.
            get { return Entity != null ? Entity.VmoId : default; }
            set
            {
                if (Entity != null)
                {
                    OnVmoIdChanging(ref value);
                    // Only a real change reaches OnVmoIdChanged, so setting VmoId to its current
                    // value never fires VmoIdChanged.
                    if (!object.Equals(Entity.VmoId, value))
                    {
                        Entity.VmoId = value;
                        AddConditionalIsDirty();
                        // Calls the private method defined in this class rather than a partial
                        // hook; it runs after Entity.VmoId is written, so it reads the new value
                        // through the VmoId getter.
                        OnVmoIdChanged();
                    }
                    // Raised after OnVmoIdChanged, so a VmoIdChanged handler runs before bindings
                    // are told of the new VmoId.
                    RaisePropertyChanged(() => VmoId);
                }
            }
        }
        #endregion

        #region WelnerenBenOwner
        /// <summary>
        /// The WelnerenBenOwner property of the wrapped EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail object.
        /// </summary>
        public string WelnerenBenOwner
        {
            get { return Entity != null ? Entity.WelnerenBenOwner : default; }
            set
            {
                if (Entity != null)
                {
                    OnWelnerenBenOwnerChanging(ref value);
                    if (!object.Equals(Entity.WelnerenBenOwner, value))
                    {
                        Entity.WelnerenBenOwner = value;
                        AddConditionalIsDirty();
                        OnWelnerenBenOwnerChanged();
                    }
                    RaisePropertyChanged(() => WelnerenBenOwner);
                }
            }
        }
        #endregion

        #region WelnerenOwner
        /// <summary>
        /// The WelnerenOwner property of the wrapped EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail object.
        /// </summary>
        public string WelnerenOwner
        {
            get { return Entity != null ? Entity.WelnerenOwner : default; }
            set
            {
                if (Entity != null)
                {
                    OnWelnerenOwnerChanging(ref value);
                    if (!object.Equals(Entity.WelnerenOwner, value))
                    {
                        Entity.WelnerenOwner = value;
                        AddConditionalIsDirty();
                        OnWelnerenOwnerChanged();
                    }
                    RaisePropertyChanged(() => WelnerenOwner);
                }
            }
        }
        #endregion

        #region WelnerenRegOwner
        /// <summary>
        /// The WelnerenRegOwner property of the wrapped EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail object.
        /// </summary>
        public string WelnerenRegOwner
        {
            get { return Entity != null ? Entity.WelnerenRegOwner : default; }
            set
            {
                if (Entity != null)
                {
                    OnWelnerenRegOwnerChanging(ref value);
                    if (!object.Equals(Entity.WelnerenRegOwner, value))
                    {
                        Entity.WelnerenRegOwner = value;
                        AddConditionalIsDirty();
                        OnWelnerenRegOwnerChanged();
                    }
                    RaisePropertyChanged(() => WelnerenRegOwner);
                }
            }
        }
        #endregion

        #region WelnerenAuxcode
        /// <summary>
        /// The WelnerenAuxcode property of the wrapped EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail object.
        /// </summary>
        public string WelnerenAuxcode
        {
            get { return Entity != null ? Entity.WelnerenAuxcode : default; }
            set
            {
                if (Entity != null)
                {
                    OnWelnerenAuxcodeChanging(ref value);
                    if (!object.Equals(Entity.WelnerenAuxcode, value))
                    {
                        Entity.WelnerenAuxcode = value;
                        AddConditionalIsDirty();
                        OnWelnerenAuxcodeChanged();
                    }
                    RaisePropertyChanged(() => WelnerenAuxcode);
                }
            }
        }
        #endregion

        #region WelnerenVesselName
        /// <summary>
        /// The WelnerenVesselName property of the wrapped EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail object.
        /// </summary>
        public string WelnerenVesselName
        {
            get { return Entity != null ? Entity.WelnerenVesselName : default; }
            set
            {
                if (Entity != null)
                {
                    OnWelnerenVesselNameChanging(ref value);
                    if (!object.Equals(Entity.WelnerenVesselName, value))
                    {
                        Entity.WelnerenVesselName = value;
                        AddConditionalIsDirty();
                        OnWelnerenVesselNameChanged();
                    }
                    RaisePropertyChanged(() => WelnerenVesselName);
                }
            }
        }
        #endregion

        #region WelnerenManageStart
        /// <summary>
        /// The WelnerenManageStart property of the wrapped EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail object.
        /// </summary>
        public System.DateTime? WelnerenManageStart
        {
            // For a nullable date the fallback is null, not DateTime.MinValue.
            get { return Entity != null ? Entity.WelnerenManageStart : default(System.DateTime?); }
            set
            {
                if (Entity != null)
                {
                    OnWelnerenManageStartChanging(ref value);
                    // Boxed nullable dates compare by value and DateTime equality ignores Kind, so
                    // the same ticks marked Utc instead of Local count as unchanged and are not
                    // written.
                    if (!object.Equals(Entity.WelnerenManageStart, value))
                    {
                        Entity.WelnerenManageStart = value;
                        AddConditionalIsDirty();
                        OnWelnerenManageStartChanged();
                    }
                    RaisePropertyChanged(() => WelnerenManageStart);
                }
            }
        }
        #endregion

        #region WelnerenManageEnd
        /// <summary>
        /// The WelnerenManageEnd property of the wrapped EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail object.
        /// </summary>
        public System.DateTime? WelnerenManageEnd
        {
            get { return Entity != null ? Entity.WelnerenManageEnd : default(System.DateTime?); }
            set
            {
                if (Entity != null)
                {
                    OnWelnerenManageEndChanging(ref value);
                    if (!object.Equals(Entity.WelnerenManageEnd, value))
                    {
                        Entity.WelnerenManageEnd = value;
                        AddConditionalIsDirty();
                        OnWelnerenManageEndChanged();
                    }
                    RaisePropertyChanged(() => WelnerenManageEnd);
                }
            }
        }
        #endregion
        #region Vessel
        /// <summary>
        /// The Vessel associated with this VesselManagementDetailResponseViewModel.
        /// </summary>
        public EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselDetail Vessel
        {
            // Hands out the entity's own Vessel object, not a wrapper view model.
            get { return Entity != null ? Entity.Vessel : default; }
            set
            {
                if (Entity != null)
                {
                    OnVesselChanging(ref value);
                    // For an object-typed property the comparison falls to the type's Equals,
                    // which for a class without an override means the same instance, so a
                    // different object carrying equal data counts as a change.
                    if (!object.Equals(Entity.Vessel, value))
                    {
                        Entity.Vessel = value;
                        AddConditionalIsDirty();
                        OnVesselChanged();
                    }
                    RaisePropertyChanged(() => Vessel);
                }
            }
        }
        #endregion

        #region VesselManagementOfficeType
        /// <summary>
        /// The VesselManagementOfficeType associated with this VesselManagementDetailResponseViewModel.
        /// </summary>
        public EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementOfficeTypeDetails VesselManagementOfficeType
        {
            get { return Entity != null ? Entity.VesselManagementOfficeType : default; }
            set
            {
                if (Entity != null)
                {
                    OnVesselManagementOfficeTypeChanging(ref value);
                    // Compared the same way as Vessel: swapping in another office type instance is
                    // a change unless its Equals treats the two as equal.
                    if (!object.Equals(Entity.VesselManagementOfficeType, value))
                    {
                        Entity.VesselManagementOfficeType = value;
                        AddConditionalIsDirty();
                        OnVesselManagementOfficeTypeChanged();
                    }
                    RaisePropertyChanged(() => VesselManagementOfficeType);
                }
            }
        }
        #endregion

        #region VesselBeneficiaryOwner
        /// <summary>
        /// The VesselBeneficiaryOwner associated with this VesselManagementDetailResponseViewModel.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails VesselBeneficiaryOwner
        {
            get { return Entity != null ? Entity.VesselBeneficiaryOwner : default; }
            set
            {
                if (Entity != null)
                {
                    OnVesselBeneficiaryOwnerChanging(ref value);
                    // Setting null when an owner is present counts as a change, since
                    // object.Equals returns false when only one side is null.
                    if (!object.Equals(Entity.VesselBeneficiaryOwner, value))
                    {
                        Entity.VesselBeneficiaryOwner = value;
                        AddConditionalIsDirty();
                        OnVesselBeneficiaryOwnerChanged();
                    }
                    RaisePropertyChanged(() => VesselBeneficiaryOwner);
                }
            }
        }
        #endregion

        #region VesselOwner
        /// <summary>
        /// The VesselOwner associated with this VesselManagementDetailResponseViewModel.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails VesselOwner
        {
            get { return Entity != null ? Entity.VesselOwner : default; }
            set
            {
                if (Entity != null)
                {
                    OnVesselOwnerChanging(ref value);
                    // Same comparison and flow as VesselBeneficiaryOwner, applied to
                    // Entity.VesselOwner.
                    if (!object.Equals(Entity.VesselOwner, value))
                    {
                        Entity.VesselOwner = value;
                        AddConditionalIsDirty();
                        OnVesselOwnerChanged();
                    }
                    RaisePropertyChanged(() => VesselOwner);
                }
            }
        }
        #endregion

        #region VesselRegisteredOwner
        /// <summary>
        /// The VesselRegisteredOwner associated with this VesselManagementDetailResponseViewModel.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails VesselRegisteredOwner
        {
            get { return Entity != null ? Entity.VesselRegisteredOwner : default; }
            set
            {
                if (Entity != null)
                {
                    OnVesselRegisteredOwnerChanging(ref value);
                    if (!object.Equals(Entity.VesselRegisteredOwner, value))
                    {
                        Entity.VesselRegisteredOwner = value;
                        AddConditionalIsDirty();
                        OnVesselRegisteredOwnerChanged();
                    }
                    RaisePropertyChanged(() => VesselRegisteredOwner);
                }
            }
        }
        #endregion

        #region CompanyGroupEffectiveClient
        /// <summary>
        /// The CompanyGroupEffectiveClient associated with this VesselManagementDetailResponseViewModel.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails CompanyGroupEffectiveClient
        {
            get { return Entity != null ? Entity.CompanyGroupEffectiveClient : default; }
            set
            {
                if (Entity != null)
                {
                    OnCompanyGroupEffectiveClientChanging(ref value);
                    // Same flow as the owner properties; the Changed hook runs only after
                    // Entity.CompanyGroupEffectiveClient holds the new object.
                    if (!object.Equals(Entity.CompanyGroupEffectiveClient, value))
                    {
                        Entity.CompanyGroupEffectiveClient = value;
                        AddConditionalIsDirty();
                        OnCompanyGroupEffectiveClientChanged();
                    }
                    RaisePropertyChanged(() => CompanyGroupEffectiveClient);
                }
            }
        }
        #endregion

        #region WelnerenAuthOfficeLimit
        /// <summary>
        /// The WelnerenAuthOfficeLimit property of the wrapped EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail object.
        /// </summary>
        public System.Decimal? WelnerenAuthOfficeLimit
        {
            // For a nullable decimal the fallback is null, not zero.
            get { return Entity != null ? Entity.WelnerenAuthOfficeLimit : default(System.Decimal?); }
            set
            {
                if (Entity != null)
                {
                    OnWelnerenAuthOfficeLimitChanging(ref value);
                    // Decimal equality ignores scale, so setting 1.00 when 1.0 is stored counts as
                    // unchanged and nothing is written.
                    if (!object.Equals(Entity.WelnerenAuthOfficeLimit, value))
                    {
                        Entity.WelnerenAuthOfficeLimit = value;
                        AddConditionalIsDirty();
                        OnWelnerenAuthOfficeLimitChanged();
                    }
                    RaisePropertyChanged(() => WelnerenAuthOfficeLimit);
                }
            }
        }
        #endregion

        #region WelnerenAuthLevel1
        /// <summary>
        /// The WelnerenAuthLevel1 property of the wrapped EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail object.
        /// </summary>
        public System.Decimal? WelnerenAuthLevel1
        {
            get { return Entity != null ? Entity.WelnerenAuthLevel1 : default(System.Decimal?); }
            set
            {
                if (Entity != null)
                {
                    OnWelnerenAuthLevel1Changing(ref value);
                    // object.Equals(null, 0m) is false, so entering zero where the level was null
                    // marks the wrapper dirty.
                    if (!object.Equals(Entity.WelnerenAuthLevel1, value))
                    {
                        Entity.WelnerenAuthLevel1 = value;
                        AddConditionalIsDirty();
                        OnWelnerenAuthLevel1Changed();
                    }
                    RaisePropertyChanged(() => WelnerenAuthLevel1);
                }
            }
        }
        #endregion

        #region WelnerenAuthLevel2
        /// <summary>
        /// The WelnerenAuthLevel2 property of the wrapped EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail object.
        /// </summary>
        public System.Decimal? WelnerenAuthLevel2
        {
            get { return Entity != null ? Entity.WelnerenAuthLevel2 : default(System.Decimal?); }
            set
            {
                if (Entity != null)
                {
                    OnWelnerenAuthLevel2Changing(ref value);
                    // Same comparison as WelnerenAuthLevel1: clearing a stored 0 to null is a
                    // change, clearing null to null is not.
                    if (!object.Equals(Entity.WelnerenAuthLevel2, value))
                    {
                        Entity.WelnerenAuthLevel2 = value;
                        AddConditionalIsDirty();
                        OnWelnerenAuthLevel2Changed();
                    }
                    RaisePropertyChanged(() => WelnerenAuthLevel2);
                }
            }
        }
        #endregion

        #region WelnerenAuthLevel3
        /// <summary>
        /// The WelnerenAuthLevel3 property of the wrapped EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail object.
        /// </summary>
        public System.Decimal? WelnerenAuthLevel3
        {
            get { return Entity != null ? Entity.WelnerenAuthLevel3 : default(System.Decimal?); }
            set
            {
                if (Entity != null)
                {
                    OnWelnerenAuthLevel3Changing(ref value);
                    if (!object.Equals(Entity.WelnerenAuthLevel3, value))
                    {
                        Entity.WelnerenAuthLevel3 = value;
                        AddConditionalIsDirty();
                        OnWelnerenAuthLevel3Changed();
                    }
                    RaisePropertyChanged(() => WelnerenAuthLevel3);
                }
            }
        }
        #endregion

        #region WelnerenAuthVesselLimit
        /// <summary>
        /// The WelnerenAuthVesselLimit property of the wrapped EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail object.
        /// </summary>
        public System.Decimal? WelnerenAuthVesselLimit
        {
            get { return Entity != null ? Entity.WelnerenAuthVesselLimit : default(System.Decimal?); }
            set
            {
                if (Entity != null)
                {
                    OnWelnerenAuthVesselLimitChanging(ref value);
                    // Compared by decimal value, so 500 and 500.00 count as the same limit.
                    if (!object.Equals(Entity.WelnerenAuthVesselLimit, value))
                    {
                        Entity.WelnerenAuthVesselLimit = value;
                        AddConditionalIsDirty();
                        OnWelnerenAuthVesselLimitChanged();
                    }
                    RaisePropertyChanged(() => WelnerenAuthVesselLimit);
                }
            }
        }
        #endregion

        #region WelnerenPurchStart
        /// <summary>
        /// The WelnerenPurchStart property of the wrapped EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail object.
        /// </summary>
        public System.DateTime? WelnerenPurchStart
        {
            get { return Entity != null ? Entity.WelnerenPurchStart : default(System.DateTime?); }
            set
            {
                if (Entity != null)
                {
                    OnWelnerenPurchStartChanging(ref value);
                    // Same nullable date comparison as WelnerenManageStart, applied to
                    // Entity.WelnerenPurchStart.
                    if (!object.Equals(Entity.WelnerenPurchStart, value))
                    {
                        Entity.WelnerenPurchStart = value;
                        AddConditionalIsDirty();
                        OnWelnerenPurchStartChanged();
                    }
                    RaisePropertyChanged(() => WelnerenPurchStart);
                }
            }
        }
        #endregion

        #region WelnerenPurchEnd
        /// <summary>
        /// The WelnerenPurchEnd property of the wrapped EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail object.
        /// </summary>
        public System.DateTime? WelnerenPurchEnd
        {
            get { return Entity != null ? Entity.WelnerenPurchEnd : default(System.DateTime?); }
            set
            {
                if (Entity != null)
                {
                    OnWelnerenPurchEndChanging(ref value);
                    if (!object.Equals(Entity.WelnerenPurchEnd, value))
                    {
                        Entity.WelnerenPurchEnd = value;
                        AddConditionalIsDirty();
                        OnWelnerenPurchEndChanged();
                    }
                    RaisePropertyChanged(() => WelnerenPurchEnd);
                }
            }
        }
        #endregion

        #region WelnerenManEstdateStart
        /// <summary>
        /// The WelnerenManEstdateStart property of the wrapped EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail object.
        /// </summary>
        public System.DateTime? WelnerenManEstdateStart
        {
            get { return Entity != null ? Entity.WelnerenManEstdateStart : default(System.DateTime?); }
            set
            {
                if (Entity != null)
                {
                    OnWelnerenManEstdateStartChanging(ref value);
                    // A null estimate date compared with a set one is always a change, in either
                    // direction.
                    if (!object.Equals(Entity.WelnerenManEstdateStart, value))
                    {
                        Entity.WelnerenManEstdateStart = value;
                        AddConditionalIsDirty();
                        OnWelnerenManEstdateStartChanged();
                    }
                    RaisePropertyChanged(() => WelnerenManEstdateStart);
                }
            }
        }
        #endregion

        #region WelnerenManEstdateEnd
        /// <summary>
        /// The WelnerenManEstdateEnd property of the wrapped EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail object.
        /// </summary>
        public System.DateTime? WelnerenManEstdateEnd
        {
            get { return Entity != null ? Entity.WelnerenManEstdateEnd : default(System.DateTime?); }
            set
            {
                if (Entity != null)
                {
                    OnWelnerenManEstdateEndChanging(ref value);
                    // As with every entity-backed setter here, the notification below is raised
                    // even when the value matched.
                    if (!object.Equals(Entity.WelnerenManEstdateEnd, value))
                    {
                        Entity.WelnerenManEstdateEnd = value;
                        AddConditionalIsDirty();
                        OnWelnerenManEstdateEndChanged();
                    }
                    RaisePropertyChanged(() => WelnerenManEstdateEnd);
                }
            }
        }
        #endregion

        #endregion

        #region Constructors
        /// <summary>
        /// Convenience form that passes true for isStartMarkingDirty.
        /// </summary>
        public VesselManagementDetailResponseViewModel(EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity; its fourth base argument forwards isStartMarkingDirty and its
        /// third is false, where the new-entity constructor passes true.
        /// </summary>
        public VesselManagementDetailResponseViewModel(EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Builds the child collections from the entity's lists that already exist.
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the VesselManagementDetailResponseViewModel class.
        /// </summary>
        public VesselManagementDetailResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) :
            base(new EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail(), context, true, isStartMarkingDirty, true)
        {

            // Runs before OnInitialised, so the collection properties are still null here, but any
            // lists OnCreated puts on the fresh entity are picked up by OnInitialised.
            OnCreated();

            // Builds the collections from the entity that OnCreated may have just filled.
            OnInitialised();
        }

        #endregion

        #region Methods
        /// <summary>
        /// Assigns both collection properties in every case, which keeps the rule that they are
        /// non-null after construction, then calls AfterInitialised.
        /// </summary>
        private void OnInitialised()
        {
            // Falls back to an empty collection when either Entity or its list is null, so callers
            // need not check for null.
            if (Entity != null && Entity.VesselResponsibilityServices != null)
            {
                // Creates one view model per child entity, in the list's order, each given the
                // same NavigationContext as this object; for a list of three services the
                // collection holds three wrappers.
                VesselResponsibilityServices = new SpecialisedObservableCollection<VesselResponsibilityServiceDetailsViewModel>(NavigationContext, Entity.VesselResponsibilityServices.Select(x => new VesselResponsibilityServiceDetailsViewModel(x, NavigationContext)));
            }
            else
            {
                // Same NavigationContext as the filled branch, only without starting items.
                VesselResponsibilityServices = new SpecialisedObservableCollection<VesselResponsibilityServiceDetailsViewModel>(NavigationContext);
            }
            if (Entity != null && Entity.VesselOfficeServices != null)
            {
                // Same wrapping as the responsibility list, producing one
                // VesselOfficeServiceDetailsViewModel per office service.
                VesselOfficeServices = new SpecialisedObservableCollection<VesselOfficeServiceDetailsViewModel>(NavigationContext, Entity.VesselOfficeServices.Select(x => new VesselOfficeServiceDetailsViewModel(x, NavigationContext)));
            }
            else
            {
                VesselOfficeServices = new SpecialisedObservableCollection<VesselOfficeServiceDetailsViewModel>(NavigationContext);
            }
            // Called after both collections are assigned, so it can rely on them being present.
            AfterInitialised();
        }
        /// <summary>
        /// Decides whether a VmoId change reaches the VmoIdChanged callback, skipping only a switch
        /// between the office-management and managing-owner keys.
        /// </summary>
        private void OnVmoIdChanged()
        {
            // False only when the pair is office-management with managing-owner in either order;
            // with the previous value managing-owner and the new one office-management the first
            // clause is false, while a null previous value makes both clauses true.
            bool raiseVmoIdChange = (VmoId != EnumsHelper.GetKeyValue(ManagementTypeApplicableForGeneratingCompany.VesselManagementType_OfficeManagement) || _previousVmoId != EnumsHelper.GetKeyValue(ManagementTypeApplicableForGeneratingCompany.VesselManagementType_ManagingOwner)) && (_previousVmoId != EnumsHelper.GetKeyValue(ManagementTypeApplicableForGeneratingCompany.VesselManagementType_OfficeManagement) || VmoId != EnumsHelper.GetKeyValue(ManagementTypeApplicableForGeneratingCompany.VesselManagementType_ManagingOwner));
            if (raiseVmoIdChange)
            {
                // Goes through RaiseVmoIdChanged so the null check on the delegate lives in one
                // place.
                RaiseVmoIdChanged();
            }
        }
        /// <summary>
        /// Invokes the callback only if one is attached.
        /// </summary>
        private void RaiseVmoIdChanged()
        {
            // The field is null when nobody subscribed or after Cleanup, and invoking a null
            // delegate would throw.
            if (VmoIdChanged != null)
            {
                VmoIdChanged();
            }
        }
        /// <summary>
        /// Releases the VmoIdChanged subscribers so this object stops holding references to their
        /// targets.
        /// </summary>
        public override void Cleanup()
        {
            if (VmoIdChanged != null)
            {
                // Assigning null drops every combined handler at once, including those added with
                // +=.
                VmoIdChanged = null;
            }
            // Called after the callback is cleared, so nothing in the base cleanup can fire
            // VmoIdChanged.
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Partial hook declarations: a call to one without an implementing declaration has no
        /// effect, and a Changing hook may rewrite its ref argument before the setter compares it.
        /// </summary>
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnCoyIdChanging(ref string value);
        partial void OnCoyIdChanged();
        partial void OnWelnerenAlternativeCodeChanging(ref string value);
        partial void OnWelnerenAlternativeCodeChanged();
        partial void OnWelnerenIdChanging(ref string value);
        partial void OnWelnerenIdChanged();
        /// <summary>
        /// VmoId declares only its Changing hook here; its Changed step is the private
        /// OnVmoIdChanged above.
        /// </summary>
        partial void OnVmoIdChanging(ref string value);
        partial void OnWelnerenBenOwnerChanging(ref string value);
        partial void OnWelnerenBenOwnerChanged();
        partial void OnWelnerenOwnerChanging(ref string value);
        partial void OnWelnerenOwnerChanged();
        partial void OnWelnerenRegOwnerChanging(ref string value);
        partial void OnWelnerenRegOwnerChanged();
        partial void OnWelnerenAuxcodeChanging(ref string value);
        partial void OnWelnerenAuxcodeChanged();
        partial void OnWelnerenVesselNameChanging(ref string value);
        partial void OnWelnerenVesselNameChanged();
        partial void OnWelnerenManageStartChanging(ref System.DateTime? value);
        partial void OnWelnerenManageStartChanged();
        partial void OnWelnerenManageEndChanging(ref System.DateTime? value);
        partial void OnWelnerenManageEndChanged();
        /// <summary>
        /// The Vessel hooks take the object type, so a Changing implementation can substitute a
        /// different VesselDetail instance.
        /// </summary>
        partial void OnVesselChanging(ref EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselDetail value);
        partial void OnVesselChanged();
        partial void OnVesselManagementOfficeTypeChanging(ref EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementOfficeTypeDetails value);
        partial void OnVesselManagementOfficeTypeChanged();
        partial void OnVesselBeneficiaryOwnerChanging(ref EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails value);
        partial void OnVesselBeneficiaryOwnerChanged();
        partial void OnVesselOwnerChanging(ref EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails value);
        partial void OnVesselOwnerChanged();
        partial void OnVesselRegisteredOwnerChanging(ref EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails value);
        partial void OnVesselRegisteredOwnerChanged();
        partial void OnCompanyGroupEffectiveClientChanging(ref EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails value);
        partial void OnCompanyGroupEffectiveClientChanged();
        /// <summary>
        /// The decimal hooks receive the nullable type, so a Changing implementation can also turn
        /// a value into null or null into a value.
        /// </summary>
        partial void OnWelnerenAuthOfficeLimitChanging(ref System.Decimal? value);
        partial void OnWelnerenAuthOfficeLimitChanged();
        partial void OnWelnerenAuthLevel1Changing(ref System.Decimal? value);
        partial void OnWelnerenAuthLevel1Changed();
        partial void OnWelnerenAuthLevel2Changing(ref System.Decimal? value);
        partial void OnWelnerenAuthLevel2Changed();
        partial void OnWelnerenAuthLevel3Changing(ref System.Decimal? value);
        partial void OnWelnerenAuthLevel3Changed();
        partial void OnWelnerenAuthVesselLimitChanging(ref System.Decimal? value);
        partial void OnWelnerenAuthVesselLimitChanged();
        /// <summary>
        /// The date hooks likewise work on nullable dates, so a Changing implementation may clear a
        /// date by setting value to null.
        /// </summary>
        partial void OnWelnerenPurchStartChanging(ref System.DateTime? value);
        partial void OnWelnerenPurchStartChanged();
        partial void OnWelnerenPurchEndChanging(ref System.DateTime? value);
        partial void OnWelnerenPurchEndChanged();
        partial void OnWelnerenManEstdateStartChanging(ref System.DateTime? value);
        partial void OnWelnerenManEstdateStartChanged();
        partial void OnWelnerenManEstdateEndChanging(ref System.DateTime? value);
        partial void OnWelnerenManEstdateEndChanged();
    }
}
