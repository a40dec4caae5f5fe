/*
 * Shows the appraisal questions mapped to one answer. RefreshAsync accepts only a
 * CrewMaintenanceStartParameter: it stores the answer id and name, and loads the list when the id
 * is not blank. Each returned question is wrapped in an AppraisalQuestionLibraryViewModel inside a
 * collection tied to the navigation context. An empty, null or cancelled result still produces an
 * empty collection, so the list is replaced on every load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Enums;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.AppraisalMaintainer.AppraisalQuestionLibrary
{
    public class MappedQuestionsToAnswerViewModel : BaseNavigationViewModel
    {
        #region Variables
        string _answerId;

        SpecialisedObservableCollection<AppraisalQuestionLibraryViewModel> _mappedQuestionList;

        #endregion

        #region Public Properties
        public SpecialisedObservableCollection<AppraisalQuestionLibraryViewModel> MappedQuestionList
        {
            get
            { return _mappedQuestionList; }
            set
            {
                Set(() => MappedQuestionList, ref _mappedQuestionList, value);
            }
        }

        string _answerName;
        public string AnswerName
        {
            get
            { return _answerName; }
            set
            {
                Set(() => AnswerName, ref _answerName, value);
            }
        }

        #endregion 

        #region View Model Builder/ Commands

        public MappedQuestionsToAnswerViewModel()
            : base("Map Questions", "Map Questions")
        {

        }
        #endregion

        public override async Task RefreshAsync(object parameter)
        {
            // Any other parameter type is ignored, and the values from an earlier refresh are
            // kept.
            if (parameter is CrewMaintenanceStartParameter param)
            {
                _answerId = param.AnswerId;
                AnswerName = param.AnswerName;
                // With a blank id, no load happens and MappedQuestionList keeps its previous
                // value, which is null before the first successful load.
                if(!string.IsNullOrWhiteSpace(_answerId))
                {
                    await GetMappedQuestionsList();
                }
            }
        }

        async Task GetMappedQuestionsList()
        {
            List<EvraTo.Contracts.Custom.Maintainer.AppraisalQuestionLibrary> response = null;
            // Each load runs under a newly created token, created after the current one is
            // released.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {

                response = await VMService.DataService.MaintainerService.GetMappedQuestionToAnswerDetail(_answerId, token);

            }
            catch (OperationCanceledException) { }

            finally
            {

                RemoveIsBusy();
            }

            // A cancelled call leaves response null, because the catch swallows it. That case,
            // like an empty list, falls to the else branch and shows an empty collection.
            if (response != null && response.Any())
            {
                MappedQuestionList = new SpecialisedObservableCollection<AppraisalQuestionLibraryViewModel>(NavigationContext, response.Select(x => new AppraisalQuestionLibraryViewModel(x,NavigationContext)));
            }
            else
            {
                MappedQuestionList = new SpecialisedObservableCollection<AppraisalQuestionLibraryViewModel>(NavigationContext);
            }

        }

        /// <summary>
        /// The backing field is cleaned up and cleared directly, so no change notification goes
        /// through the property setter.
        /// </summary>
        public override void Cleanup()
        {
            if (_mappedQuestionList != null)
            {
                _mappedQuestionList.Cleanup();
                _mappedQuestionList = null;
            }
            base.Cleanup();
        }
    }
}
