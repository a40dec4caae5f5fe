/*
 * Shows and edits a third party's personal details for a hazardous-occurrence report as a tab.
 * Initialise loads a nationality list in the background. Each Refresh disposes of the current
 * detail model, returns to read-only mode, keeps the parameter and starts an unawaited load of the
 * detail by the report identifier. When the service returns nothing, a new detail model is created
 * with its ImrId set to the report identifier. Property changes on the detail model re-evaluate
 * the commands, and a successful save or a cancel disposes of the model and refreshes again.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Contracts.Custom.Marine;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System.ComponentModel;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using System;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Personnel.ThirdPartyDetail
{
	public class ThirdPartyPersonelDetailTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
	{
		#region Variables
		/// <summary>
		/// Copied from the parameter's Identifier in Refresh; when it is blank no service call is
		/// made.
		/// </summary>
		private string _reportId;
		/// <summary>
		/// The last parameter given to Refresh; save and cancel pass it back to Refresh to reload.
		/// </summary>
		private HazOccPreviewResponseViewModel _param;
		/// <summary>
		/// Captured once, when the tab is constructed, as the local date and time to the second
		/// with an Unspecified kind. It does not move forward while the tab stays open.
		/// </summary>
		private readonly DateTime _maxDateOfBirth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second, DateTimeKind.Unspecified);
		#endregion

		/// <summary>
		/// Set only by the constructor; CanEditReport requires it.
		/// </summary>
		private bool _isVesselInManagement;
		private bool _isReadOnlyMode;
		private bool _hasPermissions;
		private List<MarineLookup> _nationalityLookup;
		private HazOccThirdPartyAccidentDetailViewModel _thirdPartyDetail;
		private RelayCommand _editReportCommand;
		private RelayCommand _cancelCommand;
		private RelayCommand _saveCommand;

		#region Properties
		public bool IsReadOnlyMode
		{
			get { return _isReadOnlyMode; }
			set
			{
				Set(() => this.IsReadOnlyMode, ref _isReadOnlyMode, value);
			}
		}
		/// <summary>
		/// Set from the module security key in the constructor; SetPermissions can only clear it.
		/// </summary>
		public bool HasPermissions
		{
			get { return _hasPermissions; }
			set
			{
				Set(() => this.HasPermissions, ref _hasPermissions, value);
			}
		}
		public List<MarineLookup> NationalityLookup
		{
			get { return _nationalityLookup; }
			set
			{
				Set(() => this.NationalityLookup, ref _nationalityLookup, value);
			}
		}

		public HazOccThirdPartyAccidentDetailViewModel ThirdPartyDetail
		{
			get { return _thirdPartyDetail; }
			set
			{
				Set(() => this.ThirdPartyDetail, ref _thirdPartyDetail, value);
			}
		}

		public DateTime MaxDateOfBirth
		{
			get { return _maxDateOfBirth; }
		}
		public RelayCommand EditReportCommand
		{
			get
			{
				return _editReportCommand ?? (_editReportCommand = new RelayCommand(EditReport, CanEditReport));
			}
		}
		public RelayCommand CancelCommand
		{
			get
			{
				return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));
			}
		}
		public RelayCommand SaveCommand
		{
			get
			{
				return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
			}
		}
		#endregion

		#region Initialisation
		public ThirdPartyPersonelDetailTabViewModel()
			: base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "PERSONAL DETAILS", false)
		{
			if (IsInDesignMode)
			{

			}
		}
		public ThirdPartyPersonelDetailTabViewModel(INavigationContext navigationContext, bool isVesselInManagement)
			: base(navigationContext, "PERSONAL DETAILS", false, false)
		{
            HasPermissions = VMService.ModuleService.GetSecurityKey("HazOcs",
                                                                     "B951F3F3-A013-412B-A685-9A44529C69A4")
                                         .Permission;
            _isVesselInManagement = isVesselInManagement;
		}

		public override void Initialise()
		{
			var initTask = OnInitialiseAsync();
		}

		public override void Refresh(HazOccPreviewResponseViewModel parameter)
		{
			// Because the old model is disposed of first, ThirdPartyDetail stays null until the
			// new load finishes.
			ClearAllDirty();
			IsReadOnlyMode = true;
            SetPermissions();
			_param = parameter;
			if (_param != null)
			{
				_reportId = _param.Identifier;

				// The load is not awaited and uses the current cancellation token; with a null
				// parameter no load starts.
				var thirdPartyDetailTask = GetThirdPartyDetailAsync(GetCurrentCancellationToken());
			}
		}

        private void SetPermissions()
        {
            if (Parameter != null && Parameter.IncidentCommon != null)
            {
                HasPermissions = !Parameter.IncidentCommon.IsClosed && HasPermissions;
            }
        }
		#endregion

		#region VIEWMODEL_COMMAND_IMPLEMENTATION

		#region TMR_DETAIL_SAVE_COMMAND_IMPLEMENTATION
		private bool CanSave()
		{
			return ThirdPartyDetail != null && ThirdPartyDetail.IsDirty;

		}

		private void Save()
		{
			// Only the detail model's own validation is run before saving.
			if (ThirdPartyDetail != null && ThirdPartyDetail.Validate())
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
				await ThirdPartyDetail.Save();
			}
			catch (OperationCanceledException ex)
			{

			}
			finally
			{
				RemoveIsBusy();
			}
		}
		#endregion

		#region TMR_DETAIL_RETION_COMMAND_IMPLEMENTATION
		private async Task GetThirdPartyDetailAsync(CancellationToken token)
		{
			// With a blank report id no model is created, so ThirdPartyDetail stays null after the
			// clear in Refresh.
			if (!String.IsNullOrWhiteSpace(_reportId))
			{
				HazOccThirdPartyAccidentDetail response = null;
				AddIsBusy();
				try
				{
					response = await VMService.DataService.VesselHazoccService.GetThirdPartyAccidentDetail(_reportId, token);
				}
				catch (OperationCanceledException oc)
				{

				}
				finally
				{
					RemoveIsBusy();
				}

				if (response != null)
				{
					ThirdPartyDetail = new HazOccThirdPartyAccidentDetailViewModel(response, NavigationContext);
				}
				else // means no tmr detail detail exist for the selected report, create a new instance
				{
					ThirdPartyDetail = new HazOccThirdPartyAccidentDetailViewModel(NavigationContext);
					// The new model's ImrId is set to the report id; a model built from a service
					// response is used as it is.
					ThirdPartyDetail.Entity.ImrId = _reportId;
				}
			}

			if (ThirdPartyDetail != null)
			{
				// These handlers keep the commands in step with edits and refresh the tab after a
				// successful save.
				ThirdPartyDetail.PropertyChanged += RaiseCommandChanges;
				ThirdPartyDetail.SaveExecuted += ThirdPartyDetail_SaveExecuted;
			}

			RaiseCommandChange();
		}

		void ThirdPartyDetail_SaveExecuted(object sender, EventArgs<bool> result)
		{
			// A false or missing result leaves the tab unchanged, with edits kept. On success the
			// toggle is followed by Refresh, which sets read-only mode anyway.
			if (result != null && result.Data)
			{
				IsReadOnlyMode = !IsReadOnlyMode;
				ClearAllDirty();
				Refresh(_param);
			}
		}
		#endregion

		#region On_Load_COMMAND_IMPLEMENTATION
		private void RaiseCommandChanges(object sender, PropertyChangedEventArgs e)
		{
			RaiseCommandChange();
		}
		private async Task OnInitialiseAsync()
		{
			AddIsBusy();
			try
			{
				// Loaded once per Initialise; a cancelled request leaves the list as it was.
				NationalityLookup = await VMService.DataService.CrewOnboardAPI.GetNationalities(GetCurrentCancellationToken());
			}
			catch (OperationCanceledException ex)
			{

			}
			finally
			{
				RemoveIsBusy();
			}
		}
		#endregion

		#region TMR_DETAIL_EDIT_COMMAND_IMPLEMENTATION
		private bool CanEditReport()
		{
			// Editing can only start from read-only mode on a managed vessel; the way back is
			// Cancel or a successful save.
			return _isVesselInManagement && IsReadOnlyMode;
		}

		private void EditReport()
		{
			IsReadOnlyMode = !IsReadOnlyMode;
			RaiseCommandChange();
		}
		#endregion

		private void RaiseCommandChange()
		{
			// Going through the properties creates any command not yet created, so all three are
			// always notified.
			if (CancelCommand != null)
			{
				CancelCommand.RaiseCanExecuteChanged();
			}

			if (SaveCommand != null)
			{
				SaveCommand.RaiseCanExecuteChanged();
			}

			if (EditReportCommand != null)
			{
				EditReportCommand.RaiseCanExecuteChanged();
			}
		}

		#region TMR_DETAIL_CANCEL_COMMAND_IMPLEMENTATION
		private bool CanCancel()
		{
			// Always enabled, even in read-only mode with nothing to discard.
			return true;
		}
		private void Cancel()
		{
			// Refresh sets read-only mode after this toggle, and the reload drops unsaved edits.
			IsReadOnlyMode = !IsReadOnlyMode;
			ClearAllDirty();
			Refresh(_param);
		}

		/// <summary>
		/// Disposes of the whole detail model and sets it to null; the next load builds a new one.
		/// </summary>
		private void ClearAllDirty()
		{
			if (ThirdPartyDetail != null)
			{
				ThirdPartyDetail.Cleanup();
				ThirdPartyDetail = null;
			}
		}
		#endregion

		public override void Cleanup()
		{
			// Drops the detail model and the nationality list; the commands are kept.
			if (ThirdPartyDetail != null)
			{
				ThirdPartyDetail.Cleanup();
				ThirdPartyDetail = null;
			}
			if (NationalityLookup != null)
			{
				NationalityLookup = null;
			}
		}

		#endregion
	}
}
