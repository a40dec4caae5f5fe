/*
 * Exposes the fields of a change-management bookmark record for binding: a set of Id fields,
 * BklType, BklNumber, BklTitle, BklDocumentUrl, UpdatedSite and the MobDeleted flag. Each property
 * reads straight from Entity and writes back to it, so the view model holds no copy of these
 * values. The four constructors that take a context hand the base either the caller's entity or a
 * new empty one, and the parameterless one calls the base parameterless constructor. Cleanup first
 * drops the cached attachment command held in _viewAttachment and then runs the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Common.ViewModel;
using System.Diagnostics;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a change-management bookmark. Every setter follows one rule: nothing happens without
    /// an Entity, dirty is marked only on a real change, and PropertyChanged is raised on every
    /// set.
    /// </summary>
    public partial class MOCBookmarkDetailViewModel : BaseEntityWrapper<Contracts.Custom.ManagementOfChange.MOCBookmarkDetail>
    {

        #region Private Field
        #endregion

        #region Public Properties
        public string MobId
        {
            get
            {    
				// Returns null both when no Entity is attached and when the record has no MobId,
				// so a null result alone does not tell the two apart.
				return Entity != null ? Entity.MobId : default(string); 
            }
            set
            {
                if (Entity != null)
                { 
                    // The unqualified Equals is the static object.Equals, which compares strings
                    // by content. A separate string instance with the same text is therefore no
                    // change, and null written over null is no change either.
                    if (!Equals(Entity.MobId, value))
                    { 
                        Entity.MobId = value;
                        AddConditionalIsDirty();
                    }                    
					RaisePropertyChanged(() => MobId);                    
                }
            }
        }
        public string MohId
        {
            get
            {    
				return Entity != null ? Entity.MohId : default(string); 
            }
            set
            {
                if (Entity != null)
                { 
                    if (!Equals(Entity.MohId, value))
                    { 
                        Entity.MohId = value;
                        AddConditionalIsDirty();
                    }                    
					RaisePropertyChanged(() => MohId);                    
                }
            }
        }
        public string RavId
        {
            get
            {    
				return Entity != null ? Entity.RavId : default(string); 
            }
            set
            {
                if (Entity != null)
                { 
                    if (!Equals(Entity.RavId, value))
                    { 
                        Entity.RavId = value;
                        AddConditionalIsDirty();
                    }                    
					RaisePropertyChanged(() => RavId);                    
                }
            }
        }
        public string RahId
        {
            get
            {    
				return Entity != null ? Entity.RahId : default(string); 
            }
            set
            {
                if (Entity != null)
                { 
                    if (!Equals(Entity.RahId, value))
                    { 
                        Entity.RahId = value;
                        AddConditionalIsDirty();
                    }                    
					RaisePropertyChanged(() => RahId);                    
                }
            }
        }
        public string MrkId
        {
            get
            {    
				return Entity != null ? Entity.MrkId : default(string); 
            }
            set
            {
                if (Entity != null)
                { 
                    if (!Equals(Entity.MrkId, value))
                    { 
                        Entity.MrkId = value;
                        AddConditionalIsDirty();
                    }                    
					RaisePropertyChanged(() => MrkId);                    
                }
            }
        }
        public string UpdatedSite
        {
            get
            {    
				return Entity != null ? Entity.UpdatedSite : default(string); 
            }
            set
            {
                if (Entity != null)
                { 
                    if (!Equals(Entity.UpdatedSite, value))
                    { 
                        Entity.UpdatedSite = value;
                        AddConditionalIsDirty();
                    }                    
					RaisePropertyChanged(() => UpdatedSite);                    
                }
            }
        }
        public string BklId
        {
            get
            {    
				return Entity != null ? Entity.BklId : default(string); 
            }
            set
            {
                if (Entity != null)
                { 
                    if (!Equals(Entity.BklId, value))
                    { 
                        Entity.BklId = value;
                        AddConditionalIsDirty();
                    }                    
					RaisePropertyChanged(() => BklId);                    
                }
            }
        }
        public string BklType
        {
            get
            {    
				return Entity != null ? Entity.BklType : default(string); 
            }
            set
            {
                if (Entity != null)
                { 
                    if (!Equals(Entity.BklType, value))
                    { 
                        Entity.BklType = value;
                        AddConditionalIsDirty();
                    }                    
					RaisePropertyChanged(() => BklType);                    
                }
            }
        }
        /// <summary>
        /// ViewSelectedAttachment reads this each time the command runs. An edit therefore takes
        /// effect on the next click without rebuilding the command.
        /// </summary>
        public string BklDocumentUrl
        {
            get
            {    
				return Entity != null ? Entity.BklDocumentUrl : default(string); 
            }
            set
            {
                if (Entity != null)
                { 
                    if (!Equals(Entity.BklDocumentUrl, value))
                    { 
                        Entity.BklDocumentUrl = value;
                        AddConditionalIsDirty();
                    }                    
					RaisePropertyChanged(() => BklDocumentUrl);                    
                }
            }
        }
        public string BklNumber
        {
            get
            {    
				return Entity != null ? Entity.BklNumber : default(string); 
            }
            set
            {
                if (Entity != null)
                { 
                    if (!Equals(Entity.BklNumber, value))
                    { 
                        Entity.BklNumber = value;
                        AddConditionalIsDirty();
                    }                    
					RaisePropertyChanged(() => BklNumber);                    
                }
            }
        }
        public string BklTitle
        {
            get
            {    
				return Entity != null ? Entity.BklTitle : default(string); 
            }
            set
            {
                if (Entity != null)
                { 
                    if (!Equals(Entity.BklTitle, value))
                    { 
                        Entity.BklTitle = value;
                        AddConditionalIsDirty();
                    }                    
					RaisePropertyChanged(() => BklTitle);                    
                }
            }
        }
        /// <summary>
        /// Reads false without an Entity, the same as a record that is not deleted, so this value
        /// alone cannot tell a missing record from a live one.
        /// </summary>
        public bool MobDeleted
        {
            get
            {    
				return Entity != null ? Entity.MobDeleted : default(bool); 
            }
            set
            {
                if (Entity != null)
                { 
                    // Both bools are boxed for object.Equals, which still compares their values,
                    // so writing true over true is no change and leaves the wrapper clean.
                    if (!Equals(Entity.MobDeleted, value))
                    { 
                        Entity.MobDeleted = value;
                        AddConditionalIsDirty();
                    }                    
					RaisePropertyChanged(() => MobDeleted);                    
                }
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Defaults isStartMarkingDirty to true and forwards to the three-argument constructor.
        /// </summary>
        public MOCBookmarkDetailViewModel(Contracts.Custom.ManagementOfChange.MOCBookmarkDetail entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Hands the caller's entity to the base with false as the third argument; the
        /// created-entity constructor passes true there, and both pass true as the fifth.
        /// </summary>
        public MOCBookmarkDetailViewModel(Contracts.Custom.ManagementOfChange.MOCBookmarkDetail entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public MOCBookmarkDetailViewModel(Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Supplies a fresh empty MOCBookmarkDetail, so the setters have an Entity to write to from
        /// the start.
        /// </summary>
        public MOCBookmarkDetailViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new Contracts.Custom.ManagementOfChange.MOCBookmarkDetail(), context, true, isStartMarkingDirty, true)
        {
        }

		/// <summary>
		/// Leaves Entity as the base parameterless constructor sets it. While it is null, every
		/// getter returns its default and every setter does nothing.
		/// </summary>
		public MOCBookmarkDetailViewModel() 
            :base()
        {
        
        }

        #endregion
        #region Private Methods
        #endregion

        /// <summary>
        /// Because this is an override, a Cleanup call made through a base-typed reference still
        /// reaches CleanupDetails before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            // Drops the cached command before the base cleanup. A later read of ViewAttachment
            // builds a new one.
            CleanupDetails();
            base.Cleanup();
        }

        /// <summary>
        /// Only clears the reference to the cached command; nothing is disposed or unsubscribed
        /// here, and any other holder of the old command keeps it.
        /// </summary>
        private void CleanupDetails()
        {
            if (_viewAttachment != null)
            {
                _viewAttachment = null;
            }
        }
    }
}
