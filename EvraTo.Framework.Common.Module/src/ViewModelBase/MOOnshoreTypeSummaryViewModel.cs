/*
 * Wraps an MOOnshoreTypeSummary so its service status count, id, description and crew-active flag
 * can be bound. Each property reads and writes the wrapped Entity. When no entity exists, reads
 * return 0, null or false and writes are ignored.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Crew;

using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class MOOnshoreTypeSummaryViewModel : BaseEntityWrapper<MOOnshoreTypeSummary>
    {
        #region Properties

        /// <summary>
		/// To access "MO.OnshoreTypeSummary.ServiceStatusCount" property
		/// </summary>
		public Int32 ServiceStatusCount
		{
		    // A missing entity reads as 0, which looks the same as a real count of zero.
		    get { return Entity != null ? Entity.ServiceStatusCount : 0; }
		    set
				{
					if (Entity != null)
					{
						// A write calls AddConditionalIsDirty only when the stored count actually
						// changes.
						if (!Object.Equals(Entity.ServiceStatusCount, value))
						{
							Entity.ServiceStatusCount = value;
							AddConditionalIsDirty();
						}
						// Notification fires on every assignment while an entity exists, including
						// when the value is unchanged.
						RaisePropertyChanged(() => ServiceStatusCount);
					}
				}
        }
		/// <summary>
		/// To access "MO.OnshoreTypeSummary.ServiceStatusId" property
		/// </summary>
		public String ServiceStatusId
		{
		    get { return Entity != null ? Entity.ServiceStatusId : null; }
		    set
				{
					if (Entity != null)
					{
						if (!Object.Equals(Entity.ServiceStatusId, value))
						{
							Entity.ServiceStatusId = value;
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => ServiceStatusId);
					}
				}
        }
		/// <summary>
		/// To access "MO.OnshoreTypeSummary.ServiceStatusDescription" property
		/// </summary>
		public String ServiceStatusDescription
		{
		    get { return Entity != null ? Entity.ServiceStatusDescription : null; }
		    set
				{
					if (Entity != null)
					{
						if (!Object.Equals(Entity.ServiceStatusDescription, value))
						{
							Entity.ServiceStatusDescription = value;
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => ServiceStatusDescription);
					}
				}
        }
		/// <summary>
		/// To access "MO.OnshoreTypeSummary.IsCrewActive" property
		/// </summary>
		public Boolean IsCrewActive
		{
		    // A non-nullable flag, so a missing entity reads as false.
		    get { return Entity != null ? Entity.IsCrewActive : false; }
		    set
				{
					if (Entity != null)
					{
						if (!Object.Equals(Entity.IsCrewActive, value))
						{
							Entity.IsCrewActive = value;
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => IsCrewActive);
					}
				}
        }
        #endregion

        /// <summary>
        /// Forwards to the base with no further setup and no derived values.
        /// </summary>
        public MOOnshoreTypeSummaryViewModel(MOOnshoreTypeSummary entity, INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
