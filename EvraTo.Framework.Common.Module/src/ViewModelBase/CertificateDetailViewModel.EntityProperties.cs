using System;
using System.Linq;
using EvraTo.DataServices.Shared;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// Certificate Detail ViewModel Wrapper.
	/// </summary>
	public partial class CertificateDetailViewModel : BaseEntityWrapper<CertificateDetail>
	{

		#region Fields
		#endregion

		#region Properties


		/// <summary>
		/// Built once in OnInitialised from CertificateName and Annotation. Later changes to either
		/// do not show here unless this is set again.
		/// </summary>
		public string CertificateAppenedName
		{
			get { return _certificateAppenedName; }
			// Set raises a notification only when the text actually changes.
			set { Set(() => CertificateAppenedName, ref _certificateAppenedName, value); }
		}

		/// <summary>
		/// Gets or sets the VesselId for the current entity.
		///</summary>
		public System.String VesselId
		{
			get { return (Entity != null) ? Entity.VesselId : null; }
			set
			{
				// Writes are dropped when there is no entity. Every property here marks changes
				// through AddConditionalIsDirty rather than AddIsDirty, and always raises its
				// notification, even for an unchanged value.
				if (Entity != null)
				{
					if (!object.Equals(Entity.VesselId, value))
					{
						Entity.VesselId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselId);
				}
			}
		}

		/// <summary>
		/// Gets or sets the VesselName for the current entity.
		///</summary>
		public System.String VesselName
		{
			get { return (Entity != null) ? Entity.VesselName : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.VesselName, value))
					{
						Entity.VesselName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselName);
				}
			}
		}

		/// <summary>
		/// Gets or sets the CertificateId for the current entity.
		///</summary>
		public System.String CertificateId
		{
			get { return (Entity != null) ? Entity.CertificateId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.CertificateId, value))
					{
						Entity.CertificateId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CertificateId);
				}
			}
		}

		/// <summary>
		/// Gets or sets the VesselCertificateId for the current entity.
		///</summary>
		public System.String VesselCertificateId
		{
			get { return (Entity != null) ? Entity.VesselCertificateId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.VesselCertificateId, value))
					{
						Entity.VesselCertificateId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselCertificateId);
				}
			}
		}

		/// <summary>
		/// Gets or sets the CertificateName for the current entity.
		///</summary>
		public System.String CertificateName
		{
			get { return (Entity != null) ? Entity.CertificateName : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.CertificateName, value))
					{
						Entity.CertificateName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CertificateName);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Annotation for the current entity.
		///</summary>
		public System.String Annotation
		{
			get { return (Entity != null) ? Entity.Annotation : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Annotation, value))
					{
						Entity.Annotation = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Annotation);
				}
			}
		}

		/// <summary>
		/// Gets or sets the CertificateCode for the current entity.
		///</summary>
		public System.String CertificateCode
		{
			get { return (Entity != null) ? Entity.CertificateCode : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.CertificateCode, value))
					{
						Entity.CertificateCode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CertificateCode);
				}
			}
		}

		/// <summary>
		/// Gets or sets the IssuedBy for the current entity.
		///</summary>
		public System.String IssuedBy
		{
			get { return (Entity != null) ? Entity.IssuedBy : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.IssuedBy, value))
					{
						Entity.IssuedBy = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IssuedBy);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Type for the current entity.
		///</summary>
		public System.String Type
		{
			get { return (Entity != null) ? Entity.Type : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Type, value))
					{
						Entity.Type = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Type);
				}
			}
		}

		/// <summary>
		/// Gets or sets the CertificateRemarks for the current entity.
		///</summary>
		public System.String CertificateRemarks
		{
			get { return (Entity != null) ? Entity.CertificateRemarks : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.CertificateRemarks, value))
					{
						Entity.CertificateRemarks = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CertificateRemarks);
				}
			}
		}

		/// <summary>
		/// Gets or sets the VesselCertificateLogId for the current entity.
		///</summary>
		public System.String VesselCertificateLogId
		{
			get { return (Entity != null) ? Entity.VesselCertificateLogId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.VesselCertificateLogId, value))
					{
						Entity.VesselCertificateLogId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselCertificateLogId);
				}
			}
		}

		/// <summary>
		/// Gets or sets the DcoumentCount for the current entity.
		///</summary>
		public System.Int32 DcoumentCount
		{
			// With no entity this reads 0, which cannot be told apart from a real count of zero.
			get { return (Entity != null) ? Entity.DcoumentCount : default(Int32); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.DcoumentCount, value))
					{
						Entity.DcoumentCount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => DcoumentCount);
				}
			}
		}
		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="CertificateDetailViewModel"/> class.
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <param name="context">The navigation context.</param>
		public CertificateDetailViewModel(CertificateDetail entity, INavigationContext context)
			: this(entity, context, true)
		{
		}

		/// <summary>
		/// isStartMarkingDirty is passed straight to the base. The shorter overloads pass true.
		/// </summary>
		public CertificateDetailViewModel(CertificateDetail entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
			// Runs after the base constructor has attached the entity, so CertificateName and
			// Annotation can be read.
			OnInitialised();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CertificateDetailViewModel"/> class.
		/// </summary>
		/// <param name="context">The navigation context.</param>
		public CertificateDetailViewModel(INavigationContext context)
			: this(context, true)
		{
		}

		public CertificateDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new CertificateDetail(), context, true, isStartMarkingDirty, true)
		{
			// The parameterless constructor below does not call OnInitialised, so its
			// CertificateAppenedName stays null.
			OnInitialised();
		}

		/// <summary>
		/// Prevents a default instance of the <see cref="CertificateDetailViewModel"/> class from being created.
		/// </summary>
		public CertificateDetailViewModel()
			: base()
		{

		}

		#endregion
		#region Methods


		#endregion
	}
}
