/*
 * Wraps an InvoiceDocumentEntity in bindable properties for its columns, its stored file bytes and
 * two related entities, forwarding every read and write to the base class's Entity. No constructor
 * is declared, so only the compiler-supplied parameterless one exists; it calls the base
 * parameterless constructor and assigns no entity. Each getter falls back to the type default when
 * Entity is null, and each setter then does nothing. With an entity present, a setter writes only
 * a changed value, calls AddConditionalIsDirty for it, and raises PropertyChanged on every
 * assignment.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.ShipSure.DAL.FactoryClasses;
using Telerik.Windows.Data;
using System.Windows;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Class to wrap InvoiceDocumentEntity and provide bindable properties
    /// </summary>
    public class InvoiceDocumentEntityViewModel : BaseEntityWrapper<InvoiceDocumentEntity>
        
    {
		#region "Properties"

		/// <summary>
        /// Wrapped CloudStatus property (Nullable`1)
        /// </summary>
        public global::System.Nullable<int> CloudStatus
        {
            get { return (this.Entity != null) ? this.Entity.CloudStatus : default(global::System.Nullable<int>); } 
            set 
            {
                if (this.Entity != null)
                {
                    // A null Nullable<int> boxes to a null reference, so going from null to 0 is a
                    // change and is written, while null to null is not.
                    if(!object.Equals(this.Entity.CloudStatus, value))
                    {
                        this.Entity.CloudStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> CloudStatus);
                }
            }
        }
        
        /// <summary>
        /// Wrapped CoyId property (String)
        /// </summary>
        public string CoyId
        {
            get { return (this.Entity != null) ? this.Entity.CoyId : default(string); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> CoyId);
                }
            }
        }
        
        /// <summary>
        /// Wrapped CreatedOn property (DateTime)
        /// </summary>
        public System.DateTime CreatedOn
        {
            // Non-nullable, so with no entity this reads as DateTime.MinValue, not null.
            get { return (this.Entity != null) ? this.Entity.CreatedOn : default(System.DateTime); } 
            set 
            {
                if (this.Entity != null)
                {
                    // DateTime equality ignores Kind, so a value with the same ticks but a
                    // different Kind is treated as unchanged and the stored Kind is kept.
                    if(!object.Equals(this.Entity.CreatedOn, value))
                    {
                        this.Entity.CreatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> CreatedOn);
                }
            }
        }
        
        /// <summary>
        /// Wrapped ExtOrderNo property (String)
        /// </summary>
        public string ExtOrderNo
        {
            get { return (this.Entity != null) ? this.Entity.ExtOrderNo : default(string); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.ExtOrderNo, value))
                    {
                        this.Entity.ExtOrderNo = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> ExtOrderNo);
                }
            }
        }
        
        /// <summary>
        /// Wrapped FileSize property (Int64)
        /// </summary>
        public long FileSize
        {
            // This wrapper does not update FileSize when InvoiceFile is replaced; the two are
            // written only by their own setters.
            get { return (this.Entity != null) ? this.Entity.FileSize : default(long); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.FileSize, value))
                    {
                        this.Entity.FileSize = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> FileSize);
                }
            }
        }
        
        /// <summary>
        /// Wrapped FileType property (String)
        /// </summary>
        public string FileType
        {
            get { return (this.Entity != null) ? this.Entity.FileType : default(string); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.FileType, value))
                    {
                        this.Entity.FileType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> FileType);
                }
            }
        }
        
        /// <summary>
        /// Wrapped IncId property (String)
        /// </summary>
        public string IncId
        {
            get { return (this.Entity != null) ? this.Entity.IncId : default(string); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.IncId, value))
                    {
                        this.Entity.IncId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> IncId);
                }
            }
        }
        
        /// <summary>
        /// Wrapped IndId property (String)
        /// </summary>
        public string IndId
        {
            get { return (this.Entity != null) ? this.Entity.IndId : default(string); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.IndId, value))
                    {
                        this.Entity.IndId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> IndId);
                }
            }
        }
        
        /// <summary>
        /// Wrapped InvoiceFile property (Byte{})
        /// </summary>
        public byte[] InvoiceFile
        {
            // Returns the entity's own array, so editing its bytes in place changes the entity
            // without a setter call, dirty marking or notification.
            get { return (this.Entity != null) ? this.Entity.InvoiceFile : default(byte[]); } 
            set 
            {
                if (this.Entity != null)
                {
                    // Arrays compare by reference under object.Equals, so a new array with
                    // identical bytes counts as a change and marks the row dirty, while the same
                    // instance after in-place edits does not.
                    if(!object.Equals(this.Entity.InvoiceFile, value))
                    {
                        this.Entity.InvoiceFile = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> InvoiceFile);
                }
            }
        }
        
        /// <summary>
        /// Wrapped InvoiceNumber property (String)
        /// </summary>
        public string InvoiceNumber
        {
            get { return (this.Entity != null) ? this.Entity.InvoiceNumber : default(string); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.InvoiceNumber, value))
                    {
                        this.Entity.InvoiceNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> InvoiceNumber);
                }
            }
        }
        
        /// <summary>
        /// Wrapped OrdOrderno property (String)
        /// </summary>
        public string OrdOrderno
        {
            get { return (this.Entity != null) ? this.Entity.OrdOrderno : default(string); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.OrdOrderno, value))
                    {
                        this.Entity.OrdOrderno = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> OrdOrderno);
                }
            }
        }
        
        /// <summary>
        /// Wrapped Rowguid property (Guid)
        /// </summary>
        public System.Guid Rowguid
        {
            get { return (this.Entity != null) ? this.Entity.Rowguid : default(System.Guid); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.Rowguid, value))
                    {
                        this.Entity.Rowguid = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> Rowguid);
                }
            }
        }
        
        /// <summary>
        /// Wrapped UpdatedBy property (String)
        /// </summary>
        public string UpdatedBy
        {
            get { return (this.Entity != null) ? this.Entity.UpdatedBy : default(string); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.UpdatedBy, value))
                    {
                        // Setting the user string leaves UserDetailUpdatedBy as it was, and no
                        // notification is raised for that related entity.
                        this.Entity.UpdatedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> UpdatedBy);
                }
            }
        }
        
        /// <summary>
        /// Wrapped UpdatedOn property (Nullable`1)
        /// </summary>
        public global::System.Nullable<System.DateTime> UpdatedOn
        {
            get { return (this.Entity != null) ? this.Entity.UpdatedOn : default(global::System.Nullable<System.DateTime>); } 
            set 
            {
                if (this.Entity != null)
                {
                    // A null Nullable<DateTime> boxes to null, so clearing an empty date is no
                    // change, while setting any date over null is one.
                    if(!object.Equals(this.Entity.UpdatedOn, value))
                    {
                        this.Entity.UpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> UpdatedOn);
                }
            }
        }
        
        /// <summary>
        /// Wrapped UserDetailUpdatedBy property (UserDetailEntity)
        /// </summary>
        public EvraTo.DataServices.ShipSure.DAL.EntityClasses.UserDetailEntity UserDetailUpdatedBy
        {
            get { return (this.Entity != null) ? this.Entity.UserDetailUpdatedBy : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.UserDetailEntity); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.UserDetailUpdatedBy, value))
                    {
                        this.Entity.UserDetailUpdatedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> UserDetailUpdatedBy);
                }
            }
        }
        
        /// <summary>
        /// Wrapped InvoiceSupportingDocuments property (InvoiceSupportingDocumentEntity)
        /// </summary>
        public EvraTo.DataServices.ShipSure.DAL.EntityClasses.InvoiceSupportingDocumentEntity InvoiceSupportingDocuments
        {
            // Despite the plural name, the property is typed as one
            // InvoiceSupportingDocumentEntity, so a binding gets a single object or null.
            get { return (this.Entity != null) ? this.Entity.InvoiceSupportingDocuments : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.InvoiceSupportingDocumentEntity); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.InvoiceSupportingDocuments, value))
                    {
                        this.Entity.InvoiceSupportingDocuments = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> InvoiceSupportingDocuments);
                }
            }
        }

		#endregion

        
        
        /// <summary>
        /// Wrapper around Entity.ByPassAutoAuditing (default value: false)
        /// </summary>
        public bool ByPassAutoAuditing
        {
            get { return (this.Entity != null) ? this.Entity.ByPassAutoAuditing : default(bool); } 
            set 
            {
				if (this.Entity != null)
				{
					if(!object.Equals(this.Entity.ByPassAutoAuditing, value))
					{
					    this.Entity.ByPassAutoAuditing = value;
						// Changing only this flag still calls AddConditionalIsDirty, the same as
						// an edit to the document's data.
						this.AddConditionalIsDirty();
					}
					// Fires even when the flag was already set to the assigned value, as long as
					// an entity is wrapped.
					this.RaisePropertyChanged(()=> ByPassAutoAuditing);
				}
            }
        }
    }
}
