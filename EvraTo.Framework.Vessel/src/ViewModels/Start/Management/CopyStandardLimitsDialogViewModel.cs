/*
 * Backs a dialog that fetches the global purchase authorisation limits and returns them to whoever
 * opened it. Refresh takes the caller's id from the parameter and makes sure the StandardLimits
 * collection exists. It then starts GetGlobalSettings without awaiting it, and that task fills the
 * collection once the settings arrive. Save publishes the collection over the MVVM Light
 * Messenger, using the caller's id as the token, and then closes the dialog. Cleanup releases the
 * collection and the command.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;
using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Management
{
    /// <summary>
    /// Represents a <see cref="BaseNavigationViewModel"/> implementation that is used every time a new Copy Standard
    /// Limits Dialog is shown. This dialog is known as Copy Standard Limits Dialog
    /// </summary>
    public class CopyStandardLimitsDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set only when the refresh parameter is a string. Save uses it as the Messenger token, so
        /// only recipients registered with that same token get the limits.
        /// </summary>
        private string _parentId;
        private decimal? _level1;
        private decimal? _level2;
        private decimal? _level3;
        private decimal? _officeLimit;
        /// <summary>
        /// Created once in InitialiseStandardLimits and filled by GetGlobalSettings. Cleanup
        /// disposes it and sets it to null.
        /// </summary>
        private SpecialisedObservableCollection<CopyOfficeLimitItem> _standardLimits;
        private RelayCommand _saveCommand;

        #region Properties
        public decimal? Level1
        {
            get { return _level1; }
            set { Set(() => Level1, ref _level1, value); }
        }

        public decimal? Level2
        {
            get { return _level2; }
            set { Set(() => Level2, ref _level2, value); }
        }
        
        public decimal? Level3
        {
            get { return _level3; }
            set { Set(() => Level3, ref _level3, value); }
        }

        public decimal? OfficeLimit
        {
            get { return _officeLimit; }
            set { Set(() => OfficeLimit, ref _officeLimit, value); }
        }
        
        public SpecialisedObservableCollection<CopyOfficeLimitItem> StandardLimits
        {
            get { return _standardLimits; }
            set { Set(() => StandardLimits, ref _standardLimits, value); }
        }

        /// <summary>
        /// Built on first read. Cleanup clears it, so a later read builds a new command. CanSave
        /// always returns true, so the command is always enabled.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        #endregion

        #region Constructors
        /// <inheritdoc />
        public CopyStandardLimitsDialogViewModel()
            : base("Copy Standard Limits", "Copy Standard Limits", null)
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Methods
        /// <inheritdoc />
        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);

            // The collection must exist before the settings fetch finishes, because
            // GetGlobalSettings only adds items to a non-null collection.
            InitialiseStandardLimits();
            
            // The task is started but not awaited, so Refresh returns while the settings are still
            // loading.
            var proc = GetGlobalSettings();
        }

        private void ExtractParameters(object parameter)
        {
            if (parameter is string)
                _parentId = Convert.ToString(parameter);
        }

        private async Task GetGlobalSettings()
        {
            GlobalSettings globalSettings = null;
            // The previous cancellation token is released before a new one is created, so an
            // earlier pending operation can be cancelled when the dialog refreshes again.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            AddIsBusy();

            try
            {
                globalSettings = await VMService.UserSessionData.GetGlobalSettings();
            }
            catch (OperationCanceledException)
            {
                // The operation has been cancelled
            }
            finally
            {
                RemoveIsBusy();
            }

            // If the fetch was cancelled, globalSettings stays null and nothing is added. The
            // collection check covers Cleanup having run while the fetch was awaited.
            if (globalSettings != null && _standardLimits != null)
            {
                // The global fields are numbered one higher than the levels: PrchAuthLimit1
                // becomes the office limit, 2 becomes Level 1, 3 becomes Level 2 and 4 becomes
                // Level 3.
                _standardLimits.Add(new CopyOfficeLimitItem(NavigationContext, "Office Limit", globalSettings.PrchAuthLimit1, StandardValueType.OfficeLimit));
                _standardLimits.Add(new CopyOfficeLimitItem(NavigationContext, "Level 1 Limit", globalSettings.PrchAuthLimit2, StandardValueType.Level1Limit));
                _standardLimits.Add(new CopyOfficeLimitItem(NavigationContext, "Level 2 Limit", globalSettings.PrchAuthLimit3, StandardValueType.Level2Limit));
                _standardLimits.Add(new CopyOfficeLimitItem(NavigationContext, "Level 3 Limit", globalSettings.PrchAuthLimit4, StandardValueType.Level3Limit));
            }
        }

        private void InitialiseStandardLimits()
        {
            if (_standardLimits == null)
            {
                StandardLimits = new SpecialisedObservableCollection<CopyOfficeLimitItem>(NavigationContext);
            }
        }

        private bool CanSave()
        {
            return true;
        }

        private void Save()
        {
            // Sends the whole collection as it is now, including any edits the user made to its
            // items.
            Messenger.Default.Send(_standardLimits, _parentId);

            CloseAfterSave();
        }
        #endregion
        #region Cleanup method
        /// <inheritdoc />
        public override void Cleanup()
        {
            // The collection's own Cleanup runs before the field is cleared, and base.Cleanup runs
            // last.
            if (_standardLimits != null)
            {
                _standardLimits.Cleanup();
                _standardLimits = null;
            }

            _saveCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
