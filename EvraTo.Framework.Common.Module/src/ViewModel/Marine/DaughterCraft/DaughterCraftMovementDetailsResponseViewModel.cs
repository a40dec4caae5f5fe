/*
 * Exposes the fields of a wrapped DaughterCraftMovementDetailsResponse model as bindable
 * properties, plus a command that navigates to the vessel identified by AssignedToId. The base
 * class holds the model as Entity. Every property getter reads from it and every setter writes
 * into it, so this view model keeps no copy of its own. Each setter runs the same sequence: a
 * Changing hook that may rewrite the incoming value, an equality check, the write, a dirty mark, a
 * Changed hook, and finally a change notification. The constructors choose between wrapping an
 * existing model and creating a fresh one, and run the creation and initialisation hooks to match.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;

using Telerik.Windows.Controls;
using Telerik.Windows.Data;

using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft
{
    public partial class DaughterCraftMovementDetailsResponseViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.DaughterCraft.DaughterCraftMovementDetailsResponse>
    {
        #region Decleared Fields

        /// <summary>
        /// Backing store for NavigateVesselCommand. It stays null until that property is first
        /// read.
        /// </summary>
        private RelayCommand _navigateVesselCommand;

        #endregion
        #region Properties

        /// <summary>
        /// Mirrors Entity.CraftName. Its accessors set the pattern that every other entity-backed
        /// property below repeats, with only the name and type changed.
        /// </summary>
        public string CraftName
        {
            get
            {
                // When no entity is wrapped the getter yields null instead of throwing, so
                // bindings can read the property before a model is present.
                return base.Entity != null ? base.Entity.CraftName : null;
            }
            set
            {
                // Assignments made while Entity is null are dropped silently: no hook runs,
                // nothing is marked dirty and no notification is raised.
                if (base.Entity != null)
                {
                    // The value is passed by reference so an implementation of the hook can
                    // normalise or replace it before the comparison. With no implementation the
                    // call has no effect.
                    OnCraftNameChanging(ref value);
                    // Equals(object, object) treats two nulls as equal and compares strings by
                    // content. So assigning null over null, or "A" over "A", skips the write, the
                    // dirty mark and the Changed hook.
                    if (!Equals(base.Entity.CraftName, value))
                    {
                        base.Entity.CraftName = value;

                        // Reached only when the stored value actually changed. Whether this marks
                        // the view model dirty is left to the base class, which receives the
                        // isStartMarkingDirty flag from the constructors.
                        this.AddConditionalIsDirty();
                        OnCraftNameChanged();
                    }
                    // Raised outside the equality check, so it fires even after a no-op
                    // assignment. The view then re-reads the getter, for example when the Changing
                    // hook turned the value back into the one already stored.
                    RaisePropertyChanged(() => this.CraftName);
                }
            }
        }

        public string CraftId
        {
            get
            {
                return base.Entity != null ? base.Entity.CraftId : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnCraftIdChanging(ref value);
                    // Same sequence as CraftName. An unchanged id raises the notification but
                    // leaves the dirty state alone.
                    if (!Equals(base.Entity.CraftId, value))
                    {
                        base.Entity.CraftId = value;

                        this.AddConditionalIsDirty();
                        OnCraftIdChanged();
                    }
                    RaisePropertyChanged(() => this.CraftId);
                }
            }
        }

        public string AssignedToName
        {
            get
            {
                return base.Entity != null ? base.Entity.AssignedToName : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnAssignedToNameChanging(ref value);
                    if (!Equals(base.Entity.AssignedToName, value))
                    {
                        base.Entity.AssignedToName = value;

                        this.AddConditionalIsDirty();
                        OnAssignedToNameChanged();
                    }
                    RaisePropertyChanged(() => this.AssignedToName);
                }
            }
        }

        /// <summary>
        /// Also read by NavigateVessel as the key of the vessel to open. Changing it changes where
        /// the navigation command leads.
        /// </summary>
        public string AssignedToId
        {
            get
            {
                return base.Entity != null ? base.Entity.AssignedToId : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnAssignedToIdChanging(ref value);
                    if (!Equals(base.Entity.AssignedToId, value))
                    {
                        base.Entity.AssignedToId = value;

                        this.AddConditionalIsDirty();
                        OnAssignedToIdChanged();
                    }
                    RaisePropertyChanged(() => this.AssignedToId);
                }
            }
        }

        public DateTime? StartDate
        {
            get
            {
                // Returns default(DateTime?), which is null, when no entity is wrapped. This
                // matches the model's nullable type, so "no date" and "no entity" look the same to
                // a binding.
                return base.Entity != null ? base.Entity.StartDate : default(DateTime?);
            }
            set
            {
                if (base.Entity != null)
                {
                    OnStartDateChanging(ref value);
                    // Both operands are boxed nullable dates. Two nulls compare equal, and two
                    // dates compare equal only when their DateTime values match. For example,
                    // 10:00 set over 10:00 is skipped, while 10:00 set over null is written.
                    if (!Equals(base.Entity.StartDate, value))
                    {
                        base.Entity.StartDate = value;

                        this.AddConditionalIsDirty();
                        OnStartDateChanged();
                    }
                    RaisePropertyChanged(() => this.StartDate);
                }
            }
        }

        /// <summary>
        /// The id counterpart of AssignmentType below. The two are stored independently, and
        /// setting one does not update the other.
        /// </summary>
        public string AssignnemtTypeId
        {
            get
            {
                return base.Entity != null ? base.Entity.AssignnemtTypeId : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnAssignnemtTypeIdChanging(ref value);
                    if (!Equals(base.Entity.AssignnemtTypeId, value))
                    {
                        base.Entity.AssignnemtTypeId = value;

                        this.AddConditionalIsDirty();
                        OnAssignnemtTypeIdChanged();
                    }
                    RaisePropertyChanged(() => this.AssignnemtTypeId);
                }
            }
        }

        public string AssignmentType
        {
            get
            {
                return base.Entity != null ? base.Entity.AssignmentType : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnAssignmentTypeChanging(ref value);
                    if (!Equals(base.Entity.AssignmentType, value))
                    {
                        base.Entity.AssignmentType = value;

                        this.AddConditionalIsDirty();
                        OnAssignmentTypeChanged();
                    }
                    RaisePropertyChanged(() => this.AssignmentType);
                }
            }
        }

        /// <summary>
        /// Written independently of StartDate. No code here checks that the end comes after the
        /// start, and either may be null on its own.
        /// </summary>
        public DateTime? EndDate
        {
            get
            {
                return base.Entity != null ? base.Entity.EndDate : default(DateTime?);
            }
            set
            {
                if (base.Entity != null)
                {
                    OnEndDateChanging(ref value);
                    if (!Equals(base.Entity.EndDate, value))
                    {
                        base.Entity.EndDate = value;

                        this.AddConditionalIsDirty();
                        OnEndDateChanged();
                    }
                    RaisePropertyChanged(() => this.EndDate);
                }
            }
        }

        /// <summary>
        /// Audit fields such as this one, UpdatedOn and UpdatedByName are set only through their
        /// setters. Nothing in this class fills them in automatically.
        /// </summary>
        public string UpdatedBy
        {
            get
            {
                return base.Entity != null ? base.Entity.UpdatedBy : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnUpdatedByChanging(ref value);
                    if (!Equals(base.Entity.UpdatedBy, value))
                    {
                        base.Entity.UpdatedBy = value;

                        this.AddConditionalIsDirty();
                        OnUpdatedByChanged();
                    }
                    RaisePropertyChanged(() => this.UpdatedBy);
                }
            }
        }

        public DateTime? UpdatedOn
        {
            get
            {
                return base.Entity != null ? base.Entity.UpdatedOn : default(DateTime?);
            }
            set
            {
                if (base.Entity != null)
                {
                    OnUpdatedOnChanging(ref value);
                    if (!Equals(base.Entity.UpdatedOn, value))
                    {
                        base.Entity.UpdatedOn = value;

                        this.AddConditionalIsDirty();
                        OnUpdatedOnChanged();
                    }
                    RaisePropertyChanged(() => this.UpdatedOn);
                }
            }
        }

        public string UpdatedByName
        {
            get
            {
                return base.Entity != null ? base.Entity.UpdatedByName : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnUpdatedByNameChanging(ref value);
                    if (!Equals(base.Entity.UpdatedByName, value))
                    {
                        base.Entity.UpdatedByName = value;

                        this.AddConditionalIsDirty();
                        OnUpdatedByNameChanged();
                    }
                    RaisePropertyChanged(() => this.UpdatedByName);
                }
            }
        }

        /// <summary>
        /// Same sequence as the other string properties, with its own Changing and Changed hooks.
        /// </summary>
        public string VlkIdReason
        {
            get
            {
                return base.Entity != null ? base.Entity.VlkIdReason : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnVlkIdReasonChanging(ref value);
                    if (!Equals(base.Entity.VlkIdReason, value))
                    {
                        base.Entity.VlkIdReason = value;

                        this.AddConditionalIsDirty();
                        OnVlkIdReasonChanged();
                    }
                    RaisePropertyChanged(() => this.VlkIdReason);
                }
            }
        }

        public string Reason
        {
            get
            {
                return base.Entity != null ? base.Entity.Reason : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnReasonChanging(ref value);
                    if (!Equals(base.Entity.Reason, value))
                    {
                        base.Entity.Reason = value;

                        this.AddConditionalIsDirty();
                        OnReasonChanged();
                    }
                    RaisePropertyChanged(() => this.Reason);
                }
            }
        }

        public string Remarks
        {
            get
            {
                return base.Entity != null ? base.Entity.Remarks : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnRemarksChanging(ref value);
                    if (!Equals(base.Entity.Remarks, value))
                    {
                        base.Entity.Remarks = value;

                        this.AddConditionalIsDirty();
                        OnRemarksChanged();
                    }
                    RaisePropertyChanged(() => this.Remarks);
                }
            }
        }

        public string RoleIdentifier
        {
            get
            {
                return base.Entity != null ? base.Entity.RoleIdentifier : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnRoleIdentifierChanging(ref value);
                    if (!Equals(base.Entity.RoleIdentifier, value))
                    {
                        base.Entity.RoleIdentifier = value;

                        this.AddConditionalIsDirty();
                        OnRoleIdentifierChanged();
                    }
                    RaisePropertyChanged(() => this.RoleIdentifier);
                }
            }
        }

        public string RoleName
        {
            get
            {
                return base.Entity != null ? base.Entity.RoleName : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnRoleNameChanging(ref value);
                    if (!Equals(base.Entity.RoleName, value))
                    {
                        base.Entity.RoleName = value;

                        this.AddConditionalIsDirty();
                        OnRoleNameChanged();
                    }
                    RaisePropertyChanged(() => this.RoleName);
                }
            }
        }

        /// <summary>
        /// Bound from the view to open the vessel for the current assignment.
        /// </summary>
        public RelayCommand NavigateVesselCommand
        {
            get
            {
                // Created on first read and cached, so every binding receives the same command
                // instance. The command has no CanExecute predicate, so it always reports itself
                // executable; NavigateVessel guards the empty case instead.
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }

        #endregion
        #region Constructor
        /// <summary>
        /// Wraps an existing model with isStartMarkingDirty defaulted to true.
        /// </summary>
        public DaughterCraftMovementDetailsResponseViewModel(EvraTo.Framework.Common.Model.Marine.DaughterCraft.DaughterCraftMovementDetailsResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps a caller-supplied model. It passes false as the third base argument, where the
        /// creating constructor passes true, and it skips OnCreated.
        /// </summary>
        public DaughterCraftMovementDetailsResponseViewModel(EvraTo.Framework.Common.Model.Marine.DaughterCraft.DaughterCraftMovementDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps a newly constructed, empty model. Entity is therefore never null for view models
        /// built this way, and every setter takes effect immediately.
        /// </summary>
        public DaughterCraftMovementDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Framework.Common.Model.Marine.DaughterCraft.DaughterCraftMovementDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs only on this path and before OnInitialised. This lets creation-only
            // setup happen ahead of the initialisation that every constructor shares.
            this.OnCreated();
            this.OnInitialised();
        }
        #endregion
        #region Navigation Methods

        /// <summary>
        /// Executed by NavigateVesselCommand. It does nothing unless an assigned-to id is present.
        /// </summary>
        private void NavigateVessel()
        {
            // Also covers a missing entity, because AssignedToId reads null then. Empty and blank
            // ids such as "" or "  " skip navigation.
            if (!string.IsNullOrWhiteSpace(AssignedToId))
            {
                // Passes the id unchanged to the vessel navigation service. The two false
                // arguments are interpreted by that service.
                this.VMService.ModuleNavigationService.Vessel.VesselNavigateItem(AssignedToId, false, false);
            }

        }

        #endregion
        /// <summary>
        /// Hook declarations called by the setters above. A partial method with no implementing
        /// declaration is removed together with its calls, so an unused hook costs nothing.
        /// Changing hooks receive the value by reference and may replace it before it is compared
        /// and stored.
        /// </summary>
        partial void OnCraftNameChanging(ref string value);
        partial void OnCraftNameChanged();
        partial void OnCraftIdChanging(ref string value);
        partial void OnCraftIdChanged();
        partial void OnAssignedToNameChanging(ref string value);
        partial void OnAssignedToNameChanged();
        partial void OnAssignedToIdChanging(ref string value);
        partial void OnAssignedToIdChanged();
        partial void OnStartDateChanging(ref DateTime? value);
        partial void OnStartDateChanged();
        partial void OnAssignnemtTypeIdChanging(ref string value);
        partial void OnAssignnemtTypeIdChanged();
        partial void OnAssignmentTypeChanging(ref string value);
        partial void OnAssignmentTypeChanged();
        partial void OnEndDateChanging(ref DateTime? value);
        partial void OnEndDateChanged();
        partial void OnUpdatedByChanging(ref string value);
        partial void OnUpdatedByChanged();
        partial void OnUpdatedOnChanging(ref DateTime? value);
        partial void OnUpdatedOnChanged();
        partial void OnUpdatedByNameChanging(ref string value);
        partial void OnUpdatedByNameChanged();
        partial void OnVlkIdReasonChanging(ref string value);
        partial void OnVlkIdReasonChanged();
        partial void OnReasonChanging(ref string value);
        partial void OnReasonChanged();
        partial void OnRemarksChanging(ref string value);
        partial void OnRemarksChanged();
        partial void OnRoleIdentifierChanging(ref string value);
        partial void OnRoleIdentifierChanged();
        partial void OnRoleNameChanging(ref string value);
        partial void OnRoleNameChanged();
    }
}
