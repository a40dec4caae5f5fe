/*
 * Lists the off-hire voyage reports of one vessel over a range of days and flags those whose
 * EventId is already linked. The constructor sets both the start and end date to the occurrence
 * date, or to today when none is given. Refresh turns those dates into a request covering the
 * start day through the end of the end day. It then loads the list, flags the linked reports and
 * adds them to the collection. SearchCommand reruns the same load with the current vessel and
 * dates. The parameterless constructor builds the collection over a design-time navigation
 * context.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Data

{
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts;

    using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
    using EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Contracts.VoyageReporting;

    public partial class LinkOffHireCollection : BaseEntityCollection<GetOffHireVoyageReportResposeViewModel>
    {


        /// <summary>
        /// Vessel Id for the off hires we need to display
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// The dates only have getters here, so their values come from the constructor.
        /// </summary>
        private System.Nullable<System.DateTime> _startDate;

        public System.Nullable<System.DateTime> StartDate
        {
            get { return _startDate; }
        }


        private System.Nullable<System.DateTime> _endDate;

        public System.Nullable<System.DateTime> EndDate
        {
            get { return _endDate; }
        }


        /// <summary>
        /// Whats currently linked, we need to tell the user(ui) somehow what is already linked
        /// </summary>
        private List<string> _linkedOffHires;

        /// <summary>
        /// EventIds of off-hires that are already linked. Refresh uses them to set IsAlreadyLinked
        /// on matching rows.
        /// </summary>
        public List<string> LinkedOffHires
        {
            get { return _linkedOffHires; }
        }

        /// <summary>
        /// The command that triggers our search.
        /// </summary>
        private RelayCommand _searchCommand;

        public RelayCommand SearchCommand
        {
            // The command is created on first read and reused after that.
            get { return _searchCommand ??= new RelayCommand(this.SearchOffHires); }
        }


        public LinkOffHireCollection(INavigationContext context, string vesselId, List<string> linkedOffHires, System.Nullable<System.DateTime> occaranceDate)
            : base(context)
        {

            _vesselId = vesselId;
            // With an occurrence date, both dates take that value, and its time part is dropped
            // when the request is built. Without one, both dates are today's date.
            if (occaranceDate.HasValue)
            {
                _startDate = occaranceDate.Value;
                _endDate = occaranceDate.Value;
            }
            else
            {
                _startDate = System.DateTime.Now.Date;
                _endDate = System.DateTime.Now.Date;
            }
            // Change notifications are raised so any bindings made before the constructor finishes
            // read the new dates.
            this.RaisePropertyChanged(() => this.StartDate);
            this.RaisePropertyChanged(() => this.EndDate);

            _linkedOffHires = linkedOffHires;
            this.RaisePropertyChanged(() => this.LinkedOffHires);
        }

        public LinkOffHireCollection()
           : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {

            if (this.IsInDesignMode)
            {
               
            }
        }

        protected override async Task Refresh(CancellationToken token)
        {

            // The busy flag is removed in the finally block, so it is cleared even when the call
            // is cancelled or throws.
            this.AddIsBusy();

            // ToDate is midnight of the day after the end date minus one second, which is 23:59:59
            // on the end date. With equal start and end dates, the request therefore covers
            // exactly one whole day.
            GetOffHireVoyageReportRequest request = new GetOffHireVoyageReportRequest()
            {
                VesselId=_vesselId,
                FromDate= this._startDate.Value.Date,
                ToDate = this._endDate.Value.Date.AddDays(1).AddSeconds(-1)
            };

            System.Collections.Generic.List<GetOffHireVoyageReportRespose> result = null;
            try
            {
                result = await this.VMService.DataService.VoyageCoreAPI.GetOffHireVoyageReportList(request, token);
            }
            catch (OperationCanceledException)
            {
                //expected behavior from a cancelled task
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // A cancelled call leaves result null, so nothing is added.
            if (result != null && result.Any())
            {
                // Each row gets the vessel id alongside the service data.
                List<GetOffHireVoyageReportResposeViewModel> data = result.Select(x => new GetOffHireVoyageReportResposeViewModel(x, this.NavigationContext ){ VesselId=_vesselId }).ToList();

                if (data != null && data.Any())
                {
                    //check what is already linked...
                    if (LinkedOffHires != null && LinkedOffHires.Any())
                    {
                        // For example, with LinkedOffHires ["E1"] and a row whose EventId is "E1",
                        // that row gets IsAlreadyLinked set to true. Only the first matching row
                        // is flagged, and linked ids that are absent from the results are ignored.
                        foreach (string linkId in LinkedOffHires)
                        {
                            if (data.Any(x => x.EventId.Equals(linkId)))
                            {
                                data.FirstOrDefault(x => x.EventId.Equals(linkId)).IsAlreadyLinked = true;
                            }
                        }
                    }

                    // The flagged rows are added to the collection in one range.
                    this.AddRange(data);
                }
            }
        }

        /// <summary>
        /// Reloads the off-hire reports for the vessel and dates as they are.
        /// </summary>
        private void SearchOffHires()
        {
            Refresh();
        }

        public override void Cleanup()
        {
            // The command reference is dropped; any later read of SearchCommand would create a new
            // one through the ??= operator.
            if (this._searchCommand is not null)
            {
                this._searchCommand = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Setting VesselId raises a change notification, and the next Refresh sends the new value
        /// in its request.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}
