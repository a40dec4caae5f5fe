/*
 * Wraps a CompanyAssociate for binding and exposes its identifiers, associate company id and name,
 * currency id and deleted flag as properties that write through to the entity. Every setter
 * follows one pattern: ignore the write when no entity is wrapped, mark the wrapper dirty only on
 * a real change, then raise notification. Currency is a read-only view of the same currency id.
 */
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight;
using System;
using System.Windows;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CompanyAssociateViewModel : BaseEntityWrapper<CompanyAssociate>
    {
        /// <summary>
        /// Forwards the entity and navigation context to the base constructor, together with the
        /// fixed flag values false, true and true.
        /// </summary>
        public CompanyAssociateViewModel(CompanyAssociate entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        public string AccId
        {
            // When no entity is wrapped, reads return null and writes are dropped without
            // notification.
            get => Entity != null ? Entity.AccId : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccId, value))
                    {
                        Entity.AccId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AccId);
                }
            }
        }

        public string AssociateCompanyId
        {
            get => Entity != null ? Entity.AssociateCompanyId : default;
            set
            {
                if (Entity != null)
                {
                    // object.Equals on strings compares their contents, so setting the same text
                    // again never marks the wrapper dirty.
                    if (!object.Equals(Entity.AssociateCompanyId, value))
                    {
                        Entity.AssociateCompanyId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AssociateCompanyId);
                }
            }
        }

        public string AssociateCompanyName
        {
            get => Entity != null ? Entity.AssociateCompanyName : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AssociateCompanyName, value))
                    {
                        Entity.AssociateCompanyName = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AssociateCompanyName);
                }
            }
        }

        public string CgaId
        {
            get => Entity != null ? Entity.CgaId : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CgaId, value))
                    {
                        Entity.CgaId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CgaId);
                }
            }
        }

        public string CmpId
        {
            get => Entity != null ? Entity.CmpId : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CmpId, value))
                    {
                        Entity.CmpId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CmpId);
                }
            }
        }

        public string CurId
        {
            get => Entity != null ? Entity.CurId : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurId, value))
                    {
                        Entity.CurId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CurId);
                }
            }
        }

        /// <summary>
        /// IsDeleted is an ordinary entity field here. Setting it to true marks the wrapper dirty
        /// and notifies, but nothing in this class removes the entity.
        /// </summary>
        public bool IsDeleted
        {
            get => Entity != null ? Entity.IsDeleted : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        /// <summary>
        /// Currency reads the same CurId as the CurId property. Because the CurId setter announces
        /// only CurId, a binding to Currency is not told when the currency id changes.
        /// </summary>
        public string Currency
        {
            get
            {
                return Entity != null ? Entity.CurId : default;
            }
        }
    }
}
