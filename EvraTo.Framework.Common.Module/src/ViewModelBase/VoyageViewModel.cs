/*
 * Wraps a Voyage entity for data binding. Each property reads through to the entity and returns
 * null or a default when there is none. A set writes back only on a real change, then calls
 * AddConditionalIsDirty, and raises change notification on every set. Start and end dates notify
 * each other because their validation rules compare the two. AddValidations registers per-property
 * rules that return a message or null, including a format check on the voyage code.
 * ValidateVoyageNoAndSaveAsync chains that format check, the owner's asynchronous
 * IsValitalteFenNoAsync check and the owner's SaveIfVoyageNoValid callback, and Cleanup detaches
 * both delegates.
 */
using System;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VoyageViewModel : BaseEntityWrapper<Voyage>
    {
        /// <summary>
        /// Editable whenever an entity exists, unless IsVoyageEditable is explicitly false. A null
        /// flag counts as editable, and no entity means not editable.
        /// </summary>
        public bool CanEditDetails
        {
            get { return Entity != null && (!Entity.IsVoyageEditable.HasValue || Entity.IsVoyageEditable.Value); }
        }
        #region Properties
        public bool? IsVoyageEditable
        {
            get { return Entity == null ? null : Entity.IsVoyageEditable; }
            set
            {
                if (Entity != null)
                {
                    // The comparer's object overload treats two nulls as equal and one null as
                    // different. For boxed non-string values such as this bool? it falls back to
                    // the values' own Equals, so the ignore-case setting has no effect here.
                    if (!StringComparer.OrdinalIgnoreCase.Equals(Entity.IsVoyageEditable, value))
                    {
                        Entity.IsVoyageEditable = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, but only while an entity exists.
                    // With no entity the set is dropped without notification.
                    RaisePropertyChanged(() => IsVoyageEditable);
                }
            }
        }
        public decimal? Crew
        {
            get { return Entity == null ? null : Entity.Crew; }
            set
            {
                if (Entity != null)
                {
                    // Same change test as IsVoyageEditable, so setting 3 over 3 skips
                    // AddConditionalIsDirty but still notifies.
                    if (!StringComparer.OrdinalIgnoreCase.Equals(Entity.Crew, value))
                    {
                        Entity.Crew = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Crew);
                }
            }
        }
        public DateTime? EndDate
        {
            get { return Entity == null ? null : Entity.EndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!StringComparer.OrdinalIgnoreCase.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                        // Also notifies StartDate, because the StartDate rule compares against
                        // EndDate. This happens only when EndDate actually changed.
                        OnEndDateChanged();
                    }

                    RaisePropertyChanged(() => EndDate);
                }
            }
        }
        public bool? IsDeleted
        {
            get { return Entity == null ? null : Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    if (!StringComparer.OrdinalIgnoreCase.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public decimal? Pax
        {
            get { return Entity == null ? null : Entity.Pax; }
            set
            {
                if (Entity != null)
                {
                    if (!StringComparer.OrdinalIgnoreCase.Equals(Entity.Pax, value))
                    {
                        Entity.Pax = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Pax);
                }
            }
        }
        public DateTime? StartDate
        {
            get { return Entity == null ? null : Entity.StartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!StringComparer.OrdinalIgnoreCase.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                        // Also notifies EndDate, because the EndDate rule compares against
                        // StartDate.
                        OnStartDateChanged();
                    }

                    RaisePropertyChanged(() => StartDate);
                }
            }
        }
        public decimal? Supernumeraries
        {
            get { return Entity == null ? null : Entity.Supernumeraries; }
            set
            {
                if (Entity != null)
                {
                    if (!StringComparer.OrdinalIgnoreCase.Equals(Entity.Supernumeraries, value))
                    {
                        Entity.Supernumeraries = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Supernumeraries);
                }
            }
        }
        public decimal? UtcDiffForEndDate
        {
            get { return Entity == null ? null : Entity.UtcDiffForEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!StringComparer.OrdinalIgnoreCase.Equals(Entity.UtcDiffForEndDate, value))
                    {
                        Entity.UtcDiffForEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UtcDiffForEndDate);
                }
            }
        }
        public decimal? UtcDiffForStartDate
        {
            get { return Entity == null ? null : Entity.UtcDiffForStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!StringComparer.OrdinalIgnoreCase.Equals(Entity.UtcDiffForStartDate, value))
                    {
                        Entity.UtcDiffForStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UtcDiffForStartDate);
                }
            }
        }
        #endregion

        #region Delegate
        /// <summary>
        /// Supplied by the owner; it receives the voyage code and resolves to true when the code is
        /// accepted. It is consulted only after the local format check passes, and null skips the
        /// remote check.
        /// </summary>
        public Func<string, Task<bool>> IsValitalteFenNoAsync;
        /// <summary>
        /// Runs only after IsValitalteFenNoAsync has returned true.
        /// </summary>
        public Action SaveIfVoyageNoValid;
        #endregion

        #region fields
        /// <summary>
        /// True only while the IsValitalteFenNoAsync call is being awaited.
        /// </summary>
        private bool _isValidating;
        /// <summary>
        /// Result of the last remote code check. It is null before or during a check or when the
        /// check was skipped; otherwise it holds the delegate's answer.
        /// </summary>
        private bool? _isValitalteFenNo;
        public string PosID;
        private Lookup _selectedStartUTC;
        private Lookup _selectedEndUTC;
        private string _portBegName;
        private string _portEndName;
        private int _certificateReceiviedCount;
        private bool _showCertificateIndication;
        /// <summary>
        /// While true, ValidateVoyageNoAndSaveAsync stops after the format check and neither calls
        /// the remote check nor saves.
        /// </summary>
        private bool _isFirstValidation = true;
        /// <summary>
        /// Matches any run of characters outside ASCII letters and digits, and a code is
        /// well-formed only when there is no match. For example, "AB12" passes while "AB-12" and
        /// "AB 12" fail.
        /// </summary>
        private Regex regexVoyageNo = new Regex(@"[^0-9a-zA-Z]+", RegexOptions.IgnoreCase);
        #endregion

        #region ctor
        /// <summary>
        /// Wraps the given voyage. OnInitialised runs after the base constructor has taken the
        /// entity, so it can read Entity.
        /// </summary>
        public VoyageViewModel(Voyage entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Starts from a new empty Voyage and differs from the other constructor only in passing
        /// true as the base's third argument.
        /// </summary>
        public VoyageViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new Voyage(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion

        #region Event Handler
        private void OnEndDateChanged()
        {
            RaisePropertyChanged(() => StartDate);
        }

        private void OnStartDateChanged()
        {
            RaisePropertyChanged(() => EndDate);
        }
        #endregion

        #region Expose Methods

        public string Id
        {
            get { return Entity != null ? Entity.Id : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Id, value))
                    {
                        Entity.Id = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Id);
                }
            }
        }

        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Formats the start port from Port: country id "XX" with name "Port A" yields "XX - Port
        /// A", and a blank name yields just "XX". A missing Port or a blank country id yields null
        /// even when a name is present.
        /// </summary>
        public string PortBegName
        {
            get { return Entity == null || Entity.Port == null || string.IsNullOrWhiteSpace(Entity.Port.StartPortCountryId) ? null : !string.IsNullOrWhiteSpace(Entity.Port.StartPortName) ? Entity.Port.StartPortCountryId + " - " + Entity.Port.StartPortName : Entity.Port.StartPortCountryId; }
        }

        /// <summary>
        /// Same rule as PortBegName, read from Port1 and its end-port fields.
        /// </summary>
        public string PortEndName
        {
            get { return Entity == null || Entity.Port1 == null || string.IsNullOrWhiteSpace(Entity.Port1.EndPortCountryId) ? null : !string.IsNullOrWhiteSpace(Entity.Port1.EndPortName) ? Entity.Port1.EndPortCountryId + " - " + Entity.Port1.EndPortName : Entity.Port1.EndPortCountryId; }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _viewVoyageOrderCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand ViewVoyageOrderCommand
        {
            get
            {
                // Created on first access and cached, so bindings get the same command instance
                // every time.
                return _viewVoyageOrderCommand ?? (_viewVoyageOrderCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ViewVoyageOrder));
            }
        }
        private void ViewVoyageOrder()
        {
            // The dialog receives the vessel and voyage ids under the keys "VesselId" and "VoyId".
            // Either may be null when there is no entity.
            var queryStringParam = new System.Collections.Generic.Dictionary<string, object>() { { "VesselId", VesselId }, { "VoyId", Id } };
            VMService.ModuleNavigationService.VoyageReporting.OpenViewSpeedOrderDialog(NavigationContext, queryStringParam);
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _navigateViewCertificateCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand NavigateViewCertificateCommand
        {
            get
            {
                return _navigateViewCertificateCommand ?? (_navigateViewCertificateCommand = new GalaSoft.MvvmLight.Command.RelayCommand(NavigateToViewCertificateDialog));
            }
        }

        /// <summary>
        /// Overrides the base save step and forwards the entity and cancellation token to the
        /// vessel service's SaveVoyage.
        /// </summary>
        protected override Task<UpdateResponse<Voyage>> ExecuteSave(Voyage entity, CancellationToken token)
        {
            return VMService.DataService.VesselServiceCoreAPI.SaveVoyage(entity, true, token);
        }

        #endregion

        #region private methods
        /// <summary>
        /// Registers one rule per property, and each rule returns an error message or null when the
        /// value is valid.
        /// </summary>
        private void AddValidations()
        {
            // Blank is checked first, so an empty code reports the blank message rather than the
            // format message.
            AddPropertyValidation(() => Code, () =>
            string.IsNullOrWhiteSpace(Code) ? "Voyage no. cannot be blank" :
            !IsValitalteFenNo(Code) ? "Special characters are not allowed" : null);

            AddPropertyValidation(() => StartPort, () => string.IsNullOrWhiteSpace(StartPort) ? "From port cannot be blank." : null);

            // The comparison is lifted: when EndDate is null, StartDate > EndDate is false, so
            // only the blank check can fail.
            AddPropertyValidation(() => StartDate, () =>
                    StartDate == null ? "From date cannot be blank." :
                    StartDate > EndDate ? "From date and time cannot be greater than to date and time." : null);

            AddPropertyValidation(() => SelectedStartUTC, () => SelectedStartUTC == null ? "GMT cannot be blank" : null);

            // A null EndDate passes because a comparison with a null operand is false, which makes
            // EndDate optional.
            AddPropertyValidation(() => EndDate, () =>
                    EndDate < StartDate ? "To date and time cannot be lesser than from date and time." : null);

            // Null passes, and the allowed range is 0 to 99999 inclusive. For example, 99999
            // passes and 100000 fails.
            AddPropertyValidation(() => Supernumeraries, () =>
            {
                if (Supernumeraries.HasValue && Supernumeraries.Value < decimal.Zero)
                {
                    return "No. of passenger cannot be less than zero";
                }
                else if (Supernumeraries.HasValue && Supernumeraries.Value > new decimal(99999))
                {
                    return string.Format("No. of passenger cannot be greater than {0}", 99999);
                }

                return null;
            });

            // Same null handling and 0 to 99999 bounds as Supernumeraries.
            AddPropertyValidation(() => Crew, () =>
            {
                if (Crew.HasValue && Crew.Value < decimal.Zero)
                {
                    return "No. of crew cannot be less than zero";
                }
                else if (Crew.HasValue && Crew.Value > new decimal(99999))
                {
                    return string.Format("No. of crew cannot be greater than {0}", 99999);
                }

                return null;
            });
        }

        /// <summary>
        /// Clears the last result, then proceeds only if the code passes the format check,
        /// _isFirstValidation is false and the code is not blank. SaveIfVoyageNoValid runs only
        /// when the awaited check set _isValitalteFenNo to true, so a false or skipped check never
        /// saves.
        /// </summary>
        private async Task ValidateVoyageNoAndSaveAsync()
        {
            _isValitalteFenNo = null;
            if (IsValitalteFenNo(Code))
            {
                if (!_isFirstValidation && !string.IsNullOrWhiteSpace(Code))
                {
                    await ValidateVoyageNo();
                    if (_isValitalteFenNo == true && SaveIfVoyageNoValid != null)
                    {
                        SaveIfVoyageNoValid();
                    }
                }
            }
        }

        /// <summary>
        /// Awaits IsValitalteFenNoAsync only when the format check passes and a delegate is
        /// attached. Otherwise the result stays null.
        /// </summary>
        private async Task ValidateVoyageNo()
        {
            _isValitalteFenNo = null;
            if (IsValitalteFenNo(Code) && IsValitalteFenNoAsync != null)
            {
                _isValidating = true;
                _isValitalteFenNo = await IsValitalteFenNoAsync(Code);

                _isValidating = false;
                // Notifies Code so bindings on it re-read it once the async result is known.
                RaisePropertyChanged(() => Code);
            }
        }

        /// <summary>
        /// Returns false for null, empty or whitespace-only input. Otherwise it returns true only
        /// when regexVoyageNo finds no disallowed character.
        /// </summary>
        private bool IsValitalteFenNo(string voyageNo)
        {
            if (!string.IsNullOrWhiteSpace(voyageNo))
            {
                return !regexVoyageNo.IsMatch(voyageNo);
            }

            return false;
        }

        private void NavigateToViewCertificateDialog()
        {
            // Passes the vessel id, voyage id and voyage code together in one VoyageListParameter.
            VMService.ModuleNavigationService.VoyageReporting.NavigateToDigitalVerificationViewCertificateDialog(NavigationContext, new Common.ModuleNavigation.VoyageReporting.VoyageListParameter
            {
                VesselId = VesselId,
                VoyageId = Id,
                VoyCode = Code
            });
        }
        /// <summary>
        /// Detaches every handler from both delegates and nulls them, so the owner's callbacks are
        /// no longer referenced. It then drops the regex and the cached certificate command before
        /// the base cleans up.
        /// </summary>
        public override void Cleanup()
        {
            // After this, IsValitalteFenNo must not be called, since it relies on regexVoyageNo.
            regexVoyageNo = null;
            if (IsValitalteFenNoAsync != null)
            {
                foreach (var del in IsValitalteFenNoAsync.GetInvocationList())
                {
                    IsValitalteFenNoAsync -= (Func<string, Task<bool>>)del;
                }
                IsValitalteFenNoAsync = null;
            }

            if (SaveIfVoyageNoValid != null)
            {
                foreach (var del in SaveIfVoyageNoValid.GetInvocationList())
                {
                    SaveIfVoyageNoValid -= (Action)del;
                }
                SaveIfVoyageNoValid = null;
            }

            _navigateViewCertificateCommand = null;
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Held only in this wrapper and not on the entity, so changing it never calls
        /// AddConditionalIsDirty. Set raises a change only when the value differs.
        /// </summary>
        public Lookup SelectedStartUTC
        {
            get { return _selectedStartUTC; }
            set { Set(() => SelectedStartUTC, ref _selectedStartUTC, value); }
        }

        /// <summary>
        /// Uses object.Equals, an ordinal case-sensitive string comparison, so changing "ab1" to
        /// "AB1" counts as a change and marks the wrapper.
        /// </summary>
        public string Code
        {
            get { return Entity != null ? Entity.Code : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Code, value))
                    {
                        Entity.Code = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Code);
                }
            }
        }

        /// <summary>
        /// AddValidations requires this value, so a blank or whitespace-only port fails validation.
        /// </summary>
        public string StartPort
        {
            get { return Entity != null ? Entity.StartPort : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartPort, value))
                    {
                        Entity.StartPort = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartPort);
                }
            }
        }
    }
}
