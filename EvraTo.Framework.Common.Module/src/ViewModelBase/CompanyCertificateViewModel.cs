namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.Contracts.DtoClasses.CompanyCertificateTypes;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.Framework.Common.ViewModel;
    using System;

    /// <summary>
    /// Wrapper around CompanyCertificate
    /// </summary>
   
    public class CompanyCertificateViewModel : BaseEntityWrapper<CompanyCertificate>
    {
        #region Entity Properties
		/// <summary>
		/// Gets or sets the CceId for the method specific context.
		/// </summary>
		public string CceId
		{
		    // A null Entity reads as null, and every setter in this class ignores the value until
		    // an Entity is attached.
		    get => (Entity != null) ? Entity.CceId : null;

		    set
		    {
		        if (Entity != null)
		        {
		            // Only a real change marks the record dirty, so setting the same value again
		            // leaves the dirty state unchanged.
		            if (!Equals(Entity.CceId, value))
		            {
		                Entity.CceId = value;
		                AddConditionalIsDirty();
		            }

		            // The change notice is raised even when the value is unchanged, so bound
		            // controls re-read the value after any assignment.
		            RaisePropertyChanged(() => CceId);
		        }
		    }
		}

		/// <summary>
		/// Gets or sets the CertificateName for the method specific context.
		/// </summary>
		public string CertificateName
		{
		    get => (Entity != null) ? Entity.CertificateName : null;

		    set
		    {
		        if (Entity != null)
		        {
		            if (!Equals(Entity.CertificateName, value))
		            {
		                Entity.CertificateName = value;
		                AddConditionalIsDirty();
		            }

		            RaisePropertyChanged(() => CertificateName);
		        }
		    }
		}

		/// <summary>
		/// Gets or sets the CloudDocument for the method specific context.
		/// </summary>
		public CloudDocument CloudDocument
		{
		    get => (Entity != null) ? Entity.CloudDocument : null;

		    set
		    {
		        if (Entity != null)
		        {
		            if (!Equals(Entity.CloudDocument, value))
		            {
		                Entity.CloudDocument = value;
		                AddConditionalIsDirty();
		            }

		            RaisePropertyChanged(() => CloudDocument);
		        }
		    }
		}

		/// <summary>
		/// Gets or sets the CmpId for the method specific context.
		/// </summary>
		public string CmpId
		{
		    get => (Entity != null) ? Entity.CmpId : null;

		    set
		    {
		        if (Entity != null)
		        {
		            if (!Equals(Entity.CmpId, value))
		            {
		                Entity.CmpId = value;
		                AddConditionalIsDirty();
		            }

		            RaisePropertyChanged(() => CmpId);
		        }
		    }
		}

		/// <summary>
		/// Gets or sets the DctId for the method specific context.
		/// </summary>
		public string DctId
		{
		    get => (Entity != null) ? Entity.DctId : null;

		    set
		    {
		        if (Entity != null)
		        {
		            if (!Equals(Entity.DctId, value))
		            {
		                Entity.DctId = value;
		                AddConditionalIsDirty();
		            }

		            RaisePropertyChanged(() => DctId);
		        }
		    }
		}

		/// <summary>
		/// Gets or sets the DocCategoryName for the method specific context.
		/// </summary>
		public string DocCategoryName
		{
		    get => (Entity != null) ? Entity.DocCategoryName : null;

		    set
		    {
		        if (Entity != null)
		        {
		            if (!Equals(Entity.DocCategoryName, value))
		            {
		                Entity.DocCategoryName = value;
		                AddConditionalIsDirty();
		            }

		            RaisePropertyChanged(() => DocCategoryName);
		        }
		    }
		}

		/// <summary>
		/// Gets or sets the EttId for the method specific context.
		/// </summary>
		public string EttId
		{
		    get => (Entity != null) ? Entity.EttId : null;

		    set
		    {
		        if (Entity != null)
		        {
		            if (!Equals(Entity.EttId, value))
		            {
		                Entity.EttId = value;
		                AddConditionalIsDirty();
		            }

		            RaisePropertyChanged(() => EttId);
		        }
		    }
		}

		/// <summary>
		/// Gets or sets the ExpiryDate for the method specific context.
		/// </summary>
		public DateTime? ExpiryDate
		{
		    get => (Entity != null) ? Entity.ExpiryDate : (default(DateTime?));

		    set
		    {
		        if (Entity != null)
		        {
		            // The value is normalised before the comparison, so a new value that differs
		            // only in time of day neither changes the Entity nor marks it dirty.
		            OnExpiryDateChanging(ref value);

		            if (!Equals(Entity.ExpiryDate, value))
		            {
		                Entity.ExpiryDate = value;
		                AddConditionalIsDirty();
		            }

		            RaisePropertyChanged(() => ExpiryDate);
		        }
		    }
		}

		/// <summary>
		/// Gets or sets the IsDeleted for the method specific context.
		/// </summary>
		public bool IsDeleted
		{
		    get => (Entity != null) ? Entity.IsDeleted : false;

		    set
		    {
		        if (Entity != null)
		        {
		            if (!Equals(Entity.IsDeleted, value))
		            {
		                Entity.IsDeleted = value;
		                AddConditionalIsDirty();
		            }

		            RaisePropertyChanged(() => IsDeleted);
		        }
		    }
		}

		/// <summary>
		/// Gets or sets the UploadedOn for the method specific context.
		/// </summary>
		public DateTime UploadedOn
		{
		    get => (Entity != null) ? Entity.UploadedOn : (default(DateTime));

		    set
		    {
		        if (Entity != null)
		        {
		            if (!Equals(Entity.UploadedOn, value))
		            {
		                Entity.UploadedOn = value;
		                AddConditionalIsDirty();
		            }

		            RaisePropertyChanged(() => UploadedOn);
		        }
		    }
		}
        #endregion

     

        #region Validation

    

        #endregion

        #region Protected Events and Methods

  

        /// <summary>
        /// Reduces an expiry date to its calendar day with DateTimeKind.Unspecified, so a value
        /// picked at 14:30 local time is stored as midnight of the same day with no time-zone kind.
        /// A null value passes through unchanged.
        /// </summary>
        private void OnExpiryDateChanging(ref DateTime? value)
        {
            if (value.HasValue)
            {
                // Date.Ticks drops the time part, and the new DateTime resets the Kind, so a Local
                // or Utc input is not shifted when it is later converted.
                value = new DateTime(value.Value.Date.Ticks, DateTimeKind.Unspecified);
            }
        }

        #endregion
    }
}
