/*
 * Wraps a GradeConsumableDetail entity so its five string fields can be bound and edited. Each
 * getter reads the entity field, and each setter runs the same fixed sequence: a changing hook, an
 * equality check, and then the write, dirty mark and changed hook on a real change, followed by a
 * change notification. One constructor builds a fresh empty entity and runs the creation and
 * initialisation calls. The other wraps a supplied entity and only runs the base constructor. The
 * paired partial hooks per property let another part of the class adjust or react to edits without
 * touching these setters.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.PMSSpares;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.LubeOil
{
	public partial class GradeConsumableDetailViewModel : BaseEntityWrapper<GradeConsumableDetail>
	{
		#region Public Properties
        public  System.String VivId
        {
            // Returns null when there is no entity, so a binding reads an empty value instead of
            // failing on a missing entity.
            get => this.Entity != null ? this.Entity.VivId : default(System.String);
            set
            {
                // With no entity the setter does nothing and raises no change notification.
                if (this.Entity != null)
                {
                    // The changing hook receives the value by ref and may replace it before the
                    // comparison.
                    OnvivIdChanging(ref value);
                    // The entity is marked dirty only on a real change, but the change
                    // notification is raised either way so bindings refresh.
                    if (!object.Equals(this.Entity.VivId, value))
                    {
                        // The entity is written before the dirty mark and the changed hook, so
                        // both already see the new value.
                        this.Entity.VivId = value;
                    	this.AddConditionalIsDirty();
                        OnvivIdChanged();
                    }
					this.RaisePropertyChanged(() => this.VivId);
                }
            }
        }
        public  System.String PartName
        {
            get => this.Entity != null ? this.Entity.PartName : default(System.String);
            set
            {
                if (this.Entity != null)
                {
                    // Same steps as VivId; whatever the changing hook leaves in value is what gets
                    // compared and stored.
                    OnpartNameChanging(ref value);
                    if (!object.Equals(this.Entity.PartName, value))
                    {
                        this.Entity.PartName = value;
                    	this.AddConditionalIsDirty();
                        OnpartNameChanged();
                    }
					this.RaisePropertyChanged(() => this.PartName);
                }
            }
        }
        public  System.String GrdId
        {
            get => this.Entity != null ? this.Entity.GrdId : default(System.String);
            set
            {
                if (this.Entity != null)
                {
                    OngrdIdChanging(ref value);
                    if (!object.Equals(this.Entity.GrdId, value))
                    {
                        this.Entity.GrdId = value;
                    	this.AddConditionalIsDirty();
                        OngrdIdChanged();
                    }
					this.RaisePropertyChanged(() => this.GrdId);
                }
            }
        }
        public  System.String MunId
        {
            get => this.Entity != null ? this.Entity.MunId : default(System.String);
            set
            {
                if (this.Entity != null)
                {
                    OnmunIdChanging(ref value);
                    if (!object.Equals(this.Entity.MunId, value))
                    {
                        this.Entity.MunId = value;
                    	this.AddConditionalIsDirty();
                        OnmunIdChanged();
                    }
					this.RaisePropertyChanged(() => this.MunId);
                }
            }
        }
        public  System.String MunDesc
        {
            get => this.Entity != null ? this.Entity.MunDesc : default(System.String);
            set
            {
                if (this.Entity != null)
                {
                    OnmunDescChanging(ref value);
                    if (!object.Equals(this.Entity.MunDesc, value))
                    {
                        this.Entity.MunDesc = value;
                    	this.AddConditionalIsDirty();
                        OnmunDescChanged();
                    }
					this.RaisePropertyChanged(() => this.MunDesc);
                }
            }
        }
        #endregion
	    #region Constructors
		/// <summary>
		/// Starts from an empty entity; the third base argument is fixed to true while the caller
		/// chooses whether dirty tracking begins at once.
		/// </summary>
		public GradeConsumableDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(new Common.Model.Marine.PMSSpares.GradeConsumableDetail(), context, true, isStartMarkingDirty)	
		{
        	// Runs after the base constructor has attached the new empty entity, so both calls can
        	// already read Entity.
        	OnCreated();
			this.OnInitialised();
		}
		#endregion	    
		/// <summary>
		/// Partial hooks with no body in any part of the class are removed together with their
		/// calls, so an unused hook adds no work to a setter.
		/// </summary>
		partial void OnvivIdChanging(ref System.String value);
		partial void OnvivIdChanged();
		partial void OnpartNameChanging(ref System.String value);
		partial void OnpartNameChanged();
		partial void OngrdIdChanging(ref System.String value);
		partial void OngrdIdChanged();
		partial void OnmunIdChanging(ref System.String value);
		partial void OnmunIdChanged();
		partial void OnmunDescChanging(ref System.String value);
		partial void OnmunDescChanged();

		/// <summary>
		/// This constructor does not call OnCreated or OnInitialised, so wrappers built this way
		/// skip both steps that the other constructor runs.
		/// </summary>
		public GradeConsumableDetailViewModel(GradeConsumableDetail entity, INavigationContext context)
			: base(entity, context)
		{
		}
	}
}
