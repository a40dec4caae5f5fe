/*
 * Wraps an InvoiceTemplateStringMain DTO that carries header, footer and tax-number text, and
 * exposes each field to binding. Getters return null while no entity is wrapped. Setters write to
 * the entity, mark the wrapper dirty only when the string differs by ordinal comparison, and raise
 * a change notification whenever an entity is present. Constructors either wrap a supplied DTO or
 * build a new one, and start with dirty marking on unless the caller passes false.
 */
using System;
using System.ComponentModel.DataAnnotations;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class InvoiceTemplateStringMainViewModel : BaseEntityWrapper<EvraTo.Contracts.DtoClasses.InvoiceTemplateStringMain>
    {
        #region Properties declaration
        /// <summary>
        /// The FooterText property. 
        /// </summary>
        /// <value>Normal column of type : System.String. Maximum length: 500</value>
        public string FooterText { 
            // The 500-character limit in the doc comment is not enforced here; text of any length
            // is written to the entity.
            get { return (this.Entity == null ? null : this.Entity.FooterText); } 
            set {
                if (this.Entity != null)
                {
                    // String comparison is ordinal and case-sensitive, so retyping a value in a
                    // different case marks the wrapper dirty.
                    if (!object.Equals(this.Entity.FooterText, value))
                    {
                        this.Entity.FooterText = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.FooterText);
                }
            }
        }
        /// <summary>
        /// The HeaderText property. 
        /// </summary>
        /// <value>Normal column of type : System.String. Maximum length: 2000</value>
        public string HeaderText { 
            get { return (this.Entity == null ? null : this.Entity.HeaderText); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HeaderText, value))
                    {
                        this.Entity.HeaderText = value;
                        this.AddConditionalIsDirty();
                    }
                    // Notifying after the write lets a handler that re-reads HeaderText see the
                    // new text.
                    RaisePropertyChanged(()=>this.HeaderText);
                }
            }
        }
        /// <summary>
        /// The TrnNumber property. 
        /// </summary>
        /// <value>Normal column of type : System.String. Maximum length: 255</value>
        public string TrnNumber { 
            get { return (this.Entity == null ? null : this.Entity.TrnNumber); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TrnNumber, value))
                    {
                        this.Entity.TrnNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.TrnNumber);
                }
            }
        }
        /// <summary>
        /// The VatNumber property. 
        /// </summary>
        /// <value>Normal column of type : System.String. Maximum length: 255</value>
        public string VatNumber { 
            get { return (this.Entity == null ? null : this.Entity.VatNumber); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VatNumber, value))
                    {
                        this.Entity.VatNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.VatNumber);
                }
            }
        }
        #endregion

        /// <summary>
        /// Wraps a supplied DTO with dirty marking on by forwarding true to the three-argument
        /// constructor.
        /// </summary>
        public InvoiceTemplateStringMainViewModel(EvraTo.Contracts.DtoClasses.InvoiceTemplateStringMain entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Hands the base false as its third argument for an existing DTO, while the constructor
        /// that creates a new InvoiceTemplateStringMain passes true in that position.
        /// isStartMarkingDirty is forwarded unchanged as the fourth argument.
        /// </summary>
        public InvoiceTemplateStringMainViewModel(EvraTo.Contracts.DtoClasses.InvoiceTemplateStringMain entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Builds the wrapper around a brand-new InvoiceTemplateStringMain with dirty marking on by
        /// forwarding true to the two-argument constructor.
        /// </summary>
        public InvoiceTemplateStringMainViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new InvoiceTemplateStringMain.
        /// </summary>
        public InvoiceTemplateStringMainViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Contracts.DtoClasses.InvoiceTemplateStringMain(), context, true, isStartMarkingDirty, true)
        {
        }

        // important for XAML designer
        public InvoiceTemplateStringMainViewModel()
        {
        }
    }
}
