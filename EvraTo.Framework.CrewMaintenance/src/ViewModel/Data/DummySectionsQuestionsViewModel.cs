/*
 * Wraps a DummySectionsQuestions entity as a bindable section or question row that can also serve
 * as drag data. Two kinds of property sit side by side here. ChdParent, ChhId, ChdLevel,
 * IsRollMapped and ScaleQuestionColumns read and write straight through to the entity and flag it
 * dirty when their value changes. The remaining display values (code, name, amount, currency,
 * status, selections and lookup control) live only in this wrapper's own fields. The constructors
 * either wrap an existing entity or create a new one from the navigation context, and optionally
 * say whether dirty marking starts at once.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.CrewExpenses;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class DummySectionsQuestionsViewModel : BaseEntityWrapper<DummySectionsQuestions>, IDragData
    {
        #region Private Properties
        /// <summary>
        /// Wrapper-only state: values set through these fields are never written into the wrapped
        /// entity.
        /// </summary>
        private SpecialisedObservableCollection<ScaleGenericColumn> _columns;
        private int _srNo;
        private decimal _amount;
        private string _seafererAssignment;
        private string _name;
        private string _description;
        private string _sectionsCode;
        private KPI _statusCode;
        private string _statusShortCode;
        private string _cur;
        private string _SubmittedOn;
        private int _lineItemId;
        private bool _isEnabled;
        private Lookup _curListSelectedItem;
        private CrewExpenseCategory _lineCategoryListSelectedItem;
        private AccountCodeLookupControlViewModel _accountLookupControl;
        #endregion
        #region Public Properties

        public SpecialisedObservableCollection<ScaleGenericColumn> Columns
        {
            get { return _columns; }
            set { Set(() => Columns, ref _columns, value); }
        }

        /// <summary>
        /// Supplies the IDragData title by reusing SelectedValue, so a dragged row shows the same
        /// code-and-name text.
        /// </summary>
        public string DragTitle
        {
            get
            {
                return SelectedValue;
            }
        }

        public string SelectedValue
        {
            get
            {
                // Computed on every read. The result is empty when SectionsCode is null, empty or
                // whitespace, whatever Name holds. Otherwise SectionsCode "Q3" with Name "Fire
                // drill" gives "Q3 - Fire drill", and a null Name gives "Q3 - ".
                return !string.IsNullOrWhiteSpace(this.SectionsCode) ? this.SectionsCode + " - " + this.Name : "";
            }
        }

        public int SrNo
        {
            get { return _srNo; }
            set { Set(() => SrNo, ref _srNo, value); }
        }

        public decimal Amount
        {
            get { return _amount; }
            set { Set(() => Amount, ref _amount, value); }
        }

        public string SeafererAssignment
        {
            get { return _seafererAssignment; }
            set { Set(() => SeafererAssignment, ref _seafererAssignment, value); }
        }

        public string Name
        {
            get { return _name; }
            set { Set(() => Name, ref _name, value); }
        }
        public string Description
        {
            get { return _description; }
            set { Set(() => Description, ref _description, value); }
        }

        public string SectionsCode
        {
            get { return _sectionsCode; }
            set { Set(() => SectionsCode, ref _sectionsCode, value); }
        }
        public KPI StatusCode
        {
            get { return _statusCode; }
            set { Set(() => StatusCode, ref _statusCode, value); }
        }
        public string StatusShortCode
        {
            get { return _statusShortCode; }
            set { Set(() => StatusShortCode, ref _statusShortCode, value); }
        }

        public string Cur
        {
            get { return _cur; }
            set { Set(() => Cur, ref _cur, value); }
        }

        /// <summary>
        /// Entity-backed: reads return null when no entity is attached, and a set in that case is
        /// dropped with no notification.
        /// </summary>
        public string ChdParent
        {
            get { return Entity != null ? Entity.ChdParent : null; }
            set
            {
                if (Entity != null)
                {
                    // AddConditionalIsDirty runs only when the value actually differs, but the
                    // change notification below is raised on every set with an entity present,
                    // even an unchanged one.
                    if (!object.Equals(Entity.ChdParent, value))
                    {
                        Entity.ChdParent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChdParent);
                }
            }
        }
        public string SubmittedOn
        {
            get { return _SubmittedOn; }
            set { Set(() => SubmittedOn, ref _SubmittedOn, value); }
        }
        public int LineItemId
        {
            get { return _lineItemId; }
            set { Set(() => LineItemId, ref _lineItemId, value); }
        }

        public string ChhId
        {
            get { return Entity != null ? Entity.ChhId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChhId, value))
                    {
                        Entity.ChhId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChhId);
                }
            }
        }
        public int? ChdLevel
        {
            // Without an entity this yields a null int? rather than 0.
            get { return Entity != null ? Entity.ChdLevel : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChdLevel, value))
                    {
                        Entity.ChdLevel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChdLevel);
                }
            }
        }

        public bool? IsRollMapped
        {
            get { return Entity != null ? Entity.IsRollMapped : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsRollMapped, value))
                    {
                        Entity.IsRollMapped = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRollMapped);
                }
            }
        }

        /// <summary>
        /// object.Equals on two List instances compares references. Reassigning the same list after
        /// editing its contents is therefore not seen as a change and does not mark the entity
        /// dirty, whereas assigning a different list instance does.
        /// </summary>
        public List<ScaleGenericColumn> ScaleQuestionColumns
        {
            get { return Entity != null ? Entity.ScaleQuestionColumns : default(List<ScaleGenericColumn>); }
            set
            { 
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ScaleQuestionColumns, value))
                    {
                        Entity.ScaleQuestionColumns = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ScaleQuestionColumns);
                }
            }
        }
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { Set(() => IsEnabled, ref _isEnabled, value); }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Wraps an existing entity with isStartMarkingDirty defaulting to true.
        /// </summary>
        public DummySectionsQuestionsViewModel(DummySectionsQuestions entity, INavigationContext context)
        : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps a supplied entity. The base receives false as its third argument, while the
        /// constructors that create a new entity pass true.
        /// </summary>
        public DummySectionsQuestionsViewModel(DummySectionsQuestions entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            
        }

        public DummySectionsQuestionsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a fresh DummySectionsQuestions from the same context it then passes to the base.
        /// </summary>
        public DummySectionsQuestionsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DummySectionsQuestions(context), context, true, isStartMarkingDirty, true)
        {
            
        }

        /// <summary>
        /// Passes neither an entity nor a context to the base.
        /// </summary>
        public DummySectionsQuestionsViewModel() { }
        #endregion
        /// <summary>
        /// Like the other wrapper-only fields, these selections are not copied into the entity.
        /// </summary>
        public Lookup CurListSelectedItem
        {
            get { return _curListSelectedItem; }
            set { Set(() => CurListSelectedItem, ref _curListSelectedItem, value); }
        }

        public CrewExpenseCategory LineCategoryListSelectedItem
        {
            get { return _lineCategoryListSelectedItem; }
            set { Set(() => LineCategoryListSelectedItem, ref _lineCategoryListSelectedItem, value); }
        }

        public AccountCodeLookupControlViewModel AccountLookupControl
        {
            get { return _accountLookupControl; }
            set { Set(() => AccountLookupControl, ref _accountLookupControl, value); }
        }

        #region Overriden Functions
        /// <summary>
        /// Adds nothing beyond the base class cleanup.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
        }
        #endregion
    }
}
