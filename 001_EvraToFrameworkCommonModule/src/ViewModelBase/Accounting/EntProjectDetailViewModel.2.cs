using GalaSoft.MvvmLight;
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    /// <summary>
    /// Editable project record with validation. Fields write through to Entity in the same way as
    /// the response view model. SelectedProjectStatus is the one value kept in this class instead
    /// of on Entity.
    /// </summary>
    public class EntProjectDetailViewModel : BaseEntityWrapper<EntProjectDetail>
    {
        /// <summary>
        /// Nothing in this class fills this from Entity. After an existing project is loaded it
        /// stays null until a status is picked, even when ProjectStatus already holds a value.
        /// </summary>
        EntityProjectStatus? _selectedProjectStatus;

        #region View Model Binding Properties

        public string CoyId
        {
            get
            {
                return Entity?.CoyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public EntityProjectStatus? SelectedProjectStatus
        {
            get { return _selectedProjectStatus; }
            set
            {
                // Set returns true only when the value actually changed, so picking the same
                // status again does not rewrite ProjectStatus.
                if (Set(() => SelectedProjectStatus, ref _selectedProjectStatus, value))
                {
                    // Clearing the selection, or choosing any value other than Active or Deactive,
                    // leaves ProjectStatus as it was.
                    if (_selectedProjectStatus != null)
                    {
                        if (_selectedProjectStatus.Value == EntityProjectStatus.Active)
                        {
                            // Assigning through the ProjectStatus property rather than Entity is
                            // what reaches AddConditionalIsDirty and raises the change for
                            // ProjectStatus. SelectedProjectStatus itself is not tracked as dirty.
                            ProjectStatus = EnumsHelper.GetKeyValue(EntityProjectStatus.Active);
                        }
                        else if (_selectedProjectStatus.Value == EntityProjectStatus.Deactive)
                        {
                            ProjectStatus = EnumsHelper.GetKeyValue(EntityProjectStatus.Deactive);
                        }
                    }
                }

            }
        }

        public string ProjectId
        {
            get
            {
                return Entity?.ProjectId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProjectId, value))
                    {
                        Entity.ProjectId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProjectId);
                }
            }
        }

        public string ProjectDesc
        {
            get
            {
                return Entity?.ProjectDesc;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProjectDesc, value))
                    {
                        Entity.ProjectDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProjectDesc);
                }
            }
        }

        public string ProjectCode
        {
            get
            {
                return Entity?.ProjectCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProjectCode, value))
                    {
                        Entity.ProjectCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProjectCode);
                }
            }
        }

        /// <summary>
        /// This string, not SelectedProjectStatus, is what the status rule checks. It can be set
        /// from the selection or directly.
        /// </summary>
        public string ProjectStatus
        {
            get
            {
                return Entity?.ProjectStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProjectStatus, value))
                    {
                        Entity.ProjectStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProjectStatus);
                }
            }
        }

        public DateTime? StartDate
        {
            get
            {
                return Entity?.StartDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public DateTime? EndDate
        {
            get
            {
                return Entity?.EndDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        public bool IsActive
        {
            get
            {
                return Entity != null ? Entity.IsActive : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        public string ManagerId
        {
            get
            {
                return Entity?.ManagerId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ManagerId, value))
                    {
                        Entity.ManagerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagerId);
                }
            }
        }

        public string ProjectTypeId
        {
            get
            {
                return Entity?.ProjectTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProjectTypeId, value))
                    {
                        Entity.ProjectTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProjectTypeId);
                }
            }
        }

        public string ProjectStageId
        {
            get
            {
                return Entity?.ProjectStageId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProjectStageId, value))
                    {
                        Entity.ProjectStageId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProjectStageId);
                }
            }
        }

        public string ContractId
        {
            get
            {
                return Entity?.ContractId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContractId, value))
                    {
                        Entity.ContractId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractId);
                }
            }
        }

        public string CmpId
        {
            get
            {
                return Entity?.CmpId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CmpId, value))
                    {
                        Entity.CmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmpId);
                }
            }
        }

        public bool CopyToAux
        {
            get
            {
                return Entity != null ? Entity.CopyToAux : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CopyToAux, value))
                    {
                        Entity.CopyToAux = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CopyToAux);
                }
            }
        }

        #endregion

        #region Constructor

        public EntProjectDetailViewModel(EntProjectDetail entity, INavigationContext context) :
          this(entity, context, true)
        {

        }

        public EntProjectDetailViewModel(EntProjectDetail entity, INavigationContext context,
          bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs once per instance. The two-argument overloads chain here through this(...) and
            // have empty bodies, so the rules are never added twice.
            CreateValidationRule();
        }

        public EntProjectDetailViewModel(INavigationContext context) : this(context, true)
        {

        }

        public EntProjectDetailViewModel(INavigationContext context,
          bool isStartMarkingDirty) : base(new EntProjectDetail(), context, true, isStartMarkingDirty, true)
        {
            // New records get the same rules as loaded ones.
            CreateValidationRule();
        }

        /// <summary>
        /// This class adds no validation rules to instances built this way.
        /// </summary>
        public EntProjectDetailViewModel()
        {

        }

        #endregion

        #region Private Method
        /// <summary>
        /// Each rule is keyed through GetPropertyName, so renaming a property keeps its key in
        /// step. A rule returns the message to show, or null when the value passes.
        /// </summary>
        private void CreateValidationRule()
        {
            ValidationRules.Add(GetPropertyName(() => ProjectDesc), () =>
            {

                // Whitespace-only text fails as well. The message refers to ProjectDesc as the
                // project name.
                if (string.IsNullOrWhiteSpace(ProjectDesc))
                {
                    return "Project Name cannot be empty";
                }


                return null;
            });

            ValidationRules.Add(GetPropertyName(() => ProjectStatus), () =>
            {

                if (string.IsNullOrWhiteSpace(ProjectStatus))
                {
                    return "Status cannot be blank.";
                }


                return null;
            });

            ValidationRules.Add(GetPropertyName(() => StartDate), () =>
            {

                // A missing start date is always an error. A missing end date never is, so
                // projects with no end date pass.
                if (!StartDate.HasValue)
                {
                    return "Start date is mandatory.";
                }
                else if (StartDate.HasValue && EndDate.HasValue
                        && StartDate.Value > EndDate.Value)
                {
                    // Full DateTime values are compared, time of day included. A start at 15:00
                    // and an end at 09:00 on the same day fails, while equal start and end pass.
                    // The error is reported against StartDate even when EndDate is the value that
                    // changed.
                    return "Start date cannot be greater than end date.";
                }
                return null;
            });
        }
        #endregion
    }
}
