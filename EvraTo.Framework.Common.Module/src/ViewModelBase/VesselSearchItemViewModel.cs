/*
 * Presents a VesselSearchItem entity through bindable properties that read from and write to the
 * Entity held by BaseEntityWrapper. Getters return defaults when no entity is attached, and
 * setters then do nothing at all. When an entity is present, each setter writes only values that
 * Object.Equals finds different and calls AddConditionalIsDirty for those. It raises
 * PropertyChanged either way. HistoryType has only a setter and names itself with nameof instead
 * of an expression.
 */
using EvraTo.Framework.Common.ViewModel;
using System;
using EvraTo.DataServices.Shared.Contracts.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class VesselSearchItemViewModel : BaseEntityWrapper<VesselSearchItem>
	{
		public string VesId
		{
			// Returns null, not an empty string, when no entity is attached.
			get { return Entity != null ? this.Entity.VesId : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.VesId, value))
					{
						// Written before AddConditionalIsDirty, so that call runs against the new
						// id.
						this.Entity.VesId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.VesId);
				}
			}
		}

		public string VesName
		{
			get { return Entity != null ? this.Entity.VesName : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.VesName, value))
					{
						this.Entity.VesName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.VesName);
				}
			}
		}

		public string VtyId
		{
			get { return Entity != null ? this.Entity.VtyId : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.VtyId, value))
					{
						this.Entity.VtyId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.VtyId);
				}
			}
		}

		public string CmpId
		{
			get { return Entity != null ? this.Entity.CmpId : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.CmpId, value))
					{
						this.Entity.CmpId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.CmpId);
				}
			}
		}

		public string CountryId
		{
			get { return Entity != null ? this.Entity.CountryId : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.CountryId, value))
					{
						this.Entity.CountryId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.CountryId);
				}
			}
		}

		public string VssId
		{
			get { return Entity != null ? this.Entity.VssId : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.VssId, value))
					{
						this.Entity.VssId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.VssId);
				}
			}
		}

		public string CoyId
		{
			get { return Entity != null ? this.Entity.CoyId : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.CoyId, value))
					{
						this.Entity.CoyId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.CoyId);
				}
			}
		}

		public bool IsFilterTPAVessels
		{
			get { return Entity != null ? this.Entity.IsFilterTPAVessels : default(bool); }
			set
			{
				if (Entity != null)
				{
					// Only the entity flag changes; no filtering runs in this class when it is
					// set.
					if (!Object.Equals(this.Entity.IsFilterTPAVessels, value))
					{
						this.Entity.IsFilterTPAVessels = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.IsFilterTPAVessels);
				}
			}
		}

		public DateTime StartDate
		{
			// With no entity this reads as DateTime.MinValue, the default for DateTime.
			get { return Entity != null ? this.Entity.StartDate : default(DateTime); }
			set
			{
				if (Entity != null)
				{
					// DateTime comparison uses ticks alone, so a value that differs only in Kind,
					// local versus UTC, is not written.
					if (!Object.Equals(this.Entity.StartDate, value))
					{
						this.Entity.StartDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.StartDate);
				}
			}
		}

		public DateTime EndDate
		{
			get { return Entity != null ? this.Entity.EndDate : default(DateTime); }
			set
			{
				if (Entity != null)
				{
					// No check keeps EndDate on or after StartDate; each is stored as given.
					if (!Object.Equals(this.Entity.EndDate, value))
					{
						this.Entity.EndDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.EndDate);
				}
			}
		}

		public bool IsHistorical
		{
			get { return Entity != null ? this.Entity.IsHistorical : default(bool); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.IsHistorical, value))
					{
						this.Entity.IsHistorical = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.IsHistorical);
				}
			}
		}

		/// <summary>
		/// With no getter, the value can be read only from Entity, not through this wrapper or a
		/// binding source.
		/// </summary>
		public EvraTo.DataServices.Shared.Enumerations.Vessel.VesselHistoryType HistoryType
		{
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.HistoryType, value))
					{
						this.Entity.HistoryType = value;
						AddConditionalIsDirty();
					}
					// The name comes from nameof and is fixed at compile time, whereas the other
					// properties pass an expression.
					RaisePropertyChanged(nameof(HistoryType));
				}
			}
		}
	}
}
