/*
 * Drives the window that adds, edits or views one engine-logbook test entry. RefreshAsync reads a
 * parameter dictionary to set the mode, then either wraps the passed entity or creates an empty
 * detail, and stores the vessel, dates, title, parent id and a parent callback. It then runs two
 * loads at the same time: the result-type lookup, and, when a title was passed, the last recorded
 * component and responsibility for that title. After both finish it builds the hierarchy explorer
 * and marks TestDetails' starting state. Saving copies the selected component and rank into the
 * entity, sends it through the MvvmLight messenger under a token derived from the parent id, and
 * closes the window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.EngineLogbook;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.HierarchyExplorer;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.Remarks
{
    /// <summary>
    ///  Add Or Edit Test Details
    /// </summary>
    public class ELBAddEditTestViewModel : BaseNavigationViewModel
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
        /// Parent id
        /// </summary>
        private string _parentId;

        /// <summary>
        /// Whether it is from scroll view
        /// </summary>
        private bool _isSelectAndProceed;

        /// <summary>
        ///  IsEdit backing filed
        /// </summary>
        private bool _isEdit;

        /// <summary>
        ///  IsView backing filed
        /// </summary>
        private bool _isView;

        /// <summary>
        /// Backing field
        /// </summary>
        private DateTime? _fromDate;

        /// <summary>
        /// Backing field
        /// </summary>
        private DateTime? _toDate;

        /// <summary>
        /// Backing field
        /// </summary>
        private ELBReportedTestDetailResponseViewModel _testDetails;

        /// <summary>
        /// Backing field
        /// </summary>
        private HierarchyExplorerControlViewModel _hierarchyExplorer;

        /// <summary>
        ///  Result Types 
        /// </summary>
        private SpecialisedObservableCollection<Lookup> _resultTypes;

        /// <summary>
        /// Save Command
        /// </summary>
        private RelayCommand _saveCommand;
        #endregion

        #region Public properties

        /// <summary>
        /// Get or set Is Edit
        /// </summary>
        public bool IsEdit
        {
            get
            {
                return _isEdit;
            }

            set
            {
                Set(() => IsEdit, ref _isEdit, value);
            }
        }

        /// <summary>
        /// Get or set Is View
        /// </summary>
        public bool IsView
        {
            get
            {
                return _isView;
            }

            set
            {
                Set(() => IsView, ref _isView, value);
            }
        }

        /// <summary>
        /// Gets or sets the From date
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                return _fromDate;
            }

            set
            {
                Set(() => FromDate, ref _fromDate, value);
            }
        }

        /// <summary>
        /// Gets or sets the To date
        /// </summary>
        public DateTime? ToDate
        {
            get
            {
                return _toDate;
            }

            set
            {
                Set(() => ToDate, ref _toDate, value);
            }
        }

        /// <summary>
        /// Test Details
        /// </summary>
        public ELBReportedTestDetailResponseViewModel TestDetails
        {
            get
            {
                return _testDetails;
            }

            set
            {
                Set(() => TestDetails, ref _testDetails, value);
            }
        }

        /// <summary>
        /// Hierarchy Explorer
        /// </summary>
        public HierarchyExplorerControlViewModel HierarchyExplorer
        {
            get
            {
                return _hierarchyExplorer;
            }

            set
            {
                Set(() => HierarchyExplorer, ref _hierarchyExplorer, value);
            }
        }

        /// <summary>
        ///  Result Types 
        /// </summary>
        public SpecialisedObservableCollection<Lookup> ResultTypes { get { return _resultTypes; } set { Set(() => ResultTypes, ref _resultTypes, value); } }

        /// <summary>
        ///  Save Command
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // The first read creates the command and later reads return the same instance.
                // CanSaveTestDetails is checked again each time RaiseCommandChanges calls
                // RaiseCanExecuteChanged.
                return _saveCommand ?? (_saveCommand = new RelayCommand(SaveTestDetails, CanSaveTestDetails));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Both base arguments are empty; RefreshAsync sets Title later according to the mode. The
        /// design-mode branch sets nothing.
        /// </summary>
        public ELBAddEditTestViewModel() : base(string.Empty, string.Empty)
        {
            if (IsInDesignMode)
            {

            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// refreshes the test details
        /// </summary>
        /// <returns>Task</returns>
        public override async Task RefreshAsync(object parameter)
        {
            // Any other parameter type, including null, gives null here, so every key read below
            // is skipped.
            Dictionary<string, object> parameterDictionary = parameter as Dictionary<string, object>;

            if (parameterDictionary != null)
            {
                // The mode flags are read before "Entity" because the branch at that key depends
                // on IsEdit and IsView.
                if (parameterDictionary.ContainsKey("IsEditMode"))
                {
                    IsEdit = (bool)parameterDictionary["IsEditMode"];
                }

                if (parameterDictionary.ContainsKey("IsViewMode"))
                {
                    IsView = (bool)parameterDictionary["IsViewMode"];
                }

                if (parameterDictionary.ContainsKey("Entity"))
                {
                    // In edit or view mode the passed entity is wrapped, and a null entity leaves
                    // TestDetails unchanged. In add mode a new empty detail is created whatever
                    // "Entity" holds. For example, the reported-test list sends both mode flags
                    // false and Entity null, which reaches the last branch.
                    if (IsEdit)
                    {
                        // This is a direct cast, so a value of another type throws
                        // InvalidCastException. A null passes the cast and is filtered on the next
                        // line.
                        var data = (ELBReportedTestDetailResponse)parameterDictionary["Entity"];

                        if (data != null)
                        {
                            TestDetails = new ELBReportedTestDetailResponseViewModel(data, NavigationContext, false);
                        }
                    }
                    else if (IsView)
                    {
                        var data = (ELBReportedTestDetailResponse)parameterDictionary["Entity"];
                        if (data != null)
                        {
                            TestDetails = new ELBReportedTestDetailResponseViewModel(data, NavigationContext, false);
                        }
                    }
                    else
                    {
                        TestDetails = new ELBReportedTestDetailResponseViewModel(NavigationContext, false);
                    }
                }

                if (parameterDictionary.ContainsKey("VesselId"))
                {
                    // Convert.ToString turns a null value into an empty string, and an empty
                    // vessel id later makes GetLastResponsibiltyAndComponentAsync skip its service
                    // call.
                    _vesselId = Convert.ToString(parameterDictionary["VesselId"]);
                }

                if (parameterDictionary.ContainsKey("VesselName"))
                {
                    _vesselName = Convert.ToString(parameterDictionary["VesselName"]);
                }

                if (parameterDictionary.ContainsKey("FromDate"))
                {
                    // Convert.ToDateTime turns a null value into DateTime.MinValue rather than
                    // null.
                    FromDate = Convert.ToDateTime(parameterDictionary["FromDate"]);
                }

                if (parameterDictionary.ContainsKey("ToDate"))
                {
                    ToDate = Convert.ToDateTime(parameterDictionary["ToDate"]);

                    // In add mode the test's conducted-on date defaults to the end of the date
                    // range. This relies on the "Entity" block above having already assigned
                    // TestDetails.
                    if (!IsEdit && !IsView)
                    {
                        TestDetails.EctConductedOn = ToDate;
                    }
                }

                if (parameterDictionary.ContainsKey("LogbookTypeId"))
                {
                    _elbId = Convert.ToString(parameterDictionary["LogbookTypeId"]);
                }

                // The presence of this key marks the select-and-proceed flow. The flag decides
                // whether the last component and responsibility are fetched and whether the
                // hierarchy explorer gets a preselected component.
                // ELBReportedTestDetailViewModel.SelectAndProceed sends this key; its AddNewTest
                // does not.
                if (parameterDictionary.ContainsKey("Title"))
                {
                    _isSelectAndProceed = true;
                    TestDetails.EctTitle = Convert.ToString(parameterDictionary["Title"]);
                }

                if (parameterDictionary.ContainsKey("ParentId"))
                {
                    _parentId = Convert.ToString(parameterDictionary["ParentId"]);
                }

                // The stored callback runs on every RaiseCommandChanges, so the opener's commands
                // are re-evaluated whenever this window's state changes.
                if (parameterDictionary.ContainsKey("ActionToBePerformed"))
                {
                    _raiseExternalCommandChanges = (Action)parameterDictionary["ActionToBePerformed"];
                }
            }

            // Edit wins over view if both flags are true.
            Title = _isEdit ? "Edit Test" : _isView ? "View Test" : "Add Test";
            // After this, every property change on the detail re-evaluates Save and notifies the
            // parent.
            TestDetails.PropertyChanged += RaiseSaveCommandChanges;

            // Any earlier refresh's token is replaced by a new one, which is passed to both loads.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            // Both loads run at the same time and write different TestDetails properties:
            // SelectedResultType, and the Ptr and Responsibility values.
            await Task.WhenAll(InitialiseResultTypesAsync(token),
                              GetLastResponsibiltyAndComponentAsync(token));


            // The explorer is built only after the loads, because in select-and-proceed mode it
            // copies PtrId and PtrName, which GetLastResponsibiltyAndComponentAsync has just set.
            InitialiseHierarchyExplorer();
            // This runs last, after every value set during loading has been written.
            TestDetails.SetStartMarkDirty();
        }

        /// <summary>
        /// Raise command changes for all RelayCommands
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            { SaveCommand.RaiseCanExecuteChanged(); }

            // This is null when the opener passed no "ActionToBePerformed", as AddNewTest in the
            // reported-test list does.
            if (_raiseExternalCommandChanges != null)
            {
                _raiseExternalCommandChanges();
            }
            base.RaiseCommandChanges();
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Raise save command changes
        /// </summary>
        private void RaiseSaveCommandChanges(object sender, PropertyChangedEventArgs e)
        {
            // Sender and event arguments are ignored; any property change triggers a full command
            // refresh.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Returns whether Save is allowed or not
        /// </summary>
        /// <returns>bool</returns>
        private bool CanSaveTestDetails()
        {
            // For example, if the context is clean but its parent is dirty, the result is true.
            // With no navigation context the result is always false.
            return NavigationContext != null && (NavigationContext.IsDirty || (NavigationContext.ParentNavigationContext != null && NavigationContext.ParentNavigationContext.IsDirty));
        }

        /// <summary>
        /// To Save Test Details
        /// </summary>
        private void SaveTestDetails()
        {
            // If validation fails or there is no entity, nothing is sent and the window stays
            // open.
            if (TestDetails != null && TestDetails.Validate() && TestDetails.Entity != null)
            {
                // With no explorer or no selected component, PtrId and PtrName become null, which
                // clears any earlier value.
                TestDetails.PtrId = HierarchyExplorer != null && HierarchyExplorer.SelectedComponent != null ? HierarchyExplorer.SelectedComponent.PtrId : null;
                TestDetails.PtrName = HierarchyExplorer != null && HierarchyExplorer.SelectedComponent != null ? HierarchyExplorer.SelectedComponent.ComponentName : null;
                // The description and short code come from the rank's Entity, which must be
                // non-null once SelectedItem is set.
                TestDetails.ResponsibilityDescription = TestDetails.RankLookup != null && TestDetails.RankLookup.SelectedItem != null ? TestDetails.RankLookup.SelectedItem.Entity.RankDescription : null;
                TestDetails.ResponsibilityShortCode = TestDetails.RankLookup != null && TestDetails.RankLookup.SelectedItem != null ? TestDetails.RankLookup.SelectedItem.Entity.RankShortCode : null;

                // The token is the parent id followed by the mode. For example, parent id "P1"
                // gives "P1EditTest" in edit mode, and "P1AddTest" in every other mode because
                // only _isEdit is checked.
                Messenger.Default.Send(TestDetails.Entity, _parentId + (_isEdit ? "EditTest" : "AddTest"));
                CloseAfterSave();
            }
        }
        /// <summary>
        /// Initialise HierarchyExplorer
        /// </summary>
        private void InitialiseHierarchyExplorer()
        {
            // The explorer allows only a single component to be selected.
            HierarchyExplorerParameter hierarchyExplorerParameter = new HierarchyExplorerParameter(_vesselId, _vesselName, ID, HierarchySelection.Single);
            hierarchyExplorerParameter.SourceId = TestDetails.EctId;
            hierarchyExplorerParameter.SourceReferenceId = EnumsHelper.GetKeyValue(HierarchyExplorerMappingSource.EngineLogbook);
            hierarchyExplorerParameter.PopupOriginModule = EnumsHelper.GetKeyValue(VesselModules.Home);

            HierarchyExplorer = new HierarchyExplorerControlViewModel(NavigationContext, hierarchyExplorerParameter);
            // Changing the component re-evaluates Save through the same path as detail property
            // changes.
            HierarchyExplorer.OnComponentChanged = RaiseCommandChanges;
            // In view mode the explorer button is disabled.
            HierarchyExplorer.IsButtonEnabled = !_isView;

            // In plain add mode nothing is preselected. Otherwise the selection is seeded from
            // TestDetails: in edit or view mode that is the entity's component, and in
            // select-and-proceed mode it is the last reported one, which stays null if that lookup
            // found nothing.
            if (!_isEdit && !_isView && !_isSelectAndProceed)
            { return; }
            else
            {
                HierarchyExplorer.SelectedComponent = new HierarchyExplorerMappingDetailViewModel(new Contracts.Custom.Common.HierarchyExplorerMappingDetail() { PtrId = TestDetails.PtrId, ComponentName = TestDetails.PtrName }, NavigationContext);
                HierarchyExplorer.HierarchyExplorerContent = TestDetails.PtrName;
            }
        }

        /// <summary>
        /// Gets result types
        /// </summary>
        private async Task InitialiseResultTypesAsync(CancellationToken token)
        {
            // This stays null if the call is canceled.
            System.Collections.Generic.List<Lookup> result = null;

            // AddIsBusy is paired with RemoveIsBusy in finally, so the busy state is released even
            // when the call throws.
            AddIsBusy();

            try
            {
                // Cancellation is swallowed and leaves ResultTypes unchanged, while other
                // exceptions propagate after finally.
                result = await VMService.DataService.VesselServiceCoreAPI.GetVesAttributeLookUp(VesselAttributeLookup.EngineLogBookTestCategories, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                ResultTypes = new SpecialisedObservableCollection<Lookup>(NavigationContext, result);
            }

            // The match is by Identifier equal to ResultId; with no match SelectedResultType
            // becomes null. In add mode no result type is preselected.
            if ((_isEdit || _isView) && ResultTypes != null && ResultTypes.Any() && TestDetails != null)
            {
                TestDetails.SelectedResultType = ResultTypes.Where(x => x.Identifier == TestDetails.ResultId).FirstOrDefault();
            }
        }

        /// <summary>
        /// Gets last responsibility
        /// </summary>
        private async Task GetLastResponsibiltyAndComponentAsync(CancellationToken token)
        {
            // Outside the select-and-proceed flow this method does nothing and completes at once.
            if (_isSelectAndProceed)
            {
                ELBReportedTestDetailResponse result = null;

                AddIsBusy();

                try
                {
                    // With a blank vessel id or a blank title, no call is made and result stays
                    // null.
                    if (!string.IsNullOrWhiteSpace(_vesselId) && TestDetails != null && !string.IsNullOrWhiteSpace(TestDetails.EctTitle))
                    {
                        // The title is captured before the await, so later edits to EctTitle don't
                        // change the request.
                        string testTitle = TestDetails.EctTitle;
                        result = await VMService.DataService.VesselServiceCoreAPI.GetELBReportedTestByName(new Contracts.Custom.EngineLogbook.ELBReportedTestDetailRequest()
                        {
                            VesselId = _vesselId,
                            Title = testTitle
                        }, token);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // The values from the last reported test with this title become the defaults for
                // the new entry.
                if (result != null)
                {
                    TestDetails.PtrId = result.PtrId;
                    TestDetails.PtrName = result.PtrName;
                    TestDetails.ResponsibilityId = result.ResponsibilityId;
                    TestDetails.ResponsibilityDescription = result.ResponsibilityDescription;
                    TestDetails.ResponsibilityShortCode = result.ResponsibilityShortCode;

                    // The rank lookup selection is rebuilt from only the id and description, and
                    // only when a responsibility id exists.
                    if (!string.IsNullOrWhiteSpace(TestDetails.ResponsibilityId))
                    { TestDetails.RankLookup.SelectedItem = new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse { RankId = TestDetails.ResponsibilityId, RankDescription = TestDetails.ResponsibilityDescription }, NavigationContext); }
                }
            }
        }
        #endregion

        #region Cleanup code
        /// <summary>
        /// Cleaning up of properties and variables.
        /// </summary>
        public override void Cleanup()
        {
            // Each child is cleaned up before its reference is dropped. Nulling _saveCommand means
            // a later read of SaveCommand builds a new command.
            if (TestDetails != null)
            {
                TestDetails.Cleanup();
                TestDetails = null;
            }

            if (HierarchyExplorer != null)
            {
                HierarchyExplorer.Cleanup();

                if (HierarchyExplorer.ComponentList != null)
                {
                    HierarchyExplorer.ComponentList.Cleanup();
                    HierarchyExplorer.ComponentList = null;
                }

                HierarchyExplorer = null;
            }

            if (ResultTypes != null)
            {
                ResultTypes.Clear();
                ResultTypes = null;
            }

            _saveCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
