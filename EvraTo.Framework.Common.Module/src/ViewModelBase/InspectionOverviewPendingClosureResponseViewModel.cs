/*
 * Wraps an inspection overview record for binding. Most properties read and write straight through
 * to Entity. Location, Interval and IntervalDesc are the exception: they are held in private
 * fields of this wrapper and filled once by OnInitialised. The three-argument constructor passes
 * the entity to the base constructor and then calls OnInitialised, so the labels reflect the
 * entity values at construction. The two-argument constructor reaches the same path with
 * isStartMarkingDirty set to true. Entity setters call AddConditionalIsDirty only when the stored
 * value really changes, while the label setters never touch it.
 */
using System;
using System.Collections.Generic;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Inspections;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InspectionOverviewPendingClosureResponseViewModel : BaseEntityWrapper<InspectionOverviewPendingClosureResponse>
    {
        /// <summary>
        /// Backing field for the route label. It lives only in this wrapper, not on Entity, so
        /// assigning it changes no entity data and never calls AddConditionalIsDirty.
        /// </summary>
        private string _location;
        /// <summary>
        /// Backing field for the short interval label, such as "6 M". It stays null when the entity
        /// has no positive DefaultInterval.
        /// </summary>
        private string _interval;
        /// <summary>
        /// Backing field for the long interval label, such as "6 Month". It is set from the same
        /// value and in the same call as the short label.
        /// </summary>
        private string _intervalDesc;
        /// <summary>
        /// Returns null while Entity is null. Every property in this class follows the same rule: a
        /// default on read and an ignored set when there is no Entity.
        /// </summary>
        public string VesselId
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.VesselId;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Entity and IsDirty change only on a real difference, but the change
                    // notification fires on every set, even an equal value.
                    if(!object.Equals(this.Entity.VesselId, value))
                    {
                        // The new value is written to the entity before AddConditionalIsDirty
                        // runs, so anything that call inspects already sees the updated entity.
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        public string InspectionId
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.InspectionId;
            }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals on two strings compares their characters, ordinal and
                    // case-sensitive. Setting "ABC" over "abc" counts as a change and marks the
                    // entity dirty, while an equal string held in a different instance does not.
                    if(!object.Equals(this.Entity.InspectionId, value))
                    {
                        this.Entity.InspectionId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InspectionId);
                }
            }
        }
        /// <summary>
        /// The type id and the type text below are stored separately. Setting one leaves the other
        /// unchanged, so keeping them consistent is up to the caller.
        /// </summary>
        public string InspectionTypeId
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.InspectionTypeId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.InspectionTypeId, value))
                    {
                        this.Entity.InspectionTypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InspectionTypeId);
                }
            }
        }
        public string InspectionType
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.InspectionType;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.InspectionType, value))
                    {
                        this.Entity.InspectionType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InspectionType);
                }
            }
        }
        public DateTime? OccuredDate
        {
            get
            {
                return this.Entity == null ? default(DateTime?) : this.Entity.OccuredDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Both nullable dates are boxed and compared with DateTime.Equals, which
                    // compares ticks and ignores DateTimeKind. The same instant supplied as Local
                    // instead of Unspecified is therefore not a change. Null against null is also
                    // equal, so no dirty mark is added.
                    if(!object.Equals(this.Entity.OccuredDate, value))
                    {
                        this.Entity.OccuredDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OccuredDate);
                }
            }
        }
        /// <summary>
        /// Nothing here relates NextDueDate to OccuredDate. A due date earlier than the occurrence
        /// date is stored as given.
        /// </summary>
        public DateTime? NextDueDate
        {
            get
            {
                return this.Entity == null ? default(DateTime?) : this.Entity.NextDueDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.NextDueDate, value))
                    {
                        this.Entity.NextDueDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.NextDueDate);
                }
            }
        }
        /// <summary>
        /// Together with ToLocation, this feeds the Location text built in OnInitialised. Changing
        /// either one later does not rebuild Location in the shown code.
        /// </summary>
        public string FromLocation
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.FromLocation;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.FromLocation, value))
                    {
                        this.Entity.FromLocation = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FromLocation);
                }
            }
        }
        public string ToLocation
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.ToLocation;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.ToLocation, value))
                    {
                        this.Entity.ToLocation = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ToLocation);
                }
            }
        }
        public string CompanyName
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.CompanyName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.CompanyName, value))
                    {
                        this.Entity.CompanyName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CompanyName);
                }
            }
        }
        /// <summary>
        /// Counts read as 0 while Entity is null, so a missing entity looks the same as zero
        /// findings.
        /// </summary>
        public int TotalFindingCount
        {
            get
            {
                return this.Entity == null ? default(int) : this.Entity.TotalFindingCount;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.TotalFindingCount, value))
                    {
                        this.Entity.TotalFindingCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TotalFindingCount);
                }
            }
        }
        /// <summary>
        /// The finding counts are independent properties. Changing OutStandingFindingCount leaves
        /// TotalFindingCount, OverdueFindingCount and ClearedFindingCount untouched, and no rule
        /// ties their sum to the total.
        /// </summary>
        public int OutStandingFindingCount
        {
            get
            {
                return this.Entity == null ? default(int) : this.Entity.OutStandingFindingCount;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.OutStandingFindingCount, value))
                    {
                        this.Entity.OutStandingFindingCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OutStandingFindingCount);
                }
            }
        }
        public int OverdueFindingCount
        {
            get
            {
                return this.Entity == null ? default(int) : this.Entity.OverdueFindingCount;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.OverdueFindingCount, value))
                    {
                        this.Entity.OverdueFindingCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OverdueFindingCount);
                }
            }
        }
        /// <summary>
        /// Reads false while Entity is null, so a binding cannot tell a missing entity from an
        /// inspection that is not an audit.
        /// </summary>
        public bool IsAuditInspection
        {
            get
            {
                return this.Entity == null ? default(bool) : this.Entity.IsAuditInspection;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.IsAuditInspection, value))
                    {
                        this.Entity.IsAuditInspection = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsAuditInspection);
                }
            }
        }
        /// <summary>
        /// Null means no interval. Null, zero and negative values all leave the interval labels
        /// unset.
        /// </summary>
        public int? DefaultInterval
        {
            get
            {
                return this.Entity == null ? default(int?) : this.Entity.DefaultInterval;
            }
            set
            {
                if (this.Entity != null)
                {
                    // For int? values, object.Equals treats null against null as equal and 6
                    // against 6 as equal, so neither marks the entity dirty. A real change here
                    // still leaves Interval and IntervalDesc showing the values built at
                    // construction.
                    if(!object.Equals(this.Entity.DefaultInterval, value))
                    {
                        this.Entity.DefaultInterval = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DefaultInterval);
                }
            }
        }
        /// <summary>
        /// Reads 0 without an entity, like the other counts. A set only reaches the entity when the
        /// count actually differs.
        /// </summary>
        public int ClearedFindingCount
        {
            get
            {
                return this.Entity == null ? default(int) : this.Entity.ClearedFindingCount;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.ClearedFindingCount, value))
                    {
                        this.Entity.ClearedFindingCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ClearedFindingCount);
                }
            }
        }

        /// <summary>
        /// Builds the display-only route and interval labels from the entity values at the time it
        /// runs. The labels are not recomputed when those properties change afterwards.
        /// </summary>
        private void OnInitialised()
        {
            // Example: "Rotterdam" and "Hamburg" give "Rotterdam to Hamburg". A null or whitespace
            // ToLocation gives FromLocation alone. If FromLocation is null and ToLocation is
            // empty, string concatenation yields "" rather than null.
            this.Location = this.FromLocation + (!string.IsNullOrWhiteSpace(this.ToLocation) ? " to " + this.ToLocation : null);
            // Example: DefaultInterval 6 gives "6 M". Null, 0 or -3 give null. GetValueOrDefault
            // guards the null case, so Value is only read when it is positive.
            this.Interval = this.DefaultInterval.GetValueOrDefault() > 0 ? this.DefaultInterval.Value.ToString() + " M" : null;
            // Long form of the same label: 6 gives "6 Month". The unit stays singular for every
            // count, e.g. "12 Month".
            this.IntervalDesc = this.DefaultInterval.GetValueOrDefault() > 0 ? this.DefaultInterval.Value.ToString() + " Month" : null;
        }

        /// <summary>
        /// The setter has no equality check, so every assignment raises PropertyChanged, even with
        /// an unchanged text. Assigning Location directly does not alter FromLocation or ToLocation
        /// on the entity.
        /// </summary>
        public string Location
        {
            get { return _location; }
            set
            {
                _location = value;
                RaisePropertyChanged(() => Location);
            }
        }

        /// <summary>
        /// Interval and IntervalDesc are set independently. Assigning only one of them lets the
        /// short and long labels disagree, for example "6 M" beside "12 Month".
        /// </summary>
        public string Interval
        {
            get { return _interval; }
            set
            {
                _interval = value;
                RaisePropertyChanged(() => Interval);
            }
        }

        /// <summary>
        /// The long form is meant for places where the abbreviated "M" would be unclear. Like the
        /// other labels, it changes only through its setter or OnInitialised.
        /// </summary>
        public string IntervalDesc
        {
            get { return _intervalDesc; }
            set
            {
                _intervalDesc = value;
                RaisePropertyChanged(() => IntervalDesc);
            }
        }
    
        /// <summary>
        /// Initializes a new instance of <see cref="InspectionOverviewPendingClosureResponseViewModel"/> over an existing entity.
        /// </summary>
        public InspectionOverviewPendingClosureResponseViewModel(InspectionOverviewPendingClosureResponse entity, EvraTo.Framework.Common.Services.INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="InspectionOverviewPendingClosureResponseViewModel"/> over an existing entity.
        /// </summary>
        public InspectionOverviewPendingClosureResponseViewModel(InspectionOverviewPendingClosureResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised must run after the base constructor, because it reads through Entity.
            // With a null entity, both locations read null and the label becomes "", since string
            // concatenation of two nulls gives an empty string. In the same case, Interval and
            // IntervalDesc stay null. Each label assignment raises PropertyChanged during
            // construction.
            OnInitialised();
        }
}
}
