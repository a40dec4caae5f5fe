/*
 * Exposes a checklist response entity to screens through string properties that read and write the
 * wrapped entity, plus question view models built from the entity's question list. Each
 * constructor that takes or creates an entity hands it to the base class and then calls
 * OnInitialised. OnInitialised builds the questions, starts their dirty marking and routes their
 * edits and the list's selection changes to RaiseCommandChanges. That override, in the other part,
 * invokes OnRaiseCommandChanged before the base refresh, so an owner hears of question edits,
 * selection changes and Remarks edits. Cleanup in the other part releases the questions and the
 * callback.
 */
#nullable disable
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.AlertMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.AlertMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel.Generated
{
    ///<summary>
    ///A wrapper around the PMSJobCheckListResponse entity that can be used in the presentation layer.
    ///</summary>
    public partial class PMSJobCheckListResponseViewModel : BaseEntityWrapper<PMSJobCheckListResponse>
    {

        #region Private Members

        #endregion //Private Members

        #region Public Properties

        /// <summary>
        /// Every setter works the same way. Without an entity, writes are ignored and nothing is
        /// raised. The Changing hook may alter the value before it is compared. Dirty marking and
        /// the Changed hook run only when the value really differs. PropertyChanged is raised even
        /// for an equal value, so bindings re-read a value the Changing hook coerced.
        /// </summary>
        public String Remarks
        {
            get
            {
                // Reads return null without an entity, the same as an unset string on the entity,
                // so a binding cannot tell the two apart.
                return this.Entity != null ? this.Entity.Remarks : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The Changing hook gets the value by ref, so an implementing part could trim
                    // or replace it, and the replaced value is what is compared, stored and
                    // announced.
                    OnRemarksChanging(ref value);
                    // Object.Equals treats two nulls as equal, so assigning null over a null
                    // Remarks marks nothing dirty and skips OnRemarksChanged, though
                    // PropertyChanged is still raised below.
                    if (!Object.Equals(this.Entity.Remarks, value))
                    {
                        this.Entity.Remarks = value;
                        AddConditionalIsDirty();
                        // OnRemarksChanged is a private method in the other part, not one of the
                        // partial declarations below. It invokes OnRaiseCommandChanged, so the
                        // owner re-checks its commands only after the entity already holds the new
                        // text.
                        OnRemarksChanged();
                    }
                    RaisePropertyChanged(() => this.Remarks);
                }
            }
        }

        public String RequestId
        {
            get
            {
                return this.Entity != null ? this.Entity.RequestId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnRequestIdChanging(ref value);
                    // String comparison here is ordinal and case-sensitive, so changing "abc" to
                    // "ABC" counts as a change: the entity is updated, dirty marking runs and
                    // OnRequestIdChanged fires.
                    if (!Object.Equals(this.Entity.RequestId, value))
                    {
                        this.Entity.RequestId = value;
                        AddConditionalIsDirty();
                        OnRequestIdChanged();
                    }
                    RaisePropertyChanged(() => this.RequestId);
                }
            }
        }

        public String VesId
        {
            get
            {
                return this.Entity != null ? this.Entity.VesId : null;
            }
            set
            {
                // Without an entity the whole setter is skipped, including the Changing hook, so
                // no hook is called on a wrapper built with the parameterless constructor.
                if (this.Entity != null)
                {
                    OnVesIdChanging(ref value);
                    if (!Object.Equals(this.Entity.VesId, value))
                    {
                        this.Entity.VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }
                    RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        public String StatusId
        {
            get
            {
                return this.Entity != null ? this.Entity.StatusId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnStatusIdChanging(ref value);
                    if (!Object.Equals(this.Entity.StatusId, value))
                    {
                        this.Entity.StatusId = value;
                        AddConditionalIsDirty();
                        // The id is stored as the plain string it is given; nothing here checks it
                        // against a list of known values.
                        OnStatusIdChanged();
                    }
                    RaisePropertyChanged(() => this.StatusId);
                }
            }
        }

        public String PjbId
        {
            get
            {
                return this.Entity != null ? this.Entity.PjbId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnPjbIdChanging(ref value);
                    if (!Object.Equals(this.Entity.PjbId, value))
                    {
                        this.Entity.PjbId = value;
                        AddConditionalIsDirty();
                        OnPjbIdChanged();
                    }
                    RaisePropertyChanged(() => this.PjbId);
                }
            }
        }

        public String LinkedJobId
        {
            get
            {
                return this.Entity != null ? this.Entity.LinkedJobId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnLinkedJobIdChanging(ref value);
                    if (!Object.Equals(this.Entity.LinkedJobId, value))
                    {
                        this.Entity.LinkedJobId = value;
                        AddConditionalIsDirty();
                        OnLinkedJobIdChanged();
                    }
                    RaisePropertyChanged(() => this.LinkedJobId);
                }
            }
        }

        public String Lvd_Id
        {
            get
            {
                return this.Entity != null ? this.Entity.Lvd_Id : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnLvd_IdChanging(ref value);
                    if (!Object.Equals(this.Entity.Lvd_Id, value))
                    {
                        this.Entity.Lvd_Id = value;
                        AddConditionalIsDirty();
                        OnLvd_IdChanged();
                    }
                    RaisePropertyChanged(() => this.Lvd_Id);
                }
            }
        }

        public String RequestType
        {
            get
            {
                return this.Entity != null ? this.Entity.RequestType : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnRequestTypeChanging(ref value);
                    if (!Object.Equals(this.Entity.RequestType, value))
                    {
                        this.Entity.RequestType = value;
                        AddConditionalIsDirty();
                        OnRequestTypeChanged();
                    }
                    RaisePropertyChanged(() => this.RequestType);
                }
            }
        }

        public String ClosureRemarks
        {
            get
            {
                return this.Entity != null ? this.Entity.ClosureRemarks : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnClosureRemarksChanging(ref value);
                    if (!Object.Equals(this.Entity.ClosureRemarks, value))
                    {
                        this.Entity.ClosureRemarks = value;
                        AddConditionalIsDirty();
                        OnClosureRemarksChanged();
                    }
                    // PropertyChanged is raised for this property name only; no other property
                    // here depends on ClosureRemarks, so nothing else is re-announced.
                    RaisePropertyChanged(() => this.ClosureRemarks);
                }
            }
        }

        public String PmslibraryRemarks
        {
            get
            {
                return this.Entity != null ? this.Entity.PmslibraryRemarks : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnPmslibraryRemarksChanging(ref value);
                    if (!Object.Equals(this.Entity.PmslibraryRemarks, value))
                    {
                        this.Entity.PmslibraryRemarks = value;
                        AddConditionalIsDirty();
                        OnPmslibraryRemarksChanged();
                    }
                    RaisePropertyChanged(() => this.PmslibraryRemarks);
                }
            }
        }

        /// <summary>
        /// Not backed by an entity field. OnInitialised builds it once from Entity.QuestionList;
        /// otherwise it stays null.
        /// </summary>
        public SpecialisedObservableCollection<QuestionDetailsResponseViewModel> QuestionList
        {
            get
            {
                // Returns the field directly, so it is null until OnInitialised builds it, and
                // null again after Cleanup in the other part clears the field.
                return _questionList;
            }
            set
            {
                // Writing through Set stores the collection in _questionList, the field that
                // Cleanup iterates and releases in the other part.
                Set(() => this.QuestionList, ref _questionList, value);
            }
        }

        #endregion // Public Properties

        #region Constructors

        /// <summary>
        /// Wraps an existing entity, with dirty marking enabled by default.
        /// </summary>
        public PMSJobCheckListResponseViewModel(PMSJobCheckListResponse entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// The third base argument is false here and true in the constructor that creates its own
        /// entity; the two calls differ only by whether the entity was supplied.
        /// </summary>
        public PMSJobCheckListResponseViewModel(PMSJobCheckListResponse entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs only after the base constructor has finished with the entity and context, so
            // the question list is built from the wrapped entity.
            OnInitialised();
        }

        /// <summary>
        /// Delegates with dirty marking on, which in turn creates a new empty entity.
        /// </summary>
        public PMSJobCheckListResponseViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// Wraps a newly created entity. OnCreated runs before OnInitialised, so anything it sets
        /// on the entity is seen when the question list is built.
        /// </summary>
        public PMSJobCheckListResponseViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new PMSJobCheckListResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Has no entity and never runs OnInitialised, so QuestionList stays null and property
        /// setters do nothing.
        /// </summary>
        public PMSJobCheckListResponseViewModel() : base() { }

        /// <summary>
        /// A null or empty Entity.QuestionList leaves QuestionList null rather than empty, so
        /// callers must check for null. A list that is already assigned is kept, not rebuilt.
        /// </summary>
        private void OnInitialised()
        {
            // Without an entity the question list is skipped entirely, but CreateValidations below
            // still runs.
            if (this.Entity != null)
            {
                // Example: an entity list of three questions yields a collection of three wrapped
                // questions, while a list of zero leaves QuestionList null.
                if ( this.Entity.QuestionList != null && this.Entity.QuestionList.Any())
                {
                    // Each child gets RaiseCommandChanges as its external-change callback, so an
                    // edit inside a question refreshes this wrapper's commands.
                    if (QuestionList == null)
                        QuestionList = new SpecialisedObservableCollection<QuestionDetailsResponseViewModel>(NavigationContext, this.Entity.QuestionList.Select(oer => new QuestionDetailsResponseViewModel(oer,NavigationContext) { RaiseExternalChange = RaiseCommandChanges }));
                    // True whether the list was just built or had been assigned before, so a list
                    // set earlier still gets dirty marking started and the selection callback
                    // wired.
                    if (QuestionList != null)
                    {
                        // An empty collection skips the loop but still gets the selection
                        // callback.
                        if (QuestionList.Any())
                        {
                            // Starts dirty marking on each child only after the whole list has
                            // been built.
                            foreach (var item in QuestionList)
                                item.SetStartMarkDirty();
                        }
                        // A change of selection in the list also refreshes commands.
                        QuestionList.OnSelectedItemChanged = OnSelectedItemChanged;
                    }
                }
            }
            // Runs on every initialisation path, even with no entity or no questions.
            CreateValidations();
        }

        /// <summary>
        /// Has no body, so this wrapper adds no property validations.
        /// </summary>
        private void CreateValidations()
        {
        }

        #endregion // Constructors

        #region Partial Methods

        /// <summary>
        /// A partial method with no implementing part does nothing, and by the language rules its
        /// calls, such as the one in the new-entity constructor, are removed.
        /// </summary>
        partial void OnCreated();

        /// <summary>
        /// Remarks has only a Changing declaration here; its Changed method is the private one in
        /// the other part.
        /// </summary>
        partial void OnRemarksChanging(ref String value);

        partial void OnRequestIdChanging(ref String value);

        partial void OnRequestIdChanged();

        partial void OnVesIdChanging(ref String value);

        partial void OnVesIdChanged();

        partial void OnStatusIdChanging(ref String value);

        partial void OnStatusIdChanged();

        partial void OnRequestTypeChanging(ref String value);

        partial void OnRequestTypeChanged();

        partial void OnLvd_IdChanging(ref String value);

        partial void OnLvd_IdChanged();

        partial void OnLinkedJobIdChanging(ref String value);

        partial void OnLinkedJobIdChanged();

        partial void OnPjbIdChanging(ref String value);

        partial void OnPjbIdChanged();

        partial void OnPmslibraryRemarksChanging(ref String value);

        partial void OnPmslibraryRemarksChanged();

        partial void OnClosureRemarksChanging(ref String value);

        partial void OnClosureRemarksChanged();
        /// <summary>
        /// Ignores which question was selected; any selection change simply refreshes commands.
        /// </summary>
        private void OnSelectedItemChanged(QuestionDetailsResponseViewModel model)
        {
            // Calls the override in the other part, which invokes OnRaiseCommandChanged first and
            // then the base refresh.
            this.RaiseCommandChanges();
        }

        #endregion // Partial Methods
        #region Cleanup
        #endregion // Cleanup
    }
}
