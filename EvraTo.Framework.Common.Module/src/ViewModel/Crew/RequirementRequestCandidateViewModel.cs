/*
 * Shows the endorsed candidates of one crew requirement and lets the user open a candidate's
 * summary or change the recruitment status. Refresh stores the requirement id and starts
 * GetCrewRecruitmentData. That method fetches the candidates, wraps them, and subscribes to
 * selection changes so EditCommand's enabled state follows the selection. Status edits go through
 * a dialog. The constructor registers for a message named "EditRecruitmentStatus" plus the
 * navigation context ID; its handler reloads the list with a flag set. If every candidate is then
 * rejected or surplus, the handler opens the requirement status update. Cleanup unregisters the
 * message and releases the list.
 */
using System;
namespace EvraTo.Framework.Common.Module.ViewModel.Crew
{
    using ModuleNavigation.Common;
    using ModuleNavigation.Crew;
    using Common.Module.ViewModelBase;
    using Framework.Common.ViewModel;
    using Resource.Common.Resources;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Framework.Common.Model.Icons;
    using System.Linq;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using EvraTo.DataServices.Shared.Enumerations.Crew;
    using Contracts.Custom.Crew;
    using GalaSoft.MvvmLight.Messaging;
    using Framework.Common.Services;
    using Framework.Common.Module.Patterns.Tabs;
    using Framework.Common.ViewModel.Menu;
    using Framework.Common.Extensions;

    public partial class RequirementRequestCandidateViewModel : TabItemViewModel<CrewRequirementDetailViewModel>
    {
        #region Private Members
		/// <summary>
		/// The requirement whose candidates are listed. Both Refresh and the edit message handler
		/// set it.
		/// </summary>
		private string _reqId = null;
        /// <summary>
        /// Set only by the message handler and cleared after navigating. So the rejected/surplus
        /// check fires after a status edit, and it stays armed until a load passes that check.
        /// </summary>
        bool isRecruitmentStatusUpdated = false;

        /// <summary>
        /// Both ids are compared against each candidate's RecruitmentStatusId in
        /// GetCrewRecruitmentData.
        /// </summary>
        private const string RejectedRecruitmentStatusId = "GLAS00000001";
        private const string SurplusRecruitmentStatusId = "GLAS00000003";
        
        #endregion

        #region Public Properties
		        
        private SpecialisedObservableCollection<CrewRecruitmentDetailsWrapper> _crewList = null;

		private MenuItem _recruitmentListAction;
        public MenuItem RecruitmentListAction
        {
            get
            {
                // The menu is built once and reused.
                return _recruitmentListAction ?? (_recruitmentListAction = CreateRecruitmentListAction());
            }
        }

        #region Command properties
        private RelayCommand _navigateToBioDataCommand;
        public RelayCommand NavigateToBioDataCommand
        {
            get
            {
                if (_navigateToBioDataCommand == null) _navigateToBioDataCommand = new RelayCommand(NavigateToBioData);
                return _navigateToBioDataCommand;
            }
        }

		private RelayCommand _editCommand;
        public RelayCommand EditCommand
        {
            get
            {
                // Enabled only while the list has a selected candidate. OnSelectionChanged
                // refreshes this state.
                if (_editCommand == null) _editCommand = new RelayCommand(EditCrewRecruitedStatus, CanEditCrewRecruitedStatus);
                return _editCommand;
            }
        }

        #endregion

        #endregion

        #region Constructor		
        /// <summary>
        /// Initializes a new instance of RequirementRequestCandidateViewModel.
        /// </summary>
        /// <param name="context">Datacontext of Parent ViewModel.</param>
        public RequirementRequestCandidateViewModel(INavigationContext context) : base(context, "Endorsed Candidates", false)
        {            
            CrewList = new SpecialisedObservableCollection<CrewRecruitmentDetailsWrapper>();
            // Including the context ID in the token limits the handler to messages for this
            // navigation context. Cleanup must unregister with the same token.
            Messenger.Default.Register(this, "EditRecruitmentStatus" + context.ID,
                new System.Action<RecruitedCandidateDetailRequest>(GetCrewRecruitmentDataRefresh));
        }        
		#endregion

		#region Public Methods
        public override void Refresh(CrewRequirementDetailViewModel parameter)
        {
            if (parameter != null)
            {
                _reqId = parameter.RequirementId;
              
                // Started without awaiting. The task is kept in an unused local, so Refresh
                // returns immediately.
                var crewRecruitmentAwait = GetCrewRecruitmentData();

            }
        }

        private MenuItem CreateRecruitmentListAction()
        {
            var returnMenuItem = new MenuItem();
            // Shown as an icon-only item that runs EditCommand.
            var ltiEdit = new MenuItem("Update Status", "Update Status", "EditGeometry", EditCommand) { DisplaySize = DisplaySize.IconOnly, EllipseSize = 16 };
            returnMenuItem.Items.Add(ltiEdit);
            return returnMenuItem;
        }

        #region Methods related to Requested Crew

        private void GetCrewRecruitmentDataRefresh(RecruitedCandidateDetailRequest requirementId)
        {
            // The message's RecruitmentId is used as the requirement id for the reload.
            _reqId = requirementId.RecruitmentId;
            isRecruitmentStatusUpdated = true;
            var crewRecruitmentAwait = GetCrewRecruitmentData();
        }

        private async Task GetCrewRecruitmentData()
        {
            try
            {
                List<CrewRecruitmentDetails> localCrewList = null;
                // Busy is removed in the finally block, so it is balanced on success, cancellation
                // and any exception.
                AddIsBusy();

                // With a blank id nothing is fetched, and the list below is only cleared.
                if (!string.IsNullOrWhiteSpace(_reqId))
                {
                    localCrewList = await VMService.DataService.CrewingDataserviceAPI.GetRequirementCrewDetailsById(_reqId, false, GetCurrentCancellationToken());
                }

                if (CrewList == null)
                {
                    CrewList = new SpecialisedObservableCollection<CrewRecruitmentDetailsWrapper>();
                }

                // Clearing before adding keeps reloads from duplicating candidates.
                CrewList.Clear();

                if (localCrewList != null && localCrewList.Any())
                {
                    CrewList.AddRange(localCrewList.Select(x => new CrewRecruitmentDetailsWrapper(x, NavigationContext)));
                    // Subscribing makes every selection change raise CanExecuteChanged for
                    // EditCommand.
                    CrewList.OnSelectedItemChanged += OnSelectionChanged;

                    //All candidates are in the recruitment status rejected or surplus for the particular requirement then update the same
                    if(CrewList.All(x => x.RecruitmentStatusId == RejectedRecruitmentStatusId ||
                                            x.RecruitmentStatusId == SurplusRecruitmentStatusId)
                                            && isRecruitmentStatusUpdated)
                    {
                        // Example: one rejected and one surplus candidate pass the check above
                        // with this value false. Two rejected candidates make it true.
                        var allCandidatesAreRejected = CrewList.All(x => x.RecruitmentStatusId == RejectedRecruitmentStatusId);

                        // Opens the requirement status update and tells it whether every candidate
                        // was rejected.
                        VMService.ModuleNavigationService.Crew.NavigateToUpdateRequirementStatus(NavigationContext, _reqId, allCandidatesAreRejected);
                        // Disarms the check so later plain reloads do not navigate again.
                        isRecruitmentStatusUpdated = false;
                    }
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion
        #endregion

        #region Command Methods

        /// <summary>
        /// A change of the selected candidate refreshes the commands.
        /// </summary>
        private void OnSelectionChanged(CrewRecruitmentDetailsWrapper candidate)
        {
            RaiseCommandChanges();
        }

        private void RaiseCommandChanges()
        {
            if(_editCommand != null)
            {
                _editCommand.RaiseCanExecuteChanged();
            }
        }


		private void NavigateToBioData()
        {
            if (CrewList != null && CrewList.Any() && CrewList.SelectedItem != null)
            {
                // Passes the selected candidate's id and names to the crew summary view.
                var vm = new CrewWorkingListViewModel(NavigationContext, false)
                {
                    CrewId = CrewList.SelectedItem.CrewId,
                    CrewForeName = CrewList.SelectedItem.CrewFirstName,
                    CrewSurName = CrewList.SelectedItem.CrewLastName
                };

                VMService.ModuleNavigationService.Crew.CrewNavigateCrewSummary(vm, CrewList.SelectedItem.CrewId);
            }
        }

		private bool CanEditCrewRecruitedStatus()
        {
            // Uses the same condition that EditCrewRecruitedStatus needs before it builds the
            // dialog parameters.
            return CrewList != null && CrewList.Any() && CrewList.SelectedItem != null;
        }
		private void EditCrewRecruitedStatus()
        {
            if (CrewList != null && CrewList.SelectedItem != null)
            {
                // The dialog receives its inputs by these string keys: a details view model built
                // from the selected candidate's entity, and the current requirement id.
                Dictionary<string, object> parameters = new Dictionary<string, object>
                {
                    { "RecruitmentCrewList", new CrewRecruitmentDetailsViewModel(CrewList.SelectedItem.Entity.GetClone(), NavigationContext, false) },
                    { "RecruitmentId", _reqId }
                };

                VMService.ModuleNavigationService.Crew.NavigateToEditCrewRecruitmentStatusDialogView(NavigationContext, parameters);
            }
        }
        #endregion

        public override void Cleanup()
        {
            _navigateToBioDataCommand = null;
            _editCommand = null;
            
            if(NavigationContext != null)
            {
                // Unregisters with the same token and handler type that the constructor used, so
                // this instance stops receiving edit messages.
                Messenger.Default.Unregister(this, "EditRecruitmentStatus" + NavigationContext.ID, new System.Action<RecruitedCandidateDetailRequest>(GetCrewRecruitmentDataRefresh));
            }

            if(_crewList != null)
            {
                // Releases the list.
                _crewList.Cleanup();
                _crewList = null;
            }
            base.Cleanup();
        }

        public SpecialisedObservableCollection<CrewRecruitmentDetailsWrapper> CrewList
        {
            get { return _crewList; }
            set
            {
                _crewList = value;
                RaisePropertyChanged(() => CrewList);
            }
        }
    }
}
