/*
 * Tab that lists the notifications of one incident preview. The constructor sets HasPermissions
 * from a module security key. Refresh reads the same key for IsReadOnlyMode, lowers HasPermissions
 * when the incident is closed, then builds and loads a NotificationCollectionViewModel from the
 * preview's identifier and incident date. Cleanup releases that collection.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.HazOcs.ViewModel.Data;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Notification
{
    public class NotificationTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
    {
		private bool _isVesselInManagement;
		private bool _hasPermissions;
		private bool _isReadOnlyMode;
		private NotificationCollectionViewModel _incidentNotifications;

		public bool HasPermissions
		{
			get => _hasPermissions;
			set => Set(() => HasPermissions, ref _hasPermissions, value);
		}

		public bool IsReadOnlyMode
		{
			get => _isReadOnlyMode;
			set => Set(() => IsReadOnlyMode, ref _isReadOnlyMode, value);
		}

		public NotificationCollectionViewModel IncidentNotifications
		{
			get => _incidentNotifications;
			set => Set(() => IncidentNotifications, ref _incidentNotifications, value);
		}

		/// <summary>
		/// The vessel-in-management flag is only stored here and handed to each new notification
		/// collection.
		/// </summary>
		public NotificationTabViewModel(INavigationContext context, bool isVesselInManagement )
            : base(context, "NOTIFICATION", false,false)
        {
			HasPermissions = VMService.ModuleService.GetSecurityKey("HazOcs", "B951F3F3-A013-412B-A685-9A44529C69A4").Permission;
			_isVesselInManagement = isVesselInManagement;
		}

		public NotificationTabViewModel()
			: base(Common.Services.Default.NavigationContext.DesignContext(), "NOTIFICATION", false)
		{
			if (IsInDesignMode)
			{
				IncidentNotifications = new NotificationCollectionViewModel();
			}
		}

		public override void Refresh(HazOccPreviewResponseViewModel parameter)
		{
			// Read again on every refresh, so a change in the key shows up the next time the tab
			// refreshes.
			IsReadOnlyMode = !VMService.ModuleService.GetSecurityKey("HazOcs", "B951F3F3-A013-412B-A685-9A44529C69A4").Permission;
			// Reads the base Parameter property, not the argument; because HasPermissions is only
			// ANDed here, once false it stays false for this instance.
			SetPermissions();

			if (parameter != null)
			{
				// Requires IncidentDate to have a value, since .Value is read without a check.
				IncidentNotifications = new NotificationCollectionViewModel(NavigationContext, parameter.Identifier, parameter.IncidentDate.Value, _isVesselInManagement);

				IncidentNotifications.Refresh();
			}

		}

		private void SetPermissions()
		{
			if (Parameter?.IncidentCommon != null)
			{
				HasPermissions = !Parameter.IncidentCommon.IsClosed && HasPermissions;
			}
		}

		public override void Cleanup()
		{
			if (_incidentNotifications != null)
			{
				_incidentNotifications.Cleanup();
				_incidentNotifications = null;
			}
			base.Cleanup();
		}
	}
}
