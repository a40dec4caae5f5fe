/*
 * Loads oil major vetting figures for the fleet or vessel chosen on the dashboard and sizes the
 * two chart axes from them. Refresh picks the id from the parameter and calls GetOMV only when the
 * id changes or an auto refresh asks for it. GetOMV then fits the first axis to the inspection
 * totals and the second to the highest findings average. A separate command opens the BI report,
 * but only when the user has the security permission.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using Sdcontracts.Enums.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Dashboard.HSEQManager.Model;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.OMV
{
	public class OilMajorVettingViewModel : TileViewModel
	{
		/// <summary>
		/// Id used by the last load; it can hold a fleet id when the parameter type is Fleet or
		/// Superintendent.
		/// </summary>
		private string _selectedVesselId;
		private List<OilMajorVetting> _oilMajorVetting;
		public List<OilMajorVetting> OilMajorVetting { get => _oilMajorVetting; set => Set(ref _oilMajorVetting, value, nameof(OilMajorVetting)); }

		#region Commands
		private RelayCommand _navigateShipsureBI;
		public RelayCommand NavigateShipsureBI
		{
			get => _navigateShipsureBI ?? (_navigateShipsureBI = new RelayCommand(NavigateToShipsureBI));
		}

		#endregion

		#region Constructors
		private int _yAxis1Max;
		public int YAxis1Max
		{
			get => _yAxis1Max;
			set => Set(() => YAxis1Max, ref _yAxis1Max, value);
		}

		private double _yAxis1Interval;
		public double YAxis1Interval
		{
			get => _yAxis1Interval;
			set => Set(() => YAxis1Interval, ref _yAxis1Interval, value);
		}

		private int _yAxis2Max;
		public int YAxis2Max
		{
			get => _yAxis2Max;
			set => Set(() => YAxis2Max, ref _yAxis2Max, value);
		}

		private double _yAxis2Interval;
		public double YAxis2Interval
		{
			get => _yAxis2Interval;
			set => Set(() => YAxis2Interval, ref _yAxis2Interval, value);
		}
		public OilMajorVettingViewModel(IEventAggregator eventAggregator) : base(eventAggregator, "OilMajorVettingView", true)
		{
		}

		#endregion
		#region Methods

		/// <summary>
		/// If the service call throws, OilMajorVetting keeps its old list, and the axes below are
		/// computed from it.
		/// </summary>
		private async Task GetOMV()
		{
			AddIsBusy();
			try
			{
				OilMajorVetting = await VMService.DataService.HSEQManagerDashboardService.GetOilMajorVetting(_selectedVesselId, GetCurrentCancellationToken());
			}
			catch (Exception)
			{
			}
			finally
			{
				RemoveIsBusy();
			}

			if (OilMajorVetting != null && OilMajorVetting.Any())

			{
				// Treated as zero when every TotalInspections is null.
				decimal HighestInspection = Convert.ToDecimal(OilMajorVetting.Select(x => x.TotalInspections).Max().GetValueOrDefault());

				// Max over nullable doubles ignores nulls and gives null only when all values are
				// null. A comparison with null is false, so MaxFindings only changes when both
				// values exist.
				double? MaxFindings = OilMajorVetting.Select(x => x.AverageFindingsPerInspection).Max();
				double? MaxRollingFindings = OilMajorVetting.Select(x => x.SixMonthRollingAverageFindingsPerInspection).Max();

				if (MaxRollingFindings > MaxFindings)
					MaxFindings = MaxRollingFindings;

				// Inspection axis: 10% headroom, rounded to the nearest 10, at least 10. For
				// example 47 gives 51.7, which rounds to 5 tens, so the max is 50 with an interval
				// of 5.
				YAxis1Max = Math.Max(10, Convert.ToInt32(Math.Round(Convert.ToDouble(HighestInspection) * 1.1 / 10, MidpointRounding.AwayFromZero) * 10));
				YAxis1Interval = Convert.ToDouble(YAxis1Max) / 10;

				// Findings axis: 20% headroom, rounded to a whole number, at least 1. For example
				// 2.5 gives 3.0, so the max is 3 with an interval of 0.3. A null maximum is
				// converted to 0, which gives 1.
				YAxis2Max = Math.Max(1, Convert.ToInt32(Math.Round(Convert.ToDouble(MaxFindings) * 1.2, MidpointRounding.AwayFromZero)));
				YAxis2Interval = Convert.ToDouble(YAxis2Max) / 10;
			}
		}

		/// <summary>
		/// Checks the dashboard security key before navigating; without the permission the user
		/// gets an alert and no navigation takes place.
		/// </summary>
		private void NavigateToShipsureBI()
		{
			if (VMService.ModuleService.GetSecurityKey("HSEQManagerDashboard", "BA9189FC-844F-4A14-AF26-00D2EF441791").Permission)
				VMService.ModuleNavigationService.DundasBINavigation.NavigaetShipsureBISelectedItem(NavigationContext, "Oil Major Vetting");
			else
				VMService.DialogService.Alert("You do not have access to Shipsure BI. Please contact the administrator. ");
		}
		#endregion

		public override async void Refresh(DashboardContentParameters parameter)
		{
			if (parameter != null)
			{
				if ((parameter.ParameterType == QueryParameterType.Fleet) || (parameter.ParameterType == QueryParameterType.Vessel) || (parameter.ParameterType == QueryParameterType.Superintendent))
				{
					// A Vessel parameter carries its fleet in FltId; the other two types use
					// SelectedIdenetifier.
					string fleetId = parameter.ParameterType == QueryParameterType.Vessel ? parameter.FltId : parameter.SelectedIdenetifier;
					// Reloads when the id is not blank and differs from the last one, or on any
					// auto refresh, even with a blank id.
					if ((!string.IsNullOrWhiteSpace(fleetId) && !fleetId.Equals(_selectedVesselId)) || parameter.IsAutoRefresh)
					{
						_selectedVesselId = fleetId;
						await GetOMV();
					}
				}
			}
			base.Refresh(parameter);
		}

		#region Events
		public override void Cleanup()
		{
			if (OilMajorVetting != null)
			{
				OilMajorVetting.Clear();
				OilMajorVetting = null;
			}
			_navigateShipsureBI = null;

			base.Cleanup();
		}
		#endregion
	}
}
