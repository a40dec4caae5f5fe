/*
 * Keeps an editable list of question rows for one inspection template subsection. On refresh it
 * loads the answer-type lookup, and it appends questions that arrive as a message sent with this
 * view model's ID. Mapping opens a map-questions view with the references already listed, and the
 * chosen questions come back through the messenger registration made in the constructor. Deleting
 * flags stored rows (those with an SdlId) and sends a delete request, while unsaved rows are
 * removed outright. A question count that skips flagged rows is kept up to date, and an optional
 * ExternalChange callback tells an owner that the list changed.
 */
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Maintainer.InspectionTemplate;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource.Maintainer;

namespace EvraTo.Framework.Common.Module.ViewModel.InspectionMaintainer
{
    public class QuestionDetailListCollectionViewModel : BaseEditableCollection<InspectionTemplateSubSectionDetailViewModel>
    {
        /// <summary>
        /// Invoked by Create and by UpdateCount(true) so an owner can react to list changes;
        /// Cleanup sets it to null.
        /// </summary>
        public Action ExternalChange;

        /// <summary>
        /// Holds the number of rows not flagged IsDeleted, recomputed by UpdateCount; the public
        /// setter writes it without raising change notification.
        /// </summary>
        private int _questionCount;
        private List<InspectionMaintainerAttributeDetailViewModel> _questionAnswerTypes;

        private RelayCommand _mapQuestionCommand;
        private RelayCommand _viewQuestionCommand;

        public int QuestionCount
        {
            get { return _questionCount; }
            set { _questionCount = value; }
        }

        public List<InspectionMaintainerAttributeDetailViewModel> QuestionAnswerTypes
        {
            get { return _questionAnswerTypes; }
            set
            {
                _questionAnswerTypes = value;
                RaisePropertyChanged(() => QuestionAnswerTypes);
            }
        }

        public RelayCommand MapQuestionCommand
        {
            get { return _mapQuestionCommand ?? (_mapQuestionCommand = new RelayCommand(MapQuestion)); }
        }

        public RelayCommand ViewQuestionCommand
        {
            // Its can-execute state is re-evaluated whenever RaiseCommandChanges runs.
            get { return _viewQuestionCommand ?? (_viewQuestionCommand = new RelayCommand(ViewQuestion, CanViewQuestion)); }
        }

        public QuestionDetailListCollectionViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
            // ID is used as the message token, so only lists sent with this instance's ID reach
            // AddQuestions.
            Messenger.Default.Register<List<QuestionLibraryResponse>>(this, ID, AddQuestions);

            Refresh();
        }

        public QuestionDetailListCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {

            }
        }

        public override async Task RefreshItems(CancellationToken token)
        {
            await GetDropdownValues(token);
        }

        public override object Create()
        {
            // ExternalChange fires here, before the new row is returned to the caller.
            RaiseExternalChanges();
            return new InspectionTemplateSubSectionDetailViewModel(NavigationContext);
        }

        protected override bool ValidateItem(InspectionTemplateSubSectionDetailViewModel item, IDictionary<string, object> oldValues)
        {
            bool valid = true;

            valid = valid && (item != null && item.Validate());

            // Counts rows sharing this item's sequence number, the item itself included when it is
            // already in Items; two rows numbered 3 give 2, which fails validation and shows the
            // alert.
            var noSeqChange = Items.Count(x => x.SequenceNumber == item.SequenceNumber);
            valid = valid && noSeqChange <= 1;
            if(noSeqChange > 1)

            {
                VMService.DialogService.AlertOnUI(MessageType.ValidationError, "Sequence No already exist. Please add another sequence No.");
            }

            // The && short-circuits, so base validation is skipped once the local checks have
            // failed.
            return valid && base.ValidateItem(item, oldValues);
        }

        protected override void ExecuteDelete()
        {
            if(SelectedItem != null)
            {
                // A non-empty SdlId marks a stored row, so it stays in Items flagged as deleted
                // while the server delete runs; a row without one is simply dropped from the list.
                if (!string.IsNullOrWhiteSpace(SelectedItem.SdlId))
                {
                    SelectedItem.IsDeleted = true;

                    // The task is not awaited. DeleteMappedQuestion builds its request from
                    // SelectedItem before its first await, so it uses the row selected at this
                    // moment even though ExecuteDelete returns first.
                    var task = DeleteMappedQuestion();
                }
                else
                {
                    Remove(SelectedItem);
                }
            }

            // Flagged rows stay in Items but drop out of the count; no ExternalChange is raised
            // here.
            UpdateCount(false);
        }

        protected override void RaiseCommandChanges()
        {
            if(_viewQuestionCommand != null)
            {
                _viewQuestionCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        private async Task GetDropdownValues(CancellationToken cancelToken)
        {
            AddIsBusy();
            List<InspectionMaintainerAttributeDetail> questionAnswerType = null;
            try
            {
                var lookupCodes = new List<InspectionMaintainerAttribute>
                {
                    InspectionMaintainerAttribute.AnswerTypes,
                };
                // Only the AnswerTypes attribute is requested.
                questionAnswerType = await VMService.DataService.MaintainerService.GetInspectionMaintainerAttribute(lookupCodes, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled request leaves questionAnswerType null, so the list becomes empty rather
            // than null; other exceptions propagate after RemoveIsBusy.
            if (questionAnswerType != null)
            {
                QuestionAnswerTypes = questionAnswerType.Select(x => new InspectionMaintainerAttributeDetailViewModel(x, NavigationContext)).ToList();
            }
            else
            {
                QuestionAnswerTypes = new List<InspectionMaintainerAttributeDetailViewModel>();
            }
        }

        private void UpdateCount(bool raiseExternalChange)
        {
            _questionCount = Items.Count(x => !x.IsDeleted);
            RaisePropertyChanged(()=>QuestionCount);

            if(raiseExternalChange)
            {
                RaiseExternalChanges();
            }
        }

        private void RaiseExternalChanges()
        {
            if(ExternalChange != null)
            {
                ExternalChange();
            }
        }

        private void MapQuestion()
        {
            var nav = new InspectionMaintainerNavigationParameter()
            {
                ParentId = ID,
                MappedQuestionIds = Items != null && Items.Any() ? Items.Select(x => x.ReferenceId).ToList() : null,
            };

            VMService.ModuleNavigationService.Common.NavigateMapQuestionsView(NavigationContext, nav);
        }

        [SuppressMessage("ReSharper", "RedundantLambdaSignatureParentheses")]
        private void AddQuestions(List<QuestionLibraryResponse> questions)
        {
            // Numbering continues from the current maximum, or from 0 when the list is empty; a
            // maximum of 5 with two incoming questions gives them 6 and 7.
            decimal? lastSequenceNumber = Items != null && Items.Any() ? Items.Max(x => x.SequenceNumber) : 0;

            if(questions != null && questions.Any())
            {
                questions.ForEach(x =>
                {
                    var question = new InspectionTemplateSubSectionDetailViewModel(x, NavigationContext)
                    {
                        SequenceNumber = ++lastSequenceNumber,
                    };

                    Add(question);
                });
            }

            // Runs even when the message carried no questions, so the count is refreshed and
            // ExternalChange still fires.
            UpdateCount(true);
        }

        private void ViewQuestion()
        {
            var nav = new InspectionMaintainerNavigationParameter()
            {
                ParentId = ID,
                QuestionId = SelectedItem != null ? SelectedItem.ReferenceId : null,
                IsViewMode = true,
            };

            VMService.ModuleNavigationService.Common.NavigateAddEditQuestionView(NavigationContext, nav);
        }

        private bool CanViewQuestion()
        {
            return SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.ReferenceId);
        }

        private async Task DeleteMappedQuestion()
        {
            if(SelectedItem != null)
            {
                SelectedItem.ClearIsDirty();
            }

            AddIsBusy();
            // The busy indicator is raised before the request is built and is released in finally,
            // whether the call succeeds, is cancelled or throws.
            var cancelToken = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;
            var request = new DeleteInspectionTemplateSectionDetailRequest()
            {
                SectionId = SelectedItem != null ? SelectedItem.SecId : null,
                SectionDetailId = SelectedItem != null ? SelectedItem.SdlId : null,
            };

            try
            {
                response = await VMService.DataService.SSMarineAPI.DeleteInspectionTemplateSectionDetail(request, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Only success is reported; a failed or cancelled request shows no message, and the
            // row remains flagged as deleted.
            if(response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Selected Question is removed successfully.");
            }
        }

        public override void Cleanup()
        {
            // The callback and the cached commands are dropped; the commands would be rebuilt
            // lazily if their properties were read again.
            ExternalChange = null;

            // Reset
            if (QuestionAnswerTypes != null)
            {
                QuestionAnswerTypes.Clear();
                QuestionAnswerTypes = null;
            }

            _mapQuestionCommand = null;
            _viewQuestionCommand = null;

            base.Cleanup();
        }
    }
}
