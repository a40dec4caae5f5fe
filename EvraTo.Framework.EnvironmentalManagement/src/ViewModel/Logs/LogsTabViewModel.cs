/*
 * Loads and shows the change log of one environmental record in a tab, and opens crew screens from
 * a chosen log row. Refresh also runs on each tab selection. It stores the vessel id and picks a
 * source by discharge type: AIRCC and EMISSION query the voyage-event audit service and convert
 * its rows to the environment response shape, while any other type is mapped to a
 * DischargeTypeMaster and queries the environment audit service. Both loaders first cancel any
 * running load, hold the busy state while waiting, and publish results by replacing AuditLogsList.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Logs
{
	/// <summary>
	/// Tab view model whose parameter is the discharge details of the selected record; the
	/// parameterless constructor only serves design-time sample data.
	/// </summary>
	public class LogsTabViewModel : TabItemViewModel<VesselDischargeDetailsResponseViewModel>
	{
		#region Private Members

		/// <summary>
		/// Vessel identifier shared by both loaders and by crew navigation; it is written only in
		/// Refresh.
		/// </summary>
		private string _vesselId;
		/// <summary>
		/// Backing field for the bound log list; null until the first load and again after Cleanup.
		/// </summary>
		private SpecialisedObservableCollection<EnvironmentLogResponseViewModel> _auditLogsList;
		/// <summary>
		/// Backing field for the category sent in environment log requests; only the mapping switch
		/// in GetAuditLogs writes it.
		/// </summary>
		private DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster _dischargeTypeMaster;
		#endregion
		
		#region  TabItemViewModel Base Overrides

		/// <summary>
		/// <see cref="TabItemViewModel{T}.Refresh"/>
		/// </summary>
		public override async void Refresh(VesselDischargeDetailsResponseViewModel parameter)
		{
            // A null parameter skips loading entirely but still reaches base.Refresh below.
            if (parameter != null)
            {
                // A parameter without a selected vessel leaves the earlier vessel id in place, and
                // the loads and navigation reuse it.
                if (parameter.SelectedVessel != null)
                {
                    this._vesselId = parameter.SelectedVessel.Identifier;
                }

                // Three-way choice on the nullable type. Any value other than AIRCC and EMISSION
                // goes to the environment log service, and those two go to the voyage-event log
                // service. A missing type has no source, so the current list is emptied. For
                // example SEWAGE takes the first branch, EMISSION the second and null the third.
                if (parameter.DischargeType.HasValue && parameter.DischargeType != EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.AIRCC && parameter.DischargeType != EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.EMISSION)
				{
					// Awaited, so base.Refresh runs only after the list has been replaced or the
					// load was cancelled.
					await GetAuditLogs(parameter.DischargeId, parameter.DischargeType);
				}
                else if(parameter.DischargeType == EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.AIRCC
                    || parameter.DischargeType == EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.EMISSION)
                {
                    // Sends the discharge id as the voyage record id, together with the vessel id
                    // stored just above.
                    await GetVoyageAuditLogs(parameter.DischargeId, this._vesselId);
                }
                else
                {
					// Clears in place rather than replacing the collection; does nothing when no
					// list exists yet.
					AuditLogsList?.Clear();
				}
			}
			
			// Runs after the awaited load, whichever branch was taken.
			base.Refresh(parameter);
		}

		/// <summary>
		/// Reloads from the stored Parameter every time the tab is selected, so returning to the
		/// tab fetches a fresh trail.
		/// </summary>
		protected override void OnSelected()
		{
			// Refresh is async void, so this call returns as soon as the load reaches its first
			// await, not when the list is filled.
			Refresh(Parameter);
		}

		#endregion
		#region Public Properties

		/// <summary>
		/// Replaced as a whole by each load that gets a non-null reply; Set raises the change
		/// notification so the view rebinds to the new collection.
		/// </summary>
		public SpecialisedObservableCollection<EnvironmentLogResponseViewModel> AuditLogsList
		{
			get => _auditLogsList;
			set => Set(() => AuditLogsList, ref _auditLogsList, value);
		}

		/// <summary>
		/// Holds the category of the last environment load; the voyage loader never changes it.
		/// </summary>
		public DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster DischargeTypeMaster
		{
			get => _dischargeTypeMaster;
			set => Set(() => DischargeTypeMaster, ref _dischargeTypeMaster, value);
		}

		#endregion

		#region ICommand Objects

        private GalaSoft.MvvmLight.Command.RelayCommand<EnvironmentLogResponseViewModel> _navigateCrewPersonalDetailsCommand;
        /// <summary>
        /// Created on first access and cached, so bindings always get the same command instance; it
        /// passes the clicked log row to GetCrewPersonalDetails.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand<EnvironmentLogResponseViewModel> NavigateCrewPersonalDetailsCommand => _navigateCrewPersonalDetailsCommand ?? (_navigateCrewPersonalDetailsCommand = new GalaSoft.MvvmLight.Command.RelayCommand<EnvironmentLogResponseViewModel>(GetCrewPersonalDetails));

        #endregion

        #region Constructor
        /// <summary>
        /// Runtime constructor with a real navigation context and the header key LOGS. It passes
        /// showBusyOverlayWhenVisible as false, while the design-time constructor keeps the base
        /// default.
        /// </summary>
        public LogsTabViewModel(INavigationContext context) : base(context, "LOGS", showBusyOverlayWhenVisible: false)
		{
		}

		/// <summary>
		/// Design-time constructor: it uses the design navigation context and fills the list with
		/// fixed sample rows, so the view can be laid out without a service call.
		/// </summary>
		public LogsTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "LOGS")
		{
			// Sample rows use the parameterless row constructor and a collection constructor that
			// takes no navigation context.
			AuditLogsList = new SpecialisedObservableCollection<EnvironmentLogResponseViewModel>
			{
				new EnvironmentLogResponseViewModel
				{
					Event = "Garbage discharge Records Created.",
					LogDateUTC = new DateTime(1996, 10, 30),
					LogDateLocal = new DateTime(1996, 3, 30),
					Description = "Garbage discharge Records Created.",
					NewValue = "300 m³",
					OldValue = "200m³",
					UserName = "Alex Sample",
					UserRole = "Superintendent"
				},
				new EnvironmentLogResponseViewModel
				{
					Event = "Garbage discharge Records Updated.",
					LogDateUTC = new DateTime(2000, 06, 15),
					LogDateLocal = new DateTime(2008, 7, 30),
					Description = "Garbage discharge Records Created.",
					NewValue = "200 m³",
					OldValue = "150m³",
					UserName = "Alex Sample",
					UserRole = "Superintendent"
				},
				new EnvironmentLogResponseViewModel
				{
					Event = "Garbage discharge Records Created.",
					LogDateUTC = new DateTime(2001, 07, 23),
					LogDateLocal = new DateTime(2001, 8, 30),
					Description = "Garbage discharge Records Created.",
					NewValue = "400 m³",
					OldValue = "300m³",
					UserName = "Doe, Jordan",
					UserRole = "Vessel Master"
				},
				new EnvironmentLogResponseViewModel
				{
					Event = "Garbage discharge Records Updated.",
					LogDateUTC = new DateTime(1996, 7, 5),
					LogDateLocal = new DateTime(2006, 8, 30),
					Description = "Garbage discharge Records Created.",
					NewValue = "300 m³",
					OldValue = "250m³",
					UserName = "Doe, Jordan",
					UserRole = "Superintendent"
				},
				new EnvironmentLogResponseViewModel
				{
					Event = "Garbage discharge Records Created.",
					LogDateUTC = new DateTime(2011, 9, 3),
					LogDateLocal = new DateTime(1998, 5, 30),
					Description = "Garbage discharge Records Created.",
					NewValue = "500 m³",
					OldValue = "400m³",
					UserName = "Sam ",
					UserRole = "Vessel Master"
				},
				new EnvironmentLogResponseViewModel
				{
					Event = "Garbage discharge Records Updated.",
					LogDateUTC = new DateTime(2006, 2,7),
					LogDateLocal = new DateTime(1999, 11, 30),
					Description = "Garbage discharge Records Created.",
					NewValue = "400 m³",
					OldValue = "350m³",
					UserName = "Sam",
					UserRole = "Superintendent"
				},
				new EnvironmentLogResponseViewModel
				{
					Event = "Garbage discharge Records Created.",
					LogDateUTC = new DateTime(2003, 12, 25),
					LogDateLocal = new DateTime(2003, 6, 30),
					Description = "Garbage discharge Records Created.",
					NewValue = "200 m³",
					OldValue = "200m³",
					UserName = "Pat",
					UserRole = "Superintendent"
				},
				new EnvironmentLogResponseViewModel
				{
					Event = "Garbage discharge Records Updated.",
					LogDateUTC = new DateTime(1997, 8, 12),
					LogDateLocal = new DateTime(2006, 3, 30),
					Description = "Garbage discharge Records Created.",
					NewValue = "300 m³",
					OldValue = "200m³",
					UserName = "Alex Sample",
					UserRole = "Vessel Master"
				}
			};
		}

		#endregion

		#region Webservice Calls

		/// <summary>
		/// Maps the discharge type to the service category, then fetches the environment audit log
		/// for the record. It replaces AuditLogsList with one row view model per returned entry.
		/// </summary>
		private async Task GetAuditLogs(string dischargeId, EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType? dischargeType)
		{
			// A type with no case here leaves DischargeTypeMaster at whatever it held before, so
			// the request carries the previous category.
			switch (dischargeType)
			{
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SEWAGE:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.SEWAGE;
					break;
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.BILGE:
				// Both bilge variants map to the same BILGE category, so the category alone does
				// not tell them apart in the request.
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.ENGINEROOMBILGE:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.BILGE;
					break;
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.OILY_BALLAST:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.OilContaminatedBallastWater;
					break;
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.CLEAN_BALLAST:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.BallastWater;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.BSOX_BALLAST:
                    DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.PreClean_BallastSox_QW;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.BALLAST_TREATMENT:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.BTM;
					break;
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.MARPOL_GARBAGE:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.Garbage;
					break;
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.MARPOL_FOOD_GARBAGE:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.MARPOL_FOOD_GARBAGE;
					break;
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.MARPOL_PLASTIC:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.Marpol_Plastic;
					break;
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.MARPOL_DOMESTIC_GARBAGE:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.MARPOL_DOMESTIC_GARBAGE;
					break;
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.MARPOL_INCINERATOR_ASH:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.Marpol_Incinerator;
					break;
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.MARPOL_CARGO_RESIDUE:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.Marpol_Cargo;
					break;
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.OWS_HYDROCARBONS:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.Marpol_Ows_Hydrocarbons;
					break;
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.OWS_CARGOTANK_BILGES:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.Marpol_Ows_CargoTankBilges;
					break;
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.OWS_SLUDGE:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.Marpol_Ows_Sludge;
					break;
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.OWS_TANKBOTTOMSTRIP:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.Marpol_TankBottomStrip;
					break;
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.OWS_DEBALLASTING:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.Marpol_Deballast;
					break;
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.OWS_DRYDOCK:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.Marpol_Dry_Dock;
					break;
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.OWS_RETURNREGISTRATION:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.Marpol_ReturnRegistration;
					break;
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.OWS_BUNKERTRANSFER:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.BunkerTransfer;
					break;
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.OWS_OTHER:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.Marpol_OWS_Other;
					break;
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.RUBBISH_INCINERATOR:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.Rubbish_Incinerator;
					break;
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.BWTS_INTERNALBALLASTONLY:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.Bwts_InternalBallastOnly;
					break;
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.BWTS_FLUSHING:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.BWTS_FLUSHING;
					break;
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.BWTS_REMOVAL:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.Bwts_Removal;
					break;
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.BWTS_SCM:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.Bwts_SCM;
					break;
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.BWTS_OTHER:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.Bwts_Other;
					break;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.AIRPOLLUTION:
                    DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.APR_ODS;
                    break;

				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.EEDI:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.EEDI;
					break;
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.INVENTORY:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.HazardousInventory;
					break;
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.INVENTORY_CHANGE:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.InventoryChange;
					break;
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.EEOI:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.EEOI;
					break;
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SSPVIRON:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.SSPVIRON;
					break;
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SBM:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.SBM;
					break;
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SHIP_RECYCLE:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.SHIP_RECYCLE;
					break;
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.WELINE:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.WELINE;
					break;
				case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.EGA_LIST:
					DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.EGA_LIST;
					break;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.GAS_BUNKERING_TANK:
                    DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.GAS_BUNKERING_TANK;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.OTHERGASESVENTING:
                    DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.OTHER_GASES_VENTING;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.IMO_RENTEVIA:
                    DischargeTypeMaster = DataServices.Shared.Enumerations.Vessel.DischargeTypeMaster.IMO_RENTEVIA;
                    break;
			}

			#region Load Audit Logs

			// Cancels whichever load is still running, from either loader, before this load takes
			// a fresh token.
			CancelToken();
			CancellationToken cancellationToken = CreateCancelToken();
			// Starts as an empty list rather than null. A cancelled request therefore falls
			// through with no entries, and the list is replaced by an empty collection instead of
			// being cleared.
			List<EnvironmentLogResponse> logs = new List<EnvironmentLogResponse>();
			AddIsBusy();
			try
			{
				// DischargeTypeId is read from the stored Parameter property, not from the method
				// arguments, and a blank or whitespace-only value is sent as null. VesselId is
				// whatever Refresh last stored.
				EnvironmentLogRequest request = new EnvironmentLogRequest() { RecordId = dischargeId, DischargeType = DischargeTypeMaster, DischargeTypeId = (Parameter != null && !string.IsNullOrWhiteSpace(Parameter.DischargeTypeId)) ? Parameter.DischargeTypeId : null, VesselId = _vesselId };
				// A null reply from the service leads to the clear branch below.
				logs = await VMService.DataService.VesselServiceCoreAPI.GetEnvironmentAuditLogs(request, cancellationToken);

			}
			catch(OperationCanceledException) { }
			// Reached after success or after cancellation, so AddIsBusy and RemoveIsBusy stay
			// paired in both cases.
			RemoveIsBusy();

			// Each response is wrapped in a row view model tied to this tab's navigation context;
			// three returned entries give a new three-row collection.
			if (logs != null)
				AuditLogsList = new SpecialisedObservableCollection<EnvironmentLogResponseViewModel>(NavigationContext, logs.Select(l => new EnvironmentLogResponseViewModel(l, NavigationContext)).ToList());
			else
				AuditLogsList?.Clear();

			#endregion  Load Audit Logs  
		}

        /// <summary>
        /// Get crew personal details screen
        /// </summary>
        /// <param name="crewDetails">Crew details</param>
        private void GetCrewPersonalDetails(EnvironmentLogResponseViewModel crewDetails)
        {
            // A non-blank CrwId opens the crew details screen. A blank one takes the edit-crew
            // route instead. The row itself must be non-null, because its CrwId is read before any
            // check.
            if (!string.IsNullOrWhiteSpace(crewDetails.CrwId))
            {
                // SetId is passed as null and both dates as DateTime default values; vessel id,
                // SvlId and CrwId are the identifying fields sent.
                VMService.ModuleNavigationService.OnboardCrewing.CrewDetailsNavigation(new OnboardCrewingStartParameter()
                {
                    SetId = null,
                    VesselId = _vesselId,
                    SvlId = crewDetails.SvlId,
                    CrewId = crewDetails.CrwId,
                    SignOnDate = default(DateTime),
                    SignedOffDate = default(DateTime)
                });
            }
            else
            {
                // This route also passes the navigation context, with IsInEditMode false and
                // IsUnsyncCrew true. CrewId here is the blank value tested above, and CrwIdTp is
                // passed alongside it.
                VMService.ModuleNavigationService.OnboardCrewing.EditCrewNavigation(NavigationContext, new OnboardCrewingStartParameter()
                {
                    VesselId = _vesselId,
                    CrewId = crewDetails.CrwId,
                    SvlId = crewDetails.SvlId,
                    CrewIdTp = crewDetails.CrwIdTp,
                    IsInEditMode = false,
                    IsUnsyncCrew = true
                });
            }
        }

        /// <summary>
        /// Loads the voyage-event audit trail for AIRCC and EMISSION records with the same cancel,
        /// busy and publish steps as GetAuditLogs. It converts each voyage entry into an
        /// EnvironmentLogResponse so the tab's row view model can show it.
        /// </summary>
        private async Task GetVoyageAuditLogs(string dischargeId, string vesselId)
		{
            CancelToken();
            CancellationToken cancellationToken = CreateCancelToken();

            // The log table id is the key value of the VoyageEvents entry of PosLogTableName; the
            // discharge id is sent as the record id.
            Contracts.Custom.VoyageReporting.PosAuditLogDetailRequest request = new Contracts.Custom.VoyageReporting.PosAuditLogDetailRequest()
            {
                LogTableNameId = EvraTo.DataServices.Shared.Enumerations.VoyageReporting.PosLogTableName.VoyageEvents.GetKeyValue(),
                RecordId = dischargeId,
                VesselId = vesselId
            };

            // The empty start value again means that a cancelled request replaces the list with an
            // empty collection.
            List<Contracts.Custom.VoyageReporting.PosAuditLogDetail> logs = new List<Contracts.Custom.VoyageReporting.PosAuditLogDetail>();
            AddIsBusy();
            try
            {
                logs = await VMService.DataService.VesselServiceCoreAPI.GetVoyageEventAuditLog(request, cancellationToken);
            }
            catch (OperationCanceledException) { }
            RemoveIsBusy();

            // Only a null reply from the service clears the existing list in place.
            if (logs != null)
            {
                List<Contracts.Custom.EnvironmentalManagement.EnvironmentLogResponse> auditLog= new List<Contracts.Custom.EnvironmentalManagement.EnvironmentLogResponse>();
                // Copies each entry field by field, with EventType becoming Event. For example, a
                // voyage entry whose EventType is "Updated" yields a row whose Event is "Updated".
                logs.ForEach(x =>
                {
                    auditLog.Add(new Contracts.Custom.EnvironmentalManagement.EnvironmentLogResponse()
                    {
                        Description = x.Description,
                        Event = x.EventType,
                        LogDateLocal = x.LogDateLocal,
                        LogDateUTC = x.LogDateUTC,
                        NewValue = x.NewValue,
                        OldValue = x.OldValue,
                        UserName = x.UserName,
                        UserRole = x.UserRole,
                        CrwId = x.CrwId,
                        CrwIdTp = x.CrwIdTp,
                        RankDescription = x.RankDescription,
                        RankShortCode = x.RankShortCode,
                        RnkId = x.RnkId,
                    });
                });
                // Built with the collection constructor that takes only the items, while each row
                // still receives this tab's navigation context.
                AuditLogsList = new SpecialisedObservableCollection<EnvironmentLogResponseViewModel>(auditLog.Select(l => new EnvironmentLogResponseViewModel(l, NavigationContext)).ToList());
            }
            else
                AuditLogsList?.Clear();

        }
		#endregion Webservice Calls

		#region Cleanup

		/// <summary>
		/// Releases the log collection before the base cleanup. Afterwards AuditLogsList is null,
		/// so the clearing paths do nothing and the next load with a non-null reply creates a new
		/// collection.
		/// </summary>
		public override void Cleanup()
		{
			if (AuditLogsList != null)
			{
				AuditLogsList.Cleanup();
				// Sets the property, not the field, so the view is also told that the list is
				// gone.
				AuditLogsList = null;
			}
			base.Cleanup();
		}

		#endregion

		#region Cancellation

		/// <summary>
		/// Cancels the trail load still running, if any.
		/// </summary>
		private void CancelToken()
		{
			// Both loaders call this, so starting either kind of load also cancels a running load
			// of the other kind.
			CancelCurrentOperation();
		}

		/// <summary>
		/// Starts a new trail load and gives its token.
		/// </summary>
		private CancellationToken CreateCancelToken()
		{
			// Called right after CancelToken, so the new token belongs to this load and is the one
			// the next load cancels.
			return CreateCurrentCancelationToken();
		}

		#endregion
	}
}
