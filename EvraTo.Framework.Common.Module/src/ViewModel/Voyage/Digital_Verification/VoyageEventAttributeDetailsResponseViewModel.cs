/*
 * A view model that wraps a VoyageEventAttributeDetailsResponse entity and exposes its identifier
 * fields and PpeValue as bindable properties. Each getter reads straight from the entity. Each
 * setter runs the same steps in order: a Changing hook that may rewrite the value, an equality
 * check, a write to the entity, dirty marking, a Changed hook, and a property-changed
 * notification. The constructor hands the base class a fresh entity and then calls its creation
 * hooks.
 */
using System;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using System.Linq.Expressions;
using EvraTo.Framework.Resource;
using System.Management;
using System.Windows.Forms;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using Newtonsoft.Json;
namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.Digital_Verification
{
	public partial class VoyageEventAttributeDetailsResponseViewModel : BaseEntityWrapper<VoyageEventAttributeDetailsResponse>
	{
		#region Exposed attributes from entity

		/// <summary>
		/// Gets or sets the value of PosId. 
		/// </summary>
		public string PosId
		{
			// If Entity is null, the getter returns null instead of throwing. Every property below
			// follows the same pattern.
			get { return Entity == null? default(string) :  Entity.PosId; }
			set
			{
				// A set made while Entity is null is dropped without notice: no hook runs, nothing
				// is stored and no notification is raised.
				if (Entity != null)
				{
					// The hook takes the value by ref, so another part of the class can replace
					// it. The replacement is what gets compared and stored.
					this.OnPosIdChanging(ref value);
					// object.Equals handles null on either side, so assigning null to a field that
					// is already null counts as no change.
					if (!object.Equals(Entity.PosId, value))
					{
						Entity.PosId= value;
						// Dirty marking and the Changed hook run only when the stored value
						// actually differs.
						this.AddConditionalIsDirty();
						this.OnPosIdChanged();
					}
					// The notification fires even when the value was unchanged, so bindings
					// refresh on every set as long as Entity exists.
					RaisePropertyChanged( () => this.PosId);
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of VesId. 
		/// </summary>
		public string VesId
		{
			get { return Entity == null? default(string) :  Entity.VesId; }
			set
			{
				if (Entity != null)
				{
					this.OnVesIdChanging(ref value);
					if (!object.Equals(Entity.VesId, value))
					{
						Entity.VesId= value;
						this.AddConditionalIsDirty();
						this.OnVesIdChanged();
					}
					RaisePropertyChanged( () => this.VesId);
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of SpaId. 
		/// </summary>
		public string SpaId
		{
			get { return Entity == null? default(string) :  Entity.SpaId; }
			set
			{
				if (Entity != null)
				{
					this.OnSpaIdChanging(ref value);
					if (!object.Equals(Entity.SpaId, value))
					{
						Entity.SpaId= value;
						this.AddConditionalIsDirty();
						this.OnSpaIdChanged();
					}
					RaisePropertyChanged( () => this.SpaId);
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of PsfId. 
		/// </summary>
		public string PsfId
		{
			get { return Entity == null? default(string) :  Entity.PsfId; }
			set
			{
				if (Entity != null)
				{
					this.OnPsfIdChanging(ref value);
					if (!object.Equals(Entity.PsfId, value))
					{
						Entity.PsfId= value;
						this.AddConditionalIsDirty();
						this.OnPsfIdChanged();
					}
					RaisePropertyChanged( () => this.PsfId);
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of PlkIdRobType. 
		/// </summary>
		public string PlkIdRobType
		{
			get { return Entity == null? default(string) :  Entity.PlkIdRobType; }
			set
			{
				if (Entity != null)
				{
					this.OnPlkIdRobTypeChanging(ref value);
					if (!object.Equals(Entity.PlkIdRobType, value))
					{
						Entity.PlkIdRobType= value;
						this.AddConditionalIsDirty();
						this.OnPlkIdRobTypeChanged();
					}
					RaisePropertyChanged( () => this.PlkIdRobType);
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of PlkIdAttribute. 
		/// </summary>
		public string PlkIdAttribute
		{
			get { return Entity == null? default(string) :  Entity.PlkIdAttribute; }
			set
			{
				if (Entity != null)
				{
					this.OnPlkIdAttributeChanging(ref value);
					if (!object.Equals(Entity.PlkIdAttribute, value))
					{
						Entity.PlkIdAttribute= value;
						this.AddConditionalIsDirty();
						this.OnPlkIdAttributeChanged();
					}
					RaisePropertyChanged( () => this.PlkIdAttribute);
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of PpeId. 
		/// </summary>
		public string PpeId
		{
			get { return Entity == null? default(string) :  Entity.PpeId; }
			set
			{
				if (Entity != null)
				{
					this.OnPpeIdChanging(ref value);
					if (!object.Equals(Entity.PpeId, value))
					{
						Entity.PpeId= value;
						this.AddConditionalIsDirty();
						this.OnPpeIdChanged();
					}
					RaisePropertyChanged( () => this.PpeId);
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of PpeValue. 
		/// </summary>
		public decimal? PpeValue
		{
			// default(decimal?) is null, so a missing entity reads as no value rather than zero.
			get { return Entity == null? default(decimal?) :  Entity.PpeValue; }
			set
			{
				if (Entity != null)
				{
					this.OnPpeValueChanging(ref value);
					// Boxed decimals compare numerically. Setting 1.00m over a stored 1.0m counts
					// as equal, so nothing is written, the stored scale of 1.0m is kept, and the
					// entity is not marked dirty.
					if (!object.Equals(Entity.PpeValue, value))
					{
						Entity.PpeValue= value;
						this.AddConditionalIsDirty();
						this.OnPpeValueChanged();
					}
					RaisePropertyChanged( () => this.PpeValue);
				}
			}
		}




		#endregion
		/// <summary>
		/// Callers cannot supply an entity. Each instance starts from a new empty one, so every
		/// property reads null until it is set.
		/// </summary>
		public VoyageEventAttributeDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VoyageEventAttributeDetailsResponse(), context, true, isStartMarkingDirty, true)
		{
			// OnCreated always runs before OnInitialised, and both run after the base constructor
			// has attached the entity.
			this.OnCreated();
			this.OnInitialised();
		}
		/// <summary>
		/// If no other part of the class implements these partial hooks, their calls in the setters
		/// do nothing, and each setter reduces to compare, store, mark and notify.
		/// </summary>
		partial void OnPosIdChanging(ref string value);
		partial void OnPosIdChanged();
		partial void OnVesIdChanging(ref string value);
		partial void OnVesIdChanged();
		partial void OnSpaIdChanging(ref string value);
		partial void OnSpaIdChanged();
		partial void OnPsfIdChanging(ref string value);
		partial void OnPsfIdChanged();
		partial void OnPlkIdRobTypeChanging(ref string value);
		partial void OnPlkIdRobTypeChanged();
		partial void OnPlkIdAttributeChanging(ref string value);
		partial void OnPlkIdAttributeChanged();
		partial void OnPpeIdChanging(ref string value);
		partial void OnPpeIdChanged();
		partial void OnPpeValueChanging(ref decimal? value);
		partial void OnPpeValueChanged();
	}
}
