/*
 * Wraps a category record as a tree node that fetches its own child categories when asked.
 * GetBelvitoCategories sends this node's CategoryId and VesselId to the vessel service, adding the
 * base URL and access token when a token is given. It turns each returned record into a child node
 * that inherits the same VesselId, so a child can later load its own children the same way. The
 * IsLoaded, IsLoadedOnDemand and IsExpanded flags are updated around that call, and Cleanup
 * releases the child collection before the base cleanup.
 */
using EvraTo.Contracts.Custom.Belvito;
using EvraTo.Framework.Common.Model.Marketplace;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /*Additional methods can be added in Partial Class*/
    /**Additional namespaces can be added***/
    public partial class BelvitoCategoryDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.Belvito.BelvitoCategoryDetail>
    {
        /// <summary>
        /// Child nodes built by the last load; null until a load finishes and again after Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<BelvitoCategoryDetailViewModel> _childBelvitoCategories;

        /// <summary>
        /// Vessel id sent with each load and copied into each child node, so a whole branch queries
        /// the same vessel.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Loads the children of this node; the token may be null, and then the request goes
        /// without a base URL or access token. If the service call throws, the busy count is still
        /// released but the exception propagates, so the flags and children below are left as they
        /// were.
        /// </summary>
        public async Task GetBelvitoCategories(BelvitoTokenResponse belvitoToken)
        {
            // Both flags are raised before the request, and IsLoadedOnDemand stays true until the
            // call returns.
            IsLoaded = true;
            IsLoadedOnDemand = true;
            AddIsBusy();
            // Any earlier token is released before a new one is made, so this load works with a
            // fresh token.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            var request = new BelvitoApiRequest()
            {
                CategoryId = CategoryId,
                VesselId = _vesselId,
            };

            if (belvitoToken != null)
            {
                request.BaseUrl = belvitoToken.BaseUrl;
                request.AccessToken= belvitoToken.AccessToken;
            }

            var response = default(List<BelvitoCategoryDetail>);
            try
            {
                // The request was just created, so the check that matters is the category id: a
                // blank id skips the service call and leaves response null, which the code below
                // treats as having no children.
                if (request != null && !string.IsNullOrWhiteSpace(request.CategoryId))
                {
                    response = await this.VMService.DataService.VesselPMSService.GetBelvitoCategories(request, cancelToken);
                }
            }
            finally
            {
                // Runs even when the service call throws, keeping the busy count balanced with
                // AddIsBusy.
                RemoveIsBusy();
            }

            IsExpanded = true;
            IsLoadedOnDemand = false;
            if (response != null && response.Any())
            {
                // Each returned record becomes a child node sharing this node's navigation context
                // and vessel id. Example: a response of three records gives three children, each
                // with VesselId equal to _vesselId.
                ChildBelvitoCategories = new SpecialisedObservableCollection<BelvitoCategoryDetailViewModel>(NavigationContext,
                                                                        response.Select(x => new BelvitoCategoryDetailViewModel(x, NavigationContext) { VesselId = _vesselId}));
                
            }
            else
            {
                // A null or empty response marks the node as not loaded and sets an empty,
                // non-null collection, so bindings see no children rather than null.
                IsLoaded = false;
                ChildBelvitoCategories = new SpecialisedObservableCollection<BelvitoCategoryDetailViewModel>(NavigationContext);
            }
        }
        public override void Cleanup()
        {
            // Children are cleaned up and dropped before the base cleanup runs.
            if(_childBelvitoCategories != null)
            {
                _childBelvitoCategories.Cleanup();
                _childBelvitoCategories = null;
            }

            base.Cleanup();
        }
        #region Constructor
        #endregion
        #region Entity Information
        #region Validations
        #endregion
        #region Public Properties
        #region Wrapped Properties
        public string CategoryId
        {
            // Wrapped properties read from and write to Entity; with no entity the getter returns
            // null and the setter does nothing. The dirty mark is added only when the value really
            // changes, but the change notification is raised on every set.
            get { return Entity != null ? Entity.CategoryId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CategoryId, value))
                    {
                        Entity.CategoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>CategoryId);
                }
            }
        }

        public string Name
        {
            get { return Entity != null ? Entity.Name : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>Name);
                }
            }
        }

        public string ParentId
        {
            get { return Entity != null ? Entity.ParentId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentId, value))
                    {
                        Entity.ParentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>ParentId);
                }
            }
        }

        public string Image
        {
            get { return Entity != null ? Entity.Image : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Image, value))
                    {
                        Entity.Image = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>Image);
                }
            }
        }

        #endregion

        #endregion

        #region Private Methods & Functions
        // Simple Property that is unaffected by IsDirty checking
        private bool _isExpanded = true;
        /// <summary>
        /// Starts true, so a new node counts as loaded until a load finds no children.
        /// </summary>
        private bool _isLoaded = true;
        private bool _isLoadedOnDemand = false;
        #endregion

        #region Events
        #endregion
        #endregion

        /// <summary>
        /// Starts with an empty BelvitoCategoryDetail entity.
        /// </summary>
        public BelvitoCategoryDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Contracts.Custom.Belvito.BelvitoCategoryDetail(), context, true, isStartMarkingDirty, true)
        {
            /*Additional Custom Constructor Code can be added here*/
        }

        public SpecialisedObservableCollection<BelvitoCategoryDetailViewModel> ChildBelvitoCategories
        {
            get { return _childBelvitoCategories; }
            set
            {
                _childBelvitoCategories = value;
                RaisePropertyChanged(() => ChildBelvitoCategories);
            }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                _isExpanded = value;
                RaisePropertyChanged(() => IsExpanded);
            }
        }

        public bool IsLoaded
        {
            get { return _isLoaded; }
            set
            {
                _isLoaded = value;
                RaisePropertyChanged(() => IsLoaded);
            }
        }

        public bool IsLoadedOnDemand
        {
            get { return _isLoadedOnDemand; }
            set
            {
                _isLoadedOnDemand = value;
                RaisePropertyChanged(() => IsLoadedOnDemand);
            }
        }

        /// <summary>
        /// Wraps an existing record; VesselId is not set here and has to be assigned before
        /// GetBelvitoCategories for the request to carry one.
        /// </summary>
        public BelvitoCategoryDetailViewModel(EvraTo.Contracts.Custom.Belvito.BelvitoCategoryDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
