/*
 * Binding wrapper over a CompanyCertificateDocumentDetail entity. It has constructors for an
 * existing entity, for a freshly created entity, and a parameterless one. The existing/new choice
 * is passed to the base as its third argument, and isStartMarkingDirty defaults to true. Property
 * setters write through to the entity only when one is wrapped and the value has changed, calling
 * AddConditionalIsDirty, and raise change notification whenever an entity is present. ExpiryDate
 * is the only property whose incoming value is altered first: OnExpiryDateChanging reduces it to a
 * date with unspecified Kind before comparison and storage.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	using System;
	using System.Linq.Expressions;

	using EvraTo.Contracts.Custom.Purchasing;
	using EvraTo.Framework.Common.ViewModel;
	
	public class CompanyCertificateDocumentDetailViewModel : BaseEntityWrapper<CompanyCertificateDocumentDetail>
	{
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CompanyCertificateDocumentDetailViewModel(CompanyCertificateDocumentDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CompanyCertificateDocumentDetailViewModel(CompanyCertificateDocumentDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public CompanyCertificateDocumentDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public CompanyCertificateDocumentDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new CompanyCertificateDocumentDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>[For WCF]Default constructor.</summary>
        public CompanyCertificateDocumentDetailViewModel()
        {
        }

		public string CceId
		{
			get { return (Entity != null) ? Entity.CceId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.CceId, value))
					{
						Entity.CceId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CceId);
				}
			}
		}
		public string CertificateName
		{
			get { return (Entity != null) ? Entity.CertificateName : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.CertificateName, value))
					{
						Entity.CertificateName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CertificateName);
				}
			}
		}
		public string CmpId
		{
			get { return (Entity != null) ? Entity.CmpId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.CmpId, value))
					{
						Entity.CmpId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CmpId);
				}
			}
		}
		public string DctId
		{
			get { return (Entity != null) ? Entity.DctId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.DctId, value))
					{
						Entity.DctId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => DctId);
				}
			}
		}

		public string DocCategoryName
		{
			get { return (Entity != null) ? Entity.DocCategoryName : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.DocCategoryName, value))
					{
						Entity.DocCategoryName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => DocCategoryName);
				}
			}
		}
		public string EttId
		{
			get { return (Entity != null) ? Entity.EttId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.EttId, value))
					{
						Entity.EttId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EttId);
				}
			}
		}
		public DateTime? ExpiryDate
		{
			get { return (Entity != null) ? Entity.ExpiryDate : null; }
			set
			{
				if (Entity != null)
				{
					// Normalization runs before the equality check so the comparison sees the
					// stored form. A new value with the same date as the stored one but a
					// different time of day therefore counts as unchanged and is not written.
					OnExpiryDateChanging(ref value);
					// DateTime equality ignores Kind. A stored expiry that already holds this date
					// at midnight with Kind Utc is left as it is and keeps its Utc kind.
					if (!Object.Equals(Entity.ExpiryDate, value))
					{
						Entity.ExpiryDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ExpiryDate);
				}
			}
		}

		public bool IsDeleted
		{
			// Non-nullable here, so without an entity this reads false, indistinguishable from an
			// entity not marked deleted.
			get { return (Entity != null) ? Entity.IsDeleted : false; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.IsDeleted, value))
					{
						Entity.IsDeleted = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsDeleted);
				}
			}
		}

		/// <summary>
		/// Unlike ExpiryDate, UploadedOn is stored with its time of day and Kind exactly as
		/// assigned.
		/// </summary>
		public DateTime? UploadedOn
		{
			get { return (Entity != null) ? Entity.UploadedOn : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.UploadedOn, value))
					{
						Entity.UploadedOn = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UploadedOn);
				}
			}
		}
		public string ThbId
		{
			get { return (Entity != null) ? Entity.ThbId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.ThbId, value))
					{
						Entity.ThbId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ThbId);
				}
			}
		}

		public EvraTo.DataServices.Shared.Enumerations.Document.CloudUploadStatus? CloudDocumentStatus
		{
			get { return (Entity != null) ? Entity.CloudDocumentStatus : null; }
			set
			{
				if (Entity != null)
				{
					// The nullable enum compares by underlying value; null differs from every
					// member, so clearing the status counts as a change.
					if (!Object.Equals(Entity.CloudDocumentStatus, value))
					{
						Entity.CloudDocumentStatus = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CloudDocumentStatus);
				}
			}
		}
		
		/// <summary>
		/// Takes the value by reference so the setter's own parameter is rewritten in place before
		/// the setter compares and stores it.
		/// </summary>
		private void OnExpiryDateChanging(ref System.Nullable<System.DateTime> value)
		{
			// Null passes through unchanged. Otherwise Date drops the time of day, and the
			// DateTime rebuilt from those ticks carries Kind Unspecified. For example, a Utc value
			// at 15:30 becomes midnight of the same calendar date with no kind. No time zone
			// conversion is applied, so the calendar date is taken from the value's own clock.
			if (value != null)
				value = (new System.DateTime(value.Value.Date.Ticks, DateTimeKind.Unspecified));
		}
	}
}
