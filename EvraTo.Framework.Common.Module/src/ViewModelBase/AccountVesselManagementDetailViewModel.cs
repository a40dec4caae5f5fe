/*
 * Wraps an AccountVesselManagementDetail entity in bindable properties that use the same pattern
 * of reading through to the entity, writing only when the value differs and always notifying, and
 * adds change hooks around a few fields. VesId, VmoId, WelnerenAuxcode and WelnerenManageStart
 * call partial methods declared at the end. When no part implements one of those methods, the
 * compiler removes the calls to it, including the Changing hooks that take the value by ref. A
 * real change of VmoId goes to OnVmoIdChanged, which compares the new value with _previousVmoId
 * and invokes the public VmoIdChanged callback unless the switch is between the ManagingVessel and
 * ManagingOwner keys. Cleanup drops that callback before the base cleanup runs.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Windows.Interactivity;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This is Vessel Management Details class	
    /// </summary>
    public partial class AccountVesselManagementDetailViewModel : BaseEntityWrapper<AccountVesselManagementDetail>
    {
        /// <summary>
        /// As with the vessel wrapper, the base starts out holding a fresh, empty entity, so the
        /// setters work immediately. The literal true and isStartMarkingDirty pass straight
        /// through.
        /// </summary>
        public AccountVesselManagementDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new AccountVesselManagementDetail(), context, true, isStartMarkingDirty)
        {
            // This runs only after the base constructor has finished, so it can use every property
            // below.
            this.OnInitialised();
        }
        /// <summary>
        /// This is a public callback field, not an event. Any holder can replace or clear it with
        /// =, and it keeps a single delegate unless callers combine them with +=. This class
        /// invokes it from RaiseVmoIdChanged and sets it to null in Cleanup.
        /// </summary>
        public Action VmoIdChanged;
        /// <summary>
        /// This starts as null and is read by OnVmoIdChanged as the VmoId held before the current
        /// change.
        /// </summary>
        private string _previousVmoId;
        /// <summary>
        /// The callback is invoked only when one is set, so a view model with no listener, or one
        /// already cleaned up, raises nothing.
        /// </summary>
        private void RaiseVmoIdChanged()
        {
            if (this.VmoIdChanged != null)
            {
                this.VmoIdChanged();
            }
        }
        #region "WelnerenId"
        /// <summary>
        /// Gets/Sets value for WelnerenId
        /// </summary>
        public string WelnerenId
        {
            // Unwrapped, string getters return null, and the setter then ignores the assignment
            // entirely, with no dirty marking and no notification.
            get => this.Entity != null ? Entity.WelnerenId : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.WelnerenId, value))
                    {
                        this.Entity.WelnerenId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => WelnerenId);
                    
                }
            }
        }
        #endregion
        #region "VesId"
        /// <summary>
        /// Gets/Sets value for VesId
        /// </summary>
        public string VesId
        {
            get => this.Entity != null ? Entity.VesId : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesId, value))
                    {
                        this.Entity.VesId = value;
                        base.AddConditionalIsDirty();
                        // OnVesIdChanged fires only for a real difference, after both the entity
                        // write and the dirty mark but before the notification. An implementation
                        // therefore sees the new VesId while bound views still show the old one.
                        OnVesIdChanged();
                    }
                    // The VesId notification follows the hook, so listeners are told only after
                    // OnVesIdChanged has returned.
                    this.RaisePropertyChanged(() => VesId);
                    
                }
            }
        }
        #endregion
        /// <summary>
		/// Gets/Sets value for VmoId
		/// </summary>
		public string VmoId
        {
            get => this.Entity != null ? Entity.VmoId : default(string);
            set
            {
                if (this.Entity != null)
                {
                    // This hook runs before the equality test and takes value by ref, so an
                    // implementation may rewrite it, and the comparison, storage and notification
                    // then all use the rewritten value. Without an implementation the call
                    // vanishes and value is unchanged.
                    OnVmoIdChanging(ref value);
                    // If the changing hook turns the incoming value into the stored one, nothing
                    // is marked dirty and OnVmoIdChanged is skipped, though the notification still
                    // fires.
                    if (!Object.Equals(this.Entity.VmoId, value))
                    {
                        this.Entity.VmoId = value;
                        base.AddConditionalIsDirty();
                        // Entity.VmoId already holds the new value here, and OnVmoIdChanged reads
                        // it through the VmoId getter as the current side of its comparison.
                        OnVmoIdChanged();
                    }
                    // The VmoId notification comes after OnVmoIdChanged, so the VmoIdChanged
                    // callback runs before bound views hear of the new value.
                    this.RaisePropertyChanged(() => VmoId);
                    
                }
            }
        }
        #region "WelnerenAuxcode"
        /// <summary>
        /// Gets/Sets value for WelnerenAuxcode
        /// </summary>
        public string WelnerenAuxcode
        {
            get => this.Entity != null ? Entity.WelnerenAuxcode : default(string);
            set
            {
                if (this.Entity != null)
                {
                    // This is the same ref hook as for VmoId. For example, if an implementation
                    // maps " x" to "x" and "x" is already stored, the assignment becomes a no-op
                    // apart from the notification.
                    OnWelnerenAuxcodeChanging(ref value);
                    if (!Object.Equals(this.Entity.WelnerenAuxcode, value))
                    {
                        this.Entity.WelnerenAuxcode = value;
                        base.AddConditionalIsDirty();
                        OnWelnerenAuxcodeChanged();
                    }
                    this.RaisePropertyChanged(() => WelnerenAuxcode);
                    
                }
            }
        }
        #endregion
        #region "WelnerenContractCompany"
        /// <summary>
        /// Gets/Sets value for WelnerenContractCompany
        /// </summary>
        public string WelnerenContractCompany
        {
            get => this.Entity != null ? Entity.WelnerenContractCompany : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.WelnerenContractCompany, value))
                    {
                        this.Entity.WelnerenContractCompany = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => WelnerenContractCompany);
                    
                }
            }
        }
        #endregion
        #region "WelnerenManageStart"
        /// <summary>
        /// Gets/Sets value for WelnerenManageStart
        /// </summary>
        public Nullable<DateTime> WelnerenManageStart
        {
            // Nullable date getters return null when unwrapped, unlike the DateTime properties, so
            // a missing entity looks the same as an unset date.
            get => this.Entity != null ? Entity.WelnerenManageStart : default(Nullable<DateTime>);
            set
            {
                if (this.Entity != null)
                {
                    // Object.Equals on nullable dates treats null against null as equal, which
                    // does nothing but notify. Null against a date, or two different dates, stores
                    // the value and marks dirty.
                    if (!Object.Equals(this.Entity.WelnerenManageStart, value))
                    {
                        this.Entity.WelnerenManageStart = value;
                        base.AddConditionalIsDirty();
                        // This hook fires only on a real change of the start date, never for
                        // WelnerenManageEnd.
                        OnWelnerenManageStartChanged();
                    }
                    this.RaisePropertyChanged(() => WelnerenManageStart);
                    
                }
            }
        }
        #endregion
        #region "WelnerenManageEnd"
        /// <summary>
        /// Gets/Sets value for WelnerenManageEnd
        /// </summary>
        public Nullable<DateTime> WelnerenManageEnd
        {
            get => this.Entity != null ? Entity.WelnerenManageEnd : default(Nullable<DateTime>);
            set
            {
                if (this.Entity != null)
                {
                    // No check ties this end date to WelnerenManageStart, so an end before the
                    // start is stored as given.
                    if (!Object.Equals(this.Entity.WelnerenManageEnd, value))
                    {
                        this.Entity.WelnerenManageEnd = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => WelnerenManageEnd);
                    
                }
            }
        }
        #endregion
        #region "WelnerenAlternativeCode"
        /// <summary>
        /// Gets/Sets value for WelnerenAlternativeCode
        /// </summary>
        public string WelnerenAlternativeCode
        {
            get => this.Entity != null ? Entity.WelnerenAlternativeCode : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.WelnerenAlternativeCode, value))
                    {
                        this.Entity.WelnerenAlternativeCode = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => WelnerenAlternativeCode);
                    
                }
            }
        }
        #endregion
        #region "CoyId"
        /// <summary>
        /// Gets/Sets value for CoyId
        /// </summary>
        public string CoyId
        {
            get => this.Entity != null ? Entity.CoyId : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CoyId);
                    
                }
            }
        }
        #endregion
        #region "WelnerenRegOwner"
        /// <summary>
        /// Gets/Sets value for WelnerenRegOwner
        /// </summary>
        public string WelnerenRegOwner
        {
            get => this.Entity != null ? Entity.WelnerenRegOwner : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.WelnerenRegOwner, value))
                    {
                        this.Entity.WelnerenRegOwner = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => WelnerenRegOwner);
                    
                }
            }
        }
        #endregion
        #region "WelnerenVesselName"
        /// <summary>
        /// Gets/Sets value for WelnerenVesselName
        /// </summary>
        public string WelnerenVesselName
        {
            // This name is stored on the management entity itself and is not synchronised with
            // Vessel.VesName; changing one leaves the other as it was.
            get => this.Entity != null ? Entity.WelnerenVesselName : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.WelnerenVesselName, value))
                    {
                        this.Entity.WelnerenVesselName = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => WelnerenVesselName);
                    
                }
            }
        }
        #endregion
        #region "WelnerenPurchEnd"
        /// <summary>
        /// Gets/Sets value for WelnerenPurchEnd
        /// </summary>
        public Nullable<DateTime> WelnerenPurchEnd
        {
            // As with the management dates, the purchase start and end are set independently, and
            // neither setter reads the other.
            get => this.Entity != null ? Entity.WelnerenPurchEnd : default(Nullable<DateTime>);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.WelnerenPurchEnd, value))
                    {
                        this.Entity.WelnerenPurchEnd = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => WelnerenPurchEnd);
                    
                }
            }
        }
        #endregion
        #region "WelnerenPurchStart"
        /// <summary>
        /// Gets/Sets value for WelnerenPurchStart
        /// </summary>
        public Nullable<DateTime> WelnerenPurchStart
        {
            get => this.Entity != null ? Entity.WelnerenPurchStart : default(Nullable<DateTime>);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.WelnerenPurchStart, value))
                    {
                        this.Entity.WelnerenPurchStart = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => WelnerenPurchStart);
                    
                }
            }
        }
        #endregion
        #region "WelnerenManageActive"
        /// <summary>
        /// Gets/Sets value for WelnerenManageActive
        /// </summary>
        public int WelnerenManageActive
        {
            // The value is held as an int rather than a bool, so any integer is accepted; 2 over a
            // stored 1 is a change and marks dirty.
            get => this.Entity != null ? Entity.WelnerenManageActive : default(int);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.WelnerenManageActive, value))
                    {
                        this.Entity.WelnerenManageActive = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => WelnerenManageActive);
                    
                }
            }
        }
        #endregion
        #region "VesselManagementOfficeType"
        /// <summary>
        /// Gets/Sets value for VesselManagementOfficeType
        /// </summary>
        public AccountVesselManagementOfficeTypeDetail VesselManagementOfficeType
        {
            // For this reference-typed value, Object.Equals defers to the type's own Equals. If it
            // is a class without an override, that means reference identity, so assigning an
            // equal-looking copy counts as a change.
            get => this.Entity != null ? Entity.VesselManagementOfficeType : default(AccountVesselManagementOfficeTypeDetail);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesselManagementOfficeType, value))
                    {
                        this.Entity.VesselManagementOfficeType = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesselManagementOfficeType);
                    
                }
            }
        }
        #endregion
        #region "Vessel"
        /// <summary>
        /// Gets/Sets value for Vessel
        /// </summary>
        public AccountVesselDetail Vessel
        {
            // This holds the raw AccountVesselDetail entity, not an AccountVesselDetailViewModel.
            // Edits made later through that object's own fields go through none of this wrapper's
            // setters, so they neither mark this wrapper dirty nor raise a notification for
            // Vessel.
            get => this.Entity != null ? Entity.Vessel : default(AccountVesselDetail);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Vessel, value))
                    {
                        this.Entity.Vessel = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Vessel);
                    
                }
            }
        }
        #endregion
        #region "WelnerenAuthLevel1"
        /// <summary>
        /// Gets/Sets value for WelnerenAuthLevel1
        /// </summary>
        public Nullable<decimal> WelnerenAuthLevel1
        {
            // Decimal equality is by value, so assigning 1.00m where 1.0m is stored counts as
            // unchanged. Only the notification is raised, there is no dirty mark, and the stored
            // scale stays as it was.
            get => this.Entity != null ? Entity.WelnerenAuthLevel1 : default(Nullable<decimal>);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.WelnerenAuthLevel1, value))
                    {
                        this.Entity.WelnerenAuthLevel1 = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => WelnerenAuthLevel1);
                    
                }
            }
        }
        #endregion
        #region "WelnerenAuthLevel2"
        /// <summary>
        /// Gets/Sets value for WelnerenAuthLevel2
        /// </summary>
        public Nullable<decimal> WelnerenAuthLevel2
        {
            // The three AuthLevel values are independent; nothing enforces any ordering between
            // WelnerenAuthLevel1, 2 and 3.
            get => this.Entity != null ? Entity.WelnerenAuthLevel2 : default(Nullable<decimal>);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.WelnerenAuthLevel2, value))
                    {
                        this.Entity.WelnerenAuthLevel2 = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => WelnerenAuthLevel2);
                    
                }
            }
        }
        #endregion
        #region "WelnerenAuthLevel3"
        /// <summary>
        /// Gets/Sets value for WelnerenAuthLevel3
        /// </summary>
        public Nullable<decimal> WelnerenAuthLevel3
        {
            // Setting null over a stored amount is a change and marks dirty; null over null only
            // notifies.
            get => this.Entity != null ? Entity.WelnerenAuthLevel3 : default(Nullable<decimal>);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.WelnerenAuthLevel3, value))
                    {
                        this.Entity.WelnerenAuthLevel3 = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => WelnerenAuthLevel3);
                    
                }
            }
        }
        #endregion
        #region "WelnerenAuthOfficeLimit"
        /// <summary>
        /// Gets/Sets value for WelnerenAuthOfficeLimit
        /// </summary>
        public Nullable<decimal> WelnerenAuthOfficeLimit
        {
            // The office and vessel limits accept null, zero or negative amounts alike, because
            // the only test is inequality with the stored value.
            get => this.Entity != null ? Entity.WelnerenAuthOfficeLimit : default(Nullable<decimal>);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.WelnerenAuthOfficeLimit, value))
                    {
                        this.Entity.WelnerenAuthOfficeLimit = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => WelnerenAuthOfficeLimit);
                    
                }
            }
        }
        #endregion
        #region "WelnerenAuthVesselLimit"
        /// <summary>
        /// Gets/Sets value for WelnerenAuthVesselLimit
        /// </summary>
        public Nullable<decimal> WelnerenAuthVesselLimit
        {
            get => this.Entity != null ? Entity.WelnerenAuthVesselLimit : default(Nullable<decimal>);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.WelnerenAuthVesselLimit, value))
                    {
                        this.Entity.WelnerenAuthVesselLimit = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => WelnerenAuthVesselLimit);
                    
                }
            }
        }
        #endregion
        #region "CmpId"
        /// <summary>
        /// Gets/Sets value for CmpId
        /// </summary>
        public string CmpId
        {
            // CmpId and CoyId are separate entity fields, and setting one never updates the other.
            get => this.Entity != null ? Entity.CmpId : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CmpId, value))
                    {
                        this.Entity.CmpId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CmpId);
                    
                }
            }
        }
        #endregion
        #region "WelnerenGroupEffectiveClient"
        /// <summary>
        /// Gets/Sets value for WelnerenGroupEffectiveClient
        /// </summary>
        public string WelnerenGroupEffectiveClient
        {
            // This plain string field, like WelnerenOwner and WelnerenRegOwner, triggers no hook,
            // so changing it never reaches VmoIdChanged or any partial method.
            get => this.Entity != null ? Entity.WelnerenGroupEffectiveClient : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.WelnerenGroupEffectiveClient, value))
                    {
                        this.Entity.WelnerenGroupEffectiveClient = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => WelnerenGroupEffectiveClient);
                    
                }
            }
        }
        #endregion
        #region "VlkIdInvoiceType"
        /// <summary>
        /// Gets/Sets value for VlkIdInvoiceType
        /// </summary>
        public string VlkIdInvoiceType
        {
            // The value is stored as given; no lookup validates the key.
            get => this.Entity != null ? Entity.VlkIdInvoiceType : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VlkIdInvoiceType, value))
                    {
                        this.Entity.VlkIdInvoiceType = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VlkIdInvoiceType);
                    
                }
            }
        }
        #endregion
        #region "WelnerenOwner"
        /// <summary>
        /// Gets/Sets value for WelnerenOwner
        /// </summary>
        public string WelnerenOwner
        {
            get => this.Entity != null ? Entity.WelnerenOwner : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.WelnerenOwner, value))
                    {
                        this.Entity.WelnerenOwner = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => WelnerenOwner);
                    
                }
            }
        }
        #endregion
        /// <summary>
		/// Handles VmoIdChanged events of AccountVesselManagementDetailViewModel	
		/// </summary>
		private void OnVmoIdChanged()
        {
            // By operator precedence this is !((new == ManagingVessel && previous ==
            // ManagingOwner) || (previous == ManagingVessel && new == ManagingOwner)). For
            // example, previous ManagingOwner and new ManagingVessel makes the inner test true, so
            // nothing is raised. Previous ManagingOwner and new set to a key other than
            // ManagingVessel makes it false, so the callback runs.
            if (!(this.VmoId == EnumsHelper.GetKeyValue(ManagementTypeApplicableForGeneratingCompany.ManagingVessel) && this._previousVmoId == EnumsHelper.GetKeyValue(ManagementTypeApplicableForGeneratingCompany.ManagingOwner)
                || this._previousVmoId == EnumsHelper.GetKeyValue(ManagementTypeApplicableForGeneratingCompany.ManagingVessel) && this.VmoId == EnumsHelper.GetKeyValue(ManagementTypeApplicableForGeneratingCompany.ManagingOwner)))
            {
                this.RaiseVmoIdChanged();
            }
        }
        /// <summary>
        /// The callback is cleared first, so this view model no longer invokes or holds whatever
        /// delegate was attached. The base then runs its own cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (this.VmoIdChanged != null)
            {
                this.VmoIdChanged = null;
            }
            base.Cleanup();
        }
        /// <summary>
        /// These are partial method declarations: each is void, implicitly private and optional.
        /// When no part of the class implements one, its calls above are removed at compile time,
        /// argument evaluation included.
        /// </summary>
        partial void OnVesIdChanged();
        /// <summary>
        /// The ref parameter lets an implementation replace the incoming VmoId before it is
        /// compared and stored.
        /// </summary>
        partial void OnVmoIdChanging(ref string value);
        partial void OnWelnerenAuxcodeChanging(ref string value);
        /// <summary>
        /// This runs only after WelnerenAuxcode has actually changed, never for an assignment that
        /// leaves the value as it was.
        /// </summary>
        partial void OnWelnerenAuxcodeChanged();
        partial void OnWelnerenManageStartChanged();
    }
}
