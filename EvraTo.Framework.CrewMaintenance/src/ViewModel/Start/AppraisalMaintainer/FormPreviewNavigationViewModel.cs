/*
 * Loads one appraisal form by its identifier and shows it as a read-only preview of scale columns,
 * sections, questions and comment headers. RefreshAsync works out the form identifier from its
 * parameter and empties the lists. It then fetches the scale factor header into ColumnsList before
 * fetching the form, because each question's columns take their sequence numbers from ColumnsList.
 * Once the form's sections are built, each question calls back into RaiseIsAllCompleteChecked,
 * which updates every section's completion flag. Cleanup releases the collections and sets them to
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.AppraisalMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase.CrewMaintenance;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.AppraisalMaintainer
{
    public class FormPreviewNavigationViewModel : BaseNavigationViewModel
    {
        #region Properties
        /// <summary>
        /// Form identifier from the last RefreshAsync that had a parameter. Both service fetches,
        /// the question collection and the page URL use it.
        /// </summary>
        private string _afmId;
        #region IsCommentCollectionNotNull

        /// <summary>
        /// Reset to false before each load. Set to true only when the fetched form has at least one
        /// comment header.
        /// </summary>
        private bool _isCommentCollectionNotNull;
        public bool IsCommentCollectionNotNull
        {
            get { return _isCommentCollectionNotNull; }
            set { Set(() => IsCommentCollectionNotNull, ref _isCommentCollectionNotNull, value); }
        }
        #endregion

        #region ScaleCommentMandatoryMessage

        /// <summary>
        /// Assigned only by GetScaleFactorHeader, and only when at least one scale factor is marked
        /// mandatory.
        /// </summary>
        private string _scaleCommentMandatoryMessage;
        public string ScaleCommentMandatoryMessage
        {
            get { return _scaleCommentMandatoryMessage; }
            set { Set(() => ScaleCommentMandatoryMessage, ref _scaleCommentMandatoryMessage, value); }
        }
        #endregion


        #region SectionsQuestionsList

        /// <summary>
        /// One view model per form section, in SortOrder order. Each holds its ordered question
        /// view models with their scale columns.
        /// </summary>
        private SpecialisedObservableCollection<AppraisalItemSectionsResponseViewModel> _sectionsQuestionsList;
        public SpecialisedObservableCollection<AppraisalItemSectionsResponseViewModel> SectionsQuestionsList
        {
            get { return _sectionsQuestionsList; }
            set { Set(() => SectionsQuestionsList, ref _sectionsQuestionsList, value); }
        }
        #endregion

        #region AppraisalQuestionsList

        private CrewAppraisalQuestionsEditableCollection _appraisalQuestionsList;
        public CrewAppraisalQuestionsEditableCollection AppraisalQuestionsList
        {
            get { return _appraisalQuestionsList; }
            set { Set(() => AppraisalQuestionsList, ref _appraisalQuestionsList, value); }
        }
        #endregion

        #region ColumnsList

        /// <summary>
        /// Header columns, one per scale factor of the form. GetAppraisalMaintainerForm reads them
        /// for each question column's SequenceNumber. RaiseIsAllCompleteChecked reads them to find
        /// which scales need a comment.
        /// </summary>
        private List<ScaleGenericColumn> _columnsList;
        public List<ScaleGenericColumn> ColumnsList
        {
            get { return _columnsList; }
            set { Set(() => ColumnsList, ref _columnsList, value); }
        }
        #endregion

        #region CommentsCollection

        /// <summary>
        /// Created lazily in RefreshAsync rather than in Initialise. Holds one entry per distinct
        /// comment category.
        /// </summary>
        private SpecialisedObservableCollection<AppraisalCommentsHeadersResponseViewModel> _commentsCollection;
        public SpecialisedObservableCollection<AppraisalCommentsHeadersResponseViewModel> CommentsCollection
        {
            get { return _commentsCollection; }
            set { Set(() => CommentsCollection, ref _commentsCollection, value); }
        }
        #endregion

        #region FormDetails

        private AppraisalMaintainerFormDetailsResponseViewModel _formDetails;
        public AppraisalMaintainerFormDetailsResponseViewModel FormDetails
        {
            get { return _formDetails; }
            set { Set(() => FormDetails, ref _formDetails, value); }
        }
        #endregion

        #region IsMandatoryComment

        /// <summary>
        /// True when any comment header in CommentsCollection has IsMandatory set to true; a null
        /// IsMandatory counts as false.
        /// </summary>
        private bool _isMandatoryComment;
        public bool IsMandatoryComment
        {
            get { return _isMandatoryComment; }
            set { Set(() => IsMandatoryComment, ref _isMandatoryComment, value); }
        }
        #endregion

        #region IsExpanded

        private bool _isExpanded;
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { Set(() => IsExpanded, ref _isExpanded, value); }
        }
        #endregion

        #region IsObjectivesExpanded

        private bool _isObjectivesExpanded;
        public bool IsObjectivesExpanded
        {
            get { return _isObjectivesExpanded; }
            set { Set(() => IsObjectivesExpanded, ref _isObjectivesExpanded, value); }
        }
        #endregion

        #region IsAppraiseeConfirmationExpanded

        private bool _isAppraiseeConfirmationExpanded;
        /// <summary>
        /// Bindings must use the property name as spelled here, which differs from its backing
        /// field's name.
        /// </summary>
        public bool IsAppraiseConfirmationExpanded
        {
            get { return _isAppraiseeConfirmationExpanded; }
            set { Set(() => IsAppraiseConfirmationExpanded, ref _isAppraiseeConfirmationExpanded, value); }
        }
        #endregion

        #region IsTrainingNeedsExpanded

        private bool _isTrainingNeedsExpanded;
        public bool IsTrainingNeedsExpanded
        {
            get { return _isTrainingNeedsExpanded; }
            set { Set(() => IsTrainingNeedsExpanded, ref _isTrainingNeedsExpanded, value); }
        }
        #endregion

        #region IsQuestionsExpanded

        private bool _isQuestionsExpanded;
        public bool IsQuestionsExpanded
        {
            get { return _isQuestionsExpanded; }
            set { Set(() => IsQuestionsExpanded, ref _isQuestionsExpanded, value); }
        }
        #endregion

        #region ReportDate

        private DateTime? _reportDate;
        public DateTime? ReportDate
        {
            get { return _reportDate; }
            set { Set(() => ReportDate, ref _reportDate, value); }
        }
        #endregion

        #region ReviewStart

        private DateTime? _reviewStart;
        public DateTime? ReviewStart
        {
            get { return _reviewStart; }
            set { Set(() => ReviewStart, ref _reviewStart, value); }
        }
        #endregion

        #region ReviewEnd

        private DateTime? _reviewEnd;
        public DateTime? ReviewEnd
        {
            get { return _reviewEnd; }
            set { Set(() => ReviewEnd, ref _reviewEnd, value); }
        }
        #endregion

        #region IsAppraiserAgreed

        private bool _isAppraiserAgreed;
        public bool IsAppraiserAgreed
        {
            get { return _isAppraiserAgreed; }
            set { Set(() => IsAppraiserAgreed, ref _isAppraiserAgreed, value); }
        }
        #endregion

        #region AppraisalDate

        private DateTime _appraisalDate;
        public DateTime AppraisalDate
        {
            get { return _appraisalDate; }
            set { Set(() => AppraisalDate, ref _appraisalDate, value); }

        }
        #endregion

        #region TrainingNeedsCount
        /// <summary>
        /// Backing field for ActiveTrainingNeedsCount, declared in this region.
        /// </summary>
        private int _activeTrainingNeedsCount = 0;

        /// <summary>
        /// Returns 0 in every case. It has no backing field and no setter, so no change
        /// notification is ever raised for it.
        /// </summary>
        public int TrainingNeedsCount
        {
            get
            {
                return 0;
            }
        }

        #endregion

        #region ActiveTrainingNeedsCount

        public int ActiveTrainingNeedsCount
        {
            get
            {
                return _activeTrainingNeedsCount;
            }
            set { Set(() => ActiveTrainingNeedsCount, ref _activeTrainingNeedsCount, value); }
        }
        #endregion

        #region SendToAppraisee
        private bool _sendToAppraisee;
        public bool SendToAppraisee
        {
            get { return _sendToAppraisee; }
            set { Set(() => SendToAppraisee, ref _sendToAppraisee, value); }
        }
        #endregion

        #endregion

        #region Constructor
        /// <summary>
        /// In the designer, sample data replaces the service loads and the constructor returns
        /// early.
        /// </summary>
        public FormPreviewNavigationViewModel()
            : base("Add Appraisal", "Add Appraisal", new ResourceIcon("PerformanceGeometry"))
        {
            if (IsInDesignMode)
            {
                LoadDummyData();
                return;
            }
        }

        /// <summary>
        /// RefreshAsync clears SectionsQuestionsList and GetScaleFactorHeader clears ColumnsList
        /// without a null check, so both rely on the instances created here.
        /// </summary>
        protected override void Initialise()
        {
            ColumnsList = new List<ScaleGenericColumn>();
            SectionsQuestionsList = new SpecialisedObservableCollection<AppraisalItemSectionsResponseViewModel>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// A string parameter is first passed through ContextDataHelper.GetAllSourceParameters. If
        /// that yields a non-blank string, it replaces the parameter; otherwise the raw parameter
        /// is used. A non-null parameter that is not a string still starts a load, but with a null
        /// form identifier.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            string encodedParams = null;
            if (parameter != null && parameter is string)
            {
                encodedParams = ContextDataHelper.GetAllSourceParameters("", parameter as string) as string;
            }
            if (!string.IsNullOrWhiteSpace(encodedParams))
            {
                parameter = encodedParams;
            }
            if (parameter != null)
            {
                _afmId = parameter as string;

                // CommentsCollection has no instance until the first load, so it is created here
                // before Clear is called on it.
                if (CommentsCollection == null)
                {
                    CommentsCollection = new SpecialisedObservableCollection<AppraisalCommentsHeadersResponseViewModel>();
                }
                SectionsQuestionsList.Clear();
                CommentsCollection.Clear();
                IsCommentCollectionNotNull = false;

                // A new token is created for this load and shared by both fetches.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                // The scale header must come first. GetAppraisalMaintainerForm looks up each
                // question column's SequenceNumber in ColumnsList, and the lookup gives null for
                // any column not yet in the list.
                await GetScaleFactorHeader(token);

                await GetAppraisalMaintainerForm(token);

                // The question collection is rebuilt on every load for the current form
                // identifier. Its external changes are routed to RaiseCommandChanges so command
                // states refresh.
                AppraisalQuestionsList = new CrewAppraisalQuestionsEditableCollection(NavigationContext, _afmId, null, true)
                {
                    RaiseExternalChange = RaiseCommandChanges
                };

                await AppraisalQuestionsList.RefreshAsync();

                // Records this view, its module and the form identifier as the page address, so
                // the same preview can be reached again.
                SetURL(new PageSourceParameters()
                {
                    NavigationDetails = new PageSourceNavigationDetails()
                    {
                        ModuleName = "CrewMaintenance",
                        ViewName = "FormPreviewNavigationView",
                        Param = _afmId
                    }
                });

                token = default(CancellationToken);
            }
        }

        /// <summary>
        /// Fetches the form and rebuilds FormDetails, SectionsQuestionsList and CommentsCollection
        /// from it. All question and scale columns are set to view-only.
        /// </summary>
        private async Task GetAppraisalMaintainerForm(CancellationToken token)
        {
            AppraisalMaintainerFormDetailsResponse result = null;

            List<AppraisalItemSectionsResponse> appraisalItemSectionList = new List<AppraisalItemSectionsResponse>();

            // AddIsBusy and RemoveIsBusy are paired through finally, so the busy count stays
            // balanced on cancellation and on any other exception. After a cancellation the result
            // stays null, and the lists below end up empty.
            AddIsBusy();
            try
            {
                result = await VMService.DataService.CrewOnboardAPI.GetAppraisalMaintainerForm(_afmId, token);
            }
            catch (OperationCanceledException)
            {
                //Ignore as user has navigated away before content load could complete
                //Cancellation of page load is by design to improve user experience
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                FormDetails = new AppraisalMaintainerFormDetailsResponseViewModel(result, NavigationContext);

                // Sections are copied in ascending SortOrder into new response objects. Each
                // copy's question list is also sorted by SortOrder, so display order follows
                // SortOrder rather than the order the service returned.
                result.AppraisalItemSectionList.OrderBy(x => x.SortOrder).ToList().ForEach(y =>
                {
                    appraisalItemSectionList.Add(new AppraisalItemSectionsResponse
                    {
                        AihId = y.AihId,
                        Description = y.Description,
                        KnowledgeDescription = y.KnowledgeDescription,
                        SkillDescription = y.SkillDescription,
                        SortOrder = y.SortOrder,
                        Title = y.Title,
                        AppraisalItemQuestionList = y.AppraisalItemQuestionList.OrderBy(z => z.SortOrder).ToList()
                    });
                });
            }

            // Items from the previous load are cleaned up before removal, so their resources are
            // released even when this load returned nothing.
            SectionsQuestionsList.Cleanup();
            SectionsQuestionsList.Clear();

            if (appraisalItemSectionList != null && appraisalItemSectionList.Any())
            {
                // Each question view model gets RaiseIsAllCompleteChecked as its IsCompleteChecked
                // callback. Any question can then trigger a completion check across all sections.
                SectionsQuestionsList.AddRange(appraisalItemSectionList.Select(x => new AppraisalItemSectionsResponseViewModel(x, NavigationContext)
                {
                    //Question list for this section
                    AppraisalItemQuestions = x.AppraisalItemQuestionList.Select(y => new AppraisalItemQuestionsResponseViewModel(y, NavigationContext, false)
                    {
                        IsCompleteChecked = RaiseIsAllCompleteChecked    // Action Method to verify the question answered are more or equal to total Question count
                    }).ToList()
                }));
                // Each question is put in view mode, and its answer details become disabled scale
                // columns. A null IsSelected shows as unchecked. SequenceNumber comes from the
                // header column with the same AslId, or is null when no header column matches.
                SectionsQuestionsList.ToList().ForEach(x =>
                {
                    x.AppraisalItemQuestions.ForEach(y =>
                    {
                        y.IsViewMode = true;
                        List<ScaleGenericColumn> scaleColumns = y.AppraisalItemDetailList.Select(z =>
                        {
                            return new ScaleGenericColumn(NavigationContext)
                            {
                                Identifier = z.AslId,
                                AidId = z.AidId,
                                Value = z.ScaleDescription,
                                IsTrainingRequired = z.IsTrainingRequired,
                                IsEnabled = false,
                                IsChecked = z.IsSelected ?? false,
                                SequenceNumber = ColumnsList?.Where(column => column.Identifier == z.AslId).ToList().FirstOrDefault()?.SequenceNumber
                            };
                        }).ToList();

                        y.Columns = new List<ScaleGenericColumn>();
                        if (scaleColumns != null && scaleColumns.Any())
                        {
                            // Columns are shown from highest SequenceNumber to lowest. The default
                            // comparer treats null as the smallest value, so columns with no
                            // matching header go last.
                            scaleColumns.OrderByDescending(listItem => listItem.SequenceNumber).ToList().ForEach(columnItem => y.Columns.Add(columnItem));
                        }
                        y.CanEditComment = false;
                    });
                });
            }

            // Previous comment headers are cleaned up and the flag reset first, so a failed or
            // empty fetch leaves no stale comments visible.
            CommentsCollection.Cleanup();
            CommentsCollection.Clear();
            IsCommentCollectionNotNull = false;
            if (result != null)
            {
                if (result.AppraisalCommentsHeaderList != null && result.AppraisalCommentsHeaderList.Any())
                {
                    IsCommentCollectionNotNull = true;

                    // Only the first header of each CategoryId is shown. For headers in categories
                    // A, B, A, two entries are added: A's first header and B's header.
                    foreach (var categoryId in result.AppraisalCommentsHeaderList.Select(x => x.CategoryId).Distinct())
                    {
                        var comment = result.AppraisalCommentsHeaderList.Where(z => z.CategoryId == categoryId).FirstOrDefault();

                        CommentsCollection.Add(new AppraisalCommentsHeadersResponseViewModel(comment, NavigationContext, false)
                        {
                            CanEditComment = true,
                        });
                    }

                    if (CommentsCollection != null && CommentsCollection.Any())
                    {
                        // The delete control is shown only on editable headers that are not
                        // text-box comment types.
                        CommentsCollection.ToList().ForEach(x => x.IsDeleteVisible = x.CanEditComment && !x.IsTextBoxCommentType);
                    }
                }
            }

            IsMandatoryComment = CommentsCollection != null && CommentsCollection.Any(x => x.IsMandatory != null && x.IsMandatory.Value);
        }

        /// <summary>
        /// Recomputes IsCompleted for every section and then refreshes command states. A section
        /// starts as complete. It stays complete only while each of its questions that has columns
        /// has at least one checked column. Questions with no columns do not count.
        /// </summary>
        private void RaiseIsAllCompleteChecked()
        {
            if (SectionsQuestionsList != null && SectionsQuestionsList.Any())
            {
                //Is Completed
                SectionsQuestionsList.ToList().ForEach(x =>
                {
                    x.IsCompleted = true;
                    if (x.AppraisalItemQuestions != null && x.AppraisalItemQuestions.Any())
                    {
                        x.AppraisalItemQuestions.ForEach(y =>
                        {
                            if (y.Columns != null && y.Columns.Any())
                            {
                                // Once a question makes the section incomplete, the && keeps it
                                // incomplete for the rest of that section's questions.
                                x.IsCompleted = y.Columns.Any(z => z.IsChecked) && x.IsCompleted;

                                // The comment rule applies only when some header column marks a
                                // scale as comment-mandatory. A checked column on a mandatory
                                // scale, on a question whose Comments is blank, makes the section
                                // incomplete. For example, a question checked in a mandatory scale
                                // with an empty comment leaves its section incomplete, even when
                                // every question has a checked column.
                                if (x.IsCompleted && ColumnsList != null && ColumnsList.Any(detail => detail.IsCommentMandatory))
                                {
                                    y.Columns.ForEach(z =>
                                    {
                                        if (z.IsChecked && ColumnsList.Where(detail => detail.IsCommentMandatory).Any(item => item.Identifier == z.Identifier) && string.IsNullOrWhiteSpace(y.Comments))
                                        {
                                            x.IsCompleted = false;
                                        }
                                    });
                                }
                            }
                        });
                    }
                });
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Fetches the form's scale factors, rebuilds ColumnsList as header columns, and builds the
        /// mandatory-comment message. It uses the same busy and cancellation handling as the form
        /// fetch.
        /// </summary>
        private async Task GetScaleFactorHeader(CancellationToken token)
        {
            List<AppraisalScaleFactor> result = null;

            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselOnboardCrewService.GetScaleFactorHeader(_afmId, token);
            }
            catch (OperationCanceledException)
            {
                //Ignore as user has navigated away before content load could complete
                //Cancellation of page load is by design to improve user experience
            }
            finally
            {
                RemoveIsBusy();
            }

            // When the fetch is cancelled or returns no scale factors, ColumnsList and
            // ScaleCommentMandatoryMessage keep their values from the previous load.
            if (result != null && result.Any())
            {
                ColumnsList.Clear();
                // ContentTemplate and HeaderStyle are resource key names that the view uses to
                // present each dynamic column. A null IsMandatory counts as not mandatory.
                ColumnsList.AddRange(result.Select(x => new ScaleGenericColumn(NavigationContext)
                {
                    Identifier = x.AslId,
                    Header = x.Description,
                    ContentTemplate = "QuestionCellTemplate",
                    HeaderStyle = "DynamicColumnHeaderStyle",
                    ScaleColor = x.Color,
                    IsCommentMandatory = x.IsMandatory.GetValueOrDefault(),
                    SequenceNumber = x.SequenceNumber
                }));

                if (result.Any(x => x.IsMandatory != null && x.IsMandatory.Value))
                {
                    // Joins the descriptions of the mandatory scales into one phrase. count starts
                    // at the number of mandatory scales and is lowered before each one is added.
                    // With two, A and B: A gives "A", then count is 0, so B is joined with " and "
                    // to give "A and B". The message then reads "Comments mandatory for A and B
                    // scale factors."
                    int count = result.Where(x => x.IsMandatory != null && x.IsMandatory.Value).Count();
                    string desc = "";
                    result.Where(y => y.IsMandatory != null && y.IsMandatory.Value).ToList().ForEach(x =>
                    {
                        count--;
                        desc = string.IsNullOrWhiteSpace(desc) ? x.Description : count > 1 ? desc + ", " + x.Description : desc + " and " + x.Description;
                    });

                    ScaleCommentMandatoryMessage = !string.IsNullOrWhiteSpace(desc) ? "Comments mandatory for " + desc + " scale factors." : null;
                }
            }
        }

        // Load DummyData
        private void LoadDummyData()
        {
            FormDetails = new AppraisalMaintainerFormDetailsResponseViewModel(new AppraisalMaintainerFormDetailsResponse
            {
                FormName = "Form 1",
                Status = "Pending",
                Version = "Veserion 1"
            }, NavigationContext.DesignContext());
            SectionsQuestionsList = new SpecialisedObservableCollection<AppraisalItemSectionsResponseViewModel>();
            SectionsQuestionsList.Add(new AppraisalItemSectionsResponseViewModel(new AppraisalItemSectionsResponse
            {
                Description = "Understanding engagement in, and contribution to the company values and development of business.",
                SortOrder = 1,
                Title = "Company Focus"
            }, NavigationContext.DesignContext())
            {
                AppraisalItemQuestions = new List<AppraisalItemQuestionsResponseViewModel>
                {
                    new AppraisalItemQuestionsResponseViewModel(new AppraisalItemQuestionsResponse
                    {
                        SequenceNumber = "1",
                        SortOrder = 1,
                        Title = "Commitment to Company Values"
                    }, NavigationContext.DesignContext(), false)
                    {
                        #region Columns
                        Columns = new List<ScaleGenericColumn>
                        {
                            new ScaleGenericColumn(NavigationContext)
                            {
                                Identifier = "GLAS000001",
                                Value="Shows negative perception of  the company values."
                            },
                            new ScaleGenericColumn(NavigationContext)
                            {
                                Identifier = "GLAS000002",
                                Value="Is unaware of  the company values."
                            },
                            new ScaleGenericColumn(NavigationContext)
                            {
                                Identifier = "GLAS000003",
                                Value="Understand the company values."
                            },
                            new ScaleGenericColumn(NavigationContext)
                            {
                                Identifier = "GLAS000004",
                                Value="Acknowledges and explores the values by asking constructive questions."
                            },
                            new ScaleGenericColumn(NavigationContext)
                            {
                                Identifier = "GLAS000004",
                                Value="Appreciates and makes an effort to embed the values in everyday work."
                            },
                            new ScaleGenericColumn(NavigationContext)
                            {
                                Identifier = "GLAS000005",
                                Value="Promote the values through positive enforcement towards peers."
                            }
                        }
                        #endregion
                    }
                }
            });
            ColumnsList = new List<ScaleGenericColumn>();
        }

        // Clear Appraisal Form
        private void ClearAppraisalForm()
        {
            NavigationContext.ClearIsDirty();
            SectionsQuestionsList.Clear();
            if (CommentsCollection != null && CommentsCollection.Any())
            {
                CommentsCollection.ToList().ForEach(x =>
                {
                    x.ClearIsDirty();
                    if (x.CrewAppraisalComments != null && x.CrewAppraisalComments.Any())
                    {
                        x.CrewAppraisalComments.ToList().ForEach(y => y.ClearIsDirty());
                        x.CrewAppraisalComments.Clear();
                    }
                });
            }

            CommentsCollection.Clear();

            ColumnsList.Clear();
            ClearIsDirty();
        }

        // Clean up
        public override void Cleanup()
        {
            if (_sectionsQuestionsList != null)
            {
                _sectionsQuestionsList.Cleanup();
                _sectionsQuestionsList = null;
            }

            if (_commentsCollection != null)
            {
                _commentsCollection.Cleanup();
                _commentsCollection = null;
            }

            if (_columnsList != null)
            {
                _columnsList.Clear();
                _columnsList = null;
            }

            if (_formDetails != null)
            {
                _formDetails.Cleanup();
                _formDetails = null;
            }

            if (AppraisalQuestionsList != null)
            {
                AppraisalQuestionsList.Cleanup();
                AppraisalQuestionsList = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
