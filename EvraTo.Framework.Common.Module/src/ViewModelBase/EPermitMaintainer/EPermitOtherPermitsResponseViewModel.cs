/*
 * Wraps an EPermitOtherPermitsResponse for binding and exposes each of its fields as a property
 * that reads from Entity and writes back only when an entity exists. Most setters pass the value
 * through a ref Changing hook, and they write and call AddConditionalIsDirty only when the value
 * differs. They then run a Changed hook and raise PropertyChanged in every case. EpmParentId,
 * EpmParentName and EpmDescription follow the same path without hooks. Without an entity, the
 * getters fall back to null, 0 or false. Constructors either wrap a given entity or create a new
 * one, calling OnCreated only on the creation path and OnInitialised on both, and every hook here
 * has an empty body.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Marine.EPermitMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Resources;
using EvraTo.Contracts.Data;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EPermitMaintainer
{
	/// <summary>
	/// This is the view model implementation for the EPermitOtherPermitsResponse model.
	/// </summary>
	public class EPermitOtherPermitsResponseViewModel : BaseEntityWrapper<EPermitOtherPermitsResponse> 
	{
		#region Public Properties

        /// <summary>
        /// If Entity is null, the assigned value is dropped and no notification is raised.
        /// Otherwise PropertyChanged fires even when the value was unchanged.
        /// </summary>
        public String VlkId
		{
			get { return Entity == null ? null : Entity.VlkId; }
			set
			{
				if (Entity != null)
				{
					// The ref hook runs first, so the value it leaves is the one compared against
					// Entity.VlkId and stored.
					OnVlkIdChanging(ref value);
					
					if (!object.Equals(Entity.VlkId, value))
					{
						Entity.VlkId = value;
						AddConditionalIsDirty();
						// Reached only after a real change, once the entity holds the new value
						// and the wrapper has been marked dirty.
						OnVlkIdChanged();
					}
					RaisePropertyChanged(() => VlkId);
				}
			}
		}
		
		public String VlkName
		{
			get { return Entity == null ? null : Entity.VlkName; }
			set
			{
				if (Entity != null)
				{
					OnVlkNameChanging(ref value);
					
					if (!object.Equals(Entity.VlkName, value))
					{
						Entity.VlkName = value;
						AddConditionalIsDirty();
						OnVlkNameChanged();
					}
					RaisePropertyChanged(() => VlkName);
				}
			}
		}
		
		public String VlkDescription
		{
			get { return Entity == null ? null : Entity.VlkDescription; }
			set
			{
				if (Entity != null)
				{
					OnVlkDescriptionChanging(ref value);
					
					if (!object.Equals(Entity.VlkDescription, value))
					{
						Entity.VlkDescription = value;
						AddConditionalIsDirty();
						OnVlkDescriptionChanged();
					}
					RaisePropertyChanged(() => VlkDescription);
				}
			}
		}
		
		public Int32 SortIndex
		{
			// Falls back to 0 with no entity. object.Equals compares the boxed Int32 values, so
			// writing 2 over 2 leaves the entity untouched and the dirty state unchanged.
			get { return Entity == null ? 0 : Entity.SortIndex; }
			set
			{
				if (Entity != null)
				{
					OnSortIndexChanging(ref value);
					
					if (!object.Equals(Entity.SortIndex, value))
					{
						Entity.SortIndex = value;
						AddConditionalIsDirty();
						OnSortIndexChanged();
					}
					RaisePropertyChanged(() => SortIndex);
				}
			}
		}
		
		public String MmaId
		{
			get { return Entity == null ? null : Entity.MmaId; }
			set
			{
				if (Entity != null)
				{
					// Same hook, compare, write, dirty and notify order as VlkId, applied to the
					// MmaId field.
					OnMmaIdChanging(ref value);
					
					if (!object.Equals(Entity.MmaId, value))
					{
						Entity.MmaId = value;
						AddConditionalIsDirty();
						OnMmaIdChanged();
					}
					RaisePropertyChanged(() => MmaId);
				}
			}
		}
		
		public String MmaSourceId
		{
			get { return Entity == null ? null : Entity.MmaSourceId; }
			set
			{
				if (Entity != null)
				{
					OnMmaSourceIdChanging(ref value);
					
					if (!object.Equals(Entity.MmaSourceId, value))
					{
						Entity.MmaSourceId = value;
						AddConditionalIsDirty();
						OnMmaSourceIdChanged();
					}
					RaisePropertyChanged(() => MmaSourceId);
				}
			}
		}
		
		public String MmaRelatedId
		{
			get { return Entity == null ? null : Entity.MmaRelatedId; }
			set
			{
				if (Entity != null)
				{
					OnMmaRelatedIdChanging(ref value);
					
					if (!object.Equals(Entity.MmaRelatedId, value))
					{
						Entity.MmaRelatedId = value;
						AddConditionalIsDirty();
						OnMmaRelatedIdChanged();
					}
					RaisePropertyChanged(() => MmaRelatedId);
				}
			}
		}
		
		public String VlkIdAssociationType
		{
			get { return Entity == null ? null : Entity.VlkIdAssociationType; }
			set
			{
				if (Entity != null)
				{
					OnVlkIdAssociationTypeChanging(ref value);
					
					if (!object.Equals(Entity.VlkIdAssociationType, value))
					{
						Entity.VlkIdAssociationType = value;
						AddConditionalIsDirty();
						OnVlkIdAssociationTypeChanged();
					}
					RaisePropertyChanged(() => VlkIdAssociationType);
				}
			}
		}
		
		public Boolean MmaDeleted
		{
			// Reads false when nothing is wrapped, so an unwrapped row shows as not deleted.
			get { return Entity == null ? false : Entity.MmaDeleted; }
			set
			{
				if (Entity != null)
				{
					// The hook can flip the Boolean through ref before the comparison, and that
					// comparison then decides whether the entity is written and marked dirty.
					OnMmaDeletedChanging(ref value);
					
					if (!object.Equals(Entity.MmaDeleted, value))
					{
						Entity.MmaDeleted = value;
						AddConditionalIsDirty();
						OnMmaDeletedChanged();
					}
					RaisePropertyChanged(() => MmaDeleted);
				}
			}
		}

        /// <summary>
        /// Unlike the properties above, no Changing or Changed hook runs here, so the value is
        /// compared and stored exactly as given.
        /// </summary>
        public String EpmParentId
        {
            get { return Entity == null ? null : Entity.EpmParentId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EpmParentId, value))
                    {
                        Entity.EpmParentId = value;
                        // AddConditionalIsDirty is reached only when the stored string actually
                        // differs from the new one.
                        AddConditionalIsDirty(); ;
                    }
                    RaisePropertyChanged(() => EpmParentId);
                }
            }
        }

        /// <summary>
        /// Uses the same hook-free path as EpmParentId: null Entity means no write and no
        /// notification.
        /// </summary>
        public String EpmParentName
        {
            get { return Entity == null ? null : Entity.EpmParentName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EpmParentName, value))
                    {
                        Entity.EpmParentName = value;
                        AddConditionalIsDirty(); ;
                    }
                    RaisePropertyChanged(() => EpmParentName);
                }
            }
        }

        /// <summary>
        /// Strings compare by value, so writing "x" over "x" leaves the entity and dirty state
        /// alone but still raises PropertyChanged.
        /// </summary>
        public String EpmDescription
        {
            get { return Entity == null ? null : Entity.EpmDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EpmDescription, value))
                    {
                        Entity.EpmDescription = value;
                        AddConditionalIsDirty(); ;
                    }
                    RaisePropertyChanged(() => EpmDescription);
                }
            }
        }

        #endregion


        #region Constructors
        /// <summary>
        /// This constructor creates a new EPermitOtherPermitsResponseViewModel and then wraps the supplied model
        /// within the new new view model.
        /// </summary>
        public EPermitOtherPermitsResponseViewModel(EPermitOtherPermitsResponse entity, INavigationContext context)
			: this(entity, context, true)
		{
		}
		
		/// <summary>
		/// This constructor creates a new EPermitOtherPermitsResponseViewModel and then wraps the supplied model
		/// within the new new view model.
		/// </summary>
        public EPermitOtherPermitsResponseViewModel(EPermitOtherPermitsResponse entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
			// On the wrapping path, the existing entity goes to the base with false as the third
			// argument, and OnCreated is not called.
			OnInitialised();
		}
		
		/// <summary>
		/// This constructor creates a new EPermitOtherPermitsResponseViewModel.
		/// </summary>
        public EPermitOtherPermitsResponseViewModel(INavigationContext context)
			: this(context, true)
		{
		}
		
		/// <summary>
		/// This constructor creates a new EPermitOtherPermitsResponseViewModel.
		/// </summary>
        public EPermitOtherPermitsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new EPermitOtherPermitsResponse(), context, true, isStartMarkingDirty, true)
		{
			// On the creation path, a new EPermitOtherPermitsResponse goes to the base with true,
			// and OnCreated runs before OnInitialised.
			OnCreated();
			OnInitialised();
		}

        /// <summary>
        /// This constructor creates a new empty EPermitOtherPermitsResponseViewModel without a backing EPermitOtherPermitsResponse.
        /// </summary>
        public EPermitOtherPermitsResponseViewModel()
		{		
		}
		#endregion

		#region Events
        /// <summary>
        /// Both bodies are empty, so the constructors do no work of their own after the base
        /// constructor returns.
        /// </summary>
        private void OnCreated() { }
        private void OnInitialised() { }
		
		/// <summary>
		/// Each Changing hook receives the incoming value by ref before comparison, and each
		/// Changed hook follows only a real write. All of them have empty bodies.
		/// </summary>
		private void OnVlkIdChanging(ref String value) { }
        private void OnVlkIdChanged() { }
		private void OnVlkNameChanging(ref String value) { }
        private void OnVlkNameChanged() { }
		private void OnVlkDescriptionChanging(ref String value) { }
        private void OnVlkDescriptionChanged() { }
		private void OnSortIndexChanging(ref Int32 value) { }
        private void OnSortIndexChanged() { }
		private void OnMmaIdChanging(ref String value) { }
        private void OnMmaIdChanged() { }
		private void OnMmaSourceIdChanging(ref String value) { }
        private void OnMmaSourceIdChanged() { }
		private void OnMmaRelatedIdChanging(ref String value) { }
        private void OnMmaRelatedIdChanged() { }
		private void OnVlkIdAssociationTypeChanging(ref String value) { }
        private void OnVlkIdAssociationTypeChanged() { }
		private void OnMmaDeletedChanging(ref Boolean value) { }
        private void OnMmaDeletedChanged() { }
		
		#endregion

    }
}
