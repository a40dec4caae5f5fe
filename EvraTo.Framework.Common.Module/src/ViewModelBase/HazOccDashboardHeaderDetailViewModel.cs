/*
 * Exposes dashboard header figures as bindable properties over a HazOccDashboardHeaderDetail
 * entity held by the BaseEntityWrapper base class. Each stored property uses the same pattern. The
 * getter reads from Entity and returns zero when no entity is attached. The setter writes to
 * Entity, calls AddConditionalIsDirty only when the value really differs, and then raises a change
 * notification. While Entity is null, setters are ignored, so an entity must be attached before
 * any value assigned here is kept. The one derived property adds four of the stored counts on each
 * read and keeps no state of its own.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using GalaSoft.MvvmLight;
    using System;
    using EvraTo.Contracts.Custom.HazardousOccurrences;
    using EvraTo.Framework.Common.ViewModel;
    using HazOccDashboardHeaderDetail = EvraTo.Framework.Common.Model.Marine.HazOcc.HazOccDashboardHeaderDetail;

    /// <summary>
    /// The class declares no fields: every property reads through to the current Entity on each
    /// access, so whatever entity the base class holds at that moment decides what all of them
    /// report.
    /// </summary>
    public class HazOccDashboardHeaderDetailViewModel : BaseEntityWrapper<HazOccDashboardHeaderDetail>
    {
        /// <summary>
        /// One of the four addends of TotalNearMissObservations, but a change here raises
        /// PropertyChanged only under its own name, not under that sum's name.
        /// </summary>
        public int NearMissCount
        {
            // Zero comes back both when no entity is attached and when the entity really holds
            // zero, so a caller cannot tell the two cases apart from this value alone.
            get { return Entity != null ? Entity.NearMissCount : 0; }
            set
            {
                // Without an entity the assignment is dropped entirely: nothing is stored, the
                // dirty state is untouched and no PropertyChanged event fires, so a bound control
                // keeps showing 0.
                if (Entity != null)
                {
                    // object.Equals boxes both ints and compares their values, so assigning the
                    // value already held, for example 5 over 5, skips both the write and the dirty
                    // marking.
                    if (!object.Equals(Entity.NearMissCount, value))
                    {
                        Entity.NearMissCount = value;
                        // Reached only after the entity value has really changed, so re-assigning
                        // an unchanged count never reaches the dirty-tracking call.
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so bindings refresh on every
                    // assignment while an entity is attached. The MvvmLight lambda overload takes
                    // the property name from the expression, which keeps the event name in step if
                    // the property is renamed.
                    this.RaisePropertyChanged(() => this.NearMissCount);
                }
            }
        }

        /// <summary>
        /// Stored as given and not computed from the Minor, Moderate, Serious and VerySerious
        /// counts below, so whoever sets these values must keep them consistent.
        /// </summary>
        public int TotalIncidents
        {
            get { return Entity != null ? Entity.TotalIncidents : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalIncidents, value))
                    {
                        Entity.TotalIncidents = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.TotalIncidents);
                }
            }
        }

        /// <summary>
        /// The incident counts from here to VerySeriousIncidentCount follow the NearMissCount
        /// pattern exactly and differ only in the entity member they read and write.
        /// </summary>
        public int MinorIncidentCount
        {
            get { return Entity != null ? Entity.MinorIncidentCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MinorIncidentCount, value))
                    {
                        Entity.MinorIncidentCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.MinorIncidentCount);
                }
            }
        }

        public int ModerateIncidentCount
        {
            get { return Entity != null ? Entity.ModerateIncidentCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ModerateIncidentCount, value))
                    {
                        Entity.ModerateIncidentCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ModerateIncidentCount);
                }
            }
        }

        public int SeriousIncidentCount
        {
            get { return Entity != null ? Entity.SeriousIncidentCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SeriousIncidentCount, value))
                    {
                        Entity.SeriousIncidentCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SeriousIncidentCount);
                }
            }
        }

        public int VerySeriousIncidentCount
        {
            get { return Entity != null ? Entity.VerySeriousIncidentCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VerySeriousIncidentCount, value))
                    {
                        Entity.VerySeriousIncidentCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VerySeriousIncidentCount);
                }
            }
        }

        /// <summary>
        /// Like TotalIncidents, an independent stored value rather than a sum of any counts in this
        /// class.
        /// </summary>
        public int TotalAccidents
        {
            get { return Entity != null ? Entity.TotalAccidents : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalAccidents, value))
                    {
                        Entity.TotalAccidents = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.TotalAccidents);
                }
            }
        }

        /// <summary>
        /// Same read-through and dirty-on-change pattern; the int properties from here to
        /// FatalCount differ only in the entity member they touch.
        /// </summary>
        public int TrcCount
        {
            get { return Entity != null ? Entity.TrcCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TrcCount, value))
                    {
                        Entity.TrcCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.TrcCount);
                }
            }
        }

        public int LtiCount
        {
            get { return Entity != null ? Entity.LtiCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LtiCount, value))
                    {
                        Entity.LtiCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LtiCount);
                }
            }
        }

        public int LwcCount
        {
            get { return Entity != null ? Entity.LwcCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LwcCount, value))
                    {
                        Entity.LwcCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LwcCount);
                }
            }
        }

        public int RwcCount
        {
            get { return Entity != null ? Entity.RwcCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RwcCount, value))
                    {
                        Entity.RwcCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RwcCount);
                }
            }
        }

        public int FacCount
        {
            get { return Entity != null ? Entity.FacCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FacCount, value))
                    {
                        Entity.FacCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.FacCount);
                }
            }
        }

        public int MtcCount
        {
            get { return Entity != null ? Entity.MtcCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MtcCount, value))
                    {
                        Entity.MtcCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.MtcCount);
                }
            }
        }

        public int FatalCount
        {
            get { return Entity != null ? Entity.FatalCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FatalCount, value))
                    {
                        Entity.FatalCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.FatalCount);
                }
            }
        }

        /// <summary>
        /// Decimal figures follow the same pattern; the getter's literal 0 is an int that C# widens
        /// implicitly to decimal zero.
        /// </summary>
        public decimal TotalIR
        {
            get { return Entity != null ? Entity.TotalIR : 0; }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale, so setting 2.50m while the entity holds 2.5m
                    // counts as no change: the entity keeps 2.5m and nothing is marked dirty,
                    // though PropertyChanged still fires below.
                    if (!object.Equals(Entity.TotalIR, value))
                    {
                        Entity.TotalIR = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.TotalIR);
                }
            }
        }

        public decimal IncidentRate
        {
            get { return Entity != null ? Entity.IncidentRate : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IncidentRate, value))
                    {
                        Entity.IncidentRate = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IncidentRate);
                }
            }
        }

        /// <summary>
        /// Stored exactly as set; nothing in this class derives it from, or checks it against, the
        /// other figures.
        /// </summary>
        public decimal MexpHrs
        {
            get { return Entity != null ? Entity.MexpHrs : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MexpHrs, value))
                    {
                        Entity.MexpHrs = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.MexpHrs);
                }
            }
        }

        /// <summary>
        /// Typed decimal, unlike TrcCount, so it can hold fractional values; it is stored on its
        /// own and is not recalculated here when TrcCount changes.
        /// </summary>
        public decimal TrcfCount
        {
            get { return Entity != null ? Entity.TrcfCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TrcfCount, value))
                    {
                        Entity.TrcfCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.TrcfCount);
                }
            }
        }

        /// <summary>
        /// Likewise a decimal kept apart from LtiCount; changing LtiCount leaves this value as it
        /// was.
        /// </summary>
        public decimal LtifCount
        {
            get { return Entity != null ? Entity.LtifCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LtifCount, value))
                    {
                        Entity.LtifCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LtifCount);
                }
            }
        }

        /// <summary>
        /// Back to int counts. This one and the next two, together with NearMissCount, are the
        /// addends of TotalNearMissObservations.
        /// </summary>
        public int UnsafeActCount
        {
            get { return Entity != null ? Entity.UnsafeActCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UnsafeActCount, value))
                    {
                        Entity.UnsafeActCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UnsafeActCount);
                }
            }
        }

        public int UnsafeConditionCount
        {
            get { return Entity != null ? Entity.UnsafeConditionCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UnsafeConditionCount, value))
                    {
                        Entity.UnsafeConditionCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UnsafeConditionCount);
                }
            }
        }

        /// <summary>
        /// Third addend of TotalNearMissObservations; setting it does not raise a notification for
        /// that sum.
        /// </summary>
        public int SafeActConditionCount
        {
            get { return Entity != null ? Entity.SafeActConditionCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SafeActConditionCount, value))
                    {
                        Entity.SafeActConditionCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SafeActConditionCount);
                }
            }
        }

        /// <summary>
        /// The vessel counts are independent stored values; TotalVesselCount is not recomputed when
        /// this count or LeftManagementVesselCount changes.
        /// </summary>
        public int InManagementVesselCount
        {
            get { return Entity != null ? Entity.InManagementVesselCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InManagementVesselCount, value))
                    {
                        Entity.InManagementVesselCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.InManagementVesselCount);
                }
            }
        }

        public int LeftManagementVesselCount
        {
            get { return Entity != null ? Entity.LeftManagementVesselCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LeftManagementVesselCount, value))
                    {
                        Entity.LeftManagementVesselCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LeftManagementVesselCount);
                }
            }
        }

        /// <summary>
        /// Assigning here overwrites whatever the entity held, even if the new value no longer
        /// equals InManagementVesselCount plus LeftManagementVesselCount.
        /// </summary>
        public int TotalVesselCount
        {
            get { return Entity != null ? Entity.TotalVesselCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalVesselCount, value))
                    {
                        Entity.TotalVesselCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.TotalVesselCount);
                }
            }
        }

        /// <summary>
        /// Read-only and computed on every get with no entity member behind it, so it can never be
        /// assigned and never marks the wrapper dirty.
        /// </summary>
        public int TotalNearMissObservations 
        {
            get
            {
                // Goes through this class's getters rather than Entity, so with no entity attached
                // each term is 0 and the sum is 0; with counts of 2, 3, 1 and 4 it returns 10.
                return this.SafeActConditionCount + this.UnsafeActCount + this.UnsafeConditionCount + this.NearMissCount;
            }
        }
    }
}
