using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using TelerikMessageBox = Telerik.Windows.Controls.RadWindow;
using Telerik.Windows.Controls;
using System.Xml.Serialization;
using Aspose.Words;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Binds the wrapped PortRobDraftSummary's LatestRobEventName to the view. Edits are written
    /// straight into the entity and tracked through the wrapper's dirty state.
    /// </summary>
    public class PortRobDraftSummaryViewModel : BaseEntityWrapper<PortRobDraftSummary>
    {
              #region Properties

        /// <summary>
		/// Gets or sets the latestRobEventName.
		/// </summary>
		public string LatestRobEventName
		{
			get
			{
				// With no entity the getter returns null instead of throwing, so bindings can read
				// it before an entity is set.
				return this.Entity == null ? default(string) : this.Entity.LatestRobEventName;
			}
			set
			{
				// Without an entity the assignment is dropped and no change notification is
				// raised.
				if (this.Entity != null)
				{
					if (!global::System.Object.Equals(this.Entity.LatestRobEventName, value))
					{
						this.Entity.LatestRobEventName = value;
						// Only a real change marks the wrapper dirty, so assigning the value it
						// already holds leaves the dirty state as it was.
						this.AddConditionalIsDirty();
					}

					// Notification is raised even when the value did not change, so bound controls
					// refresh on every assignment.
					this.RaisePropertyChanged(() => LatestRobEventName);
				}
			}
		}

               #endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="PortRobDraftSummaryViewModel" /> class.
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <param name="context">The context.</param>
		public PortRobDraftSummaryViewModel(PortRobDraftSummary entity, INavigationContext context) : this(entity, context, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PortRobDraftSummaryViewModel" /> class.
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <param name="context">The context.</param>
		/// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		public PortRobDraftSummaryViewModel(PortRobDraftSummary entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PortRobDraftSummaryViewModel" /> class.
		/// </summary>
		/// <param name="context">The context.</param>
		public PortRobDraftSummaryViewModel(INavigationContext context) : this(context, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PortRobDraftSummaryViewModel" /> class.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		public PortRobDraftSummaryViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PortRobDraftSummary(), context, true, isStartMarkingDirty, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PortRobDraftSummaryViewModel" /> class.
		/// </summary>
		public PortRobDraftSummaryViewModel()
		{
		}
    }
}
