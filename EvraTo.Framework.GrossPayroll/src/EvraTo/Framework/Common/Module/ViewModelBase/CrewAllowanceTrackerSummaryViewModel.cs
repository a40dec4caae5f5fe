/*
 * Wraps a CrewAllowanceTrackerSummary entity for binding, exposing its client, vessel, date range,
 * status and crew count as properties that read from and write through to the entity. Each
 * entity-backed setter writes only when the value differs, then calls AddConditionalIsDirty, and
 * raises PropertyChanged whenever an entity is present. The entity-taking constructors either wrap
 * a supplied entity or create a new empty one, then derive StatusColour from StatusId once through
 * OnInitialised. The colour lives only on the view model, not on the entity.
 */
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.ZENNOZA;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CrewAllowanceTrackerSummaryViewModel : BaseEntityWrapper<CrewAllowanceTrackerSummary>
    {
        #region Constructor        
        /// <summary>
        /// Convenience overload that turns dirty marking on by passing true for
        /// isStartMarkingDirty.
        /// </summary>
        public CrewAllowanceTrackerSummaryViewModel(CrewAllowanceTrackerSummary entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
        /// <summary>
        /// Wraps an existing entity and passes false as the base's third argument, where the
        /// constructors that create a new entity pass true.
        /// </summary>
        public CrewAllowanceTrackerSummaryViewModel(CrewAllowanceTrackerSummary entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has stored the entity, so StatusId can be read when
            // choosing the colour.
            OnInitialised();
            return;
        }
        public CrewAllowanceTrackerSummaryViewModel(INavigationContext context)
            : this(context, true)
        {
        }
        /// <summary>
        /// Creates a fresh CrewAllowanceTrackerSummary, so OnInitialised sets a colour only if that
        /// new entity's StatusId already equals one of the four status keys.
        /// </summary>
        public CrewAllowanceTrackerSummaryViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewAllowanceTrackerSummary(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
            return;
        }
        /// <summary>
        /// Skips the entity-taking base constructors and never calls OnInitialised, so StatusColour
        /// keeps its default KPI value.
        /// </summary>
        public CrewAllowanceTrackerSummaryViewModel()
        {
        }
        /// <summary>
        /// Maps StatusId to a KPI colour by comparing it with the key of each CrewAllowanceStatus
        /// value in turn. The checks are independent ifs rather than else-if, and a StatusId
        /// matching none of them leaves StatusColour unchanged. Because this runs only from
        /// constructors, assigning StatusId later does not recompute the colour.
        /// </summary>
        private void OnInitialised()
        {
            if (StatusId == EnumsHelper.GetKeyValue(CrewAllowanceStatus.NEW))
            {
                StatusColour = KPI.GREY;
            }
            if (StatusId == EnumsHelper.GetKeyValue(CrewAllowanceStatus.FILLED))
            {
                StatusColour = KPI.Green;
            }
            if (StatusId == EnumsHelper.GetKeyValue(CrewAllowanceStatus.APPROVED))
            {
                StatusColour = KPI.BLUE;
            }
            if (StatusId == EnumsHelper.GetKeyValue(CrewAllowanceStatus.INPROGRESS))
            {
                StatusColour = KPI.ORANGE;
            }
        }
        #endregion Constructor

        #region Entity Properties
        /// <summary>
        /// The entity-backed properties below share one pattern: the getter returns the type's
        /// default when Entity is null, and the setter ignores the assignment entirely in that
        /// case.
        /// </summary>
        public string CliId
        {
            get { return Entity != null ? Entity.CliId : default(string); }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals treats two nulls as equal and compares strings by value, so
                    // reassigning the same text does not mark the wrapper dirty.
                    if (!Object.Equals(Entity.CliId, value))
                    {
                        Entity.CliId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bindings refresh on every
                    // assignment; only the dirty marking is skipped.
                    RaisePropertyChanged(() => CliId);
                }
            }
        }
        public string ClientDescription
        {
            get { return Entity != null ? Entity.ClientDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ClientDescription, value))
                    {
                        Entity.ClientDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientDescription);
                }
            }
        }
        public DateTime FromDate
        {
            get { return Entity != null ? Entity.FromDate : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind, so the same instant with
                    // a different Kind counts as unchanged.
                    if (!Object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }
        public DateTime ToDate
        {
            get { return Entity != null ? Entity.ToDate : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }
        public string VesId
        {
            get { return Entity != null ? Entity.VesId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        public string VesName
        {
            get { return Entity != null ? Entity.VesName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesName, value))
                    {
                        Entity.VesName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesName);
                }
            }
        }
        public string StatusId
        {
            get { return Entity != null ? Entity.StatusId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }
        public string StatusDescription
        {
            get { return Entity != null ? Entity.StatusDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }
        /// <summary>
        /// Example: with CrewCount 4, assigning 4 raises PropertyChanged without marking dirty,
        /// while assigning 5 stores 5 and calls AddConditionalIsDirty before the notification.
        /// </summary>
        public int CrewCount
        {
            get { return Entity != null ? Entity.CrewCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewCount, value))
                    {
                        Entity.CrewCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewCount);
                }
            }
        }

        /// <summary>
        /// Backing field held only on the view model; setting the colour neither writes to the
        /// entity nor calls AddConditionalIsDirty.
        /// </summary>
        private KPI _statusColour;
        public KPI StatusColour
        {
            get { return _statusColour; }
            // MVVM Light's Set raises PropertyChanged only when the new colour differs from the
            // stored one, unlike the entity-backed setters.
            set { Set(() => StatusColour, ref _statusColour, value); }
        }

        #endregion Entity Properties

    }
}
