/*
 * Shows the engine-logbook tests already reported for a vessel, filtered by a title, and lets the
 * user either pick one or start a blank test. RefreshAsync stores the vessel, dates, logbook type,
 * parent id and parent callback from its parameter dictionary, then loads the list through the
 * same method the Search command uses. SelectAndProceed and AddNewTest each build a new dictionary
 * with the keys ELBAddEditTestViewModel.RefreshAsync reads, send it on the "ELBAddTestView"
 * messenger token, and close this view. Only SelectAndProceed adds the chosen title and the parent
 * callback. SelectAndProceedCommand is enabled only while a row is selected, and each new
 * collection's selection-changed hook keeps that state current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.EngineLogbook;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.Remarks
{
    /// <summary>
    ///  ELB Test Details
    /// </summary>
    public class ELBReportedTestDetailViewModel : BaseNavigationViewModel
    {
        #region Private properties

        /// <summary>
        /// This is used to refresh parent entry command
        /// </summary>
        private Action _raiseExternalCommandChanges;

        /// <summary>
        /// Id of vessel
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Name of vessel
        /// </summary>
        private string _vesselName;

        /// <summary>
        /// Selected Id of ELB
        /// </summary>
        private string _elbId;

        /// <summary>
        /// Backing filed
        /// </summary>
        private DateTime? _fromDate;

        /// <summary>
        /// Backing filed
        /// </summary>
        private DateTime? _toDate;

        /// <summary>
        /// Parent id
        /// </summary>
        private string _parentId;

        /// <summary>
        /// Test Title
        /// </summary>
        private string _testTitle;

        /// <summary>
        /// Backing filed
        /// </summary>
        private SpecialisedObservableCollection<ELBReportedTestDetailResponseViewModel> _reportedTestCollection;

        /// <summary>
        ///  Search Command
        /// </summary>
        private RelayCommand _searchCommand;

        /// <summary>
        ///  Select And Proceed Command
        /// </summary>
        private RelayCommand _selectAndProceedCommand;

        /// <summary>
        /// Add New Test Command
        /// </summary>
        private RelayCommand _addNewTestCommand;
        #endregion

        #region Public properties
        /// <summary>
        /// Test Title
        /// </summary>
        public string TestTitle { get { return _testTitle; } set { Set(() => TestTitle, ref _testTitle, value); } }

        /// <summary>
        ///  Reported Test Collections
        /// </summary>
        public SpecialisedObservableCollection<ELBReportedTestDetailResponseViewModel> ReportedTestCollection { get { return _reportedTestCollection; } set { Set(() => ReportedTestCollection, ref _reportedTestCollection, value); } }

        /// <summary>
        /// Search Command
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                // No CanExecute is given, so Search is always enabled.
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchReportedTest));
            }
        }

        /// <summary>
        /// Select And Proceed Command
        /// </summary>
        public RelayCommand SelectAndProceedCommand
        {
            get
            {
                // CanSelectAndProceed is re-checked whenever RaiseSelectCommandChanges fires after
                // a selection change.
                return _selectAndProceedCommand ?? (_selectAndProceedCommand = new RelayCommand(SelectAndProceed, CanSelectAndProceed));
            }
        }

        /// <summary>
        /// Add New Test Command
        /// </summary>
        public RelayCommand AddNewTestCommand
        {
            get
            {
                return _addNewTestCommand ?? (_addNewTestCommand = new RelayCommand(AddNewTest));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The two base arguments are the fixed header text for this view.
        /// </summary>
        public ELBReportedTestDetailViewModel() : base("Reported Test", "Reported Test")
        {
            // Sample rows and a sample title are filled only in the designer.
            if (IsInDesignMode)
            {
                TestTitle = "Fire";

                ReportedTestCollection = new SpecialisedObservableCollection<ELBReportedTestDetailResponseViewModel>(Common.Services.Default.NavigationContext.DesignContext())
                {
                            new ELBReportedTestDetailResponseViewModel (new ELBReportedTestDetailResponse() { EctTitle = "Fire Alarm Test"},Common.Services.Default.NavigationContext.DesignContext()),
                            new ELBReportedTestDetailResponseViewModel (new ELBReportedTestDetailResponse() { EctTitle = "Test Emergency Fire Pumps"},Common.Services.Default.NavigationContext.DesignContext()),
                            new ELBReportedTestDetailResponseViewModel (new ELBReportedTestDetailResponse() { EctTitle = "Test running of emergency generator on load"},Common.Services.Default.NavigationContext.DesignContext()),
                };
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// refreshes the Reported Test List
        /// </summary>
        /// <returns>Task</returns>
        public override async Task RefreshAsync(object parameter)
        {
            // For a non-dictionary parameter every key is skipped, but the list is still loaded
            // with the values already held.
            Dictionary<string, object> parameterDictionary = parameter as Dictionary<string, object>;

            if (parameterDictionary != null)
            {
                if (parameterDictionary.ContainsKey("VesselId"))
                {
                    _vesselId = Convert.ToString(parameterDictionary["VesselId"]);
                }

                if (parameterDictionary.ContainsKey("FromDate"))
                {
                    // The date fields are written directly with no change notification, because
                    // they are only forwarded. A null value becomes DateTime.MinValue through
                    // Convert.ToDateTime.
                    _fromDate = Convert.ToDateTime(parameterDictionary["FromDate"]);
                }

                if (parameterDictionary.ContainsKey("ToDate"))
                {
                    _toDate = Convert.ToDateTime(parameterDictionary["ToDate"]);
                }

                if (parameterDictionary.ContainsKey("LogbookTypeId"))
                {
                    _elbId = Convert.ToString(parameterDictionary["LogbookTypeId"]);
                }
                if (parameterDictionary.ContainsKey("VesselName"))
                {
                    _vesselName = Convert.ToString(parameterDictionary["VesselName"]);
                }

                if (parameterDictionary.ContainsKey("ActionToBePerformed"))
                {
                    // The callback is kept only to pass on in SelectAndProceed.
                    _raiseExternalCommandChanges = (Action)parameterDictionary["ActionToBePerformed"];
                }

                if (parameterDictionary.ContainsKey("ParentId"))
                {
                    _parentId = Convert.ToString(parameterDictionary["ParentId"]);
                }
            }

            // This is awaited, so RefreshAsync completes only after the list has loaded.
            await GetReportedTests();
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Get Reported tests
        /// </summary>
        private async Task GetReportedTests()
        {
            // A fresh collection replaces the old one before the query, so the list is empty while
            // loading. It stays empty for a blank vessel id, a cancellation or no results. The
            // selection hook must be reattached to each new collection.
            ReportedTestCollection = new SpecialisedObservableCollection<ELBReportedTestDetailResponseViewModel>(NavigationContext);
            ReportedTestCollection.OnSelectedItemChanged = RaiseSelectCommandChanges;

            // The previous token is released and a new one is created for this load.
            ReleaseCurrentCancelationToken();

            CancellationToken token = CreateCurrentCancelationToken();

            List<ELBReportedTestDetailResponse> result = null;

            // A blank vessel id skips the service call entirely.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                AddIsBusy();

                try
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetEngineLogbookReportedTest(new ELBReportedTestDetailRequest()
                    {
                        VesselId = _vesselId,
                        Title = TestTitle
                    }, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (result != null && result.Any())
                {
                    // Each response is wrapped in its own detail view model before being added in
                    // one batch.
                    ReportedTestCollection.AddRange(result.Select(x => new ELBReportedTestDetailResponseViewModel(x, NavigationContext, false)));
                }
            }
        }

        /// <summary>
        ///  Raise if select item is changed
        /// </summary>
        private void RaiseSelectCommandChanges(ELBReportedTestDetailResponseViewModel obj)
        {
            // Only SelectAndProceedCommand depends on the selection, so only it is refreshed.
            if (SelectAndProceedCommand != null)
            { SelectAndProceedCommand.RaiseCanExecuteChanged(); }
        }

        /// <summary>
        /// SearchReportedTest
        /// </summary>
        private void SearchReportedTest()
        {
            // The discard starts the reload without awaiting it, so the command returns
            // immediately.
            _ = GetReportedTests();
        }

        /// <summary>
        /// Returns whether select and proceed is allowed or not
        /// </summary>
        /// <returns>bool</returns>
        private bool CanSelectAndProceed()
        {
            return ReportedTestCollection != null && ReportedTestCollection.SelectedItem != null;
        }

        /// <summary>
        /// SelectAndProceed
        /// </summary>
        private void SelectAndProceed()
        {
            // This repeats the CanExecute check for direct calls.
            if (ReportedTestCollection != null && ReportedTestCollection.SelectedItem != null)
            {
                // Both mode flags are false and Entity is null, so the receiver creates an empty
                // detail in add mode. The "Title" key switches on its select-and-proceed prefill.
                Dictionary<string, object> parameter = new Dictionary<string, object>
                {
                  {"FromDate",_fromDate},
                  {"ToDate",_toDate},
                  {"VesselId",_vesselId},
                  {"VesselName",_vesselName},
                  {"LogbookTypeId",_elbId},
                  {"Title",ReportedTestCollection.SelectedItem.EctTitle},
                  {"IsEditMode",false},
                  {"IsViewMode",false},
                  {"ActionToBePerformed",_raiseExternalCommandChanges},
                  {"ParentId",_parentId},
                  {"Entity",null },
                };

                // The message is sent only when there is a parent navigation context; the view
                // closes either way.
                if (NavigationContext != null && NavigationContext.ParentNavigationContext != null)
                {
                    Messenger.Default.Send<object>(parameter, "ELBAddTestView");
                }
                Close();
            }
        }

        /// <summary>
        /// Add New Test
        /// </summary>
        private void AddNewTest()
        {
            // Without "Title" or "ActionToBePerformed", the receiver opens in plain add mode with
            // no prefill and no parent callback.
            Dictionary<string, object> parameter = new Dictionary<string, object>
            {
              {"FromDate",_fromDate},
              {"ToDate",_toDate},
              {"VesselId",_vesselId},
              {"VesselName",_vesselName},
              {"LogbookTypeId",_elbId},
              {"IsEditMode",false},
              {"IsViewMode",false},
              {"ParentId",_parentId},
              {"Entity",null },
            };

            if (NavigationContext != null && NavigationContext.ParentNavigationContext != null)
            {
                Messenger.Default.Send<object>(parameter, "ELBAddTestView");
            }
            Close();
        }
        #endregion

        #region Cleanup code
        /// <summary>
        /// Cleaning up of properties and variables.
        /// </summary>
        public override void Cleanup()
        {
            // The collection is cleaned up before being dropped. All three commands are nulled so
            // their next reads create new instances.
            if (ReportedTestCollection != null)
            {
                ReportedTestCollection.Cleanup();
                ReportedTestCollection = null;
            }

            _searchCommand = null;
            _selectAndProceedCommand = null;
            _addNewTestCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
