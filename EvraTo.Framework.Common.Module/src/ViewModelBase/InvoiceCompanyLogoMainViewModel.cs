/*
 * Wraps an InvoiceCompanyLogoMain entity for binding, exposing IlgId and TlpId as properties that
 * read from Entity and write back to it. A write with no entity is ignored. A write of a different
 * value calls AddConditionalIsDirty, and every write made while an entity is present raises
 * PropertyChanged. Unlike the service item wrapper, this class registers no validation rules or
 * handlers, so its constructors only pass the entity and flags to the base.
 */
#region
using GalaSoft.MvvmLight;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared;

using EvraTo.Contracts.DtoClasses;

using EvraTo.Framework.Common.Services;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class InvoiceCompanyLogoMainViewModel : BaseEntityWrapper<InvoiceCompanyLogoMain>
    {
        
        public String IlgId
        {
            get
            {
                return Entity != null ? Entity.IlgId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IlgId, value))
                    {
                        Entity.IlgId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IlgId);
                } 
            }
        }
        
        public Byte TlpId
        {
            get
            {
                // With no entity TlpId reads as 0, since a Byte cannot be null.
                return Entity != null ? Entity.TlpId : (Byte)0;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the boxed bytes by value, so writing the same number
                    // leaves the dirty state alone but still raises PropertyChanged.
                    if (!object.Equals(Entity.TlpId, value))
                    {
                        Entity.TlpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TlpId);
                } 
            }
        }

        public InvoiceCompanyLogoMainViewModel(InvoiceCompanyLogoMain entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity with false as the third base argument, where the new-entity
        /// constructor below passes true.
        /// </summary>
        public InvoiceCompanyLogoMainViewModel(InvoiceCompanyLogoMain entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public InvoiceCompanyLogoMainViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new InvoiceCompanyLogoMain.
        /// </summary>
        public InvoiceCompanyLogoMainViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InvoiceCompanyLogoMain(), context, true, isStartMarkingDirty, true)
        {
        }

        // important for XAML designer
        public InvoiceCompanyLogoMainViewModel()
        {
        }
    }
}
