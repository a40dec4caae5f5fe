/*
 * Wraps a VessaccompDetails entity for data binding, exposing each entity field as a property.
 * Each setter writes through to the entity, marks the wrapper dirty and raises change
 * notification. Setting VccShortCode starts a background lookup that asks the accounts service
 * whether the code is already taken, and the answer is stored in IsVccShortCodeDuplicate.
 * CreateValidations registers one rule on VccShortCode that combines that flag with blank and
 * length checks, and RemoveValidations takes the rule off again. _hasValidations keeps those two
 * calls paired so the rule is never registered twice. Partial Changing and Changed hooks let other
 * parts of the class adjust a value before it is stored or react after it changes.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Marine.Common;
using CompanyDetails = EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
namespace EvraTo.Framework.Common.Module.ViewModel.Vessel
{
    public partial class VessaccompDetailsViewModel : BaseEntityWrapper<VessaccompDetails>
    {
        /// <summary>
        /// Tracks whether the VccShortCode rule is registered, so CreateValidations and
        /// RemoveValidations each take effect only once per switch.
        /// </summary>
        private bool _hasValidations;
        /// <summary>
        /// Read by the VccShortCode rule, which raises the blank-code message only while this is
        /// true.
        /// </summary>
        private bool _canUserUpdateDetails;
        /// <summary>
        /// Holds the last answer from the duplicate-code lookup. It keeps its previous value when
        /// the code is cleared or a lookup is cancelled, because CheckShortCodeExist leaves without
        /// assigning in those cases.
        /// </summary>
        private bool _isVccShortCodeDuplicate;

        #region Properties

        public bool CanUserUpdateDetails
        {
            get => _canUserUpdateDetails;
            set => Set(() => CanUserUpdateDetails, ref _canUserUpdateDetails, value);
        }

        /// <summary>
        /// Written by CheckShortCodeExist once the service replies; the second branch of the
        /// VccShortCode rule reports a duplicate while it is true.
        /// </summary>
        public bool IsVccShortCodeDuplicate
        {
            get => _isVccShortCodeDuplicate;
            set => Set(() => IsVccShortCodeDuplicate, ref _isVccShortCodeDuplicate, value);
        }

        /// <summary>
        /// Every entity-backed property below uses the same setter pattern. Nothing happens while
        /// Entity is null, and the Changing hook may replace the incoming value by reference. Only
        /// a value that differs from the stored one is written, marks the wrapper dirty and runs
        /// the Changed hook.
        /// </summary>
        public string VesId
        {
            get => Entity?.VesId;
            set
            {
                if (Entity != null)
                {
                    // Runs before the comparison, so a value rewritten by the hook is the one that
                    // gets compared and stored.
                    OnVesIdChanging(ref value);
                    // object.Equals treats two nulls as equal and compares strings by content, so
                    // assigning the same text again does not mark the entity dirty.
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }
                    // Raised even when nothing changed, so a binding that sent a value the
                    // Changing hook rewrote is refreshed with the stored one.
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        /// <summary>
        /// Assigning a new, different code here runs OnVccShortCodeChanged and with it the
        /// duplicate lookup.
        /// </summary>
        public string VccShortCode
        {
            get => Entity?.VccShortCode;
            set
            {
                if (Entity != null)
                {
                    OnVccShortCodeChanging(ref value);
                    if (!object.Equals(Entity.VccShortCode, value))
                    {
                        Entity.VccShortCode = value;
                        AddConditionalIsDirty();
                        OnVccShortCodeChanged();
                    }
                    RaisePropertyChanged(() => VccShortCode);
                }
            }
        }

        public string VccVesName
        {
            get => Entity?.VccVesName;
            set
            {
                if (Entity != null)
                {
                    OnVccVesNameChanging(ref value);
                    if (!object.Equals(Entity.VccVesName, value))
                    {
                        Entity.VccVesName = value;
                        AddConditionalIsDirty();
                        OnVccVesNameChanged();
                    }
                    RaisePropertyChanged(() => VccVesName);
                }
            }
        }

        public string VccVcode
        {
            get => Entity?.VccVcode;
            set
            {
                if (Entity != null)
                {
                    OnVccVcodeChanging(ref value);
                    if (!object.Equals(Entity.VccVcode, value))
                    {
                        Entity.VccVcode = value;
                        AddConditionalIsDirty();
                        OnVccVcodeChanged();
                    }
                    RaisePropertyChanged(() => VccVcode);
                }
            }
        }

        public string CoyId
        {
            get => Entity?.CoyId;
            set
            {
                if (Entity != null)
                {
                    OnCoyIdChanging(ref value);
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                        OnCoyIdChanged();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        /// <summary>
        /// Nullable dates are compared with object.Equals on the boxed values, so an equal date or
        /// two nulls count as unchanged and do not mark the wrapper dirty.
        /// </summary>
        public DateTime? VccRunMgmtStart
        {
            get => Entity?.VccRunMgmtStart;
            set
            {
                if (Entity != null)
                {
                    OnVccRunMgmtStartChanging(ref value);
                    if (!object.Equals(Entity.VccRunMgmtStart, value))
                    {
                        Entity.VccRunMgmtStart = value;
                        AddConditionalIsDirty();
                        OnVccRunMgmtStartChanged();
                    }
                    RaisePropertyChanged(() => VccRunMgmtStart);
                }
            }
        }

        public DateTime? VccRunMgmtEnd
        {
            get => Entity?.VccRunMgmtEnd;
            set
            {
                if (Entity != null)
                {
                    OnVccRunMgmtEndChanging(ref value);
                    if (!object.Equals(Entity.VccRunMgmtEnd, value))
                    {
                        Entity.VccRunMgmtEnd = value;
                        AddConditionalIsDirty();
                        OnVccRunMgmtEndChanged();
                    }
                    RaisePropertyChanged(() => VccRunMgmtEnd);
                }
            }
        }

        public DateTime? VccMgmtStart
        {
            get => Entity?.VccMgmtStart;
            set
            {
                if (Entity != null)
                {
                    OnVccMgmtStartChanging(ref value);
                    if (!object.Equals(Entity.VccMgmtStart, value))
                    {
                        Entity.VccMgmtStart = value;
                        AddConditionalIsDirty();
                        OnVccMgmtStartChanged();
                    }
                    RaisePropertyChanged(() => VccMgmtStart);
                }
            }
        }

        public DateTime? VccMgmtEnd
        {
            get => Entity?.VccMgmtEnd;
            set
            {
                if (Entity != null)
                {
                    OnVccMgmtEndChanging(ref value);
                    if (!object.Equals(Entity.VccMgmtEnd, value))
                    {
                        Entity.VccMgmtEnd = value;
                        AddConditionalIsDirty();
                        OnVccMgmtEndChanged();
                    }
                    RaisePropertyChanged(() => VccMgmtEnd);
                }
            }
        }

        public string InvAddr1
        {
            get => Entity?.InvAddr1;
            set
            {
                if (Entity != null)
                {
                    OnInvAddr1Changing(ref value);
                    if (!object.Equals(Entity.InvAddr1, value))
                    {
                        Entity.InvAddr1 = value;
                        AddConditionalIsDirty();
                        OnInvAddr1Changed();
                    }
                    RaisePropertyChanged(() => InvAddr1);
                }
            }
        }

        public string InvAddr2
        {
            get => Entity?.InvAddr2;
            set
            {
                if (Entity != null)
                {
                    OnInvAddr2Changing(ref value);
                    if (!object.Equals(Entity.InvAddr2, value))
                    {
                        Entity.InvAddr2 = value;
                        AddConditionalIsDirty();
                        OnInvAddr2Changed();
                    }
                    RaisePropertyChanged(() => InvAddr2);
                }
            }
        }

        public string InvAddr3
        {
            get => Entity?.InvAddr3;
            set
            {
                if (Entity != null)
                {
                    OnInvAddr3Changing(ref value);
                    if (!object.Equals(Entity.InvAddr3, value))
                    {
                        Entity.InvAddr3 = value;
                        AddConditionalIsDirty();
                        OnInvAddr3Changed();
                    }
                    RaisePropertyChanged(() => InvAddr3);
                }
            }
        }

        public string InvAddr4
        {
            get => Entity?.InvAddr4;
            set
            {
                if (Entity != null)
                {
                    OnInvAddr4Changing(ref value);
                    if (!object.Equals(Entity.InvAddr4, value))
                    {
                        Entity.InvAddr4 = value;
                        AddConditionalIsDirty();
                        OnInvAddr4Changed();
                    }
                    RaisePropertyChanged(() => InvAddr4);
                }
            }
        }

        /// <summary>
        /// Company is compared with object.Equals, so unless CompanyDetails overrides Equals, a
        /// different instance with the same content still counts as a change.
        /// </summary>
        public CompanyDetails Company
        {
            get => Entity?.Company;
            set
            {
                if (Entity != null)
                {
                    OnCompanyChanging(ref value);
                    if (!object.Equals(Entity.Company, value))
                    {
                        Entity.Company = value;
                        AddConditionalIsDirty();
                        OnCompanyChanged();
                    }
                    RaisePropertyChanged(() => Company);
                }
            }
        }

        #endregion


        /// <summary>
        /// Passes true for isStartMarkingDirty, so edits are tracked as dirty from the start.
        /// </summary>
        public VessaccompDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Always wraps a fresh VessaccompDetails; the base call receives the flag that decides
        /// whether edits are marked dirty from the start.
        /// </summary>
        public VessaccompDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VessaccompDetails(), context, true, isStartMarkingDirty)
        {
            // OnCreated runs before OnInitialised, both after the base wrapper has been set up
            // with the new entity.
            OnCreated();
            OnInitialised();
        }

     #region Property Executed Code

        partial void OnVesIdChanged();
        partial void OnVesIdChanged()
        {
         }
        partial void OnVccShortCodeChanged();
        partial void OnVccShortCodeChanged()
        {
            // The lookup is not awaited, so the setter returns at once and the result arrives
            // later. Failures are handed to the view model's error handling service instead of
            // being thrown back into the setter.
            CheckShortCodeExist().FireAndForgetSafeAsync(VMService.ErrorHandlingService);
         }

        /// <summary>
        /// Queries the accounts service for the current short code and records whether it already
        /// exists. For example, typing "ABC" raises the busy indicator and makes a new cancellation
        /// token. The service's true or false answer then lands in IsVccShortCodeDuplicate.
        /// </summary>
        private async Task CheckShortCodeExist()
        {
            // A null or empty code is not looked up, so the busy state and the duplicate flag are
            // left as they were.
            if (string.IsNullOrEmpty(VccShortCode)) return;
            // Paired with RemoveIsBusy in the finally block, so the busy state is cleared even
            // when the call fails or is cancelled.
            AddIsBusy();
            // The previous token is released before a new one is created, so each lookup runs
            // under its own token instead of one shared with an earlier request.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // The code and the token go to the service; a cancelled call ends in the empty
                // catch below and leaves the flag unchanged.
                IsVccShortCodeDuplicate = await VMService.DataService.AccountsServiceCoreAPI.CheckVesselShortNameExist(VccShortCode, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        partial void OnVccVesNameChanged();
        partial void OnVccVesNameChanged()
        {
            
        }
        partial void OnVccVcodeChanged();
        partial void OnVccVcodeChanged()
        {
        }
        partial void OnCoyIdChanged();
        partial void OnCoyIdChanged()
        {
         }
        partial void OnVccRunMgmtStartChanged();
        partial void OnVccRunMgmtStartChanged()
        {
         }
        partial void OnVccRunMgmtEndChanged();
        partial void OnVccRunMgmtEndChanged()
        {
         }
        partial void OnVccMgmtStartChanged();
        partial void OnVccMgmtStartChanged()
        {
         }
        partial void OnVccMgmtEndChanged();
        partial void OnVccMgmtEndChanged()
        {
         }
        partial void OnInvAddr1Changed();
        partial void OnInvAddr1Changed()
        {
         }
        partial void OnInvAddr2Changed();
        partial void OnInvAddr2Changed()
        {
         }
        partial void OnInvAddr3Changed();
        partial void OnInvAddr3Changed()
        {
         }
        partial void OnInvAddr4Changed();
        partial void OnInvAddr4Changed()
        {
         }
        partial void OnCompanyChanged();
        partial void OnCompanyChanged()
        {
         }
        #endregion

        /// <summary>
        /// Registers a single validation on VccShortCode; while the rule is active, further calls
        /// do nothing.
        /// </summary>
        public void CreateValidations()
        {
            if (!_hasValidations)
            {
                // The checks run in order and the first match wins: a blank code (only while
                // CanUserUpdateDetails is true), then a known duplicate, then a non-blank code
                // shorter than three characters. An empty string means valid. For example, "AB"
                // that is not flagged as a duplicate gets the minimum-length message. A blank code
                // with CanUserUpdateDetails false skips the blank check and falls through to the
                // duplicate check.
                AddPropertyValidation(() => VccShortCode,
                    () => CanUserUpdateDetails && string.IsNullOrWhiteSpace(VccShortCode)
                        ? "AUX code cannot be blank."
                        : IsVccShortCodeDuplicate ? "AUX code already exists." :
                          (!string.IsNullOrWhiteSpace(VccShortCode) && VccShortCode.Length < 3 ) ? "AUX code should be of minimum 3 characters." :String.Empty);

                // Set only after the rule is added; RemoveValidations relies on it to know there
                // is something to remove.
                _hasValidations = true;
            }
        }

        /// <summary>
        /// Removes the VccShortCode rule if it is registered and does nothing otherwise. Afterwards
        /// CreateValidations can add the rule again.
        /// </summary>
        public void RemoveValidations()
        {
            if (_hasValidations)
            {
                RemovePropertyValidation(() => VccShortCode);
                _hasValidations = false;
            }
        }
        /// <summary>
        /// Changing hooks that each setter calls with its incoming value by reference. Under C#
        /// partial-method rules, a hook with no implementation is removed together with its calls,
        /// so the value passes through unchanged.
        /// </summary>
        partial void OnVesIdChanging(ref string value);
        partial void OnVccShortCodeChanging(ref string value);
        partial void OnVccVesNameChanging(ref string value);
        partial void OnVccVcodeChanging(ref string value);
        partial void OnCoyIdChanging(ref string value);
        partial void OnVccRunMgmtStartChanging(ref DateTime? value);
        partial void OnVccRunMgmtEndChanging(ref DateTime? value);
        partial void OnVccMgmtStartChanging(ref DateTime? value);
        partial void OnVccMgmtEndChanging(ref DateTime? value);
        partial void OnInvAddr1Changing(ref string value);
        partial void OnInvAddr2Changing(ref string value);
        partial void OnInvAddr3Changing(ref string value);
        partial void OnInvAddr4Changing(ref string value);
        partial void OnCompanyChanging(ref CompanyDetails value);
    }
}
