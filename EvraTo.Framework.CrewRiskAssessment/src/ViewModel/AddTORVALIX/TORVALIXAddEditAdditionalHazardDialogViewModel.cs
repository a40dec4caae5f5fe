/*
 * Edits one additional hazard in a dialog and hands the result back by messenger. Refresh reads
 * the navigation parameter: without a hazard entity it opens in add mode on a blank one, otherwise
 * in edit mode on the result of GetClone. InitiateHazardData wraps that entity in a view model and
 * wires its change events to RaiseCommandChanges, so AddCommand is enabled only while the hazard
 * is dirty. AddHazard requires validation and all four initial likelihood and severity values,
 * then sends the entity with the popup origin as the message token and closes.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.ComponentModel;
using System.Windows;
using EvraTo.Contracts.Custom.OfficeSafetyAnalysis;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewRiskAssessment.ViewModel.AddTORVALIX
{
    public class TORVALIXAddEditAdditionalHazardDialogViewModel : BaseNavigationViewModel
    {
        private TorvalixHazardDetail _hazardEntity;
        /// <summary>
        /// Kept from Refresh; AddHazard reads its PopupOrigin as the messenger token.
        /// </summary>
        private TorvalixNavigationParameter _navigationParameter = null;
        private TorvalixHazardDetailViewModel _sharedObject;
        private RelayCommand _addCommand;
        public TorvalixHazardDetailViewModel SharedObject
        {
            get
            {
                return _sharedObject;
            }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }
        public RelayCommand AddCommand
        {
            get
            {
                return _addCommand ?? (_addCommand = new RelayCommand(AddHazard, CanAddHazard));
            }
        }
        public TORVALIXAddEditAdditionalHazardDialogViewModel() : base("Additional Hazards", "Additional Hazards", null)
        {
        }
        private bool CanAddHazard()
        {
            // Enabled only once the hazard view model reports itself dirty.
            return SharedObject != null && SharedObject.IsDirty;
        }

        private void AddHazard()
        {
            if (SharedObject != null && SharedObject.Validate())
            {
                if (SharedObject != null)
                {
                    // In add mode the new hazard is explicitly marked as not deleted before it is
                    // sent.
                    if (_hazardEntity == null)
                    {
                        SharedObject.IsDeleted = false;
                    }
                    // All four initial values must be non-blank, e.g. an initial likelihood picked
                    // without a severity shows the alert and keeps the dialog open.
                    if (string.IsNullOrWhiteSpace(SharedObject.InitialLikelihoodId) || string.IsNullOrWhiteSpace(SharedObject.InitialLikelihoodDescription) || string.IsNullOrWhiteSpace(SharedObject.InitialSeverityId) || string.IsNullOrWhiteSpace(SharedObject.InitialSeverityDescription))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Critical, "Likelihood, severity, risk factor cannot be blank.");
                    }
                    else
                    {
                        // The entity goes to whichever receiver registered with the popup origin
                        // as token, and only then does the dialog close.
                        Messenger.Default.Send(SharedObject.Entity, _navigationParameter.PopupOrigin);
                        CloseAfterSave();
                    }
                }
            }
            else
            {
                // When validation fails, an alert appears only if a current likelihood or severity
                // value is blank; other failures show no alert here.
                if (string.IsNullOrWhiteSpace(SharedObject.LikelihoodId) || string.IsNullOrWhiteSpace(SharedObject.LikelihoodDescription) || string.IsNullOrWhiteSpace(SharedObject.SeverityId) || string.IsNullOrWhiteSpace(SharedObject.SeverityDescription))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Critical, "Likelihood, severity, risk factor cannot be blank.");
                }
            }
        }
        private void InitiateHazardData()
        {
            if (_hazardEntity == null)
            {
                SharedObject = new TorvalixHazardDetailViewModel(new TorvalixHazardDetail(), NavigationContext, false);
            }
            else
            {
                if (_hazardEntity != null)
                {
                    // Edit mode wraps the object GetClone returns rather than the passed entity.
                    var hazardEntity = _hazardEntity.GetClone();
                    SharedObject = new TorvalixHazardDetailViewModel(hazardEntity, NavigationContext, false);
                }
            }
            SharedObject.IsAdditionalHazard = true;
            SharedObject.InitialiseHazardAnswers();
            // Both subscriptions re-query CanAddHazard, so each edit enables or disables Add as it
            // happens; SetStartMarkDirty is called after all setup.
            SharedObject.PropertyChanged += OnSelectedHazardPropertyChanged;
            SharedObject.ExternalRaiseCommand += RaiseCommandChanges;
            SharedObject.SetStartMarkDirty();
        }
        private void OnSelectedHazardPropertyChanged(object sender, PropertyChangedEventArgs eventOccurred)
        {
            RaiseCommandChanges();
        }
        protected override void Refresh(object parameter)
        {
            _navigationParameter = (parameter as TorvalixNavigationParameter);
            // A SharedObject of any other type counts as no entity and opens add mode.
            _hazardEntity = _navigationParameter != null && _navigationParameter.SharedObject != null ? _navigationParameter.SharedObject as TorvalixHazardDetail : null;

            if (_hazardEntity == null)
            {
                Title = "Add Hazard";
                Description = "Add Hazard";
            }
            else
            {
                Title = "Edit Hazard";
                Description = "Edit Hazard";
            }
            InitiateHazardData();
        }

        public override void RaiseCommandChanges()
        {
            // Reading AddCommand builds the command when its field is null.
            if (AddCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            _addCommand = null;

            // The working hazard view model is cleaned and dropped; the entity reference is only
            // released.
            if (SharedObject != null)
            {
                SharedObject.Cleanup();
                SharedObject = null;
            }

            if (_hazardEntity != null)
            {
                _hazardEntity = null;
            }
            base.Cleanup();
        }
    }
}
