/*
 * Lets the user pick a year and print the lube oil consumption report as a PDF for the vessel
 * passed in through navigation. Refresh reads the vessel id from a LubeOilNavigationParameter,
 * fills the year list and re-evaluates the print command. PrintCommand is enabled only once both a
 * vessel id and a year are present. Printing runs asynchronously: it fetches the report
 * definition, fills in its year and vessel parameters, exports through VesselReportServices with a
 * progress indicator, and then closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Enumerations.Common;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption
{
	/// <summary>
	/// Print the lube oil consumption report for a vessel and year
	/// </summary>
	public class LubeOilConsumptionPrintReportDialogViewModel : BaseNavigationViewModel
	{
		#region Data Members

		private string _vesselId;
		private DateTime? _selectedConsumptionYear;
		private SpecialisedObservableCollection<DateTime?> _yearList;

		private ProgressIndicator _progress;

		#region Command Data Members

		private RelayCommand _printCommand;

		#endregion

		#endregion

		#region Property   

		public DateTime? SelectedConsumptionYear
		{
			get { return _selectedConsumptionYear; }
			set
			{
				if (Set(() => SelectedConsumptionYear, ref _selectedConsumptionYear, value))
				{
					// Changing the year can enable or disable printing, so CanPrint has to be
					// queried again.
					RaiseCommandChanges();
				}
			}
		}

		public SpecialisedObservableCollection<DateTime?> YearList
		{
			get { return _yearList; }
			set { Set(() => YearList, ref _yearList, value); }
		}

		public ProgressIndicator Progress
		{
			get { return _progress; }
			set { Set(() => Progress, ref _progress, value); }
		}

		#region Commands

		public RelayCommand PrintCommand
		{
			// The command is created lazily, so RaiseCommandChanges skips it until the view first
			// reads this property.
			get { return _printCommand ?? (_printCommand = new RelayCommand(Print, CanPrint)); }
		}

		#endregion

		#endregion

		#region Constructor

		/// <summary>
		/// Default constructor
		/// </summary>
		public LubeOilConsumptionPrintReportDialogViewModel()
			: base("Print Report", "Printe Report", null)
		{

		}
		#endregion

		#region Public

		/// <summary>
		/// Refresh called when View becomes visble on demand load. 
		/// </summary>
		protected override void Refresh(object parameter)
		{
			if (parameter != null && parameter is LubeOilNavigationParameter)
			{
				ExtractParameters(parameter as LubeOilNavigationParameter);
				SetYearLists();
				RaiseCommandChanges();
			}
		}

		private void SetYearLists()
		{
			if (YearList == null)
				YearList = new SpecialisedObservableCollection<DateTime?>();
			// Range(2015, 26) yields the years 2015 through 2040. Each becomes 1 January of that
			// year, and the list runs newest first, so 2040 is at the top.
			YearList.AddRange(Enumerable.OrderByDescending(Enumerable.Select(Enumerable.Range(2015, 26),
				y => (DateTime?)new DateTime(y, 1, 1)), z => z));
		}

		/// <summary>
		/// Raise the can execute status of the nav commands. 
		/// </summary>
		public override void RaiseCommandChanges()
		{
			if (_printCommand != null) { _printCommand.RaiseCanExecuteChanged(); }

			base.RaiseCommandChanges();
		}

		#endregion

		#region Command Methods

		private void ExtractParameters(LubeOilNavigationParameter parameter)
		{
			_vesselId = parameter.VesselId;
		}

		private bool CanPrint()
		{
			// Requires a non-blank vessel id, which only Refresh supplies, and a selected year.
			return !string.IsNullOrWhiteSpace(_vesselId) && SelectedConsumptionYear.HasValue;
		}

		private void Print()
		{
			// Starts the print without awaiting it, so the command returns at once. PrintAsync
			// handles the busy state and cleanup itself.
			Task oTask = PrintAsync();
		}

		private void CreateProgess()
		{
			if (Progress == null)
			{
				Progress = new ProgressIndicator();
				Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
			}
		}

		private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
		{
			CleanupProgess();
		}

		private async Task PrintAsync()
		{
			AddIsBusy();
			// cancel any previous refresh process
			ReleaseCurrentCancelationToken();

			// The same token goes to both the report lookup and the export, so starting another
			// print cancels this one.
			var token = CreateCurrentCancelationToken();
			try
			{
				var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.PlannedMaintenanceLubeOilConsumption), token);
				if (reportRequest != null)
				{
					reportRequest.ReportFormat = ReportExportTypes.PDF;
					foreach (var rp in reportRequest.ReportParameters)
					{
						// Matching uses Contains, so any parameter whose name includes "@Year"
						// gets only the year number, for example 2023 from 1 Jan 2023.
						if (rp.ParameterName.Contains("@Year"))
							rp.ValueToSet = new List<object> { _selectedConsumptionYear.Value.Year };

						if (rp.ParameterName.Contains("@VesselID"))
							rp.ValueToSet = new List<object> { _vesselId };
					}
					// The progress indicator exists only during the export. It is removed either
					// in finally or when it reports completion.
					CreateProgess();
					var vess = new VesselReportServices();
					await vess.ExportVesselReport(reportRequest, Progress, token);
				}
				else
				{
					VMService.DialogService.AlertOnUI(MessageType.Information, "No details found");
				}
			}
			catch (OperationCanceledException)
			{ }
			finally
			{
				RemoveIsBusy();
				CleanupProgess();
			}
			// This runs after finally, including after a cancellation or when no report was found.
			// Any exception other than cancellation skips it.
			CloseAfterSave();
		}

		private void CleanupProgess()
		{
			if (Progress != null)
			{
				// This can run twice, once from ProgressComplete and once from finally. The null
				// check makes the second call do nothing.
				Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
				Progress = null;
			}
		}

		public override void Cleanup()
		{
			if (YearList != null)
			{
				YearList.Cleanup();
				YearList = null;
			}
			base.Cleanup();
		}

		#endregion
	}
}
