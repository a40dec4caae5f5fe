/*
 * Wraps a hazardous occurrence report as reported on a job for binding: its title, date, category,
 * class, severity, description, vessel and reference ids, plus child view models for direct and
 * root causes. Every scalar setter brackets its write with two partial hooks. The Changing hook
 * may rewrite the incoming value by reference before the comparison. The Changed hook runs only
 * after a real change has been stored and marked dirty. Construction ends in OnInitialised, which
 * builds the cause view models from the entity's cause lists, so DirectCause and RootCause are set
 * whenever an entity is present.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.HazOcc
{
    public partial class HazoccReportedOnJobDetailsViewModel : BaseEntityWrapper<HazoccReportedOnJobDetails>
    {
        #region Properties

        /// <summary>
        /// The cause view models live in these fields, not on the entity. OnInitialised fills them
        /// from the entity's cause lists when the wrapper is built.
        /// </summary>
        HazOccDirectCauseViewModel _directCause;
        HazOccRootCauseViewModel _rootCause;

        /// <summary>
        /// Gets or sets ReportTitle.
        /// </summary>
        public string ReportTitle
        {
            get { return Entity != null ? Entity.ReportTitle : null; }
            set
            {
                if (Entity != null)
                {
                    // The hook receives value by reference, so an implementation can normalise or
                    // replace it. The comparison, the stored value and the notification then all
                    // use the replaced value. If there is no implementing declaration, the call
                    // does nothing and value passes through unchanged.
                    OnReportTitleChanging(ref value);
                    // Only a real change is stored, marks the wrapper dirty and runs the Changed
                    // hook. Assigning the same title again skips all three.
                    if (!Equals(Entity.ReportTitle, value))
                    {
                        Entity.ReportTitle = value;
                        AddConditionalIsDirty();
                        OnReportTitleChanged();
                    }

                    // Raised on every set while an entity exists, including when the value was
                    // unchanged or the Changing hook reset it to the stored value.
                    RaisePropertyChanged(() => ReportTitle);
                }
            }
        }

        /// <summary>
        /// Gets or sets ReportDate.
        /// </summary>
        public DateTime ReportDate
        {
            // ReportDate is a non-nullable DateTime, so a missing entity reads as
            // default(DateTime) rather than null. A view cannot tell that apart from a stored
            // minimum date.
            get { return Entity != null ? Entity.ReportDate : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    OnReportDateChanging(ref value);
                    // The same calendar day with a different time of day is a different DateTime
                    // value, so it counts as a change and marks the wrapper dirty.
                    if (!Equals(Entity.ReportDate, value))
                    {
                        Entity.ReportDate = value;
                        AddConditionalIsDirty();
                        OnReportDateChanged();
                    }

                    RaisePropertyChanged(() => ReportDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets Category.
        /// </summary>
        public string Category
        {
            get { return Entity != null ? Entity.Category : null; }
            set
            {
                if (Entity != null)
                {
                    OnCategoryChanging(ref value);
                    // Category and CategoryId are separate properties, and nothing here keeps them
                    // in step. Setting one leaves the other as it was unless a Changed hook
                    // implementation updates it.
                    if (!Equals(Entity.Category, value))
                    {
                        Entity.Category = value;
                        AddConditionalIsDirty();
                        OnCategoryChanged();
                    }

                    RaisePropertyChanged(() => Category);
                }
            }
        }

        /// <summary>
        /// Gets or sets CategoryId.
        /// </summary>
        public string CategoryId
        {
            get { return Entity != null ? Entity.CategoryId : null; }
            set
            {
                if (Entity != null)
                {
                    OnCategoryIdChanging(ref value);
                    if (!Equals(Entity.CategoryId, value))
                    {
                        Entity.CategoryId = value;
                        AddConditionalIsDirty();
                        OnCategoryIdChanged();
                    }

                    RaisePropertyChanged(() => CategoryId);
                }
            }
        }

        /// <summary>
        /// Gets or sets ClassId.
        /// </summary>
        public string ClassId
        {
            get { return Entity != null ? Entity.ClassId : null; }
            set
            {
                if (Entity != null)
                {
                    OnClassIdChanging(ref value);
                    if (!Equals(Entity.ClassId, value))
                    {
                        Entity.ClassId = value;
                        AddConditionalIsDirty();
                        OnClassIdChanged();
                    }

                    RaisePropertyChanged(() => ClassId);
                }
            }
        }

        /// <summary>
        /// Gets or sets ClassName.
        /// </summary>
        public string ClassName
        {
            get { return Entity != null ? Entity.ClassName : null; }
            set
            {
                if (Entity != null)
                {
                    OnClassNameChanging(ref value);
                    if (!Equals(Entity.ClassName, value))
                    {
                        Entity.ClassName = value;
                        AddConditionalIsDirty();
                        OnClassNameChanged();
                    }

                    RaisePropertyChanged(() => ClassName);
                }
            }
        }

        /// <summary>
        /// Gets or sets ActualSeverityId.
        /// </summary>
        public string ActualSeverityId
        {
            get { return Entity != null ? Entity.ActualSeverityId : null; }
            set
            {
                if (Entity != null)
                {
                    OnActualSeverityIdChanging(ref value);
                    // ActualSeverityId and ActualSeverity are stored independently, in the same
                    // way as the category and class pairs.
                    if (!Equals(Entity.ActualSeverityId, value))
                    {
                        Entity.ActualSeverityId = value;
                        AddConditionalIsDirty();
                        OnActualSeverityIdChanged();
                    }

                    RaisePropertyChanged(() => ActualSeverityId);
                }
            }
        }

        /// <summary>
        /// Gets or sets ActualSeverity.
        /// </summary>
        public string ActualSeverity
        {
            get { return Entity != null ? Entity.ActualSeverity : null; }
            set
            {
                if (Entity != null)
                {
                    OnActualSeverityChanging(ref value);
                    if (!Equals(Entity.ActualSeverity, value))
                    {
                        Entity.ActualSeverity = value;
                        AddConditionalIsDirty();
                        OnActualSeverityChanged();
                    }

                    RaisePropertyChanged(() => ActualSeverity);
                }
            }
        }

        /// <summary>
        /// Gets or sets Description.
        /// </summary>
        public string Description
        {
            get { return Entity != null ? Entity.Description : null; }
            set
            {
                if (Entity != null)
                {
                    OnDescriptionChanging(ref value);
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                        OnDescriptionChanged();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }


        /// <summary>
        /// Gets or sets the VesselName.
        /// </summary>
        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : null; }
            set
            {
                if (Entity != null)
                {
                    OnVesselNameChanging(ref value);
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                        OnVesselNameChanged();
                    }

                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesselId.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ImrId.
        /// </summary>
        public string ImrId
        {
            get { return Entity != null ? Entity.ImrId : null; }
            set
            {
                if (Entity != null)
                {
                    OnImrIdChanging(ref value);
                    if (!Equals(Entity.ImrId, value))
                    {
                        Entity.ImrId = value;
                        AddConditionalIsDirty();
                        OnImrIdChanged();
                    }

                    RaisePropertyChanged(() => ImrId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the HroId.
        /// </summary>
        public string HroId
        {
            get { return Entity != null ? Entity.HroId : null; }
            set
            {
                if (Entity != null)
                {
                    OnHroIdChanging(ref value);
                    if (!Equals(Entity.HroId, value))
                    {
                        Entity.HroId = value;
                        AddConditionalIsDirty();
                        OnHroIdChanged();
                    }

                    RaisePropertyChanged(() => HroId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the DirectCause.
        /// </summary>
        public HazOccDirectCauseViewModel DirectCause
        {
            // DirectCause goes through Set on the private field instead of Entity, so replacing it
            // does not call AddConditionalIsDirty or any partial hook.
            get { return _directCause; }
            set { Set(() => DirectCause, ref _directCause, value); }
        }

        /// <summary>
        /// Gets or sets the RootCause.
        /// </summary>
        public HazOccRootCauseViewModel RootCause
        {
            get { return _rootCause; }
            // RootCause behaves like DirectCause. OnInitialised assigns it through this setter, so
            // construction raises its notification.
            set { Set(() => RootCause, ref _rootCause, value); }
        }

        #endregion


        #region C# constructor

        /// <summary>
        /// Creates an instance of class <see cref="HazoccReportedOnJobDetailsViewModel"/> 
        /// </summary>
        public HazoccReportedOnJobDetailsViewModel(Services.INavigationContext context, bool isStartMarkingDirty) : base(new HazoccReportedOnJobDetails(), context, true, isStartMarkingDirty, true)
        {
            // This constructor wraps a freshly created empty entity and passes true as the third
            // base argument, where the entity-taking constructor passes false. OnCreated runs
            // first, so any setup it does on the new entity is in place when OnInitialised reads
            // the cause lists.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Delegates with isStartMarkingDirty set to true, so callers that pass only an entity and
        /// a context get the same behaviour as passing true explicitly.
        /// </summary>
        public HazoccReportedOnJobDetailsViewModel(HazoccReportedOnJobDetails entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        public HazoccReportedOnJobDetailsViewModel(HazoccReportedOnJobDetails entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Unlike the constructor that creates its own entity, this path does not call
            // OnCreated, only OnInitialised.
            OnInitialised();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs from both constructors after the base wrapper is set up. A null entity leaves
        /// DirectCause and RootCause null, so views that bind to them must tolerate null.
        /// </summary>
        private void OnInitialised()
        {
            if (Entity != null)
            {
                // A non-empty list is placed in a new HazOccDirectCause and wrapped. A null or
                // empty list uses the context-only constructor instead, so an entity with zero
                // direct causes still gets a DirectCause view model.
                if (Entity.DirectCauses != null && Entity.DirectCauses.Any())
                {
                    DirectCause = new HazOccDirectCauseViewModel(new HazOccDirectCause
                    {
                        DirectCauses = Entity.DirectCauses
                    }, NavigationContext);
                }
                else
                {
                    DirectCause = new HazOccDirectCauseViewModel(NavigationContext);
                }

                // Root causes follow the same rule independently, so an entity can end up with a
                // populated DirectCause and an empty RootCause.
                if (Entity.RootCauses != null && Entity.RootCauses.Any())
                {
                    RootCause = new HazOccRootCauseViewModel(new HazOccRootCause
                    {
                        RootCauses = Entity.RootCauses
                    }, NavigationContext);
                }
                else
                {
                    RootCause = new HazOccRootCauseViewModel(NavigationContext);
                }
            }
        }
        #endregion
        /// <summary>
        /// Hooks for the setters above, one pair per property. Changing runs before the comparison
        /// and receives the value by reference, and Changed runs only after a stored change. Any
        /// hook without an implementing declaration does nothing.
        /// </summary>
        partial void OnReportTitleChanging(ref string value);
        partial void OnReportTitleChanged();
        partial void OnReportDateChanging(ref DateTime value);
        partial void OnReportDateChanged();
        partial void OnCategoryChanging(ref string value);
        partial void OnCategoryChanged();
        partial void OnCategoryIdChanging(ref string value);
        partial void OnCategoryIdChanged();
        partial void OnClassIdChanging(ref string value);
        partial void OnClassIdChanged();
        partial void OnClassNameChanging(ref string value);
        partial void OnClassNameChanged();
        partial void OnActualSeverityIdChanging(ref string value);
        partial void OnActualSeverityIdChanged();
        partial void OnActualSeverityChanging(ref string value);
        partial void OnActualSeverityChanged();
        partial void OnDescriptionChanging(ref string value);
        partial void OnDescriptionChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnImrIdChanging(ref string value);
        partial void OnImrIdChanged();
        partial void OnHroIdChanging(ref string value);
        partial void OnHroIdChanged();
    }
}
