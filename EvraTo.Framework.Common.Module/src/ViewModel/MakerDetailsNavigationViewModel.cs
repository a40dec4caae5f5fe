/*
 * Shows one maker's details and lets the user copy them as text. Refresh receives a company id,
 * replaces the current cancellation token and starts GetMakerAsync. That method clears
 * MakerDetails, marks the view busy, fetches the record from the vessel service API and stores it.
 * CopyCommand turns whatever is loaded into multi-line text and places it on the Windows
 * clipboard. Cleanup drops the command and the details before running the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel
{
    public class MakerDetailsNavigationViewModel : BaseNavigationViewModel
    {
        private static MakerDetailsNavigationViewModel _instance;

        /// <summary>
        /// Gets the one instance that the view binds to when it is created outside navigation; navigation
        /// sets the view's own view model instead.
        /// </summary>
        public static MakerDetailsNavigationViewModel Instance
        {
            // Built on the first read. Cleanup does not reset _instance, so later reads return the
            // same object, even after it has been cleaned up.
            get { return _instance ?? (_instance = new MakerDetailsNavigationViewModel()); }
        }

        #region Constructor
        #endregion


        #region Fields
        private MakerDetail _makerDetails;
        private RelayCommand _copyCommand;

        #endregion

        #region Properties
        public MakerDetail MakerDetails
        {
            get => _makerDetails;
            set => Set(() => MakerDetails, ref _makerDetails, value);
        }
        /// <summary>
        /// Built lazily. Cleanup sets the field to null, so a read after Cleanup creates a fresh
        /// command.
        /// </summary>
        public RelayCommand CopyCommand => _copyCommand ?? (_copyCommand = new RelayCommand(CopyMakerDetail));

        #endregion


        #region Methods
        /// <summary>
        /// Only a non-blank string starts a load. Null, whitespace or a parameter of any other type
        /// clears MakerDetails at once, so the view shows nothing.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter is string cmpId && !string.IsNullOrWhiteSpace(cmpId))
            {
                // The previous token is released before a new one is created, so each refresh owns
                // its own token when it starts a load.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // The task is discarded on purpose. Refresh returns straight away, and
                // MakerDetails is filled in later when the await completes.
                _ = GetMakerAsync(cmpId, token);
            }
            else
            {
                MakerDetails = null;
            }
        }
        /// <summary>
        /// Builds the text in a fixed order: name, address, one line holding town, state and post
        /// code, country description, then labelled Fax, Mobile, Telephone, Telex, Email, Website
        /// and Notes lines. Blank fields are skipped. Every line after the first starts with a
        /// newline, so a blank name makes the text begin with a line break. For example, name
        /// "Maker", town "Port" and email "m@x" give "Maker", "Port " and "Email m@x" on three
        /// lines. Nothing happens when MakerDetails is null.
        /// </summary>
        private void CopyMakerDetail()
        {
            StringBuilder makerDetails = new StringBuilder();
            if (MakerDetails != null)
            {
                if (!string.IsNullOrWhiteSpace(MakerDetails.CmpName))
                {
                    makerDetails.Append(MakerDetails.CmpName);
                }
                // Tabs, carriage returns and line feeds are removed with no space put in their
                // place. An address such as "1 Quay" + newline + "Dock" becomes "1 QuayDock" on a
                // single line.
                if (!string.IsNullOrWhiteSpace(MakerDetails.CmpAddr))
                {
                    // Stripping off all line breaks/tabs, if any
                    makerDetails.Append(Environment.NewLine + Regex.Replace(MakerDetails.CmpAddr, @"\t|\n|\r", ""));
                }
                // The line break is added once, and only if at least one of town, state or post
                // code is present. The three values then follow on that line, each with a trailing
                // space.
                if (!string.IsNullOrWhiteSpace(MakerDetails.CmpTown) || !string.IsNullOrWhiteSpace(MakerDetails.CmpState) || !string.IsNullOrWhiteSpace(MakerDetails.CmpPostCode))
                {
                    makerDetails.Append(Environment.NewLine);
                }
                if (!string.IsNullOrWhiteSpace(MakerDetails.CmpTown))
                {
                    makerDetails.Append(MakerDetails.CmpTown + " ");
                }
                if (!string.IsNullOrWhiteSpace(MakerDetails.CmpState))
                {
                    makerDetails.Append(MakerDetails.CmpState + " ");
                }
                if (!string.IsNullOrWhiteSpace(MakerDetails.CmpPostCode))
                {
                    makerDetails.Append(MakerDetails.CmpPostCode + " ");
                }
                if (!string.IsNullOrWhiteSpace(MakerDetails.CntDesc))
                {
                    makerDetails.Append(Environment.NewLine + MakerDetails.CntDesc);
                }
                if (!string.IsNullOrWhiteSpace(MakerDetails.CmpFax))
                {
                    makerDetails.Append(Environment.NewLine + "Fax " + MakerDetails.CmpFax);
                }
                if (!string.IsNullOrWhiteSpace(MakerDetails.CmpMobile))
                {
                    makerDetails.Append(Environment.NewLine + "Mobile " + MakerDetails.CmpMobile);
                }
                if (!string.IsNullOrWhiteSpace(MakerDetails.CmpTelephone))
                {
                    makerDetails.Append(Environment.NewLine + "Telephone " + MakerDetails.CmpTelephone);

                }
                if (!string.IsNullOrWhiteSpace(MakerDetails.CmpTelex))
                {
                    makerDetails.Append(Environment.NewLine + "Telex " + MakerDetails.CmpTelex);
                }
                if (!string.IsNullOrWhiteSpace(MakerDetails.CmpEmail))
                {
                    makerDetails.Append(Environment.NewLine + "Email " + MakerDetails.CmpEmail);
                }
                if (!string.IsNullOrWhiteSpace(MakerDetails.CmpWww))
                {
                    makerDetails.Append(Environment.NewLine + "Website " + MakerDetails.CmpWww);
                }
                if (!string.IsNullOrWhiteSpace(MakerDetails.CmpNote))
                {
                    makerDetails.Append(Environment.NewLine + "Notes " + MakerDetails.CmpNote);
                }
                // The clipboard is set only when the built text is not blank. With every field
                // empty, whatever the clipboard already holds is left as it is.
                if (!string.IsNullOrWhiteSpace(makerDetails.ToString()))
                {
                    System.Windows.Forms.Clipboard.SetDataObject(makerDetails.ToString());
                }
            }
        }

        /// <summary>
        /// MakerDetails is cleared before the fetch so the previous maker is not shown while the
        /// new one loads. The busy marker is removed in finally, so it is released on success, on
        /// cancellation and on any other exception. A cancelled fetch leaves MakerDetails null.
        /// Other exceptions are not caught here and end up in the task that Refresh discarded.
        /// </summary>
        private async Task GetMakerAsync(string cmpId, CancellationToken token)
        {
            MakerDetails = null;
            AddIsBusy();
            try
            {
                MakerDetails = await VMService.DataService.VesselServiceCoreAPI.GetMakerDetailsById(cmpId, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

        }

        /// <summary>
        ///   <para>Called just before this object gets discarded. Can be used to potentially dispose of whatever resources this object holds.</para>
        /// </summary>
        public override void Cleanup()
        {
            // Clearing MakerDetails goes through Set, so any view still bound to it is notified
            // before the base cleanup runs.
            _copyCommand = null;
            MakerDetails = null;
            base.Cleanup();
        }
        #endregion
    }
}
