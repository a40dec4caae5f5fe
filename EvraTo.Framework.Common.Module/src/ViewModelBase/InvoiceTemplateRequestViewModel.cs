/*
 * Wraps an InvoiceTemplateRequest entity so its company id and two nested template DTOs can be
 * bound and edited. Each property reads through to Entity with a null fallback. On assignment it
 * writes to the entity, marks the wrapper dirty only on a real change, and then raises a change
 * notification.
 */
using System;
using System.ComponentModel.DataAnnotations;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// No constructor is declared, so only the compiler's parameterless one exists, and it calls
    /// the base parameterless constructor. While Entity is null, every getter here returns null and
    /// every setter is ignored.
    /// </summary>
    public class InvoiceTemplateRequestViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Accounts.InvoiceTemplateRequest>
    {
        #region Properties declaration
        /// <summary>
        /// The CoyId property. 
        /// </summary>
        /// <value>Normal column of type : System.String. Maximum length: 20</value>
        public string CoyId { 
            get { return (this.Entity == null ? null : this.Entity.CoyId); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.CoyId);
                }
            }
        }
        /// <summary>
        /// The InvoiceTemplateString property. 
        /// </summary>
        /// <value>Normal column of type : EvraTo.Contracts.DtoClasses.InvoiceTemplateStringMain</value>
        public EvraTo.Contracts.DtoClasses.InvoiceTemplateStringMain InvoiceTemplateString { 
            get { return (this.Entity == null ? null : this.Entity.InvoiceTemplateString); } 
            set {
                if (this.Entity != null)
                {
                    // For these DTO references, object.Equals uses the DTO's own Equals if it
                    // overrides one, and reference identity otherwise. Assigning a different
                    // instance with identical contents can therefore still count as a change and
                    // mark the wrapper dirty.
                    if (!object.Equals(this.Entity.InvoiceTemplateString, value))
                    {
                        this.Entity.InvoiceTemplateString = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.InvoiceTemplateString);
                }
            }
        }
        /// <summary>
        /// The InvoiceAccCompanyApinhOrigin property. 
        /// </summary>
        /// <value>Normal column of type : EvraTo.Contracts.DtoClasses.InvoiceAccCompanyApinhOriginMain</value>
        public EvraTo.Contracts.DtoClasses.InvoiceAccCompanyApinhOriginMain InvoiceAccCompanyApinhOrigin { 
            get { return (this.Entity == null ? null : this.Entity.InvoiceAccCompanyApinhOrigin); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoiceAccCompanyApinhOrigin, value))
                    {
                        this.Entity.InvoiceAccCompanyApinhOrigin = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.InvoiceAccCompanyApinhOrigin);
                }
            }
        }
        #endregion
    }
}
