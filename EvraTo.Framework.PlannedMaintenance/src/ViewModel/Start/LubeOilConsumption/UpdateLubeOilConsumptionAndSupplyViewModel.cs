/*
 * View model for a screen that edits one vessel's monthly lube oil consumption, supply and remarks
 * together. RefreshAsync reads the navigation parameter, then loads the vessel header, the
 * consumption grades and the supply grades in parallel. It then builds a save request and three
 * bookmark sections that point at those loaded objects. Edits to any loaded grade row or to the
 * request re-query both commands. Saving validates everything, copies the edited row entities into
 * the request and awaits its save; a successful SaveExecuted then calls the caller's OnSave
 * callback, clears dirty flags and closes the screen.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.Module.Bookmark;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption
{
	public class UpdateLubeOilConsumptionAndSupplyViewModel : BaseNavigationViewModel
	{
		private string _vesselId;
		private string _losId;

		private LubeOilSummaryDetailViewModel _selectedMonthSummary;
		private VesselHeaderDetailViewModel _vesselHeaderDetail;

		private LubeOilGradeConsumptionEditableCollection _lubeOilGradesConsumptionData;
		public LubeOilGradeConsumptionEditableCollection LubeOilGradesConsumptionData
		{
			get => _lubeOilGradesConsumptionData;
			set => Set(() => LubeOilGradesConsumptionData, ref _lubeOilGradesConsumptionData, value);
		}

		private LubeOilGradeSupplyEditableCollection _lubeOilGradesSupplyData;
		public LubeOilGradeSupplyEditableCollection LubeOilGradesSupplyData
		{
			get => _lubeOilGradesSupplyData;
			set => Set(() => LubeOilGradesSupplyData, ref _lubeOilGradesSupplyData, value);
		}

		/// <summary>
		/// Callbacks taken from the navigation parameter: OnSave is invoked with true after a
		/// successful save, and OnSupplySave is handed to the supply collection.
		/// </summary>
		private Action<bool> OnSave;
		private Action<bool> OnSupplySave;

		private SpecialisedObservableCollection<BookmarkItem> _sections;
		public SpecialisedObservableCollection<BookmarkItem> Sections
		{
			get => _sections;
			set => Set(() => Sections, ref _sections, value);
		}

		private BookmarkItem _selectedSection;
		public BookmarkItem SelectedSection
		{
			get => _selectedSection;
			set => Set(() => SelectedSection, ref _selectedSection, value);
		}

		private DateTime _asOnDate;
		public DateTime AsOnDate
		{
			get => _asOnDate;
			set => Set(() => AsOnDate, ref _asOnDate, value);
		}

		private SaveLubeOilRobAndConsumptionRequestViewModel _saveRequest;
		public SaveLubeOilRobAndConsumptionRequestViewModel SaveRequest
		{
			get => _saveRequest;
			set => Set(() => SaveRequest, ref _saveRequest, value);
		}

		private RelayCommand _saveAsDraftCommand;
		/// <summary>
		/// Commands are created on first access; Cleanup nulls the backing fields, so a later
		/// access builds new ones.
		/// </summary>
		public RelayCommand SaveAsDraftCommand => _saveAsDraftCommand ?? (_saveAsDraftCommand = new RelayCommand(SaveAsDraft, CanSaveAsDraft));

		private RelayCommand _saveCommand;
		public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

		public VesselHeaderDetailViewModel VesselHeaderDetail
		{
			get => _vesselHeaderDetail;
			set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
		}

		public UpdateLubeOilConsumptionAndSupplyViewModel() : base("Update Consumption and Supply", "Update Consumption and Supply")
		{
			if (IsInDesignMode) { }
		}

		/// <summary>
		/// Order matters: AsOnDate and the ids must be extracted before loading, and sections can
		/// only be built once the collections and SaveRequest exist.
		/// </summary>
		public override async Task RefreshAsync(object parameter)
		{
			ExtractNavigationParameters(parameter);
			await GetViewDataAsync();
			InitialiseSaveRequest();
			InitialiseSections();
		}

		public override void RaiseCommandChanges()
		{
			SaveAsDraftCommand?.RaiseCanExecuteChanged();
			SaveCommand?.RaiseCanExecuteChanged();
			base.RaiseCommandChanges();
		}

		/// <summary>
		/// Starts as false when SaveRequest is null, so a missing request always fails validation
		/// even if every row passes.
		/// </summary>
		public override bool Validate()
		{
			var isValid = SaveRequest != null && SaveRequest.Validate();

			if (LubeOilGradesConsumptionData != null)
			{
				if (LubeOilGradesConsumptionData != null)
				{
					LubeOilGradesConsumptionData.ToList().ForEach(x =>
					{
						// x.Validate() is evaluated first so every row is validated and shows its
						// own errors even after an earlier row has failed.
						isValid = x.Validate() && isValid;
					});
				}
			}

			if (LubeOilGradesSupplyData != null)
			{
				if (LubeOilGradesSupplyData != null)
				{
					LubeOilGradesSupplyData.ToList().ForEach(x =>
					{
						isValid = x.Validate() && isValid;
					});

					// Supply 10 with OrderLinesCount null counts as 0 linked lines and fails here;
					// only one alert is shown, because the second rule is checked only when the
					// first finds no match.
					if (LubeOilGradesSupplyData.Any(x => x.Supply > 0 && (x.OrderLinesCount ?? 0) == 0))
					{
						isValid = false;
						VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Alert, "Order Line linking against grade is mandatory for entered supply quantity");
					}
					else if (LubeOilGradesSupplyData.Any(x => x.OrderLinesCount > 0 && (x.Supply ?? 0) == 0))
					{
						isValid = false;
						VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Alert, "Supply is mandatory for linked order line");
					}
				}

			}

			return isValid;
		}


		/// <summary>
		/// A null or empty supply collection lets the screen close; otherwise every supply row must
		/// pass IsSupplySavedValidations.
		/// </summary>
		public override void Close()
		{
			if (_lubeOilGradesSupplyData == null || _lubeOilGradesSupplyData.All(x => x.IsSupplySavedValidations()))
			{
				base.Close();
			}
			else
			{
				VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Alert, "Order Line Linking is mandatory for Supply Quantity. Either Link order or update supply qty");
			}
		}

		/// <summary>
		/// A parameter of any other type leaves the ids, summary, date and callbacks unchanged.
		/// </summary>
		private void ExtractNavigationParameters(object parameter)
		{
			var navigationParameter = parameter as Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter;
			if (navigationParameter != null)
			{
				_vesselId = (navigationParameter).VesselId;
				_losId = (navigationParameter).LosId;
				_selectedMonthSummary = (navigationParameter).MonthlySummaryData as LubeOilSummaryDetailViewModel;

				if (_selectedMonthSummary != null)
				{
					// Last day of the reading month: a reading on the 14th of a 30-day month
					// becomes the 1st, plus one month gives the 1st of the next month, minus one
					// day gives the 30th.
					AsOnDate = new DateTime(_selectedMonthSummary.ReadingDate.Year, _selectedMonthSummary.ReadingDate.Month, 1).AddMonths(1).AddDays(-1);
				}

				OnSave = (navigationParameter).OnSave;
				OnSupplySave = (navigationParameter).OnSupplySave;
			}
		}

		/// <summary>
		/// A new token is created for this load and given to both grade loads; the header load does
		/// not take it. RemoveIsBusy in finally keeps the busy calls paired even when a load
		/// throws.
		/// </summary>
		private async Task GetViewDataAsync()
		{
			AddIsBusy();
			ReleaseCurrentCancelationToken();
			CancellationToken cancelToken = CreateCurrentCancelationToken();
			try
			{
				await Task.WhenAll(GetVesselHeaderDetail(), GetLubeOilGradeConsumptionData(cancelToken), GetLubeOilGradeSupplyData(cancelToken));
			}
			finally
			{
				RemoveIsBusy();
			}
		}

		/// <summary>
		/// The header view model is reused across refreshes; only its VesselId is updated before it
		/// reloads.
		/// </summary>
		private async Task GetVesselHeaderDetail()
		{
			if (VesselHeaderDetail == null)
			{
				VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
			}

			VesselHeaderDetail.VesselId = _vesselId;

			AddIsBusy();
			try
			{
				await VesselHeaderDetail.RefreshDetail();
			}
			finally
			{
				RemoveIsBusy();
			}

		}

		private async Task GetLubeOilGradeConsumptionData(CancellationToken cancelToken)
		{
			LubeOilGradeConsumptionRequest request = new LubeOilGradeConsumptionRequest
			{
				VesselId = _vesselId,
				LosId = _losId
			};

			// A new collection replaces the previous one on every refresh, and the change handlers
			// are attached only to the rows present after this load.
			LubeOilGradesConsumptionData = new LubeOilGradeConsumptionEditableCollection(NavigationContext, request);
			await LubeOilGradesConsumptionData.RefreshItems(cancelToken);

			if (LubeOilGradesConsumptionData != null && LubeOilGradesConsumptionData.Any())
			{
				LubeOilGradesConsumptionData.ToList().ForEach(x =>
				{
					x.PropertyChanged += LubeOilGradeConsumption_PropertyChanged;
				});
			}
		}

		private void LubeOilGradeConsumption_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			RaiseCommandChanges();
		}

		private async Task GetLubeOilGradeSupplyData(CancellationToken cancelToken)
		{
			LubeOilGradeConsumptionRequest request = new LubeOilGradeConsumptionRequest
			{
				VesselId = _vesselId,
				LosId = _losId
			};

			// ReadingDate comes from AsOnDate, so ExtractNavigationParameters must run before this
			// load.
			LubeOilGradesSupplyData = new LubeOilGradeSupplyEditableCollection(NavigationContext, request)
			{
				ReadingDate = AsOnDate,
				OnSupplySaveAction = OnSupplySave
			};
			await LubeOilGradesSupplyData.RefreshItems(cancelToken);

			if (LubeOilGradesSupplyData != null && LubeOilGradesSupplyData.Any())
			{
				LubeOilGradesSupplyData.ToList().ForEach(x =>
				{
					x.PropertyChanged += LubeOilGradeSupply_PropertyChanged;
				});
			}
		}

		private void LubeOilGradeSupply_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			RaiseCommandChanges();
		}

		private void InitialiseSaveRequest()
		{
			// LosId and Remarks come from the month summary, not from _losId, so both are null
			// when no summary was passed; status and source type are fixed to InTransit and
			// Manual.
			Framework.Common.Model.Marine.LubeOilConsumption.SaveLubeOilRobAndConsumptionRequest request = new Framework.Common.Model.Marine.LubeOilConsumption.SaveLubeOilRobAndConsumptionRequest
			{
				VesselId = _vesselId,
				LosId = _selectedMonthSummary?.LosId,
				ReadingDate = AsOnDate,
				MlaIdStatus = LubeOilConsumptionStatus.InTransit.GetKeyValue(),
				MlaIdSourceType = LubeOilConsumptionSourceType.Manual.GetKeyValue(),
				Remarks = _selectedMonthSummary?.Remarks,
			};

			SaveRequest = new SaveLubeOilRobAndConsumptionRequestViewModel(request, NavigationContext);
			SaveRequest.PropertyChanged += SaveRequest_PropertyChanged;
			SaveRequest.SaveExecuted += SaveRequest_SaveExecuted;
		}

		private void SaveRequest_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			RaiseCommandChanges();
		}

		private void SaveRequest_SaveExecuted(object sender, Common.Events.EventArgs<bool> e)
		{
			// Only a true result continues; the caller is notified first, then dirty flags are
			// cleared before the screen closes.
			if (e != null && e.Data)
			{
				if (OnSave != null)
				{
					OnSave.Invoke(true);
				}
				ClearAllIsDirty();
				CloseAfterSave();
			}
		}

		/// <summary>
		/// Each section's Content refers to the instances loaded in this refresh, so sections are
		/// rebuilt after every load instead of being kept.
		/// </summary>
		private void InitialiseSections()
		{
			var sections = new SpecialisedObservableCollection<BookmarkItem>(NavigationContext)
			{
				new BookmarkItem()
				{
					SequenceNumber = 1,
					HeaderName = "Update Consumption",
					Content = LubeOilGradesConsumptionData,
				},
				new BookmarkItem()
				{
					SequenceNumber = 2,
					HeaderName = "Update Supply",
					Content = LubeOilGradesSupplyData,
				},
				new BookmarkItem()
				{
					SequenceNumber = 3,
					HeaderName = "Update Remarks",
					Content = SaveRequest,
				},
			};

			Sections = sections;
		}

		private bool CanSaveAsDraft()
		{
			// Enabled when the request, any consumption row or any supply row is dirty; CanSave
			// applies the same test.
			return (SaveRequest != null && SaveRequest.IsDirty)
				|| (LubeOilGradesConsumptionData != null && LubeOilGradesConsumptionData.Any(x => x.IsDirty))
				|| (LubeOilGradesSupplyData != null && LubeOilGradesSupplyData.Any(x => x.IsDirty));
		}

		/// <summary>
		/// Runs the same validate, build and save sequence as Save.
		/// </summary>
		private void SaveAsDraft()
		{
			if (SaveRequest != null && Validate())
			{
				SetSave();
				// The save task is not awaited; its result is handled through
				// SaveRequest_SaveExecuted.
				_ = SaveLubeOilConsumptionAndSupplyAsync();
			}
		}

		private bool CanSave()
		{
			return (SaveRequest != null && SaveRequest.IsDirty)
				|| (LubeOilGradesConsumptionData != null && LubeOilGradesConsumptionData.Any(x => x.IsDirty))
				|| (LubeOilGradesSupplyData != null && LubeOilGradesSupplyData.Any(x => x.IsDirty));
		}

		private void Save()
		{
			if (SaveRequest != null && Validate())
			{
				SetSave();
				_ = SaveLubeOilConsumptionAndSupplyAsync();
			}
		}

		/// <summary>
		/// GradeRobData is replaced with a new list on every call, so repeated saves never add
		/// entities twice. Supply details are added first, then consumption details. Only dirty
		/// grades are read, and within them only details that are dirty or new: a dirty grade with
		/// three details, one edited and one new, adds two entities.
		/// </summary>
		private void SetSave()
		{
			if (SaveRequest != null)
			{
				SaveRequest.Entity.GradeRobData = new List<Common.Model.Marine.LubeOilConsumption.LubeOilGradeConsumptionRobDetail>();

				if (LubeOilGradesSupplyData != null && LubeOilGradesSupplyData.Any(y => y.IsDirty && y.LubeOilGradeSupplyDetails != null && y.LubeOilGradeSupplyDetails.Any()))
				{
					SaveRequest.Entity.GradeRobData.AddRange(LubeOilGradesSupplyData.Where(y => y.IsDirty && y.LubeOilGradeSupplyDetails != null && y.LubeOilGradeSupplyDetails.Any()).SelectMany(x => x.LubeOilGradeSupplyDetails).Where(d => d.IsDirty || d.IsNew).Select(e => e.Entity));
				}

				if (LubeOilGradesConsumptionData != null && LubeOilGradesConsumptionData.Any(y => y.IsDirty && y.GradeConsumptionAndRobData != null && y.GradeConsumptionAndRobData.Any()))
				{
					SaveRequest.Entity.GradeRobData.AddRange(LubeOilGradesConsumptionData.Where(y => y.IsDirty && y.GradeConsumptionAndRobData != null && y.GradeConsumptionAndRobData.Any()).SelectMany(x => x.GradeConsumptionAndRobData).Where(d => d.IsDirty || d.IsNew).Select(e => e.Entity));
				}
			}
		}

		private async Task SaveLubeOilConsumptionAndSupplyAsync()
		{
			AddIsBusy();
			try
			{

				// Cancellation is swallowed here, and the busy count is still released in finally.
				await SaveRequest.Save();
			}
			catch (OperationCanceledException) { }
			finally
			{
				RemoveIsBusy();
			}
		}

		/// <summary>
		/// Clears the flags on the navigation context, its parent, both collections and every row,
		/// so CanSaveAsDraft and CanSave return false afterwards.
		/// </summary>
		private void ClearAllIsDirty()
		{
			if (NavigationContext != null)
			{
				NavigationContext.ClearIsDirty();

				if (NavigationContext.ParentNavigationContext != null)
				{
					NavigationContext.ParentNavigationContext.ClearIsDirty();
				}
			}

			if (LubeOilGradesConsumptionData != null && LubeOilGradesConsumptionData.Any())
			{
				LubeOilGradesConsumptionData.ClearIsDirty();
				LubeOilGradesConsumptionData.ToList().ForEach(x =>
				{
					x.ClearIsDirty();
				});
			}
			if (LubeOilGradesSupplyData != null && LubeOilGradesSupplyData.Any())
			{
				LubeOilGradesSupplyData.ClearIsDirty();
				LubeOilGradesSupplyData.ToList().ForEach(x =>
				{
					x.ClearIsDirty();
				});
			}
		}

		/// <summary>
		/// Each child view model is cleaned up and its field nulled. Commands and callbacks are
		/// dropped so that this instance keeps no references to the caller once it is gone.
		/// </summary>
		public override void Cleanup()
		{
			if (_selectedMonthSummary != null)
			{
				_selectedMonthSummary.Cleanup();
				_selectedMonthSummary = null;
			}

			if (_vesselHeaderDetail != null)
			{
				_vesselHeaderDetail.Cleanup();
				_vesselHeaderDetail = null;
			}

			if (_lubeOilGradesConsumptionData != null)
			{
				_lubeOilGradesConsumptionData.Cleanup();
				_lubeOilGradesConsumptionData = null;
			}
			if (_lubeOilGradesSupplyData != null)
			{
				_lubeOilGradesSupplyData.Cleanup();
				_lubeOilGradesSupplyData = null;
			}

			if (_sections != null)
			{
				_sections.Cleanup();
				_sections = null;
			}

			if (_selectedSection != null)
			{
				_selectedSection.Cleanup();
				_selectedSection = null;
			}

			if (_saveRequest != null)
			{
				_saveRequest.Cleanup();
				_saveRequest = null;
			}

			_saveAsDraftCommand = null;
			_saveCommand = null;

			OnSave = null;
			OnSupplySave = null;

			base.Cleanup();
		}
	}
}
