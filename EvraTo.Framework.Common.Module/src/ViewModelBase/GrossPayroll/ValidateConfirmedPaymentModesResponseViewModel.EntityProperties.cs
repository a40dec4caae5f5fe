/*
 * Wraps a ValidateConfirmedPaymentModesResponse entity, a row of crew, rank, nationality, vessel
 * and payment-mode details with error and warning flags, so a view can bind to it. The
 * entity-backed properties read through to the entity and give null or false while none is
 * attached. Their setters write through, mark the record dirty only when the value differs, and
 * notify on every assignment that has an entity. CrewFullName is the exception: it is kept only in
 * the wrapper, so it is neither saved nor dirty-tracked. The single constructor takes the entity
 * and context and then runs OnInitialised.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.GrossPayroll
{
	using System;
	using System.Reflection;
	using SD.LLBLGen.Pro.ORMSupportClasses;	
	using EvraTo.Framework.Common.Model;
	using EvraTo.Framework.Common.Services;
	using EvraTo.Framework.Common.ViewModel;
	using System.Linq.Expressions;
	using System.Windows;
	using VSCLR = EvraTo.Framework.Common.Model.GrossPayroll;

	/// <summary/>
	public partial class ValidateConfirmedPaymentModesResponseViewModel : BaseEntityWrapper<VSCLR.ValidateConfirmedPaymentModesResponse>
	{
		/// <summary />
        public string CrewFullName
        {
			// Starts null. No property here builds it from CrwForeName and CrwLastName, so it
			// shows only what was last assigned to it.
			get { return _crewFullName; }
			// This value lives only in the wrapper. It never reaches Entity and
			// AddConditionalIsDirty is not called, so editing it does not mark the record changed.
			set{ Set(() => CrewFullName, ref _crewFullName, value);}
        }
	
		/// <summary />
		public string CrwId
		{
			get
			{
				// Without an Entity, every string field reads null, bool fields read false and
				// decimal fields read zero.
				if (Entity != null)
				{
					return Entity.CrwId;
				}
				else
				{
					return null;
				}
			}
			set
			{
				// Without an Entity the value is dropped and no change notification is raised.
				if(Entity != null)
				{
					// Only a real difference is written and marks the record changed; an equal
					// value leaves the dirty state alone.
					if(!object.Equals(Entity.CrwId, value))
					{						
						Entity.CrwId = value;
						AddConditionalIsDirty();
					}
					// Raised even when the value was equal, so bound controls refresh after every
					// assignment that has an Entity.
					RaisePropertyChanged(() => CrwId);
				}
			}
		}
		
		/// <summary />
		public string PpcId
		{
			get
			{
				if (Entity != null)
				{
					return Entity.PpcId;
				}
				else
				{
					return null;
				}
			}
			set
			{
				if(Entity != null)
				{
					// Ordinal, case-sensitive comparison: "abc" over "ABC" counts as a change. An
					// empty string over null also counts as a change and marks the record dirty.
					if(!object.Equals(Entity.PpcId, value))
					{						
						Entity.PpcId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PpcId);
				}
			}
		}
		
		/// <summary />
		public string SetId
		{
			get
			{
				if (Entity != null)
				{
					return Entity.SetId;
				}
				else
				{
					return null;
				}
			}
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.SetId, value))
					{						
						Entity.SetId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SetId);
				}
			}
		}
		
		/// <summary />
		public string CrwForeName
		{
			get
			{
				if (Entity != null)
				{
					// Editing the forename or last name does not update or notify CrewFullName.
					return Entity.CrwForeName;
				}
				else
				{
					return null;
				}
			}
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.CrwForeName, value))
					{						
						Entity.CrwForeName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CrwForeName);
				}
			}
		}
		
		/// <summary />
		public string CrwLastName
		{
			get
			{
				if (Entity != null)
				{
					return Entity.CrwLastName;
				}
				else
				{
					return null;
				}
			}
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.CrwLastName, value))
					{						
						Entity.CrwLastName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CrwLastName);
				}
			}
		}
		
		/// <summary />
		public string RnkShortCode
		{
			get
			{
				if (Entity != null)
				{
					// RnkShortCode and RnkDescription are stored separately; setting one leaves
					// the other as it was.
					return Entity.RnkShortCode;
				}
				else
				{
					return null;
				}
			}
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.RnkShortCode, value))
					{						
						Entity.RnkShortCode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RnkShortCode);
				}
			}
		}
		
		/// <summary />
		public string RnkDescription
		{
			get
			{
				if (Entity != null)
				{
					return Entity.RnkDescription;
				}
				else
				{
					return null;
				}
			}
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.RnkDescription, value))
					{						
						Entity.RnkDescription = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RnkDescription);
				}
			}
		}
		
		/// <summary />
		public string NatId
		{
			get
			{
				if (Entity != null)
				{
					// NatId and NatDescription are independent fields; changing the id does not
					// look up or clear the description.
					return Entity.NatId;
				}
				else
				{
					return null;
				}
			}
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.NatId, value))
					{						
						Entity.NatId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => NatId);
				}
			}
		}
		
		/// <summary />
		public string NatDescription
		{
			get
			{
				if (Entity != null)
				{
					return Entity.NatDescription;
				}
				else
				{
					return null;
				}
			}
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.NatDescription, value))
					{						
						Entity.NatDescription = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => NatDescription);
				}
			}
		}
		
		/// <summary />
		public string VesselName
		{
			get
			{
				if (Entity != null)
				{
					// VesselName and VesselId are separate entity fields, and nothing here keeps
					// them matched.
					return Entity.VesselName;
				}
				else
				{
					return null;
				}
			}
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.VesselName, value))
					{						
						Entity.VesselName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselName);
				}
			}
		}
		
		/// <summary />
		public string VesselPaymentCard
		{
			get
			{
				if (Entity != null)
				{
					// This string and PaymentCardExists are stored independently; setting a card
					// value does not change the flag.
					return Entity.VesselPaymentCard;
				}
				else
				{
					return null;
				}
			}
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.VesselPaymentCard, value))
					{						
						Entity.VesselPaymentCard = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselPaymentCard);
				}
			}
		}
		
		/// <summary />
		public string ClientCurrency
		{
			get
			{
				if (Entity != null)
				{
					return Entity.ClientCurrency;
				}
				else
				{
					return null;
				}
			}
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.ClientCurrency, value))
					{						
						Entity.ClientCurrency = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ClientCurrency);
				}
			}
		}
		
		/// <summary />
		public string PayName
		{
			get
			{
				if (Entity != null)
				{
					return Entity.PayName;
				}
				else
				{
					return null;
				}
			}
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.PayName, value))
					{						
						Entity.PayName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PayName);
				}
			}
		}
		
		/// <summary />
		public bool SalaryAccountExists
		{
			get
			{
				if (Entity != null)
				{
					// With no entity this reads false, so a binding cannot tell a missing entity
					// from an account recorded as absent.
					return Entity.SalaryAccountExists;
				}
				else
				{
					return default(bool);
				}
			}
			set
			{
				if(Entity != null)
				{
					// object.Equals boxes both bools and compares their values, so assigning the
					// current value does not affect dirty tracking.
					if(!object.Equals(Entity.SalaryAccountExists, value))
					{						
						Entity.SalaryAccountExists = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SalaryAccountExists);
				}
			}
		}
		
		/// <summary />
		public bool PaymentCardExists
		{
			get
			{
				if (Entity != null)
				{
					return Entity.PaymentCardExists;
				}
				else
				{
					return default(bool);
				}
			}
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.PaymentCardExists, value))
					{						
						Entity.PaymentCardExists = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PaymentCardExists);
				}
			}
		}
		
		/// <summary />
		public bool IsError
		{
			get
			{
				if (Entity != null)
				{
					// IsError and IsWarning are separate flags; nothing here stops both from being
					// true at once.
					return Entity.IsError;
				}
				else
				{
					return default(bool);
				}
			}
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.IsError, value))
					{						
						Entity.IsError = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsError);
				}
			}
		}
		
		/// <summary />
		public bool IsWarning
		{
			get
			{
				if (Entity != null)
				{
					return Entity.IsWarning;
				}
				else
				{
					return default(bool);
				}
			}
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.IsWarning, value))
					{						
						Entity.IsWarning = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsWarning);
				}
			}
		}
		
		/// <summary />
		public string Remark
		{
			get
			{
				if (Entity != null)
				{
					// Free text is compared ordinally, so a change in letter case or trailing
					// spaces counts as an edit and marks the record dirty.
					return Entity.Remark;
				}
				else
				{
					return null;
				}
			}
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.Remark, value))
					{						
						Entity.Remark = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Remark);
				}
			}
		}
		
		/// <summary />
		public string VesselId
		{
			get
			{
				if (Entity != null)
				{
					return Entity.VesselId;
				}
				else
				{
					return null;
				}
			}
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.VesselId, value))
					{						
						Entity.VesselId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselId);
				}
			}
		}
		
		/// <summary>
		/// Both base flags are fixed to true. Unlike the other wrappers, this one has no
		/// constructor without an entity and no OnCreated hook.
		/// </summary>
		public ValidateConfirmedPaymentModesResponseViewModel(VSCLR.ValidateConfirmedPaymentModesResponse entity, INavigationContext context) : base(entity, context, true, true)
		{
			// Runs after the base constructor has finished, so Entity is already in place when
			// OnInitialised executes.
			OnInitialised();	
		}
	}
}
