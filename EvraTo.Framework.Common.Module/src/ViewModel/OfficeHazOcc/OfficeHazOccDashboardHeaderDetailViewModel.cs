/*
 * Wraps one OfficeHazOccDashboardHeaderDetail entity for binding, exposing its counts, rates and
 * vessel figures as properties that read straight through to the entity the base constructor
 * attaches. Every setter takes the same path. With an entity present it passes the value by ref to
 * a Changing hook and compares the possibly adjusted value with the stored one. Only on a
 * difference does it write the value, mark the record dirty and call the Changed hook, and it
 * raises PropertyChanged either way. The int and decimal properties share this path and differ
 * only in type. TotalNearMissObservations is the one computed member and sums four of the counts
 * on each read.
 */
using EvraTo.Framework.Common.Model.Marine.OfficeHazOcc;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc
{
    public partial class OfficeHazOccDashboardHeaderDetailViewModel : BaseEntityWrapper<OfficeHazOccDashboardHeaderDetail>
    {
        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccDashboardHeaderDetail.NearMissCount"/>
        /// </summary>
        public int NearMissCount
        {
            // Reads from the entity on every call and caches nothing on the view model. A change
            // other code makes to the entity shows up on the next read, but it raises no
            // notification.
            get
            {
                // Without an entity every count reads as 0, so the dashboard shows zeros rather
                // than blanks.
                return this.Entity != null ? this.Entity.NearMissCount : default;
            }
            // The setter is the only path in this class that runs the hooks, the dirty marking and
            // PropertyChanged. Code that writes the entity field directly skips all three.
            set
            {
                // With no entity attached the assignment is lost: no hook runs and no notification
                // is raised, so a bound control keeps showing the 0 the getter returns.
                if (this.Entity != null)
                {
                    // The hook may rewrite value. For example, a hook that turns -1 into 0 makes a
                    // write of -1 over a stored 0 count as no change, so nothing is marked dirty.
                    this.OnNearMissCountChanging(ref value);
                    // Both ints are boxed for object.Equals and compared by value, so writing the
                    // same count again doesn't dirty the record.
                    if (!object.Equals(this.Entity.NearMissCount, value))
                    {
                        // The entity is updated before the dirty marking and the Changed hook, so
                        // both already see the new count when they run.
                        this.Entity.NearMissCount = value;
                        // Reached only when the value really differs, as in 4 to 5. Writing 4 over
                        // 4 skips this, and the record's dirty state stays as it was.
                        this.AddConditionalIsDirty();
                        // The Changed hook takes no arguments, so it has to read the new value
                        // back from the property or the entity.
                        this.OnNearMissCountChanged();
                    }
                    // Only this property is announced. TotalNearMissObservations depends on this
                    // value but no change is raised for it.
                    this.RaisePropertyChanged(() => this.NearMissCount);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccDashboardHeaderDetail.TotalIncidents"/>
        /// </summary>
        public int TotalIncidents
        {
            // A stored 0 and a missing entity read the same here, so callers can't tell them apart
            // from this value alone.
            get
            {
                return this.Entity != null ? this.Entity.TotalIncidents : default;
            }
            // Like every setter here, nothing happens unless an entity is attached.
            set
            {
                if (this.Entity != null)
                {
                    // The hook runs on every set while an entity is attached, even when the value
                    // turns out unchanged.
                    this.OnTotalIncidentsChanging(ref value);
                    // Compares the value left by the Changing hook, not necessarily the one the
                    // caller passed in.
                    if (!object.Equals(this.Entity.TotalIncidents, value))
                    {
                        // TotalIncidents is a stored field, not a sum of the severity counts below
                        // it, so changing MinorIncidentCount or the others leaves it as it was.
                        this.Entity.TotalIncidents = value;
                        this.AddConditionalIsDirty();
                        this.OnTotalIncidentsChanged();
                    }
                    // The lambda names the property through an expression rather than a string, so
                    // renaming the property keeps the notification in step with it.
                    this.RaisePropertyChanged(() => this.TotalIncidents);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccDashboardHeaderDetail.MinorIncidentCount"/>
        /// </summary>
        public int MinorIncidentCount
        {
            get
            {
                return this.Entity != null ? this.Entity.MinorIncidentCount : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The setter doesn't range-check, so a negative count is stored as given
                    // unless a Changing hook alters it.
                    this.OnMinorIncidentCountChanging(ref value);
                    if (!object.Equals(this.Entity.MinorIncidentCount, value))
                    {
                        this.Entity.MinorIncidentCount = value;
                        this.AddConditionalIsDirty();
                        // Runs only after the entity holds the new count and the record has been
                        // marked dirty.
                        this.OnMinorIncidentCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.MinorIncidentCount);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccDashboardHeaderDetail.ModerateIncidentCount"/>
        /// </summary>
        public int ModerateIncidentCount
        {
            get
            {
                // Reads 0 without an entity, like every int count in this class.
                return this.Entity != null ? this.Entity.ModerateIncidentCount : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnModerateIncidentCountChanging(ref value);
                    // Two boxed ints are equal only for the same number: 3 to 3 is no edit, 3 to 4
                    // is one.
                    if (!object.Equals(this.Entity.ModerateIncidentCount, value))
                    {
                        this.Entity.ModerateIncidentCount = value;
                        this.AddConditionalIsDirty();
                        this.OnModerateIncidentCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.ModerateIncidentCount);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccDashboardHeaderDetail.SeriousIncidentCount"/>
        /// </summary>
        public int SeriousIncidentCount
        {
            get
            {
                return this.Entity != null ? this.Entity.SeriousIncidentCount : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnSeriousIncidentCountChanging(ref value);
                    if (!object.Equals(this.Entity.SeriousIncidentCount, value))
                    {
                        this.Entity.SeriousIncidentCount = value;
                        this.AddConditionalIsDirty();
                        this.OnSeriousIncidentCountChanged();
                    }
                    // Raised even when the value didn't change, so each set while attached
                    // produces exactly one notification for this property.
                    this.RaisePropertyChanged(() => this.SeriousIncidentCount);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccDashboardHeaderDetail.VerySeriousIncidentCount"/>
        /// </summary>
        public int VerySeriousIncidentCount
        {
            get
            {
                return this.Entity != null ? this.Entity.VerySeriousIncidentCount : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVerySeriousIncidentCountChanging(ref value);
                    if (!object.Equals(this.Entity.VerySeriousIncidentCount, value))
                    {
                        this.Entity.VerySeriousIncidentCount = value;
                        this.AddConditionalIsDirty();
                        this.OnVerySeriousIncidentCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.VerySeriousIncidentCount);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccDashboardHeaderDetail.TotalAccidents"/>
        /// </summary>
        public int TotalAccidents
        {
            get
            {
                return this.Entity != null ? this.Entity.TotalAccidents : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnTotalAccidentsChanging(ref value);
                    if (!object.Equals(this.Entity.TotalAccidents, value))
                    {
                        // TotalAccidents is likewise stored, with its own hooks, and isn't derived
                        // from any other count in this class.
                        this.Entity.TotalAccidents = value;
                        this.AddConditionalIsDirty();
                        this.OnTotalAccidentsChanged();
                    }
                    this.RaisePropertyChanged(() => this.TotalAccidents);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccDashboardHeaderDetail.TrcCount"/>
        /// </summary>
        public int TrcCount
        {
            get
            {
                return this.Entity != null ? this.Entity.TrcCount : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnTrcCountChanging(ref value);
                    if (!object.Equals(this.Entity.TrcCount, value))
                    {
                        this.Entity.TrcCount = value;
                        this.AddConditionalIsDirty();
                        this.OnTrcCountChanged();
                    }
                    // A set that changes nothing still notifies, so a view re-reads the value even
                    // then.
                    this.RaisePropertyChanged(() => this.TrcCount);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccDashboardHeaderDetail.LtiCount"/>
        /// </summary>
        public int LtiCount
        {
            get
            {
                return this.Entity != null ? this.Entity.LtiCount : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLtiCountChanging(ref value);
                    if (!object.Equals(this.Entity.LtiCount, value))
                    {
                        this.Entity.LtiCount = value;
                        this.AddConditionalIsDirty();
                        this.OnLtiCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.LtiCount);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccDashboardHeaderDetail.LwcCount"/>
        /// </summary>
        public int LwcCount
        {
            get
            {
                return this.Entity != null ? this.Entity.LwcCount : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLwcCountChanging(ref value);
                    // Same pattern as the other counts: a hook-adjusted value that matches the
                    // stored one is not an edit.
                    if (!object.Equals(this.Entity.LwcCount, value))
                    {
                        this.Entity.LwcCount = value;
                        this.AddConditionalIsDirty();
                        this.OnLwcCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.LwcCount);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccDashboardHeaderDetail.RwcCount"/>
        /// </summary>
        public int RwcCount
        {
            get
            {
                return this.Entity != null ? this.Entity.RwcCount : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnRwcCountChanging(ref value);
                    if (!object.Equals(this.Entity.RwcCount, value))
                    {
                        this.Entity.RwcCount = value;
                        this.AddConditionalIsDirty();
                        this.OnRwcCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.RwcCount);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccDashboardHeaderDetail.FacCount"/>
        /// </summary>
        public int FacCount
        {
            get
            {
                return this.Entity != null ? this.Entity.FacCount : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFacCountChanging(ref value);
                    if (!object.Equals(this.Entity.FacCount, value))
                    {
                        this.Entity.FacCount = value;
                        this.AddConditionalIsDirty();
                        this.OnFacCountChanged();
                    }
                    // No other property here depends on this count, so only its own name is
                    // raised.
                    this.RaisePropertyChanged(() => this.FacCount);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccDashboardHeaderDetail.MtcCount"/>
        /// </summary>
        public int MtcCount
        {
            get
            {
                return this.Entity != null ? this.Entity.MtcCount : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnMtcCountChanging(ref value);
                    if (!object.Equals(this.Entity.MtcCount, value))
                    {
                        this.Entity.MtcCount = value;
                        this.AddConditionalIsDirty();
                        this.OnMtcCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.MtcCount);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccDashboardHeaderDetail.FatalCount"/>
        /// </summary>
        public int FatalCount
        {
            get
            {
                return this.Entity != null ? this.Entity.FatalCount : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFatalCountChanging(ref value);
                    if (!object.Equals(this.Entity.FatalCount, value))
                    {
                        this.Entity.FatalCount = value;
                        this.AddConditionalIsDirty();
                        this.OnFatalCountChanged();
                    }
                    // Only this property is announced; none of the totals or rates is recomputed
                    // or announced when this count changes.
                    this.RaisePropertyChanged(() => this.FatalCount);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccDashboardHeaderDetail.TotalIR"/>
        /// </summary>
        public decimal TotalIR
        {
            get
            {
                // Decimal equality ignores scale, so 1.0 and 1.00 count as equal and replacing one
                // with the other doesn't mark the record dirty.
                return this.Entity != null ? this.Entity.TotalIR : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnTotalIRChanging(ref value);
                    // Because the comparison is by numeric value, writing 2.50m over a stored 2.5m
                    // skips the assignment, so the entity keeps 2.5m with its original scale.
                    if (!object.Equals(this.Entity.TotalIR, value))
                    {
                        this.Entity.TotalIR = value;
                        this.AddConditionalIsDirty();
                        this.OnTotalIRChanged();
                    }
                    this.RaisePropertyChanged(() => this.TotalIR);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccDashboardHeaderDetail.IncidentRate"/>
        /// </summary>
        public decimal IncidentRate
        {
            get
            {
                // Reads 0m without an entity, so a missing rate and a real zero rate look the
                // same.
                return this.Entity != null ? this.Entity.IncidentRate : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The hook takes the decimal by ref, so it could round the rate before the
                    // comparison. A value rounded to the stored one then counts as no change.
                    this.OnIncidentRateChanging(ref value);
                    if (!object.Equals(this.Entity.IncidentRate, value))
                    {
                        this.Entity.IncidentRate = value;
                        this.AddConditionalIsDirty();
                        this.OnIncidentRateChanged();
                    }
                    // IncidentRate is a stored field here, not computed from the counts or
                    // MexpHrs, so it changes only when assigned.
                    this.RaisePropertyChanged(() => this.IncidentRate);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccDashboardHeaderDetail.MexpHrs"/>
        /// </summary>
        public decimal MexpHrs
        {
            get
            {
                return this.Entity != null ? this.Entity.MexpHrs : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnMexpHrsChanging(ref value);
                    if (!object.Equals(this.Entity.MexpHrs, value))
                    {
                        this.Entity.MexpHrs = value;
                        this.AddConditionalIsDirty();
                        // Follows the other decimal setters: called only after a numeric change,
                        // such as 1200m to 1250m.
                        this.OnMexpHrsChanged();
                    }
                    this.RaisePropertyChanged(() => this.MexpHrs);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccDashboardHeaderDetail.TrcfCount"/>
        /// </summary>
        public decimal TrcfCount
        {
            get
            {
                return this.Entity != null ? this.Entity.TrcfCount : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnTrcfCountChanging(ref value);
                    // A decimal, unlike the int counts, so a fractional value here is kept.
                    if (!object.Equals(this.Entity.TrcfCount, value))
                    {
                        this.Entity.TrcfCount = value;
                        this.AddConditionalIsDirty();
                        this.OnTrcfCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.TrcfCount);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccDashboardHeaderDetail.LtifCount"/>
        /// </summary>
        public decimal LtifCount
        {
            get
            {
                return this.Entity != null ? this.Entity.LtifCount : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLtifCountChanging(ref value);
                    // Compared by numeric value like the other decimals, so 0.5m and 0.50m are the
                    // same for dirty tracking.
                    if (!object.Equals(this.Entity.LtifCount, value))
                    {
                        this.Entity.LtifCount = value;
                        this.AddConditionalIsDirty();
                        this.OnLtifCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.LtifCount);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccDashboardHeaderDetail.UnsafeActCount"/>
        /// </summary>
        public int UnsafeActCount
        {
            get
            {
                return this.Entity != null ? this.Entity.UnsafeActCount : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnUnsafeActCountChanging(ref value);
                    if (!object.Equals(this.Entity.UnsafeActCount, value))
                    {
                        // Changing this moves TotalNearMissObservations by the same amount. For
                        // example, 3 to 5 raises the total by 2 on its next read.
                        this.Entity.UnsafeActCount = value;
                        this.AddConditionalIsDirty();
                        this.OnUnsafeActCountChanged();
                    }
                    // Feeds TotalNearMissObservations, but that total isn't announced here, so a
                    // bound total stays stale until it is reread.
                    this.RaisePropertyChanged(() => this.UnsafeActCount);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccDashboardHeaderDetail.UnsafeConditionCount"/>
        /// </summary>
        public int UnsafeConditionCount
        {
            get
            {
                return this.Entity != null ? this.Entity.UnsafeConditionCount : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnUnsafeConditionCountChanging(ref value);
                    if (!object.Equals(this.Entity.UnsafeConditionCount, value))
                    {
                        // A set from 1 to 0 lowers the next read of TotalNearMissObservations by
                        // 1, and no notification for the total is raised.
                        this.Entity.UnsafeConditionCount = value;
                        this.AddConditionalIsDirty();
                        this.OnUnsafeConditionCountChanged();
                    }
                    // TotalNearMissObservations depends on this value but no change is raised for
                    // it.
                    this.RaisePropertyChanged(() => this.UnsafeConditionCount);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccDashboardHeaderDetail.SafeActConditionCount"/>
        /// </summary>
        public int SafeActConditionCount
        {
            get
            {
                return this.Entity != null ? this.Entity.SafeActConditionCount : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnSafeActConditionCountChanging(ref value);
                    if (!object.Equals(this.Entity.SafeActConditionCount, value))
                    {
                        // This is the safe-act term of TotalNearMissObservations, so it adds to
                        // that total just as the unsafe counts do.
                        this.Entity.SafeActConditionCount = value;
                        this.AddConditionalIsDirty();
                        this.OnSafeActConditionCountChanged();
                    }
                    // TotalNearMissObservations depends on this value but no change is raised for
                    // it.
                    this.RaisePropertyChanged(() => this.SafeActConditionCount);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccDashboardHeaderDetail.InManagementVesselCount"/>
        /// </summary>
        public int InManagementVesselCount
        {
            get
            {
                // Stored on its own; this class doesn't combine it with LeftManagementVesselCount.
                return this.Entity != null ? this.Entity.InManagementVesselCount : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnInManagementVesselCountChanging(ref value);
                    if (!object.Equals(this.Entity.InManagementVesselCount, value))
                    {
                        this.Entity.InManagementVesselCount = value;
                        this.AddConditionalIsDirty();
                        this.OnInManagementVesselCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.InManagementVesselCount);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccDashboardHeaderDetail.LeftManagementVesselCount"/>
        /// </summary>
        public int LeftManagementVesselCount
        {
            get
            {
                return this.Entity != null ? this.Entity.LeftManagementVesselCount : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLeftManagementVesselCountChanging(ref value);
                    // Changing this count has no effect on TotalVesselCount, which is a separate
                    // stored field.
                    if (!object.Equals(this.Entity.LeftManagementVesselCount, value))
                    {
                        this.Entity.LeftManagementVesselCount = value;
                        this.AddConditionalIsDirty();
                        this.OnLeftManagementVesselCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.LeftManagementVesselCount);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccDashboardHeaderDetail.TotalVesselCount"/>
        /// </summary>
        public int TotalVesselCount
        {
            get
            {
                return this.Entity != null ? this.Entity.TotalVesselCount : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnTotalVesselCountChanging(ref value);
                    if (!object.Equals(this.Entity.TotalVesselCount, value))
                    {
                        // Set only through this setter. Editing the in- and left-management counts
                        // doesn't update it, so the three can disagree unless callers keep them in
                        // step.
                        this.Entity.TotalVesselCount = value;
                        this.AddConditionalIsDirty();
                        this.OnTotalVesselCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.TotalVesselCount);
                }
            }
        }

        /// <summary>
        /// Derived only, with no setter and no change notification of its own. It's recomputed on
        /// every read, so views get the new value only when they reread it.
        /// </summary>
        public int TotalNearMissObservations
        {
            // Reads through the wrapper properties, not the entity, so each term brings its own
            // no-entity fallback of 0, and a change to any of those getters changes the total too.
            get
            {
                // Sums four counts; for example 2 safe + 3 unsafe acts + 1 unsafe condition + 4
                // near misses gives 10. The sum is unchecked int arithmetic, so it wraps past
                // int.MaxValue. With no entity it is 0.
                return (SafeActConditionCount + UnsafeActCount + UnsafeConditionCount + NearMissCount);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OfficeHazOccDashboardHeaderDetailViewModel" /> class.
        /// </summary>
        public OfficeHazOccDashboardHeaderDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : 
                base(new OfficeHazOccDashboardHeaderDetail(), context, true, isStartMarkingDirty, true)
        {
            // Hooks run in this order, after the base constructor has attached a new entity whose
            // counts are all zero.
            this.OnCreated();
            // Any value either hook assigns through the wrapper properties goes through the same
            // setter path, with its hooks and dirty check, like any later edit.
            this.OnInitialised();
        }
        /// <summary>
        /// Each property pairs a Changing hook that gets the incoming value by ref with a Changed
        /// hook that gets nothing. If no other part of the class implements a partial method, its
        /// call does nothing, so the setters work whether or not hooks are written.
        /// </summary>
        partial void OnNearMissCountChanging(ref int value);
        partial void OnNearMissCountChanged();
        partial void OnTotalIncidentsChanging(ref int value);
        partial void OnTotalIncidentsChanged();
        partial void OnMinorIncidentCountChanging(ref int value);
        partial void OnMinorIncidentCountChanged();
        partial void OnModerateIncidentCountChanging(ref int value);
        partial void OnModerateIncidentCountChanged();
        partial void OnSeriousIncidentCountChanging(ref int value);
        partial void OnSeriousIncidentCountChanged();
        partial void OnVerySeriousIncidentCountChanging(ref int value);
        partial void OnVerySeriousIncidentCountChanged();
        partial void OnTotalAccidentsChanging(ref int value);
        partial void OnTotalAccidentsChanged();
        partial void OnTrcCountChanging(ref int value);
        partial void OnTrcCountChanged();
        partial void OnLtiCountChanging(ref int value);
        partial void OnLtiCountChanged();
        partial void OnLwcCountChanging(ref int value);
        partial void OnLwcCountChanged();
        partial void OnRwcCountChanging(ref int value);
        partial void OnRwcCountChanged();
        partial void OnFacCountChanging(ref int value);
        partial void OnFacCountChanged();
        partial void OnMtcCountChanging(ref int value);
        partial void OnMtcCountChanged();
        partial void OnFatalCountChanging(ref int value);
        partial void OnFatalCountChanged();
        /// <summary>
        /// The decimal properties get decimal hooks, so an implementation can adjust the value's
        /// scale or precision before the comparison.
        /// </summary>
        partial void OnTotalIRChanging(ref decimal value);
        partial void OnTotalIRChanged();
        partial void OnIncidentRateChanging(ref decimal value);
        partial void OnIncidentRateChanged();
        partial void OnMexpHrsChanging(ref decimal value);
        partial void OnMexpHrsChanged();
        partial void OnTrcfCountChanging(ref decimal value);
        partial void OnTrcfCountChanged();
        partial void OnLtifCountChanging(ref decimal value);
        partial void OnLtifCountChanged();
        /// <summary>
        /// These three hook pairs, together with the NearMissCount pair, cover the four inputs of
        /// TotalNearMissObservations, which has no hooks of its own because it has no setter.
        /// </summary>
        partial void OnUnsafeActCountChanging(ref int value);
        partial void OnUnsafeActCountChanged();
        partial void OnUnsafeConditionCountChanging(ref int value);
        partial void OnUnsafeConditionCountChanged();
        partial void OnSafeActConditionCountChanging(ref int value);
        partial void OnSafeActConditionCountChanged();
        partial void OnInManagementVesselCountChanging(ref int value);
        partial void OnInManagementVesselCountChanged();
        partial void OnLeftManagementVesselCountChanging(ref int value);
        partial void OnLeftManagementVesselCountChanged();
        /// <summary>
        /// The last hook pair. Like the others, its Changing hook runs on every attached set and
        /// its Changed hook only after a real change.
        /// </summary>
        partial void OnTotalVesselCountChanging(ref int value);
        partial void OnTotalVesselCountChanged();
    }
}
