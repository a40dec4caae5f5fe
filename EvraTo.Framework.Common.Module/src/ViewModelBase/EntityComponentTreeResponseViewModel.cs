/*
 * Represents one node of a component tree that loads its children lazily from the purchasing data
 * service. Four settable properties read and write the wrapped EntityComponentTreeResponse in the
 * usual wrapper pattern, while IsExpanded, IsLoaded, IsLoadedOndemand and ChildComponents are view
 * state held in fields. GetChildComponents fetches the children for this node's company and id,
 * wraps each as a node of this same type carrying the parent's AccountingCompayId, and then
 * expands the node. Each child loads its own children the same way when asked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Framework.Common.Module.View;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EntityPurchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntityComponentTreeResponseViewModel :BaseEntityWrapper<EntityComponentTreeResponse>
    {

        #region Members
        private SpecialisedObservableCollection<EntityComponentTreeResponseViewModel> _childComponents;

        private string _componentName;
        private bool _isSelected = false;
        #endregion

        #region Properties
        public string EppId
        {
            get
            {
                return Entity == null ? null : Entity.EppId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EppId, value))
                    {
                        Entity.EppId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EppId);
                }
            }
        }
        public string AccountingCompayId
        {
            get
            {
                return Entity == null ? null : Entity.AccountingCompayId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompayId, value))
                    {
                        Entity.AccountingCompayId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountingCompayId);
                }
            }
        }
        public string EppName
        {
            get
            {
                return Entity == null ? null : Entity.EppName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EppName, value))
                    {
                        Entity.EppName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EppName);
                }
            }
        }
        public string ParentEppId
        {
            get
            {
                return Entity == null ? null : Entity.ParentEppId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentEppId, value))
                    {
                        Entity.ParentEppId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ParentEppId);
                }
            }
        }
        #endregion

        #region Extra Properties

        /// <summary>
        /// Nodes start expanded and marked loaded; IsLoadedOndemand stays false except while
        /// GetChildComponents is running.
        /// </summary>
        private Boolean _isExpanded = true;
        private Boolean _isLoaded = true;
        private Boolean _isLoadedOndemand = false;
        #endregion
        /// <summary>
        /// Builds a node around a new empty entity; unlike the entity constructor below, it does
        /// not call OnInitialised.
        /// </summary>
        public EntityComponentTreeResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EntityComponentTreeResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Shorthand that starts with dirty marking on, passing true for isStartMarkingDirty.
        /// </summary>
        public EntityComponentTreeResponseViewModel(EntityComponentTreeResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public EntityComponentTreeResponseViewModel(EntityComponentTreeResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #region Methods
        /// <summary>
        /// Loads children at most once: any non-null ChildComponents, even an empty collection,
        /// skips the fetch, so only a failed request leaves the node able to retry.
        /// </summary>
        public async Task GetChildComponents()
        {

            IsLoaded = true;
            IsLoadedOndemand = true;

            if (ChildComponents == null)
            {
                // Cancel any previous request
                this.ReleaseCurrentCancelationToken();

                // Create a new cancelation token
                var token = this.CreateCurrentCancelationToken();

                List<EntityComponentTreeResponse> childComponents = null;
                // With a blank company id no request is made, and the node ends up with an empty
                // child list that later calls will not refill.
                if (!string.IsNullOrWhiteSpace(AccountingCompayId))
                {
                    // AddIsBusy here and RemoveIsBusy in the finally block are paired, so the busy
                    // state is undone whether the call succeeds, is cancelled or throws.
                    AddIsBusy();
                    try
                    {
                        childComponents = await VMService.DataService.PurchasingDataserviceAPI.GetEntityComponentTree(new EntityComponentTreeRequest() 
                        {
                            AccountingCompanyId = AccountingCompayId,
                            EppId = EppId
                        }, token);
                    }
                    catch (OperationCanceledException) { }
                    catch
                    {
                        // A failure other than cancellation clears the on-demand flag and rethrows
                        // before ChildComponents is assigned, so the node stays unloaded and a
                        // later call tries again. A cancelled request is swallowed instead, which
                        // leaves childComponents null and gives the node an empty list.
                        IsLoadedOndemand = false;
                        throw;
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }  
                }

                ChildComponents = new SpecialisedObservableCollection<EntityComponentTreeResponseViewModel>(this.NavigationContext);
                if(ChildComponents != null && childComponents != null && childComponents.Any())
                {
                    // Each child is built with dirty marking off, then the initializer copies this
                    // node's AccountingCompayId through the setter so the child's own
                    // GetChildComponents queries the same company.
                    ChildComponents.AddRange(childComponents.Select(x=> new EntityComponentTreeResponseViewModel(x, NavigationContext, false) { AccountingCompayId = this.AccountingCompayId }).ToList());
                }
            }
            // Reached on both the first load and every later call, so calling this again simply
            // re-expands the node and clears the on-demand flag.
            IsExpanded = true;
            IsLoadedOndemand = false;
        }
        #endregion

        public SpecialisedObservableCollection<EntityComponentTreeResponseViewModel> ChildComponents
        {
            get { return _childComponents; }
            set
            {
                _childComponents = value;
                RaisePropertyChanged(() => ChildComponents);
            }
        }

        /// <summary>
        /// These view-state setters raise a notification on every assignment, even when the value
        /// is unchanged.
        /// </summary>
        public Boolean IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                _isExpanded = value;
                RaisePropertyChanged(() => IsExpanded);
            }
        }

        public Boolean IsLoaded
        {
            get { return _isLoaded; }
            set
            {
                _isLoaded = value;
                RaisePropertyChanged(() => IsLoaded);
            }
        }

        public Boolean IsLoadedOndemand
        {
            get { return _isLoadedOndemand; }
            set
            {
                _isLoadedOndemand = value;
                RaisePropertyChanged(() => IsLoadedOndemand);
            }
        }
    }
}
