/*
 * Exposes a ManagementOfChange entity to bindings as a view model: five count properties read and
 * write straight through to the wrapped Entity, and five LandingPageDetails properties are held on
 * the view model itself. Every count setter follows one pattern: it writes only when Entity exists
 * and the value differs, calls AddConditionalIsDirty on a real change, and raises PropertyChanged
 * even when the value was unchanged. The constructors either wrap an existing entity or create a
 * new ManagementOfChange, and both of those paths call OnInitialised once the base constructor has
 * run.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using GalaSoft.MvvmLight;
    using System;
    using EvraTo.Contracts.Custom.VesselDashboard;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public partial class ManagementOfChangeViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.VesselDashboard.ManagementOfChange>
    {

        #region Public Fields

        #endregion Public Fields

        #region Public Properties

        /// <summary>
        /// These details are plain auto-properties with no backing in Entity, so assigning them
        /// raises no PropertyChanged and does not call AddConditionalIsDirty.
        /// </summary>
        public LandingPageDetails TempOpen { get; set; }

        public LandingPageDetails PermOpen { get; set; }

        public LandingPageDetails OfficeAwaitingApproval { get; set; }

        public LandingPageDetails ClosedInLast3Months { get; set; }

        public LandingPageDetails ApprovedByOffice { get; set; }

        #endregion Public Properties
        #region Public Methods

        #endregion Public Methods

        #region Public Wrapped Properties

        /// <summary>
        /// Reads 0 while Entity is null, so bindings can show a value before an entity is attached.
        /// </summary>
        public int TempOpenCount
        {
            get { return this.Entity == null ? 0 : this.Entity.TempOpenCount; }
            // If Entity is null, the assignment is dropped and no notification is raised.
            set
            {
                if (this.Entity != null)
                {
                    // With Entity.TempOpenCount at 3, assigning 3 skips the write and
                    // AddConditionalIsDirty, while assigning 5 stores 5 and calls
                    // AddConditionalIsDirty.
                    if (!object.Equals(this.Entity.TempOpenCount, value))
                    {
                        this.Entity.TempOpenCount = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised on every assignment while Entity exists, including one that repeats
                    // the current value.
                    RaisePropertyChanged(() => TempOpenCount);
                }
            }
        }
        public int PermOpenCount
        {
            get { return this.Entity == null ? 0 : this.Entity.PermOpenCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PermOpenCount, value))
                    {
                        this.Entity.PermOpenCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PermOpenCount);
                }
            }
        }
        public int OfficeAwaitingApprovalCount
        {
            get { return this.Entity == null ? 0 : this.Entity.OfficeAwaitingApprovalCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OfficeAwaitingApprovalCount, value))
                    {
                        this.Entity.OfficeAwaitingApprovalCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeAwaitingApprovalCount);
                }
            }
        }
        /// <summary>
        /// Same pattern as TempOpenCount: 0 while Entity is null, and AddConditionalIsDirty is
        /// called only when the stored value actually changes.
        /// </summary>
        public int ClosedInLast3MonthsCount
        {
            get { return this.Entity == null ? 0 : this.Entity.ClosedInLast3MonthsCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ClosedInLast3MonthsCount, value))
                    {
                        this.Entity.ClosedInLast3MonthsCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClosedInLast3MonthsCount);
                }
            }
        }
        public int ApprovedByOfficeCount
        {
            get { return this.Entity == null ? 0 : this.Entity.ApprovedByOfficeCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ApprovedByOfficeCount, value))
                    {
                        this.Entity.ApprovedByOfficeCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApprovedByOfficeCount);
                }
            }
        }

        #endregion Public Wrapped Properties

        #region Constructors

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public ManagementOfChangeViewModel(EvraTo.Contracts.Custom.VesselDashboard.ManagementOfChange entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, whereas the constructor that creates its own
        /// entity passes true.
        /// </summary>
        public ManagementOfChangeViewModel(EvraTo.Contracts.Custom.VesselDashboard.ManagementOfChange entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public ManagementOfChangeViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Use when you want to add an entity which has not been created 
        /// </summary>
        public ManagementOfChangeViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new EvraTo.Contracts.Custom.VesselDashboard.ManagementOfChange(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has received the newly created ManagementOfChange.
            OnInitialised();
        }

        /// <summary>
        /// Does not call OnInitialised. Whenever Entity is null, every count reads 0 and its setter
        /// does nothing.
        /// </summary>
        public ManagementOfChangeViewModel()
        {
        }

        #endregion Constructors
    }
}
