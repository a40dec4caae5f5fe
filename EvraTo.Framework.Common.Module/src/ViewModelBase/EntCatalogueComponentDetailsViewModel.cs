/*
 * Exposes the fields of a wrapped EntCatalogueComponentDetails entity as bindable properties, and
 * marks the type as IDragData. Each property reads from Entity and writes back into it, so the
 * wrapper keeps no values of its own. The entity held by the base class is the shared state that
 * every property goes through. When no entity is set, reads give null (false for IsActive) and
 * writes are dropped.
 */
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.EntityCatalogue;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntCatalogueComponentDetailsViewModel : BaseEntityWrapper<EntCatalogueComponentDetails>, IDragData
	{
		#region IDrag
		#endregion
			
		#region Refreshing Properties
		#endregion

		#region Properties
		
		private string _dragTitle;

		/// <summary>
		/// Every string property below follows this pattern. The getter returns null instead of
		/// throwing when Entity is unset. The setter writes to the entity only when the new value
		/// differs from the stored one.
		/// </summary>
		public string CatalogueId
		{
		    get { return Entity == null ? null : Entity.CatalogueId; } 
			set
			{
				// With no entity the assignment is dropped and no change notification fires, so a
				// bound control keeps showing its previous value.
				if (Entity != null)
				{
					// AddConditionalIsDirty is reached only on a real change, so assigning "A"
					// over "A" skips it.
					if (!Equals(Entity.CatalogueId, value))
					{
						Entity.CatalogueId = value;
						AddConditionalIsDirty();
					}
					// The notification fires even when the value was equal, which lets bindings
					// re-read the property after a redundant assignment.
					RaisePropertyChanged(() => CatalogueId);
				}
			}
		}

		public string CoyId
		{
		    get { return Entity == null ? null : Entity.CoyId; } 
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CoyId, value))
					{
						Entity.CoyId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CoyId);
				}
			}
		}

		public string CoyName
		{
		    get { return Entity == null ? null : Entity.CoyName; } 
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CoyName, value))
					{
						Entity.CoyName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CoyName);
				}
			}
		}

		public string EppId
		{
		    get { return Entity == null ? null : Entity.EppId; } 
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.EppId, value))
					{
						Entity.EppId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EppId);
				}
			}
		}

		public string ComponentName
		{
		    get { return Entity == null ? null : Entity.ComponentName; } 
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ComponentName, value))
					{
						Entity.ComponentName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ComponentName);
				}
			}
		}

		public string SerialNumber
		{
		    get { return Entity == null ? null : Entity.SerialNumber; } 
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.SerialNumber, value))
					{
						Entity.SerialNumber = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SerialNumber);
				}
			}
		}

		public string Maker
		{
		    get { return Entity == null ? null : Entity.Maker; } 
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Maker, value))
					{
						Entity.Maker = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Maker);
				}
			}
		}

		public string Model
		{
		    get { return Entity == null ? null : Entity.Model; } 
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Model, value))
					{
						Entity.Model = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Model);
				}
			}
		}

		public string ClassCode
		{
		    get { return Entity == null ? null : Entity.ClassCode; } 
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ClassCode, value))
					{
						Entity.ClassCode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ClassCode);
				}
			}
		}

		public string AlternativeName
		{
		    get { return Entity == null ? null : Entity.AlternativeName; } 
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.AlternativeName, value))
					{
						Entity.AlternativeName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AlternativeName);
				}
			}
		}

		public string AlternativeNumber
		{
		    get { return Entity == null ? null : Entity.AlternativeNumber; } 
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.AlternativeNumber, value))
					{
						Entity.AlternativeNumber = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AlternativeNumber);
				}
			}
		}

		public string Position
		{
		    get { return Entity == null ? null : Entity.Position; } 
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Position, value))
					{
						Entity.Position = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Position);
				}
			}
		}

		/// <summary>
		/// Unlike the string properties, the getter reports false rather than null when Entity is
		/// unset, so a missing entity reads the same as an inactive one.
		/// </summary>
		public bool IsActive
		{
		    get { return Entity != null && Entity.IsActive; } 
			set
			{
				if (Entity != null)
				{
					// The static Equals compares the two booleans by value after boxing, so
					// assigning true over true counts as no change.
					if (!Equals(Entity.IsActive, value))
					{
						Entity.IsActive = value;
						AddConditionalIsDirty();
					}
					// As with the string properties, notification is raised whether or not the
					// flag changed, but only while an entity is present.
					RaisePropertyChanged(() => IsActive);
				}
			}
		}

		#endregion
		
		#region Methods
		#endregion
		
		#region Validation
		
		#endregion
	}
}
