/*
 * Lets the user mark third-party crew rows in a list and hands the marked rows back to the screen
 * that opened the dialog. Refresh stores the parent id, and the add command is enabled once any
 * row is dirty. Adding sends the dirty rows' entities through the MvvmLight Messenger, with a
 * token made of the parent id followed by "ThirdPartyMembers", then closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.ThirdPartyCrew;
using EvraTo.Framework.Common.Module.ViewModel.ThirdPartyCrew;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using CrewResource = EvraTo.Framework.Resource.Module.ViewModel.CommonAddThirdPartyCrew.CommonAddThirdPartyCrewDialogResources;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonAddThirdPartyCrew
{
    public partial class CommonAddThirdPartyCrewDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Prefix of the messenger token, so the rows reach listeners registered under this
        /// parent's id.
        /// </summary>
        private string _parentId;
        private CommonAddThirdPartyCrewCollectionViewModel _thirdPartyCrewList;
        private RelayCommand _addThirdPartyCrewCommand;

        public RelayCommand AddThirdPartyCrewCommand => _addThirdPartyCrewCommand ?? (_addThirdPartyCrewCommand = new RelayCommand(AddThirdPartyCrew, CanAddThirdPartyCrew));

        /// <summary>
        /// Builds the crew rows list the grid edits; a changed row re-evaluates the add command.
        /// </summary>
        protected override void Initialise()
        {
            ThirdPartyCrewList = new CommonAddThirdPartyCrewCollectionViewModel(NavigationContext);
            ThirdPartyCrewList.RaiseExternalCommandChanges = RaiseCommandChanges;
        }

        protected override void Refresh(object parameter)
        {
            // Any other parameter type leaves _parentId unchanged; the base refresh runs in both
            // cases.
            if (parameter is CommonViewNavigationParameter viewNavigationParameter)
            {
                _parentId = viewNavigationParameter.ParentId;
            }
            base.Refresh(parameter);
        }

        public override void RaiseCommandChanges()
        {
            AddThirdPartyCrewCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        private bool CanAddThirdPartyCrew()
        {
            // A row counts as chosen when it is dirty; with no dirty row the add command is
            // disabled.
            return ThirdPartyCrewList != null && ThirdPartyCrewList.Any(x => x.IsDirty);
        }
         
        private void AddThirdPartyCrew()
        {
            // Sends the rows' entities rather than the row view models, in list order.
            List<ThirdPartyCrewSearchResponse> resultList = ThirdPartyCrewList.Where(x => x.IsDirty)
                .Select(x => x.Entity)
                .ToList();
            Messenger.Default.Send(resultList, $"{_parentId}ThirdPartyMembers");
            CloseAfterSave();
        }

        public override void Cleanup()
        {
            if (_thirdPartyCrewList != null)
            {
                // Dirty flags are cleared before each row is cleaned up, and the collection itself
                // is cleaned up last.
                _thirdPartyCrewList.ForEach(x => x.ClearIsDirty());
                _thirdPartyCrewList.ForEach(x => x.Cleanup());
                _thirdPartyCrewList.Cleanup();
                _thirdPartyCrewList = null;
            }
            _addThirdPartyCrewCommand = null;
            base.Cleanup();
        }

        public CommonAddThirdPartyCrewCollectionViewModel ThirdPartyCrewList
        {
            get { return _thirdPartyCrewList; }
            set
            {
                _thirdPartyCrewList = value;
                RaisePropertyChanged(() => ThirdPartyCrewList);
            }
        }
    }
}
