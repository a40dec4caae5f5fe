/*
 * Wraps a VesselDocument entity, exposing its unique identifier and creation time for binding;
 * setters write through, mark the wrapper dirty only on a real change and notify whenever an
 * entity is attached.
 */
using System;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselDocumentViewModel : BaseEntityWrapper<VesselDocument>
    {
		#region Properties
		
		public Guid UniqueIdentifier
		{
			// With no entity attached this returns default(Guid) instead of null, because the
			// property is not nullable.
			get { return Entity?.UniqueIdentifier ?? default(Guid); }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.UniqueIdentifier, value))
					{
						Entity.UniqueIdentifier = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UniqueIdentifier);
				}
			}
		}

		public DateTime? CreatedOn
		{
			get { return Entity?.CreatedOn; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CreatedOn, value))
					{
						Entity.CreatedOn = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CreatedOn);
				}
			}
		}

		#endregion
	}
}
