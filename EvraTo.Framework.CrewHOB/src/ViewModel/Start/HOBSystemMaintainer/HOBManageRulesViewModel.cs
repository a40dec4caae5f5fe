/*
 * Loads the HOB master rules filtered by an active-status choice and keeps that list in step with
 * an add/edit dialog. Initialise builds the status choices from the CrweHOBMasterRuleStatus values
 * and selects Active, and that selection's setter reloads the whole list. Both commands open the
 * same dialog, with the selected rule's HMRId or with null. A string message on
 * "HOBRulesSaveDetailsToken" makes the class fetch that one rule, update or insert its row, and
 * re-sort the list by name. Cleanup unregisters the message and releases the lists and the
 * selection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.CrewHOB.ViewModel.Data.Enumerations;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.CrewHOB.ViewModel.Start.HOBSystemMaintainer
{
	/// <summary>
	/// Class (ViewModel) for Manage Rules.
	/// </summary>
	public class HOBManageRulesViewModel : BaseNavigationViewModel
	{
		#region Fields

		private SpecialisedObservableCollection<HobReportMasterRuleDetailsViewModel> _manageRulesList;
		private HobReportMasterRuleDetailsViewModel _selectedRules;

		private List<Lookup> _masterRuleActiveStatusList;
		private Lookup _selectedMasterRuleActiveStatus;
		#endregion


		#region Properties

		public SpecialisedObservableCollection<HobReportMasterRuleDetailsViewModel> ManageRulesList
		{
			get
			{
				return _manageRulesList;
			}

			set
			{
				Set(() => ManageRulesList, ref _manageRulesList, value);
			}
		}

		public HobReportMasterRuleDetailsViewModel SelectedRules
		{
			get
			{
				return _selectedRules;
			}

			set
			{
				// Set returns true only when the value really changed, so EditRuleCommand
				// re-checks CanEditRule only on a real change of selection.
				if (Set(() => SelectedRules, ref _selectedRules, value))
				{
					RaiseCommandChanges();
				}
			}
		}

		public List<Lookup> MasterRuleActiveStatusList
		{
			get { return _masterRuleActiveStatusList; }
			set { Set(() => MasterRuleActiveStatusList, ref _masterRuleActiveStatusList, value); }
		}

		public Lookup SelectedMasterRuleActiveStatus
		{
			get
			{
				return _selectedMasterRuleActiveStatus;
			}
			set
			{
				if (Set(() => SelectedMasterRuleActiveStatus, ref _selectedMasterRuleActiveStatus, value))
				{
					if (SelectedMasterRuleActiveStatus != null)
					{
						// Any identifier other than Active or Inactive, such as All, leaves this
						// null, and null is what the list call receives.
						bool? masterRuleActiveStatus = null;

						if (SelectedMasterRuleActiveStatus.Identifier == EnumsHelper.GetKeyValue(CrweHOBMasterRuleStatus.Active))
						{
							masterRuleActiveStatus = true;
						}
						else if (SelectedMasterRuleActiveStatus.Identifier == EnumsHelper.GetKeyValue(CrweHOBMasterRuleStatus.Inactive))
						{
							masterRuleActiveStatus = false;
						}

						// The task is discarded, not awaited, so the setter returns before the
						// list has been reloaded.
						_ = GetHobMasterRulesListAsync(masterRuleActiveStatus);
					}
				}
			}
		}

		RelayCommand _addRuleCommand;
		public RelayCommand AddRuleCommand
		{
			get
			{
				// The command is created once, on first read, and has no CanExecute, so adding is
				// always available.
				return _addRuleCommand = _addRuleCommand ?? new RelayCommand(AddRule);
			}
		}
		RelayCommand _editRuleCommand;
		public RelayCommand EditRuleCommand
		{
			get
			{
				// CanEditRule ties the Edit button to SelectedRules being non-null;
				// RaiseCommandChanges re-evaluates it.
				return _editRuleCommand ?? (_editRuleCommand = new RelayCommand(EditRule, CanEditRule));
			}
		}
		#endregion

		#region Constructor

		public HOBManageRulesViewModel() : base("Manage Rules", "Manage Rules", null)
		{
			// The handler is registered under a token, so it only receives strings sent with
			// "HOBRulesSaveDetailsToken"; Cleanup unregisters with the same token.
			Messenger.Default.Register<string>(this, "HOBRulesSaveDetailsToken", OnHOBRulesSave);
		}

		#endregion

		#region Fuctional Methods
		bool CanEditRule()
		{
			return SelectedRules != null;
		}
		void EditRule()
		{
			this.VMService.ModuleNavigationService.CrewHOBNavigation.NavigateAddEditHOBManageRulesDialogView(this.NavigationContext, SelectedRules.HMRId);
		}
		void AddRule()
		{
			this.VMService.ModuleNavigationService.CrewHOBNavigation.NavigateAddEditHOBManageRulesDialogView(this.NavigationContext, null);
		}

		void OnHOBRulesSave(string hmrId)
		{
			// Blank or whitespace ids are ignored, so nothing is fetched.
			if (!string.IsNullOrWhiteSpace(hmrId))
			{
				_ = GetHobReportMasterRuleDetailsById(hmrId);
			}
		}

		private async Task GetHobReportMasterRuleDetailsById(string hmrId)
		{
			this.AddIsBusy();

			// The token is released and then replaced; GetHobMasterRulesListAsync releases the
			// same current token before its own call.
			this.ReleaseCurrentCancelationToken();
			var token = this.CreateCurrentCancelationToken();

			HobReportMasterRuleDetails manageRule = null;
			try
			{
				// A cancelled call leaves manageRule null, so the list is left unchanged.
				manageRule = await this.VMService.DataService.CrewingDataserviceAPI.GetHobReportMasterRuleDetailsById(hmrId, token);
			}
			catch (System.OperationCanceledException)
			{

			}
			finally
			{
				this.RemoveIsBusy();
			}

			if (manageRule != null)
			{
				if (this.ManageRulesList != null)
				{
					// An existing row is updated field by field, in place, rather than replaced,
					// and the dirty flags of this context and its parent are cleared.
					if (this.ManageRulesList.Any(x => x.HMRId == hmrId))
					{
						var data = this.ManageRulesList.FirstOrDefault(x => x.HMRId == hmrId);
						data.HMRName = manageRule.HMRName;
						data.HMRDescriprion = manageRule.HMRDescriprion;
						data.IsActive = manageRule.IsActive;
						data.UpdatedBy = manageRule.UpdatedBy;
						data.UpdatedOn = manageRule.UpdatedOn;
						data.HMRShortCode = manageRule.HMRShortCode;
						if (this.NavigationContext != null)
						{
							this.NavigationContext.ParentNavigationContext.ClearIsDirty();
							this.NavigationContext.ClearIsDirty();
						}
					}
					else
					{
						// A new rule is added only if it fits the current filter: with Inactive
						// selected, a saved rule whose IsActive is true is not shown.
						if ((SelectedMasterRuleActiveStatus != null) && 
							(SelectedMasterRuleActiveStatus.Identifier == EnumsHelper.GetKeyValue(CrweHOBMasterRuleStatus.All) ||
							(SelectedMasterRuleActiveStatus.Identifier == EnumsHelper.GetKeyValue(CrweHOBMasterRuleStatus.Active) && manageRule.IsActive) ||
							(SelectedMasterRuleActiveStatus.Identifier == EnumsHelper.GetKeyValue(CrweHOBMasterRuleStatus.Inactive) && !manageRule.IsActive))
							)
						{
							this.ManageRulesList.Add(new HobReportMasterRuleDetailsViewModel(manageRule, this.NavigationContext));
						}
					}
					// ToList takes a sorted copy first; OrderBy alone is lazy and would read a
					// list that Clear has just emptied.
					var temp = this.ManageRulesList.OrderBy(x => x.HMRName).ToList();

					if (this.ManageRulesList.Any())
					{
						this.ManageRulesList.Clear();
					}

					this.ManageRulesList.AddRange(temp);
				}
			}
		}

		public async Task GetHobMasterRulesListAsync(bool? masterRuleActiveStatus)
		{
			// Old rows are removed before the request, so the list is empty while it loads and
			// stays empty if the call is cancelled.
			if (this.ManageRulesList != null && this.ManageRulesList.Any())
			{
				this.ManageRulesList.Clear();
			}

			this.ReleaseCurrentCancelationToken();

			List<HobReportMasterRuleDetails> data = null;

			this.AddIsBusy();
			try
			{
				data = await this.VMService.DataService.CrewingDataserviceAPI.GetHobReportMasterRuleDetailsList(masterRuleActiveStatus, this.GetCurrentCancellationToken());
			}
			catch (System.OperationCanceledException)
			{

			}
			this.RemoveIsBusy();

			// A null or empty result adds nothing.
			if (data != null && data.Any())
			{
				this.ManageRulesList.AddRange(data.Select(x => new HobReportMasterRuleDetailsViewModel(x, this.NavigationContext)));
			}
		}

		#endregion

		#region Override

		protected override void Initialise()
		{

			this.ManageRulesList = new SpecialisedObservableCollection<HobReportMasterRuleDetailsViewModel>();

			// One Lookup is made for each status value, holding its key as Identifier and its
			// description as the displayed text.
			this.MasterRuleActiveStatusList = EnumsHelper.GetValues<CrweHOBMasterRuleStatus>().Select(x => new Lookup()
			{
				Identifier = EnumsHelper.GetKeyValue(x),
				Description = EnumsHelper.GetDescription(x)
			}).ToList();

			// This must come after ManageRulesList is created, because the setter starts the first
			// load into that collection.
			this.SelectedMasterRuleActiveStatus = MasterRuleActiveStatusList.Find(x => x.Identifier == EnumsHelper.GetKeyValue(CrweHOBMasterRuleStatus.Active));

			base.Initialise();
		}

		public override void RaiseCommandChanges()
		{
			if (this.EditRuleCommand != null)
			{
				this.EditRuleCommand.RaiseCanExecuteChanged();
			}

			base.RaiseCommandChanges();
		}

		public override void Cleanup()
		{
			// The token and the handler must both match the registration in the constructor for
			// the message to be removed.
			Messenger.Default.Unregister<string>(this, "HOBRulesSaveDetailsToken", new System.Action<string>(OnHOBRulesSave));

			if (_manageRulesList != null)
			{
				_manageRulesList.Cleanup();
				_manageRulesList = null;
			}

			if (_selectedRules != null)
			{
				// The selected row is cleaned up on its own as well as through the list.
				_selectedRules.Cleanup();
				_selectedRules = null;
			}

			if (MasterRuleActiveStatusList != null)
			{
				MasterRuleActiveStatusList.Clear();
				MasterRuleActiveStatusList = null;
			}
			if (SelectedMasterRuleActiveStatus != null)
			{
				// Setting null through the property does not reload, because the setter only loads
				// for a non-null status.
				SelectedMasterRuleActiveStatus = null;
			}

			base.Cleanup();
		}
		#endregion
	}
}
