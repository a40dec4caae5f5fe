/*
 * Wraps an AccountVesselDetail entity so that each of its fields can be bound as a view-model
 * property with change notification and dirty tracking. The constructor hands a fresh entity to
 * BaseEntityWrapper and then calls OnInitialised. From then on, every property reads straight from
 * Entity and writes straight back to it. All setters follow one sequence: they do nothing when no
 * entity is wrapped, they write and call AddConditionalIsDirty only when Object.Equals reports a
 * difference, and they raise the notification whether or not the value moved. The class is
 * partial, so other parts may add members to the same type.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This is Vessel Details class	
    /// </summary>
    public partial class AccountVesselDetailViewModel : BaseEntityWrapper<AccountVesselDetail>
    {
        /// <summary>
        /// The base receives a newly created, empty AccountVesselDetail, so Entity is non-null
        /// right after construction and the setters below take effect. The literal true and
        /// isStartMarkingDirty are passed through unchanged for BaseEntityWrapper to interpret.
        /// </summary>
        public AccountVesselDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new AccountVesselDetail(), context, true, isStartMarkingDirty)
        {
            // This is called last, after the base constructor has stored the entity, so whatever
            // OnInitialised does can already read and write these properties.
            this.OnInitialised();
        }
        #region "VesId"
        /// <summary>
        /// Gets/Sets value for VesId
        /// </summary>
        public string VesId
        {
            // With no entity wrapped, the getter yields default(string), which is null, instead of
            // dereferencing Entity, so a binding sees an empty value rather than an exception.
            get => this.Entity != null ? Entity.VesId : default(string);
            set
            {
                // When Entity is null the assignment is dropped entirely: nothing is stored,
                // nothing is marked dirty and no notification is raised.
                if (this.Entity != null)
                {
                    // Object.Equals compares strings by content and treats two nulls as equal, but
                    // null and the empty string differ, so replacing null with "" counts as a
                    // change and reaches AddConditionalIsDirty.
                    if (!Object.Equals(this.Entity.VesId, value))
                    {
                        this.Entity.VesId = value;
                        // The entity is written before AddConditionalIsDirty is called, so the
                        // base already sees the new value when it handles the dirty state. An
                        // unchanged value never reaches this call.
                        base.AddConditionalIsDirty();
                    }
                    // This is raised on every assignment to a wrapped entity, even an equal one,
                    // so bound controls refresh while the dirty state stays put. The lambda form
                    // names the property through the compiler rather than a string, so a rename
                    // stays in step.
                    this.RaisePropertyChanged(() => VesId);
                    
                }
            }
        }
        #endregion
        #region "VssId"
        /// <summary>
        /// Gets/Sets value for VssId
        /// </summary>
        public string VssId
        {
            // VssId follows the VesId pattern exactly: it reads null when unwrapped, marks dirty
            // only on a real difference, and notifies on every accepted assignment.
            get => this.Entity != null ? Entity.VssId : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VssId, value))
                    {
                        this.Entity.VssId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VssId);
                    
                }
            }
        }
        #endregion
        #region "VtyId"
        /// <summary>
        /// Gets/Sets value for VtyId
        /// </summary>
        public string VtyId
        {
            // Each string identifier here is stored exactly as given. The setter neither trims nor
            // validates, so any string, whitespace included, reaches the entity.
            get => this.Entity != null ? Entity.VtyId : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VtyId, value))
                    {
                        this.Entity.VtyId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VtyId);
                    
                }
            }
        }
        #endregion
        #region "VesName"
        /// <summary>
        /// Gets/Sets value for VesName
        /// </summary>
        public string VesName
        {
            get => this.Entity != null ? Entity.VesName : default(string);
            set
            {
                if (this.Entity != null)
                {
                    // Case matters to the equality test: changing "abc" to "ABC" is a difference,
                    // so the entity is written and marked dirty.
                    if (!Object.Equals(this.Entity.VesName, value))
                    {
                        this.Entity.VesName = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesName);
                    
                }
            }
        }
        #endregion
        #region "VesFlag"
        /// <summary>
        /// Gets/Sets value for VesFlag
        /// </summary>
        public string VesFlag
        {
            // The value is free text; the setter does not restrict it to any set of codes.
            get => this.Entity != null ? Entity.VesFlag : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesFlag, value))
                    {
                        this.Entity.VesFlag = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesFlag);
                    
                }
            }
        }
        #endregion
        #region "VesPostFix"
        /// <summary>
        /// Gets/Sets value for VesPostFix
        /// </summary>
        public int VesPostFix
        {
            // For int properties the unwrapped default is 0, so a missing entity and a stored zero
            // read the same through this getter.
            get => this.Entity != null ? Entity.VesPostFix : default(int);
            set
            {
                if (this.Entity != null)
                {
                    // Both ints are boxed and compared by value. With 3 stored, assigning 3 only
                    // raises the notification, while assigning 4 writes the entity and calls
                    // AddConditionalIsDirty.
                    if (!Object.Equals(this.Entity.VesPostFix, value))
                    {
                        this.Entity.VesPostFix = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesPostFix);
                    
                }
            }
        }
        #endregion
        #region "VesInsur"
        /// <summary>
        /// Gets/Sets value for VesInsur
        /// </summary>
        public int VesInsur
        {
            // Any int is accepted, negatives included; no range check stands between the caller
            // and the entity.
            get => this.Entity != null ? Entity.VesInsur : default(int);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesInsur, value))
                    {
                        this.Entity.VesInsur = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesInsur);
                    
                }
            }
        }
        #endregion
        #region "VesFh"
        /// <summary>
        /// Gets/Sets value for VesFh
        /// </summary>
        public int VesFh
        {
            // The view model keeps no copy of its own. Reading back always goes through Entity, so
            // a value written directly on the entity is what this getter returns.
            get => this.Entity != null ? Entity.VesFh : default(int);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesFh, value))
                    {
                        this.Entity.VesFh = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesFh);
                    
                }
            }
        }
        #endregion
        #region "VesCountFit"
        /// <summary>
        /// Gets/Sets value for VesCountFit
        /// </summary>
        public int VesCountFit
        {
            get => this.Entity != null ? Entity.VesCountFit : default(int);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesCountFit, value))
                    {
                        this.Entity.VesCountFit = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesCountFit);
                    
                }
            }
        }
        #endregion
        #region "VesUpdatedBy"
        /// <summary>
        /// Gets/Sets value for VesUpdatedBy
        /// </summary>
        public string VesUpdatedBy
        {
            // This setter is as plain as the others. Assigning VesUpdatedOn or any other field
            // does not fill this value, so callers must set it themselves.
            get => this.Entity != null ? Entity.VesUpdatedBy : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesUpdatedBy, value))
                    {
                        this.Entity.VesUpdatedBy = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesUpdatedBy);
                    
                }
            }
        }
        #endregion
        #region "VesUpdatedOn"
        /// <summary>
        /// Gets/Sets value for VesUpdatedOn
        /// </summary>
        public DateTime VesUpdatedOn
        {
            // Unwrapped, the getter yields default(DateTime), which is DateTime.MinValue, not a
            // null.
            get => this.Entity != null ? Entity.VesUpdatedOn : default(DateTime);
            set
            {
                if (this.Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind, so the same clock reading
                    // assigned as Local over a stored Utc value counts as unchanged and is not
                    // marked dirty.
                    if (!Object.Equals(this.Entity.VesUpdatedOn, value))
                    {
                        this.Entity.VesUpdatedOn = value;
                        base.AddConditionalIsDirty();
                    }
                    // The notification still fires for an equal DateTime, so re-sending the same
                    // date refreshes bindings without making the record dirty.
                    this.RaisePropertyChanged(() => VesUpdatedOn);
                    
                }
            }
        }
        #endregion
        #region "VesConversion"
        /// <summary>
        /// Gets/Sets value for VesConversion
        /// </summary>
        public int VesConversion
        {
            // Setting 0 on a wrapped entity whose value is already 0 leaves the dirty state
            // unchanged, although listeners still hear a notification.
            get => this.Entity != null ? Entity.VesConversion : default(int);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesConversion, value))
                    {
                        this.Entity.VesConversion = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesConversion);
                    
                }
            }
        }
        #endregion
        #region "VesHideCrew"
        /// <summary>
        /// Gets/Sets value for VesHideCrew
        /// </summary>
        public bool VesHideCrew
        {
            // Unwrapped, bool properties read false, which cannot be told apart from a stored
            // false.
            get => this.Entity != null ? Entity.VesHideCrew : default(bool);
            set
            {
                if (this.Entity != null)
                {
                    // Flipping true to false or back marks dirty; assigning true over true only
                    // notifies.
                    if (!Object.Equals(this.Entity.VesHideCrew, value))
                    {
                        this.Entity.VesHideCrew = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesHideCrew);
                    
                }
            }
        }
        #endregion
        #region "VesOnboard"
        /// <summary>
        /// Gets/Sets value for VesOnboard
        /// </summary>
        public bool VesOnboard
        {
            get => this.Entity != null ? Entity.VesOnboard : default(bool);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesOnboard, value))
                    {
                        this.Entity.VesOnboard = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesOnboard);
                    
                }
            }
        }
        #endregion
        #region "VesOnboard2"
        /// <summary>
        /// Gets/Sets value for VesOnboard2
        /// </summary>
        public int VesOnboard2
        {
            // VesOnboard2 is an int kept apart from the bool VesOnboard; setting either one leaves
            // the other untouched.
            get => this.Entity != null ? Entity.VesOnboard2 : default(int);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesOnboard2, value))
                    {
                        this.Entity.VesOnboard2 = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesOnboard2);
                    
                }
            }
        }
        #endregion
        #region "VesEvrato"
        /// <summary>
        /// Gets/Sets value for VesEvrato
        /// </summary>
        public bool VesEvrato
        {
            get => this.Entity != null ? Entity.VesEvrato : default(bool);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesEvrato, value))
                    {
                        this.Entity.VesEvrato = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesEvrato);
                    
                }
            }
        }
        #endregion
        #region "MetId"
        /// <summary>
        /// Gets/Sets value for MetId
        /// </summary>
        public string MetId
        {
            // String key fields such as MetId are not checked against any list, so an unknown key
            // is stored just like a known one.
            get => this.Entity != null ? Entity.MetId : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.MetId, value))
                    {
                        this.Entity.MetId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => MetId);
                    
                }
            }
        }
        #endregion
        #region "OceId"
        /// <summary>
        /// Gets/Sets value for OceId
        /// </summary>
        public string OceId
        {
            get => this.Entity != null ? Entity.OceId : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.OceId, value))
                    {
                        this.Entity.OceId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OceId);
                    
                }
            }
        }
        #endregion
        #region "VesDgConsump"
        /// <summary>
        /// Gets/Sets value for VesDgConsump
        /// </summary>
        public string VesDgConsump
        {
            // The value is held as a string, so "5" and "5.0" differ under Object.Equals, and
            // replacing one with the other marks dirty.
            get => this.Entity != null ? Entity.VesDgConsump : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesDgConsump, value))
                    {
                        this.Entity.VesDgConsump = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesDgConsump);
                    
                }
            }
        }
        #endregion
        #region "VesGroup"
        /// <summary>
        /// Gets/Sets value for VesGroup
        /// </summary>
        public string VesGroup
        {
            // The equality test uses the entity's current value at assignment time. If something
            // has written Entity.VesGroup directly, this setter compares against that newer value,
            // and no notification was raised for the direct write.
            get => this.Entity != null ? Entity.VesGroup : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesGroup, value))
                    {
                        this.Entity.VesGroup = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesGroup);
                    
                }
            }
        }
        #endregion
        #region "VesMeConsump"
        /// <summary>
        /// Gets/Sets value for VesMeConsump
        /// </summary>
        public string VesMeConsump
        {
            get => this.Entity != null ? Entity.VesMeConsump : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesMeConsump, value))
                    {
                        this.Entity.VesMeConsump = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesMeConsump);
                    
                }
            }
        }
        #endregion
        #region "VesPortRegId"
        /// <summary>
        /// Gets/Sets value for VesPortRegId
        /// </summary>
        public string VesPortRegId
        {
            get => this.Entity != null ? Entity.VesPortRegId : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesPortRegId, value))
                    {
                        this.Entity.VesPortRegId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesPortRegId);
                    
                }
            }
        }
        #endregion
        #region "VhtId"
        /// <summary>
        /// Gets/Sets value for VhtId
        /// </summary>
        public string VhtId
        {
            // Assigning null over a stored string is a change: it clears the entity field and
            // marks dirty.
            get => this.Entity != null ? Entity.VhtId : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VhtId, value))
                    {
                        this.Entity.VhtId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VhtId);
                    
                }
            }
        }
        #endregion
        #region "VdgId"
        /// <summary>
        /// Gets/Sets value for VdgId
        /// </summary>
        public string VdgId
        {
            get => this.Entity != null ? Entity.VdgId : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VdgId, value))
                    {
                        this.Entity.VdgId = value;
                        base.AddConditionalIsDirty();
                    }
                    // As in every setter, the entity is updated before the notification, so
                    // handlers that read VdgId during the event already see the new value.
                    this.RaisePropertyChanged(() => VdgId);
                    
                }
            }
        }
        #endregion
        #region "VesSecondClassSociety"
        /// <summary>
        /// Gets/Sets value for VesSecondClassSociety
        /// </summary>
        public string VesSecondClassSociety
        {
            get => this.Entity != null ? Entity.VesSecondClassSociety : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesSecondClassSociety, value))
                    {
                        this.Entity.VesSecondClassSociety = value;
                        base.AddConditionalIsDirty();
                    }
                    // Only this property's own name is announced; no dependent or aggregate
                    // property is notified when it changes.
                    this.RaisePropertyChanged(() => VesSecondClassSociety);
                    
                }
            }
        }
        #endregion
    }
}
