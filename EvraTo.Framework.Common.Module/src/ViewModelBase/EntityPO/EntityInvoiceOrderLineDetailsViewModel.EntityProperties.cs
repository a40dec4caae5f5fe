/*
 * Wraps an invoice order line entity for data binding and exposes each entity field as a property
 * that reads from and writes to the wrapped entity. Every entity-backed setter follows one
 * pattern. With no entity it does nothing; otherwise it copies a changed value into the entity,
 * calls AddConditionalIsDirty, and raises a change notification even when the value was equal. The
 * constructors that take a navigation context call OnInitialised, which passes this instance to
 * ShowAuxDetails; the parameterless constructor skips that call. AuxiliaryList and AuxReadCount
 * live on the view model itself, and Cleanup releases the list and the aux detail command before
 * the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntityPO
{
    public partial class EntityInvoiceOrderLineDetailsViewModel : BaseEntityWrapper<Contracts.Custom.EntityPurchasing.EntityInvoiceOrderLineDetails>
    {
        #region PROPERTIES
        public int LineNo
        {
            // With no entity the getter falls back to 0, so a binding shows 0 instead of failing;
            // the string properties below fall back to null, IncorrectItem to a zero byte and
            // IsReceivedInEntity to false.
            get { return Entity != null ? Entity.LineNo : 0; }
            set
            {
                if (Entity != null)
                {
                    // Equals(object, object) compares the boxed values, so setting 5 over 5 leaves
                    // the entity untouched and skips AddConditionalIsDirty.
                    if (!Equals(Entity.LineNo, value))
                    {
                        Entity.LineNo = value;
                        AddConditionalIsDirty();
                    }


                    // Raised on every set that has an entity, changed or not, so bound controls
                    // refresh even after an equal assignment; a set without an entity raises
                    // nothing.
                    RaisePropertyChanged(() => LineNo);
                }
            }
        }
        public string PartName
        {
            get { return Entity != null ? Entity.PartName : null; }
            set
            {
                if (Entity != null)
                {
                    // For strings the check compares content, so an equal string in a different
                    // instance counts as unchanged; null and empty are different values here, so
                    // replacing null with an empty string counts as a change.
                    if (!Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        AddConditionalIsDirty();
                    }


                    RaisePropertyChanged(() => PartName);
                }
            }
        }
        public string MakersReference
        {
            get { return Entity != null ? Entity.MakersReference : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakersReference, value))
                    {
                        Entity.MakersReference = value;
                        AddConditionalIsDirty();
                    }


                    RaisePropertyChanged(() => MakersReference);
                }
            }
        }
        public int QuantityOrdered
        {
            get { return Entity != null ? Entity.QuantityOrdered : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.QuantityOrdered, value))
                    {
                        Entity.QuantityOrdered = value;
                        AddConditionalIsDirty();
                    }


                    RaisePropertyChanged(() => QuantityOrdered);
                }
            }
        }
        public int QuantityReceived
        {
            get { return Entity != null ? Entity.QuantityReceived : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.QuantityReceived, value))
                    {
                        Entity.QuantityReceived = value;
                        AddConditionalIsDirty();
                    }


                    RaisePropertyChanged(() => QuantityReceived);
                }
            }
        }
        public int Units
        {
            get { return Entity != null ? Entity.Units : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Units, value))
                    {
                        Entity.Units = value;
                        AddConditionalIsDirty();
                    }


                    RaisePropertyChanged(() => Units);
                }
            }
        }
        public byte IncorrectItem
        {
            // The explicit cast keeps both branches of the conditional typed as byte.
            get { return Entity != null ? Entity.IncorrectItem : (byte)0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IncorrectItem, value))
                    {
                        Entity.IncorrectItem = value;
                        AddConditionalIsDirty();
                    }


                    RaisePropertyChanged(() => IncorrectItem);
                }
            }
        }
        public bool IsReceivedInEntity
        {
            get { return Entity != null ? Entity.IsReceivedInEntity : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsReceivedInEntity, value))
                    {
                        Entity.IsReceivedInEntity = value;
                        AddConditionalIsDirty();
                    }


                    RaisePropertyChanged(() => IsReceivedInEntity);
                }
            }
        }
        public int DamagedQuantity
        {
            get { return Entity != null ? Entity.DamagedQuantity : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DamagedQuantity, value))
                    {
                        Entity.DamagedQuantity = value;
                        AddConditionalIsDirty();
                    }


                    RaisePropertyChanged(() => DamagedQuantity);
                }
            }
        }
        public string RemarkForDamagedQuantity
        {
            get { return Entity != null ? Entity.RemarkForDamagedQuantity : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RemarkForDamagedQuantity, value))
                    {
                        Entity.RemarkForDamagedQuantity = value;
                        AddConditionalIsDirty();
                    }


                    RaisePropertyChanged(() => RemarkForDamagedQuantity);
                }
            }
        }
        public string EolId
        {
            get { return Entity != null ? Entity.EolId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EolId, value))
                    {
                        Entity.EolId = value;
                        AddConditionalIsDirty();
                    }


                    RaisePropertyChanged(() => EolId);
                }
            }
        }
        public string AccId
        {
            get { return Entity != null ? Entity.AccId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccId, value))
                    {
                        Entity.AccId = value;
                        AddConditionalIsDirty();
                    }


                    RaisePropertyChanged(() => AccId);
                }
            }
        }
        #endregion

        #region CTORS

        /// <summary>
        /// Chains to the three-argument constructor with isStartMarkingDirty set to true.
        /// </summary>
        public EntityInvoiceOrderLineDetailsViewModel(Contracts.Custom.EntityPurchasing.EntityInvoiceOrderLineDetails entity,
           Services.INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity; the third base argument is false here, while the constructor
        /// that creates a new entity passes true.
        /// </summary>
        public EntityInvoiceOrderLineDetailsViewModel(Contracts.Custom.EntityPurchasing.EntityInvoiceOrderLineDetails entity, Services.INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        #endregion

        public EntityInvoiceOrderLineDetailsViewModel(Services.INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Creates a fresh empty entity to wrap, so the entity-backed properties start from that
        /// entity's own field values and not from the no-entity fallbacks.
        /// </summary>
        public EntityInvoiceOrderLineDetailsViewModel(Services.INavigationContext context, bool isStartMarkingDirty) : base(new Contracts.Custom.EntityPurchasing.EntityInvoiceOrderLineDetails(), context, true, isStartMarkingDirty)
        {
            OnInitialised();

        }

        /// <summary>
        /// Gives the base no entity and does not call OnInitialised, so every entity-backed
        /// property reads its fallback and ignores sets while Entity is null.
        /// </summary>
        public EntityInvoiceOrderLineDetailsViewModel()
        {
        }

        /// <summary>
        /// Runs at the end of the context-taking constructors, after the base constructor has
        /// already received the entity.
        /// </summary>
        private void OnInitialised()
        {
            ShowAuxDetails(this);
        }
        /// <summary>
        /// Held on the view model and not on the entity, so changing it never calls
        /// AddConditionalIsDirty; Set handles the change notification.
        /// </summary>
        public List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> AuxiliaryList
        {
            get => _auxiliaryList;
            set
            {
                Set(() => AuxiliaryList, ref _auxiliaryList, value);
            }
        }
        public int AuxReadCount
        {
            get => _auxReadCount; set
            {
                Set(() => AuxReadCount, ref _auxReadCount, value);
            }
        }


        /// <summary>
        /// Clears the aux list and command references first and then runs the base cleanup; after
        /// this, AuxiliaryList reads as null.
        /// </summary>
        public override void Cleanup()
        {
            _auxiliaryList = null;
            _showAuxDetailCommand = null;
            base.Cleanup();
        }

    }
}
