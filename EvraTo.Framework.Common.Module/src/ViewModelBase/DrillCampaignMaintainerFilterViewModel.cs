/*
 * Binds the three fields of a DrillCampaignMaintainerFilter entity, two flags and a Title, reading
 * and writing them on the inherited Entity and flagging edits through AddConditionalIsDirty.
 */
using System;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class DrillCampaignMaintainerFilterViewModel : BaseEntityWrapper<DrillCampaignMaintainerFilter>
    {
		public System.Boolean IsActive
		{

			get
            {
				// With no Entity the flag reads false, the same as an entity whose flag is false.
				return this.Entity != null ? this.Entity.IsActive : default(System.Boolean);
            }
			set
			{
				if (this.Entity != null)
				{
					// Boxed booleans compare by value, so setting true over true neither writes
					// nor marks dirty, yet it still notifies.
					if (!object.Equals(this.Entity.IsActive, value))
					{
						this.Entity.IsActive = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.IsActive);
				}
			}
		}

		public System.Boolean IsCritical
		{

			get
            {
				return this.Entity != null ? this.Entity.IsCritical : default(System.Boolean);
            }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.IsCritical, value))
					{
						this.Entity.IsCritical = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.IsCritical);
				}
			}
		}

		public System.String Title
		{

			get
            {
				return this.Entity != null ? this.Entity.Title : null;
            }
			set
			{
				if (this.Entity != null)
				{
					// Title follows the string rule: the comparison is ordinal and case-sensitive,
					// and null is unlike "".
					if (!object.Equals(this.Entity.Title, value))
					{
						this.Entity.Title = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.Title);
				}
			}
		}

    }
}
