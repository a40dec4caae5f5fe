/*
 * Exposes the fields of an InspectionOverviewCocResponse entity as bindable properties, and every
 * read and write goes to the wrapped Entity held by the base wrapper. Each setter follows the same
 * order: a Changing hook that may rewrite the incoming value, an equality check against the
 * entity, then a write, a dirty mark and a Changed hook only when the value differs, and finally a
 * property-changed notification. Constructors either wrap a supplied entity or create an empty
 * one, then run the OnCreated and OnInitialised hooks. The per-property hooks are partial methods
 * that another part of the class may implement.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.ViewModel;



namespace EvraTo.Framework.Common.Module.ViewModel.InspectionManager
{
    /// <summary>
	/// Represents a ViewModel that wraps a <see cref="InspectionOverviewCocResponse"/>
	/// </summary>
    public partial class InspectionOverviewCocResponseViewModel : BaseEntityWrapper<InspectionOverviewCocResponse>
	{
        #region Entity Properties

        
        public String VesselId
        {
			// With no entity attached, the getter returns null instead of throwing.
			get=> Entity == null ? null : Entity.VesselId;
			set
			{
				// Without an entity the assignment is dropped silently, and no hook or
				// notification runs.
				if (Entity != null)
				{
					// The hook receives the value by reference, so any replacement it makes is
					// what gets compared and stored.
					OnVesselIdChanging(ref value);
					// object.Equals treats two nulls as equal and compares strings by content.
					// Assigning "A" over a stored "A" skips the write, the dirty mark and the
					// Changed hook.
					if (!object.Equals(Entity.VesselId, value))
					{
						Entity.VesselId = value;
						AddConditionalIsDirty();
						OnVesselIdChanged();
					}
					// This notification fires on every assignment while an entity exists, even
					// when the value was unchanged.
					RaisePropertyChanged(() => VesselId);
				}
			}
        }

        
        public String InspectionId
        {
			get=> Entity == null ? null : Entity.InspectionId;
			set
			{
				if (Entity != null)
				{
					OnInspectionIdChanging(ref value);
					if (!object.Equals(Entity.InspectionId, value))
					{
						Entity.InspectionId = value;
						AddConditionalIsDirty();
						OnInspectionIdChanged();
					}
					RaisePropertyChanged(() => InspectionId);
				}
			}
        }

        
        public String InspectionTypeId
        {
			get=> Entity == null ? null : Entity.InspectionTypeId;
			set
			{
				if (Entity != null)
				{
					OnInspectionTypeIdChanging(ref value);
					if (!object.Equals(Entity.InspectionTypeId, value))
					{
						Entity.InspectionTypeId = value;
						AddConditionalIsDirty();
						OnInspectionTypeIdChanged();
					}
					RaisePropertyChanged(() => InspectionTypeId);
				}
			}
        }

        
        public String InspectionType
        {
			get=> Entity == null ? null : Entity.InspectionType;
			set
			{
				if (Entity != null)
				{
					OnInspectionTypeChanging(ref value);
					if (!object.Equals(Entity.InspectionType, value))
					{
						Entity.InspectionType = value;
						AddConditionalIsDirty();
						OnInspectionTypeChanged();
					}
					RaisePropertyChanged(() => InspectionType);
				}
			}
        }

        
        public DateTime? OccuredDate
        {
			// A nullable date reads as null both when the entity has no date and when there is no
			// entity at all.
			get=> Entity == null ? null : Entity.OccuredDate;
			set
			{
				if (Entity != null)
				{
					OnOccuredDateChanging(ref value);
					// A null DateTime? boxes to null, so clearing an already empty date counts as
					// no change and leaves the dirty state alone.
					if (!object.Equals(Entity.OccuredDate, value))
					{
						Entity.OccuredDate = value;
						AddConditionalIsDirty();
						OnOccuredDateChanged();
					}
					RaisePropertyChanged(() => OccuredDate);
				}
			}
        }

        
        public DateTime? NextDueDate
        {
			get=> Entity == null ? null : Entity.NextDueDate;
			set
			{
				if (Entity != null)
				{
					OnNextDueDateChanging(ref value);
					if (!object.Equals(Entity.NextDueDate, value))
					{
						Entity.NextDueDate = value;
						AddConditionalIsDirty();
						OnNextDueDateChanged();
					}
					RaisePropertyChanged(() => NextDueDate);
				}
			}
        }

        
        public String FromLocation
        {
			get=> Entity == null ? null : Entity.FromLocation;
			set
			{
				if (Entity != null)
				{
					OnFromLocationChanging(ref value);
					if (!object.Equals(Entity.FromLocation, value))
					{
						Entity.FromLocation = value;
						AddConditionalIsDirty();
						OnFromLocationChanged();
					}
					RaisePropertyChanged(() => FromLocation);
				}
			}
        }

        
        public String ToLocation
        {
			get=> Entity == null ? null : Entity.ToLocation;
			set
			{
				if (Entity != null)
				{
					OnToLocationChanging(ref value);
					if (!object.Equals(Entity.ToLocation, value))
					{
						Entity.ToLocation = value;
						AddConditionalIsDirty();
						OnToLocationChanged();
					}
					RaisePropertyChanged(() => ToLocation);
				}
			}
        }

        
        public String CompanyName
        {
			get=> Entity == null ? null : Entity.CompanyName;
			set
			{
				if (Entity != null)
				{
					OnCompanyNameChanging(ref value);
					if (!object.Equals(Entity.CompanyName, value))
					{
						Entity.CompanyName = value;
						AddConditionalIsDirty();
						OnCompanyNameChanged();
					}
					RaisePropertyChanged(() => CompanyName);
				}
			}
        }

        
        public Int32 TotalFindingCount
        {
			// With no entity this reads as 0, which cannot be told apart from an entity that
			// really holds zero findings.
			get=> Entity == null ? default(Int32) : Entity.TotalFindingCount;
			set
			{
				if (Entity != null)
				{
					OnTotalFindingCountChanging(ref value);
					// Both Int32 values are boxed before the comparison. Setting 3 over a stored 3
					// therefore skips the write and the dirty mark.
					if (!object.Equals(Entity.TotalFindingCount, value))
					{
						Entity.TotalFindingCount = value;
						AddConditionalIsDirty();
						OnTotalFindingCountChanged();
					}
					RaisePropertyChanged(() => TotalFindingCount);
				}
			}
        }

        
        public Int32 OutStandingFindingCount
        {
			// No check ties this count to TotalFindingCount, so any Int32 is stored as given,
			// including a negative one.
			get=> Entity == null ? default(Int32) : Entity.OutStandingFindingCount;
			set
			{
				if (Entity != null)
				{
					OnOutStandingFindingCountChanging(ref value);
					if (!object.Equals(Entity.OutStandingFindingCount, value))
					{
						Entity.OutStandingFindingCount = value;
						AddConditionalIsDirty();
						OnOutStandingFindingCountChanged();
					}
					RaisePropertyChanged(() => OutStandingFindingCount);
				}
			}
        }

        
        public Int32 OverdueFindingCount
        {
			// As with the other counts, a missing entity yields 0 rather than null.
			get=> Entity == null ? default(Int32) : Entity.OverdueFindingCount;
			set
			{
				if (Entity != null)
				{
					OnOverdueFindingCountChanging(ref value);
					if (!object.Equals(Entity.OverdueFindingCount, value))
					{
						Entity.OverdueFindingCount = value;
						AddConditionalIsDirty();
						OnOverdueFindingCountChanged();
					}
					RaisePropertyChanged(() => OverdueFindingCount);
				}
			}
        }

        
        #endregion Entity Properties
        /// <summary>
        /// Initializes a new instance of <see cref="InspectionOverviewCocResponseViewModel"/> over an existing entity.
        /// </summary>
        public InspectionOverviewCocResponseViewModel(InspectionOverviewCocResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="InspectionOverviewCocResponseViewModel"/> over an existing entity.
        /// </summary>
        public InspectionOverviewCocResponseViewModel(InspectionOverviewCocResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // These hooks run only after the base constructor has attached the entity, so their
            // implementations can already read Entity.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of <see cref="InspectionOverviewCocResponseViewModel"/>
        /// </summary>
		public InspectionOverviewCocResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new InspectionOverviewCocResponse(), context, true, isStartMarkingDirty, true)
			
        {
            // Here the entity is a fresh InspectionOverviewCocResponse, so getters return its
            // initial field values instead of the no-entity defaults. The third base argument is
            // true here but false when an existing entity is wrapped.
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// When no other part of the class implements a partial method, its calls disappear along
        /// with their arguments. The ref parameter lets an implementation rewrite the value before
        /// it is compared.
        /// </summary>
        partial void OnVesselIdChanging(ref String value);
        partial void OnVesselIdChanged();
        partial void OnInspectionIdChanging(ref String value);
        partial void OnInspectionIdChanged();
        partial void OnInspectionTypeIdChanging(ref String value);
        partial void OnInspectionTypeIdChanged();
        partial void OnInspectionTypeChanging(ref String value);
        partial void OnInspectionTypeChanged();
        /// <summary>
        /// Date hooks receive the nullable value, so an implementation must handle null as well as
        /// an actual date.
        /// </summary>
        partial void OnOccuredDateChanging(ref DateTime? value);
        partial void OnOccuredDateChanged();
        partial void OnNextDueDateChanging(ref DateTime? value);
        partial void OnNextDueDateChanged();
        partial void OnFromLocationChanging(ref String value);
        partial void OnFromLocationChanged();
        partial void OnToLocationChanging(ref String value);
        partial void OnToLocationChanged();
        partial void OnCompanyNameChanging(ref String value);
        partial void OnCompanyNameChanged();
        /// <summary>
        /// The count hooks take an Int32 by reference, so an implementation could clamp or adjust a
        /// count before it reaches the entity.
        /// </summary>
        partial void OnTotalFindingCountChanging(ref Int32 value);
        partial void OnTotalFindingCountChanged();
        partial void OnOutStandingFindingCountChanging(ref Int32 value);
        partial void OnOutStandingFindingCountChanged();
        partial void OnOverdueFindingCountChanging(ref Int32 value);
        partial void OnOverdueFindingCountChanged();
    }
}
