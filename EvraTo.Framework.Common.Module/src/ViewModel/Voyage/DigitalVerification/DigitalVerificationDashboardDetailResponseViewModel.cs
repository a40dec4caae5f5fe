/*
 * Exposes one row of the per-vessel verification dashboard as bindable properties over a single
 * response entity, which the constructor creates empty and hands to the base wrapper. Each getter
 * reads straight from that entity and each setter writes straight into it, so the entity is the
 * only state the properties share and there is no cached copy to keep in step. The fields form
 * groups for the vessel side, the office side and the Lloyd side, each with counts, dates and a
 * verifier name with rank or role, plus one applicability flag. Extra behaviour per property is
 * attached through the paired partial Changing and Changed hooks declared at the end of the class.
 */
using System;
using System.Linq.Expressions;
using System.Xml.Serialization;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.DigitalVerification
{
    public partial  class DigitalVerificationDashboardDetailResponseViewModel : BaseEntityWrapper<DigitalVerificationDashboardDetailResponse>
    {					
		#region Properties

		/// <summary>
		/// Per-vessel dashboard row. Every setter follows the same order: the Changing hook may
		/// rewrite the value, then the value is compared and stored, the record is marked dirty,
		/// the Changed hook runs, and the notification is raised.
		/// </summary>
		public System.String IdentityId
        {
            // Reading calls no hook and marks nothing dirty, so a grid can read every column as
            // often as it likes without changing the record's state.
            get
            {
               // Returns null rather than throwing when no entity is wrapped.
               return Entity == null ? null : Entity.IdentityId;
            }
               
            // The incoming value is the setter's own parameter, so when the Changing hook rewrites
            // it through ref, the caller's variable is left as it was.
            set
            {
                // Without an entity, assignments are ignored entirely, including the Changing hook
                // and the notification.
                if (Entity != null)
                {
                    // If no part of the class gives this partial method a body, the call has no
                    // effect and the caller's value goes on to the comparison unchanged.
                    this.OnIdentityIdChanging(ref value);
                     // The comparison uses the value as possibly altered by OnIdentityIdChanging,
                     // not the value the caller passed.
                     if (!Object.Equals(Entity.IdentityId, value))
                    {
                        // The entity is written only inside the change branch, so a repeated
                        // identical assignment leaves the stored reference untouched.
                        Entity.IdentityId = value;
                        // Dirty marking follows the store, so anything it reads from the entity
                        // already sees the new identifier.
                        AddConditionalIsDirty();
                        // The Changed hook takes no arguments; to learn the new value it reads the
                        // property, which by now returns the stored one.
                        this.OnIdentityIdChanged();
                    }
				    // This is raised on every assignment while an entity exists, even when the
				    // stored value did not change.
				    this.RaisePropertyChanged(() => this.IdentityId);
                }
            }
        }


        /// <summary>
        /// String comparison here is ordinal and case-sensitive, so changing only the letter case
        /// of a name, for example from upper to mixed case, counts as a change and marks the record
        /// dirty.
        /// </summary>
        public System.String IdentityName
        {
            get
            {
               return Entity == null ? null : Entity.IdentityName;
            }
               
            set
            {
                if (Entity != null)
                {
                    // Names pass through their own hook, separate from the identifier hook, so
                    // rewriting a name here never touches IdentityId.
                    this.OnIdentityNameChanging(ref value);
                     if (!Object.Equals(Entity.IdentityName, value))
                    {
                        Entity.IdentityName = value;
                        AddConditionalIsDirty();
                        this.OnIdentityNameChanged();
                    }
				    this.RaisePropertyChanged(() => this.IdentityName);
                }
            }
        }


        /// <summary>
        /// Vessel and identity identifiers are stored independently, and nothing in this setter
        /// checks that the vessel matches the identity set on the same row.
        /// </summary>
        public System.String VesselId
        {
            get
            {
               return Entity == null ? null : Entity.VesselId;
            }
               
            set
            {
                if (Entity != null)
                {
                    // The hook can rewrite the identifier, for example by trimming it, and the
                    // rewritten text is what the comparison and the store below use.
                    this.OnVesselIdChanging(ref value);
                     if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        this.OnVesselIdChanged();
                    }
				    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }


        /// <summary>
        /// The vessel name is not derived from VesselId; setting one leaves the other as it was, so
        /// a caller switching vessels sets both.
        /// </summary>
        public System.String VesselName
        {
            get
            {
               return Entity == null ? null : Entity.VesselName;
            }
               
            set
            {
                if (Entity != null)
                {
                    // A name that the hook rewrites to match the stored name counts as unchanged,
                    // so the record stays clean even though the caller passed different text.
                    this.OnVesselNameChanging(ref value);
                     if (!Object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                        this.OnVesselNameChanged();
                    }
				    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }


        /// <summary>
        /// Any Int32, including zero and negative numbers, is stored as given unless the Changing
        /// hook rewrites it; no range is enforced in this setter.
        /// </summary>
        public Nullable<System.Int32> AwtVesselApprovalsCount
        {
            get
            {
               // Null means the count is unknown, not zero, so the screen can tell a missing
               // figure from an empty queue.
               return Entity == null ? null : Entity.AwtVesselApprovalsCount;
            }
               
            set
            {
                if (Entity != null)
                {
                    this.OnAwtVesselApprovalsCountChanging(ref value);
                     // Zero replacing null counts as a change, because a boxed null and a boxed 0
                     // are not equal; a count going from no figure to 0 therefore marks the record
                     // dirty.
                     if (!Object.Equals(Entity.AwtVesselApprovalsCount, value))
                    {
                        Entity.AwtVesselApprovalsCount = value;
                        AddConditionalIsDirty();
                        this.OnAwtVesselApprovalsCountChanged();
                    }
				    this.RaisePropertyChanged(() => this.AwtVesselApprovalsCount);
                }
            }
        }


        public Nullable<System.DateTime> VesselLastEventVerifyOn
        {
            get
            {
               // A null date means there is no recorded verification. Equal timestamps, including
               // equal Kind, count as no change and do not mark the record dirty.
               return Entity == null ? null : Entity.VesselLastEventVerifyOn;
            }
               
            set
            {
                if (Entity != null)
                {
                    // The hook receives the nullable date by ref, so it can also set it to null,
                    // which is then compared and stored like any other value.
                    this.OnVesselLastEventVerifyOnChanging(ref value);
                     // DateTime equality compares ticks only, so the same instant assigned with a
                     // different Kind is treated as unchanged.
                     if (!Object.Equals(Entity.VesselLastEventVerifyOn, value))
                    {
                        // Only the date is stored; the verifier name and rank fields below are not
                        // cleared or set here, so they can describe a different event unless the
                        // caller updates them too.
                        Entity.VesselLastEventVerifyOn = value;
                        AddConditionalIsDirty();
                        this.OnVesselLastEventVerifyOnChanged();
                    }
				    this.RaisePropertyChanged(() => this.VesselLastEventVerifyOn);
                }
            }
        }


        /// <summary>
        /// The crew name and rank are separate fields; updating one does not clear the other, so
        /// replacing the verifier means setting both.
        /// </summary>
        public System.String VesselEventVerifyByCrewName
        {
            get
            {
               return Entity == null ? null : Entity.VesselEventVerifyByCrewName;
            }
               
            set
            {
                if (Entity != null)
                {
                    // A name set to the same text is a no-op for dirty tracking but still raises
                    // the notification below.
                    this.OnVesselEventVerifyByCrewNameChanging(ref value);
                     if (!Object.Equals(Entity.VesselEventVerifyByCrewName, value))
                    {
                        Entity.VesselEventVerifyByCrewName = value;
                        AddConditionalIsDirty();
                        this.OnVesselEventVerifyByCrewNameChanged();
                    }
				    this.RaisePropertyChanged(() => this.VesselEventVerifyByCrewName);
                }
            }
        }


        /// <summary>
        /// The rank is free text with no list of allowed values in this setter; any string, or
        /// null, is stored.
        /// </summary>
        public System.String VesselEventVerifyByCrewRank
        {
            get
            {
               return Entity == null ? null : Entity.VesselEventVerifyByCrewRank;
            }
               
            set
            {
                if (Entity != null)
                {
                    this.OnVesselEventVerifyByCrewRankChanging(ref value);
                     if (!Object.Equals(Entity.VesselEventVerifyByCrewRank, value))
                    {
                        Entity.VesselEventVerifyByCrewRank = value;
                        AddConditionalIsDirty();
                        this.OnVesselEventVerifyByCrewRankChanged();
                    }
				    this.RaisePropertyChanged(() => this.VesselEventVerifyByCrewRank);
                }
            }
        }


        /// <summary>
        /// This date is held apart from VesselLastEventVerifyOn; neither setter reads or updates
        /// the other, so any ordering between the two dates is kept by the caller or a hook.
        /// </summary>
        public Nullable<System.DateTime> VesselEventVerifyOn
        {
            get
            {
               return Entity == null ? null : Entity.VesselEventVerifyOn;
            }
               
            set
            {
                if (Entity != null)
                {
                    // As with the other dates, assigning the same instant again leaves the record
                    // clean, while null replacing a date counts as a change.
                    this.OnVesselEventVerifyOnChanging(ref value);
                     if (!Object.Equals(Entity.VesselEventVerifyOn, value))
                    {
                        Entity.VesselEventVerifyOn = value;
                        AddConditionalIsDirty();
                        this.OnVesselEventVerifyOnChanged();
                    }
				    this.RaisePropertyChanged(() => this.VesselEventVerifyOn);
                }
            }
        }


        /// <summary>
        /// This property and AwOfficeApprovalsCount below are separate entity fields with separate
        /// hooks. Setting one never updates the other.
        /// </summary>
        public Nullable<System.Int32> AwtOfficeApprovalsCount
        {
            get
            {
               return Entity == null ? null : Entity.AwtOfficeApprovalsCount;
            }
               
            set
            {
                if (Entity != null)
                {
                    this.OnAwtOfficeApprovalsCountChanging(ref value);
                     if (!Object.Equals(Entity.AwtOfficeApprovalsCount, value))
                    {
                        Entity.AwtOfficeApprovalsCount = value;
                        AddConditionalIsDirty();
                        this.OnAwtOfficeApprovalsCountChanged();
                    }
				    this.RaisePropertyChanged(() => this.AwtOfficeApprovalsCount);
                }
            }
        }


        /// <summary>
        /// The office-side dates mirror the vessel-side ones but live in their own fields, so
        /// setting a vessel date never changes an office date.
        /// </summary>
        public Nullable<System.DateTime> OfficeLastEventVerifyOn
        {
            get
            {
               return Entity == null ? null : Entity.OfficeLastEventVerifyOn;
            }
               
            set
            {
                if (Entity != null)
                {
                    // The hook may rewrite the date, for example by rounding it, and the rounded
                    // value is what the comparison below checks.
                    this.OnOfficeLastEventVerifyOnChanging(ref value);
                     if (!Object.Equals(Entity.OfficeLastEventVerifyOn, value))
                    {
                        Entity.OfficeLastEventVerifyOn = value;
                        AddConditionalIsDirty();
                        this.OnOfficeLastEventVerifyOnChanged();
                    }
				    this.RaisePropertyChanged(() => this.OfficeLastEventVerifyOn);
                }
            }
        }


        /// <summary>
        /// Held independently of AwtOfficeApprovalsCount, with its own dirty tracking and change
        /// hooks.
        /// </summary>
        public Nullable<System.Int32> AwOfficeApprovalsCount
        {
            get
            {
               return Entity == null ? null : Entity.AwOfficeApprovalsCount;
            }
               
            set
            {
                if (Entity != null)
                {
                    this.OnAwOfficeApprovalsCountChanging(ref value);
                     if (!Object.Equals(Entity.AwOfficeApprovalsCount, value))
                    {
                        Entity.AwOfficeApprovalsCount = value;
                        AddConditionalIsDirty();
                        this.OnAwOfficeApprovalsCountChanged();
                    }
				    this.RaisePropertyChanged(() => this.AwOfficeApprovalsCount);
                }
            }
        }


        /// <summary>
        /// The office verifier has a role rather than a crew rank; the name and role are separate
        /// fields with separate hooks.
        /// </summary>
        public System.String OfficeEventVerifyByName
        {
            get
            {
               return Entity == null ? null : Entity.OfficeEventVerifyByName;
            }
               
            set
            {
                if (Entity != null)
                {
                    // Case-only differences in the name count as a change, because the comparison
                    // is ordinal.
                    this.OnOfficeEventVerifyByNameChanging(ref value);
                     if (!Object.Equals(Entity.OfficeEventVerifyByName, value))
                    {
                        Entity.OfficeEventVerifyByName = value;
                        AddConditionalIsDirty();
                        this.OnOfficeEventVerifyByNameChanged();
                    }
				    this.RaisePropertyChanged(() => this.OfficeEventVerifyByName);
                }
            }
        }


        /// <summary>
        /// Like the crew rank, the role is stored as free text with no check against a fixed set.
        /// </summary>
        public System.String OfficeEventVerifyByRole
        {
            get
            {
               return Entity == null ? null : Entity.OfficeEventVerifyByRole;
            }
               
            set
            {
                if (Entity != null)
                {
                    this.OnOfficeEventVerifyByRoleChanging(ref value);
                     if (!Object.Equals(Entity.OfficeEventVerifyByRole, value))
                    {
                        Entity.OfficeEventVerifyByRole = value;
                        AddConditionalIsDirty();
                        this.OnOfficeEventVerifyByRoleChanged();
                    }
				    this.RaisePropertyChanged(() => this.OfficeEventVerifyByRole);
                }
            }
        }


        /// <summary>
        /// Independent of OfficeLastEventVerifyOn; an update to one leaves the other date as it
        /// was.
        /// </summary>
        public Nullable<System.DateTime> OfficeEventVerifyOn
        {
            get
            {
               return Entity == null ? null : Entity.OfficeEventVerifyOn;
            }
               
            set
            {
                if (Entity != null)
                {
                    this.OnOfficeEventVerifyOnChanging(ref value);
                     if (!Object.Equals(Entity.OfficeEventVerifyOn, value))
                    {
                        Entity.OfficeEventVerifyOn = value;
                        AddConditionalIsDirty();
                        this.OnOfficeEventVerifyOnChanged();
                    }
				    this.RaisePropertyChanged(() => this.OfficeEventVerifyOn);
                }
            }
        }


        /// <summary>
        /// Stored and compared like the other dates. A null value is a valid state and clears the
        /// displayed date.
        /// </summary>
        public Nullable<System.DateTime> LloydLastSyncDate
        {
            get
            {
               return Entity == null ? null : Entity.LloydLastSyncDate;
            }
               
            set
            {
                if (Entity != null)
                {
                    // The hook sees the incoming sync date before comparison, so it can replace a
                    // value before it reaches the entity.
                    this.OnLloydLastSyncDateChanging(ref value);
                     if (!Object.Equals(Entity.LloydLastSyncDate, value))
                    {
                        Entity.LloydLastSyncDate = value;
                        AddConditionalIsDirty();
                        this.OnLloydLastSyncDateChanged();
                    }
				    this.RaisePropertyChanged(() => this.LloydLastSyncDate);
                }
            }
        }


        /// <summary>
        /// The Lloyd verifier name and rank are separate from the vessel and office verifier
        /// fields, even when they hold the same person.
        /// </summary>
        public System.String LloydVerifyByCrewName
        {
            get
            {
               return Entity == null ? null : Entity.LloydVerifyByCrewName;
            }
               
            set
            {
                if (Entity != null)
                {
                    this.OnLloydVerifyByCrewNameChanging(ref value);
                     if (!Object.Equals(Entity.LloydVerifyByCrewName, value))
                    {
                        Entity.LloydVerifyByCrewName = value;
                        AddConditionalIsDirty();
                        this.OnLloydVerifyByCrewNameChanged();
                    }
				    this.RaisePropertyChanged(() => this.LloydVerifyByCrewName);
                }
            }
        }


        /// <summary>
        /// Rank is stored as given; changing it alone marks the record dirty without touching
        /// LloydVerifyByCrewName.
        /// </summary>
        public System.String LloydVerifyByCrewRank
        {
            get
            {
               return Entity == null ? null : Entity.LloydVerifyByCrewRank;
            }
               
            set
            {
                if (Entity != null)
                {
                    this.OnLloydVerifyByCrewRankChanging(ref value);
                     if (!Object.Equals(Entity.LloydVerifyByCrewRank, value))
                    {
                        Entity.LloydVerifyByCrewRank = value;
                        AddConditionalIsDirty();
                        this.OnLloydVerifyByCrewRankChanged();
                    }
				    this.RaisePropertyChanged(() => this.LloydVerifyByCrewRank);
                }
            }
        }


        /// <summary>
        /// This date is separate from LloydLastSyncDate; neither setter changes the other.
        /// </summary>
        public Nullable<System.DateTime> LloydVerifyOn
        {
            get
            {
               return Entity == null ? null : Entity.LloydVerifyOn;
            }
               
            set
            {
                if (Entity != null)
                {
                    this.OnLloydVerifyOnChanging(ref value);
                     if (!Object.Equals(Entity.LloydVerifyOn, value))
                    {
                        Entity.LloydVerifyOn = value;
                        AddConditionalIsDirty();
                        this.OnLloydVerifyOnChanged();
                    }
				    this.RaisePropertyChanged(() => this.LloydVerifyOn);
                }
            }
        }


        /// <summary>
        /// This count and PendingApprovalLloydCount below are tracked separately. A change to
        /// either marks the record dirty on its own.
        /// </summary>
        public Nullable<System.Int32> PendingSubmitLloydCount
        {
            get
            {
               return Entity == null ? null : Entity.PendingSubmitLloydCount;
            }
               
            set
            {
                if (Entity != null)
                {
                    // Null and 0 are different values here too, so going from no figure to a zero
                    // pending count marks the record dirty.
                    this.OnPendingSubmitLloydCountChanging(ref value);
                     if (!Object.Equals(Entity.PendingSubmitLloydCount, value))
                    {
                        Entity.PendingSubmitLloydCount = value;
                        AddConditionalIsDirty();
                        this.OnPendingSubmitLloydCountChanged();
                    }
				    this.RaisePropertyChanged(() => this.PendingSubmitLloydCount);
                }
            }
        }


        /// <summary>
        /// Each pending count is held only on the entity; no total or sum with
        /// PendingSubmitLloydCount is calculated in this class.
        /// </summary>
        public Nullable<System.Int32> PendingApprovalLloydCount
        {
            get
            {
               return Entity == null ? null : Entity.PendingApprovalLloydCount;
            }
               
            set
            {
                if (Entity != null)
                {
                    this.OnPendingApprovalLloydCountChanging(ref value);
                     if (!Object.Equals(Entity.PendingApprovalLloydCount, value))
                    {
                        Entity.PendingApprovalLloydCount = value;
                        AddConditionalIsDirty();
                        this.OnPendingApprovalLloydCountChanged();
                    }
				    this.RaisePropertyChanged(() => this.PendingApprovalLloydCount);
                }
            }
        }


        /// <summary>
        /// A three-state flag: null is kept distinct from false, and assigning false over null
        /// counts as a change.
        /// </summary>
        public Nullable<System.Boolean> IsDigitalVerificationApplicableForVessel
        {
            get
            {
               return Entity == null ? null : Entity.IsDigitalVerificationApplicableForVessel;
            }
               
            set
            {
                if (Entity != null)
                {
                    // The hook can turn null into true or false, or the reverse, before the
                    // comparison decides whether anything changed.
                    this.OnIsDigitalVerificationApplicableForVesselChanging(ref value);
                     // Boxed nullable bools compare by value, so repeated assignments of the same
                     // state do not mark the record dirty.
                     if (!Object.Equals(Entity.IsDigitalVerificationApplicableForVessel, value))
                    {
                        Entity.IsDigitalVerificationApplicableForVessel = value;
                        AddConditionalIsDirty();
                        this.OnIsDigitalVerificationApplicableForVesselChanged();
                    }
				    this.RaisePropertyChanged(() => this.IsDigitalVerificationApplicableForVessel);
                }
            }
        }

		
		
		#endregion

        #region Constructors

        /// <summary>
        /// Wraps a new empty entity, then runs OnCreated before OnInitialised. Partial hooks in
        /// initialisation can therefore rely on creation having finished.
        /// </summary>
        public DigitalVerificationDashboardDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) 
            : base(new DigitalVerificationDashboardDetailResponse(), context, true, isStartMarkingDirty, true) 
        {
            // The base constructor has already run with the new entity by this point, so creation
            // hooks can reach it.
            OnCreated();
			// Initialisation hooks run last, after creation hooks have finished.
			OnInitialised();
        }

        #endregion
        /// <summary>
        /// One Changing and Changed pair exists per property, named after it, so every setter
        /// compiles even when no pair has a body.
        /// </summary>
        partial void OnIdentityIdChanging(ref System.String value);
        partial void OnIdentityIdChanged();
        partial void OnIdentityNameChanging(ref System.String value);
        partial void OnIdentityNameChanged();
        partial void OnVesselIdChanging(ref System.String value);
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref System.String value);
        partial void OnVesselNameChanged();
        partial void OnAwtVesselApprovalsCountChanging(ref Nullable<System.Int32> value);
        partial void OnAwtVesselApprovalsCountChanged();
        /// <summary>
        /// Date hooks take Nullable&lt;DateTime&gt; by ref, so an implementation may clear the
        /// value to null as well as change it.
        /// </summary>
        partial void OnVesselLastEventVerifyOnChanging(ref Nullable<System.DateTime> value);
        partial void OnVesselLastEventVerifyOnChanged();
        partial void OnVesselEventVerifyByCrewNameChanging(ref System.String value);
        partial void OnVesselEventVerifyByCrewNameChanged();
        partial void OnVesselEventVerifyByCrewRankChanging(ref System.String value);
        partial void OnVesselEventVerifyByCrewRankChanged();
        partial void OnVesselEventVerifyOnChanging(ref Nullable<System.DateTime> value);
        partial void OnVesselEventVerifyOnChanged();
        partial void OnAwtOfficeApprovalsCountChanging(ref Nullable<System.Int32> value);
        partial void OnAwtOfficeApprovalsCountChanged();
        partial void OnOfficeLastEventVerifyOnChanging(ref Nullable<System.DateTime> value);
        partial void OnOfficeLastEventVerifyOnChanged();
        partial void OnAwOfficeApprovalsCountChanging(ref Nullable<System.Int32> value);
        partial void OnAwOfficeApprovalsCountChanged();
        partial void OnOfficeEventVerifyByNameChanging(ref System.String value);
        partial void OnOfficeEventVerifyByNameChanged();
        partial void OnOfficeEventVerifyByRoleChanging(ref System.String value);
        partial void OnOfficeEventVerifyByRoleChanged();
        partial void OnOfficeEventVerifyOnChanging(ref Nullable<System.DateTime> value);
        partial void OnOfficeEventVerifyOnChanged();
        partial void OnLloydLastSyncDateChanging(ref Nullable<System.DateTime> value);
        partial void OnLloydLastSyncDateChanged();
        partial void OnLloydVerifyByCrewNameChanging(ref System.String value);
        partial void OnLloydVerifyByCrewNameChanged();
        partial void OnLloydVerifyByCrewRankChanging(ref System.String value);
        partial void OnLloydVerifyByCrewRankChanged();
        partial void OnLloydVerifyOnChanging(ref Nullable<System.DateTime> value);
        partial void OnLloydVerifyOnChanged();
        /// <summary>
        /// Both pending counts have their own hooks, so logic attached to one never runs when the
        /// other is set.
        /// </summary>
        partial void OnPendingSubmitLloydCountChanging(ref Nullable<System.Int32> value);
        partial void OnPendingSubmitLloydCountChanged();
        partial void OnPendingApprovalLloydCountChanging(ref Nullable<System.Int32> value);
        partial void OnPendingApprovalLloydCountChanged();
        /// <summary>
        /// The flag's Changing hook gets a Nullable&lt;Boolean&gt; by ref and may return null, true
        /// or false.
        /// </summary>
        partial void OnIsDigitalVerificationApplicableForVesselChanging(ref Nullable<System.Boolean> value);
        partial void OnIsDigitalVerificationApplicableForVesselChanged();
    }
}
