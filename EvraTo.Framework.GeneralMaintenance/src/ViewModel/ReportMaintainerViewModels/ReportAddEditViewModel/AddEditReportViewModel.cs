/*
 * Backs a screen for adding a report definition, editing it, or viewing it read-only, along with
 * its parameter list. RefreshAsync reads the report id and view flag, then loads data in this
 * order: the type, group, location and export lookups in parallel, then the report header, then
 * the parameter names found in the report file, then the stored parameters. Picking an .rpt file
 * uploads it and reloads the file's parameter names. Parameter add and edit go through a separate
 * dialog whose save callback puts the result back into ParameterList. The dirty flags and the
 * command refreshes decide when Save is enabled.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.Reporting;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.ReportMaintainer;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using IO = System.IO;
using GalaSoft.MvvmLight.Messaging;
using SiteInfo = EvraTo.Contracts.Custom.Common.SiteInfo;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel.ReportMaintainerViewModels.ReportAddEditViewModel
{
    public class AddEditReportViewModel : BaseNavigationViewModel
    {
        #region Members
        /// <summary>
        /// Full local path of the chosen .rpt file; UploadFile passes it as the upload source.
        /// </summary>
        private string _sourceFile;
        /// <summary>
        /// Set by GetLocation from the site's new report location.
        /// </summary>
        private string _destFile;
        private bool _isNewLocation;
        /// <summary>
        /// Set in ConfirmUpload whenever a file choice is accepted.
        /// </summary>
        private bool _isReportUploaded;
        private bool _isFileChanged;

        /// <summary>
        /// Report id taken from the navigation parameters. A null id stops RefreshAsync from
        /// loading anything. An empty or whitespace id means add mode, which affects the title, the
        /// overwrite prompt and the flag passed by GetReportParameterByFileName.
        /// </summary>
        private string _reportId;
        private bool _isReporFileRequired;
        private List<Lookup> _reportTypeList;
        private List<Lookup> _exportTypeList;
        private bool _isStoredProcedureMissing;
        private bool _isReportFileMissing;
        private string _newShipsureReportLocation;
        private SpecialisedObservableCollection<ReportGroupLightViewModel> _groupList;
        private SpecialisedObservableCollection<ReportParameterDetailsViewModel> _parameterList;
        private bool _isView;
        private ReportDetailsViewModel _reportDetail;
        private ReportLocationDetails _location;
        private bool _showDeletedParameters;
        private int _parameterCount;


        #endregion

        #region Public Properties

        
        public bool IsReporFileRequired
        {
            // Set returns true only when the value actually changes, so re-assigning the same
            // value does not mark the screen dirty.
            get { return _isReporFileRequired; }
            set
            {
                if (Set(() => IsReporFileRequired, ref _isReporFileRequired, value))
                {
                    AddIsDirty();
                }
            }
        }

        public List<Lookup> ReportTypeList
        {
            get { return _reportTypeList; }
            set { Set(() => ReportTypeList, ref _reportTypeList, value); }
        }


        public List<Lookup> ExportTypeList
        {
            get { return _exportTypeList; }
            set { Set(() => ExportTypeList, ref _exportTypeList, value); }
        }


        public bool IsStoredProcedureMissing
        {
            get { return _isStoredProcedureMissing; }
            set { Set(() => IsStoredProcedureMissing, ref _isStoredProcedureMissing, value); }
        }


        public bool IsReportFileMissing
        {
            get { return _isReportFileMissing; }
            set { Set(() => IsReportFileMissing, ref _isReportFileMissing, value); }
        }


        public string NewShipsureReportLocation
        {
            get { return _newShipsureReportLocation; }
            set { Set(() => NewShipsureReportLocation, ref _newShipsureReportLocation, value); }
        }

        public SpecialisedObservableCollection<ReportGroupLightViewModel> GroupList
        {
            get { return _groupList; }
            set { Set(() => GroupList, ref _groupList, value); }
        }

        public SpecialisedObservableCollection<ReportParameterDetailsViewModel> ParameterList
        {
            get { return _parameterList; }
            set { Set(() => ParameterList, ref _parameterList, value); }
        }

        public bool IsView
        {
            get { return _isView; }
            set { Set(() => IsView, ref _isView, value); }
        }

        public ReportDetailsViewModel ReportDetail
        {
            get { return _reportDetail; }
            set { Set(() => ReportDetail, ref _reportDetail, value); }
        }

        public ReportLocationDetails Location
        {
            get { return _location; }
            set { Set(() => Location, ref _location, value); }
        }

        public bool ShowDeletedParameters
        {
            get { return _showDeletedParameters; }
            set
            {
                // UpdateParameterCount runs even when Set reports no change, so the count is
                // recomputed on every assignment.
                Set(() => ShowDeletedParameters, ref _showDeletedParameters, value);
                UpdateParameterCount();
            }
        }


        public int ParameterCount
        {
            get { return _parameterCount; }
            set { Set(() => ParameterCount, ref _parameterCount, value); }
        }
        #endregion

        #region Commands
        private RelayCommand _selectReportFileNameCommand;
        public RelayCommand SelectReportFileNameCommand
        {
            // Commands are created lazily on first read. Cleanup nulls the backing fields, so a
            // later read builds a fresh command.
            get { return _selectReportFileNameCommand ?? (_selectReportFileNameCommand = new RelayCommand(SelectReportFileName)); }
        }

        private RelayCommand _addNewGroupCommand;
        public RelayCommand AddNewGroupCommand
        {
            get { return _addNewGroupCommand ?? (_addNewGroupCommand = new RelayCommand(AddNewGroup)); }
        }


        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // CanSaveReport is re-queried only when RaiseCommandChanges calls
            // RaiseCanExecuteChanged.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(SaveReport, CanSaveReport)); }
        }


        private RelayCommand _addParameterCommand;
        public RelayCommand AddParameterCommand
        {
            get { return _addParameterCommand ?? (_addParameterCommand = new RelayCommand(AddParameter)); }
        }

        private RelayCommand _editParameterCommand;
        public RelayCommand EditParameterCommand
        {
            // CanEdit needs a selected parameter. ParameterSelectedItemChanged raises the refresh
            // when the selection moves.
            get { return _editParameterCommand ?? (_editParameterCommand = new RelayCommand(EditParameter, CanEdit)); }
        }
        #endregion

        #region Private/Protected Variables
        /// <summary>
        /// Parameter names read from the report file itself. They are compared against
        /// ParameterList in CheckIfParamterExistInRptFile and handed to the parameter dialog as
        /// "ReportFileParameters".
        /// </summary>
        private List<ReportFileParameters> paramList = null;
        /// <summary>
        /// Lookups filled by GetReportParametersDetails. They resolve a parameter's control and its
        /// fetch and filter implementations, both when loading and in ParameterSavePerformed.
        /// </summary>
        private List<ReportStandardControl> _standardControlsList = null;
        private List<ReportFetchFilterImplementation> _dataFetchImplementationsList = null;
        private List<ReportFetchFilterImplementation> _dataFilterImplementationsList = null;
        private List<ReportParameterTypeDetails> _parameterTypeList = null;
        #endregion
        #region Constructors

        #endregion

        public AddEditReportViewModel() : base(null, null, null)
        {
        }

        #region Group Methods

        /// <summary>
        /// Opens the add-group view; OnNewGroupCreated runs with the new group's description once
        /// it is created.
        /// </summary>
        private void AddNewGroup()
        {
            VMService.ModuleNavigationService.GeneralMaintenance.AddReportGoupNavigate(NavigationContext, OnNewGroupCreated);
        }

        /// <summary>
        /// Reloads the whole flattened group list, then selects the group whose Description equals
        /// the new name. If no description matches, SelectedGroup becomes null.
        /// </summary>
        private async void OnNewGroupCreated(string newGroup)
        {
            CancellationToken token = GetCurrentCancellationToken();
            await GetGroups(token);
            ReportDetail.SelectedGroup = GroupList.FirstOrDefault(x => x.Description == newGroup);
        }

        #endregion

        #region Save Report Methods

        private bool CanSaveReport()
        {
            // Enabled when this view model, the report header, the parameter collection itself, or
            // any single parameter is dirty.
            return IsDirty || (ReportDetail != null && ReportDetail.IsDirty) || (ParameterList != null && (ParameterList.IsDirty || ParameterList.Any(x => x.IsDirty)));
        }


        private async void SaveReport()
        {
            // Both conditions short-circuit. If the header fails validation, the parameters are
            // not validated, and All stops at the first parameter that fails.
            if (ReportDetail.Validate() && ParameterList.All(x => x.Validate()))
            {
                var token = GetCurrentCancellationToken();

                List<ReportParameterDetails> parameters = new List<ReportParameterDetails>();

                if (ParameterList != null)
                {
                    // Every parameter is copied, deleted ones included; a deletion travels as
                    // IsDeleted on the copy rather than by leaving the item out.
                    foreach (var item in ParameterList)
                    {
                        parameters.Add(new ReportParameterDetails()
                        {
                            ControlName = item.ControlName,
                            DefaultValue = item.DefaultValue,
                            DependentOn = item.DependentOn,
                            FetchImplementation = item.FetchImplementation,
                            FilterImplementation = item.FilterImplementation,
                            IsDeleted = item.IsDeleted,
                            IsHidden = item.IsHidden,
                            IsNullable = item.IsNullable,
                            IsSPParameter = item.IsSPParameter,
                            ParameterName = item.ParameterName,
                            ParameterId = item.ParameterId,
                            ParameterReportId = item.ParameterReportId,
                            ParameterTitle = item.ParameterTitle,
                            SequenceNumber = item.SequenceNumber,
                            ReportParameterTypeId = item.ReportParameterTypeId,
                            TempParameterId = item.TempParameterId,
                            DependentOnPropertyName = item.DependentOnPropertyName
                        });
                    }
                }

                AddIsBusy();

				try
				{
					var result = await VMService.DataService.ReportMaintainerService.SaveReportDetails(new SaveReportDetailsRequest
					{
						ReportHeaderDetails = ReportDetail.Entity,
						ParameterDetails = parameters
					}, token);

					if (result)
					{
						// Sends true under the "AddEdiReport" token to any Messenger recipients
						// registered for it, then alerts and closes the view.
						Messenger.Default.Send(true, "AddEdiReport");
						VMService.DialogService.AlertOnUI(MessageType.Info, "Report details saved successfully.");
						CloseAfterSave();
					}
					else
					{
						VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save data.");
					}
				}
				catch (OperationCanceledException)
				{

				}
				finally
				{
					RemoveIsBusy();
				}
            }
        }

        private async Task UploadReportAsync(string filePath, string reportId)
        {
			try
			{
				AddIsBusy();
                ShipsureReportUploadResponse result = await VMService.DataService.DocumentService.UploadReportFile(reportId, filePath, new ProgressIndicator(), CreateCurrentCancelationToken());
                // A null response and a response with IsPrimaryReportUploaded false both count as
                // failure. The server's PrimaryReportError is logged without a second alert when
                // it is not blank.
                if (result == null || (result != null && !result.IsPrimaryReportUploaded))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to upload file. Please try again.");
                    if (result != null && !string.IsNullOrWhiteSpace(result.PrimaryReportError))
                    {
                        VMService.LoggerService.ErrorWithoutAlert(result.PrimaryReportError, null);
                    }
                }
                if (result != null && result.IsPrimaryReportUploaded)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "File uploaded successfully.");

                    if (result.IsPrimaryReportUploaded)
                    {
                        // After a successful upload, the parameter names are reloaded from the new
                        // file into paramList.
                        GetReportParameterByFileName();
                    }
                }
            }
			catch (OperationCanceledException)
			{

			}
			catch (Exception ex)
			{
				VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to upload file. Please try again.");
				VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
			}
			finally
			{
				RemoveIsBusy();
			}
		}

        private void UploadFile()
        {
            // Fire-and-forget: the task is not awaited. UploadReportAsync catches its own
            // exceptions, so none are left unobserved on the task.
            var t = UploadReportAsync(_sourceFile, _reportId);
        }


        private async Task GetReportDetails(string rptId, CancellationToken token)
        {

            // A blank id means a new report, so the else branch creates an empty header instead of
            // fetching one.
            if (!string.IsNullOrWhiteSpace(rptId))
            {
                var rpt = default(ReportDetails);
                AddIsBusy();
				try
				{
					rpt = await VMService.DataService.ReportMaintainerService.GetReportDetailsById(new GetReportDetailsByIdRequest
					{
						ReportId = rptId
					}, token);
				}
				catch (OperationCanceledException)
				{

				}
				finally
				{
					RemoveIsBusy();
				}
                // When the fetch is cancelled or returns null, ReportDetail keeps whatever value
                // it already had.
                if (rpt != null)
                {
                    ReportDetail = new ReportDetailsViewModel(rpt, NavigationContext);
                    // The type and group are matched against ReportTypeList and GroupList, so
                    // those must already be loaded; RefreshAsync awaits them before this method.
                    ReportDetail.SelectedReportType = ReportTypeList.FirstOrDefault(x => x.Identifier == ReportDetail.ReportType);
                    ReportDetail.SelectedGroup = GroupList.FirstOrDefault(x => x.RpgId == ReportDetail.ReportGroup);

                    if (IsView)
                    {
                        // In view mode the file requirement is switched off.
                        // CheckIfParamterExistInRptFile then marks every parameter as matched.
                        ReportDetail.IsReportFileRequired = false;
                    }

                    // Called only after the type, group and view-mode changes are applied, so
                    // those assignments come before the point where it is called.
                    ReportDetail.SetStartMarkDirty();
                }
            }
            else
            {
                ReportDetail = new ReportDetailsViewModel(NavigationContext);
                ReportDetail.SetStartMarkDirty();
            }
            if (ReportDetail != null)
            {
                // Any change to the header re-evaluates the commands, which is how editing a
                // header field enables Save.
                ReportDetail.PropertyChanged += ReportDetail_PropertyChanged;
            }
        }

        private void GetReportParameterByFileName()
        {
            // The second argument is true only in add mode, when no report id is set.
            var tsk = GetReportParameterByFileNameAsync(ReportDetail.FileName, (string.IsNullOrWhiteSpace(_reportId)));
        }
        private bool CanLoadParameterFromFile()
        {
            // True only when a header exists and its FileName is not blank.
            return ReportDetail != null && !string.IsNullOrWhiteSpace(ReportDetail.FileName);
        }

        private void LoadParameterFromFile()
        {
            var tsk = GetReportParameterByFileNameAsync(ReportDetail.FileName, true);
        }

        private async Task GetReportParameterByFileNameAsync(string fileName, bool loadParameter)
        {
            // Uses the view model's current cancellation token rather than one passed in by the
            // caller.
            var token = GetCurrentCancellationToken();
            // For a blank file name nothing is fetched, and paramList keeps its previous contents;
            // a cancelled fetch also leaves it unchanged.
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                AddIsBusy();
				try
				{
					paramList = await VMService.DataService.VesselReporting.GetReportFileParameterList(fileName, token);
				}
				catch (OperationCanceledException)
				{

				}
				finally
				{
					RemoveIsBusy();
				}
            }

        }

        private void CheckIfParamterExistInRptFile()
        {
            // When there is no file, or the file is not required, there is nothing to compare
            // against, so every parameter is flagged as matched. This branch expects ParameterList
            // to be already assigned.
            if (ReportDetail != null && (string.IsNullOrWhiteSpace(ReportDetail.FileName) || !ReportDetail.IsReportFileRequired))
            {
                ParameterList.ToList().ForEach(x => x.IsParameterMatchedFromFile = true);
            }
            else if (paramList != null && paramList.Any() && ParameterList != null && ParameterList.Any())
            {
                // Report parameter names are stripped of "{", "}" and "?" before comparison. For
                // example, "{?VesselId}" becomes "VesselId" and matches a file parameter named
                // "VesselId". Deleted parameters are always flagged unmatched. If either list is
                // empty, the existing flags stay as they were.
                ParameterList.ToList().ForEach(x => x.IsParameterMatchedFromFile = paramList.Any(y => !x.IsDeleted &&
                    y.ParameterName == x.ParameterName.Replace("{", "").Replace("}", "").Replace("?", "")));
            }
        }
        private async Task GetReportParametersDetails(string rptId, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // The four lookups load one after another. If one of them is cancelled, it and the
                // lookups after it keep their earlier values, null on a first load.
                _standardControlsList = await VMService.DataService.ReportMaintainerService.GetReportControlList(token);
                _dataFetchImplementationsList = await VMService.DataService.ReportMaintainerService.GetReportFetchImplementation(token);
                _dataFilterImplementationsList = await VMService.DataService.ReportMaintainerService.GetReportFilterImplementation(token);

                _parameterTypeList = await VMService.DataService.ReportMaintainerService.GetReportParameterTypeDetails(token);
            }
			catch (OperationCanceledException)
			{

			}
			finally
			{
				RemoveIsBusy();
			}
            List<ReportParameterDetails> reportParameterList = null;
            if (!string.IsNullOrWhiteSpace(rptId))
            {
                AddIsBusy();
				try
				{
					reportParameterList = await VMService.DataService.ReportMaintainerService.GetReportParameterDetailsByReportId(new GetReportParameterDetailsByReportIdRequest
					{
						ReportId = rptId
					}, token);
				}
				catch (OperationCanceledException)
				{

				}
				finally
				{
					RemoveIsBusy();
				}
            }

            // A new collection replaces the previous one on each call, and the selection handler
            // has to be attached to the new instance.
            ParameterList = new SpecialisedObservableCollection<ReportParameterDetailsViewModel>(NavigationContext);
            ParameterList.OnSelectedItemChanged = ParameterSelectedItemChanged;


            SpecialisedObservableCollection<ReportParameterDetailsViewModel> tmpCollection = new SpecialisedObservableCollection<ReportParameterDetailsViewModel>();
            if (reportParameterList != null && reportParameterList.Any())
            {
                foreach (var item in reportParameterList)
                {
                    ReportStandardControl control = null;
                    if (_standardControlsList != null && _standardControlsList.Any())
                    {
                        control = _standardControlsList.FirstOrDefault(x => x.ControlTitle.Equals(item.ControlName, StringComparison.CurrentCultureIgnoreCase));
                    }

                    ReportFetchFilterImplementation fetchImpl = null, filterImpl = null;
                    // Fetch and filter implementations are looked up only for controls that
                    // require a fetch implementation; for every other control both stay null.
                    if (control != null && control.IsFetchImplementationRequired == true)
                    {
                        fetchImpl = _dataFetchImplementationsList.FirstOrDefault(x => x.Implementation.Equals(item.FetchImplementation, StringComparison.CurrentCultureIgnoreCase));
                        filterImpl = _dataFilterImplementationsList.FirstOrDefault(x => x.Implementation.Equals(item.FilterImplementation, StringComparison.CurrentCultureIgnoreCase));
                    }
                    // For stored parameters the temporary id equals the database id. DependentOn
                    // refers to this id, and this loop assigns it for every item before the next
                    // loop filters on it.
                    item.TempParameterId = item.ParameterId;
                    tmpCollection.Add(new ReportParameterDetailsViewModel(item, RaiseCommandChanges, NavigationContext, control, fetchImpl, filterImpl, _parameterTypeList));
                }

                foreach (var item in tmpCollection)
                {
                    item.ParentParameterList = new SpecialisedObservableCollection<ReportParameterDetails>();
                    // The candidate parents for a parameter are every other non-deleted parameter
                    // that has a control name and is not a GeneralParameterValueMultiSelect,
                    // sorted by name.
                    item.ParentParameterList.AddRange(reportParameterList.Where(x => !x.IsDeleted && x.TempParameterId != item.TempParameterId &&
                        !string.IsNullOrEmpty(x.ControlName) &&
                        !x.ControlName.Equals("GeneralParameterValueMultiSelect", StringComparison.OrdinalIgnoreCase)).OrderBy(x => x.ParameterName).ToList());
                }


                foreach (var item in tmpCollection)
                {
                    // Finds the parent among the candidates by matching TempParameterId to this
                    // parameter's DependentOn. If nothing matches, the parent is null.
                    item.SelectedParentParameter = item.ParentParameterList.Where(x => x.TempParameterId == item.DependentOn).FirstOrDefault();
                }

                // The items are built in a temporary collection and then added to ParameterList
                // together, so parents are resolved before the items reach the bound list.
                ParameterList.AddRange(tmpCollection);
            }

            // The file comparison runs against whatever paramList holds; RefreshAsync loads
            // paramList before calling this method.
            CheckIfParamterExistInRptFile();

            UpdateParameterCount();
        }

        private void ParameterSelectedItemChanged(ReportParameterDetailsViewModel parameter)
        {
            RaiseCommandChanges();
        }

        private void SetTitle(string rptId)
        {
            // Blank id gives "Add Report". Otherwise IsView chooses between "Report Details" and
            // "Edit Report". Description gets the same text as Title.
            Title = string.IsNullOrWhiteSpace(rptId) ? "Add Report" : (IsView ? "Report Details" : "Edit Report");
            Description = string.IsNullOrWhiteSpace(rptId) ? "Add Report" : (IsView ? "Report Details" : "Edit Report");
        }

        private async Task GetGroups(CancellationToken cancellationToken)
        {
            List<ReportGroupLightViewModel> folders = new List<ReportGroupLightViewModel>();

            try
            {
                var items = await VMService.DataService.ReportMaintainerService.GetReportGroupList(cancellationToken);
                if (items != null && items.Any())
                {
                    folders.AddRange(items.Select(x => new ReportGroupLightViewModel(x, NavigationContext)));
                }
            }
            catch (OperationCanceledException)
            {

            }


            List<ReportGroupLightViewModel> asGroupList = null;
            if (folders != null)
            {
                // The group tree is flattened so that every group, nested ones included, can be
                // selected from one list.
                var listItems = GetLinks(folders);
                asGroupList = listItems.ToList();
            }
            if (asGroupList != null && asGroupList.Any())
            {
                GroupList = new SpecialisedObservableCollection<ReportGroupLightViewModel>(asGroupList.ToList());
            }
            else
            {
                GroupList = new SpecialisedObservableCollection<ReportGroupLightViewModel>();
            }
        }
        /// <summary>
        /// Depth-first, parent before children. For example, A with children B and C, where B has
        /// child D, yields A, B, D, C. Each node's Children must be non-null, since it is
        /// enumerated recursively.
        /// </summary>
        public IEnumerable<ReportGroupLightViewModel> GetLinks(IEnumerable<ReportGroupLightViewModel> masterList)
        {
            foreach (var node in masterList)
            {
                yield return node;
                foreach (var children in GetLinks(node.Children))
                    yield return children;
            }
        }

        private async Task GetReportTypeList(CancellationToken cancellationToken)
        {
            // An empty placeholder is set first. If the fetch is cancelled, the placeholder stays,
            // and lookups against this list in GetReportDetails find nothing.
            if (ReportTypeList == null)
            {
                ReportTypeList = new List<Lookup>();
            }

            AddIsBusy();
			try
			{
				ReportTypeList = await VMService.DataService.ReportMaintainerService.GetReportTypeList(cancellationToken);
			}
			catch (OperationCanceledException)
			{

			}
			finally
			{
				RemoveIsBusy();
			}
		}


        private async Task GetReportExportTypeList(CancellationToken cancellationToken)
        {
            // Same placeholder pattern as GetReportTypeList: a cancelled fetch leaves an empty
            // list in place.
            if (ExportTypeList == null)
            {
                ExportTypeList = new List<Lookup>();
            }

            AddIsBusy();
			try
			{
				ExportTypeList = await VMService.DataService.ReportMaintainerService.GetReportExportTypeList(cancellationToken);
			}
			catch (OperationCanceledException)
			{

			}
			finally
			{
				RemoveIsBusy();
			}
		}


        private void SelectReportFileName()
        {
            // A null path leaves the dialog's initial directory unset.
            OpenFilePath(null);
        }

        private void ConfirmUpload(bool? confirm, FileDialogParameters parameters)
        {
            // Only a confirmed file dialog continues; a cancelled dialog (false or null) does
            // nothing.
            if (confirm == true)
            {
                var dlgParam = new DialogParameters
                {
                    Content = string.Format("Are you sure you want to upload selected file?\r\nIt will overwrite existing file on server." +
                    "This action cannot be undone."),
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    IconContent = "ExclamationGeometry",
                    Header = "Confirmation",
                    Closed = (value) =>
                    {
                        if (Equals(value, true))
                        {
                            // Inside the Closed callback, confirm was already checked to be true,
                            // so this sets the flag to true and the inner branch always runs.
                            _isFileChanged = confirm == true;
                            if (confirm == true)
                            {
                                // Only the file name goes into the header, while the full path is
                                // kept in _sourceFile for the upload. OldFileName is set to the
                                // same name.
                                ReportDetail.FileName = IO.Path.GetFileName(parameters.FileName);
                                _sourceFile = parameters.FileName;
                                ReportDetail.OldFileName = ReportDetail.FileName;
                                ReportDetail.AddIsDirty();
                                UploadFile();
                            }
                        }
                    }
                };
                // An existing report already has a file on the server, so the user must confirm
                // the overwrite. A new report uploads straight away.
                if (!string.IsNullOrWhiteSpace(_reportId))
                {
                    VMService.DialogService.Confirm(dlgParam);
                }
                else
                {
                    _isFileChanged = confirm == true;
                    if (confirm == true)
                    {
                        ReportDetail.FileName = IO.Path.GetFileName(parameters.FileName);
                        _sourceFile = parameters.FileName;
                        ReportDetail.OldFileName = ReportDetail.FileName;
                        ReportDetail.AddIsDirty();
                        UploadFile();
                    }
                }
            }
        }
        private void OpenFilePath(string filePath)
        {
            // Restricted to a single .rpt file; ConfirmUpload receives the result.
            var fileDialogParameters = new FileDialogParameters(true)
            {
                Filter = "Report Files (*.rpt)|*.rpt",
                Title = "Open",
                Multiselect = false
            };

            if (!string.IsNullOrWhiteSpace(filePath))
            {
                fileDialogParameters.InitialDirectory = filePath;
            }

            VMService.DialogService.OpenFileDialog(fileDialogParameters, ConfirmUpload);
        }

        #endregion

        private async Task GetLocation(CancellationToken token)
        {
			AddIsBusy();
			SiteInfo siteInfo=null;
			try
			{
				siteInfo = await VMService.DataService.SSSharedAPI.GetCurrentSiteInfo(token);
			}
			catch (OperationCanceledException)
			{

			}
			finally
			{
				RemoveIsBusy();
			}
			// If the site info could not be loaded, Location and _destFile keep their previous
			// values.
			if (siteInfo != null)
			{
				Location = new ReportLocationDetails()
				{
					OldShipsureLocation = siteInfo.SITRepLocation,
					NewShipsureLocation = siteInfo.SITShipsure2RepLocation
				};
			}
			if (Location != null)
			{
				_destFile = Location.NewShipsureLocation;
			}
		}


        #region Parameter Add Methods
        private void AddParameter()
        {
            // A null shared object together with isAdd true tells the dialog it is creating a new
            // parameter.
            OpenAddEditParameterDialogView(null, true);
        }

        private void EditParameter()
        {
            // A clone is sent so that edits made in the dialog do not reach the list item; the
            // item changes only when ParameterSavePerformed replaces it.
            OpenAddEditParameterDialogView(ParameterList.SelectedItem.Entity.GetClone(), false);
        }

        private bool CanEdit()
        {
            // Requires a non-empty list with a selected item, which EditParameter dereferences.
            return ParameterList != null && ParameterList.Any() && ParameterList.SelectedItem != null;
        }



        private void OpenAddEditParameterDialogView(ReportParameterDetails reportParameterDetails, bool isAdd)
        {
            // When adding, the parent candidates are all non-deleted parameters. When editing, the
            // list also leaves out the parameter itself, the parameters that depend on it
            // directly, parameters with no control name, and GeneralParameterValueMultiSelect
            // controls.
            Dictionary<string, object> parameters = new Dictionary<string, object>
            {
                {
                    "Parameters", reportParameterDetails == null ?
                                (ParameterList.Where(x => !x.IsDeleted).Select(x => x.Entity).ToList()) :
                                (ParameterList.Where(x => !x.IsDeleted && x.TempParameterId != reportParameterDetails.TempParameterId &&
                                        x.DependentOn != reportParameterDetails.TempParameterId &&
                                        !string.IsNullOrEmpty(x.ControlName) &&
                                        !x.ControlName.Equals("GeneralParameterValueMultiSelect", StringComparison.OrdinalIgnoreCase)).Select(x => x.Entity).ToList())
                },
                {
                    "SharedObject",reportParameterDetails
                },
                {
                    "SaveAction",new Action<ReportParameterDetailsViewModel>(ParameterSavePerformed)
                },
                {
                    "ReportFileParameters",paramList
                },
                {
                    "FetchImplementationList",_dataFetchImplementationsList.GetClone()
                },
                {
                    "FilterImplementationList",_dataFilterImplementationsList.GetClone()
                },
                {
                    "ControlNameList", _standardControlsList.GetClone()
                },
                {
                    "ParameterTypeList", _parameterTypeList.GetClone()
                },
                {
                    "IsAdd",isAdd
                }
            };
            VMService.ModuleNavigationService.GeneralMaintenance.NavigateToAddEditReportParameterView(NavigationContext, parameters);
        }

        /// <summary>
        /// The dialog calls this back with the saved parameter. A new item view model is built from
        /// a clone of the saved entity, with its control and implementations resolved the same way
        /// as on load.
        /// </summary>
        private void ParameterSavePerformed(ReportParameterDetailsViewModel parameter)
        {
            ReportStandardControl control = null;
            if (_standardControlsList != null && _standardControlsList.Any())
            {
                control = _standardControlsList.FirstOrDefault(x => x.ControlTitle.Equals(parameter.ControlName, StringComparison.CurrentCultureIgnoreCase));
            }

            ReportFetchFilterImplementation fetchImpl = null, filterImpl = null;
            if (control != null && control.IsFetchImplementationRequired == true)
            {
                fetchImpl = _dataFetchImplementationsList.FirstOrDefault(x => x.Implementation.Equals(parameter.FetchImplementation, StringComparison.CurrentCultureIgnoreCase));
                filterImpl = _dataFilterImplementationsList.FirstOrDefault(x => x.Implementation.Equals(parameter.FilterImplementation, StringComparison.CurrentCultureIgnoreCase));
            }
            var itemToAdd = new ReportParameterDetailsViewModel(parameter.Entity.GetClone(), RaiseCommandChanges, NavigationContext, control, fetchImpl, filterImpl, _parameterTypeList);

            // The parent is found among the current items by matching TempParameterId to
            // DependentOn. If no item matches, the parent stays unset.
            if (ParameterList.Any(x => x.TempParameterId == itemToAdd.DependentOn))
            {
                itemToAdd.SelectedParentParameter = ParameterList.Where(x => x.TempParameterId == itemToAdd.DependentOn).FirstOrDefault().Entity;
            }

            if (ParameterList != null)
            {
                // An item with the same TempParameterId is replaced at the same index, which keeps
                // its position in the list. Otherwise the new item is appended.
                if (ParameterList.Any(x => x.TempParameterId == parameter.TempParameterId))
                {
                    int index = -1;
                    var temp = ParameterList.FirstOrDefault(x => x.TempParameterId == parameter.TempParameterId);
                    if (temp != null)
                    {
                        index = ParameterList.IndexOf(temp);
                    }

                    if (index != -1)
                    {
                        ParameterList.RemoveAt(index);
                        ParameterList.Insert(index, itemToAdd);
                    }
                }
                else
                {
                    ParameterList.Add(itemToAdd);
                }
            }

            // The match against the report file is re-checked because the name or deleted state
            // may have changed.
            CheckIfParamterExistInRptFile();

            // Items that depend on this parameter still point at the replaced entity, so they are
            // re-pointed to the new item's entity.
            ParameterList.Where(x => x.DependentOn == parameter.TempParameterId).ToList().ForEach(x =>
            {
                x.SelectedParentParameter = itemToAdd.Entity;
            });
            AddIsDirty();
            RaiseCommandChanges();
        }


        #endregion

        private void UpdateParameterCount()
        {
            if (ParameterList != null)
            {
                // ItemsCount counts every item, deleted ones included. For example, 5 items with 2
                // deleted gives 5 when showing deleted items and 3 otherwise.
                if (ShowDeletedParameters)
                    ParameterCount = ParameterList.ItemsCount;
                else
                    ParameterCount = ParameterList.Count(x => !x.IsDeleted);
                // Raised even when Set saw no change, so bindings refresh on every call.
                RaisePropertyChanged(() => ParameterCount);
            }
        }

        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                // Re-queries CanSaveReport and CanEdit, so Save and Edit reflect the current dirty
                // state and selection.
                SaveCommand.RaiseCanExecuteChanged();
            }
            if (EditParameterCommand != null)
            {
                EditParameterCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        protected override void OnIsDirtyChanged()
        {
            base.OnIsDirtyChanged();
            // A change in this view model's dirty state changes CanSaveReport, so the commands are
            // refreshed.
            RaiseCommandChanges();
        }

        public async override Task RefreshAsync(object parameter)
        {
            // The parameter must be a dictionary holding "ReportId" and "IsView"; a missing key
            // makes the indexer throw.
            var param = parameter as Dictionary<string, object>;
            _reportId = param["ReportId"] as string;
            IsView = Convert.ToBoolean(param["IsView"]);
            if (_reportId != null)
            {
                SetTitle(_reportId);
                // Any earlier token is released before a new one is created for this load.
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();
                
                // These four loads run in parallel. The header load waits for them because it
                // matches against the type and group lists.
                await Task.WhenAll(GetReportTypeList(cancelToken), GetGroups(cancelToken), GetLocation(cancelToken), GetReportExportTypeList(cancelToken));
                await Task.WhenAll(GetReportDetails(_reportId, cancelToken));
                // The parameter names from the report file load next, because the parameter load
                // below compares ParameterList against paramList.
                await GetReportParameterByFileNameAsync(ReportDetail != null ? ReportDetail.FileName : null, true);
                await GetReportParametersDetails(_reportId, cancelToken);
            }
        }

        private void ReportDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Child view models are cleaned up and the lists cleared before the references are
        /// dropped. The command fields are nulled, so any later read creates new commands. The base
        /// cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (ReportDetail != null)
            {
                ReportDetail.Cleanup();
            }
            ReportDetail = null;

            if (ReportTypeList != null)
            {
                ReportTypeList.Clear();
                ReportTypeList = null;
            }

            if (GroupList != null)
            {
                GroupList.Cleanup();
                GroupList = null;
            }

            if (ExportTypeList != null)
            {
                ExportTypeList.Clear();
                ExportTypeList = null;
            }

            _selectReportFileNameCommand = null;
            _addNewGroupCommand = null;
            _saveCommand = null;

            if (ParameterList != null)
            {
                ParameterList.Cleanup();
                ParameterList = null;
            }

            if (paramList != null)
            {
                paramList.Clear();
                paramList = null;
            }

            Location = null;

            _addParameterCommand = null;
            _editParameterCommand = null;


            _standardControlsList = null;
            _dataFetchImplementationsList = null;
            _dataFilterImplementationsList = null;
            _parameterTypeList = null;
            base.Cleanup();
        }


    }
}
