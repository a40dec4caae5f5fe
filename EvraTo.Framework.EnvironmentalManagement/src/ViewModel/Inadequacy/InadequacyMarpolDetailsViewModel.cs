/*
 * Shows the detail pane for one port inadequacy record. The parameterless constructor fills in
 * sample data only in design mode. At run time, Refresh wraps the given record's entity in a new
 * view model bound to this pane's navigation context. Reset and Cleanup both call Cleanup on that
 * wrapper and then clear it, and Cleanup also calls base.Cleanup afterwards.
 */
namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Inadequacy
{
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Framework.Common.Module.ViewModel;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Contracts.Custom.EnvironmentalManagement;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using static EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement.Enumerations;

    public class InadequacyMarpolDetailsViewModel : BaseDetailsViewModel<PortInadequacyRecordsViewModel>
    {
        private PortInadequacyRecordsViewModel _portInadequacyRecords;

        public PortInadequacyRecordsViewModel PortInadequacyRecords
        {
            get => _portInadequacyRecords;
            set => this.Set(() => this.PortInadequacyRecords, ref _portInadequacyRecords, value);
        }

        /// <summary>
        /// Runs on the design-time navigation context, and only the IsInDesignMode branch sets
        /// sample data.
        /// </summary>
        public InadequacyMarpolDetailsViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                this.PortInadequacyRecords = new PortInadequacyRecordsViewModel(new PortInadequacyRecords
                {
                    Marpol = EnvironmentCategoriesType.Cargo,
                    WasteType = EnumsHelper.GetDescription(AnnexIDischargeTypes.NoneOilyWater),
                    WasteTypeId = EnumsHelper.GetKeyValue(AnnexIDischargeTypes.NoneOilyWater),
                    ProblemEncountered = "ProblemEncountered",
                    MaxVolume = 100,
                    IssueReported = true,
                    ReportedTo = "ReportedTo",
                    ResponseRecord = "ResponseRecord",
                    PortFacilityAvailable = true,
                    Comments = "Comments"
                }, this.NavigationContext);
            }
        }

        /// <summary>
        /// isVisible defaults to false, so a pane built without it starts hidden until something
        /// sets IsVisible.
        /// </summary>
        public InadequacyMarpolDetailsViewModel(INavigationContext context, bool isVisible = false)
            : base(context)
        {
            this.IsVisible = isVisible;
        }

        /// <summary>
        /// No asynchronous work happens here. The awaited completed task only satisfies the async
        /// override.
        /// </summary>
        protected override async Task Refresh(PortInadequacyRecordsViewModel entity, CancellationToken token)
        {
            await Task.FromResult<object>(null);
            // A fresh wrapper is built from entity.Entity on this pane's context rather than
            // keeping the caller's view model, so Reset and Cleanup dispose only this copy. entity
            // must not be null.
            this.PortInadequacyRecords = new PortInadequacyRecordsViewModel(entity.Entity, this.NavigationContext);
        }

        /// <summary>
        /// Leaves PortInadequacyRecords null, so bindings see no record until the next Refresh.
        /// </summary>
        protected override void Reset()
        {
            if (this.PortInadequacyRecords != null)
            {
                this.PortInadequacyRecords.Cleanup();
                this.PortInadequacyRecords = null;
            }
        }

        public override void Cleanup()
        {
            if (this.PortInadequacyRecords != null)
            {
                this.PortInadequacyRecords.Cleanup();
                this.PortInadequacyRecords = null;
            }

            base.Cleanup();
        }
    }
}
