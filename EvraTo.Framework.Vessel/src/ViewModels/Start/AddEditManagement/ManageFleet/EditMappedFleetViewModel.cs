/*
 * Drives an edit dialog for one fleet mapping of a vessel. RefreshAsync reads a
 * VesselListParameter into private fields, builds NewFleet as an editable copy of the current
 * mapping (or a blank one) limited by the service dates, hooks its property changes to the Save
 * command, and loads the vessel header. Save runs Validate, which checks the edited dates against
 * the other mapped fleets and shows one combined warning. It then broadcasts NewFleet through the
 * MVVM Light messenger on a token keyed by the parent id and closes. Cleanup detaches the handler
 * and drops the fleet, list and command.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start;

namespace EvraTo.Framework.Vessel.ViewModels.Start.AddEditManagement.ManageFleet
{
    public class EditMappedFleetViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Appended to the messenger token in Save, so only a listener registered for the same
        /// parent receives the edited fleet.
        /// </summary>
        private string _parentId;
        private string _vesselId;
        /// <summary>
        /// Key for the technical office and management detail lookups; both skip the service call
        /// when it is blank.
        /// </summary>
        private string _welnerenId;
        private VesselManageFleetDetail _currentFleet;
        /// <summary>
        /// Fleets already mapped to the vessel, held as the parameter's own list; Validate compares
        /// NewFleet's dates against them and Cleanup clears it.
        /// </summary>
        private List<VesselManageFleetDetail> _mappedFleets;
        /// <summary>
        /// Service window passed to NewFleet.SetServiceDates; either end may be null.
        /// </summary>
        private DateTime? _serviceStartDate;
        private DateTime? _serviceEndDate;

        #region PUBLIC PROPERTIES

        private VesselManageFleetDetailViewModel _newFleet;
       
        public VesselManageFleetDetailViewModel NewFleet
        {
            get { return _newFleet; }
            set
            {
                // Set raises PropertyChanged only when the reference changes; it does not attach
                // OnPropertyChanged, which SubscribeMethods does separately.
                Set(() => NewFleet, ref _newFleet, value);
            }
        }

        private VesselManagementDetail _vesselManagementDetails;

        public VesselManagementDetail VesselManagementDetails
        {
            get { return _vesselManagementDetails; }
            set
            {
                Set(() => VesselManagementDetails, ref _vesselManagementDetails, value);
            }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        #endregion

        public EditMappedFleetViewModel() : base("Edit Fleet", "Edit Fleet")
        {
            #region DESIGNMODE

            // In the designer no services or parameters exist, so construction stops here.
            if (IsInDesignMode)
            {
                return;
            }
            #endregion
        }

        private string _technicalOffice;

        public string TechnicalOffice
        {
            get { return _technicalOffice; }
            set
            {
                Set(() => TechnicalOffice, ref _technicalOffice, value);
            }
        }

        private bool _isTechnicalOfficeExists;

        public bool IsTechnicalOfficeExists
        {
            get { return _isTechnicalOfficeExists; }
            set
            {
                Set(() => IsTechnicalOfficeExists, ref _isTechnicalOfficeExists, value);
            }
        }

        #region COMMANDS
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily; CanSave is re-queried whenever RaiseCommandChanges runs, and
                // Cleanup nulls the field so a later read builds a fresh command.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion

        #region LIFECYCLE
        public async override Task RefreshAsync(object parameter)
        {

            // Order matters: parameters must be read before InitialiseNewFleet uses the current
            // fleet and service dates, and NewFleet must exist before SubscribeMethods hooks its
            // events.
            ExtractParameters(parameter);
            InitialiseNewFleet();
            SubscribeMethods();

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            await Task.WhenAll(
                GetVesselDetail()
            );

        }

        public override bool Validate()
        {
            bool result = true;

            if (_newFleet != null)
            {
                // The fleet's own checks run first; result stays false if they fail even when no
                // overlap is found.
                result = _newFleet.Validate() && result;
            }
            string message = string.Empty;
            // Overlap rules apply only when there are mapped fleets; with a null or empty list
            // only the fleet's own and base validation count.
            if (_mappedFleets != null && _mappedFleets.Any() && _newFleet != null)
            {
                if (_newFleet.FromDate != null)
                {
                    // Start date falls inside a closed mapped range, both ends inclusive. Example:
                    // mapped 01 Jan–31 Mar with new From 15 Feb or 31 Mar fails, and the message
                    // names the first such fleet's dates.
                    if (_mappedFleets.Any(f => f.FromDate != null && f.ToDate != null && f.FromDate.Value <= _newFleet.FromDate && f.ToDate.Value >= _newFleet.FromDate))
                    {
                        var existingFleet = _mappedFleets.FirstOrDefault(f => f.FromDate != null && f.ToDate != null && f.FromDate.Value <= _newFleet.FromDate && f.ToDate.Value >= _newFleet.FromDate);
                        message += "Start date cannot be between " + existingFleet.FromDate.Value.ToString("dd MMM yyyy") + " and " + (existingFleet.ToDate.Value.ToString("dd MMM yyyy")) + ". ";
                        result = false;
                    }
                    else if (_mappedFleets.Any(f => f.FromDate != null && f.ToDate == null && f.FromDate.Value <= _newFleet.FromDate))
                    {
                        // Reached only when no closed range holds the start: an open-ended mapped
                        // fleet covers every date from its From onward, so a start on or after
                        // that date fails.
                        var existingFleet = _mappedFleets.FirstOrDefault(f => f.FromDate != null && f.ToDate == null && f.FromDate.Value <= _newFleet.FromDate);
                        message += "Start date cannot be greater than " + (existingFleet.FromDate.Value.ToString("dd MMM yyyy")) + ". ";
                        result = false;
                    }
                }

                // Same two checks for the end date, appended to the same message so start and end
                // problems are reported in one alert.
                if (_newFleet.ToDate != null)
                {
                    if (_mappedFleets.Any(f => f.FromDate != null && f.ToDate != null && f.FromDate.Value <= _newFleet.ToDate && f.ToDate.Value >= _newFleet.ToDate))
                    {
                        var existingFleet = _mappedFleets.FirstOrDefault(f => f.FromDate != null && f.ToDate != null && f.FromDate.Value <= _newFleet.ToDate && f.ToDate.Value >= _newFleet.ToDate);
                        message += "End date cannot be between " + existingFleet.FromDate.Value.ToString("dd MMM yyyy") + " and " + (existingFleet.ToDate.Value.ToString("dd MMM yyyy")) + ". ";
                        result = false;
                    }
                    else if (_mappedFleets.Any(f => f.FromDate != null && f.ToDate == null && f.FromDate.Value <= _newFleet.ToDate))
                    {
                        var existingFleet = _mappedFleets.FirstOrDefault(f => f.FromDate != null && f.ToDate == null && f.FromDate.Value <= _newFleet.ToDate);
                        message += "End date cannot be greater than " + (existingFleet.FromDate.Value.ToString("dd MMM yyyy")) + ". ";
                        result = false;
                    }
                }

                // Catches a mapped fleet lying wholly inside the new range, which the endpoint
                // checks miss. Example: mapped 01 Feb–28 Feb, new 01 Jan–31 Mar; neither end falls
                // in February, but this matches. Here the new dates are cut to .Date, while the
                // endpoint checks compare full values.
                if (_newFleet.FromDate != null &&
                    _newFleet.ToDate != null &&
                    _mappedFleets.Any(f => f.FromDate != null && f.ToDate != null && (f.FromDate) >= _newFleet.FromDate.Value.Date &&
                                            (f.ToDate) <= _newFleet.ToDate.Value.Date))
                {
                    var existingFleet = _mappedFleets.FirstOrDefault(f => f.FromDate != null && f.ToDate != null && (f.FromDate) >= _newFleet.FromDate.Value.Date &&
                        (f.ToDate) <= _newFleet.ToDate.Value.Date);
                    message += "Dates for new fleet is overlapping for the mapped fleet '" + existingFleet.FleetName + "'. ";
                    result = false;
                }
                else if (_newFleet.FromDate != null &&
                    _newFleet.ToDate == null &&
                    _mappedFleets.Any(f => f.FromDate != null && (f.FromDate) >= _newFleet.FromDate.Value.Date))
                {
                    // With an open-ended new range, any mapped fleet starting on or after the new
                    // From lies inside it.
                    var existingFleet = _mappedFleets.FirstOrDefault(f => f.FromDate != null && (f.FromDate) >= _newFleet.FromDate.Value.Date);
                    message += "Dates for new fleet is overlapping for the mapped fleet '" + existingFleet.FleetName + "'. ";
                    result = false;
                }
            }

            // All failed rules share one warning rather than one alert each.
            if (!String.IsNullOrWhiteSpace(message))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, message);
            }
            // base.Validate() is evaluated first and always runs; success needs it and every rule
            // above.
            return base.Validate() && result;
        }

        public override void RaiseCommandChanges()
        {
            // Null until SaveCommand is first read, so there is nothing to refresh before that.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #endregion

        #region METHODS

        private void InitialiseNewFleet()
        {
            if (_currentFleet != null)
            {
                // Edits go to a new VesselManageFleetDetail built from the current mapping's
                // fields, so the object from the parameter is not the one handed to the view
                // model.
                var currentMappedFleet = new VesselManageFleetDetail()
                {
                    FromDate = _currentFleet.FromDate,
                    ToDate = _currentFleet.ToDate,
                    FlvId = _currentFleet.FlvId,
                    FltId = _currentFleet.FltId,
                    FleetName = _currentFleet.FleetName,
                    FleetOffice = _currentFleet.FleetOffice
                };

                var newFleet = new VesselManageFleetDetailViewModel(currentMappedFleet, NavigationContext);
                newFleet.StartDateValidationMessage = "From Date cannot be less than Service Start Date.";
                newFleet.EndDateValidationMessage = "To Date cannot be greater than Service End Date.";
                NewFleet = newFleet;
            }
            else
            {
                // With no current mapping a blank fleet is created, carrying the same validation
                // messages.
                NewFleet = new VesselManageFleetDetailViewModel(NavigationContext)
                {
                    StartDateValidationMessage = "From Date cannot be less than Service Start Date.",
                    EndDateValidationMessage = "To Date cannot be greater than Service End Date."
                };
            }
            if (_newFleet != null)
            {
                // Both branches receive the service window read from the parameter.
                _newFleet.SetServiceDates(_serviceStartDate, _serviceEndDate);
            }
        }

        /// <summary>
        /// Subscribes this instance.
        /// </summary>
        private void SubscribeMethods()
        {
            if (_newFleet != null)
            {
                // Any property change on the fleet re-queries CanSave, so Save enables as soon as
                // the fleet becomes dirty.
                _newFleet.PropertyChanged += OnPropertyChanged;
            }
        }

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private async Task GetTechnicalOffice(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Skips the call when there is no id or an office value is already held.
                if (!string.IsNullOrWhiteSpace(_welnerenId) && string.IsNullOrWhiteSpace(_technicalOffice))
                {
                    TechnicalOffice = await VMService.DataService.VesselServiceCoreAPI.GetTechnicalOfficeForManagement(_welnerenId, token);
                }
            }
            catch (OperationCanceledException)
            {
                //Do nothing. This exception is just for cancellation.
            }
            finally
            {
                RemoveIsBusy();
            }
            // The flag is set from the fetched value before the placeholder text is written, so it
            // is false when nothing came back or the call was cancelled with no office held.
            IsTechnicalOfficeExists = !string.IsNullOrWhiteSpace(TechnicalOffice);
            if (IsTechnicalOfficeExists) { } else TechnicalOffice = "Office not mapped.";
        }

        /// <summary>
        /// Loads VesselManagementDetails for the id; a cancelled request leaves the previous value
        /// in place.
        /// </summary>
        private async Task GetManagementDetails(CancellationToken token)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(_welnerenId))
                {
                    VesselManagementDetails = await VMService.DataService.VesselServiceCoreAPI.GetVesselManagementDetailById(_welnerenId, token);
                }
            }
            catch (OperationCanceledException)
            {
                //Do nothing. This exception is just for cancellation.
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Gets the vessel detail.
        /// </summary>
        private async Task GetVesselDetail()
        {
            // The header view model is made once and reused on later refreshes.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            AddIsBusy();
            if (_vesselHeaderDetail != null)
            {
                // VesselId is assigned before RefreshDetail is awaited, so each refresh uses the
                // id from the latest parameter.
                VesselHeaderDetail.VesselId = _vesselId;
                await VesselHeaderDetail.RefreshDetail();
            }
            RemoveIsBusy();
        }

        private void ExtractParameters(object parameter)
        {
            // Any other parameter type leaves every field as it was.
            if (parameter is VesselListParameter)
            {
                var paramter = (parameter as VesselListParameter);
                if (paramter != null)
                {
                    _vesselId = paramter.VesselId;
                    _parentId = paramter.ParentId;
                    _welnerenId = paramter.WelnerenId;
                    _serviceStartDate = paramter.StartDate;
                    _serviceEndDate = paramter.EndDate;
                    // Fleet data is taken only when it has the expected concrete type; otherwise
                    // the field keeps its earlier value, null on first use.
                    if (paramter.CurrentMappedFleet != null && paramter.CurrentMappedFleet is VesselManageFleetDetail)
                    {
                        _currentFleet = paramter.CurrentMappedFleet as VesselManageFleetDetail;
                    }
                    if (paramter.MappedFleets != null && paramter.MappedFleets is List<VesselManageFleetDetail>)
                    {
                        _mappedFleets = paramter.MappedFleets as List<VesselManageFleetDetail>;
                    }
                }
            }
        }

        private bool CanSave()
        {
            // Enabled only once the edited fleet reports IsDirty.
            return _newFleet != null && _newFleet.IsDirty;
        }

        /// <summary>
        /// Sends this instance.
        /// </summary>
        private void Save()
        {
            // When validation fails nothing is sent and the dialog stays open, showing any overlap
            // warning from Validate.
            if (Validate())
            {
                // The token joins a fixed prefix with _parentId, so only a recipient registered
                // with that same combined token receives the fleet.
                Messenger.Default.Send(_newFleet, "MapNewServiceFleet" + _parentId);
                CloseAfterSave();
            }
        }

        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            if (_mappedFleets != null)
            {
                // _mappedFleets is the same list object the parameter carried, so clearing it also
                // empties it for any other holder of that list.
                _mappedFleets.Clear();
                _mappedFleets = null;
            }

            if (_newFleet != null)
            {
                _newFleet.Cleanup();
                // Detaches the handler SubscribeMethods added before the reference is dropped.
                _newFleet.PropertyChanged -= OnPropertyChanged;
                _newFleet = null;
            }
            _saveCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
