using System;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DatabaseReplication.Lookups;
using EvraTo.Contracts.Custom.Replication;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Setup.SpecialUtilities
{
    /// <summary>
    /// Screen that requests one record for a chosen site and table by sending a manual conflict
    /// request. The command is enabled only while dirty.
    /// </summary>
    public class RecordRequestViewModel : BaseNavigationViewModel
    {
        #region Fields

		private ReplicationSiteDetailsLookupControlViewModel _siteListLookupControl;
		private TableNameLookupControlViewModel _tableNameLookupControl;
		private ManualChangeLogRequestViewModel _recordGenerationDetail;
		private int _tableId;

		private RelayCommand _regenerateCommand;

		#endregion

        #region Properties

		/// <summary>
		/// Lookup control view model for the replication sites.
		/// </summary>
		public ReplicationSiteDetailsLookupControlViewModel SiteListLookupControl
		{
			get { return _siteListLookupControl; }
			set { Set(() => SiteListLookupControl, ref _siteListLookupControl, value); }
		}

		/// <summary>
		/// Lookup control view model for the table names.
		/// </summary>
		public TableNameLookupControlViewModel TableNameLookupControl
		{
			get { return _tableNameLookupControl; }
			set
			{
				// Set returns false for the same reference, so command state is raised only on an
				// actual change.
				if (Set(() => TableNameLookupControl, ref _tableNameLookupControl, value))
				{
					RaiseCommandChanges();
				}
			}
		}

		/// <summary>
		/// View model wrapper
		/// </summary>
		public ManualChangeLogRequestViewModel RecordGenerationDetail
		{
			get { return _recordGenerationDetail; }
			set { Set(() => RecordGenerationDetail, ref _recordGenerationDetail, value); }
		}

		/// <summary>
		/// Request command
		/// </summary>
		public RelayCommand RegenerateCommand
		{
			// Created lazily, so RaiseCommandChanges must null-check the field.
			get { return _regenerateCommand ?? (_regenerateCommand = new RelayCommand(Save, CanSave)); }
		}

		#endregion

        #region Constructor

		public RecordRequestViewModel()
			: base("Record Request", "Record Request", null)
		{
		}

		#endregion

        #region Event Overrides

		/// <summary>
		/// Owning view has been loaded, common place to kick off async calls to get initial data.
		/// </summary>
		protected override void Initialise()
		{
			AddIsBusy();
			SiteListLookupControl = new ReplicationSiteDetailsLookupControlViewModel(NavigationContext, SiteListLookupControl_SelectedItemChanged);
			TableNameLookupControl = new TableNameLookupControlViewModel(NavigationContext, TableNameLookupControl_SelectedItemChanged);
			RecordGenerationDetail = new ManualChangeLogRequestViewModel(NavigationContext);
			// Detail edits re-evaluate CanSave through this handler, and Cleanup detaches it
			// again.
			RecordGenerationDetail.PropertyChanged += RecordGenerationDetail_PropertyChanged;
			RemoveIsBusy();
		}
		protected override void OnIsDirtyChanged()
		{
			RaiseCommandChanges();
			base.OnIsDirtyChanged();
		}
		public override void RaiseCommandChanges()
		{
			if (_regenerateCommand != null)
			{
				_regenerateCommand.RaiseCanExecuteChanged();
			}
			base.RaiseCommandChanges();
		}
		/// <summary>
		/// Recursively clean up all the used resources
		/// </summary>
		public override void Cleanup()
		{
			// Dirty state is cleared first so teardown of the children raises no unsaved-changes
			// handling.
			ClearIsDirty();
			if (SiteListLookupControl != null)
			{
				SiteListLookupControl.Cleanup();
				SiteListLookupControl = null;
			}
			if (RecordGenerationDetail != null)
			{
				RecordGenerationDetail.PropertyChanged -= RecordGenerationDetail_PropertyChanged;
				RecordGenerationDetail.Cleanup();
				RecordGenerationDetail = null;
			}
			if (TableNameLookupControl != null)
			{
				TableNameLookupControl.Cleanup();
				TableNameLookupControl = null;
			}

			_regenerateCommand = null;

			base.Cleanup();

		}

		#endregion

        #region Support Methods

		private void SiteListLookupControl_SelectedItemChanged(BaseScrollItem<SiteDetail> selectedSite)
		{
			if (RecordGenerationDetail != null)
			{
				if (selectedSite != null && selectedSite.Entity != null)
				{
					// A missing site clears SitId to null, and the cast in the request then
					// throws.
					RecordGenerationDetail.SitId = selectedSite.Entity.SiteId;
				}
				else
					RecordGenerationDetail.SitId = null;
			}

			RaiseCommandChanges();

		}

		private void TableNameLookupControl_SelectedItemChanged(TableDetailViewModel selectedTable)
		{
			if (selectedTable != null && selectedTable.Entity != null)
			{
				RecordGenerationDetail.TableName = selectedTable.Entity.TableName;
				_tableId = selectedTable.Entity.TableId;
			}

			RaiseCommandChanges();

		}

		void RecordGenerationDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs evenetArgument)
		{
			//Property change calls the CanSave and will update the enabling of the Save command
			RaiseCommandChanges();
		}

		/// <summary>
		/// RelayCommand, indicates whether or not the command should be enabled
		/// </summary>
		private bool CanSave()
		{
			// Enabled on dirtiness alone; Validate runs only at save time.
			return (IsDirty || (RecordGenerationDetail != null && RecordGenerationDetail.IsDirty));
		}

		/// <summary>
		/// RelayCommand, saves the contents of models managed in this view model.
		/// </summary>
		private async void Save()
		{
			await SaveRecordGenerationDetail();
		}

		private async Task SaveRecordGenerationDetail()
		{
			// Defaults to false, so a cancelled call reports the failure alert.
			bool result = false;
			if (RecordGenerationDetail != null && RecordGenerationDetail.Entity != null && RecordGenerationDetail.Validate())
			{
				if (RecordGenerationDetail.Validate())
				{
					ReleaseCurrentCancelationToken();
					var token = CreateCurrentCancelationToken();
					AddIsBusy();
					try
					{
						ManualConflictRequest request = new ManualConflictRequest()
						{
							SiteId =(int) RecordGenerationDetail.Entity.SitId,
							TableId = _tableId,
							PrimaryKeyValues = RecordGenerationDetail.Entity.PrimaryKeyValue

						};
						result = await VMService.DataService.ReplicationCoreAPI.AddManualConflictRequest(request, token);

					}
					catch (OperationCanceledException)
					{

					}
					catch (Exception)
					{
						// result stays false, so the failure alert is shown below.
					}
					// Runs after success, cancellation or failure, so the busy count stays balanced.
					RemoveIsBusy();

					if (result)
					{
						VMService.DialogService.AlertOnUI(MessageType.Information, "Record requested successfully.");
					}
					else
					{
						VMService.DialogService.AlertOnUI(MessageType.Error, "Record generation failed.");
					}
					//set dirty to false to close the view
					ClearIsDirty();
					CloseAfterSave();
				}

			}
		}
		#endregion
	}
}
