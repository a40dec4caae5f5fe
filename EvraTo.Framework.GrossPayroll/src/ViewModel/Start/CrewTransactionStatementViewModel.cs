/*
 * Shows one crew member's transaction statement for a pay period. Navigation hands Refresh a
 * dictionary; Refresh copies the crew row's names, id, rank, department and vessel, plus the
 * period label, into bindable properties. It then requests the crew's transactions for that period
 * and vessel and wraps each result in a CrewTransactionResponseViewModel. Cleanup empties and
 * drops the statement collection before base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    /// <summary>
    /// Read-only transaction statement for one crew member over the selected pay period, filled
    /// when navigation passes parameters to Refresh.
    /// </summary>
    public class CrewTransactionStatementViewModel : BaseNavigationViewModel
    {
        #region Member Variables
        /// <summary>
        /// Replaced with a new collection on each non-null load rather than refilled, so the view
        /// rebinds to a new instance each time.
        /// </summary>
        private SpecialisedObservableCollection<CrewTransactionResponseViewModel> _crewDailyTransactionDetails;
        private string _crewLastName;
        private string _crewFirstName;
        private string _crewMiddleName;
        private string _crewId;
        private string _rank;
        private string _period;
        private string _vesselName;
        private string _dept;
        #endregion
        #region Properties
        public SpecialisedObservableCollection<CrewTransactionResponseViewModel> CrewDailyTransactionDetails
        {
            get { return _crewDailyTransactionDetails; }
            set
            {
                Set(() => this.CrewDailyTransactionDetails, ref _crewDailyTransactionDetails, value);
            }
        }

        public string CrewLastName
        {
            get { return _crewLastName; }
            set
            {
                Set(() => CrewLastName, ref _crewLastName, value);
            }
        }
        public string CrewFirstName
        {
            get { return _crewFirstName; }
            set
            {
                Set(() => CrewFirstName, ref _crewFirstName, value);
            }
        }
        public string CrewMiddleName
        {
            get { return _crewMiddleName; }
            set
            {
                Set(() => CrewMiddleName, ref _crewMiddleName, value);
            }
        }

        public string CrewId
        {
            get { return _crewId; }
            set
            {
                Set(() => CrewId, ref _crewId, value);
            }
        }
        public string Rank
        {
            get { return _rank; }
            set
            {
                Set(() => Rank, ref _rank, value);
            }
        }
        public string Period
        {
            get { return _period; }
            set
            {
                Set(() => Period, ref _period, value);
            }
        }
        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }
        public string Dept
        {
            get { return _dept; }
            set
            {
                Set(() => Dept, ref _dept, value);
            }
        }
        #endregion
        /// <summary>
        /// Every property stays unset until Refresh receives parameters; CrewMiddleName is never
        /// filled by Refresh.
        /// </summary>
        public CrewTransactionStatementViewModel()
            : base("Transaction Statement", "", null)
        {

        }

        /// <summary>
        /// async void because it overrides a void method; exceptions other than cancellation are
        /// not caught here.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // The parameter must be a dictionary holding all four keys; a missing key throws
                // KeyNotFoundException and a null VesselId throws on ToString.
                Dictionary<string, object> inputParameter = parameter as Dictionary<string, object>;

                // The as cast turns a missing value or a non-bool value into null, which then
                // fails the guard below, so nothing is shown instead of an exception.
                var isOpenPayroll = inputParameter["IsOpenPayroll"] as bool?;
                var crewDetail = inputParameter["CrewDetail"] as CrewTransactionContracViewModel;
                var periodSelectedItem = inputParameter["PayPeriodListSelectedItem"] as PayrollPeriodHeaderViewModel;
                // Unlike the other three entries, the vessel id is not part of the guard below;
                // any non-null object is sent in its string form.
                var vesselId = inputParameter["VesselId"].ToString();

                // Nothing is shown unless the open flag, crew row and period are all present.
                if (isOpenPayroll.HasValue && crewDetail != null && periodSelectedItem != null)
                {
                    // Forwarded unchanged as the second argument of GetCrewTransaction.
                    bool isopen = isOpenPayroll.Value;
                    this.CrewFirstName = crewDetail.CrewFirstName;
                    this.CrewLastName = crewDetail.CrewLastName;
                    this.CrewId = crewDetail.CrewId;
                    this.Rank = crewDetail.RankDescription;

                    // Only the display text of the period is kept here; the request below uses the
                    // period's separate start and end dates and pay id.
                    this.Period = periodSelectedItem.PayPeriodStartAndEndDate;
                    this.Dept = crewDetail.DepartmentName;
                    this.VesselName = crewDetail.VesselName;


                    List<Contracts.Custom.GrossPayroll.CrewTransactionResponse> response = null;
                    // ToDate is cut to midnight with .Date while FromDate is sent as stored; an
                    // end value of 18:00 on the last day goes out as 00:00 of that day.
                    EvraTo.Contracts.Custom.GrossPayroll.CrewTransactionRequest request = new EvraTo.Contracts.Custom.GrossPayroll.CrewTransactionRequest
                    {
                        CrewId = crewDetail.CrewId,
                        FromDate = periodSelectedItem.PayPeriodStartDate,
                        ToDate = periodSelectedItem.PayPeriodEndDate.Date,
                        VesselId = vesselId,
                        PayId = periodSelectedItem.PayId
                    };
                    try
                    {
                        // Any earlier statement request is released before a new token is made, so
                        // a quick second refresh does not leave the first one's token active.
                        ReleaseCurrentCancelationToken();
                        // This token goes to the service call, so the release made by a later
                        // refresh cancels this request, which surfaces below as
                        // OperationCanceledException.
                        CancellationToken token = CreateCurrentCancelationToken();
                        AddIsBusy();
                        response = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewTransaction(request, isopen, token);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        // Runs whether the call returns, is cancelled or throws, so the busy state
                        // raised above is always lowered again.
                        RemoveIsBusy();
                    }

                    // A cancelled or null response keeps the previous details rather than clearing
                    // them.
                    if (response != null)
                    {
                        // An empty response still replaces the details with an empty collection;
                        // only null keeps the old ones.
                        this.CrewDailyTransactionDetails = new SpecialisedObservableCollection<CrewTransactionResponseViewModel>(response.Select(x => new CrewTransactionResponseViewModel(x, this.NavigationContext)));
                    }

                }
            }
        }

        public override void Cleanup()
        {
            // Works on the field, not the property, so no property change is raised while the
            // collection is torn down. The items are cleaned up before Clear empties the list and
            // the field is nulled.
            if(_crewDailyTransactionDetails != null)
            {
                _crewDailyTransactionDetails.Cleanup();
                _crewDailyTransactionDetails.Clear();
                _crewDailyTransactionDetails = null;
            }
            base.Cleanup();
        }
    }
}
