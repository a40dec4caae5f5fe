/*
 * Backs the hours-variance dialog for one seafarer's day: it shows the name, rank, regime and
 * date, loads that day's rule errors and groups them by short code for display. Refresh reads
 * these values from a parameter dictionary and starts GetCrewHoursErrors without awaiting it. That
 * method fetches the errors under a fresh cancellation token, wraps them in view models, rebuilds
 * VarianceReportList and ensures ShowDescriptions exists. When the user selects cells,
 * SelectItemsChanged makes the description pane visible and broadcasts the selection over the
 * default messenger, tagged with this context's ID. Cleanup releases the child pane, the error
 * view models and the grouped list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using EvraTo.Contracts.Custom.WorkAndRest;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestCrew
{
    public class HoursVarianceReportDialogViewModel :
        BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Created lazily by the SelectedItemChangedCommand getter; Cleanup sets it to null so a
        /// later get builds a new command.
        /// </summary>
        private RelayCommand<CrewErrorsCollectionViewModel> _selectedItemChangedCommand;
        private string _seafarerName;
        private string _rank;
        private string _regime;
        private DateTime _date;
        /// <summary>
        /// Child pane listing descriptions of the selected errors; created on demand by the load or
        /// by a selection, whichever runs first.
        /// </summary>
        private ErrorDescriptionViewModel _showDescriptions;
        /// <summary>
        /// Flat list of error rows; VarianceReportList is derived from it by grouping, so both are
        /// rebuilt together.
        /// </summary>
        private List<CrewErrorsViewModel> _errorList;
        private SpecialisedObservableCollection<EvraTo.Framework.WorkAndRest.ViewModel.Data.CrewErrorParameters> _varianceReportList;
        #endregion Fields

        #region Properties

        public RelayCommand<CrewErrorsCollectionViewModel> SelectedItemChangedCommand
        {
            get
            {
                // The ?? assignment creates the command on first access only, so the view binds to
                // the same instance until Cleanup.
                return _selectedItemChangedCommand ?? (_selectedItemChangedCommand = new RelayCommand<CrewErrorsCollectionViewModel>(SelectItemsChanged));
            }
        }

        public string SeafarerName
        {
            get { return _seafarerName; }
            set
            {
                Set(() => SeafarerName, ref _seafarerName, value);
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

        public string Regime
        {
            get { return _regime; }
            set
            {
                Set(() => Regime, ref _regime, value);
            }
        }

        public DateTime Date
        {
            get { return _date; }
            set
            {
                Set(() => Date, ref _date, value);
            }
        }

        public ErrorDescriptionViewModel ShowDescriptions
        {
            get { return _showDescriptions; }
            set
            {
                Set(() => ShowDescriptions, ref _showDescriptions, value);
            }
        }

        public List<CrewErrorsViewModel> ErrorList
        {
            get { return _errorList; }
            set
            {
                Set(() => ErrorList, ref _errorList, value);
            }
        }

        public SpecialisedObservableCollection<EvraTo.Framework.WorkAndRest.ViewModel.Data.CrewErrorParameters> VarianceReportList
        {
            get { return _varianceReportList; }
            set
            {
                Set(() => VarianceReportList, ref _varianceReportList, value);
            }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Outside design mode this constructor sets nothing beyond the base title and icon, and
        /// every property stays at its default until Refresh.
        /// </summary>
        public HoursVarianceReportDialogViewModel() : base("Hours Variance Report", "Hours Variance Report", new ResourceIcon("WorkAndRestCrew"))
        {
            if (IsInDesignMode)
            {
                // Created hidden (isVisible false), unlike the runtime path, which creates it
                // visible.
                ShowDescriptions = new ErrorDescriptionViewModel(NavigationContext.DesignContext(), false);
                SeafarerName = "Doe, Jane";
                Rank = "Chief Engineer";
                Regime = "ILO REST";
                Date = new DateTime(2017, 5, 2);

                // Sample rows for the designer, four per short code, so the grouping below yields
                // four groups of four rows each.
                ErrorList = new List<CrewErrorsViewModel>();
                ErrorList.Add(new CrewErrorsViewModel()
                {
                    ErrorShortCode = "Rest Min Break",
                    ErrorDescription = "The seafarer has not received the minimum required continuous rest period of 6 hours in the past 24 hours",
                    HalfHour = 27,
                    TimeSpan = new TimeSpan(13, 00, 00)
                });

                ErrorList.Add(new CrewErrorsViewModel()
                {
                    ErrorShortCode = "Rest Min Break",
                    ErrorDescription = "The seafarer has not received the minimum required continuous rest period of 6 hours in the past 24 hours",
                    HalfHour = 28,
                    TimeSpan = new TimeSpan(13, 30, 00)
                });

                ErrorList.Add(new CrewErrorsViewModel()
                {
                    ErrorShortCode = "Rest Min Break",
                    ErrorDescription = "The seafarer has not received the minimum required continuous rest period of 6 hours in the past 24 hours",
                    HalfHour = 29,
                    TimeSpan = new TimeSpan(14, 00, 00)
                });

                ErrorList.Add(new CrewErrorsViewModel()
                {
                    ErrorShortCode = "Rest Min Break",
                    ErrorDescription = "The seafarer has not received the minimum required continuous rest period of 6 hours in the past 24 hours",
                    HalfHour = 30,
                    TimeSpan = new TimeSpan(14, 30, 00)
                });

                ErrorList.Add(new CrewErrorsViewModel()
                {
                    ErrorShortCode = "Rest Min Day",
                    ErrorDescription = "The seafarer has not received the minimum required rest period of 10 hours in the past 24 hours",
                    HalfHour = 27,
                    TimeSpan = new TimeSpan(13, 00, 00)
                });

                ErrorList.Add(new CrewErrorsViewModel()
                {
                    ErrorShortCode = "Rest Min Day",
                    ErrorDescription = "The seafarer has not received the minimum required rest period of 10 hours in the past 24 hours",
                    HalfHour = 28,
                    TimeSpan = new TimeSpan(13, 30, 00)
                });

                ErrorList.Add(new CrewErrorsViewModel()
                {
                    ErrorShortCode = "Rest Min Day",
                    ErrorDescription = "The seafarer has not received the minimum required rest period of 10 hours in the past 24 hours",
                    HalfHour = 29,
                    TimeSpan = new TimeSpan(14, 00, 00)
                });

                ErrorList.Add(new CrewErrorsViewModel()
                {
                    ErrorShortCode = "Rest Min Day",
                    ErrorDescription = "The seafarer has not received the minimum required rest period of 10 hours in the past 24 hours",
                    HalfHour = 30,
                    TimeSpan = new TimeSpan(14, 30, 00)
                });

                ErrorList.Add(new CrewErrorsViewModel()
                {
                    ErrorShortCode = "Rest Min Week",
                    ErrorDescription = "The seafarer has not received the minimum required rest period of 77 hours in the past 7 days",
                    HalfHour = 29,
                    TimeSpan = new TimeSpan(14, 00, 00)
                });

                ErrorList.Add(new CrewErrorsViewModel()
                {
                    ErrorShortCode = "Rest Min Week",
                    ErrorDescription = "The seafarer has not received the minimum required rest period of 77 hours in the past 7 days",
                    HalfHour = 30,
                    TimeSpan = new TimeSpan(14, 30, 00)
                });

                ErrorList.Add(new CrewErrorsViewModel()
                {
                    ErrorShortCode = "Rest Min Week",
                    ErrorDescription = "The seafarer has not received the minimum required rest period of 77 hours in the past 7 days",
                    HalfHour = 31,
                    TimeSpan = new TimeSpan(14, 00, 00)
                });

                ErrorList.Add(new CrewErrorsViewModel()
                {
                    ErrorShortCode = "Rest Min Week",
                    ErrorDescription = "The seafarer has not received the minimum required rest period of 77 hours in the past 7 days",
                    HalfHour = 32,
                    TimeSpan = new TimeSpan(15, 30, 00)
                });

                ErrorList.Add(new CrewErrorsViewModel()
                {
                    ErrorShortCode = "Rest Segments",
                    ErrorDescription = "The Seafarer's largest two segments of hours of rest do not make up both 10 hrs or one of them is not min 6 hrs",
                    HalfHour = 29,
                    TimeSpan = new TimeSpan(14, 00, 00)
                });

                ErrorList.Add(new CrewErrorsViewModel()
                {
                    ErrorShortCode = "Rest Segments",
                    ErrorDescription = "The Seafarer's largest two segments of hours of rest do not make up both 10 hrs or one of them is not min 6 hrs",
                    HalfHour = 30,
                    TimeSpan = new TimeSpan(14, 30, 00)
                });

                ErrorList.Add(new CrewErrorsViewModel()
                {
                    ErrorShortCode = "Rest Segments",
                    ErrorDescription = "The Seafarer's largest two segments of hours of rest do not make up both 10 hrs or one of them is not min 6 hrs",
                    HalfHour = 31,
                    TimeSpan = new TimeSpan(15, 00, 00)
                });

                ErrorList.Add(new CrewErrorsViewModel()
                {
                    ErrorShortCode = "Rest Segments",
                    ErrorDescription = "The Seafarer's largest two segments of hours of rest do not make up both 10 hrs or one of them is not min 6 hrs",
                    HalfHour = 32,
                    TimeSpan = new TimeSpan(15, 30, 00)
                });

                // GroupBy keeps the order in which each short code first appears, so the groups
                // come out as Rest Min Break, Rest Min Day, Rest Min Week, Rest Segments.
                var groupedErrorData = ErrorList.GroupBy(x => x.ErrorShortCode).ToList();
                VarianceReportList = new SpecialisedObservableCollection<EvraTo.Framework.WorkAndRest.ViewModel.Data.CrewErrorParameters>();

                foreach (var record in groupedErrorData)
                {
                    VarianceReportList.Add(new EvraTo.Framework.WorkAndRest.ViewModel.Data.CrewErrorParameters(NavigationContext, record));
                }

            }
        }
        #endregion Constructor

        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt; with the keys SeafarerName and SelectedCell,
        /// the latter a CrewMonthHistoryResponse. A missing key makes the indexer throw, and a
        /// SelectedCell of another type makes the member access throw. Any other parameter type is
        /// ignored and leaves all properties unchanged.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            var parameterDictionary = parameter as Dictionary<string, object>;
            if (parameterDictionary != null)
            {
                SeafarerName = parameterDictionary["SeafarerName"] as string;
                Rank = (parameterDictionary["SelectedCell"] as CrewMonthHistoryResponse).RankDescription;
                Regime = (parameterDictionary["SelectedCell"] as CrewMonthHistoryResponse).RegimeName;
                Date = (parameterDictionary["SelectedCell"] as CrewMonthHistoryResponse).TransactionDate;
                // The returned task is stored but not awaited, so Refresh returns while the errors
                // load, and the lists are replaced later, when the call resumes.
                var execution = GetCrewHoursErrors(parameterDictionary["SelectedCell"] as CrewMonthHistoryResponse);

            }

        }

        /// <summary>
        /// Fetches the errors for the cell's WktId and rebuilds the flat and grouped lists from
        /// them. Only a non-empty result replaces them; a null or empty result, or a cancelled
        /// call, leaves the previous lists as they are. In every case ShowDescriptions is created
        /// if missing.
        /// </summary>
        private async Task GetCrewHoursErrors(CrewMonthHistoryResponse selectedCrewMonthHistory)
        {
            // Starts as an empty list so that, if the await is cancelled, the check below sees no
            // data rather than null.
            List<CrewErrors> data = new List<CrewErrors>();
            // The token of any earlier load is released before a new one is made, so this call
            // runs under its own token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                data = await VMService.DataService.VesselServiceCoreAPI.GetTransactionErrors(selectedCrewMonthHistory.WktId, token);
            }
            catch (OperationCanceledException)
            {
                //do nothing here busy indicator should already be deactivated by new request
            }
            finally
            {
                // Placed in finally so the busy count added above is undone whether the call
                // completes, is cancelled or throws.
                RemoveIsBusy();
            }

            if (data != null && data.Any())
            {
                // Each response item is copied field by field into a new CrewErrors and then
                // wrapped, so the view models hold their own objects rather than the service's.
                ErrorList = data
                            .Select(x => new CrewErrorsViewModel(new CrewErrors()
                            {
                                ErrorDescription = x.ErrorDescription,
                                ErrorShortCode = x.ErrorShortCode,
                                HalfHour = x.HalfHour,
                                TimeSpan = x.TimeSpan,
                                WetId = x.WetId,
                                WktId = x.WktId,
                                IsWeekError = x.IsWeekError
                            }, NavigationContext, false)).ToList();
                //This makes sure our date property changed events fire later
                ErrorList.ForEach(x => x.SetStartMarkDirty());
                // Builds one CrewErrorParameters per distinct ErrorShortCode. For example, eight
                // rows with codes A, A, B, A, B, C, C, C give three entries holding 3, 2 and 3
                // rows, in the order A, B, C.
                var groupedErrorData = ErrorList.GroupBy(x => x.ErrorShortCode).ToList();
                VarianceReportList = new SpecialisedObservableCollection<EvraTo.Framework.WorkAndRest.ViewModel.Data.CrewErrorParameters>();

                foreach (var record in groupedErrorData)
                {
                    VarianceReportList.Add(new EvraTo.Framework.WorkAndRest.ViewModel.Data.CrewErrorParameters(NavigationContext, record));
                }

            }

            // Created visible at runtime and only once; later loads keep the same pane.
            if (ShowDescriptions == null)
            {
                ShowDescriptions = new ErrorDescriptionViewModel(NavigationContext, true);
            }
        }

        /// <summary>
        /// Invoked by SelectedItemChangedCommand with the cells the user picked.
        /// </summary>
        private void SelectItemsChanged(CrewErrorsCollectionViewModel selectedCells)
        {
            if (ShowDescriptions == null)
            {
                ShowDescriptions = new ErrorDescriptionViewModel(NavigationContext, true);
            }
            ShowDescriptions.IsVisible = true;
            // Sent through MvvmLight's default messenger. The NavigationContext ID, which is null
            // when there is no context, lets receivers match the message to this dialog's context.
            Messenger.Default.Send(
                new SelectionMessage<CrewErrorsCollectionViewModel>(
                    selectedCells, NavigationContext?.ID));
        }

        /// <summary>
        /// Releases children before base.Cleanup: the pane first, then each error view model, then
        /// the grouped list. Each is nulled, so a repeated Cleanup skips it.
        /// </summary>
        public override void Cleanup()
        {
            if (ShowDescriptions != null)
            {
                ShowDescriptions.Cleanup();
                ShowDescriptions = null;
            }
            if (_selectedItemChangedCommand != null)
                _selectedItemChangedCommand = null;

            if (ErrorList != null)
            {
                ErrorList.ForEach(x => x.Cleanup());
                ErrorList.Clear();
                ErrorList = null;
            }
            if (VarianceReportList != null)
            {
                VarianceReportList.Cleanup();
                VarianceReportList = null;
            }
            base.Cleanup();
        }
    }
}
