/*
 * Wraps a project's linked-invoice count record for binding on the project list: a project id and
 * a total count held on the wrapped model entity. Setters write through to the entity and mark it
 * dirty only when the value changes, while raising notification on every assignment that finds an
 * entity. Landing-page tiles built by CreateLandingPageDetails send clicks through
 * ExecuteActionCommand to the owner-assigned ActionCommand handler. Cleanup releases that handler
 * and the AllCount tile before the base cleanup.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using CPMSCommonContracts = EvraTo.DataServices.Shared.Contracts.Common;
using Model=EvraTo.Framework.Common.Model.Marine.ProjectList;
using EvraTo.Contracts.Custom.Catalogue;
namespace EvraTo.Framework.Common.Module.ViewModel.Marine.ProjectList
{
    public partial class ProjectLinkedInvoiceCountResViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.ProjectList.ProjectLinkedInvoiceCountRes>
    {
        #region Data Members

        /// <summary>
        /// Assigned by the owner and given the details of a clicked tile; while it is null, clicks
        /// are dropped.
        /// </summary>
        public Action<LandingPageDetails> ActionCommand;
        private ProjectListLandingPageDetails _allCount;

        #endregion

        #region Wrapped Properties

        /// <summary>
        /// Stored on the wrapper, so replacing the tile does not mark the entity dirty.
        /// </summary>
        public ProjectListLandingPageDetails AllCount
        {
            get { return _allCount; }
            set { Set(() => AllCount, ref _allCount, value); }
        }

        public System.String PrjId
        {
            get
            {
                return (Entity == null ? null : Entity.prjId);
            }
            // The assignment is dropped entirely when there is no entity. Otherwise the Changing
            // hook may rewrite the value, and a differing value is written, marked dirty and
            // reported to the Changed hook before notification.
            set
            {
                if (Entity != null)
                {
                    OnPrjIdChanging(ref value);
                    if (!object.Equals(Entity.prjId, value))
                    {
                        Entity.prjId = value;
                        AddConditionalIsDirty();
                        OnPrjIdChanged();
                    }
                    RaisePropertyChanged(() => PrjId);
                }
            }
        }


        public System.Int32 TotalCount
        {
            get
            {
                return (Entity == null ? default(System.Int32) : Entity.totalCount);
            }
            set
            {
                if (Entity != null)
                {
                    OnTotalCountChanging(ref value);
                    // Example: the entity holds 7 and 7 is assigned, so there is no write and no
                    // dirty mark, yet RaisePropertyChanged still fires.
                    if (!object.Equals(Entity.totalCount, value))
                    {
                        Entity.totalCount = value;
                        AddConditionalIsDirty();
                        OnTotalCountChanged();
                    }
                    RaisePropertyChanged(() => TotalCount);
                }
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Starts over a fresh, empty model instance; OnCreated then runs before OnInitialised.
        /// </summary>
        public ProjectLinkedInvoiceCountResViewModel(INavigationContext context, Boolean isStartMarkingDirty) :
            base(new EvraTo.Framework.Common.Model.Marine.ProjectList.ProjectLinkedInvoiceCountRes(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// The tile built here carries the given count and secondary type, with
        /// ProjectListLinksType.Defects as its Type; clicking it invokes ExecuteActionCommand.
        /// </summary>
        private ProjectListLandingPageDetails CreateLandingPageDetails(int count, EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.ProjectListLinksCountType type)
        {
            return new ProjectListLandingPageDetails
            {
                ValueData = Convert.ToInt32(count),
                CommandData = ExecuteActionCommand,
                Type = ProjectListLinksType.Defects,
                SecondaryType = type
            };
        }
        #endregion

        #region Command Methods
        /// <summary>
        /// Forwards only ProjectListLandingPageDetails instances; null, other subtypes and any call
        /// made while ActionCommand is unset are ignored.
        /// </summary>
        private void ExecuteActionCommand(LandingPageDetails details)
        {
            if (details != null && details is ProjectListLandingPageDetails)
            {
                if (ActionCommand != null)
                    ActionCommand(details);
            }
        }
        #endregion
        /// <summary>
        /// Clears the handler before tearing down the tile so nothing is forwarded mid-cleanup, and
        /// calls base.Cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            ActionCommand = null;
            if (_allCount != null)
            {
                _allCount.Cleanup();
                _allCount = null;
            }

            base.Cleanup();
        }
        /// <summary>
        /// Optional change hooks that have no effect unless implemented.
        /// </summary>
        partial void OnPrjIdChanging(ref System.String value);
        partial void OnPrjIdChanged();
        partial void OnTotalCountChanging(ref System.Int32 value);
        partial void OnTotalCountChanged();
    }
}
