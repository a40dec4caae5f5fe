/*
 * Wraps a drill-hours record for binding and adds an IsSelected flag that lives only in the view
 * model. Each entity-backed property reads through to the entity. Its setter runs a Changing hook,
 * then writes and marks the record dirty only on a real change, and then notifies.
 * WorkTransactionDetails works the same way but has no hooks. The two constructors either wrap an
 * entity the caller supplies or build a new RemoveDrillHoursResponse, and both then call OnCreated
 * and OnInitialised in that order.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Command;
using EvraTo.Framework.Common.Model.Marine.WorkAndRestHours;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkAndRest
{
    /// <summary>
    /// Entity class ViewModel for EntityName : RemoveDrillHoursResponse
    /// </summary>
    public partial class RemoveDrillHoursResponseViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.WorkAndRestHours.RemoveDrillHoursResponse>
    {
        /// <summary>
        /// Selection is view state held outside the entity, so toggling it never marks the record
        /// dirty.
        /// </summary>
        private bool _isSelected = false;

        /// <summary>
        /// IsSelected starts false for every new instance, whichever constructor is used.
        /// </summary>
        public bool IsSelected
        {
            // Reads the backing field only, never the Entity, so it works even when Entity is
            // null.
            get { return _isSelected; }
            // MVVM Light Set notifies only when the value changes.
            set { Set(() => IsSelected, ref _isSelected, value); }
        }

        /// <summary>
        /// Every entity-backed setter follows one pattern: silently ignored without an Entity,
        /// dirty marking and the Changed hook only on a real change, and notification in every
        /// case.
        /// </summary>
        public string VdhId
        {
            // Without an Entity this reads as null, the same as an entity whose VdhId is null.
            get { return Entity != null ? Entity.VdhId : null; }
            set
            {
                if ((Entity != null))
                {
                    // The hook may rewrite value by ref before the comparison, so a hook that maps
                    // the input to the current value makes the set a no-op apart from
                    // notification.
                    OnVdhIdChanging(ref value);
                    if ((!object.Equals(Entity.VdhId, value)))
                    {
                        Entity.VdhId = value;
                        // Dirty marking goes through the base class's AddConditionalIsDirty and
                        // happens only after a real change.
                        this.AddConditionalIsDirty();
                        this.OnVdhIdChanged();
                    }
                    // Raised on every set with an Entity, changed or not.
                    this.RaisePropertyChanged(() => VdhId);
                }
            }
        }
        public string VmaId
        {
            get { return Entity != null ? Entity.VmaId : null; }
            set
            {
                if ((Entity != null))
                {
                    OnVmaIdChanging(ref value);
                    if ((!object.Equals(Entity.VmaId, value)))
                    {
                        Entity.VmaId = value;
                        this.AddConditionalIsDirty();
                        this.OnVmaIdChanged();
                    }
                    this.RaisePropertyChanged(() => VmaId);
                }
            }
        }
        public string VdcId
        {
            get { return Entity != null ? Entity.VdcId : null; }
            set
            {
                if ((Entity != null))
                {
                    OnVdcIdChanging(ref value);
                    if ((!object.Equals(Entity.VdcId, value)))
                    {
                        Entity.VdcId = value;
                        this.AddConditionalIsDirty();
                        this.OnVdcIdChanged();
                    }
                    this.RaisePropertyChanged(() => VdcId);
                }
            }
        }
        public string DrillTitle
        {
            // No code in this class trims or checks DrillTitle; it is stored as the Changing hook
            // leaves it.
            get { return Entity != null ? Entity.DrillTitle : null; }
            set
            {
                if ((Entity != null))
                {
                    OnDrillTitleChanging(ref value);
                    if ((!object.Equals(Entity.DrillTitle, value)))
                    {
                        Entity.DrillTitle = value;
                        this.AddConditionalIsDirty();
                        this.OnDrillTitleChanged();
                    }
                    this.RaisePropertyChanged(() => DrillTitle);
                }
            }
        }
        /// <summary>
        /// A nullable int, so a cleared reference number reads as null rather than 0, and the
        /// getter also gives null with no Entity.
        /// </summary>
        public int? DrillRefNo
        {
            get { return Entity != null ? Entity.DrillRefNo : null; }
            // Equality goes through object.Equals, so null and null compare equal and no dirty
            // mark is set.
            set
            {
                if ((Entity != null))
                {
                    OnDrillRefNoChanging(ref value);
                    if ((!object.Equals(Entity.DrillRefNo, value)))
                    {
                        Entity.DrillRefNo = value;
                        this.AddConditionalIsDirty();
                        this.OnDrillRefNoChanged();
                    }
                    this.RaisePropertyChanged(() => DrillRefNo);
                }
            }
        }
        /// <summary>
        /// Category and SubCategory are separate fields; setting one never changes or notifies the
        /// other.
        /// </summary>
        public string Category
        {
            get { return Entity != null ? Entity.Category : null; }
            set
            {
                if ((Entity != null))
                {
                    OnCategoryChanging(ref value);
                    if ((!object.Equals(Entity.Category, value)))
                    {
                        Entity.Category = value;
                        this.AddConditionalIsDirty();
                        this.OnCategoryChanged();
                    }
                    this.RaisePropertyChanged(() => Category);
                }
            }
        }
        public string SubCategory
        {
            get { return Entity != null ? Entity.SubCategory : null; }
            set
            {
                if ((Entity != null))
                {
                    OnSubCategoryChanging(ref value);
                    if ((!object.Equals(Entity.SubCategory, value)))
                    {
                        Entity.SubCategory = value;
                        this.AddConditionalIsDirty();
                        this.OnSubCategoryChanged();
                    }
                    this.RaisePropertyChanged(() => SubCategory);
                }
            }
        }
        /// <summary>
        /// StartDate and EndDate are set independently, so each marks dirty on its own and nothing
        /// here compares them.
        /// </summary>
        public DateTime? StartDate
        {
            get { return Entity != null ? Entity.StartDate : null; }
            set
            {
                if ((Entity != null))
                {
                    OnStartDateChanging(ref value);
                    // For dates, object.Equals compares the full value including the time, so
                    // moving a date by one minute marks the record dirty.
                    if ((!object.Equals(Entity.StartDate, value)))
                    {
                        Entity.StartDate = value;
                        this.AddConditionalIsDirty();
                        this.OnStartDateChanged();
                    }
                    this.RaisePropertyChanged(() => StartDate);
                }
            }
        }
        public DateTime? EndDate
        {
            get { return Entity != null ? Entity.EndDate : null; }
            set
            {
                if ((Entity != null))
                {
                    OnEndDateChanging(ref value);
                    if ((!object.Equals(Entity.EndDate, value)))
                    {
                        Entity.EndDate = value;
                        this.AddConditionalIsDirty();
                        this.OnEndDateChanged();
                    }
                    this.RaisePropertyChanged(() => EndDate);
                }
            }
        }
        /// <summary>
        /// This setter has no Changing or Changed hooks, unlike the others in this class.
        /// </summary>
        public List<WorkTransactionDetail> WorkTransactionDetails
        {
            // With no Entity this returns null, so code iterating it must check first.
            get { return Entity != null ? Entity.WorkTransactionDetails : null; }
            set
            {
                // The Entity check comes first, so a set without an Entity never touches the list
                // or notifies.
                if ((Entity != null))
                {
                    // The comparison is by list reference, so adding or removing items in the
                    // existing list neither marks the record dirty nor raises notification.
                    if ((!object.Equals(Entity.WorkTransactionDetails, value)))
                    {
                        // A different list instance, even one with the same items, counts as a
                        // change and marks the record dirty.
                        Entity.WorkTransactionDetails = value;
                        this.AddConditionalIsDirty();
                    }
                    // Notification fires on every set with an Entity, so reassigning the same list
                    // still refreshes bound views.
                    this.RaisePropertyChanged(() => WorkTransactionDetails);
                }
            }
        }

        /// <summary>
        /// Wraps an entity the service returned; OnCreated runs before OnInitialised.
        /// </summary>
        public RemoveDrillHoursResponseViewModel(RemoveDrillHoursResponse entity, INavigationContext context) : base(entity, context, false, true, true)
        {
            // The third base argument is false here and true in the constructor that builds a new
            // entity.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// A fresh empty entity is wrapped, so WorkTransactionDetails is whatever the entity's
        /// constructor leaves it as.
        /// </summary>
        public RemoveDrillHoursResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new RemoveDrillHoursResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised here as well, so both constructors give the
            // hooks the same order.
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// Changing and Changed hooks exist for every entity-backed property except
        /// WorkTransactionDetails; without an implementing body elsewhere, they and their calls are
        /// dropped.
        /// </summary>
        partial void OnVdhIdChanging(ref string value);
        partial void OnVdhIdChanged();
        partial void OnVmaIdChanging(ref string value);
        partial void OnVmaIdChanged();
        partial void OnVdcIdChanging(ref string value);
        partial void OnVdcIdChanged();
        partial void OnDrillTitleChanging(ref string value);
        partial void OnDrillTitleChanged();
        partial void OnDrillRefNoChanging(ref int? value);
        partial void OnDrillRefNoChanged();
        partial void OnCategoryChanging(ref string value);
        partial void OnCategoryChanged();
        partial void OnSubCategoryChanging(ref string value);
        partial void OnSubCategoryChanged();
        partial void OnStartDateChanging(ref DateTime? value);
        partial void OnStartDateChanged();
        partial void OnEndDateChanging(ref DateTime? value);
        partial void OnEndDateChanged();
    }
}
