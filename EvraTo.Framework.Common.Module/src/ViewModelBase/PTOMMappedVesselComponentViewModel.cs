/*
 * Exposes a PTOMMappedVesselComponent entity as bindable properties through the BaseEntityWrapper
 * base. Every property reads from the wrapped Entity and writes back to it, so the view model
 * keeps no copy of the data of its own. Each setter follows one pattern. With no Entity it does
 * nothing. When the new value differs, it stores the value and calls AddConditionalIsDirty. In
 * both cases it then raises PropertyChanged for that property. While Entity is null, getters
 * return null or the type default.
 */
using System;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.Contracts;
using EvraTo.Contracts.DtoClasses.PTOMMappedVesselComponentTypes;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class PTOMMappedVesselComponentViewModel : Framework.Common.ViewModel.BaseEntityWrapper<PTOMMappedVesselComponent>
    {
        /// <summary>
        /// The three flags go to the base constructor as they are; this type adds no setup of its
        /// own.
        /// </summary>
        public PTOMMappedVesselComponentViewModel(PTOMMappedVesselComponent entity, Services.INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

		#region Properties
		public string CatId
		{
			// Returns null rather than throwing when no entity is wrapped.
			get { return Entity != null ? Entity.CatId : null; }
			set
			{
				if (Entity != null)
				{
					// object.Equals treats two nulls as equal, so setting null over null leaves
					// the dirty state alone but still raises the change notice below.
					if(!object.Equals(Entity.CatId, value))
					{
						Entity.CatId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=>CatId);
				}
			}
		}

		public bool PgrDeleted
		{
			get { return Entity != null ? Entity.PgrDeleted : default(bool); }
			set
			{
				if (Entity != null)
				{
					// The bool is boxed for object.Equals, which compares the values, so assigning
					// true over true counts as no change.
					if(!object.Equals(Entity.PgrDeleted, value))
					{
						Entity.PgrDeleted = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=>PgrDeleted);
				}
			}
		}

		public string PgrId
		{
			get { return Entity != null ? Entity.PgrId : null; }
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.PgrId, value))
					{
						Entity.PgrId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=>PgrId);
				}
			}
		}

		public string PgrName
		{
			get { return Entity != null ? Entity.PgrName : null; }
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.PgrName, value))
					{
						Entity.PgrName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=>PgrName);
				}
			}
		}

		public PTOMCategory PTOMCategory
		{
			get { return Entity != null ? Entity.PTOMCategory : null; }
			set
			{
				if (Entity != null)
				{
					// For these reference-typed properties the comparison uses whatever Equals
					// PTOMCategory defines, so a different instance that compares equal is not
					// stored.
					if(!object.Equals(Entity.PTOMCategory, value))
					{
						Entity.PTOMCategory = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=>PTOMCategory);
				}
			}
		}

		public PTOMType PTOMType
		{
			get { return Entity != null ? Entity.PTOMType : null; }
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.PTOMType, value))
					{
						Entity.PTOMType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=>PTOMType);
				}
			}
		}

		public string TcmId
		{
			get { return Entity != null ? Entity.TcmId : null; }
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.TcmId, value))
					{
						Entity.TcmId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=>TcmId);
				}
			}
		}

		public string TypId
		{
			get { return Entity != null ? Entity.TypId : null; }
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.TypId, value))
					{
						Entity.TypId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=>TypId);
				}
			}
		}

		#endregion Properties
	}
}
