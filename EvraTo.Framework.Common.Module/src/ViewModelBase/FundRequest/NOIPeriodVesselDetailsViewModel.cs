/*
 * Wraps a NOIPeriodVesselDetails entity with four nullable date properties that pass through to
 * it: the operating start and end periods and the management start and end periods. Each getter
 * returns null when there is no entity. Each setter changes the entity only when the value
 * differs, and only then calls AddConditionalIsDirty.
 */
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.ResourceService;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
	public partial class NOIPeriodVesselDetailsViewModel : BaseEntityWrapper<NOIPeriodVesselDetails>
	{
		#region Properties


		public DateTime? StartPeriod
		{
			get
			{
				return Entity == null ? null : Entity.StartPeriod;
			}

			set
			{
				if (Entity != null)
				{
					// Object.Equals compares the boxed nullable dates, so two nulls count as
					// equal, and equal dates leave the entity and the dirty state untouched.
					if (!Equals(Entity.StartPeriod, value))
					{
						Entity.StartPeriod = value;
						AddConditionalIsDirty();
					}
					// Raised even when the value is unchanged, though not when Entity is null.
					this.RaisePropertyChanged(() => StartPeriod);
				}
			}
		}

		public DateTime? EndPeriod
		{
			get
			{
				return Entity == null ? null : Entity.EndPeriod;
			}

			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.EndPeriod, value))
					{
						Entity.EndPeriod = value;
						AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => EndPeriod);
				}
			}
		}

		public DateTime? MgmtStartPeriod
		{
			get
			{
				return Entity == null ? null : Entity.MgmtStartPeriod;
			}

			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.MgmtStartPeriod, value))
					{
						Entity.MgmtStartPeriod = value;
						AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => MgmtStartPeriod);
				}
			}
		}
		public DateTime? MgmtEndPeriod
		{
			get
			{
				return Entity == null ? null : Entity.MgmtEndPeriod;
			}

			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.MgmtEndPeriod, value))
					{
						Entity.MgmtEndPeriod = value;
						AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => MgmtEndPeriod);
				}
			}
		}
		#endregion Properties
	}
}
