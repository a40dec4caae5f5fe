/*
 * Wraps an ExpectedItemHistoryResponse entity for data binding, exposing its fields as properties
 * that read through to the entity and return null when there is none. Setters write to the entity,
 * call AddConditionalIsDirty only when the value actually changes, and raise PropertyChanged
 * whenever an entity exists. After the base constructor runs, OnInitialised builds the
 * PortWithCountryName display string once from PortName and CountryName.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.Framework.Common.Interface;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class ExpectedItemHistoryResponseViewModel : BaseEntityWrapper<ExpectedItemHistoryResponse>
	{
		/// <summary>
		/// isStartMarkingDirty is passed through to the base; OnInitialised runs afterwards so the
		/// entity is already available to read.
		/// </summary>
		public ExpectedItemHistoryResponseViewModel(ExpectedItemHistoryResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		/// <summary>
		/// Shorthand that passes true for isStartMarkingDirty.
		/// </summary>
		public ExpectedItemHistoryResponseViewModel(ExpectedItemHistoryResponse entity, Services.INavigationContext context)
			: this(entity, context, true)
		{
		}

        string _portWithCountryName;

        public string Type
		{
			get
			{
				if(Entity != null)
				{
					return Entity.Type;
				}
				return null;
			}
			set
			{
				if(Entity != null)
				{
					// object.Equals handles nulls on both sides, so a null-to-null assignment is
					// not counted as a change.
					if(!object.Equals(Entity.Type, value))
					{
						Entity.Type = value;this.AddConditionalIsDirty();
					}
					// Notification fires even when the value is unchanged; only dirty marking
					// depends on the comparison.
					RaisePropertyChanged(() => Type);
				}
			}
		}
        
		public string PortName
		{
			get
			{
				if(Entity != null)
				{
					return Entity.PortName;
				}
				return null;
			}
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.PortName, value))
					{
						Entity.PortName = value;this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PortName);
				}
			}
		}
        
		public string CountryName
		{
			get
			{
				if(Entity != null)
				{
					return Entity.CountryName;
				}
				return null;
			}
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.CountryName, value))
					{
						Entity.CountryName = value;this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CountryName);
				}
			}
		}
        
		public Nullable<DateTime> LandedOrReceivedDate
		{
			get
			{
				// Without an entity this yields a null DateTime? rather than throwing.
				return Entity == null ? default(Nullable<DateTime>) :  Entity.LandedOrReceivedDate;
			}
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.LandedOrReceivedDate, value))
					{
						Entity.LandedOrReceivedDate = value;this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => LandedOrReceivedDate);
				}
			}
		}
        
		public Nullable<int> Quantity
		{
			get
			{
				return Entity == null ? default(Nullable<int>) :  Entity.Quantity;
			}
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.Quantity, value))
					{
						Entity.Quantity = value;this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Quantity);
				}
			}
		}

        /// <summary>
        /// For example, PortName "Oslo" and CountryName "Norway" give "Oslo, Norway". A country
        /// with no port leaves the value null, because the second step needs a port first.
        /// </summary>
        void OnInitialised()
        {
            if (!string.IsNullOrWhiteSpace(PortName))
            {
                PortWithCountryName = PortName;
            }
            if (!string.IsNullOrWhiteSpace(CountryName) && !string.IsNullOrWhiteSpace(PortWithCountryName))
            {
                PortWithCountryName = PortWithCountryName + ", " + CountryName;
            }

        }

		public string PortWithCountryName
		{
			// Backed by a local field, so it is not written to the entity, not dirty-tracked, and
			// not recomputed when PortName or CountryName change later.
			get { return _portWithCountryName; }
			set
			{
				_portWithCountryName = value;
				RaisePropertyChanged(() => PortWithCountryName);
			}
		}
	}
}
