/*
 * Backs the authorisation tab of a vessel management edit screen, which edits limit values on the
 * shared details view model held in Parameter. The constructor registers for a messenger
 * collection of standard limits keyed by this tab's ID. OpenCopyStandardLimits opens a dialog with
 * the same ID, so the collection that dialog sends reaches CopyStandardValues, which fills only
 * the limits the entity lacks. Refresh, after Parameter is set, lists the properties to validate
 * and subscribes to its changes, which recompute IsTabValid; Cleanup removes the registration and
 * that subscription. GetInitialDetails loads settings and global settings in parallel to fill
 * empty limits.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.DataServices.Shared.Contracts.Common;
using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Vessel.ViewModels.Start.AddEditManagement
{
    /// <summary>
    /// The constructor flag arguments and the "AUTHORISATION" title are passed to TabItemViewModel,
    /// whose meaning is defined there.
    /// </summary>
    public class VesselManagementAuthorizationViewModel : TabItemViewModel<VesselManagementDetailsViewModel>
    {
        private bool _isInViewMode;
        private bool _isOfficeLimitMandatory;
        private string _groupCurrency;

        private RelayCommand _openCopyStandardLimitsCommand;

        public bool IsInViewMode
        {
            get
            {
                return _isInViewMode;
            }
            set
            {
                Set(() => IsInViewMode, ref _isInViewMode, value);
            }
        }

        public bool IsOfficeLimitMandatory
        {
            get
            {
                return _isOfficeLimitMandatory;
            }
            set
            {
                Set(() => IsOfficeLimitMandatory, ref _isOfficeLimitMandatory, value);
            }
        }

        public string GroupCurrency
        {
            get
            {
                return _groupCurrency;
            }
            set
            {
                Set(() => GroupCurrency, ref _groupCurrency, value);
            }
        }

        public RelayCommand OpenCopyStandardLimitsCommand
        {
            get
            {
                // Created on first access and cached until Cleanup clears the field.
                return _openCopyStandardLimitsCommand ?? (_openCopyStandardLimitsCommand = new RelayCommand(OpenCopyStandardLimits, CanOpenCopyStandardLimits));
            }
        }

        #region CTOR

        public VesselManagementAuthorizationViewModel(INavigationContext context)
            : base(context, "AUTHORISATION", true, false)
        {
            // The ID token scopes the registration, so only messages sent with this tab's ID call
            // CopyStandardValues.
            Messenger.Default.Register<SpecialisedObservableCollection<CopyOfficeLimitItem>>(this, ID, CopyStandardValues);

            // The tab becomes view-only when the current user lacks the permission tied to this
            // Vessel security key.
            IsInViewMode = !VMService.ModuleService.GetSecurityKey("Vessel", "CBDC6648-38AA-4845-9890-943C4C5E710C").Permission;
            // Falls back to "USD" when global settings are null or their currency is empty or
            // whitespace.
            GroupCurrency = VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.GroupCurrency) ? VMService.ModuleService.GlobalSettings.GroupCurrency : "USD";
        }

        /// <summary>
        /// This parameterless constructor uses a design context; the sample limits below are
        /// applied only when IsInDesignMode is true.
        /// </summary>
        public VesselManagementAuthorizationViewModel()
            : base(NavigationContext.DesignContext(), "AUTHORISATION", true, false)
        {
            int authorisationVesselLimitDesign = 25000;
            int authorisationOfficeLimitDesign = 50000;
            int authorisationLimitLevel1Design = 55000;
            int authorisationLimitLevel2Design = 60000;
            int authorisationLimitLevel3Design = 70000;

            if (IsInDesignMode)
            {
                Parameter = new VesselManagementDetailsViewModel(NavigationContext.DesignContext());
                Parameter.AuthorisationVesselLimit = authorisationVesselLimitDesign;
                Parameter.AuthorisationOfficeLimit = authorisationOfficeLimitDesign;
                Parameter.AuthorisationLimitLevel1 = authorisationLimitLevel1Design;
                Parameter.AuthorisationLimitLevel2 = authorisationLimitLevel2Design;
                Parameter.AuthorisationLimitLevel3 = authorisationLimitLevel3Design;
            }
        }

        public override void Refresh(VesselManagementDetailsViewModel parameter)
        {
            if (Parameter != null)
            {
                // Reads the flag from the argument, while the guard above checks the Parameter
                // property; an editable tab is required for the limit to be mandatory.
                IsOfficeLimitMandatory = !_isInViewMode && parameter.IsOfficeLimitMandatory;
                // These four names are the set IsValidPropertyGroup checks on every change;
                // AuthorisationVesselLimit is not among them.
                PropertiesToValidate.Add(GetPropertyName(() => Parameter.AuthorisationOfficeLimit));
                PropertiesToValidate.Add(GetPropertyName(() => Parameter.AuthorisationLimitLevel1));
                PropertiesToValidate.Add(GetPropertyName(() => Parameter.AuthorisationLimitLevel2));
                PropertiesToValidate.Add(GetPropertyName(() => Parameter.AuthorisationLimitLevel3));
                Parameter.PropertyChanged += Parameter_PropertyChanged;
            }
        }

        private void CopyStandardValues(SpecialisedObservableCollection<CopyOfficeLimitItem> limits)
        {
            // Does nothing when there is no target entity or the collection is null or empty.
            if (Parameter != null && Parameter.Entity != null && limits != null && limits.Any())
            {
                // Only limits with no value on the entity are filled, so existing entries are
                // never overwritten; if several items share a type, FirstOrDefault takes the
                // first.
                if (!Parameter.Entity.AuthorisationOfficeLimit.HasValue && limits.Any(l => l.Type == StandardValueType.OfficeLimit))
                {
                    Parameter.AuthorisationOfficeLimit = limits.FirstOrDefault(l => l.Type == StandardValueType.OfficeLimit).Limit;
                }
                if (!Parameter.Entity.AuthorisationLimitLevel1.HasValue && limits.Any(l => l.Type == StandardValueType.Level1Limit))
                {
                    Parameter.AuthorisationLimitLevel1 = limits.FirstOrDefault(l => l.Type == StandardValueType.Level1Limit).Limit;
                }
                if (!Parameter.Entity.AuthorisationLimitLevel2.HasValue && limits.Any(l => l.Type == StandardValueType.Level2Limit))
                {
                    Parameter.AuthorisationLimitLevel2 = limits.FirstOrDefault(l => l.Type == StandardValueType.Level2Limit).Limit;
                }
                if (!Parameter.Entity.AuthorisationLimitLevel3.HasValue && limits.Any(l => l.Type == StandardValueType.Level3Limit))
                {
                    Parameter.AuthorisationLimitLevel3 = limits.FirstOrDefault(l => l.Type == StandardValueType.Level3Limit).Limit;
                }
            }
        }

        #endregion

        private void Parameter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            // Any property change on Parameter, not only the listed limits, triggers a full
            // revalidation of the group.
            IsTabValid = Parameter.IsValidPropertyGroup(PropertiesToValidate);
        }

        private async Task GetInitialDetails()
        {
            // The previous token is released before a new one is made, so both loads below share
            // one fresh token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            // Both loads run at once; each applies its own results, touching separate limit
            // fields.
            await Task.WhenAll(new Task[] { GetOfficeLimit(token), GetGlobalSettings(token) });
        }

        private async Task GetOfficeLimit(CancellationToken token)
        {
            SettingsDetailsResponse settingsEntity = null;

            // Busy is added before the call and removed in finally, so the pair stays balanced on
            // success, cancellation or error.
            AddIsBusy();
            try
            {
                // Settings are fetched only when the office limit is still empty.
                if (Parameter != null && !Parameter.AuthorisationOfficeLimit.HasValue)
                {
                    settingsEntity = await VMService.DataService.VesselServiceCoreAPI.GetSettings(token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Applied after busy is cleared; a cancelled call leaves settingsEntity null, so
            // nothing is written. The value goes to Parameter.Entity directly rather than through
            // the Parameter property.
            if (settingsEntity != null && Parameter != null && Parameter.Entity != null)
            {
                Parameter.Entity.AuthorisationOfficeLimit = settingsEntity.StgAuthCost;
            }
        }

        private async Task GetGlobalSettings(CancellationToken token)
        {
            GlobalSettings entity = null;

            AddIsBusy();
            try
            {
                // The token is not passed here, but a cancellation raised by the call is still
                // caught below.
                entity = await VMService.UserSessionData.GetGlobalSettings();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }


            // Each level limit is copied from global settings only if Parameter has no value for
            // it, keeping user-entered levels intact.
            if (entity != null && Parameter != null && Parameter.Entity != null)
            {
                if (!Parameter.AuthorisationLimitLevel1.HasValue)
                {
                    Parameter.Entity.AuthorisationLimitLevel1 = entity.PrchAuthLimit1;
                }

                if (!Parameter.AuthorisationLimitLevel2.HasValue)
                {
                    Parameter.Entity.AuthorisationLimitLevel2 = entity.PrchAuthLimit2;
                }

                if (!Parameter.AuthorisationLimitLevel3.HasValue)
                {
                    Parameter.Entity.AuthorisationLimitLevel3 = entity.PrchAuthLimit3;
                }
            }
        }

        private bool CanOpenCopyStandardLimits()
        {
            // The command is always executable, also in view mode.
            return true;
        }

        private void OpenCopyStandardLimits()
        {
            // Passing ID lets the dialog send its result with the token this view model registered
            // under.
            VMService.ModuleNavigationService.Vessel.NavigateToCopyStandardLimitsDialog(NavigationContext, ID);
        }

        public override void Cleanup()
        {
            // Unregisters with the same token and handler used in the constructor.
            Messenger.Default.Unregister<SpecialisedObservableCollection<CopyOfficeLimitItem>>(this, ID, CopyStandardValues);

            if (Parameter != null)
            {
                Parameter.PropertyChanged -= Parameter_PropertyChanged;
            }

            // Clearing the field makes a later access build a new command.
            _openCopyStandardLimitsCommand = null;
            base.Cleanup();
        }
    }
}
