/*
 * Wraps a VesselEPermitLegendsResponse entity holding four per-status counts, and exposes one
 * command per count. Each command is created on first access. It passes the key value that
 * EnumsHelper.GetKeyValue returns for its VesEPermitStatus member to ApplyStatusFilter, which
 * forwards it to ApplyStatusFilterAction. The view model itself does no filtering, so the owner
 * must assign that action for the commands to have any effect. Cleanup drops the action and the
 * cached commands before the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselEPermit
{
    public partial class VesselEPermitLegendsResponseViewModel : BaseEntityWrapper<VesselEPermitLegendsResponse>
    {
        /// <summary>
        /// Calls the base's parameterless constructor with no entity or context; if Entity is left
        /// null, the counts read 0 and their setters do nothing.
        /// </summary>
        public VesselEPermitLegendsResponseViewModel()
        {
        }

        /// <summary>
        /// Chains to the new-entity constructor with isStartMarkingDirty true, so it wraps a fresh
        /// entity and runs OnCreated, then OnInitialised.
        /// </summary>
        public VesselEPermitLegendsResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity, passing false where the new-entity constructor passes true,
        /// and calls neither OnCreated nor OnInitialised.
        /// </summary>
        public VesselEPermitLegendsResponseViewModel(VesselEPermitLegendsResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Receives the status key from whichever count command ran; while it is null, running a
        /// command has no effect.
        /// </summary>
        public Action<string> ApplyStatusFilterAction;
        #region Constructors

        /// <summary>
        /// Constructor, use for new entities (entities that are created by specifying a ViewModel Type name)
        /// </summary>
        /// <param name="context">Instance of NavigationContext passed around during navigation.</param>
        /// <param name="isStartMarkingDirty">
        /// Flag, use to indicate whether the entity should be marked as Dirty (not IsSaved) on creation.
        /// </param>
        public VesselEPermitLegendsResponseViewModel(INavigationContext context,
                                         bool isStartMarkingDirty)
            : base(new VesselEPermitLegendsResponse(), context, true, isStartMarkingDirty,true)
        {
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// Recommended destructor in all ViewModelBase derivatives to be called by any action that destroys
        /// an instance of a ViewModel. It ensures that memory consumption is kept to a minimum, as well as
        /// removing dangling event subscriptions.
        /// </summary>
        public override void Cleanup()
        {
            // Dropping the cached commands means a later read of a command property builds a new
            // RelayCommand instead of returning the old one.
            ApplyStatusFilterAction = null;
            _awaitingClosureCountCommand = null;
            _awaitingMasterCountCommand = null;
            _awaitingOfficeCountCommand = null;
            _plannedCountCommand = null;

            base.Cleanup();
        }
        #endregion
        #region Proxy properties

        /// <summary>
        /// Same proxy pattern for each count. The getter reads 0 when Entity is null, and the
        /// Changing hook may alter the value first. The entity is written and marked dirty only
        /// when the count differs, and the notification is raised whenever Entity exists. Example:
        /// setting 5 over 5 skips AddConditionalIsDirty and OnPlannedCountChanged but still
        /// notifies.
        /// </summary>
        public int PlannedCount
        {
            get { return this.Entity == null ? default(int) : this.Entity.PlannedCount; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnPlannedCountChanging(ref value);
                    if (!object.Equals(this.Entity.PlannedCount, value))
                    {
                        this.Entity.PlannedCount = value;
                        this.AddConditionalIsDirty();
                        this.OnPlannedCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.PlannedCount);
                }
            }
        }

        public int AwaitingMasterCount
        {
            get { return this.Entity == null ? default(int) : this.Entity.AwaitingMasterCount; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnAwaitingMasterCountChanging(ref value);
                    if (!object.Equals(this.Entity.AwaitingMasterCount, value))
                    {
                        this.Entity.AwaitingMasterCount = value;
                        this.AddConditionalIsDirty();
                        this.OnAwaitingMasterCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.AwaitingMasterCount);
                }
            }
        }

        public int AwaitingOfficeCount
        {
            get { return this.Entity == null ? default(int) : this.Entity.AwaitingOfficeCount; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnAwaitingOfficeCountChanging(ref value);
                    if (!object.Equals(this.Entity.AwaitingOfficeCount, value))
                    {
                        this.Entity.AwaitingOfficeCount = value;
                        this.AddConditionalIsDirty();
                        this.OnAwaitingOfficeCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.AwaitingOfficeCount);
                }
            }
        }

        public int AwaitingClosureCount
        {
            get { return this.Entity == null ? default(int) : this.Entity.AwaitingClosureCount; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnAwaitingClosureCountChanging(ref value);
                    if (!object.Equals(this.Entity.AwaitingClosureCount, value))
                    {
                        this.Entity.AwaitingClosureCount = value;
                        this.AddConditionalIsDirty();
                        this.OnAwaitingClosureCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.AwaitingClosureCount);
                }
            }
        }
        #endregion
        #region Commands
        private RelayCommand _plannedCountCommand;
        public RelayCommand PlannedCountCommand
        {
            get
            {
                // Created lazily on the first get and cached in the field, so every binding gets
                // the same instance; the lambda maps the Planned status to its key value each time
                // the command runs.
                return _plannedCountCommand ?? (_plannedCountCommand = new RelayCommand(() => ApplyStatusFilter(EnumsHelper.GetKeyValue(VesEPermitStatus.Planned))));
            }
        }

        private RelayCommand _awaitingMasterCountCommand;
        public RelayCommand AwaitingMasterCountCommand
        {
            get
            {
                // Same lazy caching, passing the AwaitingMaster key instead.
                return _awaitingMasterCountCommand ?? (_awaitingMasterCountCommand = new RelayCommand(() => ApplyStatusFilter(EnumsHelper.GetKeyValue(VesEPermitStatus.AwaitingMaster))));
            }
        }

        private RelayCommand _awaitingOfficeCountCommand;
        public RelayCommand AwaitingOfficeCountCommand
        {
            get
            {
                return _awaitingOfficeCountCommand ?? (_awaitingOfficeCountCommand = new RelayCommand(() => ApplyStatusFilter(EnumsHelper.GetKeyValue(VesEPermitStatus.AwaitingOffice))));
            }
        }

        private RelayCommand _awaitingClosureCountCommand;
        public RelayCommand AwaitingClosureCountCommand
        {
            get
            {
                return _awaitingClosureCountCommand ?? (_awaitingClosureCountCommand = new RelayCommand(() => ApplyStatusFilter(EnumsHelper.GetKeyValue(VesEPermitStatus.AwaitingClosure))));
            }
        }

        #endregion

        #region EPermit Count Filter
        /// <summary>
        /// Single funnel for all four commands; the null-conditional call makes it a no-op until
        /// ApplyStatusFilterAction is assigned.
        /// </summary>
        private void ApplyStatusFilter( string status)
        {
            ApplyStatusFilterAction?.Invoke(status);
        }

        #endregion
        /// <summary>
        /// Hooks for the count setters; unimplemented ones are dropped along with their calls, and
        /// the ref parameter lets a Changing hook replace the incoming count.
        /// </summary>
        partial void OnPlannedCountChanging(ref int value);
        partial void OnPlannedCountChanged();
        partial void OnAwaitingMasterCountChanging(ref int value);
        partial void OnAwaitingMasterCountChanged();
        partial void OnAwaitingOfficeCountChanging(ref int value);
        partial void OnAwaitingOfficeCountChanged();
        partial void OnAwaitingClosureCountChanging(ref int value);
        partial void OnAwaitingClosureCountChanged();
    }
}
