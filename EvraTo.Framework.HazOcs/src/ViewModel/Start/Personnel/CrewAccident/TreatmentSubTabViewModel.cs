/*
 * Shows and edits the treatment details of a crew accident as one tab of a hazardous-occurrence
 * preview. Each Refresh tears down the current detail model and both port lookups, drops back to
 * read-only mode, and then loads the detail by the preview's identifier in the background. When no
 * detail comes back it builds an empty detail model, and only after that does it create the two
 * port lookups seeded from it. Picking a port in either lookup writes that port's identifier, name
 * and country code into the detail model. Property changes on the detail model re-evaluate the
 * three commands, and its SaveExecuted event triggers another Refresh, so each save reloads from
 * the service.
 */
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Personnel.CrewAccident
{
	public class TreatmentSubTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
	{
        /// <summary>
        /// Set only by the constructor; CanEditReport needs it to be true as well as read-only
        /// mode.
        /// </summary>
        private bool _isVesselInManagement;
		private bool _hasPermissions;
		private bool _isReadOnlyMode;
		private CrewTreatmentDetailViewModel _crewAccidentTreatment;
		private PortLookupControlViewModel _offsignedPortLookup;
		private PortLookupControlViewModel _treatedPortLookup;

		private RelayCommand _saveCommand;
		private RelayCommand _cancelCommand;
		private RelayCommand _editReportCommand;

        /// <summary>
        /// Starts as the permission read from the security key in the constructor. SetPermissions
        /// can only turn it from true to false, because nothing else reads the key again.
        /// </summary>
        public bool HasPermissions
        {
            get { return _hasPermissions; }
            set
            {
                Set(() => this.HasPermissions, ref _hasPermissions, value);
            }
        }

		/// <summary>
		/// Set to true on every Refresh; EditReport flips it when permitted, and CanEditReport
		/// allows editing only while it is true.
		/// </summary>
		public bool IsReadOnlyMode
		{
			get { return _isReadOnlyMode; }
			set
			{
				Set(() => this.IsReadOnlyMode, ref _isReadOnlyMode, value);
			}
		}

		public CrewTreatmentDetailViewModel CrewAccidentTreatment
		{
			get { return _crewAccidentTreatment; }
			set
			{
				Set(() => this.CrewAccidentTreatment, ref _crewAccidentTreatment, value);
			}
		}

		public PortLookupControlViewModel OffsignedPortLookup
		{
			get { return _offsignedPortLookup; }
			set
			{
				Set(() => this.OffsignedPortLookup, ref _offsignedPortLookup, value);
			}
		}

		public PortLookupControlViewModel TreatedPortLookup
		{
			get { return _treatedPortLookup; }
			set
			{
				Set(() => this.TreatedPortLookup, ref _treatedPortLookup, value);
			}
		}

		/// <summary>
		/// Created on first get; RaiseCommandChanges skips commands that have not been created yet.
		/// </summary>
		public RelayCommand SaveCommand
		{
			get
			{
				return this._saveCommand ?? (this._saveCommand = new RelayCommand(this.Save, this.CanSave));
			}
		}

		public RelayCommand CancelCommand
		{
			get
			{
				return this._cancelCommand ?? (this._cancelCommand = new RelayCommand(this.Cancel, this.CanCancel));
			}
		}

		public RelayCommand EditReportCommand
		{
			get
			{
				return this._editReportCommand ?? (this._editReportCommand = new RelayCommand(this.EditReport, this.CanEditReport));
			}
		}

		public TreatmentSubTabViewModel(INavigationContext navigationContext, bool isVesselInManagement)
			: base(navigationContext, "TREATMENT", false)
		{
            // The security key is read only once, here; SetPermissions later narrows this starting
            // value.
            HasPermissions = VMService.ModuleService.GetSecurityKey("HazOcs",
                                                                     "B951F3F3-A013-412B-A685-9A44529C69A4")
                                         .Permission;
            _isVesselInManagement = isVesselInManagement;
		}

		/// <summary>
		/// Design-time constructor; the design-mode branch adds nothing, so the vessel and
		/// permission flags keep their default of false.
		/// </summary>
		public TreatmentSubTabViewModel()
			: base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "TREATMENT", false)
		{
			if (IsInDesignMode)
			{

			}
		}

		public override void Refresh(HazOccPreviewResponseViewModel parameter)
		{
			// Cleanup comes first so the old detail model's handlers are detached before a new
			// model is loaded in its place.
			CleanupCrewAccidentTreatment();
			CleanupLookups();

			IsReadOnlyMode = true;
			RaiseCommandChanges();
            SetPermissions();

			// The task is not awaited, so Refresh returns before the detail and lookups exist.
			// Until then they are null, and Save and Cancel report that they cannot run.
			var treatmentTask = GetData();
		}

		public override bool Validate()
		{
			var isValid = true;
			if (_crewAccidentTreatment != null)
			{
				isValid = _crewAccidentTreatment.Validate();
			}

			// The non-short-circuit & runs both the base validation and the detail model's
			// validation; with no detail model only the base result counts.
			return base.Validate() & isValid;
		}

        private void SetPermissions()
        {
            // With no parameter or incident data the flag is left as it is. Example: permission
            // true and incident closed gives false.
            if (Parameter != null && Parameter.IncidentCommon != null)
            {
                HasPermissions = !Parameter.IncidentCommon.IsClosed && HasPermissions;
            }
        }


		private async Task GetData()
		{
			// The lookups are built after the detail has loaded because they are seeded with its
			// stored port values.
			await GetTreatmentDetails();
			InitialiseLookups();
		}

		private async Task GetTreatmentDetails()
		{
			AddIsBusy();

			CrewTreatmentDetail treatmentDetail = null;

			// Replaces the token held from an earlier request with a new one for this load.
			ReleaseCurrentCancelationToken();
			var token = CreateCurrentCancelationToken();

			try
			{
				// Without an identifier no service call is made, and the method falls through to
				// an empty detail model.
				if (Parameter != null && !string.IsNullOrWhiteSpace(Parameter.Identifier))
				{
					treatmentDetail = await this.VMService.DataService.VesselHazoccService.GetCrewTreatmentDetail(Parameter.Identifier, token);
				}
			}
			catch (System.OperationCanceledException ex)
			{

			}
			finally
			{
				RemoveIsBusy();
			}

			// A cancelled load also leaves treatmentDetail null, so it too ends in a new empty
			// detail model.
			if (treatmentDetail != null)
			{
				CrewAccidentTreatment = new CrewTreatmentDetailViewModel(treatmentDetail, NavigationContext);
			}
			else
			{
				CrewAccidentTreatment = new CrewTreatmentDetailViewModel(NavigationContext);
			}

			// These subscriptions are undone in CleanupCrewAccidentTreatment, which Refresh and
			// Cleanup call before the model is replaced.
			this.CrewAccidentTreatment.PropertyChanged += CrewAccidentTreatment_PropertyChanged;
			this.CrewAccidentTreatment.SaveExecuted += CrewAccidentTreatment_SaveExecuted;

		}

		private void InitialiseLookups()
		{
			InitialiseOffsignedPortLookup();
			InitialiseTreatedPortLookup();
		}

		private void InitialiseTreatedPortLookup()
		{
			PortLookupWrapper treatmentPort = null;

			// With no detail model or a blank treatment port id, the lookup starts with no port.
			// Otherwise the stored name and country code are copied as they are.
			if (_crewAccidentTreatment != null && !string.IsNullOrWhiteSpace(_crewAccidentTreatment.TreatmentPortId))
			{
				treatmentPort = new PortLookupWrapper(new PortDetail()
				{
					PortIdentifier = _crewAccidentTreatment.TreatmentPortId,
					PortName = _crewAccidentTreatment.TreatmentPortName,
					CountryCode = _crewAccidentTreatment.TreatmentCountryCode
				});
			}

			// The vessel id passed is null when there is no parameter; the callback keeps the
			// detail model in step with the selection.
			TreatedPortLookup = new PortLookupControlViewModel(NavigationContext, treatmentPort, Parameter != null ? Parameter.VesselId : null, TreatedPortSelectedItemChanged);
		}

		private void TreatedPortSelectedItemChanged(PortLookupWrapper selectedPort)
		{
			// A null selection, or one with no entity, leaves the detail's port fields unchanged,
			// but command state is still re-raised.
			if (selectedPort != null && selectedPort.Entity != null && _crewAccidentTreatment != null)
			{
				_crewAccidentTreatment.TreatmentPortId = selectedPort.Entity.PortIdentifier;
				_crewAccidentTreatment.TreatmentPortName = selectedPort.Entity.PortName;
				_crewAccidentTreatment.TreatmentCountryCode = selectedPort.Entity.CountryCode;
			}

			RaiseCommandChanges();
		}

		private void InitialiseOffsignedPortLookup()
		{
			PortLookupWrapper offsignedPort = null;

			// Same pattern as the treated-port lookup, using the off-signed port fields.
			if (_crewAccidentTreatment != null && !string.IsNullOrWhiteSpace(_crewAccidentTreatment.OffSignedPortId))
			{
				offsignedPort = new PortLookupWrapper(new PortDetail()
				{
					PortIdentifier = _crewAccidentTreatment.OffSignedPortId,
					PortName = _crewAccidentTreatment.OffSignedPortName,
					CountryCode = _crewAccidentTreatment.OffSignedCountryCode
				});
			}

			OffsignedPortLookup = new PortLookupControlViewModel(NavigationContext, offsignedPort, Parameter != null ? Parameter.VesselId : null, OffsignedPortSelectedItemChanged);
		}

		private void OffsignedPortSelectedItemChanged(PortLookupWrapper selectedPort)
		{

			if (selectedPort != null && selectedPort.Entity != null && _crewAccidentTreatment != null)
			{
				_crewAccidentTreatment.OffSignedPortId = selectedPort.Entity.PortIdentifier;
				_crewAccidentTreatment.OffSignedPortName = selectedPort.Entity.PortName;
				_crewAccidentTreatment.OffSignedCountryCode = selectedPort.Entity.CountryCode;
			}

			RaiseCommandChanges();
		}

		#region MAIN_VIEWMODEL_EVENT_HANDLERS

		private void CrewAccidentTreatment_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			RaiseCommandChanges();
		}

		private void CrewAccidentTreatment_SaveExecuted(object sender, Common.Events.EventArgs<bool> e)
		{
			// Refreshes whatever the event's boolean says, which reloads the record and returns to
			// read-only mode.
			Refresh(Parameter);
		}
		#endregion

		#region REPORT_SAVE_COMMAND_IMPLEMENTATION

		private bool CanSave()
		{
			// Save and Cancel both need a loaded detail model with unsaved changes.
			return CrewAccidentTreatment != null && CrewAccidentTreatment.IsDirty;
		}

		private void Save()
		{
			// A validation failure stops the save; the save itself runs without being awaited.
			if (Validate())
			{
				var task = SaveAsync();
			}
		}

		private async Task SaveAsync()
		{
			AddIsBusy();

			try
			{
				// A cancelled save is swallowed, and the finally block balances AddIsBusy even
				// when the save throws.
				await CrewAccidentTreatment.Save();
			}
			catch (System.OperationCanceledException ex)
			{

			}
			finally
			{
				RemoveIsBusy();
			}
		}

		#endregion

		#region REPORT_CANCEL_COMMAND_IMPLEMENTATION

		private bool CanCancel()
		{
			return CrewAccidentTreatment != null && CrewAccidentTreatment.IsDirty;
		}

		private void Cancel()
		{
			// Discards edits by reloading from the service through Refresh, which also resets
			// read-only mode.
			Refresh(Parameter);
		}

		#endregion

		#region REPORT_EDIT_COMMAND_IMPLEMENTATION

		private void EditReport()
		{
            // Without permission the mode stays unchanged, though command state is still
            // re-raised.
            if (_hasPermissions)
            {
                IsReadOnlyMode = !IsReadOnlyMode;
            }
			RaiseCommandChanges();
		}

		private bool CanEditReport()
		{
			// Editing can only be entered from read-only mode. Leaving edit mode happens through
			// Refresh, after a save or a cancel.
			return _isVesselInManagement && IsReadOnlyMode;
		}

		#endregion

		private void RaiseCommandChanges()
		{
			if (_saveCommand != null)
			{
				_saveCommand.RaiseCanExecuteChanged();
			}

			if (_cancelCommand != null)
			{
				_cancelCommand.RaiseCanExecuteChanged();
			}

			if (_editReportCommand != null)
			{
				_editReportCommand.RaiseCanExecuteChanged();
			}
		}


		/// <summary>
		/// Tears down the lookups and the detail model and clears the command fields before the
		/// base cleanup; a later get on a command property creates a new command.
		/// </summary>
		public override void Cleanup()
		{
			CleanupLookups();
			CleanupCrewAccidentTreatment();

			this._saveCommand = null;
			this._cancelCommand = null;
			this._editReportCommand = null;

			base.Cleanup();
		}

		private void CleanupLookups()
		{
			if (_offsignedPortLookup != null)
			{
				_offsignedPortLookup.Cleanup();
				_offsignedPortLookup = null;
			}

			if (_treatedPortLookup != null)
			{
				_treatedPortLookup.Cleanup();
				_treatedPortLookup = null;
			}

		}

		private void CleanupCrewAccidentTreatment()
		{
			// Handlers are detached before the model is cleaned up and dropped, so none of its
			// later events reach this tab.
			if (_crewAccidentTreatment != null)
			{
				_crewAccidentTreatment.PropertyChanged -= CrewAccidentTreatment_PropertyChanged;
				_crewAccidentTreatment.SaveExecuted -= CrewAccidentTreatment_SaveExecuted;
				_crewAccidentTreatment.Cleanup();
				_crewAccidentTreatment = null;
			}
		}
	}
}
