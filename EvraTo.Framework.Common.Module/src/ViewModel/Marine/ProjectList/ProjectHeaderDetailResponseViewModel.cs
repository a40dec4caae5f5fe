/*
 * Wraps a ProjectHeaderDetailResponse entity so a view can bind to and edit its fields. Every
 * entity-backed property follows one path: reads fall back to a default when no entity is wrapped,
 * and writes are dropped in that case. Otherwise a write runs the Changing hook (which may rewrite
 * the value), compares with object.Equals, stores the value and marks the record dirty only on a
 * real change, then runs the Changed hook and always raises PropertyChanged. Three label
 * properties live in private fields instead and go through Set, so they never touch the entity or
 * the dirty state.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.ProjectList;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.ProjectList
{
    public partial class ProjectHeaderDetailResponseViewModel : BaseEntityWrapper<ProjectHeaderDetailResponse>
    {
        #region Fields

        /// <summary>
        /// Backing field for CreatedByUserName; it starts null and stays apart from createdByUserId
        /// on the entity.
        /// </summary>
        private string _createdByUserName;
        /// <summary>
        /// Backing field for ProjectStatus; only that property's setter writes it.
        /// </summary>
        private string _projectStatus;
        /// <summary>
        /// Backing field for CategoryName; only that property's setter writes it.
        /// </summary>
        private string _categoryName;

        #endregion Fields

        #region Properties

        /// <summary>
        /// A non-nullable date: with no entity it reads as DateTime.MinValue, which bindings will
        /// show as a real date.
        /// </summary>
        public DateTime fromDate
        {
            get
            {
                return Entity == null ? default(DateTime) : Entity.fromDate;
            }
            set
            {
                if (Entity != null)
                {
                    // The hook receives the value by ref before the comparison, so a rewritten
                    // value is the one that is compared and stored.
                    OnfromDateChanging(ref value);
                    // object.Equals boxes both DateTime values and compares them by value, so
                    // writing the same instant does not mark the record dirty.
                    if (!object.Equals(Entity.fromDate, value))
                    {
                        Entity.fromDate = value;
                        // Runs only inside the inequality branch, so an unchanged write leaves the
                        // dirty state alone.
                        AddConditionalIsDirty();
                        OnfromDateChanged();
                    }
                    // This sits outside the inequality check, so a notification fires on every
                    // write made while an entity is wrapped, including a no-op write.
                    RaisePropertyChanged(() => fromDate);
                }
            }
        }

        /// <summary>
        /// Same shape as fromDate: it reads default(DateTime) with no entity and uses value
        /// comparison on the boxed dates.
        /// </summary>
        public DateTime toDate
        {
            get
            {
                return Entity == null ? default(DateTime) : Entity.toDate;
            }
            set
            {
                if (Entity != null)
                {
                    OntoDateChanging(ref value);
                    if (!object.Equals(Entity.toDate, value))
                    {
                        Entity.toDate = value;
                        AddConditionalIsDirty();
                        OntoDateChanged();
                    }
                    RaisePropertyChanged(() => toDate);
                }
            }
        }

        /// <summary>
        /// Display-only text kept in the view model, not on the entity. Setting it raises a change
        /// notification but never calls AddConditionalIsDirty.
        /// </summary>
        public string CreatedByUserName
        {
            get
            {
                return _createdByUserName;
            }
            set
            {
                Set(() => CreatedByUserName, ref _createdByUserName, value);
            }
        }

        /// <summary>
        /// Reads null with no entity; a write made then is discarded and no notification is raised.
        /// </summary>
        public string projectId
        {
            get
            {
                return Entity != null ? Entity.projectId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnprojectIdChanging(ref value);
                    // object.Equals on two strings uses ordinal, case-sensitive equality, so
                    // changing "abc" to "ABC" counts as a change and marks the record dirty.
                    if (!object.Equals(Entity.projectId, value))
                    {
                        Entity.projectId = value;
                        AddConditionalIsDirty();
                        OnprojectIdChanged();
                    }
                    RaisePropertyChanged(() => projectId);
                }
            }
        }

        public string projectName
        {
            get
            {
                return Entity != null ? Entity.projectName : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnprojectNameChanging(ref value);
                    if (!object.Equals(Entity.projectName, value))
                    {
                        Entity.projectName = value;
                        AddConditionalIsDirty();
                        OnprojectNameChanged();
                    }
                    RaisePropertyChanged(() => projectName);
                }
            }
        }

        public string projectCode
        {
            get
            {
                return Entity != null ? Entity.projectCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnprojectCodeChanging(ref value);
                    if (!object.Equals(Entity.projectCode, value))
                    {
                        Entity.projectCode = value;
                        AddConditionalIsDirty();
                        OnprojectCodeChanged();
                    }
                    RaisePropertyChanged(() => projectCode);
                }
            }
        }

        /// <summary>
        /// Holds the key; the readable label sits separately in ProjectStatus.
        /// </summary>
        public string projectStatusId
        {
            get
            {
                return Entity != null ? Entity.projectStatusId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnprojectStatusIdChanging(ref value);
                    if (!object.Equals(Entity.projectStatusId, value))
                    {
                        Entity.projectStatusId = value;
                        AddConditionalIsDirty();
                        OnprojectStatusIdChanged();
                    }
                    RaisePropertyChanged(() => projectStatusId);
                }
            }
        }

        /// <summary>
        /// Display-only label for projectStatusId; nothing here keeps the two in step.
        /// </summary>
        public string ProjectStatus
        {
            get
            {
                return _projectStatus;
            }
            set
            {
                Set(() => ProjectStatus, ref _projectStatus, value);
            }
        }

        /// <summary>
        /// Holds the key; the readable label sits separately in CategoryName.
        /// </summary>
        public string categoryId
        {
            get
            {
                return Entity != null ? Entity.categoryId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OncategoryIdChanging(ref value);
                    if (!object.Equals(Entity.categoryId, value))
                    {
                        Entity.categoryId = value;
                        AddConditionalIsDirty();
                        OncategoryIdChanged();
                    }
                    RaisePropertyChanged(() => categoryId);
                }
            }
        }

        /// <summary>
        /// Display-only label for categoryId, held in the view model and never written back to the
        /// entity.
        /// </summary>
        public string CategoryName
        {
            get
            {
                return _categoryName;
            }
            set
            {
                Set(() => CategoryName, ref _categoryName, value);
            }
        }

        /// <summary>
        /// Three-state flag. object.Equals treats null and null as equal, but null and false as
        /// different, so setting null to false marks the record dirty.
        /// </summary>
        public bool? isActive
        {
            get
            {
                // The explicit cast to bool? is needed so both branches of the conditional have
                // the same type.
                return Entity != null ? Entity.isActive : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnisActiveChanging(ref value);
                    if (!object.Equals(Entity.isActive, value))
                    {
                        Entity.isActive = value;
                        AddConditionalIsDirty();
                        OnisActiveChanged();
                    }
                    RaisePropertyChanged(() => isActive);
                }
            }
        }

        /// <summary>
        /// Holds the key; the readable name sits separately in CreatedByUserName, and neither
        /// updates the other.
        /// </summary>
        public string createdByUserId
        {
            get
            {
                return Entity != null ? Entity.createdByUserId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OncreatedByUserIdChanging(ref value);
                    if (!object.Equals(Entity.createdByUserId, value))
                    {
                        Entity.createdByUserId = value;
                        AddConditionalIsDirty();
                        OncreatedByUserIdChanged();
                    }
                    RaisePropertyChanged(() => createdByUserId);
                }
            }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Starts from a new empty entity, as the voyage wrapper does. OnInitialised must come
        /// after OnCreated so any defaults set on creation are seen.
        /// </summary>
        public ProjectHeaderDetailResponseViewModel(Services.INavigationContext context, Boolean isStartMarkingDirty) : base(new ProjectHeaderDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        #endregion Constructor
        /// <summary>
        /// A call to a partial void method with no body is removed along with its arguments, so
        /// each setter's hook calls cost nothing unless a body exists.
        /// </summary>
        partial void OnfromDateChanging(ref DateTime value);
        partial void OnfromDateChanged();
        partial void OntoDateChanging(ref DateTime value);
        partial void OntoDateChanged();
        partial void OnprojectIdChanging(ref string value);
        partial void OnprojectIdChanged();
        partial void OnprojectNameChanging(ref string value);
        partial void OnprojectNameChanged();
        partial void OnprojectCodeChanging(ref string value);
        partial void OnprojectCodeChanged();
        partial void OnprojectStatusIdChanging(ref string value);
        partial void OnprojectStatusIdChanged();
        partial void OncategoryIdChanging(ref string value);
        partial void OncategoryIdChanged();
        partial void OnisActiveChanging(ref bool? value);
        partial void OnisActiveChanged();
        partial void OncreatedByUserIdChanging(ref string value);
        partial void OncreatedByUserIdChanged();
    }
}
