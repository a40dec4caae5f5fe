/*
 * Wraps a DocManLinkedModuleResponse entity for binding. SsmName and SsmId read and write straight
 * through to the entity, and the wrapper is marked dirty only when a value actually changes.
 * ModuleListing, Title and SubTitle are kept in this view model's own fields and go through the
 * base Set helper. Constructors hand the entity to the base wrapper and then call OnInitialised,
 * which calls SetTitle, while partial hooks around each entity property let other parts of the
 * class adjust or react to assignments.
 */
using System;
using System.Threading.Tasks;

using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Model.DocumentManager.Interface;
using EvraTo.Framework.Common.Module.ViewModel.DocumentManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.DocumentManager
{
    [Serializable()]
    public partial class DocManLinkedModuleResponseViewModel : BaseEntityWrapper<DocManLinkedModuleResponse>
    {
        #region Properties

        #region Entity Property — DocManLinkedModuleResponse
        /// <summary>
        /// With no entity the getter yields null and the setter does nothing, not even a change
        /// notification.
        /// </summary>
        public string SsmName
        {
            get
            {
                return Entity == null ? null : Entity.SsmName;
            }
            set
            {
                if(Entity != null)
                {
                    // The changing hook takes the value by ref, so it may replace what is compared
                    // and stored below.
                    OnSsmNameChanging(ref value);
                    // Example: assigning "A" when the entity already holds "A" skips the write,
                    // the dirty mark and OnSsmNameChanged, yet the notification after this block
                    // is still raised.
                    if(!object.Equals(Entity.SsmName, value))
                    {
                        Entity.SsmName = value;
                        AddConditionalIsDirty();
                        OnSsmNameChanged();
                    }
                    // Raised for every assignment that reaches an entity, whether or not the value
                    // changed.
                    RaisePropertyChanged(() => SsmName);
                }
            }
        }
        #region SsmId Property — string
        public string SsmId
        {
            get
            {
                return Entity == null ? null : Entity.SsmId;
            }
            set
            {
                if(Entity != null)
                {
                    // Same flow as SsmName: the hook may rewrite the value, the write and dirty
                    // mark happen only on a real change, and the notification always follows.
                    OnSsmIdChanging(ref value);
                    if(!object.Equals(Entity.SsmId, value))
                    {
                        Entity.SsmId = value;
                        AddConditionalIsDirty();
                        OnSsmIdChanged();
                    }
                    RaisePropertyChanged(() => SsmId);
                }
            }
        }

        #endregion // SsmId Property — string
        #region LinksCount Property — int?
        #endregion // LinksCount Property — int?
        #endregion // Entity Property — DocManLinkedModuleResponse
        #region ModuleListing Property - DocManLinkedModuleDetail
        public IDocManLinkedModuleDetailList ModuleListing
        {
            get { return _moduleListing; }
            set
            {
                Set(() => ModuleListing, ref _moduleListing, value);
            }
        }

        #endregion // ModuleListing Property - DocManLinkedModuleDetail       
        #region Title Property
        public string Title
        {
            get { return _title; }
            set
            {
                Set(() => Title, ref _title, value);
            }
        }

        #endregion // Title Property - string
        #region SubTitle Property
        public string SubTitle
        {
            get { return _subTitle; }
            set
            {
                Set(() => SubTitle, ref _subTitle, value);
            }
        }
        #endregion // SubTitle Property - string
        #endregion // Properties

        #region Constructors

        /// <summary>
        /// OnInitialised, and so SetTitle, runs before _dmfId is stored here, so it sees the field
        /// as it was before this constructor assigned it.
        /// </summary>
        public DocManLinkedModuleResponseViewModel(DocManLinkedModuleResponse entity, INavigationContext context, bool isStartMarkingDirty, string dmfId)
                        : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
            _dmfId = dmfId;
        }

        public DocManLinkedModuleResponseViewModel(DocManLinkedModuleResponse entity, INavigationContext context)
            : this(entity, context, true, null)
        {
        }

        /// <summary>
        /// Unlike the context-only overload, this passes true as the base's third argument and
        /// calls OnCreated before OnInitialised.
        /// </summary>
        public DocManLinkedModuleResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DocManLinkedModuleResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Chains to the four-argument constructor with a fresh entity, so the base gets false as
        /// its third argument, OnCreated is not called and dmfId stays null.
        /// </summary>
        public DocManLinkedModuleResponseViewModel(INavigationContext context)
            : this(new DocManLinkedModuleResponse(), context, true, null)
        {
        }

        public DocManLinkedModuleResponseViewModel()
        {
        }

        #endregion // Constructors
        #region SetTitle
        #endregion SetTitle
        #region LoadLinkedModuleDetailListing
        #endregion LoadLinkedModuleDetailListing

        #region Partials

        partial void OnCreated();
        partial void OnInitialised();
        /// <summary>
        /// Every constructor that takes a context reaches this, so the title is set right after the
        /// entity is wrapped; the parameterless constructor never calls it.
        /// </summary>
        partial void OnInitialised()
        {
            SetTitle();
        }
        partial void OnLinksCountChanging(ref int? value);
        partial void OnLinksCountChanged();
        partial void OnSsmIdChanging(ref string value);
        partial void OnSsmIdChanged();
        partial void OnSsmNameChanging(ref string value);
        partial void OnSsmNameChanged();

        #endregion // Partials
        #region Cleanup
        #endregion
    }
}
