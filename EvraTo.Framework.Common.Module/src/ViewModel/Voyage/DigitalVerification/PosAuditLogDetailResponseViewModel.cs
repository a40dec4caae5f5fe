/*
 * Wraps a PosAuditLogDetailResponse entity as a bindable view model and exposes each of its fields
 * as a property that reads from and writes to that entity. Every entity-backed setter follows one
 * sequence. It drops the assignment when no entity is wrapped, lets a partial Changing hook
 * rewrite the value, and compares the result with the stored value. Only on a difference does it
 * write the entity, call AddConditionalIsDirty and run the Changed hook, and then it raises the
 * property notification. Two extra flags, IsVesselRemark and ShowViewMoreCommand, live in private
 * fields rather than on the entity. SetRemarkContent derives IsVesselRemark from PoeId. The
 * constructor starts from a new entity and then calls OnCreated and OnInitialised in that order.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.ShipSure.DAL.Dao;

using EvraTo.Framework.Resource;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Helpers;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.DigitalVerification
{
    public partial class PosAuditLogDetailResponseViewModel : BaseEntityWrapper<PosAuditLogDetailResponse>
    {
        #region Properties
       
        /// <summary>
        ///  PolId
        /// </summary>
        public String PolId
        {
            // With no wrapped entity the getter returns null instead of throwing, so a binding
            // shows an empty value.
            get { return Entity != null ? Entity.PolId : default(String); }
            set
            {
                // The assignment is discarded with no error when no entity is wrapped. Because
                // this return comes before the notification at the end, no property change is
                // raised either.
                if (Entity == null)
                    return;

                // The hook gets the value by ref, so an implementation can replace it before the
                // comparison. If no implementing declaration exists, the C# compiler removes the
                // call and the value passes through unchanged.
                OnPolIdChanging(ref value);
                // Object.Equals compares strings by value. Assigning "A" over a stored "A" skips
                // the write, the dirty marking and the Changed hook. Null over null also counts as
                // equal, but null over "" counts as a change.
                if (!Object.Equals(Entity.PolId, value))
                {
                    Entity.PolId = value;
                    // Dirty marking is reached only for a real change, and only after the entity
                    // already holds the new value. Whether anything is actually flagged is decided
                    // inside the base wrapper.
                    AddConditionalIsDirty();
                    // The Changed hook runs after the entity write, so an implementation reading
                    // PolId through the getter sees the new value.
                    OnPolIdChanged();
                }
                // This call sits outside the equality check. It therefore fires on every
                // assignment while an entity is wrapped, including one that leaves the value
                // unchanged.
                RaisePropertyChanged(() => PolId);
            }
        }
        /// <summary>
        ///  VesId
        /// </summary>
        public String VesId
        {
            get { return Entity != null ? Entity.VesId : default(String); }
            set
            {
                if (Entity == null)
                    return;

                OnVesIdChanging(ref value);
                // The comparison uses the value as returned from OnVesIdChanging, not the value
                // the caller passed in.
                if (!Object.Equals(Entity.VesId, value))
                {
                    Entity.VesId = value;
                    AddConditionalIsDirty();
                    OnVesIdChanged();
                }
                RaisePropertyChanged(() => VesId);
            }
        }
        /// <summary>
        ///  PoeId
        /// </summary>
        public String PoeId
        {
            get { return Entity != null ? Entity.PoeId : default(String); }
            set
            {
                if (Entity == null)
                    return;

                OnPoeIdChanging(ref value);
                // Nothing in this setter refreshes IsVesselRemark. That flag changes only when
                // SetRemarkContent runs, which reads PoeId.
                if (!Object.Equals(Entity.PoeId, value))
                {
                    Entity.PoeId = value;
                    AddConditionalIsDirty();
                    OnPoeIdChanged();
                }
                RaisePropertyChanged(() => PoeId);
            }
        }
        /// <summary>
        ///  RecId
        /// </summary>
        public String RecId
        {
            get { return Entity != null ? Entity.RecId : default(String); }
            set
            {
                if (Entity == null)
                    return;

                OnRecIdChanging(ref value);
                // RecId is stored exactly as given, with no trimming or format check. "R1 " and
                // "R1" are different values and count as a change.
                if (!Object.Equals(Entity.RecId, value))
                {
                    Entity.RecId = value;
                    AddConditionalIsDirty();
                    OnRecIdChanged();
                }
                RaisePropertyChanged(() => RecId);
            }
        }
        /// <summary>
        ///  PlkId
        /// </summary>
        public String PlkId
        {
            get { return Entity != null ? Entity.PlkId : default(String); }
            set
            {
                if (Entity == null)
                    return;

                OnPlkIdChanging(ref value);
                if (!Object.Equals(Entity.PlkId, value))
                {
                    Entity.PlkId = value;
                    AddConditionalIsDirty();
                    OnPlkIdChanged();
                }
                RaisePropertyChanged(() => PlkId);
            }
        }
        /// <summary>
        ///  EventType
        /// </summary>
        public String EventType
        {
            get { return Entity != null ? Entity.EventType : default(String); }
            set
            {
                if (Entity == null)
                    return;

                OnEventTypeChanging(ref value);
                // The comparison is ordinal and case-sensitive. Replacing "update" with "Update"
                // is treated as a change and marks the wrapper dirty.
                if (!Object.Equals(Entity.EventType, value))
                {
                    Entity.EventType = value;
                    AddConditionalIsDirty();
                    OnEventTypeChanged();
                }
                RaisePropertyChanged(() => EventType);
            }
        }
        /// <summary>
        ///  Description
        /// </summary>
        public String Description
        {
            get { return Entity != null ? Entity.Description : default(String); }
            set
            {
                if (Entity == null)
                    return;

                OnDescriptionChanging(ref value);
                // Description has no length or emptiness rule here. An empty string is stored and
                // compared like any other value.
                if (!Object.Equals(Entity.Description, value))
                {
                    Entity.Description = value;
                    AddConditionalIsDirty();
                    OnDescriptionChanged();
                }
                RaisePropertyChanged(() => Description);
            }
        }
        /// <summary>
        ///  OldId
        /// </summary>
        public String OldId
        {
            get { return Entity != null ? Entity.OldId : default(String); }
            set
            {
                if (Entity == null)
                    return;

                OnOldIdChanging(ref value);
                // OldId and OldValue are separate properties. Setting one never touches the other,
                // so a caller that changes both must set each of them.
                if (!Object.Equals(Entity.OldId, value))
                {
                    Entity.OldId = value;
                    AddConditionalIsDirty();
                    OnOldIdChanged();
                }
                RaisePropertyChanged(() => OldId);
            }
        }
        /// <summary>
        ///  OldValue
        /// </summary>
        public String OldValue
        {
            get { return Entity != null ? Entity.OldValue : default(String); }
            set
            {
                if (Entity == null)
                    return;

                OnOldValueChanging(ref value);
                // OldValue goes through its own hook pair, so any rewrite in OnOldValueChanging
                // applies only to this field.
                if (!Object.Equals(Entity.OldValue, value))
                {
                    Entity.OldValue = value;
                    AddConditionalIsDirty();
                    OnOldValueChanged();
                }
                RaisePropertyChanged(() => OldValue);
            }
        }
        /// <summary>
        ///  NewId
        /// </summary>
        public String NewId
        {
            get { return Entity != null ? Entity.NewId : default(String); }
            set
            {
                if (Entity == null)
                    return;

                OnNewIdChanging(ref value);
                // NewId is independent of OldId. No check here requires them to differ or both to
                // be present.
                if (!Object.Equals(Entity.NewId, value))
                {
                    Entity.NewId = value;
                    AddConditionalIsDirty();
                    OnNewIdChanged();
                }
                RaisePropertyChanged(() => NewId);
            }
        }
        /// <summary>
        ///  NewValue
        /// </summary>
        public String NewValue
        {
            get { return Entity != null ? Entity.NewValue : default(String); }
            set
            {
                if (Entity == null)
                    return;

                OnNewValueChanging(ref value);
                // Like OldValue, NewValue is written and flagged only when it differs from the
                // entity's stored value.
                if (!Object.Equals(Entity.NewValue, value))
                {
                    Entity.NewValue = value;
                    AddConditionalIsDirty();
                    OnNewValueChanged();
                }
                RaisePropertyChanged(() => NewValue);
            }
        }
        /// <summary>
        ///  UserId
        /// </summary>
        public String UserId
        {
            get { return Entity != null ? Entity.UserId : default(String); }
            set
            {
                if (Entity == null)
                    return;

                OnUserIdChanging(ref value);
                // UserId and UserName are not kept in step by this class. Changing UserId leaves
                // UserName as it was.
                if (!Object.Equals(Entity.UserId, value))
                {
                    Entity.UserId = value;
                    AddConditionalIsDirty();
                    OnUserIdChanged();
                }
                RaisePropertyChanged(() => UserId);
            }
        }
        /// <summary>
        ///  UserName
        /// </summary>
        public String UserName
        {
            get { return Entity != null ? Entity.UserName : default(String); }
            set
            {
                if (Entity == null)
                    return;

                OnUserNameChanging(ref value);
                if (!Object.Equals(Entity.UserName, value))
                {
                    Entity.UserName = value;
                    AddConditionalIsDirty();
                    OnUserNameChanged();
                }
                RaisePropertyChanged(() => UserName);
            }
        }
        /// <summary>
        ///  RoleId
        /// </summary>
        public String RoleId
        {
            get { return Entity != null ? Entity.RoleId : default(String); }
            set
            {
                if (Entity == null)
                    return;

                OnRoleIdChanging(ref value);
                // RoleId and RoleName are also independent, each with its own dirty marking and
                // notification.
                if (!Object.Equals(Entity.RoleId, value))
                {
                    Entity.RoleId = value;
                    AddConditionalIsDirty();
                    OnRoleIdChanged();
                }
                RaisePropertyChanged(() => RoleId);
            }
        }
        /// <summary>
        ///  RoleName
        /// </summary>
        public String RoleName
        {
            get { return Entity != null ? Entity.RoleName : default(String); }
            set
            {
                if (Entity == null)
                    return;

                OnRoleNameChanging(ref value);
                if (!Object.Equals(Entity.RoleName, value))
                {
                    Entity.RoleName = value;
                    AddConditionalIsDirty();
                    OnRoleNameChanged();
                }
                RaisePropertyChanged(() => RoleName);
            }
        }
        /// <summary>
        ///  LogDateLocal
        /// </summary>
        public DateTime? LogDateLocal
        {
            // default(DateTime?) is null, so with no entity a binding sees no date rather than
            // DateTime.MinValue.
            get { return Entity != null ? Entity.LogDateLocal : default(DateTime?); }
            set
            {
                if (Entity == null)
                    return;

                OnLogDateLocalChanging(ref value);
                // For DateTime? both sides are boxed before Object.Equals compares them. Two nulls
                // are equal, and DateTime equality compares ticks while ignoring Kind. A Local
                // 10:00 and a Utc 10:00 therefore count as equal, and the write is skipped.
                if (!Object.Equals(Entity.LogDateLocal, value))
                {
                    Entity.LogDateLocal = value;
                    AddConditionalIsDirty();
                    OnLogDateLocalChanged();
                }
                RaisePropertyChanged(() => LogDateLocal);
            }
        }
        /// <summary>
        ///  LogDateUTC
        /// </summary>
        public DateTime? LogDateUTC
        {
            get { return Entity != null ? Entity.LogDateUTC : default(DateTime?); }
            set
            {
                if (Entity == null)
                    return;

                OnLogDateUTCChanging(ref value);
                // The setter neither converts the time nor checks its Kind. The value is stored as
                // given, and LogDateLocal is not derived from it.
                if (!Object.Equals(Entity.LogDateUTC, value))
                {
                    Entity.LogDateUTC = value;
                    AddConditionalIsDirty();
                    OnLogDateUTCChanged();
                }
                RaisePropertyChanged(() => LogDateUTC);
            }
        }
        /// <summary>
        ///  CrwId
        /// </summary>
        public String CrwId
        {
            get { return Entity != null ? Entity.CrwId : default(String); }
            set
            {
                if (Entity == null)
                    return;

                OnCrwIdChanging(ref value);
                // CrwId, CrwIdTp and CrwName are set separately. A change to one does not clear or
                // reload the others.
                if (!Object.Equals(Entity.CrwId, value))
                {
                    Entity.CrwId = value;
                    AddConditionalIsDirty();
                    OnCrwIdChanged();
                }
                RaisePropertyChanged(() => CrwId);
            }
        }
        /// <summary>
        ///  CrwIdTp
        /// </summary>
        public String CrwIdTp
        {
            get { return Entity != null ? Entity.CrwIdTp : default(String); }
            set
            {
                if (Entity == null)
                    return;

                OnCrwIdTpChanging(ref value);
                // CrwIdTp follows the same sequence: hook, compare, write, mark dirty, Changed
                // hook, notify.
                if (!Object.Equals(Entity.CrwIdTp, value))
                {
                    Entity.CrwIdTp = value;
                    AddConditionalIsDirty();
                    OnCrwIdTpChanged();
                }
                RaisePropertyChanged(() => CrwIdTp);
            }
        }
        /// <summary>
        ///  CrwName
        /// </summary>
        public String CrwName
        {
            get { return Entity != null ? Entity.CrwName : default(String); }
            set
            {
                if (Entity == null)
                    return;

                OnCrwNameChanging(ref value);
                if (!Object.Equals(Entity.CrwName, value))
                {
                    Entity.CrwName = value;
                    AddConditionalIsDirty();
                    OnCrwNameChanged();
                }
                RaisePropertyChanged(() => CrwName);
            }
        }
        /// <summary>
        ///  RnkId
        /// </summary>
        public String RnkId
        {
            get { return Entity != null ? Entity.RnkId : default(String); }
            set
            {
                if (Entity == null)
                    return;

                OnRnkIdChanging(ref value);
                // RnkId does not update RankShortCode or RankDescription. All three hold whatever
                // each setter last received.
                if (!Object.Equals(Entity.RnkId, value))
                {
                    Entity.RnkId = value;
                    AddConditionalIsDirty();
                    OnRnkIdChanged();
                }
                RaisePropertyChanged(() => RnkId);
            }
        }
        /// <summary>
        ///  RankShortCode
        /// </summary>
        public String RankShortCode
        {
            get { return Entity != null ? Entity.RankShortCode : default(String); }
            set
            {
                if (Entity == null)
                    return;

                OnRankShortCodeChanging(ref value);
                if (!Object.Equals(Entity.RankShortCode, value))
                {
                    Entity.RankShortCode = value;
                    AddConditionalIsDirty();
                    OnRankShortCodeChanged();
                }
                RaisePropertyChanged(() => RankShortCode);
            }
        }
        /// <summary>
        ///  RankDescription
        /// </summary>
        public String RankDescription
        {
            get { return Entity != null ? Entity.RankDescription : default(String); }
            set
            {
                if (Entity == null)
                    return;

                OnRankDescriptionChanging(ref value);
                // A null assigned over a stored non-null description is a change, so the entity
                // field becomes null and the wrapper is marked dirty.
                if (!Object.Equals(Entity.RankDescription, value))
                {
                    Entity.RankDescription = value;
                    AddConditionalIsDirty();
                    OnRankDescriptionChanged();
                }
                RaisePropertyChanged(() => RankDescription);
            }
        }
              

        #endregion

        #region Calculated Properties
       
        /// <summary>
        /// This value is held only in the view model. It is not written to the wrapped entity and
        /// not passed to AddConditionalIsDirty.
        /// </summary>
        private bool _isVesselRemark;
        public bool IsVesselRemark
        {
            get
            {
                return _isVesselRemark;
            }
            set
            {
                // Set receives the property expression and the backing field by ref. Unlike the
                // entity setters, nothing here checks Entity, so the flag can be set while no
                // entity is wrapped.
                Set<bool>(() => IsVesselRemark, ref _isVesselRemark, value);
            }
        }

        /// <summary>
        /// This flag is also kept outside the entity and starts as false, the default for bool.
        /// </summary>
        private bool _showViewMoreCommand;
        public bool ShowViewMoreCommand
        {
            get
            {
                return _showViewMoreCommand;
            }
            set
            {
                // It is updated through the same Set call as IsVesselRemark, with no dependence on
                // any entity field.
                Set<bool>(() => ShowViewMoreCommand, ref _showViewMoreCommand, value);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// New PosAuditLogDetailResponseViewModel Constructor
        /// </summary>		
        public PosAuditLogDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PosAuditLogDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            // By the time this runs, the base constructor has been handed a new
            // PosAuditLogDetailResponse. The entity setters therefore pass their null guard when
            // called from OnCreated.
            this.OnCreated();
            // OnInitialised runs after OnCreated, so it sees anything OnCreated has set.
            this.OnInitialised();
        }

        #endregion

        private void SetRemarkContent()
        {          
            // If PoeId is null, the && short-circuits and the flag is false. If PoeId equals the
            // key that EnumsHelper.GetKeyValue returns for VesselCommentsUpdated, the flag is
            // true. Any other string, for example one differing only in case, gives false.
            IsVesselRemark = this.PoeId != null && this.PoeId == EnumsHelper.GetKeyValue(POSAuditLogEventType.VesselCommentsUpdated);
        }
        /// <summary>
        /// Each property has a pair of declarations without bodies: a Changing hook that can
        /// rewrite the value by ref before the comparison, and a Changed hook that runs only after
        /// an actual write. An implementation can be supplied in another part of this partial
        /// class. Without one, C# removes the call entirely.
        /// </summary>
        partial void OnPolIdChanging(ref String value);
        partial void OnPolIdChanged();
        partial void OnVesIdChanging(ref String value);
        partial void OnVesIdChanged();
        partial void OnPoeIdChanging(ref String value);
        partial void OnPoeIdChanged();
        partial void OnRecIdChanging(ref String value);
        partial void OnRecIdChanged();
        partial void OnPlkIdChanging(ref String value);
        partial void OnPlkIdChanged();
        partial void OnEventTypeChanging(ref String value);
        partial void OnEventTypeChanged();
        partial void OnDescriptionChanging(ref String value);
        partial void OnDescriptionChanged();
        partial void OnOldIdChanging(ref String value);
        partial void OnOldIdChanged();
        partial void OnOldValueChanging(ref String value);
        partial void OnOldValueChanged();
        partial void OnNewIdChanging(ref String value);
        partial void OnNewIdChanged();
        partial void OnNewValueChanging(ref String value);
        partial void OnNewValueChanged();
        partial void OnUserIdChanging(ref String value);
        partial void OnUserIdChanged();
        partial void OnUserNameChanging(ref String value);
        partial void OnUserNameChanged();
        partial void OnRoleIdChanging(ref String value);
        partial void OnRoleIdChanged();
        partial void OnRoleNameChanging(ref String value);
        partial void OnRoleNameChanged();
        /// <summary>
        /// The date hooks take DateTime? by ref. An implementation can therefore replace the value
        /// with null or shift it before the equality test.
        /// </summary>
        partial void OnLogDateLocalChanging(ref DateTime? value);
        partial void OnLogDateLocalChanged();
        partial void OnLogDateUTCChanging(ref DateTime? value);
        partial void OnLogDateUTCChanged();
        partial void OnCrwIdChanging(ref String value);
        partial void OnCrwIdChanged();
        partial void OnCrwIdTpChanging(ref String value);
        partial void OnCrwIdTpChanged();
        partial void OnCrwNameChanging(ref String value);
        partial void OnCrwNameChanged();
        partial void OnRnkIdChanging(ref String value);
        partial void OnRnkIdChanged();
        partial void OnRankShortCodeChanging(ref String value);
        partial void OnRankShortCodeChanged();
        partial void OnRankDescriptionChanging(ref String value);
        partial void OnRankDescriptionChanged();
    }
}
