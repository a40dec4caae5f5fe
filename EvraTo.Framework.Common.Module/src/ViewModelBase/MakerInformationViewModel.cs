/*
 * Exposes a MakerInformation record to data binding: the constructor wraps a new MakerInformation,
 * and each data property reads from and writes through to that entity, returning null, false or a
 * null date when there is none. The setters share one pattern: AddConditionalIsDirty runs only
 * when the new value differs, while a change notification is raised on each assignment as long as
 * an entity exists. Two setters also update state that depends on them. PreferredCommunication
 * refreshes IsEmail and IsFax, which the Email and Fax validation rules read. Website refreshes
 * whether TestWebisteCommand may run. Saving hands the entity to the maintainer service, and the
 * command opens the website on a background task.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.MakerMaintainer;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Derives from BaseEntityWrapper&lt;MakerInformation&gt;, which supplies the Entity,
    /// AddConditionalIsDirty, RaisePropertyChanged, AddPropertyValidation and VMService members
    /// that all the code below relies on.
    /// </summary>
    public class MakerInformationViewModel : BaseEntityWrapper<MakerInformation>
    {
        #region Fields

        private Lookup _selectedCountry;
        /// <summary>
        /// Backing field for TestWebisteCommand; it stays null until that property is first read,
        /// which is why OnWebsiteChanged checks it before refreshing.
        /// </summary>
        private RelayCommand _testWebisteCommand;

        #endregion Fields

        #region Properties

        /// <summary>
        /// With no entity the getter returns null and the setter drops the value without any
        /// notification; the same holds for every string property below.
        /// </summary>
        public string MakerId
        {
            get { return Entity != null ? Entity.MakerId : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by content and treats two nulls as equal, so
                    // assigning the current value (for example null over null) skips
                    // AddConditionalIsDirty but still raises the notification.
                    if (!object.Equals(Entity.MakerId, value))
                    {
                        Entity.MakerId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised outside the equality check, so bound views refresh on every
                    // assignment, changed or not.
                    RaisePropertyChanged(() => MakerId);
                }
            }
        }

        /// <summary>
        /// Required: the MakerName rule in CreateValidations reports an error for null, empty or
        /// whitespace-only names.
        /// </summary>
        public string MakerName
        {
            get { return Entity != null ? Entity.MakerName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MakerName, value))
                    {
                        Entity.MakerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerName);
                }
            }
        }

        public string FormalTitle
        {
            get { return Entity != null ? Entity.FormalTitle : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FormalTitle, value))
                    {
                        Entity.FormalTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FormalTitle);
                }
            }
        }

        public string Address
        {
            get { return Entity != null ? Entity.Address : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Address, value))
                    {
                        Entity.Address = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Address);
                }
            }
        }

        /// <summary>
        /// Required in the same way as MakerName; a Town made only of spaces also counts as blank.
        /// </summary>
        public string Town
        {
            get { return Entity != null ? Entity.Town : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Town, value))
                    {
                        Entity.Town = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Town);
                }
            }
        }

        public string PostalCode
        {
            get { return Entity != null ? Entity.PostalCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PostalCode, value))
                    {
                        Entity.PostalCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PostalCode);
                }
            }
        }

        public string State
        {
            get { return Entity != null ? Entity.State : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.State, value))
                    {
                        Entity.State = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => State);
                }
            }
        }

        /// <summary>
        /// CountryId and CountryName are set independently, and the Country rule reports blank when
        /// either one is empty, so both must be filled.
        /// </summary>
        public string CountryId
        {
            get { return Entity != null ? Entity.CountryId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryId);
                }
            }
        }

        public string CountryName
        {
            get { return Entity != null ? Entity.CountryName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryName, value))
                    {
                        Entity.CountryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryName);
                }
            }
        }

        public string IMONumber
        {
            get { return Entity != null ? Entity.IMONumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IMONumber, value))
                    {
                        Entity.IMONumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IMONumber);
                }
            }
        }

        /// <summary>
        /// Nullable, so the getter returns null both when there is no entity and when the entity
        /// has no date; callers cannot tell these cases apart.
        /// </summary>
        public DateTime? ExpiryDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ExpiryDate; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both nullable values, so null against null counts as
                    // equal and two dates are compared by value.
                    if (!object.Equals(Entity.ExpiryDate, value))
                    {
                        Entity.ExpiryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpiryDate);
                }
            }
        }

        /// <summary>
        /// Returns false when there is no entity, which looks the same as an inactive entity.
        /// </summary>
        public bool IsActive
        {
            get { return Entity != null ? Entity.IsActive : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        public string PreferredCommunication
        {
            get { return Entity != null ? Entity.PreferredCommunication : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PreferredCommunication, value))
                    {
                        Entity.PreferredCommunication = value;
                        AddConditionalIsDirty();
                        // Called only on a real change and before the PreferredCommunication
                        // notification, so IsEmail and IsFax are re-read from the new value.
                        OnPreferredCommunicationChanged();
                    }
                    RaisePropertyChanged(() => PreferredCommunication);
                }
            }
        }

        /// <summary>
        /// Required only while IsEmail is true; the Email rule in CreateValidations ignores a blank
        /// Email otherwise.
        /// </summary>
        public string Email
        {
            get { return Entity != null ? Entity.Email : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Email, value))
                    {
                        Entity.Email = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Email);
                }
            }
        }

        public string Telephone
        {
            get { return Entity != null ? Entity.Telephone : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Telephone, value))
                    {
                        Entity.Telephone = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Telephone);
                }
            }
        }

        public string Mobile
        {
            get { return Entity != null ? Entity.Mobile : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Mobile, value))
                    {
                        Entity.Mobile = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Mobile);
                }
            }
        }

        public string Note
        {
            get { return Entity != null ? Entity.Note : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Note, value))
                    {
                        Entity.Note = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Note);
                }
            }
        }

        /// <summary>
        /// Required only while IsFax is true, the counterpart of the Email rule.
        /// </summary>
        public string Fax
        {
            get { return Entity != null ? Entity.Fax : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Fax, value))
                    {
                        Entity.Fax = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Fax);
                }
            }
        }

        public string Website
        {
            get { return Entity != null ? Entity.Website : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Website, value))
                    {
                        Entity.Website = value;
                        AddConditionalIsDirty();
                        // CanTestWebsite depends on Website being non-blank, so the command's
                        // enabled state has to be refreshed whenever Website changes.
                        OnWebsiteChanged();
                    }
                    RaisePropertyChanged(() => Website);
                }
            }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Always wraps a new, empty MakerInformation; the caller chooses only isStartMarkingDirty,
        /// and the other base arguments are fixed at true.
        /// </summary>
        public MakerInformationViewModel(INavigationContext context, bool isStartMarkingDirty)
    : base(new MakerInformation(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor, so Entity is already in place when it executes.
            OnInitialised();
        }

        #endregion Constructor

        #region Notifications

        /// <summary>
        /// When Preferred Communication is changed
        /// </summary>
        private void OnPreferredCommunicationChanged()
        {
            // IsEmail and IsFax have no backing fields, so they must be announced whenever
            // PreferredCommunication changes; otherwise bindings keep showing the old result.
            RaisePropertyChanged(() => IsEmail);
            RaisePropertyChanged(() => IsFax);
        }

        private void OnWebsiteChanged()
        {
            // If the command has never been read, nothing is bound to it yet and there is nothing
            // to refresh.
            if (_testWebisteCommand != null)
            {
                _testWebisteCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion Notifications

        #region Boolean Properties

        public bool IsEmail
        {
            // True only when PreferredCommunication is non-blank and exactly equals the key string
            // EnumsHelper returns for Email; string == compares ordinally and is case-sensitive.
            get { return !string.IsNullOrWhiteSpace(PreferredCommunication) && PreferredCommunication == EnumsHelper.GetKeyValue(PreferredCommEnum.Email); }
        }
        public bool IsFax
        {
            // Same test as IsEmail against the Fax key, so at most one of the two can be true for
            // a given value.
            get { return !string.IsNullOrWhiteSpace(PreferredCommunication) && PreferredCommunication == EnumsHelper.GetKeyValue(PreferredCommEnum.Fax); }
        }
        #endregion Boolean Properties

        #region Commands

        public RelayCommand TestWebisteCommand
        {
            get
            {
                // Built on first read and reused afterwards, with CanTestWebsite as its
                // can-execute check.
                return _testWebisteCommand
                    ?? (_testWebisteCommand = new RelayCommand(TestWebsite, CanTestWebsite));
            }
        }

        #endregion Commands

        #region Save

        /// <summary>
        /// Implement the Save by simple returning the base class update from from vmservice
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        protected override Task<UpdateResponse<MakerInformation>> ExecuteSave(MakerInformation entity, CancellationToken token)
        {
            // Passes the entity and token straight to SaveMakerDetail and returns that task
            // unchanged, so any error or cancellation reaches whoever awaits ExecuteSave.
            return VMService.DataService.MaintainerService.SaveMakerDetail(entity, true, token);
        }

        #endregion Save

        #region Validation

        /// <summary>
        /// Implement Update Property Validation
        /// </summary>
        private void CreateValidations()
        {
            // Each rule returns an empty string for no error and a message otherwise; the first
            // lambda names the property that the message is attached to.
            AddPropertyValidation(() => MakerName, () => string.IsNullOrWhiteSpace(MakerName) ? "Maker name cannot be blank." : string.Empty);
            AddPropertyValidation(() => Town, () => string.IsNullOrWhiteSpace(Town) ? "Town cannot be blank." : string.Empty);
            // Example: with PreferredCommunication set to the Fax key, a blank Email gives no
            // error but a blank Fax does.
            AddPropertyValidation(() => Email, () => IsEmail && string.IsNullOrWhiteSpace(Email) ? "Email cannot be blank." : string.Empty);
            AddPropertyValidation(() => Fax, () => IsFax && string.IsNullOrWhiteSpace(Fax) ? "Fax cannot be blank." : string.Empty);
            // Attached to CountryName but also checks CountryId, so a filled name with no id still
            // reports that Country cannot be blank.
            AddPropertyValidation(() => CountryName, () => string.IsNullOrWhiteSpace(CountryId) || string.IsNullOrWhiteSpace(CountryName) ? "Country cannot be blank." : string.Empty);
        }

        #endregion Validation

        #region Commands

        /// <summary>
        /// Determines whether [can test website].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can test website]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanTestWebsite()
        {
            // Disables the command for null, empty or whitespace-only addresses.
            return !string.IsNullOrWhiteSpace(Website);
        }

        private void TestWebsite()
        {
            // Guards again so that a blank Website never reaches Process.Start, even if Execute is
            // called without checking CanExecute first.
            if (!string.IsNullOrWhiteSpace(Website))
            {
                var url = Website;
                if (!url.StartsWith("http") && !url.StartsWith("\\"))
                {
                    url = "http://" + url;
                }
                // The task is not awaited, so the command returns at once and the UI thread does
                // not wait for the process to start.
                var task = StartProcessInBackground(url);
            }
        }
        #endregion Commands

        #region Helpers

        /// <summary>
        /// Creates a new task that opens the given link
        /// </summary>
        /// <param name="weblink">The web link.</param>
        /// <returns>Generated Task</returns>
        private Task<Process> StartProcessInBackground(string weblink)
        {
            // Runs Process.Start on a thread-pool task so that launching the program for the
            // address does not block the caller.
            return Task.Factory.StartNew(() =>
            {
                Process proc = null;
                // A Win32Exception, for example when no program can be found for the address, is
                // swallowed and proc stays null, so the task then completes with a null result.
                try
                {
                    proc = Process.Start(weblink);
                }
                catch (System.ComponentModel.Win32Exception)
                {
                }

                return proc;
            });
        }

        #endregion Helpers
    }
}
