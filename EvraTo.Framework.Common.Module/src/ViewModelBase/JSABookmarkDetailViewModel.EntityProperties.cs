/*
 * Wraps a JSABookmarkDetail entity as a view model whose identifier strings, bookmark fields and
 * JadDeleted flag read from and write through to the entity. While an entity is wrapped, each
 * setter compares the incoming value with the entity's using object.Equals. It stores the value
 * and calls AddConditionalIsDirty only on a difference, but raises the property notification on
 * every assignment. ViewSelectedAttachment passes the current BklDocumentUrl to Process.Start.
 * Cleanup clears _viewAttachment before handing over to the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System.Diagnostics;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class JSABookmarkDetailViewModel : BaseEntityWrapper<JSABookmarkDetail>
    {

        #region Fields

        #endregion // Fields

        #region Constructors

        /// <summary>
        /// Existing-entity shortcut that passes true for isStartMarkingDirty.
        /// </summary>
        public JSABookmarkDetailViewModel(JSABookmarkDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the base's third argument, where the new-entity constructor passes true;
        /// apart from who supplies the entity, that is the only difference between the two base
        /// calls.
        /// </summary>
        public JSABookmarkDetailViewModel(JSABookmarkDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // This is an existing entity...
        }

        /// <summary>
        /// New-entity shortcut; isStartMarkingDirty defaults to true.
        /// </summary>
        public JSABookmarkDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// The base receives a freshly created JSABookmarkDetail rather than one supplied by the
        /// caller, together with true as its third argument.
        /// </summary>
        public JSABookmarkDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new JSABookmarkDetail(), context, true, isStartMarkingDirty, true)
        {
            // This is a new entity...

        }

        /// <summary>
        /// Chains to the base's parameterless constructor, so no entity is passed in here.
        /// </summary>
        public JSABookmarkDetailViewModel()
        {
        }
        #endregion //Constructors

        #region Functions
        /// <summary>
        /// Reads BklDocumentUrl at call time and hands the string to the operating system through
        /// Process.Start. With no entity the URL is null, and Process.Start then throws instead of
        /// opening anything.
        /// </summary>
        private void ViewSelectedAttachment()
        {
            Process.Start(BklDocumentUrl);
        }

        /// <summary>
        /// Releases this class's own state first and then lets the base clean up.
        /// </summary>
        public override void Cleanup()
        {
            // Runs before base.Cleanup, so the base's teardown is the final step.
            CleanupDetails();

            base.Cleanup();
        }

        /// <summary>
        /// Drops the reference held in _viewAttachment, so the view model no longer keeps it after
        /// cleanup.
        /// </summary>
        private void CleanupDetails()
        {
            if(_viewAttachment != null)
                _viewAttachment = null;
        }

        #endregion //Functions

        #region Properties

        /// <summary>
		/// Sets and gets the JabId. 
        /// </summary>
        public string JabId
        {
            get
            {
                // Returns null when no entity is wrapped, so a reader gets an empty value rather
                // than an exception.
                return Entity == null ? default(string) : Entity.JabId;
            }
            set
            {
                // These setters have no Changing or Changed hooks: the value is compared and
                // stored exactly as the caller gave it.
                if (Entity != null)
                {
                    // Example: with JabId "X", setting "X" stores nothing and skips
                    // AddConditionalIsDirty, while setting "Y" stores it and calls
                    // AddConditionalIsDirty. Both cases still notify.
                    if (!object.Equals(Entity.JabId, value))
                    {
                        Entity.JabId = value;
                        AddConditionalIsDirty();
                    }
                    // Outside the equality check, so a repeated identical assignment still raises
                    // the notification.
                    RaisePropertyChanged(() => JabId);
                }
            }
        }

        /// <summary>
		/// Sets and gets the JadId. 
        /// </summary>
        public string JadId
        {
            get
            {
                return Entity == null ? default(string) : Entity.JadId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JadId, value))
                    {
                        Entity.JadId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JadId);
                }
            }
        }

        /// <summary>
		/// Sets and gets the RavId. 
        /// </summary>
        public string RavId
        {
            get
            {
                return Entity == null ? default(string) : Entity.RavId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RavId, value))
                    {
                        Entity.RavId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RavId);
                }
            }
        }

        /// <summary>
		/// Sets and gets the RahId. 
        /// </summary>
        public string RahId
        {
            get
            {
                return Entity == null ? default(string) : Entity.RahId;
            }
            set
            {
                if (Entity != null)
                {
                    // Two null strings count as equal, so clearing an already null RahId is not
                    // treated as a change.
                    if (!object.Equals(Entity.RahId, value))
                    {
                        Entity.RahId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RahId);
                }
            }
        }

        /// <summary>
		/// Sets and gets the JahId. 
        /// </summary>
        public string JahId
        {
            get
            {
                return Entity == null ? default(string) : Entity.JahId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JahId, value))
                    {
                        Entity.JahId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JahId);
                }
            }
        }

        /// <summary>
		/// Sets and gets the UpdatedSite. 
        /// </summary>
        public string UpdatedSite
        {
            get
            {
                return Entity == null ? default(string) : Entity.UpdatedSite;
            }
            set
            {
                if (Entity != null)
                {
                    // A null stored value and an empty string are different under object.Equals,
                    // so replacing null with "" counts as a change.
                    if (!object.Equals(Entity.UpdatedSite, value))
                    {
                        Entity.UpdatedSite = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedSite);
                }
            }
        }

        /// <summary>
		/// Sets and gets the BklId. 
        /// </summary>
        public string BklId
        {
            get
            {
                return Entity == null ? default(string) : Entity.BklId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BklId, value))
                    {
                        Entity.BklId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BklId);
                }
            }
        }

        /// <summary>
		/// Sets and gets the BklType. 
        /// </summary>
        public string BklType
        {
            get
            {
                return Entity == null ? default(string) : Entity.BklType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BklType, value))
                    {
                        Entity.BklType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BklType);
                }
            }
        }

        /// <summary>
		/// Sets and gets the BklDocumentUrl. 
        /// </summary>
        public string BklDocumentUrl
        {
            get
            {
                return Entity == null ? default(string) : Entity.BklDocumentUrl;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BklDocumentUrl, value))
                    {
                        // A new URL stored here changes what ViewSelectedAttachment opens next,
                        // because that method reads this property when it runs.
                        Entity.BklDocumentUrl = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BklDocumentUrl);
                }
            }
        }

        /// <summary>
		/// Sets and gets the BklNumber. 
        /// </summary>
        public string BklNumber
        {
            get
            {
                return Entity == null ? default(string) : Entity.BklNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BklNumber, value))
                    {
                        Entity.BklNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BklNumber);
                }
            }
        }

        /// <summary>
		/// Sets and gets the BklTitle. 
        /// </summary>
        public string BklTitle
        {
            get
            {
                return Entity == null ? default(string) : Entity.BklTitle;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BklTitle, value))
                    {
                        Entity.BklTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BklTitle);
                }
            }
        }

        /// <summary>
		/// Sets and gets the JadDeleted. 
        /// </summary>
        public bool JadDeleted
        {
            get
            {
                // Without an entity this reports false, which cannot be told apart from a wrapped
                // entity whose flag is false.
                return Entity == null ? default(bool) : Entity.JadDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    // The boxed bools are compared by value, so re-setting the current flag does
                    // not call AddConditionalIsDirty.
                    if (!object.Equals(Entity.JadDeleted, value))
                    {
                        Entity.JadDeleted = value;
                        AddConditionalIsDirty();
                    }
                    // Raised on every assignment while an entity is wrapped, whether or not
                    // JadDeleted changed.
                    RaisePropertyChanged(() => JadDeleted);
                }
            }
        }
        #endregion //Properties
    
        #region Relay Properties
        #endregion Relay Properties
    }
}
