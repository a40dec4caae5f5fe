/*
 * Shows the detail side of a hotel defect history entry: the work order detail, its crew rows with
 * a summed man-hour total, and the component spares mapped to it. Refresh first installs empty
 * spare and crew collections. It then runs two loads side by side, SetDetails and SetMapSpares,
 * each bracketed by the busy counter and each quietly dropping a cancellation. Each load replaces
 * its collection only when its request returned rows, so an empty or cancelled result leaves the
 * empty collections from Refresh in place. Reset and Cleanup both release the collections, but
 * only Cleanup also drops the work order detail.
 */
namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddHotelDefect
{
    using GalaSoft.MvvmLight.Command;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.Common.Module.ViewModel;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.ViewModel;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.HotelDefectManager;
    using EvraTo.DataServices.Shared.Contracts.Custom.HotelDefectManager;
    using EvraTo.Framework.Common.Model.VesselHDM;

    /// <summary>
    /// HistorySideDetailsViewModel
    /// </summary>
    public class HistorySideDetailsViewModel : BaseDetailsViewModel<HotelDefectWorkBasketResponseViewModel>
    { 
        /// <summary>
        /// Vessel identifier given at construction; both requests built here send it as VesselId.
        /// </summary>
        private string _vesId;

        #region Variables

        /// <summary>
        /// Sum of ManHours over the crew rows, computed in SetDetails; Reset sets it back to null.
        /// </summary>
        private decimal? _totalManHours;
        private SpecialisedObservableCollection<HotelDefectComponentSparesViewModel> _mappedSparesList;
        /// <summary>
        /// Work order detail loaded by SetDetails; its CrewList supplies the rows for the CrewList
        /// property.
        /// </summary>
        private HotelDefectReportWorkOrder _defectDetail;
        private SpecialisedObservableCollection<HotelDefectWorkOrderCrewListViewModel> _crewList;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="HistorySideDetailsViewModel" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="VesselId">The vessel identifier.</param>
        public HistorySideDetailsViewModel(INavigationContext context, string VesselId) : base(context) 
        {
            this._vesId = VesselId;
        }

        #endregion

        #region Properties        

        /// <summary>
        /// Gets or sets the total man hours.
        /// </summary>
        /// <value>
        /// The total man hours.
        /// </value>
        public decimal? TotalManHours 
        { 
            get { return this._totalManHours; } 
            set { this.Set(() => this.TotalManHours, ref this._totalManHours, value); } 
        }

        /// <summary>
        /// Gets or sets the mapped spares list.
        /// </summary>
        /// <value>
        /// The mapped spares list.
        /// </value>
        public SpecialisedObservableCollection<HotelDefectComponentSparesViewModel> MappedSparesList 
        { 
            get { return this._mappedSparesList; } 
            set { this.Set(() => this.MappedSparesList, ref this._mappedSparesList, value); } 
        }

        /// <summary>
        /// Gets or sets the defect detail.
        /// </summary>
        /// <value>
        /// The defect detail.
        /// </value>
        public HotelDefectReportWorkOrder DefectDetail 
        { 
            get { return this._defectDetail; } 
            set { this.Set(() => this.DefectDetail, ref this._defectDetail, value); } 
        }

        /// <summary>
        /// Gets or sets the crew list.
        /// </summary>
        /// <value>
        /// The crew list.
        /// </value>
        public SpecialisedObservableCollection<HotelDefectWorkOrderCrewListViewModel> CrewList 
        { 
            get { return this._crewList; } 
            set { this.Set(() => this.CrewList, ref this._crewList, value); } 
        }

        #endregion

        #region Methods

        /// <summary>
        /// Refreshes the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="token">The token.</param>
        protected override async Task Refresh(HotelDefectWorkBasketResponseViewModel entity, CancellationToken token)     
        {            
            //Initializations
            this.MappedSparesList = new SpecialisedObservableCollection<HotelDefectComponentSparesViewModel>(this.NavigationContext);
            // Both collections are replaced up front, so the view shows no rows from the previous
            // entity while the loads run; the loads swap in filled collections only when they get
            // rows.
            this.CrewList = new SpecialisedObservableCollection<HotelDefectWorkOrderCrewListViewModel>(this.NavigationContext);
            
            // The token argument is discarded in favour of the view model's current token, so both
            // loads share whatever token the base class holds.
            token = this.GetCurrentCancellationToken();
            // The two loads run concurrently and WhenAll completes after both; each swallows its
            // own OperationCanceledException, so a cancelled request ends the await normally
            // instead of throwing.
            var result = Task.WhenAll(this.SetDetails(entity, token), this.SetMapSpares(entity, token));
            await result;
        }

        /// <summary>
        /// clears the variables
        /// </summary>
        protected override void Reset()
        {
            // Only TotalManHours and the two collections are cleared here; DefectDetail keeps its
            // value until Cleanup.
            TotalManHours = null;

            // The null checks cover a Reset before any Refresh or a second Reset in a row; Cleanup
            // is called on each collection before its reference is dropped.
            if (this.MappedSparesList != null)
            {
                this.MappedSparesList.Cleanup();
                this.MappedSparesList = null;
            }

            if (this.CrewList != null)
            {
                this.CrewList.Cleanup();
                this.CrewList = null;
            }
        }

        /// <summary>
        /// To get Mapped Spares
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task SetMapSpares(HotelDefectWorkBasketResponseViewModel entity, CancellationToken token)       
        {
            List<HotelDefectComponentSpares> result = null;
            // AddIsBusy and RemoveIsBusy are paired through finally, so the busy count drops again
            // even when the request throws.
            this.AddIsBusy();
            try
            {
                var request = new HotelDefectComponentSparesRequest()
                {
                    VesselId = _vesId,
                    HdwId = entity.HdwId,
                    PtrId = entity.PtrId
                };
                // Spares are only requested when the entity has a PtrId that is not blank;
                // otherwise result stays null.
                if (entity != null && !string.IsNullOrWhiteSpace(entity.PtrId))
                {
                    result = await this.VMService.DataService.VesselHDMService.GetMappedComponentSpareDetail(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // A null result (no PtrId, or a cancelled request) or an empty one leaves
            // MappedSparesList as the empty collection set by Refresh.
            if (result != null && result.Any())
            {
                this.MappedSparesList = new SpecialisedObservableCollection<HotelDefectComponentSparesViewModel>(this.NavigationContext, result.Select(x => new HotelDefectComponentSparesViewModel(x, this.NavigationContext, false)));
            }
        }

        /// <summary>
        /// To get the detail based on component and spare
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task SetDetails(HotelDefectWorkBasketResponseViewModel entity, CancellationToken token)      
        {
            this.AddIsBusy();
            try
            {
                // On cancellation the assignment never happens, so DefectDetail keeps its previous
                // value and the steps below run on that value.
                this.DefectDetail = await this.VMService.DataService.VesselHDMService.GetHotelDefectRWDDetailById(new HotelDefectRWDDetailByIdRequest() { VesselId = _vesId, HdwId = entity.HdwId }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (this.DefectDetail != null)
            {
                // Crew rows come from the loaded detail itself, not from a separate request.
                if (this.DefectDetail.CrewList != null && this.DefectDetail.CrewList.Any())
                {
                    this.CrewList = new SpecialisedObservableCollection<HotelDefectWorkOrderCrewListViewModel>(this.NavigationContext, this.DefectDetail.CrewList.Select(x => new HotelDefectWorkOrderCrewListViewModel(x, this.NavigationContext, false)));
                }

                // If the detail has no crew rows, CrewList is still the empty collection from
                // Refresh and TotalManHours is left untouched.
                if (this.CrewList != null && this.CrewList.Any())
                {
                    // Starting at 0 rather than null matters, because null plus a number stays
                    // null in decimal? arithmetic. A missing ManHours counts as 0: rows of 2.5,
                    // null and 1.5 give 0 + 2.5 + 0 + 1.5 = 4.0.
                    this.TotalManHours = 0;
                    this.CrewList.ToList().ForEach(x =>
                    {
                        this.TotalManHours = this.TotalManHours + (x.ManHours ?? 0);
                    });
                }
            }
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Unlike Reset, this also drops DefectDetail, and it runs base.Cleanup last, after
            // this class has released its own collections.
            if (this.MappedSparesList != null)
            {
                this.MappedSparesList.Cleanup();
                this.MappedSparesList = null;
            }

            if (this.CrewList != null)
            {
                this.CrewList.Cleanup();
                this.CrewList = null;
            }

            this.DefectDetail = null;

            base.Cleanup();
        }

        #endregion
    }
}
