/*
 * Wraps one PostponementDetail as a bindable list row. Entity properties read straight through to
 * Entity and write back to it, while IsEnabled, IsSelected and HasRoundsJobIcon are kept in
 * view-model fields and updated with Set. A selection attempt first passes through
 * OnIsSelectedChanging, which can turn it into false, and only an actual change of the stored flag
 * reaches OnIsSelectedChanged. SetNextDueDate lets a caller hand one date to every row while only
 * selected rows take it. Cleanup drops the SelectionChanged listener before handing over to the
 * base cleanup.
 */
using System;
using GalaSoft.MvvmLight;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Row model for one job in the postponement list. A row can be selected only while IsEnabled
    /// is true. Each change in selection is reported through SelectionChanged with the row's PwoId.
    /// </summary>
    public partial class PostponementDetailViewModel : BaseEntityWrapper<PostponementDetail>
    {

        #region Public Properties
        #region Entity Properties
        /// <summary>
        /// All entity setters follow one rule. With no Entity they do nothing. They touch the dirty
        /// flag only when the value really differs, but raise the change notice even for an equal
        /// value.
        /// </summary>
        public string PwoId
        {
            // Yields null rather than throwing when the wrapper has no Entity, so bindings on an
            // empty row simply show nothing.
            get { return Entity?.PwoId; }
            set
            {
                if (Entity != null)
                {
                    // The static Object.Equals copes with null on either side: null against null
                    // counts as equal, and null against any text counts as a change.
                    if (!Object.Equals(Entity.PwoId, value))
                    {
                        // The entity is written before the dirty call and the notice, so anything
                        // reacting to either already reads the new value.
                        Entity.PwoId = value;
                        AddConditionalIsDirty();
                    }
                    // The lambda overload takes the property name from the expression, so the name
                    // in the notice follows the property if it is renamed.
                    RaisePropertyChanged(() => PwoId);
                }
            }
        }

        /// <summary>
        /// The remaining string properties repeat the PwoId pattern exactly, each bound to the
        /// entity member of the same name.
        /// </summary>
        public string JobId
        {
            get { return Entity?.JobId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobId);
                }
            }
        }

        public string ComponentId
        {
            get { return Entity?.ComponentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        public string MlaId
        {
            get { return Entity?.MlaId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MlaId, value))
                    {
                        Entity.MlaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaId);
                }
            }
        }

        public string VseId
        {
            get { return Entity?.VseId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VseId, value))
                    {
                        Entity.VseId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VseId);
                }
            }
        }

        public string ComponentName
        {
            get { return Entity?.ComponentName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public string JobName
        {
            get { return Entity?.JobName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        public string IntervalTypeId
        {
            get { return Entity?.IntervalTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IntervalTypeId, value))
                    {
                        Entity.IntervalTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalTypeId);
                }
            }
        }

        public string IntervalType
        {
            get { return Entity?.IntervalType; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IntervalType, value))
                    {
                        Entity.IntervalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalType);
                }
            }
        }

        public string IntervalTypeShortCode
        {
            get { return Entity?.IntervalTypeShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IntervalTypeShortCode, value))
                    {
                        Entity.IntervalTypeShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalTypeShortCode);
                }
            }
        }

        /// <summary>
        /// The property name matches the entity member it wraps, so both must be renamed together
        /// or the binding breaks.
        /// </summary>
        public string ResponsibiliityShortCode
        {
            get { return Entity?.ResponsibiliityShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ResponsibiliityShortCode, value))
                    {
                        Entity.ResponsibiliityShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibiliityShortCode);
                }
            }
        }

        public string Responsibility
        {
            get { return Entity?.Responsibility; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Responsibility, value))
                    {
                        Entity.Responsibility = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Responsibility);
                }
            }
        }

        /// <summary>
        /// Reason is stored as given. Empty and whitespace text are not normalised to null here, so
        /// an empty string and null count as different values.
        /// </summary>
        public string Reason
        {
            get { return Entity?.Reason; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Reason, value))
                    {
                        Entity.Reason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Reason);
                }
            }
        }

        public string PgrId
        {
            get { return Entity?.PgrId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        public string PjcId
        {
            get { return Entity?.PjcId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PjcId, value))
                    {
                        Entity.PjcId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PjcId);
                }
            }
        }

        public string JobTypeShortCode
        {
            get { return Entity?.JobTypeShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobTypeShortCode, value))
                    {
                        Entity.JobTypeShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobTypeShortCode);
                }
            }
        }

        public string JobTypeDescription
        {
            get { return Entity?.JobTypeDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobTypeDescription, value))
                    {
                        Entity.JobTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobTypeDescription);
                }
            }
        }

        public string StatusId
        {
            get { return Entity?.StatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        public string StatusShortCode
        {
            get { return Entity?.StatusShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }

        public string StatusDescription
        {
            get { return Entity?.StatusDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }

        /// <summary>
        /// Reads false when there is no Entity.
        /// </summary>
        public bool IsCritical
        {
            get { return Entity?.IsCritical ?? false; }
            // Unlike the getter, the setter does nothing at all without an Entity, so assigning
            // true to an empty row still reads back false.
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed for Object.Equals, and the comparison is by value, so
                    // writing the current value again counts as no change.
                    if (!Object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        public string PstId
        {
            get { return Entity?.PstId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PstId, value))
                    {
                        Entity.PstId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PstId);
                }
            }
        }

        public string PorId
        {
            get { return Entity?.PorId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PorId, value))
                    {
                        Entity.PorId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PorId);
                }
            }
        }
        #endregion


        /// <summary>
        /// Starts true, so a row with no DueDate, or one built with the parameterless constructor,
        /// stays selectable.
        /// </summary>
        bool _isEnabled = true;
        #endregion

        #region Constructers
        /// <summary>
        /// The constructors without an entity create a new PostponementDetail. All but the
        /// parameterless one run OnInitialised.
        /// </summary>
        public PostponementDetailViewModel(PostponementDetail entity, INavigationContext context) : this(entity, context, true) { }
        /// <summary>
        /// Differs from the context-only constructor in that the entity is supplied and the third
        /// base argument is false instead of true. OnInitialised runs only after the base
        /// constructor has stored the entity.
        /// </summary>
        public PostponementDetailViewModel(PostponementDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Chains with isStartMarkingDirty set to true, in the same way as the entity constructor
        /// above.
        /// </summary>
        public PostponementDetailViewModel(INavigationContext context) : this(context, true) { }
        /// <summary>
        /// A fresh PostponementDetail is created for every instance, so two rows built this way
        /// never share an entity.
        /// </summary>
        public PostponementDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PostponementDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// Runs no initialisation, so no NewDueDate validation is registered, IsEnabled stays true
        /// and HasRoundsJobIcon stays false.
        /// </summary>
        public PostponementDetailViewModel() { }

        #endregion
        #region Private fileds
        #endregion

        #region View Properties

        /// <summary>
        /// Setting this to false later does not clear a selection already made. It only blocks new
        /// ones.
        /// </summary>
        public bool IsEnabled
        {
            // Reads the field directly. Nothing on the entity feeds this flag.
            get { return _isEnabled; }
            // Set compares against the current field, stores the value and raises the notice only
            // when the value differs.
            set { Set(() => IsEnabled, ref _isEnabled, value); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Forces the incoming value to false for a disabled row before Set, so a disabled
                // row never becomes selected. Set returns false when the value equals the current
                // one, so OnIsSelectedChanged runs only on a real change.
                OnIsSelectedChanging(ref value);
                // Set runs with the possibly rewritten value. For a disabled row that is already
                // selected, assigning true becomes false, so that assignment deselects the row and
                // fires OnIsSelectedChanged.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    // Runs after the field and the change notice are updated, so the handler and
                    // any listeners it reaches see the new selection.
                    OnIsSelectedChanged();
                }
            }
        }

        public bool HasRoundsJobIcon
        {
            // Kept purely on the view model and never written to the entity, so it does not affect
            // the dirty state.
            get { return _hasRoundsJobIcon; }
            set { Set(() => HasRoundsJobIcon, ref _hasRoundsJobIcon, value); }
        }

        #endregion
        #region Methods

        /// <summary>
        /// The ref parameter lets this check rewrite the incoming value before Set compares it with
        /// the stored one.
        /// </summary>
        void OnIsSelectedChanging(ref bool value)
        {
            // Checks the field rather than IsEnabled, so no change notice or binding is involved
            // in the veto.
            if (!_isEnabled)
            {
                // Only true is ever altered. A false value passes through unchanged, so a disabled
                // row can always be deselected.
                value = false;
            }
        }

        /// <summary>
        /// Does nothing for unselected rows, so calling it on every row changes only the selected
        /// ones. A null argument clears the date.
        /// </summary>
        public void SetNextDueDate(DateTime? nextDueDate)
        {
            // For example, if three rows receive the same date and one is selected, only that one
            // changes. The other two keep whatever NewDueDate they held.
            if (_isSelected)
            {
                // Passing null to a selected row clears its date. Passing null to an unselected
                // row leaves it untouched.
                NewDueDate = nextDueDate;
            }
        }

        /// <summary>
        /// Drops the handler before base cleanup so the row keeps no reference to its listener.
        /// </summary>
        public override void Cleanup()
        {
            // Once this is cleared, later selection changes on this row notify no one, even if
            // IsSelected is still set.
            SelectionChanged = null;
            // Base cleanup runs last, after the row-specific handler has been released.
            base.Cleanup();
        }
        #endregion

    }
}
