/*
 * Wraps a MasterCertificatePreviewFilter so a view can edit its certificate id, type and impact
 * through change-notifying properties. Each setter writes to the wrapped entity, marks the wrapper
 * dirty only when the value actually changes, and then notifies listeners. With no entity, getters
 * return null or the enum default, and setters are ignored.
 */
using System;
using System.Runtime.CompilerServices;
using Telerik.Windows.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class MasterCertificatePreviewFilterViewModel : BaseEntityWrapper<EvraTo.DataServices.Shared.Contracts.Vessel.MasterCertificatePreviewFilter>
	{
		
		///<summary>
		///The wrapper property representing the field MasterCertificatePreviewFilter.CertificateId
		///</summary>
		public System.String CertificateId
		{
			get
			{
				return this.Entity != null ? this.Entity.CertificateId : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if(!object.Equals(this.Entity.CertificateId, value))
					{
						this.Entity.CertificateId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => CertificateId);
				}
			}
		}
		
		///<summary>
		///The wrapper property representing the field MasterCertificatePreviewFilter.CertificateType
		///</summary>
		public EvraTo.DataServices.Shared.Enumerations.Vessel.CertificateType CertificateType
		{
			get
			{
				// With no entity this returns default(CertificateType), the zero value of the enum
				// whether or not a named member has that value. Callers therefore cannot tell a
				// missing entity from an entity that holds that value.
				return this.Entity != null ? this.Entity.CertificateType : default(EvraTo.DataServices.Shared.Enumerations.Vessel.CertificateType);
			}
			set
			{
				if (this.Entity != null)
				{
					// object.Equals boxes both enum values and compares them by type and
					// underlying value, so reassigning the current member leaves the dirty flag
					// untouched and only raises the notification.
					if(!object.Equals(this.Entity.CertificateType, value))
					{
						this.Entity.CertificateType = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => CertificateType);
				}
			}
		}
		
		///<summary>
		///The wrapper property representing the field MasterCertificatePreviewFilter.CertificateImpactId
		///</summary>
		public EvraTo.DataServices.Shared.Enumerations.Vessel.CertificateImpact CertificateImpactId
		{
			get
			{
				// Uses the same zero-value fallback as CertificateType: a missing entity reads as
				// default(CertificateImpact).
				return this.Entity != null ? this.Entity.CertificateImpactId : default(EvraTo.DataServices.Shared.Enumerations.Vessel.CertificateImpact);
			}
			set
			{
				if (this.Entity != null)
				{
					if(!object.Equals(this.Entity.CertificateImpactId, value))
					{
						this.Entity.CertificateImpactId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => CertificateImpactId);
				}
			}
		}

		public MasterCertificatePreviewFilterViewModel(MasterCertificatePreviewFilter entity, INavigationContext context) : this(entity, context, true) { }
		public MasterCertificatePreviewFilterViewModel(MasterCertificatePreviewFilter entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }

		public MasterCertificatePreviewFilterViewModel(INavigationContext context) : this(context, true) { }
		/// <summary>
		/// Builds a new filter entity so the wrapper is usable at once. The entity-taking overloads
		/// pass false as the third base argument instead of true; isStartMarkingDirty defaults to
		/// true through the one-argument form above.
		/// </summary>
		public MasterCertificatePreviewFilterViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MasterCertificatePreviewFilter(), context, true, isStartMarkingDirty, true) { }
		public MasterCertificatePreviewFilterViewModel() : base() { }
		
	}
}
