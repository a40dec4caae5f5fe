/*
 * Wraps one EntProjectDetail for data binding. Each property reads from Entity, giving null or
 * false when there is no entity, and writes through to Entity. A write calls AddConditionalIsDirty
 * only when the value differs, and raises the change notice. SelectedProjectStatus is the one
 * exception: it lives in its own field and feeds the string ProjectStatus through
 * EnumsHelper.GetKeyValue. The constructors that take isStartMarkingDirty run CreateValidationRule
 * after the base constructor. That registers checks on ProjectDesc, ProjectStatus and StartDate,
 * so the checks read values through these same properties.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Accounts;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    /// <summary>
    /// Editable project record with validation. Fields write through to Entity in the same way as
    /// the response view model. SelectedProjectStatus is the one value kept in this class instead
    /// of on Entity.
    /// </summary>
    public partial class EntProjectDetailViewModel : BaseEntityWrapper<EntProjectDetail>
    {

        #region View Model Binding Properties

        /// <summary>
        /// Like the other string properties, this one is read and written only through Entity, with
        /// no copy kept here.
        /// </summary>
        public string CoyId
        {
            get
            {
                // With no entity, the null-conditional read gives null instead of throwing.
                return Entity?.CoyId;
            }
            set
            {
                // With no entity, the setter does nothing at all, not even the change notice.
                if (Entity != null)
                {
                    // The two-argument Equals here is the static object.Equals, so two nulls count
                    // as equal. Setting null over a null CoyId skips AddConditionalIsDirty but
                    // still notifies. Setting "" over null counts as a change.
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    // The notice is outside the inner if, so bound controls are told to refresh
                    // even when the same value is assigned again.
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        /// <summary>
        /// The getter returns only the private field. The field starts null and does not follow
        /// Entity.ProjectStatus, so a loaded record or a direct write to ProjectStatus leaves this
        /// selection as it was.
        /// </summary>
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
                            // This mirrors the Active branch. Both branches store the string key
                            // that GetKeyValue makes from the enum value, never the enum itself.
                            ProjectStatus = EnumsHelper.GetKeyValue(EntityProjectStatus.Deactive);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// The ProjectId setter accepts any string. No rule registered by CreateValidationRule
        /// checks this property.
        /// </summary>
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

        /// <summary>
        /// A blank or whitespace name is still written to Entity and marked dirty. The ProjectDesc
        /// rule reports it as a message rather than blocking the write.
        /// </summary>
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

        /// <summary>
        /// ProjectCode follows the same pattern, with no validation rule attached.
        /// </summary>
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
            // Reads the stored string. After a selection this is the key from GetKeyValue, not a
            // display name.
            get
            {
                return Entity?.ProjectStatus;
            }
            set
            {
                if (Entity != null)
                {
                    // A direct write here can store any string, including one that matches neither
                    // status key. The status rule rejects only null, empty or whitespace.
                    if (!Equals(Entity.ProjectStatus, value))
                    {
                        Entity.ProjectStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProjectStatus);
                }
            }
        }

        /// <summary>
        /// IsActive is a separate bool on Entity. Choosing Active or Deactive in
        /// SelectedProjectStatus does not change it.
        /// </summary>
        public bool IsActive
        {
            get
            {
                // With no entity this reads false, the default for bool.
                return Entity != null ? Entity.IsActive : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed for object.Equals, which still compares them by value.
                    // Setting false over false does not mark the record dirty.
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        /// <summary>
        /// ManagerId, ProjectTypeId, ProjectStageId, ContractId and CmpId all use the same
        /// write-through pattern. None of them is validated.
        /// </summary>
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
                // With no entity this reads false, as IsActive does.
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

        /// <summary>
        /// Passes true for isStartMarkingDirty, then reaches the three-argument constructor, which
        /// adds the validation rules.
        /// </summary>
        public EntProjectDetailViewModel(EntProjectDetail entity, INavigationContext context) :
          this(entity, context, true)
        {

        }

        /// <summary>
        /// For an entity that is passed in, the base constructor gets false as its third argument.
        /// The constructor that creates a new EntProjectDetail passes true there.
        /// </summary>
        public EntProjectDetailViewModel(EntProjectDetail entity, INavigationContext context,
          bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs once per instance. The two-argument overloads chain here through this(...) and
            // have empty bodies, so the rules are never added twice.
            CreateValidationRule();
        }

        /// <summary>
        /// Chains with isStartMarkingDirty set to true. CreateValidationRule runs once, in the
        /// overload it reaches.
        /// </summary>
        public EntProjectDetailViewModel(INavigationContext context) : this(context, true)
        {

        }

        /// <summary>
        /// A fresh EntProjectDetail is created here, so Entity is never null for instances built
        /// this way. StartDate is initially empty, so the StartDate rule starts out failing.
        /// </summary>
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
        #endregion
    }
}
