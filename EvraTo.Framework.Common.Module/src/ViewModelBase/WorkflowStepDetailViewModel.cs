/*
 * Wraps a WorkFlowStepDetail for editing and adds a collection of roles mapped to the step. Scalar
 * properties follow the same read-through, change check, dirty mark and notify pattern. The role
 * collection is built from Entity.RoleList in InitialiseRoleList. Its CollectionChanged handler
 * refreshes RoleNamesList, marks the step dirty and invokes ExternalChanges. IsStepDirty folds the
 * collection's dirty state into the step's own. Cleanup detaches the handler and releases the
 * collection before the base cleanup runs.
 */
using Microsoft.Practices.Prism.Events;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.WorkFlowMaintainer;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class WorkFlowStepDetailViewModel : BaseEntityWrapper<WorkFlowStepDetail>
    {
        #region Properties

        /// <summary>
        /// Reads as 0 without an Entity; boxed ints compare by value, so setting the same number
        /// skips the dirty mark.
        /// </summary>
        public int StatusStepNo
        {
            get => this.Entity != null ? this.Entity.StatusStepNo : default;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StatusStepNo, value))
                    {
                        this.Entity.StatusStepNo = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.StatusStepNo);
                }
            }
        }

        public string StatusId
        {
            get => this.Entity != null ? this.Entity.StatusId : default;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StatusId, value))
                    {
                        this.Entity.StatusId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.StatusId);
                }
            }
        }

        public string StatusName
        {
            get => this.Entity != null ? this.Entity.StatusName : default;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StatusName, value))
                    {
                        this.Entity.StatusName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.StatusName);
                }
            }
        }

        public string WalId
        {
            get => this.Entity != null ? this.Entity.WalId : default;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.WalId, value))
                    {
                        this.Entity.WalId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.WalId);
                }
            }
        }

        #endregion Properties

        /// <summary>
        /// A single callback slot rather than an event: assigning replaces any earlier handler, and
        /// Cleanup sets it back to null.
        /// </summary>
        public System.Action ExternalChanges;
        public bool IsEditStep;
        private StepDetailRolesCollection _roleList;

        #region Constructors

        /// <summary>
        /// Builds its own empty WorkFlowStepDetail. RoleList stays null after this constructor
        /// until it is assigned or InitialiseRoleList runs.
        /// </summary>
        public WorkFlowStepDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new WorkFlowStepDetail(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Chains with isStartMarkingDirty set to true.
        /// </summary>
        public WorkFlowStepDetailViewModel(WorkFlowStepDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public WorkFlowStepDetailViewModel(WorkFlowStepDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Null when there is no collection or every role is deleted. Otherwise it joins the
        /// distinct names of undeleted roles, in collection order, with a comma and a space. For
        /// example, roles A (deleted), B, C, B give "B, C".
        /// </summary>
        public string RoleNamesList => (RoleList == null || !RoleList.Any(x => !x.IsDeleted)) ? null : string.Join(", ", RoleList.Where(x => !x.IsDeleted).Select(x => x.RoleName).Distinct());

        #endregion Properties

        /// <summary>
        /// IsEditStep is set before InitialiseRoleList because its value is passed into the
        /// collection constructor; swapping the two lines would build the collection with false.
        /// </summary>
        public WorkFlowStepDetailViewModel(bool isEdit, WorkFlowStepDetail entity, INavigationContext context) : this(entity, context)
        {
            this.IsEditStep = isEdit;
            this.InitialiseRoleList();
        }

        #region Methods

        /// <summary>
        /// The rule fails exactly when RoleNamesList is null or blank, meaning no undeleted role
        /// remains, and returns the message as the error; returning null means the rule passes.
        /// </summary>
        private void CreateValidations()
        {
            this.AddPropertyValidation(() => RoleNamesList, () =>
            {
                if (string.IsNullOrWhiteSpace(RoleNamesList))
                {
                    return "Atleast one role should be mapped against the step";
                }
                return null;
            });
        }

        private void InitialiseRoleList()
        {
            // The null check keeps a second call from building another collection and subscribing
            // twice; with no Entity nothing is created.
            if (this.RoleList == null && this.Entity != null)
            {
                this.RoleList = new StepDetailRolesCollection(this.NavigationContext, this.Entity.RoleList, this.IsEditStep);
                this.RoleList.CollectionChanged += this.RolesCollectionChanged;
            }
        }

        /// <summary>
        /// RoleNamesList is notified here because it is derived from the collection and has no
        /// setter that could raise its own change.
        /// </summary>
        void RolesCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            this.RaisePropertyChanged(() => this.RoleNamesList);
            this.AddConditionalIsDirty();
            RaiseExternalChanges();
        }

        private void RaiseExternalChanges()
        {
            if (this.ExternalChanges != null)
            {
                this.ExternalChanges();
            }
        }

        /// <summary>
        /// Without a collection the given roles are ignored, but RoleNamesList is still notified so
        /// bindings re-read it.
        /// </summary>
        public void MapRolesWithStep(List<WorkFlowMaintainerRoleResponse> roleList)
        {
            if (this._roleList != null)
            {
                this._roleList.UpdateRoles(roleList);
            }
            this.RaisePropertyChanged(() => this.RoleNamesList);
        }

        public bool IsStepDirty()
        {
            // Dirty when the step, the collection, or any single role reports a change; the null
            // check short-circuits, so a missing collection is never enumerated.
            return this.IsDirty || (this._roleList != null && (this._roleList.IsDirty || this._roleList.Any(r => r.IsDirty)));
        }

        public override void Cleanup()
        {
            // The handler is detached before Cleanup and before the field is cleared, so later
            // collection events cannot reach this view model. The field is cleared directly, so no
            // RoleList notification is raised.
            if (this._roleList != null)
            {
                this._roleList.CollectionChanged -= RolesCollectionChanged;
                this._roleList.Cleanup();
                this._roleList = null;
            }
            this.ExternalChanges = null;
            base.Cleanup();
        }

        #endregion Methods

        public StepDetailRolesCollection RoleList
        {
            get { return _roleList; }
            // Only stores the value and notifies; it does not attach RolesCollectionChanged, so a
            // collection assigned here does not on its own update RoleNamesList, the dirty state
            // or ExternalChanges.
            set
            {
                _roleList = value;
                RaisePropertyChanged(() => RoleList);
            }
        }
    }
}
