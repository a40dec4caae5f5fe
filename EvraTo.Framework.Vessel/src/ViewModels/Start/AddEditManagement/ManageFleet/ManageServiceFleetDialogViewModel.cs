/*
 * Runs a dialog that adds one service fleet to a vessel: it shows the fleet currently mapped, lets
 * the user pick a new fleet in a separate dialog, checks the new fleet's dates against the mapped
 * fleets and hands a copy of it back to the opener. RefreshAsync reads a VesselListParameter, then
 * loads management details, the vessel header and the technical office in parallel. The picked
 * fleet arrives through the messenger on a token built from this dialog's ID, and Save sends the
 * result on a token built from the opener's ID. Cleanup undoes the hooks this dialog put on the
 * current fleet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.AddEditManagement.ManageFleet
{
      public class ManageServiceFleetDialogViewModel : BaseNavigationViewModel
      {
            #region Private Members
            private string _vesselId;
            /// <summary>
            /// ID of the opening view; Save builds its messenger token from this so the result
            /// reaches the opener.
            /// </summary>
            private string _parentId;
            /// <summary>
            /// Key for the technical-office and management-detail lookups; when blank, both lookups
            /// are skipped and parameter values are used.
            /// </summary>
            private string _welnerenId;
            private string _technicalOfficeId;
            /// <summary>
            /// Passed on unchanged to the fleet-picking dialog in AddNewFleet.
            /// </summary>
            private List<string> _mappedFleetIds;
            /// <summary>
            /// Fleets already mapped to the vessel; Validate checks the new fleet's dates against
            /// these.
            /// </summary>
            private List<VesselManageFleetDetail> _mappedFleets;
            /// <summary>
            /// Service start and end dates, used as the bounds for the new fleet's From and To
            /// dates through SetServiceDates.
            /// </summary>
            private DateTime? _serviceStartDate;
            private DateTime? _serviceEndDate;
            /// <summary>
            /// These three management values are only used to build fallback management details
            /// when none are loaded.
            /// </summary>
            private string _managementType;
            private DateTime? _managementStartDate;
            private DateTime? _managementEndDate;
            /// <summary>
            /// True only when ExtractParameters switched IsToDateMandatory on for the current
            /// fleet, so Cleanup turns it off again only in that case.
            /// </summary>
            private bool _changedToDateValidation;
            private string _technicalOffice;
            private bool _isTechnicalOfficeExists;
            #endregion

            #region Public Members           
            public string TechnicalOffice
            {
                  get { return _technicalOffice; }
                  set { this.Set(() => TechnicalOffice,ref _technicalOffice,value); }
            }

            public bool IsTechnicalOfficeExists
            {
                  get { return _isTechnicalOfficeExists; }
                  set { this.Set(() => IsTechnicalOfficeExists, ref _isTechnicalOfficeExists, value); }
            }
            #endregion

            #region VesselManagementDetails
            private VesselManagementDetail _vesselManagementDetails;

            /// <summary>
            /// Sets and gets the VesselManagementDetails property.
            /// Changes to that property's value raise the PropertyChanged event. 
            /// </summary>
            public VesselManagementDetail VesselManagementDetails
            {
                  get
                  {
                        return _vesselManagementDetails;
                  }

                  set
                  {
                        Set(() => VesselManagementDetails, ref _vesselManagementDetails, value);
                  }
            }
            #endregion

            #region VesselHeaderDetail
            private VesselHeaderDetailViewModel _vesselHeaderDetail;

            /// <summary>
            /// Sets and gets the VesselHeaderDetail property.
            /// Changes to that property's value raise the PropertyChanged event. 
            /// </summary>
            public VesselHeaderDetailViewModel VesselHeaderDetail
            {
                  get
                  {
                        return _vesselHeaderDetail;
                  }

                  set
                  {
                        Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
                  }
            }
            #endregion

            #region CurrentFleet

            private VesselManageFleetDetailViewModel _currentFleet;

            /// <summary>
            /// Sets and gets the CurrentFleet property.
            /// Changes to that property's value raise the PropertyChanged event. 
            /// </summary>
            public VesselManageFleetDetailViewModel CurrentFleet
            {
                  get
                  {
                        return _currentFleet;
                  }

                  set
                  {
                        Set(() => CurrentFleet, ref _currentFleet, value);
                  }
            }
            #endregion

            #region NewFleet
            private VesselManageFleetDetailViewModel _newFleet;

            /// <summary>
            /// Sets and gets the NewFleet property.
            /// Changes to that property's value raise the PropertyChanged event. 
            /// </summary>
            public VesselManageFleetDetailViewModel NewFleet
            {
                  get
                  {
                        return _newFleet;
                  }

                  set
                  {
                        Set(() => NewFleet, ref _newFleet, value);
                  }
            }

            #endregion

            #region AddNewFleetCommand
            /// <summary>
            /// Gets the AddNewFleetCommand.
            /// </summary>
            private RelayCommand _addNewFleetCommand;

            public RelayCommand AddNewFleetCommand
            {
                  get
                  {
                        return _addNewFleetCommand
                            ?? (_addNewFleetCommand = new RelayCommand(AddNewFleet, CanAddNewFleet));
                  }
            }
            #endregion

            #region SaveCommand
            /// <summary>
            /// Gets the SaveCommand.
            /// </summary>
            private RelayCommand _saveCommand;

            public RelayCommand SaveCommand
            {
                  get
                  {
                        return _saveCommand
                            ?? (_saveCommand = new RelayCommand(Save, CanSave));
                  }
            }
            #endregion

            #region Constructors

            /// <summary>
            /// Default Constructors, use for DesignTime.
            /// </summary>
            public ManageServiceFleetDialogViewModel() : base("Manage Fleets", "Manage Fleets", (BaseIconViewModel)null)
            {
                  // Listens on "MapNewServiceFleet" plus this dialog's ID; AddNewFleet passes the
                  // same ID as ParentId, so the picked fleet comes back on this token. Cleanup
                  // unregisters the same token.
                  Messenger.Default.Register<VesselManageFleetDetail>(this, "MapNewServiceFleet" + ID, OnNewFleetMapped);
                  if (IsInDesignMode)
                  {                       
                  }
            }
            #endregion

            #region Methods

            #region Override
            public override async Task RefreshAsync(object parameter)
            {
                  // Parameters must be read first, because all three loaders depend on the IDs and
                  // dates stored here.
                  ExtractParameters(parameter);
                  // Cancels any earlier refresh before making a new token, so an old lookup cannot
                  // overwrite newer results.
                  ReleaseCurrentCancelationToken();
                  var token = CreateCurrentCancelationToken();
                  // The three loads run concurrently; only the management and technical-office
                  // lookups get the token, and the vessel header refresh is not cancelled.
                  await Task.WhenAll(GetManagementDetails(token),GetVesselDetail(),GetTechnicalOffice(token));               
            }

            public override bool Validate()
            {
                  // Each check below uses non-short-circuit &, so every sub-validation runs and
                  // shows its own errors even after an earlier one fails.
                  bool isValid = true;
                  if (_newFleet != null)
                  {
                        isValid = _newFleet.Validate() & isValid;
                  }

                  if (_currentFleet != null)
                  {
                        isValid = _currentFleet.Validate() & isValid;
                  }

                  string validationMsg = string.Empty;

                  // Date checks run only when a new fleet is picked and at least one fleet is
                  // already mapped; messages pile up into one alert.
                  if (_mappedFleets != null && _mappedFleets.Any() && _newFleet != null)
                  {
                        if (_newFleet.FromDate.HasValue)
                        {
                              // Start date inside a closed mapped range, both ends included.
                              // Example: mapped 1 Jan to 31 Mar, new start 15 Mar, which gives
                              // "Start date cannot be between 01 Jan ... and 31 Mar ...". The
                              // FirstOrDefault below uses the same predicate, so it always finds a
                              // fleet here.
                              if (_mappedFleets.Any(f => f.FromDate != null && f.ToDate != null && f.FromDate.Value <= _newFleet.FromDate && f.ToDate.Value >= _newFleet.FromDate))
                              {
                                    var fleet = _mappedFleets.FirstOrDefault(f => f.FromDate != null && f.ToDate != null && f.FromDate.Value <= _newFleet.FromDate && f.ToDate.Value >= _newFleet.FromDate);
                                    validationMsg += "Start date cannot be between " + fleet.FromDate.Value.ToString("dd MMM yyyy") + " and " +
                                                     fleet.ToDate.Value.ToString("dd MMM yyyy") + ". ";
                                    isValid = false;
                              }
                              else if (_mappedFleets.Any(f => f.FromDate != null && f.ToDate == null && f.FromDate.Value <= _newFleet.FromDate))
                              {
                                    var fleet = _mappedFleets.FirstOrDefault(f => f.FromDate != null && f.ToDate == null && f.FromDate.Value <= _newFleet.FromDate);
                                    validationMsg += "Start date cannot be greater than " + fleet.FromDate.Value.ToString("dd MMM yyyy") + ". ";
                                    isValid = false;
                              }
                        }

                        if (_newFleet.ToDate.HasValue)
                        {
                              // Same two checks as for the start date, applied to the new To date.
                              if (_mappedFleets.Any(f => f.FromDate != null && f.ToDate != null && f.FromDate.Value <= _newFleet.ToDate && f.ToDate.Value >= _newFleet.ToDate))
                              {
                                    var fleet = _mappedFleets.FirstOrDefault(f => f.FromDate != null && f.ToDate != null && f.FromDate.Value <= _newFleet.ToDate && f.ToDate.Value >= _newFleet.ToDate);
                                    validationMsg += "End date cannot be between " + fleet.FromDate.Value.ToString("dd MMM yyyy") + " and " +
                                                     fleet.ToDate.Value.ToString("dd MMM yyyy") + ". ";
                                    isValid = false;
                              }
                              else if (_mappedFleets.Any(f => f.FromDate != null && f.ToDate == null && f.FromDate.Value <= _newFleet.ToDate))
                              {
                                    var fleet = _mappedFleets.FirstOrDefault(f => f.FromDate != null && f.ToDate == null && f.FromDate.Value <= _newFleet.ToDate);
                                    validationMsg += "End date cannot be greater than " + fleet.FromDate.Value.ToString("dd MMM yyyy") + ". ";
                                    isValid = false;
                              }
                        }

                        // Catches a mapped fleet lying wholly inside the new range, where neither
                        // new date falls in it. Example: mapped 1 Feb to 28 Feb, new 1 Jan to 31
                        // Mar. Only the new fleet's dates are cut to .Date here.
                        if (_newFleet.FromDate.HasValue && _newFleet.ToDate.HasValue && _mappedFleets.Any(f => f.FromDate != null && f.ToDate != null && f.FromDate.Value >= _newFleet.FromDate.Value.Date && f.ToDate.Value <= _newFleet.ToDate.Value.Date))
                        {
                              var fleet = _mappedFleets.FirstOrDefault(f => f.FromDate != null && f.ToDate != null && f.FromDate.Value >= _newFleet.FromDate.Value.Date && f.ToDate.Value <= _newFleet.ToDate.Value.Date);
                              validationMsg += "Dates for new fleet is overlapping for the mapped fleet '" + fleet.FleetName + "'. ";
                              isValid = false;
                        }

                        // A new fleet with no end date runs indefinitely. Any mapped fleet, closed or
                        // open-ended, starting on or after its start is therefore an overlap.
                        if (_newFleet.FromDate.HasValue && !_newFleet.ToDate.HasValue && _mappedFleets.Any(f => f.FromDate != null && f.FromDate.Value >= _newFleet.FromDate.Value.Date))
                        {
                              var fleet = _mappedFleets.FirstOrDefault(f => f.FromDate != null && f.FromDate.Value >= _newFleet.FromDate.Value.Date);
                              validationMsg += "Dates for new fleet is overlapping for the mapped fleet '" + fleet.FleetName + "'. ";
                              isValid = false;
                        }
                  }

                  // The alert is shown at most once per call, with all collected messages.
                  if (!string.IsNullOrWhiteSpace(validationMsg))
                  {
                        VMService.DialogService.AlertOnUI(MessageType.Error, validationMsg);
                  }
                  // The base validation is always run too, and its result is combined with the
                  // checks above.
                  return base.Validate() & isValid;
            }

            public override void RaiseCommandChanges()
            {
                  // Only Save is raised here because CanAddNewFleet never changes.
                  _saveCommand?.RaiseCanExecuteChanged();
                  base.RaiseCommandChanges();
            }
            #endregion
          
            #region Internal API Call

            private async Task GetTechnicalOffice(CancellationToken token)
            {
                  AddIsBusy();
                  try
                  {
                        // Skipped when there is no key or an office name is already set, for
                        // example one taken from the parameter in ExtractParameters.
                        if (!string.IsNullOrWhiteSpace(_welnerenId) && string.IsNullOrWhiteSpace(_technicalOffice))
                        {
                              TechnicalOffice = await VMService.DataService.VesselServiceCoreAPI.GetTechnicalOfficeForManagement(_welnerenId, token);
                        }
                  }
                  catch (OperationCanceledException)
                  {
                  }
                  finally
                  {
                        RemoveIsBusy();
                  }
                  // Runs after cancellation as well, so the flag always follows whatever
                  // TechnicalOffice holds at that point.
                  IsTechnicalOfficeExists = !string.IsNullOrWhiteSpace(TechnicalOffice);
                  if (!IsTechnicalOfficeExists)
                  {
                        // Placeholder text shown in place of an office name;
                        // IsTechnicalOfficeExists stays false for it.
                        TechnicalOffice = "Office not mapped.";
                  }
            }

            private void OnNewFleetMapped(VesselManageFleetDetail newFleet)
            {
                  // A null message changes nothing except refreshing the commands.
                  if (newFleet != null)
                  {                     
                        if (_newFleet != null)
                        {
                              // The old pick is cleaned up and its field cleared, so the NewFleet
                              // setter below always sees a change from null and raises
                              // PropertyChanged.
                              _newFleet.Cleanup();
                              _newFleet = null;
                        }
                        NewFleet = new VesselManageFleetDetailViewModel(newFleet, NavigationContext)
                        {
                              StartDateValidationMessage = "From Date cannot be less than Service Start Date.",
                              EndDateValidationMessage = "To Date cannot be greater than Service End Date."
                        };
                        if (_newFleet != null)
                        {
                              // Gives the new fleet the service bounds that the two validation
                              // messages above refer to.
                              _newFleet.SetServiceDates(_serviceStartDate, _serviceEndDate);
                        }
                  }

                  // Enables Save, since CanSave depends on _newFleet.
                  RaiseCommandChanges();
            }

            /// <summary>
            /// This method pairs AddIsBusy with RemoveIsBusy, like the other two loaders.
            /// </summary>
            private async Task GetManagementDetails(CancellationToken token)
            {
                  AddIsBusy();
                  try
                  {
                        if (!string.IsNullOrWhiteSpace(_welnerenId))
                        {
                              // The result can be null; the fallback below handles that case.
                              VesselManagementDetails = await VMService.DataService.VesselServiceCoreAPI.GetVesselManagementDetailById(_welnerenId, token);
                        }
                  }
                  catch (OperationCanceledException)
                  {
                  }
                  finally
                  {
                        RemoveIsBusy();
                  }

                  // Reached when there is no key, the lookup returned null or it was cancelled;
                  // the details are then built from the parameter values.
                  if (_vesselManagementDetails == null)
                  {
                        VesselManagementDetails = new VesselManagementDetail()
                        {
                              VesselManagementType = _managementType,
                              VesselManagemetStartDate = _managementStartDate,
                              VesselManagemetEndDate = _managementEndDate
                        };
                  }
            }

            private async Task GetVesselDetail()
            {
                  // The header view model is created once and reused on later refreshes.
                  if (VesselHeaderDetail == null)
                  {
                        VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, this.ID);
                  }

                  AddIsBusy();
                  if (_vesselHeaderDetail != null)
                  {
                        // VesselId must be set before RefreshDetail, which loads the header for
                        // that vessel.
                        VesselHeaderDetail.VesselId = _vesselId;
                        await VesselHeaderDetail.RefreshDetail();
                  }
                  RemoveIsBusy();
            }
            #endregion

            #region Private Methods
            private void ExtractParameters(object parameter)
            {
                  // Any other parameter type leaves all state as it was.
                  if ((parameter as VesselListParameter) != null)
                  {
                        var param = parameter as VesselListParameter;

                        if (param != null)
                        {
                              _vesselId = param.VesselId;
                              _parentId = param.ParentId;
                              _welnerenId = param.WelnerenId;
                              _technicalOfficeId = param.TechnicalOfficeId;
                              _mappedFleetIds = param.MappedFleetIds;
                              _managementStartDate = param.ManagementStartDate;
                              _managementEndDate = param.ManagementEndDate;
                              _managementType = param.ManagementType;
                              _serviceStartDate = param.StartDate;
                              _serviceEndDate = param.EndDate;
                              
                              // The current fleet belongs to the caller; this dialog only changes
                              // its To-date rule and callback, and Cleanup reverts both.
                              if (param.CurrentMappedFleet != null && param.CurrentMappedFleet is VesselManageFleetDetailViewModel)
                              {
                                    CurrentFleet = param.CurrentMappedFleet as VesselManageFleetDetailViewModel;
                                    if (_currentFleet != null)
                                    {
                                          // A To date is required on the current fleet while a new
                                          // fleet follows it. The flag records that this dialog
                                          // made the change, so it is not undone if the fleet was
                                          // already mandatory.
                                          if (!_currentFleet.IsToDateMandatory)
                                          {
                                                _currentFleet.IsToDateMandatory = true;
                                                _changedToDateValidation = true;
                                          }                                          
                                          // Links the current fleet's end to the new fleet's
                                          // start, through OnCurrentFleetToDateChanged.
                                          _currentFleet.OnFleetToDateChanged = OnCurrentFleetToDateChanged;
                                    }
                              }

                              if (param.MappedFleets != null && param.MappedFleets is List<VesselManageFleetDetail>)
                              {
                                    _mappedFleets = param.MappedFleets as List<VesselManageFleetDetail>;
                              }

                              // With no key the office cannot be looked up, so the parameter's
                              // office name is used; GetTechnicalOffice then leaves it alone.
                              if (string.IsNullOrWhiteSpace(_welnerenId))
                              {
                                    IsTechnicalOfficeExists = !string.IsNullOrWhiteSpace(param.TechnicalOffice);
                                    if (IsTechnicalOfficeExists)
                                    {

                                          TechnicalOffice = param.TechnicalOffice;
                                    }
                              }
                        }
                  }
            }

            /// <summary>
            /// Keeps the new fleet starting the day after the current fleet ends. Example: current
            /// To date 10 Mar gives new From date 11 Mar.
            /// </summary>
            private void OnCurrentFleetToDateChanged(DateTime? currentToDate)
            {
                  // A cleared To date or a missing new fleet leaves the new From date as it is.
                  if (currentToDate != null && _newFleet != null)
                  {
                        _newFleet.FromDate = currentToDate.Value.AddDays(1);
                  }
            }

            private bool CanAddNewFleet()
            {
                  return true;
            }

            private void AddNewFleet()
            {
                  // Opens the fleet-picking dialog with ParentId set to this dialog's ID, which
                  // matches the token registered in the constructor.
                  VMService.ModuleNavigationService.Vessel.NavigateToMapNewServiceFleetDialog(NavigationContext, new VesselListParameter()
                  {
                        ParentId = ID,
                        VesselId = _vesselId,
                        WelnerenId = _welnerenId,
                        TechnicalOfficeId = _technicalOfficeId,
                        MappedFleetIds = _mappedFleetIds
                  });
            }

            private bool CanSave()
            {
                  // Save stays disabled until a fleet arrives through OnNewFleetMapped.
                  return _newFleet != null;
            }

            private void Save()
            {
                  // Validate runs first and shows any date errors; nothing is sent and the dialog
                  // stays open when it fails.
                  if (Validate() && _newFleet != null)
                  {
                        // A copy is sent, so the receiver does not hold the same instance as
                        // _newFleet, which Cleanup cleans up.
                        Messenger.Default.Send(CopyFleet(_newFleet.Entity), "MapNewServiceFleet" + _parentId);
                        CloseAfterSave();
                  }
            }

            /// <summary>
            /// Copies the listed fields into a new object; a null source gives null.
            /// </summary>
            private VesselManageFleetDetail CopyFleet(VesselManageFleetDetail source)
            {
                  if (source == null)
                        return null;

                  return new VesselManageFleetDetail()
                  {
                      CoyId = source.CoyId,
                      FleetName = source.FleetName,
                      FleetOffice = source.FleetOffice,
                      FltDeleted = source.FltDeleted,
                      FltId = source.FltId,
                      FlvId = source.FlvId,
                      FromDate = source.FromDate,
                      ToDate = source.ToDate,
                      VesId = source.VesId,
                      WelnerenId = source.WelnerenId
                  };
            }
            #endregion
            public override void Cleanup()
            {
                  // Must use the same token as the constructor, or the dialog would go on
                  // receiving fleet messages after closing.
                  Messenger.Default.Unregister<VesselManageFleetDetail>(this, "MapNewServiceFleet" + ID, OnNewFleetMapped);
                  if (_vesselManagementDetails != null)
                  {
                        _vesselManagementDetails = null;
                  }
                  if (_vesselHeaderDetail != null)
                  {
                        _vesselHeaderDetail.Cleanup();
                        _vesselHeaderDetail = null;
                  }
                  if (_mappedFleets != null)
                  {
                        _mappedFleets.Clear();
                        _mappedFleets = null;
                  }
                  if (_mappedFleetIds != null)
                  {
                        _mappedFleetIds.Clear();
                        _mappedFleetIds = null;
                  }

                  // The new fleet view model was created here, so it is cleaned up; the current
                  // fleet came from the parameter and is only detached below.
                  if (_newFleet != null)
                  {
                        _newFleet.Cleanup();
                        _newFleet = null;
                  }
                  if (_currentFleet != null)
                  {
                        if (_changedToDateValidation)
                        {
                              // Restores the To-date rule only if ExtractParameters changed it.
                              _currentFleet.IsToDateMandatory = false;
                        }                     
                        // Detaches the callback so later edits to the current fleet no longer
                        // reach this dialog.
                        _currentFleet.OnFleetToDateChanged = null;
                  }
                  _saveCommand = null;
                  _addNewFleetCommand = null;
                  base.Cleanup();
            }

            #endregion
      }
}
