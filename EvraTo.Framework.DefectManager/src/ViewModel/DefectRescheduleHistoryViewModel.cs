/*
 * Shows the reschedule history of one defect work order together with its header details.
 * RefreshAsync receives the work order id as its parameter and loads the reschedule log and the
 * header detail concurrently, using one shared cancellation token. Each load wraps its service
 * call in AddIsBusy/RemoveIsBusy and then replaces its bound property, falling back to an empty
 * collection or an empty detail model when nothing came back. The header load also derives
 * IsCocRequired, and Cleanup releases the child view models before the base cleanup runs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DefectManager.ViewModel
{
	public class DefectRescheduleHistoryViewModel : BaseNavigationViewModel
	{
		#region Member Variables
		/// <summary>
		/// Work order id from the last RefreshAsync call; a null or non-string parameter leaves it
		/// null, and that refresh then loads nothing.
		/// </summary>
		private string _defectWorkOrderId = null;
		private SpecialisedObservableCollection<RescheduleDefectWorkOrderViewModel> _defectRescheduleHistory;
		private DefectDetailViewModel _defectHeaderDetail;
		private bool _isCocRequired = false;
		private DefectWorkBasketResponse _defectDetail;
		#endregion

		#region Property

		public DefectWorkBasketResponse DefectDetail
		{
			get { return _defectDetail; }
			set
			{
				Set(() => DefectDetail, ref _defectDetail, value);
			}
		}

		public SpecialisedObservableCollection<RescheduleDefectWorkOrderViewModel> DefectRescheduleHistory
		{
			get
			{
				return _defectRescheduleHistory;
			}

			set
			{
				Set(() => DefectRescheduleHistory, ref _defectRescheduleHistory, value);
			}
		}

		public DefectDetailViewModel DefectHeaderDetail
		{
			get
			{
				return _defectHeaderDetail;
			}

			set
			{
				Set(() => DefectHeaderDetail, ref _defectHeaderDetail, value);
			}
		}

		/// <summary>
		/// Read-only for bindings: GetDefectHeaderDetail writes the backing field and raises the
		/// change notification itself, because there is no setter to do it.
		/// </summary>
		public bool IsCocRequired
		{
			get 
			{
				return _isCocRequired;
			}
		}
		#endregion

		#region Constructor and Destructor
		/// <summary>
		/// Outside design mode this sets nothing, so DefectRescheduleHistory and DefectHeaderDetail
		/// stay null until RefreshAsync completes.
		/// </summary>
		public DefectRescheduleHistoryViewModel() : base("Reschedule History", "Reschedule History", null)
		{
			if (IsInDesignMode)
			{
				// Four identical sample rows give the designer something to render; they use the
				// design navigation context, not a live one.
				var defectReasonHistoryList = new List<RescheduleDefectWorkOrder>
				{
					new RescheduleDefectWorkOrder
					{
						PreviousDueDate = System.DateTime.Now,
						RequestedDueDate = System.DateTime.Now,
						NewDueDate = System.DateTime.Now,
						WorkOrderReasonDescription = "Defect reschedule reason",
						RequestedBy = "Alex Morgan",
						RequesterRole = "Superitendent",
						ApprovedBy = "Jordan Reyes",
						ApproverRole = "Fleet Manager",
						StatusShortCode = "A",
					},
					new RescheduleDefectWorkOrder
					{
						PreviousDueDate = System.DateTime.Now,
						RequestedDueDate = System.DateTime.Now,
						NewDueDate = System.DateTime.Now,
						WorkOrderReasonDescription = "Defect reschedule reason",
						RequestedBy = "Alex Morgan",
						RequesterRole = "Superitendent",
						ApprovedBy = "Jordan Reyes",
						ApproverRole = "Fleet Manager",
						StatusShortCode = "A",
					},
					new RescheduleDefectWorkOrder
					{
						PreviousDueDate = System.DateTime.Now,
						RequestedDueDate = System.DateTime.Now,
						NewDueDate = System.DateTime.Now,
						WorkOrderReasonDescription = "Defect reschedule reason",
						RequestedBy = "Alex Morgan",
						RequesterRole = "Superitendent",
						ApprovedBy = "Jordan Reyes",
						ApproverRole = "Fleet Manager",
						StatusShortCode = "A",
					},
					new RescheduleDefectWorkOrder
					{
						PreviousDueDate = System.DateTime.Now,
						RequestedDueDate = System.DateTime.Now,
						NewDueDate = System.DateTime.Now,
						WorkOrderReasonDescription = "Defect reschedule reason",
						RequestedBy = "Alex Morgan",
						RequesterRole = "Superitendent",
						ApprovedBy = "Jordan Reyes",
						ApproverRole = "Fleet Manager",
						StatusShortCode = "A",
					},
				};
				DefectRescheduleHistory = new SpecialisedObservableCollection<RescheduleDefectWorkOrderViewModel>(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), defectReasonHistoryList.Select(x => new RescheduleDefectWorkOrderViewModel(x, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())));

				var defectHeaderDetail = new DefectHeaderDetail
				{
					DefectName = "Main Engine Overhaul",
					DefectNumber = "O/2018/013",
					SiteType = "Layover",
					StaffType = "Ship Staff",
					Priority = "Recommended Done"
				};

				DefectHeaderDetail = new DefectDetailViewModel(new DefectDetail { HeaderDetail = defectHeaderDetail }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
			}
		}
		#endregion

		#region Override

		/// <summary>
		/// Both loads start before either is awaited, so they run concurrently and WhenAll finishes
		/// once both are done; a blank id skips loading and leaves the previous content in place.
		/// </summary>
		public override async Task RefreshAsync(object parameter)
		{
			_defectWorkOrderId = parameter as string;
			if (!string.IsNullOrWhiteSpace(_defectWorkOrderId))
			{
				// The previous token is released before the token for this refresh is taken, and
				// both loads share that one token.
				ReleaseCurrentCancelationToken();
				var token = GetCurrentCancellationToken();
				await Task.WhenAll(GetDefectRescheduleHistory(_defectWorkOrderId, token), GetDefectHeaderDetail(_defectWorkOrderId, token));
			}
		}

		/// <summary>
		/// Closing is allowed whenever this model is not busy; while it is busy, closing is still
		/// allowed if the history collection exists and reports its own IsBusy.
		/// </summary>
		public override bool CanClose()
		{
			return !IsBusy || (DefectRescheduleHistory != null && DefectRescheduleHistory.IsBusy);
		}
		#endregion

		#region Methods

		/// <summary>
		/// Rebuilds DefectRescheduleHistory as a new collection of row view models. A cancelled
		/// call is swallowed and leaves the list null, so the view then gets an empty collection
		/// instead of the earlier rows.
		/// </summary>
		private async Task GetDefectRescheduleHistory(string dwoId, System.Threading.CancellationToken token)
		{
			List<RescheduleDefectWorkOrder> defectReasonHistoryList = null;
			AddIsBusy();
			try
			{
				defectReasonHistoryList = await VMService.DataService.VesselServiceCoreAPI.GetDefectWORescheduleLog(dwoId, token);
			}
			catch (System.OperationCanceledException) { }
			finally
			{
				// Runs on success, cancellation and any other exception, so the busy count added
				// above is balanced even when an exception propagates.
				RemoveIsBusy();
			}

			if (defectReasonHistoryList != null && defectReasonHistoryList.Any())
			{
				DefectRescheduleHistory = new SpecialisedObservableCollection<RescheduleDefectWorkOrderViewModel>(
					NavigationContext,
					defectReasonHistoryList.Select(x => new RescheduleDefectWorkOrderViewModel(x, NavigationContext)));
			}
			else
			{
				DefectRescheduleHistory = new SpecialisedObservableCollection<RescheduleDefectWorkOrderViewModel>(
						 NavigationContext);
			}
		}

		/// <summary>
		/// Example of the IsCocRequired rule: a DwcId with a COCStatusId equal to the NotRequired
		/// key gives false; the same DwcId with any other non-blank status gives true.
		/// </summary>
		private async Task GetDefectHeaderDetail(string dwoId, System.Threading.CancellationToken token)
		{
			DefectDetail defectHeaderDetailEntity = null;
			AddIsBusy();
			try
			{
				defectHeaderDetailEntity = await VMService.DataService.VesselServiceCoreAPI.GetWODetailForReportDefect(dwoId, token);
			}
			catch (System.OperationCanceledException) { }
			finally
			{
				RemoveIsBusy();
			}

			if (defectHeaderDetailEntity != null)
			{
				DefectHeaderDetail = new DefectDetailViewModel(defectHeaderDetailEntity, NavigationContext);

				//If DWC Id and COC status id has value and status is not set as Not required, then enable COC button
				if (!string.IsNullOrWhiteSpace(DefectHeaderDetail.DwcId) && !string.IsNullOrWhiteSpace(DefectHeaderDetail.COCStatusId) &&
					DefectHeaderDetail.COCStatusId != EnumsHelper.GetKeyValue(DefectCocStatus.NotRequired))
				{
					_isCocRequired = true;
				}
				else
				{
					_isCocRequired = false;
				}

				RaisePropertyChanged(() => IsCocRequired);
			}
			else
			{
				// Covers both a null result and a cancelled call: an empty detail model replaces
				// the old one, and IsCocRequired keeps its previous value.
				DefectHeaderDetail = new DefectDetailViewModel(NavigationContext);
			}
		}
		#endregion
		#region Disposer
		/// <summary>
		/// Both child view models get their own Cleanup before being detached, and base.Cleanup
		/// runs last.
		/// </summary>
		public override void Cleanup()
		{
			if (DefectRescheduleHistory != null)
			{
				DefectRescheduleHistory.Cleanup();
				DefectRescheduleHistory = null;
			}

			if (DefectDetail != null)
			{
				DefectDetail = null;
			}

			if (DefectHeaderDetail != null)
			{
				DefectHeaderDetail.Cleanup();
				DefectHeaderDetail = null;
			}

			base.Cleanup();
		}
		#endregion
	}
}
