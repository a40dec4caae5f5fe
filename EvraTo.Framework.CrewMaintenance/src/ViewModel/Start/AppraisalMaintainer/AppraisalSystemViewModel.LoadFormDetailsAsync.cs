/*
 * Loads one appraisal form by id from the crew onboard API and rebuilds this view model's form
 * state from the response. The fetch runs under the busy indicator, and a cancelled fetch leaves
 * the response null. The form details, section and question tree, appraiser comments and question
 * library are then cleared whether or not data arrived. If a response exists, they are rebuilt and
 * their events are wired. Command states are refreshed at the end in every case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.AppraisalMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.AppraisalMaintainer
{
    public partial class AppraisalSystemViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Awaits the form request, clears the current form state, and if data was returned fills
        /// FormDetails, SectionsQuestionsList, AppraiserCommentsList and QuestionDetailList and
        /// sets MappedQuestionCount.
        /// </summary>
        public async Task LoadFormDetailsAsync(int formId, CancellationToken token)
        {
            // Stays null when the request is cancelled, which makes the method clear the view
            // without repopulating it.
            AppraisalMaintainerFormDetailsResponse formDetailsResponse = null;
            // Paired with RemoveIsBusy in the finally block, so the busy state is released even if
            // the request throws or is cancelled.
            AddIsBusy();
            try
            {
                // Only OperationCanceledException is caught here; any other exception leaves the
                // method after the finally block, before the clean-up calls below run.
                formDetailsResponse = await VMService.DataService.CrewOnboardAPI.GetAppraisalMaintainerForm(formId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // Clean-up runs even when no response arrived, so a cancelled load leaves an empty
            // view rather than the previously loaded form.
            CleanUpFormDetails();
            CleanUpSectionsQuestionsTreeDragDropManager();
            CleanupSeactionsQuestionsList();
            CleanUpAppraiserCommentsList();
            CleanupQuestionLibraryList();

            if (formDetailsResponse != null)
            {
                FormDetails = new AppraisalMaintainerFormDetailsResponseViewModel(formDetailsResponse, NavigationContext);
                FormDetails.PropertyChanged += OnPropertyChanged;
                FormDetails.SaveExecuted += FormDetailsSaveExecuted;
                FormDetails.IsDefaultFlagChanged += DefaultFlagChanged;
                // The tree collection must exist before the drag-drop manager below, which is
                // constructed over it.
                SectionsQuestionsList = new SectionsQuestionsCollectionViewModel(NavigationContext, _columnList, formId.ToString());
                SectionsQuestionsList.OnSelectionChanged += RaiseCommandChanges;
                SectionsQuestionsTreeDragDropManager = new SectionsQuestionsDragDropManager(SectionsQuestionsList, CanEditView, NavigationContext);
                // The PropertyChanged subscription is made only when the manager derives from
                // BaseViewModel.
                if (SectionsQuestionsTreeDragDropManager is BaseViewModel)
                {
                    (SectionsQuestionsTreeDragDropManager as BaseViewModel).PropertyChanged += OnPropertyChanged;
                }

                if (formDetailsResponse.AppraisalItemSectionList != null && formDetailsResponse.AppraisalItemSectionList.Any())
                {
                    // Sections and their questions go into one flat list; questions are told apart
                    // by ChdParent holding their section's AihId.
                    List<AppraisalItemSectionsResponseViewModel> flatList = new List<AppraisalItemSectionsResponseViewModel>();
                    // Numbers sections 1, 2, 3 in order; each question's SrNo is built on its
                    // section's number.
                    int integerIncrement = 0;

                    foreach (var item in formDetailsResponse.AppraisalItemSectionList)
                    {
                        flatList.Add(new AppraisalItemSectionsResponseViewModel(item, NavigationContext)
                        {
                            SequenceNumber = item.SortOrder.GetValueOrDefault().ToString(),
                            SrNo = ++integerIncrement
                        });

                        if (item.AppraisalItemQuestionList != null && item.AppraisalItemQuestionList.Any())
                        {
                            int decimalIncrement = 0;
                            // Scale is 10 raised to the digit count of the question count. For 12
                            // questions, "12" has 2 digits, so the scale is 100 and questions in
                            // section 3 get 3.01 to 3.12. This keeps every question below the next
                            // section's whole number.
                            decimal decimalScale = (decimal)Math.Pow(10, item.AppraisalItemQuestionList.Count().ToString().Length);

                            foreach (var question in item.AppraisalItemQuestionList)
                            {
                                // Each question is wrapped in a section-shaped response carrying
                                // the question's AihId, the section's AfmId and a copy of the
                                // section's full question list.
                                var model = new AppraisalItemSectionsResponseViewModel(new AppraisalItemSectionsResponse()
                                {
                                    AihId = question.AihId,
                                    AfmId = item.AfmId,
                                    Description = question.Description,
                                    Title = question.Title,
                                    SortOrder = question.SortOrder,
                                    AppraisalItemQuestionList = new List<AppraisalItemQuestionsResponse>(item.AppraisalItemQuestionList)
                                }, NavigationContext, false)
                                {
                                    // Missing sort orders become 0, so a question without a
                                    // SortOrder in section 2 reads "2.0".
                                    SequenceNumber = $"{item.SortOrder.GetValueOrDefault()}.{question.SortOrder.GetValueOrDefault()}",
                                    SrNo = integerIncrement + (++decimalIncrement) / decimalScale,
                                    ChdParent = item.AihId
                                };

                                // Columns are built only when the question has details and the
                                // shared column list is non-empty; otherwise the model keeps
                                // whatever Columns its constructor gives it.
                                if (question.AppraisalItemDetailList != null && question.AppraisalItemDetailList.Any() && _columnList != null && _columnList.Any())
                                {
                                    model.Columns = new SpecialisedObservableCollection<ScaleGenericColumn>(NavigationContext, GetColumnClone());

                                    // Every cloned column starts with IsTrainingRequired true;
                                    // only columns matched by a detail below have it overwritten.
                                    model.Columns.ToList().ForEach(x =>
                                    {
                                        x.IsTrainingRequired = true;
                                    });

                                    foreach (var itemDetail in question.AppraisalItemDetailList)
                                    {

                                        // Details whose IscId matches no column are ignored, and
                                        // for duplicate IscIds the first matching column receives
                                        // the values.
                                        if (model.Columns.FirstOrDefault(x => x.IscId == itemDetail.IscId) != null)
                                        {
                                            model.Columns.FirstOrDefault(x => x.IscId == itemDetail.IscId).AidId = itemDetail.AidId;
                                            model.Columns.FirstOrDefault(x => x.IscId == itemDetail.IscId).Value = itemDetail.ScaleDescription;
                                            model.Columns.FirstOrDefault(x => x.IscId == itemDetail.IscId).IsTrainingRequired = itemDetail.IsTrainingRequired;
                                        }
                                    }
                                }
                                // Called after all values are set and before the model is added to
                                // the flat list.
                                model.SetStartMarkDirty();
                                flatList.Add(model);
                            }
                        }
                    }

                    // Roots are entries with a blank ChdParent; each tree node also receives the
                    // whole flat list.
                    if (SectionsQuestionsList != null)
                        SectionsQuestionsList.AddRange(new SpecialisedObservableCollection<SectionsQuestionsTreeNode>(flatList.Where(y => string.IsNullOrWhiteSpace(y.ChdParent)).Select(x => new SectionsQuestionsTreeNode(flatList, x))));
                }

                // The comments collection is created only on the first load and reused by later
                // loads.
                if (AppraiserCommentsList == null)
                {
                    AppraiserCommentsList = new AppraiserCommentsEditableCollection(NavigationContext, _filledByList, RaiseCommandChanges);
                    AppraiserCommentsList.CollectionChanged += OnAppraiserCommentsListCollectionChanged;
                }

                if (formDetailsResponse.AppraisalCommentsHeaderList != null && formDetailsResponse.AppraisalCommentsHeaderList.Any())
                {
                    // One comment model is built per distinct CategoryId, and the first header of
                    // each category supplies its base data.
                    var categoryIdList = formDetailsResponse.AppraisalCommentsHeaderList.Select(x => x.CategoryId).Distinct().ToList();

                    foreach (var categoryId in categoryIdList)
                    {
                        AppraisalCommentsHeadersResponse comment = formDetailsResponse.AppraisalCommentsHeaderList.FirstOrDefault(x => x.CategoryId == categoryId);
                        // The filled-by options are rebuilt from new Lookup objects, so selecting
                        // options or rewriting LongDescription on one comment does not change
                        // _filledByList or the other comments.
                        var model = new AppraisalCommentsHeadersResponseViewModel(comment, NavigationContext, false)
                        {
                            FilledByList = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropdownWrapper<Lookup>>>(NavigationContext,
                                _filledByList.Select(x => new MultiSelectDropdownItemViewModel<MultiSelectDropdownWrapper<Lookup>>
                                {
                                    Entity = new MultiSelectDropdownWrapper<Lookup>(NavigationContext)
                                    {
                                        Item = new Lookup
                                        {
                                            Identifier = x.Entity.Item.Identifier,
                                            Description = x.Entity.Item.Description,
                                            LongDescription = x.Entity.Item.LongDescription,
                                            LookupCode = x.Entity.Item.LookupCode
                                        }
                                    }
                                })),
                            IsCrewMaintainer = true
                        };

                        foreach (var item in formDetailsResponse.AppraisalCommentsHeaderList.Where(x => x.CategoryId == categoryId))
                        {
                            // The filled-by option is matched on LongDescription equal to CanId; a
                            // CanId with no matching option is skipped.
                            var filledBy = model.FilledByList.FirstOrDefault(x => x.Entity.Item.LongDescription == item.CanId);
                            if (filledBy != null)
                            {
                                filledBy.Entity.IsSelected = true;
                                // LongDescription is overwritten with ActId after a match. A later
                                // header in the same category with the same CanId will no longer
                                // match this option unless ActId equals CanId.
                                filledBy.Entity.Item.LongDescription = item.ActId;
                            }
                        }

                        // Category and comment type are matched on LongDescription and are null
                        // when the lists are empty or nothing matches.
                        model.SelectedCategory = CategoryList != null && CategoryList.Any() ? CategoryList.FirstOrDefault(x => x.LongDescription == comment.CategoryId) : null;
                        model.SelectedCommentType = CommentTypeList != null && CommentTypeList.Any() ? CommentTypeList.FirstOrDefault(x => x.LongDescription == comment.CommentTypeId) : null;

                        // Events are attached before SetStartMarkDirty and Add, matching the order
                        // used for section models.
                        AppraiserCommentsList.AttachEvents(model);
                        model.SetStartMarkDirty();
                        AppraiserCommentsList.Add(model);
                    }
                    
                    // Counts and selection handlers are set up only when at least one comment has
                    // filled-by options.
                    if (AppraiserCommentsList != null && AppraiserCommentsList.Any(x => x.FilledByList != null && x.FilledByList.Any()))
                    {
                        // FilledByCount is the number of options marked selected by the CanId
                        // matching above.
                        AppraiserCommentsList.ToList().ForEach(x => x.FilledByCount = x.FilledByList != null ? x.FilledByList.Count(y => y.Entity != null && y.Entity.IsSelected) : 0);
                        AppraiserCommentsList.ToList().ForEach(x =>
                        {
                            if (x.FilledByList != null && x.FilledByList.Any())
                            {
                                x.FilledByList.SelectedItemCount = x.FilledByList.Count(y => y.Entity != null && y.Entity.IsSelected);
                            }
                        });
                        // OnSelected is subscribed only after the initial selections were made, so
                        // those selections do not invoke FilledBySelectionChanged.
                        AppraiserCommentsList.ToList().ForEach(x => x.FilledByList.ToList().ForEach(y =>
                        {
                            y.Entity.OnSelected += FilledBySelectionChanged;
                        }));
                    }
                }

                // Like the comments list, this collection and its handler are created once and
                // reused on later loads.
                if (QuestionDetailList == null)
                {
                    QuestionDetailList = new SpecialisedObservableCollection<QuestionLibraryToMapAppraisalFormsResponseViewModel>(NavigationContext);
                    QuestionDetailList.OnSelectedItemChanged += RaiseQuestionLibraryCommands;
                }

                if (formDetailsResponse.MappedQuestionLibrary != null && formDetailsResponse.MappedQuestionLibrary.Any())
                {
                    QuestionDetailList.AddRange(formDetailsResponse.MappedQuestionLibrary.Select(x => new QuestionLibraryToMapAppraisalFormsResponseViewModel(x, NavigationContext)));
                }

                // Deleted mappings are excluded from the count.
                MappedQuestionCount = QuestionDetailList != null ? QuestionDetailList.Where(x => !x.IsDeleted).Count() : 0;
            }

            // Runs whether or not a response arrived, so commands reflect the cleared or newly
            // loaded state.
            RaiseCommandChanges();
        }
    }
}
