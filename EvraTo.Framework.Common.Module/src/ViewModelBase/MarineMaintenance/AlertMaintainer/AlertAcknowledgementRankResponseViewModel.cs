/*
 * Presents one acknowledgement rank row to bound views. It keeps eight strings and a deleted flag
 * on the wrapped entity and keeps the selection state only on the view model. Constructors either
 * wrap a given entity or create a new empty one and hand it to the base wrapper along with the
 * context and flags. They then run the empty creation and initialisation hooks. Every
 * entity-backed setter runs its Changing hook, compares with the stored value, writes and marks
 * dirty only on a difference, then raises PropertyChanged. Toggling selection notifies through Set
 * and then the SelectionChanged callback, without touching the entity or its dirty state.
 */
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Services;

using System;
using EvraTo.Framework.Common.Model.AlertMaintainer;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Resources.Message;

namespace EvraTo.Framework.Common.Module.ViewModelBase.MarineMaintenance.AlertMaintainer
{
    /// <summary>
    /// Wraps one rank row that must acknowledge an alert. Each entity-backed property reads and
    /// writes Entity directly. While Entity is null, getters return the type default and setters do
    /// nothing.
    /// </summary>
    public class AlertAcknowledgementRankResponseViewModel : BaseEntityWrapper<AlertAcknowledgementRankResponse>
    {
        /// <summary>
        /// Invoked only when IsSelected actually changes value. Setting it to the value it already
        /// holds does not invoke this.
        /// </summary>
        public System.Action SelectionChanged;

        #region Constructors
        
        /// <summary>
        /// Wraps an existing entity. Passes false as the third base argument, where the new-entity
        /// constructor passes true.
        /// </summary>
        public AlertAcknowledgementRankResponseViewModel(AlertAcknowledgementRankResponse entity, INavigationContext context) : this(entity, context, true)
        {

        }
        
        /// <summary>
        /// Full entity-wrapping form. isStartMarkingDirty goes to the base unchanged, and the
        /// two-argument form supplies true. The base constructor completes before OnInitialised
        /// runs.
        /// </summary>
        public AlertAcknowledgementRankResponseViewModel(AlertAcknowledgementRankResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty,true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Chains to the new-entity constructor with isStartMarkingDirty set to true, so the base
        /// receives a fresh AlertAcknowledgementRankResponse.
        /// </summary>
        public AlertAcknowledgementRankResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a freshly created empty entity. This is the only path that runs OnCreated before
        /// OnInitialised.
        /// </summary>
        public AlertAcknowledgementRankResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new AlertAcknowledgementRankResponse(), context, true, isStartMarkingDirty, true)
        {
            // Creation-only setup comes first, then the initialisation shared with the
            // entity-wrapping path, so any defaults OnCreated sets would already be there when
            // OnInitialised runs.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Runs neither hook and gives no entity to the base here.
        /// </summary>
        public AlertAcknowledgementRankResponseViewModel() { }

        #endregion
        #region Partial class methods

        /// <summary>
        /// Empty, and called only from the new-entity constructor.
        /// </summary>
        private void OnCreated()
        {
        }

        /// <summary>
        /// Empty, and called from both constructors that pass an entity to the base but not from
        /// the parameterless one.
        /// </summary>
        private void OnInitialised()
        {
        }

        #endregion
        #region Properties

        #region AarId

        /// <summary>
        /// AarId sets the pattern that every entity-backed property below repeats: a null-guarded
        /// getter and the hook, compare, write, dirty and notify setter.
        /// </summary>
        public string AarId
        {
            get
            {
                // Returns null rather than throwing when no entity is wrapped, so bindings see an
                // empty value.
                return this.Entity==null? null : this.Entity.AarId;
            }
            // Each entity-backed setter follows the same order. The Changing hook may rewrite
            // value by ref before the comparison. Only a real change writes the entity, marks the
            // row dirty and runs the Changed hook. PropertyChanged is raised even when the value
            // was unchanged, as long as Entity is not null.
            set
            {
                if (this.Entity != null)
                {
                    OnAarIdChanging(ref value);
                    // object.Equals copes with null on either side. Assigning null over null
                    // counts as unchanged, while assigning "" over null counts as a change and
                    // marks the row dirty.
                    if (!object.Equals(this.Entity.AarId, value))
                    {
                        this.Entity.AarId = value;
                        
                        this.AddConditionalIsDirty();
                        // Runs after the entity is written, so a hook body would read the new
                        // value from Entity.AarId.
                        OnAarIdChanged();
                    }
                    // The expression form takes the name AarId from the property itself, so
                    // renaming the property keeps the notification in step.
                    RaisePropertyChanged(() => AarId);
                }
            }
        }
        
        /// <summary>
        /// Empty hooks. They run on every assignment, not only on a change.
        /// </summary>
        private void OnAarIdChanging(ref string value) { }
        private void OnAarIdChanged() { }
        
        #endregion
        #region RnkId

        public string RnkId
        {
            get
            {
                // Returns null with no entity, the same as AarId.
                return this.Entity==null? null : this.Entity.RnkId;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnRnkIdChanging(ref value);
                    // String equality here is ordinal and case-sensitive, so changing "a" to "A"
                    // counts as a change and marks the row dirty.
                    if (!object.Equals(this.Entity.RnkId, value))
                    {
                        this.Entity.RnkId = value;
                        
                        this.AddConditionalIsDirty();
                        OnRnkIdChanged();
                    }
                    RaisePropertyChanged(() => RnkId);
                }
            }
        }
        
        private void OnRnkIdChanging(ref string value) { }
        private void OnRnkIdChanged() { }
        
        #endregion
        #region Rank

        public string Rank
        {
            get
            {
                // Rank text is read straight from the entity. Nothing here derives it from RnkId.
                return this.Entity==null? null : this.Entity.Rank;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnRankChanging(ref value);
                    // Setting Rank never touches RnkId. Callers that change one must set the other
                    // themselves if they need them to match.
                    if (!object.Equals(this.Entity.Rank, value))
                    {
                        this.Entity.Rank = value;
                        
                        this.AddConditionalIsDirty();
                        OnRankChanged();
                    }
                    RaisePropertyChanged(() => Rank);
                }
            }
        }
        
        private void OnRankChanging(ref string value) { }
        private void OnRankChanged() { }
        
        #endregion
        #region AldId

        public string AldId
        {
            get
            {
                // Returns null with no entity, the same as the other string properties.
                return this.Entity==null? null : this.Entity.AldId;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnAldIdChanging(ref value);
                    if (!object.Equals(this.Entity.AldId, value))
                    {
                        this.Entity.AldId = value;
                        
                        this.AddConditionalIsDirty();
                        OnAldIdChanged();
                    }
                    RaisePropertyChanged(() => AldId);
                }
            }
        }
        
        private void OnAldIdChanging(ref string value) { }
        private void OnAldIdChanged() { }
        
        #endregion
        #region IsDeleted

        public bool IsDeleted
        {
            get
            {
                // Returns false when no entity is wrapped, so an unwrapped row reads as not
                // deleted.
                return this.Entity==null? false : this.Entity.IsDeleted;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    // Both bools are boxed before comparing. Setting true on a row already marked
                    // deleted is no change, so its dirty state is left alone.
                    if (!object.Equals(this.Entity.IsDeleted, value))
                    {
                        // Only the entity flag changes. The setter removes nothing from any
                        // collection.
                        this.Entity.IsDeleted = value;
                        
                        this.AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        
        private void OnIsDeletedChanging(ref bool value) { }
        private void OnIsDeletedChanged() { }
        
        #endregion
        #region DepId

        public string DepId
        {
            get
            {
                // DepId and Department are separate setters, and changing one does not update the
                // other.
                return this.Entity==null? null : this.Entity.DepId;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnDepIdChanging(ref value);
                    if (!object.Equals(this.Entity.DepId, value))
                    {
                        this.Entity.DepId = value;
                        
                        this.AddConditionalIsDirty();
                        OnDepIdChanged();
                    }
                    RaisePropertyChanged(() => DepId);
                }
            }
        }
        
        private void OnDepIdChanging(ref string value) { }
        private void OnDepIdChanged() { }
        
        #endregion
        #region Department

        public string Department
        {
            get
            {
                return this.Entity==null? null : this.Entity.Department;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnDepartmentChanging(ref value);
                    // An unchanged department name still raises PropertyChanged but leaves the
                    // row's dirty state untouched.
                    if (!object.Equals(this.Entity.Department, value))
                    {
                        this.Entity.Department = value;
                        
                        this.AddConditionalIsDirty();
                        OnDepartmentChanged();
                    }
                    RaisePropertyChanged(() => Department);
                }
            }
        }
        
        private void OnDepartmentChanging(ref string value) { }
        private void OnDepartmentChanged() { }
        
        #endregion
        #region CcaId

        public string CcaId
        {
            get
            {
                // CcaId and Category are independent in the same way as DepId and Department.
                return this.Entity==null? null : this.Entity.CcaId;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnCcaIdChanging(ref value);
                    if (!object.Equals(this.Entity.CcaId, value))
                    {
                        this.Entity.CcaId = value;
                        
                        this.AddConditionalIsDirty();
                        OnCcaIdChanged();
                    }
                    RaisePropertyChanged(() => CcaId);
                }
            }
        }
        
        private void OnCcaIdChanging(ref string value) { }
        private void OnCcaIdChanged() { }
        
        #endregion
        #region Category

        public string Category
        {
            get
            {
                return this.Entity==null? null : this.Entity.Category;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnCategoryChanging(ref value);
                    // Only a different value reaches AddConditionalIsDirty. Reassigning the
                    // current category does not.
                    if (!object.Equals(this.Entity.Category, value))
                    {
                        this.Entity.Category = value;
                        
                        this.AddConditionalIsDirty();
                        OnCategoryChanged();
                    }
                    RaisePropertyChanged(() => Category);
                }
            }
        }
        
        private void OnCategoryChanging(ref string value) { }
        private void OnCategoryChanged() { }
        
        #endregion

        /// <summary>
        /// Held only on the view model, not on the entity. Toggling it never calls
        /// AddConditionalIsDirty.
        /// </summary>
        private bool _isSelected;

        public bool IsSelected
        {
            get
            {
                // Reads the field directly, so this works even when Entity is null.
                return _isSelected;
            }
            // Unlike the entity setters, this one has no null-Entity guard, so selection works on
            // any instance.
            set
            {
                // Set returns true only when the stored value changed, so listeners see each
                // toggle once.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    // The null-conditional call lets the value still store and notify when no
                    // handler is attached. Set raises PropertyChanged before returning true, so
                    // handlers that read IsSelected see the new value.
                    SelectionChanged?.Invoke();
                }
            }
        }

        #endregion
    }
}
