/*
 * Wraps a response that pairs a synced and an unsynced crew record, and exposes each of its fields
 * as a bindable property that reads from and writes through to the wrapped entity. Derived display
 * values are kept in this wrapper's own fields, not in the entity: the two formatted full names,
 * the login email and the temporary-PCN flag. OnInitialised computes them from the entity's
 * current properties, at construction and again from OnEntityChanged. None of the entity-backed
 * setters calls OnInitialised. Setting a name, email or PCN property on its own therefore leaves
 * the derived values as they were until OnInitialised runs again.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CombineCrewDetailResponseViewModel : BaseEntityWrapper<CombineCrewDetailResponse>
    {
        /// <summary>
        /// The derived values are held in plain fields. Their setters raise property-changed but
        /// never call AddConditionalIsDirty, so recomputing them does not mark the wrapper dirty.
        /// </summary>
        private string _syncCrewFullName;
        private string _unsyncCrewFullName;
        private bool _isChecked;
        private bool _isEnabled;
        /// <summary>
        /// Backs ShipsureLoginEmail. OnInitialised leaves it null unless IsUnsyncEmailUseForLogin
        /// is true and UnsyncEmailAddress is non-blank.
        /// </summary>
        private string _shipsureLoginEmail;
        /// <summary>
        /// Defaults to false. OnInitialised does not reset it when either PCN number is blank, so
        /// after the entity is replaced it can keep the value worked out from the previous
        /// response.
        /// </summary>
        private bool _isTempPCN;

        /// <summary>
        /// This property shows the pattern every entity-backed property below follows. With no
        /// entity, the getter returns null and the setter does nothing at all, not even raise
        /// property-changed. With an entity, a value that Equals the stored one leaves the dirty
        /// state alone, but property-changed is still raised.
        /// </summary>
        public string SyncCrewId
        {
            get
            {
                return Entity?.SyncCrewId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SyncCrewId, value))
                    {
                        Entity.SyncCrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SyncCrewId);
                }
            }
        }

        public string SyncWrkId
        {
            get
            {
                return Entity?.SyncWrkId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SyncWrkId, value))
                    {
                        Entity.SyncWrkId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SyncWrkId);
                }
            }
        }

        /// <summary>
        /// The three name parts are only read by SetSyncCrewName. Changing one after initialisation
        /// does not update SyncCrewFullName until OnInitialised runs again.
        /// </summary>
        public string SyncCrewFirstName
        {
            get
            {
                return Entity?.SyncCrewFirstName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SyncCrewFirstName, value))
                    {
                        Entity.SyncCrewFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SyncCrewFirstName);
                }
            }
        }

        /// <summary>
        /// The spelling Middel matches the entity member it wraps. Renaming it here alone would
        /// break the Entity.SyncCrewMiddelName access and any binding to this name.
        /// </summary>
        public string SyncCrewMiddelName
        {
            get
            {
                return Entity?.SyncCrewMiddelName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SyncCrewMiddelName, value))
                    {
                        Entity.SyncCrewMiddelName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SyncCrewMiddelName);
                }
            }
        }

        public string SyncCrewLastName
        {
            get
            {
                return Entity?.SyncCrewLastName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SyncCrewLastName, value))
                    {
                        Entity.SyncCrewLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SyncCrewLastName);
                }
            }
        }

        public string SyncRankDescription
        {
            get
            {
                return Entity?.SyncRankDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SyncRankDescription, value))
                    {
                        Entity.SyncRankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SyncRankDescription);
                }
            }
        }

        public string SyncDepartmentShortCode
        {
            get
            {
                return Entity?.SyncDepartmentShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SyncDepartmentShortCode, value))
                    {
                        Entity.SyncDepartmentShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SyncDepartmentShortCode);
                }
            }
        }

        /// <summary>
        /// Compared with UnsyncPcnNumber only inside OnInitialised. A later set does not recompute
        /// IsTempPCN.
        /// </summary>
        public string SyncPcnNumber
        {
            get
            {
                return Entity?.SyncPcnNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SyncPcnNumber, value))
                    {
                        Entity.SyncPcnNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SyncPcnNumber);
                }
            }
        }

        /// <summary>
        /// Equals on two nullable dates boxes both values. A null set over a stored null counts as
        /// equal and leaves the dirty state alone, while a null set over a date counts as a change.
        /// </summary>
        public DateTime? SyncSignOnDate
        {
            get
            {
                return Entity?.SyncSignOnDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SyncSignOnDate, value))
                    {
                        Entity.SyncSignOnDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SyncSignOnDate);
                }
            }
        }

        public DateTime? SyncDueReliefDate
        {
            get
            {
                return Entity?.SyncDueReliefDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SyncDueReliefDate, value))
                    {
                        Entity.SyncDueReliefDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SyncDueReliefDate);
                }
            }
        }

        /// <summary>
        /// The Unsync properties mirror the Sync ones for the second record of the pair, with the
        /// same null-entity and dirty rules.
        /// </summary>
        public string UnsyncCrewId
        {
            get
            {
                return Entity?.UnsyncCrewId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnsyncCrewId, value))
                    {
                        Entity.UnsyncCrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnsyncCrewId);
                }
            }
        }

        public string UnsyncWrkId
        {
            get
            {
                return Entity?.UnsyncWrkId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnsyncWrkId, value))
                    {
                        Entity.UnsyncWrkId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnsyncWrkId);
                }
            }
        }

        public string UnsyncCrewFirstName
        {
            get
            {
                return Entity?.UnsyncCrewFirstName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnsyncCrewFirstName, value))
                    {
                        Entity.UnsyncCrewFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnsyncCrewFirstName);
                }
            }
        }

        public string UnsyncCrewMiddelName
        {
            get
            {
                return Entity?.UnsyncCrewMiddelName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnsyncCrewMiddelName, value))
                    {
                        Entity.UnsyncCrewMiddelName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnsyncCrewMiddelName);
                }
            }
        }

        public string UnsyncCrewLastName
        {
            get
            {
                return Entity?.UnsyncCrewLastName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnsyncCrewLastName, value))
                    {
                        Entity.UnsyncCrewLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnsyncCrewLastName);
                }
            }
        }

        public string UnsyncRankDescription
        {
            get
            {
                return Entity?.UnsyncRankDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnsyncRankDescription, value))
                    {
                        Entity.UnsyncRankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnsyncRankDescription);
                }
            }
        }

        public string UnsyncDepartmentShortCode
        {
            get
            {
                return Entity?.UnsyncDepartmentShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnsyncDepartmentShortCode, value))
                    {
                        Entity.UnsyncDepartmentShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnsyncDepartmentShortCode);
                }
            }
        }

        public string UnsyncPcnNumber
        {
            get
            {
                return Entity?.UnsyncPcnNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnsyncPcnNumber, value))
                    {
                        Entity.UnsyncPcnNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnsyncPcnNumber);
                }
            }
        }

        public DateTime? UnsyncSignOnDate
        {
            get
            {
                return Entity?.UnsyncSignOnDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnsyncSignOnDate, value))
                    {
                        Entity.UnsyncSignOnDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnsyncSignOnDate);
                }
            }
        }

        public DateTime? UnsyncDueReliefDate
        {
            get
            {
                return Entity?.UnsyncDueReliefDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnsyncDueReliefDate, value))
                    {
                        Entity.UnsyncDueReliefDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnsyncDueReliefDate);
                }
            }
        }

        public string SyncRankId
        {
            get
            {
                return Entity?.SyncRankId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SyncRankId, value))
                    {
                        Entity.SyncRankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SyncRankId);
                }
            }
        }

        public string SyncEmailAddress
        {
            get
            {
                return Entity?.SyncEmailAddress;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SyncEmailAddress, value))
                    {
                        Entity.SyncEmailAddress = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SyncEmailAddress);
                }
            }
        }

        /// <summary>
        /// Feeds ShipsureLoginEmail only when IsUnsyncEmailUseForLogin is also true. A
        /// whitespace-only address is treated as absent.
        /// </summary>
        public string UnsyncEmailAddress
        {
            get
            {
                return Entity?.UnsyncEmailAddress;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnsyncEmailAddress, value))
                    {
                        Entity.UnsyncEmailAddress = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnsyncEmailAddress);
                }
            }
        }

        /// <summary>
        /// With no entity the getter returns false, so a missing response reads the same as a
        /// stored false. A set made while there is no entity is discarded.
        /// </summary>
        public bool IsUnsyncEmailUseForLogin
        {
            get
            {
                return Entity?.IsUnsyncEmailUseForLogin ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsUnsyncEmailUseForLogin, value))
                    {
                        Entity.IsUnsyncEmailUseForLogin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsUnsyncEmailUseForLogin);
                }
            }
        }

        public string SyncSetId
        {
            get
            {
                return Entity?.SyncSetId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SyncSetId, value))
                    {
                        Entity.SyncSetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SyncSetId);
                }
            }
        }

        public string SyncSvlId
        {
            get
            {
                return Entity?.SyncSvlId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SyncSvlId, value))
                    {
                        Entity.SyncSvlId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SyncSvlId);
                }
            }
        }


        /// <summary>
        /// A fresh, empty response is wrapped, so the full names, login email and IsTempPCN are
        /// built again from the crew's response once it is set.
        /// </summary>
        public CombineCrewDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CombineCrewDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            // At this point the entity is a new, empty response. If its fields are all unset, both
            // full names come out null, ShipsureLoginEmail is null and IsTempPCN stays false.
            OnInitialised();
        }

        /// <summary>
        /// The crew's response is set after construction, so the derived values are worked out
        /// again from it.
        /// </summary>
        protected override void OnEntityChanged()
        {
            // Each derived property is reassigned through its setter, so bindings to the full
            // names, the login email and IsTempPCN are refreshed as well. The one exception is
            // IsTempPCN when a PCN number is blank.
            OnInitialised();
        }

        private void OnInitialised()
        {
            // Each step reads only entity-backed properties and writes its own derived property.
            // Reordering these calls does not change their results.
            SetSyncCrewName();
            SetUnsyncCrewName();
            // The login email is shown only when the unsynced record is flagged for login and has
            // a non-blank address; otherwise it is null, even if an address exists.
            ShipsureLoginEmail = (IsUnsyncEmailUseForLogin && !String.IsNullOrWhiteSpace(UnsyncEmailAddress)) ? UnsyncEmailAddress : null;
            // The flag is only worked out when both numbers are present. If either is blank,
            // IsTempPCN keeps whatever value it already had.
            if(!String.IsNullOrWhiteSpace(SyncPcnNumber) && !String.IsNullOrWhiteSpace(UnsyncPcnNumber))
            {
                // The comparison is ordinal and case-sensitive, and no trimming is done, so
                // differing only in case or surrounding spaces still counts as a mismatch.
                IsTempPCN = !SyncPcnNumber.Equals(UnsyncPcnNumber);
            }
        }

        /// <summary>
        /// Builds "Last, First Middle" and skips any blank part along with its separator. For
        /// example, last "Smith", first "Ann" and middle "Lee" give "Smith, Ann Lee"; last "Smith"
        /// alone gives "Smith"; first "Ann" with middle "Lee" gives "Ann Lee". If every part is
        /// blank, the result is the raw last name, which may be null or whitespace.
        /// </summary>
        private void SetSyncCrewName()
        {
            // Starting from the raw last name lets the next two steps test whether anything has
            // been built yet. That test is how they choose between appending with a separator and
            // using a part on its own.
            SyncCrewFullName = SyncCrewLastName;
            // The comma appears only when both last and first names are non-blank. Otherwise
            // whichever of them is non-blank is kept.
            SyncCrewFullName = (!String.IsNullOrWhiteSpace(SyncCrewFullName) && !String.IsNullOrWhiteSpace(SyncCrewFirstName)) ? SyncCrewFullName + ", " + SyncCrewFirstName : !String.IsNullOrWhiteSpace(SyncCrewFirstName) ? SyncCrewFirstName : SyncCrewFullName;
            // The middle name is appended after a space, or stands alone when nothing has been
            // built so far.
            SyncCrewFullName = (!String.IsNullOrWhiteSpace(SyncCrewFullName) && !String.IsNullOrWhiteSpace(SyncCrewMiddelName)) ? SyncCrewFullName + " " + SyncCrewMiddelName : !String.IsNullOrWhiteSpace(SyncCrewMiddelName) ? SyncCrewMiddelName : SyncCrewFullName;
        }
        /// <summary>
        /// Uses the same rules as SetSyncCrewName, applied to the unsynced record's names, so the
        /// two columns format alike. Any change to the format should be made in both methods.
        /// </summary>
        private void SetUnsyncCrewName()
        {
            // The unsynced name is formatted the same way, starting from the raw last name so the
            // following steps can tell whether anything has been built.
            UnsyncCrewFullName = UnsyncCrewLastName;
            // For example, a whitespace-only last name with first name "Ann" gives "Ann", and the
            // blank last name is dropped. A null last name with a null first name keeps the value
            // null.
            UnsyncCrewFullName = (!String.IsNullOrWhiteSpace(UnsyncCrewFullName) && !String.IsNullOrWhiteSpace(UnsyncCrewFirstName)) ? UnsyncCrewFullName + ", " + UnsyncCrewFirstName : !String.IsNullOrWhiteSpace(UnsyncCrewFirstName) ? UnsyncCrewFirstName : UnsyncCrewFullName;
            // For example, with both last and first names blank and middle name "Lee", the full
            // name becomes "Lee". If the middle name is also blank, the value built so far is kept
            // unchanged, including null or whitespace.
            UnsyncCrewFullName = (!String.IsNullOrWhiteSpace(UnsyncCrewFullName) && !String.IsNullOrWhiteSpace(UnsyncCrewMiddelName)) ? UnsyncCrewFullName + " " + UnsyncCrewMiddelName : !String.IsNullOrWhiteSpace(UnsyncCrewMiddelName) ? UnsyncCrewMiddelName : UnsyncCrewFullName;
        }

        /// <summary>
        /// Assigned three times in a row by SetSyncCrewName, and each assignment raises
        /// property-changed, so bindings may see the intermediate partial names.
        /// </summary>
        public string SyncCrewFullName
        {
            get { return _syncCrewFullName; }
            set
            {
                _syncCrewFullName = value;
                RaisePropertyChanged(() => SyncCrewFullName);
            }
        }

        /// <summary>
        /// Same as SyncCrewFullName: it is set repeatedly during formatting, and its setter raises
        /// property-changed every time, even for an unchanged value.
        /// </summary>
        public string UnsyncCrewFullName
        {
            get { return _unsyncCrewFullName; }
            set
            {
                _unsyncCrewFullName = value;
                RaisePropertyChanged(() => UnsyncCrewFullName);
            }
        }

        /// <summary>
        /// Publicly settable, but any value set here is replaced the next time OnInitialised runs.
        /// Setting it does not write anything to the entity.
        /// </summary>
        public string ShipsureLoginEmail
        {
            get { return _shipsureLoginEmail; }
            set
            {
                _shipsureLoginEmail = value;
                RaisePropertyChanged(() => ShipsureLoginEmail);
            }
        }

        /// <summary>
        /// True when both PCN numbers are present and differ by ordinal comparison. For example,
        /// synced "A12" and unsynced "a12" give true, and "A12" against "A12" gives false. Setting
        /// it directly does not touch the entity, and OnInitialised may overwrite it.
        /// </summary>
        public bool IsTempPCN
        {
            get { return _isTempPCN; }
            set
            {
                _isTempPCN = value;
                RaisePropertyChanged(() => IsTempPCN);
            }
        }
    }
}
