/*
 * Wraps a WorkOrderHistoryResponse entity, exposing completed and closed dates through
 * write-through setters and two commands that are created lazily. The navigate command branches on
 * the work order status. A status equal to the RP key opens the work order itself with blue ribbon
 * actions and this record's ID as the parent. Any other status opens the work history detail view
 * with the history and job ids and both reject flags off. Both branches identify the vessel by
 * _vesselId as a vessel menu item. Cleanup drops the external callback and both commands before
 * the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;

namespace EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance
{
    public partial class WorkOrderHistoryResponseViewModel : BaseEntityWrapper<WorkOrderHistoryResponse>
    {

        #region Public Properties

        /// <summary>
        /// Gets or Sets WOCompletedDate
        /// </summary>
        public Nullable<DateTime> WOCompletedDate
        {
            get
            {
				return Entity == null ? null : Entity.WOCompletedDate;
			}
            set
            {
                if (Entity != null)
                {
                    OnWOCompletedDateChanging(ref value);
                    // Only a different value updates the entity, marks the wrapper dirty and fires
                    // the Changed hook.
                    if (!Object.Equals(Entity.WOCompletedDate, value))
                    {
                        Entity.WOCompletedDate = value;
                        AddConditionalIsDirty();
                        OnWOCompletedDateChanged();
                    }
                    // The notification is raised whenever an entity exists, even if the value was
                    // unchanged.
                    RaisePropertyChanged(() => WOCompletedDate);
                }
            }
        }

        /// <summary>
        /// Gets or Sets WOClosedDate
        /// </summary>
        public Nullable<DateTime> WOClosedDate
        {
            get
            {
				return Entity == null ? null : Entity.WOClosedDate;
			}
            set
            {
                if (Entity != null)
                {
                    OnWOClosedDateChanging(ref value);
                    // Two nulls compare equal, so clearing an empty closed date does not mark the
                    // wrapper dirty.
                    if (!Object.Equals(Entity.WOClosedDate, value))
                    {
                        Entity.WOClosedDate = value;
                        AddConditionalIsDirty();
                        OnWOClosedDateChanged();
                    }
                    RaisePropertyChanged(() => WOClosedDate);
                }
            }
        }

		private RelayCommand _unlinkCommand;

        public RelayCommand UnlinkCommand
        {
            get
            {
                // The command runs UnLinkedWorkOrder, and the instance is reused until Cleanup
                // clears the field.
                return _unlinkCommand ?? (_unlinkCommand = new RelayCommand(UnLinkedWorkOrder));
            }
        }

		private RelayCommand _navigateToWorkOrderHistoryCommand;

        public RelayCommand NavigateToWorkOrderHistoryCommand
        {
            get
            {
                return _navigateToWorkOrderHistoryCommand ?? (_navigateToWorkOrderHistoryCommand = new RelayCommand(NavigateToWorkOrderHistory));
            }
        }

		/// <summary>
		/// This callback is cleared in Cleanup so the subscriber is no longer referenced.
		/// </summary>
		public Action OnExternalRaiseChange;
		/// <summary>
		/// This is used as the Identifier of the selected vessel in both navigation branches; if it
		/// was never set, that Identifier is null.
		/// </summary>
		private string _vesselId;
		private string _vesselName;
		private bool _isAlreadyMapped;
		private bool _isDeleted;



        #endregion




        #region Methods

        private void NavigateToWorkOrderHistory()
        {
			// Only the RP status key takes the work order route; every other status value takes
			// the history route.
			if (WorkOrderStatusId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(PpmJobStatus.RP))
			{
                // ParentId carries this record's ID, and ShowBlueRibbonActions is turned on only
                // in this branch.
                var navParameter = new PMSNavigationParameter
                {
                    WorkOrderId = WorkOrderId,
                    ScheduleTaskId = ScheduleTaskId,
                    ComponentId = ComponentId,
                    ParentId = ID,
                    ShowBlueRibbonActions = true,
                    SelectedVessel = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem
                    {
                        Identifier = _vesselId,
                        UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel
                    }
                };
                // This route passes no NavigationContext, unlike the history route below.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(navParameter);
			}
			else
			{
				// The history route adds WorkOrderHistoryId and JobId, sets no ParentId and turns
				// both reject flags off.
				var navParameter = new PMSNavigationParameter
				{
					SelectedVessel = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem
					{
						Identifier = _vesselId,
						UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel
					},
					WorkOrderId = WorkOrderId,
                    WorkOrderHistoryId = WorkOrderHistoryId,
					ScheduleTaskId = ScheduleTaskId,
					ComponentId = ComponentId,
					JobId = JobId,
                    IsRejectRWDView=false,
                    IsRWDRejected=false,
				};
				// The history detail is opened within this view model's NavigationContext.
				VMService.ModuleNavigationService.PlannedMaintenance.NavigateToViewWorkHistoryDetail(NavigationContext, navParameter);
            }
		}

		public override void Cleanup()
        {
            if (OnExternalRaiseChange != null)
                OnExternalRaiseChange = null;

            // Once the fields are nulled, a later read of either command property builds a new
            // command.
            if (_navigateToWorkOrderHistoryCommand != null)
                _navigateToWorkOrderHistoryCommand = null;

            if (_unlinkCommand != null)
                _unlinkCommand = null;

            // Base cleanup runs after the local references are dropped.
            base.Cleanup();
        }
		#endregion
	}
}
