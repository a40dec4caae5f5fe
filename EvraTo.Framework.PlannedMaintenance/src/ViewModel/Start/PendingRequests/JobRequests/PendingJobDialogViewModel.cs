/*
 * Backs a dialog with two tabs for a selected vessel: pending job requests and job request
 * history. The overridden Refresh saves its parameter, reads the vessel and parent id from it,
 * builds the tab collection on first use, and then refreshes it. A messenger registration re-runs
 * Refresh with the last saved parameter when true is sent on the process-request token. Cleanup
 * removes that registration and disposes the tabs.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PendingRequests.JobRequests
{
    public class PendingJobDialogViewModel : BaseNavigationViewModel
	{
		#region Fields

		private string _vesselId;
		private string _parentId;

		private UserMenuItem _selectedVessel;

		private object _parameter;
		
		
		public TabCollectionViewModel Items
		{
			get => _items;
			set => Set(() => Items, ref _items, value);
		}
		private TabCollectionViewModel _items;

		#endregion

		#region Constructor

		public PendingJobDialogViewModel() : base("Pending Job Requests", "Pending job requests dialog.")
		{
			Messenger.Default.Register<bool>(this, Constant.ProcessRequestToken, RefreshJobs);

			if (IsInDesignMode) // design mode
			{
				this.Items = new TabCollectionViewModel(Common.Services.Default.NavigationContext.DesignContext(), 
														new PendingJobsTabViewModel(), 
														new JobRequestHistoryTabViewModel());
			}
		}
		
		#endregion

		#region Methods

		private void RefreshJobs(bool shouldRefresh)
		{
			if (shouldRefresh)
			{
				// Reuses the parameter saved by ExtractParameters; if no Refresh has run yet it is
				// null, so no vessel is read and the tabs are built with a null vessel.
				Refresh(_parameter);
			}
		}

		protected override void Refresh(object parameter)
		{
			// save copy of the parameter
			this.ExtractParameters(parameter);
			
			// initialise items that need initialisation
			this.InitialiseTabs();
			
			// refresh any initialised items
			this.RefreshTabs();
		}

		private void ExtractParameters(object parameter)
		{
			_parameter = parameter;
			
			if (_parameter is Dictionary<string, object>)
			{
				if (_parameter is Dictionary<string, object> parameters)
				{
					// Both keys must be present or the indexer throws; a non-UserMenuItem value
					// becomes null, and a null ParentId becomes an empty string.
					_selectedVessel = parameters["SelectedVessel"] as UserMenuItem;
					_parentId = Convert.ToString(parameters["ParentId"]);

					// required to automatically set breadcrumb
					if (_selectedVessel != null)
					{
						_vesselId = _selectedVessel.Identifier;
					}
				}
			}
		}

		private void InitialiseTabs()
		{
			// The tabs are built only once, so a later Refresh with a different vessel keeps the
			// vessel they were first built with.
			if (_items == null)
				Items = new TabCollectionViewModel(NavigationContext, new PendingJobsTabViewModel(NavigationContext, _selectedVessel) { CloseAction = CloseAfterSave }, new JobRequestHistoryTabViewModel(NavigationContext, _selectedVessel));
		}

		private void RefreshTabs()
		{
			if (_items != null)
			{
				Items.Refresh(null);
			}
		}

		public override void Cleanup()
		{
			Messenger.Default.Unregister<bool>(this, Constant.ProcessRequestToken, RefreshJobs);
			
            //dispose all tabs
            if (_items != null)
			{
				Items.Cleanup();
				// Clearing the field lets a later Refresh build fresh tabs.
				this._items = null;
			}

			if (_selectedVessel != null)
			{
				_selectedVessel = null;
			}

			base.Cleanup();
		}
		#endregion
	}
}
