/*
 * Wraps a MasterCertificatePreview entity, exposing its certificate id, name, reference, type,
 * parent id, number, impact and two flags as bindable properties. Each property reads the entity
 * field directly. Each setter writes the field back, calls AddConditionalIsDirty only on a real
 * change, and raises a change notification after any assignment made while an entity is present.
 * Type and impact are held here as strings, unlike the enum-typed fields of the filter wrapper, so
 * values pass through without conversion. A null entity makes the string getters return null, the
 * flag getters return false, and every setter a no-op.
 */
using System;
using System.Runtime.CompilerServices;
using Telerik.Windows.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class MasterCertificatePreviewViewModel : BaseEntityWrapper<EvraTo.DataServices.Shared.Contracts.Vessel.MasterCertificatePreview>
	{
		
		///<summary>
		///The wrapper property representing the field MasterCertificatePreview.CertificateId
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
					// Strings compare by value and case-sensitively: "A1" over "a1" marks the
					// wrapper dirty, while "A1" over "A1" only raises the notification.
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
		///The wrapper property representing the field MasterCertificatePreview.CertificateName
		///</summary>
		public System.String CertificateName
		{
			get
			{
				return this.Entity != null ? this.Entity.CertificateName : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if(!object.Equals(this.Entity.CertificateName, value))
					{
						this.Entity.CertificateName = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => CertificateName);
				}
			}
		}
		
		///<summary>
		///The wrapper property representing the field MasterCertificatePreview.Reference
		///</summary>
		public System.String Reference
		{
			get
			{
				return this.Entity != null ? this.Entity.Reference : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if(!object.Equals(this.Entity.Reference, value))
					{
						this.Entity.Reference = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => Reference);
				}
			}
		}
		
		///<summary>
		///The wrapper property representing the field MasterCertificatePreview.CertificateType
		///</summary>
		public System.String CertificateType
		{
			get
			{
				// Returns the raw string; nothing here checks it against any list of certificate
				// types.
				return this.Entity != null ? this.Entity.CertificateType : null;
			}
			set
			{
				if (this.Entity != null)
				{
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
		///The wrapper property representing the field MasterCertificatePreview.ParentCertificateId
		///</summary>
		public System.String ParentCertificateId
		{
			get
			{
				// The value is stored as given; nothing here checks that it names another
				// certificate or differs from CertificateId.
				return this.Entity != null ? this.Entity.ParentCertificateId : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if(!object.Equals(this.Entity.ParentCertificateId, value))
					{
						this.Entity.ParentCertificateId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => ParentCertificateId);
				}
			}
		}
		
		///<summary>
		///The wrapper property representing the field MasterCertificatePreview.CertificateNumber
		///</summary>
		public System.String CertificateNumber
		{
			get
			{
				return this.Entity != null ? this.Entity.CertificateNumber : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if(!object.Equals(this.Entity.CertificateNumber, value))
					{
						this.Entity.CertificateNumber = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => CertificateNumber);
				}
			}
		}
		
		///<summary>
		///The wrapper property representing the field MasterCertificatePreview.IsRestrictionsAvailable
		///</summary>
		public System.Boolean IsRestrictionsAvailable
		{
			get
			{
				// With no entity the flag reads as false, the same as an entity whose flag is
				// false, so a false value here does not show that an entity is attached.
				return this.Entity != null ? this.Entity.IsRestrictionsAvailable : default(System.Boolean);
			}
			set
			{
				if (this.Entity != null)
				{
					// Both booleans are boxed for object.Equals, which compares them by value, so
					// assigning the current value skips AddConditionalIsDirty but still notifies.
					if(!object.Equals(this.Entity.IsRestrictionsAvailable, value))
					{
						this.Entity.IsRestrictionsAvailable = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => IsRestrictionsAvailable);
				}
			}
		}
		
		///<summary>
		///The wrapper property representing the field MasterCertificatePreview.CertificateImpact
		///</summary>
		public System.String CertificateImpact
		{
			get
			{
				return this.Entity != null ? this.Entity.CertificateImpact : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if(!object.Equals(this.Entity.CertificateImpact, value))
					{
						this.Entity.CertificateImpact = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => CertificateImpact);
				}
			}
		}
		
		///<summary>
		///The wrapper property representing the field MasterCertificatePreview.RequireShipVisit
		///</summary>
		public System.Boolean RequireShipVisit
		{
			get
			{
				// Falls back to false on a missing entity, like IsRestrictionsAvailable.
				return this.Entity != null ? this.Entity.RequireShipVisit : default(System.Boolean);
			}
			set
			{
				if (this.Entity != null)
				{
					if(!object.Equals(this.Entity.RequireShipVisit, value))
					{
						this.Entity.RequireShipVisit = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => RequireShipVisit);
				}
			}
		}

		public MasterCertificatePreviewViewModel(MasterCertificatePreview entity, INavigationContext context) : this(entity, context, true) { }
		public MasterCertificatePreviewViewModel(MasterCertificatePreview entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }

		public MasterCertificatePreviewViewModel(INavigationContext context) : this(context, true) { }
		/// <summary>
		/// Starts from a new MasterCertificatePreview and passes true as the third base argument,
		/// where the entity-taking overload passes false. Both overloads forward
		/// isStartMarkingDirty, and the shorter forms chain to them with true.
		/// </summary>
		public MasterCertificatePreviewViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MasterCertificatePreview(), context, true, isStartMarkingDirty, true) { }
		/// <summary>
		/// Leaves the entity to the base class's parameterless constructor; the getters and setters
		/// tolerate a null Entity.
		/// </summary>
		public MasterCertificatePreviewViewModel() : base() { }
		
	}
}
