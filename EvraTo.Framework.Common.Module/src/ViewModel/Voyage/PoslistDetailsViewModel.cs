/*
 * Wraps a PoslistDetails entity for data binding: each public property reads from the wrapped
 * Entity and, when set, writes the value through to it. Every setter runs the same steps: a
 * Changing hook that may rewrite the value by ref, an equality check against the stored value,
 * then, only on a real change, assignment, AddConditionalIsDirty and a Changed hook, and finally a
 * change notification raised whether or not anything changed. With no entity, every getter returns
 * null and every setter does nothing. The constructor supplies a fresh PoslistDetails and then
 * runs the OnCreated and OnInitialised hooks.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

using System.Linq.Expressions;

using System;
using System.Xaml;

using EvraTo.Framework.Common.Model.Marine.VoyageReporting;

using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
	public partial class PoslistDetailsViewModel : BaseEntityWrapper<PoslistDetails>
	{
		/// <summary>
		/// Pattern shared by every property below: a null-guarded getter and a setter that runs
		/// hook, compare, store, mark dirty, hook, notify, in that order.
		/// </summary>
		public string ChtId
		{
			get
			{
				// A missing entity reads as null rather than throwing, so bindings made before an
				// entity is attached show an empty value.
				return (this.Entity == null) ? null : this.Entity.ChtId;
			}
			set
			{
				// Without an entity the assignment is dropped entirely: no hooks run, nothing is
				// marked dirty and no notification is raised.
				if (this.Entity != null)
				{
					// The Changing hook runs before the comparison, so any value it substitutes is
					// the one compared and stored; if it turns an incoming value into the value
					// already held, the set counts as no change.
					this.OnChtIdChanging(ref value);

					// object.Equals treats two nulls as equal, so clearing a field that is already
					// null neither marks the view model dirty nor calls OnChtIdChanged.
					if (!object.Equals(this.Entity.ChtId, value))
					{
						this.Entity.ChtId = value;
                    	// Dirty marking happens only on a real change and after the entity is
                    	// updated, so the Changed hook that follows already sees the new value in
                    	// Entity.
                    	AddConditionalIsDirty();
						this.OnChtIdChanged();
					}
					// Raised even when the value was unchanged, so bound controls re-read the
					// getter and show what is actually stored, including a value the Changing hook
					// replaced.
					RaisePropertyChanged<string>(() => this.ChtId);
				}
			}
		}
		public string VesId
		{
			get
			{
				return (this.Entity == null) ? null : this.Entity.VesId;
			}
			set
			{
				if (this.Entity != null)
				{
					this.OnVesIdChanging(ref value);

					if (!object.Equals(this.Entity.VesId, value))
					{
						this.Entity.VesId = value;
                    	AddConditionalIsDirty();
						this.OnVesIdChanged();
					}
					RaisePropertyChanged<string>(() => this.VesId);
				}
			}
		}
		public string VoyId
		{
			get
			{
				return (this.Entity == null) ? null : this.Entity.VoyId;
			}
			set
			{
				if (this.Entity != null)
				{
					this.OnVoyIdChanging(ref value);

					if (!object.Equals(this.Entity.VoyId, value))
					{
						this.Entity.VoyId = value;
                    	AddConditionalIsDirty();
						this.OnVoyIdChanged();
					}
					RaisePropertyChanged<string>(() => this.VoyId);
				}
			}
		}
		public string PosId
		{
			get
			{
				return (this.Entity == null) ? null : this.Entity.PosId;
			}
			set
			{
				if (this.Entity != null)
				{
					this.OnPosIdChanging(ref value);

					if (!object.Equals(this.Entity.PosId, value))
					{
						this.Entity.PosId = value;
                    	AddConditionalIsDirty();
						this.OnPosIdChanged();
					}
					RaisePropertyChanged<string>(() => this.PosId);
				}
			}
		}
		public string PosPortFrom
		{
			get
			{
				return (this.Entity == null) ? null : this.Entity.PosPortFrom;
			}
			set
			{
				if (this.Entity != null)
				{
					this.OnPosPortFromChanging(ref value);

					if (!object.Equals(this.Entity.PosPortFrom, value))
					{
						this.Entity.PosPortFrom = value;
                    	AddConditionalIsDirty();
						this.OnPosPortFromChanged();
					}
					RaisePropertyChanged<string>(() => this.PosPortFrom);
				}
			}
		}
		public string PosPortTo
		{
			get
			{
				return (this.Entity == null) ? null : this.Entity.PosPortTo;
			}
			set
			{
				if (this.Entity != null)
				{
					this.OnPosPortToChanging(ref value);

					if (!object.Equals(this.Entity.PosPortTo, value))
					{
						this.Entity.PosPortTo = value;
                    	AddConditionalIsDirty();
						this.OnPosPortToChanged();
					}
					RaisePropertyChanged<string>(() => this.PosPortTo);
				}
			}
		}
		/// <summary>
		/// Numeric properties are decimal?, so null means no value rather than zero; a getter with
		/// no entity also yields null.
		/// </summary>
		public decimal? PosPax
		{
			get
			{
				return (this.Entity == null) ? null : this.Entity.PosPax;
			}
			set
			{
				if (this.Entity != null)
				{
					this.OnPosPaxChanging(ref value);

					// Boxed decimals compare by numeric value, not by scale: setting 1.00 when 1.0
					// is stored counts as equal, so the stored 1.0 is kept and nothing is marked
					// dirty.
					if (!object.Equals(this.Entity.PosPax, value))
					{
						this.Entity.PosPax = value;
                    	AddConditionalIsDirty();
						this.OnPosPaxChanged();
					}
					RaisePropertyChanged<decimal?>(() => this.PosPax);
				}
			}
		}
		public decimal? PosCrew
		{
			get
			{
				return (this.Entity == null) ? null : this.Entity.PosCrew;
			}
			set
			{
				if (this.Entity != null)
				{
					this.OnPosCrewChanging(ref value);

					if (!object.Equals(this.Entity.PosCrew, value))
					{
						this.Entity.PosCrew = value;
                    	AddConditionalIsDirty();
						this.OnPosCrewChanged();
					}
					RaisePropertyChanged<decimal?>(() => this.PosCrew);
				}
			}
		}
		public string PosCargo
		{
			get
			{
				return (this.Entity == null) ? null : this.Entity.PosCargo;
			}
			set
			{
				if (this.Entity != null)
				{
					this.OnPosCargoChanging(ref value);

					if (!object.Equals(this.Entity.PosCargo, value))
					{
						this.Entity.PosCargo = value;
                    	AddConditionalIsDirty();
						this.OnPosCargoChanged();
					}
					RaisePropertyChanged<string>(() => this.PosCargo);
				}
			}
		}
		public decimal? PosSupernumeraries
		{
			get
			{
				return (this.Entity == null) ? null : this.Entity.PosSupernumeraries;
			}
			set
			{
				if (this.Entity != null)
				{
					this.OnPosSupernumerariesChanging(ref value);

					if (!object.Equals(this.Entity.PosSupernumeraries, value))
					{
						this.Entity.PosSupernumeraries = value;
                    	AddConditionalIsDirty();
						this.OnPosSupernumerariesChanged();
					}
					RaisePropertyChanged<decimal?>(() => this.PosSupernumeraries);
				}
			}
		}
		public decimal? PosTotalCargoOnVessel
		{
			get
			{
				return (this.Entity == null) ? null : this.Entity.PosTotalCargoOnVessel;
			}
			set
			{
				if (this.Entity != null)
				{
					this.OnPosTotalCargoOnVesselChanging(ref value);

					if (!object.Equals(this.Entity.PosTotalCargoOnVessel, value))
					{
						this.Entity.PosTotalCargoOnVessel = value;
                    	AddConditionalIsDirty();
						this.OnPosTotalCargoOnVesselChanged();
					}
					RaisePropertyChanged<decimal?>(() => this.PosTotalCargoOnVessel);
				}
			}
		}
		/// <summary>
		/// Date properties are DateTime?; DateTime equality compares ticks only, so a value that
		/// differs from the stored one only in its Kind is treated as unchanged and not stored.
		/// </summary>
		public DateTime? PosDate2
		{
			get
			{
				return (this.Entity == null) ? null : this.Entity.PosDate2;
			}
			set
			{
				if (this.Entity != null)
				{
					this.OnPosDate2Changing(ref value);

					if (!object.Equals(this.Entity.PosDate2, value))
					{
						this.Entity.PosDate2 = value;
                    	AddConditionalIsDirty();
						this.OnPosDate2Changed();
					}
					RaisePropertyChanged<DateTime?>(() => this.PosDate2);
				}
			}
		}
		public DateTime? PosDate3
		{
			get
			{
				return (this.Entity == null) ? null : this.Entity.PosDate3;
			}
			set
			{
				if (this.Entity != null)
				{
					this.OnPosDate3Changing(ref value);

					if (!object.Equals(this.Entity.PosDate3, value))
					{
						this.Entity.PosDate3 = value;
                    	AddConditionalIsDirty();
						this.OnPosDate3Changed();
					}
					RaisePropertyChanged<DateTime?>(() => this.PosDate3);
				}
			}
		}
		/// <summary>
		/// Held as decimal? rather than DateTime?, so its comparison and binding follow decimal
		/// rules, unlike PosDate2.
		/// </summary>
		public decimal? PosGmtdate2
		{
			get
			{
				return (this.Entity == null) ? null : this.Entity.PosGmtdate2;
			}
			set
			{
				if (this.Entity != null)
				{
					this.OnPosGmtdate2Changing(ref value);

					if (!object.Equals(this.Entity.PosGmtdate2, value))
					{
						this.Entity.PosGmtdate2 = value;
                    	AddConditionalIsDirty();
						this.OnPosGmtdate2Changed();
					}
					RaisePropertyChanged<decimal?>(() => this.PosGmtdate2);
				}
			}
		}
		public decimal? PosGmtdate3
		{
			get
			{
				return (this.Entity == null) ? null : this.Entity.PosGmtdate3;
			}
			set
			{
				if (this.Entity != null)
				{
					this.OnPosGmtdate3Changing(ref value);

					if (!object.Equals(this.Entity.PosGmtdate3, value))
					{
						this.Entity.PosGmtdate3 = value;
                    	AddConditionalIsDirty();
						this.OnPosGmtdate3Changed();
					}
					RaisePropertyChanged<decimal?>(() => this.PosGmtdate3);
				}
			}
		}
		public string PosAgent1
		{
			get
			{
				return (this.Entity == null) ? null : this.Entity.PosAgent1;
			}
			set
			{
				if (this.Entity != null)
				{
					this.OnPosAgent1Changing(ref value);

					if (!object.Equals(this.Entity.PosAgent1, value))
					{
						this.Entity.PosAgent1 = value;
                    	AddConditionalIsDirty();
						this.OnPosAgent1Changed();
					}
					RaisePropertyChanged<string>(() => this.PosAgent1);
				}
			}
		}
		public string PosAgent2
		{
			get
			{
				return (this.Entity == null) ? null : this.Entity.PosAgent2;
			}
			set
			{
				if (this.Entity != null)
				{
					this.OnPosAgent2Changing(ref value);

					if (!object.Equals(this.Entity.PosAgent2, value))
					{
						this.Entity.PosAgent2 = value;
                    	AddConditionalIsDirty();
						this.OnPosAgent2Changed();
					}
					RaisePropertyChanged<string>(() => this.PosAgent2);
				}
			}
		}
		/// <summary>
		/// Same pattern as the other string properties; the trailing V is part of the entity field
		/// name and is used as is.
		/// </summary>
		public string PosAgent3V
		{
			get
			{
				return (this.Entity == null) ? null : this.Entity.PosAgent3V;
			}
			set
			{
				if (this.Entity != null)
				{
					this.OnPosAgent3VChanging(ref value);

					if (!object.Equals(this.Entity.PosAgent3V, value))
					{
						this.Entity.PosAgent3V = value;
                    	AddConditionalIsDirty();
						this.OnPosAgent3VChanged();
					}
					RaisePropertyChanged<string>(() => this.PosAgent3V);
				}
			}
		}

		/// <summary>
		/// isStartMarkingDirty is forwarded to the base unchanged, while the other three flags are
		/// fixed; the base receives a new PoslistDetails, so properties set right after
		/// construction reach an entity instead of being dropped.
		/// </summary>
		public PoslistDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new PoslistDetails(), context, true, isStartMarkingDirty, true)
		{
			// Both hooks run after the base constructor has completed, so they see the new entity;
			// OnCreated is always called before OnInitialised.
			OnCreated();
			OnInitialised();
		}
		/// <summary>
		/// Changing hooks take the incoming value by ref so an implementation elsewhere in the
		/// partial class can replace it before comparison; if no part implements a hook, the
		/// compiler removes the call along with its argument evaluation.
		/// </summary>
		partial void OnChtIdChanging(ref string value);
		/// <summary>
		/// Changed hooks run only when the stored value actually differed, after the entity has
		/// been updated and marked dirty, but before the change notification goes out.
		/// </summary>
		partial void OnChtIdChanged();
		partial void OnVesIdChanging(ref string value);
		partial void OnVesIdChanged();
		partial void OnVoyIdChanging(ref string value);
		partial void OnVoyIdChanged();
		partial void OnPosIdChanging(ref string value);
		partial void OnPosIdChanged();
		partial void OnPosPortFromChanging(ref string value);
		partial void OnPosPortFromChanged();
		partial void OnPosPortToChanging(ref string value);
		partial void OnPosPortToChanged();
		partial void OnPosPaxChanging(ref decimal? value);
		partial void OnPosPaxChanged();
		partial void OnPosCrewChanging(ref decimal? value);
		partial void OnPosCrewChanged();
		partial void OnPosCargoChanging(ref string value);
		partial void OnPosCargoChanged();
		partial void OnPosSupernumerariesChanging(ref decimal? value);
		partial void OnPosSupernumerariesChanged();
		partial void OnPosTotalCargoOnVesselChanging(ref decimal? value);
		partial void OnPosTotalCargoOnVesselChanged();
		/// <summary>
		/// The date hooks receive DateTime? by ref, so an implementation may also set the value to
		/// null, which is then compared and stored like any other value.
		/// </summary>
		partial void OnPosDate2Changing(ref DateTime? value);
		partial void OnPosDate2Changed();
		partial void OnPosDate3Changing(ref DateTime? value);
		partial void OnPosDate3Changed();
		partial void OnPosGmtdate2Changing(ref decimal? value);
		partial void OnPosGmtdate2Changed();
		partial void OnPosGmtdate3Changing(ref decimal? value);
		partial void OnPosGmtdate3Changed();
		partial void OnPosAgent1Changing(ref string value);
		partial void OnPosAgent1Changed();
		partial void OnPosAgent2Changing(ref string value);
		partial void OnPosAgent2Changed();
		partial void OnPosAgent3VChanging(ref string value);
		/// <summary>
		/// As with the other pairs, leaving this unimplemented costs nothing at run time, and
		/// PosAgent3V keeps the default compare, store and notify behaviour.
		/// </summary>
		partial void OnPosAgent3VChanged();
	}
}
