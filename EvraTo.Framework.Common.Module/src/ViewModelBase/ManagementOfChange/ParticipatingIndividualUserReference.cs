/*
 * Represents one reference tag of a participating individual; its command passes the tag's
 * ReferenceType to whatever navigation handler the owner has assigned, such as the one set by
 * SetReferenceAction.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.ManagementOfChange
{
    public partial class ParticipatingIndividualUserReference : BaseViewModel
    {
        #region Events
        public Action<string> CloseAndNavigateToInvolvement;
        #endregion

        #region Private Fields
        private string _involvementTagColor;
        private string _referenceType;
        private RelayCommand _involvementNavigationCommand;
        #endregion

        #region Command

        public RelayCommand InvolvementNavigationCommand
        {
            get { return _involvementNavigationCommand ?? (_involvementNavigationCommand = new RelayCommand(InvolvementNavigation)); }
        }


        #endregion

        #region Events

        /// <summary>
        /// Does nothing while no handler is assigned, for example before the owner calls
        /// SetReferenceAction.
        /// </summary>
        private void InvolvementNavigation()
        {
            if (this.CloseAndNavigateToInvolvement != null)
            {
                this.CloseAndNavigateToInvolvement(this.ReferenceType);
            }
        }

        #endregion
    }
}
