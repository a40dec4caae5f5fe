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
        /// Setter pattern shared by the entity-backed properties. With no Entity the value is
        /// dropped and nothing is raised. The Changing hook may rewrite the value before the
        /// compare. Dirty marking and the Changed hook run only on a real change, but
        /// PropertyChanged is raised either way.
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
                    OnSsmNameChanging(ref value);
                    if(!object.Equals(Entity.SsmName, value))
                    {
                        Entity.SsmName = value;
                        AddConditionalIsDirty();
                        OnSsmNameChanged();
                    }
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
        /// <summary>
        /// A null Entity reads as null here, not as 0.
        /// </summary>
        public int? LinksCount
        {
            get
            {
                return Entity == null ? null : Entity.LinksCount;
            }
            set
            {
                if(Entity != null)
                {
                    OnLinksCountChanging(ref value);
                    if(!object.Equals(Entity.LinksCount, value))
                    {
                        Entity.LinksCount = value;
                        AddConditionalIsDirty();
                        OnLinksCountChanged();
                    }
                    RaisePropertyChanged(() => LinksCount);
                }
            }
        }
        #endregion // LinksCount Property — int?
        #endregion // Entity Property — DocManLinkedModuleResponse
        #region ModuleListing Property - DocManLinkedModuleDetail
        private IDocManLinkedModuleDetailList _moduleListing;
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
        private string _title;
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
        private string _subTitle;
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
        /// SetTitle runs inside OnInitialised before _dmfId is stored. It reads only SsmId, so this
        /// order works, but anything added to OnInitialised that needs _dmfId would see null.
        /// </summary>
        public DocManLinkedModuleResponseViewModel(DocManLinkedModuleResponse entity, INavigationContext context, bool isStartMarkingDirty, string dmfId)
                        : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
            _dmfId = dmfId;
        }

        /// <summary>
        /// No folder id is passed, so a listing loaded from this instance is built with a null
        /// _dmfId.
        /// </summary>
        public DocManLinkedModuleResponseViewModel(DocManLinkedModuleResponse entity, INavigationContext context)
            : this(entity, context, true, null)
        {
        }

        /// <summary>
        /// New-entity path: OnCreated runs before OnInitialised, and _dmfId stays null.
        /// </summary>
        public DocManLinkedModuleResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DocManLinkedModuleResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Unlike the (context, bool) overload, this sends the fresh entity down the
        /// existing-entity path. The base gets false for its third argument, and OnCreated never
        /// runs.
        /// </summary>
        public DocManLinkedModuleResponseViewModel(INavigationContext context)
            : this(new DocManLinkedModuleResponse(), context, true, null)
        {
        }

        /// <summary>
        /// Runs no hooks, so Title and SubTitle stay null and _dmfId is unset.
        /// </summary>
        public DocManLinkedModuleResponseViewModel()
        {
        }
        #endregion // Constructors

        #region SetTitle
        /// <summary>
        /// Sets the heading and count caption for each module type. A blank SsmId or a type not
        /// listed leaves both values as they were, which is null on a fresh instance.
        /// </summary>
        private void SetTitle()
        {
            SubModule? subModule = GetEnum();

            switch (subModule)
            {
                case SubModule.PMS:
                    Title = "PMS - Jobs";
                    SubTitle = "No. of Jobs";
                    break;
                case SubModule.PMSLibrary:
                    Title = "PMS Library - Jobs";
                    SubTitle = "PMS Library - Jobs";
                    break;
                case SubModule.PMSComponent:
                    Title = "PMS Components";
                    SubTitle = "No. of Components";
                    break;
                case SubModule.PMSLibraryComponent:
                    Title = "PMS Library - Components";
                    SubTitle = "No. of Components";
                    break;
                case SubModule.PortAlert:
                    Title = "Port & Country Alert Maintainer";
                    SubTitle = "No. of Alerts";
                    break;
                case SubModule.DefectWO:
                    Title = "Defect Work Orders";
                    SubTitle = "No. of Defect";
                    break;
                case SubModule.GuidanceDocument:
                    Title = "Guidance Document Maintainer";
                    SubTitle = "No. of Categories";
                    break;
                default:
                    break;
            }
        }
        #endregion SetTitle

        #region LoadLinkedModuleDetailListing
        string _dmfId;
        /// <summary>
        /// Builds the listing for the module type on the first call and loads it once. Later calls
        /// reuse the same collection and skip loading once IsInitialized is true. A blank or
        /// unlisted SsmId leaves ModuleListing null, so nothing loads and the next call tries
        /// again.
        /// </summary>
        public async Task LoadLinkedModuleDetailListing()
        {
            if (ModuleListing == null)
            {
                SubModule? subModule = GetEnum();

                // Assigning through the property raises PropertyChanged, so bindings pick up the
                // empty collection before LoadListing fills it.
                switch (subModule)
                {
                    case SubModule.PMS:
                        ModuleListing = new DocManLinkedJobDetailCollection(NavigationContext, _dmfId);
                        break;
                    case SubModule.PMSLibrary:
                        ModuleListing = new DocManLinkedPMSLibraryJobDetailCollection(NavigationContext, _dmfId);
                        break;
                    case SubModule.PMSComponent:
                        ModuleListing = new DocManLinkedComponentDetailCollection(NavigationContext, _dmfId);
                        break;
                    case SubModule.PMSLibraryComponent:
                        ModuleListing = new DocManLinkedPMSLibraryComponentDetailCollection(NavigationContext, _dmfId);
                        break;
                    case SubModule.PortAlert:
                        ModuleListing = new DocManLinkedAlertDetailCollection(NavigationContext, _dmfId);
                        break;
                    case SubModule.DefectWO:
                        ModuleListing = new DocManLinkedDefectWODetailCollection(NavigationContext, _dmfId);
                        break;
                    case SubModule.GuidanceDocument:
                        ModuleListing = new DocManLinkedGuidanceDocDetailCollection(NavigationContext, _dmfId);
                        break;
                    default:
                        break;
                }
            }

            if (ModuleListing != null && !ModuleListing.IsInitialized)
            {
                await ModuleListing.LoadListing();
            }
        }

        private SubModule? GetEnum()
        {
            // A blank or whitespace SsmId maps to null without a lookup, which sends callers to
            // their default branch.
            SubModule? subModule = null;

            if (!string.IsNullOrWhiteSpace(SsmId))
            {
                subModule = EnumsHelper.GetEnumById<SubModule>(SsmId);
            }

            return subModule;
        }
        #endregion LoadLinkedModuleDetailListing

        #region Partials

        partial void OnCreated();
        /// <summary>
        /// Implemented here, so title setup runs from every constructor except the parameterless
        /// one.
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

        /// <summary>
        /// Cleans up all resources held by this ViewModel
        /// </summary>
        public override void Cleanup()
        {
            // The field is cleared directly, so no PropertyChanged fires during teardown. A later
            // call to LoadLinkedModuleDetailListing would build and load a fresh collection.
            if (_moduleListing != null)
            {
                _moduleListing.Cleanup();
                _moduleListing = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
