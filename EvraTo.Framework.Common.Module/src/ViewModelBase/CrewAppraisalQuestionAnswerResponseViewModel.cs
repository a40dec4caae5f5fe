/*
 * Wraps a crew appraisal question-answer response entity for data binding. Its scalar properties
 * read and write straight through to the entity and mark it dirty on real changes, while the
 * answer options are held as a collection of child view models. The constructor builds a new
 * entity and calls OnInitialised. That method wraps any answer options, wires their selection
 * callback to SetSelectedAnswerCount and the collection's selected-item event to
 * SetSingleSelectionValue, and computes the summary text. Selection changes then flow back through
 * SetSelectedAnswerCount, which refreshes HeaderCount, the collection's SelectedItemCount and
 * SelectedAnswersText before invoking ExternalChange; Cleanup unhooks the event and drops the
 * collection.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq;
using EvraTo.Contracts.Custom.AppraisalManagement;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class CrewAppraisalQuestionAnswerResponseViewModel : BaseEntityWrapper<CrewAppraisalQuestionAnswerResponse>
	{

		#region Members

		/// <summary>
		/// Optional callback set by the owner; SetSelectedAnswerCount invokes it after the counts
		/// are refreshed, and only while AnswerList is not null.
		/// </summary>
		public Action ExternalChange;

		/// <summary>
		/// Backing store for AnswerList; it is null after Cleanup.
		/// </summary>
		private SpecialisedObservableCollection<CrewAppraisalQuestionAnswerListViewModel> _answerList;
		/// <summary>
		/// Comma-separated names of the selected answers, or null when none is selected; rebuilt by
		/// SetMultipleSelectionText.
		/// </summary>
		private string _selectedAnswersText;
		/// <summary>
		/// Written directly in OnInitialised for single-select questions whose options arrive with
		/// an answer already selected.
		/// </summary>
		private CrewAppraisalQuestionAnswerListViewModel _selectedAnswer;
		/// <summary>
		/// Number of options marked selected, as last counted by SetSelectedAnswerCount.
		/// </summary>
		private int _headerCount;

		#endregion

		#region Properties


		/// <summary>
		/// Every entity-backed property below follows this pattern: the getter yields null without
		/// an entity, and the setter does nothing without one. The dirty flag is added only when
		/// Equals reports a different value, but the change notification is raised on every set,
		/// even when the value is unchanged.
		/// </summary>
		public string QadId
		{
			get
			{
				return Entity?.QadId;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.QadId, value))
					{
						Entity.QadId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => QadId);
				}
			}
		}

		public string VesId
		{
			get
			{
				return Entity?.VesId;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.VesId, value))
					{
						Entity.VesId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => VesId);
				}
			}
		}

		public string VlkIdSource
		{
			get
			{
				return Entity?.VlkIdSource;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.VlkIdSource, value))
					{
						Entity.VlkIdSource = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => VlkIdSource);
				}
			}
		}

		public string SourceDescription
		{
			get
			{
				return Entity?.SourceDescription;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.SourceDescription, value))
					{
						Entity.SourceDescription = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SourceDescription);
				}
			}
		}

		public string SourceId
		{
			get
			{
				return Entity?.SourceId;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.SourceId, value))
					{
						Entity.SourceId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SourceId);
				}
			}
		}

		public string AqlId
		{
			get
			{
				return Entity?.AqlId;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.AqlId, value))
					{
						Entity.AqlId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => AqlId);
				}
			}
		}

		public string QuestionTitle
		{
			get
			{
				return Entity?.QuestionTitle;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.QuestionTitle, value))
					{
						Entity.QuestionTitle = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => QuestionTitle);
				}
			}
		}

		public string Description
		{
			get
			{
				return Entity?.Description;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Description, value))
					{
						Entity.Description = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => Description);
				}
			}
		}

		public string QuestionReferenceNumber
		{
			get
			{
				return Entity?.QuestionReferenceNumber;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.QuestionReferenceNumber, value))
					{
						Entity.QuestionReferenceNumber = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => QuestionReferenceNumber);
				}
			}
		}

		public string AalIdAnswerType
		{
			get
			{
				return Entity?.AalIdAnswerType;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.AalIdAnswerType, value))
					{
						Entity.AalIdAnswerType = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => AalIdAnswerType);
				}
			}
		}

		public string AnswerType
		{
			get
			{
				return Entity?.AnswerType;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.AnswerType, value))
					{
						Entity.AnswerType = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => AnswerType);
				}
			}
		}

		public int? SequenceNumber
		{
			get
			{
				return Entity?.SequenceNumber;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.SequenceNumber, value))
					{
						Entity.SequenceNumber = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => SequenceNumber);
				}
			}
		}

		public string TextAnswer
		{
			get
			{
				return Entity?.TextAnswer;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.TextAnswer, value))
					{
						Entity.TextAnswer = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => TextAnswer);
				}
			}
		}

		public decimal? NumericAnswer
		{
			get
			{
				return Entity?.NumericAnswer;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.NumericAnswer, value))
					{
						Entity.NumericAnswer = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => NumericAnswer);
				}
			}
		}

		public bool? BooleanAnswer
		{
			get
			{
				return Entity?.BooleanAnswer;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.BooleanAnswer, value))
					{
						Entity.BooleanAnswer = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => BooleanAnswer);
				}
			}
		}

		public DateTime? DateAnswer
		{
			get
			{
				return Entity?.DateAnswer;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.DateAnswer, value))
					{
						Entity.DateAnswer = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => DateAnswer);
				}
			}
		}

		/// <summary>
		/// The boolean flags report false rather than null when there is no entity; their setters
		/// still need an entity to store anything.
		/// </summary>
		public bool IsRequired
		{
			get
			{
				return Entity?.IsRequired ?? false;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.IsRequired, value))
					{
						Entity.IsRequired = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => IsRequired);
				}
			}
		}

		public bool IsCommentRequired
		{
			get
			{
				return Entity?.IsCommentRequired ?? false;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.IsCommentRequired, value))
					{
						Entity.IsCommentRequired = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => IsCommentRequired);
				}
			}
		}

		public bool IsAllowMultiple
		{
			get
			{
				return Entity?.IsAllowMultiple ?? false;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.IsAllowMultiple, value))
					{
						Entity.IsAllowMultiple = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => IsAllowMultiple);
				}
			}
		}

		public string Comment
		{
			get
			{
				return Entity?.Comment;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Comment, value))
					{
						Entity.Comment = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => Comment);
				}
			}
		}

		public bool IsDeleted
		{
			get
			{
				return Entity?.IsDeleted ?? false;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.IsDeleted, value))
					{
						Entity.IsDeleted = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => IsDeleted);
				}
			}
		}

		public string QalIdParent
		{
			get
			{
				return Entity?.QalIdParent;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.QalIdParent, value))
					{
						Entity.QalIdParent = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => QalIdParent);
				}
			}
		}

		#endregion
		#region Constructor
		/// <summary>
		/// Always starts from a fresh entity flagged as new, so the options and selection come from
		/// whatever that entity holds at construction. OnInitialised runs after the base
		/// constructor, because it needs Entity and NavigationContext to be set.
		/// </summary>
		public CrewAppraisalQuestionAnswerResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewAppraisalQuestionAnswerResponse(), context: context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
		{
			OnInitialised();
		}
		#endregion
		#region Methods


		private void OnInitialised()
		{
			// Only a non-empty option list is wrapped; each child gets SetSelectedAnswerCount as
			// its selection callback, so the counts and text follow its changes.
			if (Entity.QuestionAnswerList != null && Entity.QuestionAnswerList.Any())
			{
				AnswerList = new SpecialisedObservableCollection<CrewAppraisalQuestionAnswerListViewModel>(NavigationContext, Entity.QuestionAnswerList.Select(x => new CrewAppraisalQuestionAnswerListViewModel(x, NavigationContext)
				{
					OnSelectedAnswerChange = SetSelectedAnswerCount
				}));

				// For single-select questions, the first option already marked selected becomes
				// SelectedAnswer, with the field and the notification handled separately.
				// Multi-select questions leave SelectedAnswer unset.
				if (!IsAllowMultiple && AnswerList.Any(x => x.IsSelectedAnswer))
				{
					_selectedAnswer = AnswerList.FirstOrDefault(x => x.IsSelectedAnswer);
					RaisePropertyChanged(() => SelectedAnswer);
				}
			}
			else
			{
				// An empty collection is still created, so the subscription below and later
				// lookups have a list to work on.
				AnswerList = new SpecialisedObservableCollection<CrewAppraisalQuestionAnswerListViewModel>(NavigationContext);
			}

			// Subscribed in both branches; Cleanup removes this handler before cleaning up the
			// collection.
			AnswerList.OnSelectedItemChanged += SetSingleSelectionValue;

			SetMultipleSelectionText();
		}

		/// <summary>
		/// Joins the selected names in list order: with options A, B and C where A and C are
		/// selected, the text is "A, C". When the list is null or nothing is selected, the result
		/// is null rather than an empty string.
		/// </summary>
		private void SetMultipleSelectionText()
		{
			_selectedAnswersText = AnswerList == null || !AnswerList.Any(x => x.IsSelectedAnswer) ? null : string.Join(", ", AnswerList.Where(x => x.IsSelectedAnswer).Select(s => s.AnswerName));
			RaisePropertyChanged(() => SelectedAnswersText);
		}

		/// <summary>
		/// Keeps a single selection by clearing every option, then marking the option whose QalId
		/// equals the chosen one's. Matching therefore uses the identifier, not the object
		/// reference. The clearing loop runs over a copy made by ToList.
		/// </summary>
		private void SetSingleSelectionValue(CrewAppraisalQuestionAnswerListViewModel selectedAnswer)
		{
			if (AnswerList != null && AnswerList.Any(x => x.IsSelectedAnswer))
			{
				AnswerList.ToList().ForEach(x => x.IsSelectedAnswer = false);
			}

			AnswerList.FirstOrDefault(x => x.QalId == selectedAnswer.QalId).IsSelectedAnswer = true;
		}

		public void SetSelectedAnswerCount()
		{
			if (AnswerList != null)
			{
				// HeaderCount is set to zero before the real count, so listeners get two
				// notifications, such as 0 then 2 when two options are selected. The collection's
				// SelectedItemCount is reset the same way.
				HeaderCount = 0;
				HeaderCount = AnswerList.Where(x => x.IsSelectedAnswer).Count();

				AnswerList.SelectedItemCount = 0;
				AnswerList.SelectedItemCount = AnswerList.Where(x => x.IsSelectedAnswer).Count();

				// Runs after both counts are updated, so the owner reads current values.
				if (ExternalChange != null)
				{
					ExternalChange();
				}
			}

			// Runs even when AnswerList is null, in which case the text becomes null.
			SetMultipleSelectionText();
		}

		/// <summary>
		/// Unhooks the handler before cleaning the collection and clearing the reference, then lets
		/// the base class finish. Afterwards, SetSelectedAnswerCount skips the counts and only
		/// clears the text.
		/// </summary>
		public override void Cleanup()
		{
			if (AnswerList != null)
			{
				AnswerList.OnSelectedItemChanged -= SetSingleSelectionValue;
				AnswerList.Cleanup();
				AnswerList = null;
			}
			base.Cleanup();
		}
		#endregion


        /// <summary>
        /// The setter swaps the collection without moving the OnSelectedItemChanged subscription or
        /// the child callbacks, and it notifies on every set.
        /// </summary>
        public SpecialisedObservableCollection<CrewAppraisalQuestionAnswerListViewModel> AnswerList
        {
            get { return _answerList; }
            set
            {
                _answerList = value;
                RaisePropertyChanged(() => AnswerList);
            }
        }

        /// <summary>
        /// An assigned value lasts only until the next SetMultipleSelectionText, which rebuilds it
        /// from the options.
        /// </summary>
        public string SelectedAnswersText
        {
            get { return _selectedAnswersText; }
            set
            {
                _selectedAnswersText = value;
                RaisePropertyChanged(() => SelectedAnswersText);
            }
        }

        /// <summary>
        /// Setting this only stores the reference and notifies; it does not change IsSelectedAnswer
        /// on any option.
        /// </summary>
        public CrewAppraisalQuestionAnswerListViewModel SelectedAnswer
        {
            get { return _selectedAnswer; }
            set
            {
                _selectedAnswer = value;
                RaisePropertyChanged(() => SelectedAnswer);
            }
        }

        /// <summary>
        /// Recomputed from the options by SetSelectedAnswerCount, which replaces any value assigned
        /// here at the next count.
        /// </summary>
        public int HeaderCount
        {
            get { return _headerCount; }
            set
            {
                _headerCount = value;
                RaisePropertyChanged(() => HeaderCount);
            }
        }
	}
}
