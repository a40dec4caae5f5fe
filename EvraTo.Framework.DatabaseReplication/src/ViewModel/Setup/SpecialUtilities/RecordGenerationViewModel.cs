/*
 * Screen for asking the replication service to generate a manual change log for one record. The
 * user picks a site and a table from two lookup controls, whose callbacks copy the site id and
 * table name into a ManualChangeLogRequestViewModel. The command is enabled while this view or the
 * request is dirty, and any change to the request, the lookups or the dirty state re-evaluates it.
 * Saving validates the request, calls GenerateManualChangeLog, shows the outcome, clears the dirty
 * state and closes the view.
 */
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
    public class RecordGenerationViewModel : BaseNavigationViewModel
    {
        #region Fields

		private ReplicationSiteDetailsLookupControlViewModel _siteListLookupControl;
		private TableNameLookupControlViewModel _tableNameLookupControl;
		/// <summary>
		/// Holds the request sent to the service; its PropertyChanged is subscribed in Initialise
		/// and unsubscribed in Cleanup.
		/// </summary>
		private ManualChangeLogRequestViewModel _recordGenerationDetail;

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
		/// Regenerate command
		/// </summary>
		public RelayCommand RegenerateCommand
		{
			// The command is created on first access, so it can be null until a binding reads this
			// property.
			get { return _regenerateCommand ?? (_regenerateCommand = new RelayCommand(Save, CanSave)); }
		}

		#endregion

        #region Constructor

		public RecordGenerationViewModel()
			: base("Record Generation", "Record Generation", null)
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
			// Each lookup receives a callback that is invoked with the newly selected item.
			SiteListLookupControl = new ReplicationSiteDetailsLookupControlViewModel(NavigationContext, SiteListLookupControl_SelectedItemChanged);
			TableNameLookupControl = new TableNameLookupControlViewModel(NavigationContext, TableNameLookupControl_SelectedItemChanged);
			RecordGenerationDetail = new ManualChangeLogRequestViewModel(NavigationContext);
			// Subscribing lets edits to the request re-evaluate CanSave.
			RecordGenerationDetail.PropertyChanged += RecordGenerationDetail_PropertyChanged;
			RemoveIsBusy();
		}
		/// <summary>
		/// CanSave reads IsDirty, so the command state is refreshed whenever it changes.
		/// </summary>
		protected override void OnIsDirtyChanged()
		{
			RaiseCommandChanges();
			base.OnIsDirtyChanged();
		}
		public override void RaiseCommandChanges()
		{
			// The null check covers the time before anything has read RegenerateCommand.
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
			// Clears the dirty flag before the children are cleaned up and set to null.
			ClearIsDirty();
			if (SiteListLookupControl != null)
			{
				SiteListLookupControl.Cleanup();
				SiteListLookupControl = null;
			}
			if (RecordGenerationDetail != null)
			{
				// Unsubscribes before cleanup so the request no longer holds a reference back to
				// this view model.
				RecordGenerationDetail.PropertyChanged -= RecordGenerationDetail_PropertyChanged;
				RecordGenerationDetail.Cleanup();
				RecordGenerationDetail = null;
			}
			if (TableNameLookupControl != null)
			{
				TableNameLookupControl.Cleanup();
				TableNameLookupControl = null;
			}

			// Nulling the field makes the next read of RegenerateCommand build a fresh command.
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
					// A selection without an entity sets SitId to null instead of keeping the old
					// site.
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
				// Copies the chosen table's name into the request before the command state is
				// refreshed.
				RecordGenerationDetail.TableName = selectedTable.Entity.TableName;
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
			// Enabled when either this view model or the request has unsaved changes, even if the
			// request would fail validation.
			return (IsDirty || (RecordGenerationDetail != null && RecordGenerationDetail.IsDirty));
		}

		/// <summary>
		/// RelayCommand, saves the contents of models managed in this view model.
		/// </summary>
		private async void Save()
		{
			// Save must return void to fit RelayCommand's Action, so it only awaits the
			// Task-returning method.
			await SaveRecordGenerationDetail();
		}

		private async Task SaveRecordGenerationDetail()
		{
			// Starts non-null, so the generic failure alert appears only when the service call
			// itself returns null.
			ReplicationUpdateResponse<bool> result = new ReplicationUpdateResponse<bool>();
			if (RecordGenerationDetail != null && RecordGenerationDetail.Entity != null && RecordGenerationDetail.Validate())
			{
				if (RecordGenerationDetail.Validate())
				{
					ReleaseCurrentCancelationToken();
					var token = CreateCurrentCancelationToken();
					AddIsBusy();
					try
					{
						// A cancelled call leaves result at its initial value, and the outcome
						// alert still follows.
						result = await VMService.DataService.ReplicationCoreAPI.GenerateManualChangeLog(RecordGenerationDetail.Entity, token);

					}
					catch (OperationCanceledException)
					{

					}
					finally
					{
						// Reached after success, cancellation or failure, keeping the busy count balanced.
						RemoveIsBusy();
					}

					if (result != null)
					{
						// A false Result shows the server's message as the error text.
						if (result.Result)
						{
							VMService.DialogService.AlertOnUI(MessageType.Information, "Record generated successfully.");
						}
						else
						{
							VMService.DialogService.AlertOnUI(MessageType.Error, result.Message);
						}
					}
					else
					{
						VMService.DialogService.AlertOnUI(MessageType.Error, "Record generation failed.");
					}
					//set dirty to false to close the view
					ClearIsDirty();
					// The view closes after every outcome, whether success, an error message or a
					// null response.
					CloseAfterSave();
				}

			}
		}
		#endregion
	}
}
