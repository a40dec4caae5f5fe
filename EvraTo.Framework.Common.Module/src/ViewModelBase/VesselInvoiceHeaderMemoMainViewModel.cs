/*
 * Wraps a VesselInvoiceHeaderMemoMain entity for binding, exposing its sender and recipient
 * objects and their ids, the memo note type, title, message, entry date and replied flag as
 * write-through properties. Each setter changes the entity, calls AddConditionalIsDirty only when
 * the value differs, then raises PropertyChanged; each getter returns null or the default when no
 * entity is attached. Four constructors funnel into two base calls: one wraps an existing entity
 * with a false third flag, the other a new empty entity with a true one. Both paths default
 * isStartMarkingDirty to true when it is omitted. Equality between view models rests on VhmId
 * alone.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region using
    using System;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.CommandWpf;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Contracts;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.DataServices.Shared;
    using GalaSoft.MvvmLight.Messaging;
    using EvraTo.Framework.Common.ViewModel;
    using VesselInvoiceHeaderMemoMainTypes = EvraTo.Contracts.DtoClasses.VesselInvoiceHeaderMemoMainTypes;
    #endregion
    public class VesselInvoiceHeaderMemoMainViewModel : BaseEntityWrapper<VesselInvoiceHeaderMemoMain>
    {
        

        #region properties

        
        /// <summary>
        /// FromUser is an object of a type nested in VesselInvoiceHeaderMemoMainTypes rather than
        /// an id; object.Equals defers to that type's Equals, so a distinct but equal-looking
        /// instance counts as a change unless that type overrides equality.
        /// </summary>
        public VesselInvoiceHeaderMemoMainTypes.FromUser FromUser
        {
            get
            {
                return Entity == null ? null : this.Entity.FromUser;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.FromUser, value))
                    {
                        this.Entity.FromUser = value;
                        this.AddConditionalIsDirty();
                    }
                    // The notification names FromUser only; nothing here raises a notification for
                    // VhmFromUserId, so views bound to the id refresh only when that property is
                    // set through its own setter.
                    this.RaisePropertyChanged(() => this.FromUser);
                }
            }
        }
			
				        public string InvId
				        {
				            get
				            {
				                return Entity == null ? null : this.Entity.InvId;
				            }
				            set
				            {
				                if (Entity != null)
				                {
				                    if (!object.Equals(this.Entity.InvId, value))
				                    {
				                        this.Entity.InvId = value;
				                        this.AddConditionalIsDirty();
				                    }
				                    this.RaisePropertyChanged(() => this.InvId);
				                }
				            }
				        }
			
        
        public VesselInvoiceHeaderMemoMainTypes.MemoNoteType MemoNoteType
        {
            get
            {
                // Like FromUser, this is a reference value: it reads as null with no entity and is
                // compared by whatever equality its type defines.
                return Entity == null ? null : this.Entity.MemoNoteType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.MemoNoteType, value))
                    {
                        this.Entity.MemoNoteType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.MemoNoteType);
                }
            }
        }
			
				        public string MntId
				        {
				            get
				            {
				                return Entity == null ? null : this.Entity.MntId;
				            }
				            set
				            {
				                if (Entity != null)
				                {
				                    if (!object.Equals(this.Entity.MntId, value))
				                    {
				                        this.Entity.MntId = value;
				                        this.AddConditionalIsDirty();
				                    }
				                    this.RaisePropertyChanged(() => this.MntId);
				                }
				            }
				        }
			
        
        public VesselInvoiceHeaderMemoMainTypes.ToUser ToUser
        {
            get
            {
                return Entity == null ? null : this.Entity.ToUser;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.ToUser, value))
                    {
                        this.Entity.ToUser = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ToUser);
                }
            }
        }
			
				        public DateTime VhmDateEntered
				        {
				            get
				            {
				                // The default literal gives default(DateTime), the minimum
				                // DateTime value, when no entity is attached, so an unset view and
				                // a stored minimum date look the same.
				                return Entity == null ? default : this.Entity.VhmDateEntered;
				            }
				            set
				            {
				                if (Entity != null)
				                {
				                    // DateTime equality compares ticks only, so a value with the
				                    // same ticks but a different Kind is treated as unchanged and
				                    // does not mark the entity dirty.
				                    if (!object.Equals(this.Entity.VhmDateEntered, value))
				                    {
				                        this.Entity.VhmDateEntered = value;
				                        this.AddConditionalIsDirty();
				                    }
				                    this.RaisePropertyChanged(() => this.VhmDateEntered);
				                }
				            }
				        }
			
				        public string VhmFromUserId
				        {
				            get
				            {
				                return Entity == null ? null : this.Entity.VhmFromUserId;
				            }
				            set
				            {
				                if (Entity != null)
				                {
				                    if (!object.Equals(this.Entity.VhmFromUserId, value))
				                    {
				                        this.Entity.VhmFromUserId = value;
				                        this.AddConditionalIsDirty();
				                    }
				                    this.RaisePropertyChanged(() => this.VhmFromUserId);
				                }
				            }
				        }
			
				        public string VhmId
				        {
				            get
				            {
				                // VhmId is the key that Equals uses, so changing it through this
				                // setter also changes which other view models this one compares
				                // equal to.
				                return Entity == null ? null : this.Entity.VhmId;
				            }
				            set
				            {
				                if (Entity != null)
				                {
				                    if (!object.Equals(this.Entity.VhmId, value))
				                    {
				                        this.Entity.VhmId = value;
				                        this.AddConditionalIsDirty();
				                    }
				                    this.RaisePropertyChanged(() => this.VhmId);
				                }
				            }
				        }
			
				        public string VhmMessage
				        {
				            get
				            {
				                return Entity == null ? null : this.Entity.VhmMessage;
				            }
				            set
				            {
				                if (Entity != null)
				                {
				                    if (!object.Equals(this.Entity.VhmMessage, value))
				                    {
				                        this.Entity.VhmMessage = value;
				                        this.AddConditionalIsDirty();
				                    }
				                    this.RaisePropertyChanged(() => this.VhmMessage);
				                }
				            }
				        }
			
				        public bool? VhmReplied
				        {
				            get
				            {
				                // VhmReplied has three states; with no entity it reads as null,
				                // the same as an entity whose flag is null.
				                return Entity == null ? null : this.Entity.VhmReplied;
				            }
				            set
				            {
				                if (Entity != null)
				                {
				                    // Boxing turns a null bool? into a null reference, so
				                    // object.Equals treats two nulls as equal, and clearing an
				                    // already null flag leaves dirty state alone.
				                    if (!object.Equals(this.Entity.VhmReplied, value))
				                    {
				                        this.Entity.VhmReplied = value;
				                        this.AddConditionalIsDirty();
				                    }
				                    this.RaisePropertyChanged(() => this.VhmReplied);
				                }
				            }
				        }
			
				        public string VhmTitle
				        {
				            get
				            {
				                return Entity == null ? null : this.Entity.VhmTitle;
				            }
				            set
				            {
				                if (Entity != null)
				                {
				                    if (!object.Equals(this.Entity.VhmTitle, value))
				                    {
				                        this.Entity.VhmTitle = value;
				                        this.AddConditionalIsDirty();
				                    }
				                    this.RaisePropertyChanged(() => this.VhmTitle);
				                }
				            }
				        }
			
				        public string VhmToUserId
				        {
				            get
				            {
				                return Entity == null ? null : this.Entity.VhmToUserId;
				            }
				            set
				            {
				                if (Entity != null)
				                {
				                    if (!object.Equals(this.Entity.VhmToUserId, value))
				                    {
				                        this.Entity.VhmToUserId = value;
				                        this.AddConditionalIsDirty();
				                    }
				                    this.RaisePropertyChanged(() => this.VhmToUserId);
				                }
				            }
				        }
			        #endregion
        #region Methods

        /// <summary>
        /// Method to Compare if Current Invoice_Header_Memo_VM == Input Invoice_Header_Memo_VM 
        /// </summary>
        /// <param name="vm"></param>
        /// <returns></returns>
        public bool Equals(VesselInvoiceHeaderMemoMainViewModel vm)
        {
            // Two memo view models are equal when their VhmId values match, including when both
            // are null, so memos without an id all compare equal to each other.
            return object.Equals(vm.VhmId, this.VhmId);
        }

        #endregion

        /// <summary>
        /// Wrapping an existing entity defaults isStartMarkingDirty to true by chaining to the
        /// three-argument constructor.
        /// </summary>
        public VesselInvoiceHeaderMemoMainViewModel(VesselInvoiceHeaderMemoMain entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument for an existing entity, where the new-entity
        /// constructor below passes true; isStartMarkingDirty is forwarded and the last flag is
        /// fixed at true.
        /// </summary>
        public VesselInvoiceHeaderMemoMainViewModel(VesselInvoiceHeaderMemoMain entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Same default as the entity overload: isStartMarkingDirty is true unless a caller passes
        /// it explicitly to the two-argument constructor.
        /// </summary>
        public VesselInvoiceHeaderMemoMainViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new VesselInvoiceHeaderMemoMain.
        /// </summary>
        public VesselInvoiceHeaderMemoMainViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselInvoiceHeaderMemoMain(), context, true, isStartMarkingDirty, true)
        {
        }

        // important for XAML designer
        public VesselInvoiceHeaderMemoMainViewModel()
        {
        }
    }
}
