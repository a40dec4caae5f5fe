#region Using

using GalaSoft.MvvmLight.Messaging;
using System;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Maintainer;

#endregion

namespace EvraTo.Framework.Insurance.ViewModel.Start.InsuranceMaintainer
{
    public class InsuranceMaintainerInitialScreenViewModel :
        BaseNavigationViewModel
    {
        #region Private variables

        private InsuranceDetailsCollectionViewModel _insuranceDetailCollection;

        #endregion

        #region Properties

        public InsuranceDetailsCollectionViewModel
            InsuranceDetailCollection
        {
            get => _insuranceDetailCollection;
            set
            {
                Set(() => InsuranceDetailCollection,
                    ref _insuranceDetailCollection, value);
            }
        }

        #endregion

        #region Constructors

        public InsuranceMaintainerInitialScreenViewModel() : base(
            "Insurance Maintainer", 
            "Insurance Maintainer",
            new ResourceIcon("InsuranceMaintainerGeometry"))
        {
            // The subscription is on the default Messenger instance and lasts until Cleanup
            // unregisters it with the same token.
            Messenger.Default.Register<InsuranceMaintainerPreviewViewModel>(
                this, "RefreshInititalScreen", RefreshList);
        }

        #endregion

        #region Private methods
        #region Refresh

        protected override void Refresh(object parameter)
        {
            // The collection is created on the first refresh and reused afterwards, so later
            // refreshes only reload it.
            if (InsuranceDetailCollection == null)
            {
                InsuranceDetailCollection = new InsuranceDetailsCollectionViewModel(NavigationContext);
            }
            InsuranceDetailCollection.Refresh();
            base.Refresh(parameter);
        }

        #endregion

        #region Utilities

        #region Refresh List

        private void RefreshList(InsuranceMaintainerPreviewViewModel item)
        {
            // The message payload is passed on as the refresh parameter. Refresh uses it only for
            // the base call, so only the message's arrival matters here.
            Refresh(item);
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            if (_insuranceDetailCollection != null)
            {
                _insuranceDetailCollection.Cleanup();
                _insuranceDetailCollection = null;
            }
            // Unregisters with the same token and a delegate to the same RefreshList method used
            // at registration.
            Messenger.Default.Unregister(this, "RefreshInititalScreen" , new System.Action<InsuranceMaintainerPreviewViewModel>(RefreshList));
            base.Cleanup();
        }
        #endregion

        #endregion

        #endregion
    }
}
