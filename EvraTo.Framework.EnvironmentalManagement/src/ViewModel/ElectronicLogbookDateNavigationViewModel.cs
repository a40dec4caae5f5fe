/*
 * Lets the user set a vessel's logbook lock date and saves it as the vessel-specific
 * LogBookAllowedBackDateFrom attribute. RefreshAsync stores the incoming
 * EnvironmentalManagementParameter, and setting EnvLogBookLockDate enables SaveCommand. A
 * successful save shows a message, sends the parameter on the "EnvLogBookDateChange" token and
 * closes the view; Close sends the same message.
 */
namespace EvraTo.Framework.EnvironmentalManagement.ViewModel
{
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.Common;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
    using EvraTo.Framework.Common.ViewModel;

    public class ElectronicLogbookDateNavigationViewModel:BaseNavigationViewModel
    {
		#region Property

		/// <summary>
		/// Set to true after a successful save, just before the close command re-queries its state.
		/// </summary>
		private bool _isSaveHit;
        private EnvironmentalManagementParameter _envParameter;
        private DateTime? _envLogBookLockDate;
        private RelayCommand _saveCommand;

		public EnvironmentalManagementParameter EnvParameter
		{
			get { return _envParameter; }
			set { Set(() => EnvParameter, ref _envParameter, value); }
		}

		public DateTime? EnvLogBookLockDate
		{
			get { return this._envLogBookLockDate; }
			// Raising CanExecuteChanged here enables or disables SaveCommand as a date is picked
			// or cleared.
			set { Set(() => EnvLogBookLockDate, ref this._envLogBookLockDate, value); if (this.SaveCommand != null) { this.SaveCommand.RaiseCanExecuteChanged(); } }
		}

		public RelayCommand SaveCommand
		{
			get
			{
				return this._saveCommand ?? (this._saveCommand = new RelayCommand(this.Save, this.CanSave));
			}
		}

		#endregion
		public ElectronicLogbookDateNavigationViewModel():base("Environment Logbook Date", "Environment Logbook Date",null)
        {
                       
        }
		public override void Close()
		{
			// Listeners registered for the "EnvLogBookDateChange" token receive EnvParameter on
			// every close, whether or not a save happened.
			Messenger.Default.Send(EnvParameter, "EnvLogBookDateChange");
			base.Close();
		}

		public override async Task RefreshAsync(object parameter)
		{
			// Becomes null if the parameter is not an EnvironmentalManagementParameter; Save reads
			// EnvParameter.VesselId, so it needs a non-null parameter.
			EnvParameter = parameter as EnvironmentalManagementParameter;
		}

		private bool CanSave()
		{
			return EnvLogBookLockDate.HasValue;
		}

		/// <summary>
		/// Builds a single-item attribute list holding the chosen date and starts SaveAsync without
		/// awaiting it.
		/// </summary>
		private void Save()
		{
			var attributeList = new List<VesselSpecificAttribute>
						   {
							   new VesselSpecificAttribute
								{
									VlkIdLookupCode = EnumsHelper.GetKeyValue(VesselSpecificAttributeType.LogBookAllowedBackDateFrom),
									VesId = EnvParameter.VesselId,
									ValueDate = EnvLogBookLockDate, IsDeleted = false,
									AttributeDescription = EnumsHelper.GetDescription(VesselSpecificAttributeType.LogBookAllowedBackDateFrom)
							   }
						   };
			Task task = this.SaveAsync(attributeList);
		}

		private async Task SaveAsync(List<VesselSpecificAttribute> attributeList)
		{
			// Replaces the current cancellation token with a freshly created one before the
			// service call.
			this.ReleaseCurrentCancelationToken();
			CancellationToken token = this.CreateCurrentCancelationToken();

			this.AddIsBusy();
			UpdateResponse<List<VesselSpecificAttribute>> response = null;
			try
			{
				response = await this.VMService.DataService.VesselServiceCoreAPI.SaveVesselSpecificAttributeDetail(attributeList, true, token);
				
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				this.RemoveIsBusy();
			}
			// A cancelled save leaves response null, so no message is shown, nothing is sent and
			// the view stays open.
			if (response != null)
			{
				this.VMService.DialogService.AlertOnUI(MessageType.Info, string.Format("Logbook start date saved successfully for {0}", EnvParameter.VesselName));
				Messenger.Default.Send(EnvParameter, "EnvLogBookDateChange");
                this._isSaveHit = true;
                this.CloseCommand.RaiseCanExecuteChanged();
                this.CloseAfterSave();
            }
        }

		public override void Cleanup()
		{ 
			base.Cleanup();
		}
	}
}
