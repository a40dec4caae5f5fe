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
    /// Wraps a PosAuditLogDetailRequest whose three string keys can be bound and edited. It has no
    /// validation rules, so any combination of values, including nulls, is accepted.
    /// </summary>
    public class PosAuditLogDetailRequestViewModel : BaseEntityWrapper<PosAuditLogDetailRequest>
    {
              #region Properties

        /// <summary>
		/// Gets or sets the vesselId.
		/// </summary>
		public string VesselId
		{
			get
			{
				// Without an entity the getter yields null instead of throwing.
				return this.Entity == null ? default(string) : this.Entity.VesselId;
			}
			set
			{
				// Without an entity the assignment is silently discarded.
				if (this.Entity != null)
				{
					if (!global::System.Object.Equals(this.Entity.VesselId, value))
					{
						this.Entity.VesselId = value;
						// Only an actual change marks the wrapper dirty. Object.Equals treats two
						// null strings as equal, so clearing an already-null key changes nothing.
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => VesselId);
				}
			}
		}

        /// <summary>
		/// Gets or sets the recordId.
		/// </summary>
		public string RecordId
		{
			get
			{
				return this.Entity == null ? default(string) : this.Entity.RecordId;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!global::System.Object.Equals(this.Entity.RecordId, value))
					{
						this.Entity.RecordId = value;
						this.AddConditionalIsDirty();
					}

					// The notification fires on every assignment that reaches an entity, changed
					// or not.
					this.RaisePropertyChanged(() => RecordId);
				}
			}
		}

        /// <summary>
		/// Gets or sets the logTableNameId.
		/// </summary>
		public string LogTableNameId
		{
			get
			{
				return this.Entity == null ? default(string) : this.Entity.LogTableNameId;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!global::System.Object.Equals(this.Entity.LogTableNameId, value))
					{
						this.Entity.LogTableNameId = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => LogTableNameId);
				}
			}
		}

               #endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="PosAuditLogDetailRequestViewModel" /> class.
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <param name="context">The context.</param>
		public PosAuditLogDetailRequestViewModel(PosAuditLogDetailRequest entity, INavigationContext context) : this(entity, context, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PosAuditLogDetailRequestViewModel" /> class.
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <param name="context">The context.</param>
		/// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		public PosAuditLogDetailRequestViewModel(PosAuditLogDetailRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PosAuditLogDetailRequestViewModel" /> class.
		/// </summary>
		/// <param name="context">The context.</param>
		public PosAuditLogDetailRequestViewModel(INavigationContext context) : this(context, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PosAuditLogDetailRequestViewModel" /> class.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		public PosAuditLogDetailRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PosAuditLogDetailRequest(), context, true, isStartMarkingDirty, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PosAuditLogDetailRequestViewModel" /> class.
		/// </summary>
		public PosAuditLogDetailRequestViewModel()
		{
		}
    }
}
