/*
 * Makes the filter fields of a MoveSpareSearchRequest entity bindable by wrapping the entity in
 * BaseEntityWrapper: seven strings for vessel, location, location group, part name, maker
 * reference, drawing position and plate sheet, plus an integer IsCritical. Constructors either
 * adopt a caller's entity or create an empty one, and they chain so isStartMarkingDirty defaults
 * to true. Every property reads straight from the entity, returning null or 0 when none is
 * wrapped. Every setter compares with Equals, writes and calls AddConditionalIsDirty only on a
 * change, then raises PropertyChanged whenever an entity exists.
 */
using Telerik;
using System.Reflection;
using System.Linq.Expressions;

using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	using GalaSoft.MvvmLight.Command;
	using EvraTo.Framework.Common.Services;
	using EvraTo.Contracts.Custom.PlannedMaintenance;
	using EvraTo.Framework.Common.ViewModel;

	public class MoveSpareSearchRequestViewModel : BaseEntityWrapper<MoveSpareSearchRequest>
	{
	
        #region Constructors
        
		/// <summary>
		/// Defaults isStartMarkingDirty to true by forwarding to the three-argument constructor.
		/// </summary>
		public MoveSpareSearchRequestViewModel(MoveSpareSearchRequest entity, INavigationContext context)
			: this(entity, context, true)
		{
		}

		/// <summary>
		/// Adopts the caller's entity and passes false as the third base argument; the base
		/// receives the same object the caller holds.
		/// </summary>
		public MoveSpareSearchRequestViewModel(MoveSpareSearchRequest entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
		}

		public MoveSpareSearchRequestViewModel(INavigationContext context)
			: this(context, true)
		{
		}

		/// <summary>
		/// Builds a new MoveSpareSearchRequest and passes true in the third base position, so every
		/// filter starts at that type's defaults.
		/// </summary>
		public MoveSpareSearchRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new MoveSpareSearchRequest(), context, true, isStartMarkingDirty, true)
		{
		}

		/// <summary>
		/// Passes no entity to the base; the properties below guard against Entity being null.
		/// </summary>
		public MoveSpareSearchRequestViewModel()
			: base()
		{
		}
        #endregion

        public string VesselId
        {
            get 
            { 
                return Entity == null ? null : Entity.VesselId; 
            }
            set 
            {
                if (Entity != null)
                {
                    // Equals compares strings by value, so assigning an equal VesselId leaves the
                    // entity and dirty state alone.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    // Fires even for an unchanged value once an entity exists, so a binding may
                    // refresh without a new value.
                    RaisePropertyChanged(() => VesselId);                        
                }
            }
        }

        public string LocationId
        {
            get 
            { 
                return Entity == null ? null : Entity.LocationId; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocationId, value))
                    {
                        Entity.LocationId = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    RaisePropertyChanged(() => LocationId);                        
                }
            }
        }


        public string PartName
        {
            get 
            { 
                return Entity == null ? null : Entity.PartName; 
            }
            set 
            {
                if (Entity != null)
                {
                    // Null and "" count as different: clearing PartName from null to "" stores ""
                    // and calls AddConditionalIsDirty.
                    if (!Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    RaisePropertyChanged(() => PartName);                        
                }
            }
        }

        public string MakerReferenceNo
        {
            get 
            { 
                return Entity == null ? null : Entity.MakerReferenceNo; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerReferenceNo, value))
                    {
                        Entity.MakerReferenceNo = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    RaisePropertyChanged(() => MakerReferenceNo);                        
                }
            }
        }

        public string DrawingPosition
        {
            get 
            { 
                return Entity == null ? null : Entity.DrawingPosition; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    RaisePropertyChanged(() => DrawingPosition);                        
                }
            }
        }

        public string PlateSheetNo
        {
            get 
            { 
                return Entity == null ? null : Entity.PlateSheetNo; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlateSheetNo, value))
                    {
                        Entity.PlateSheetNo = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    RaisePropertyChanged(() => PlateSheetNo);                        
                }
            }
        }

        /// <summary>
        /// Stored as an int rather than a bool, so any integer value is accepted and passed to the
        /// entity unchanged.
        /// </summary>
        public int IsCritical
        {
            get 
            { 
                // Returns 0 when no entity is wrapped, which a binding cannot tell apart from an
                // entity whose IsCritical is 0.
                return Entity == null ? 0 : Entity.IsCritical; 
            }
            set 
            {
                if (Entity != null)
                {
                    // Equals boxes both ints and compares them by value: setting 1 over 1 skips
                    // the write, while 1 over 0 stores 1 and calls AddConditionalIsDirty.
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    // Raised for every assignment while an entity exists, even when the int value
                    // is unchanged.
                    RaisePropertyChanged(() => IsCritical);                        
                }
            }
        }

        public string LocationGroupId
        {
            get 
            { 
                return Entity == null ? null : Entity.LocationGroupId; 
            }
            set 
            {
                if (Entity != null)
                {
                    // Same compare-then-write order as the other setters, so repeating the current
                    // LocationGroupId never calls AddConditionalIsDirty.
                    if (!Equals(Entity.LocationGroupId, value))
                    {
                        Entity.LocationGroupId = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    RaisePropertyChanged(() => LocationGroupId);                        
                }
            }
        }

		
	}
}
