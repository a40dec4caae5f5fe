/*
 * Holds the editable question rows of one crew appraisal form, fetched by AfmId and CahId.
 * RefreshItems hands off to GetMappedQuestionsData. That method calls the crewing service when
 * either id has text, wraps each returned question in a row view model, and sets
 * IsQuestionExpanderVisible by whether any question came back. Each row takes a copy of
 * RaiseExternalChange as it is at load time, so handlers should be attached before loading.
 * Cleanup then removes every handler from the field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// This class will hold all the functionalities for Crew Appraisal Questions Editable Collection
    /// </summary>
    public partial class CrewAppraisalQuestionsEditableCollection : BaseEditableCollection<CrewAppraisalQuestionAnswerDetailsResponseViewModel>
    {
        /// <summary>
        /// Delegates are immutable, so each row keeps the delegate value from the moment it was
        /// built. Handlers added later do not reach rows that already exist.
        /// </summary>
        public Action RaiseExternalChange;
        /// <summary>
        /// Only GetMappedQuestionsData sets this, and the setter raises no property-changed
        /// notification.
        /// </summary>
        private bool _isQuestionExpanderVisible;
        public bool IsQuestionExpanderVisible
        {
            get { return _isQuestionExpanderVisible; }
            private set { _isQuestionExpanderVisible = value; }
        }

        /// <summary>
        /// Set once from the constructor. Its negation is passed to every row's constructor.
        /// </summary>
        private bool _isNavigatedFromAppraisalMaintainer;

        public bool IsNavigatedFromAppraisalMaintainer
        {
            get { return _isNavigatedFromAppraisalMaintainer; }
            private set { _isNavigatedFromAppraisalMaintainer = value; }
        }

        /// <summary>
        /// Both ids are stored as given. Either one may be blank, but when both are blank no
        /// service call is made.
        /// </summary>
        public CrewAppraisalQuestionsEditableCollection(INavigationContext navigationContext, string afmId, string cahId, bool isNavigatedFromAppraisalMaintainer=false)
            : base(navigationContext)
        {
            AfmId = afmId;
            CahId = cahId;
            IsNavigatedFromAppraisalMaintainer = isNavigatedFromAppraisalMaintainer;
        }

        /// <summary>
        /// The fetch does not use this token; GetMappedQuestionsData takes its own from
        /// GetCurrentCancellationToken.
        /// </summary>
        public override async Task RefreshItems(CancellationToken token)
        {
            await GetMappedQuestionsData();
        }

        /// <summary>
        /// Adds no rule of its own, so validation is whatever the base class does.
        /// </summary>
        protected override bool ValidateItem(CrewAppraisalQuestionAnswerDetailsResponseViewModel item, IDictionary<string, object> oldValues)
        {
            return base.ValidateItem(item, oldValues);
        }

        public async Task GetMappedQuestionsData()
        {
            List<CrewAppraisalQuestionAnswerResponse> questions = null;
            // Either id is enough to query. With both blank, questions stays null and the expander
            // is hidden.
            if (!string.IsNullOrWhiteSpace(AfmId)||!string.IsNullOrWhiteSpace(CahId))
            {
                AddIsBusy();
                var cancelToken = GetCurrentCancellationToken();
                var request=new CrewAppraisalQuestionAnswerRequest()
                {
                    AfmId = AfmId,
                    CahId = CahId,
                    VlkIdSource = EnumsHelper.GetKeyValue<CrewAppraisalQuestionAnswerSource>(CrewAppraisalQuestionAnswerSource.Question)
                };
                try
                {
                    questions = await VMService.DataService.CrewingDataserviceAPI.GetAppraisalFormMappedQuestionLibrary(request, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // Lowers the busy indicator raised above, whether the call succeeds, is
                    // cancelled or throws. Exceptions other than cancellation still pass out of
                    // the method.
                    RemoveIsBusy();
                }
            }

            // A null, cancelled or empty result hides the expander. Rows are added with AddRange,
            // and nothing here clears earlier rows first.
            if (questions!=null && questions.Any())
            {
                // Each row gets the inverse of IsNavigatedFromAppraisalMaintainer as its third
                // constructor argument, plus the current RaiseExternalChange as its
                // ExternalChange.
                AddRange(questions.Select(x => new CrewAppraisalQuestionAnswerDetailsResponseViewModel(x, NavigationContext,!IsNavigatedFromAppraisalMaintainer){ExternalChange = RaiseExternalChange}));
                IsQuestionExpanderVisible = true;
            }
            else
                IsQuestionExpanderVisible = false;
        }

        public override void Cleanup()
        {
            if (RaiseExternalChange!=null)
            {
                // Each entry of the invocation list is removed one at a time before the field is
                // set to null. The rows still hold their own ExternalChange copies.
                foreach (var d in RaiseExternalChange.GetInvocationList())
                    RaiseExternalChange -= (Action) d;

                RaiseExternalChange = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Read only when loading, so a new value takes effect on the next RefreshItems or
        /// GetMappedQuestionsData.
        /// </summary>
        public string AfmId { get; set; }

        public string CahId { get; set; }

    }
}
