/*
 * Wraps an additional-details library entity for binding, exposing its fields as properties that
 * raise change notifications and mark the wrapper dirty only when a value really changes. When the
 * answer type equals the key of the UserDefinedList response type, the wrapper sets
 * IsUserDefinedAnswerType and starts a background load. That load first fetches the library of
 * user-defined lists and selects the one whose EllId matches, then fetches the values of that
 * list. Any other answer type clears IsUserDefinedAnswerType and EllId. Blank-field validations
 * are registered at construction, and Cleanup tears down every child view model this wrapper
 * created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Contracts.Custom.EnvironmentalManagement.ORB_Maintainer;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EnvironmentAdditionalDetailsLibraryResponseViewModel : BaseEntityWrapper<EnvironmentAdditionalDetailsLibraryResponse>
    {
        #region Private Members
        /// <summary>
        /// Backing field for IsUserDefinedAnswerType; set by the answer-type logic without going
        /// through the public setter.
        /// </summary>
        private bool _isUserDefinedAnswerType;
        private EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel _selectedUserDefinedListItem;
        /// <summary>
        /// Library of user-defined lists; stays null until a fetch returns at least one row, which
        /// lets a later answer-type change retry the load.
        /// </summary>
        private SpecialisedObservableCollection<EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel> _userDefinedList;
        /// <summary>
        /// Values of the list named by EllId; replaced on every successful load rather than merged.
        /// </summary>
        private SpecialisedObservableCollection<EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel> _userDefinedListValues;
        #endregion

        #region Public Properties


        /// <summary>
        /// Gets or sets the property value
        /// </summary>
        public String EadId
        {
            // With no entity the getter yields null and the setter does nothing, not even a
            // notification.
            get { return Entity != null ? Entity.EadId : null; }
            set
            {
                if (Entity != null)
                {
                    // Dirty marking happens only on a real change, but the notification below is
                    // raised on every assignment while an entity exists; the other entity-backed
                    // setters follow the same pattern.
                    if (!Equals(Entity.EadId, value))
                    {
                        Entity.EadId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EadId);
                }
            }
        }



        /// <summary>
        /// Gets or sets the property value
        /// </summary>
        public String AttributeName
        {
            get { return Entity != null ? Entity.AttributeName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AttributeName, value))
                    {
                        Entity.AttributeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeName);
                }
            }
        }



        /// <summary>
        /// Gets or sets the property value
        /// </summary>
        public String AttributeDescription
        {
            get { return Entity != null ? Entity.AttributeDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AttributeDescription, value))
                    {
                        Entity.AttributeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeDescription);
                }
            }
        }



        /// <summary>
        /// Gets or sets the property value
        /// </summary>
        public String EalIdAnswerType
        {
            get { return Entity != null ? Entity.EalIdAnswerType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EalIdAnswerType, value))
                    {
                        Entity.EalIdAnswerType = value;
                        AddConditionalIsDirty();
                        // The entity is updated and marked dirty before the hook runs, so the hook
                        // reads the new answer type.
                        OnEalIdAnswerTypeChanged();
                    }
                    RaisePropertyChanged(() => EalIdAnswerType);
                }
            }
        }



        /// <summary>
        /// Gets or sets the property value
        /// </summary>
        public string AnswerTypeName
        {
            get { return Entity != null ? Entity.AnswerTypeName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AnswerTypeName, value))
                    {
                        Entity.AnswerTypeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AnswerTypeName);
                }
            }
        }



        /// <summary>
        /// Gets or sets the property value
        /// </summary>
        public Boolean EadIsActive
        {
            // Without an entity this reads as false.
            get { return Entity != null ? Entity.EadIsActive : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EadIsActive, value))
                    {
                        Entity.EadIsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EadIsActive);
                }
            }
        }



        /// <summary>
        /// Gets or sets the property value
        /// </summary>
        public Boolean EamIsMandatory
        {
            get { return Entity != null ? Entity.EamIsMandatory : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EamIsMandatory, value))
                    {
                        Entity.EamIsMandatory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EamIsMandatory);
                }
            }
        }



        /// <summary>
        /// Gets or sets the property value
        /// </summary>
        public String EllId
        {
            get { return Entity != null ? Entity.EllId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EllId, value))
                    {
                        Entity.EllId = value;
                        AddConditionalIsDirty();
                        // Runs the partial hook only when the list id really changes; assigning
                        // the same id skips it.
                        OnEllIdChanged();
                    }
                    RaisePropertyChanged(() => EllId);
                }
            }
        }

        #endregion
        #region Constructors
        /// <summary>
        /// Always wraps a freshly created entity marked as new, with validation running on each
        /// property change.
        /// </summary>
        public EnvironmentAdditionalDetailsLibraryResponseViewModel(Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(new EnvironmentAdditionalDetailsLibraryResponse(), context, isNew: true, isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // Validations must be registered before any property logic runs, so they apply from
            // the first change onward.
            OnInitialised();
        }
        #endregion
        #region Protected Methods
        private void OnInitialised()
        {
            CreateValidations();

            // The blank check comes first, so an empty answer type never counts as a user-defined
            // list.
            if (!String.IsNullOrWhiteSpace(EalIdAnswerType) && EalIdAnswerType == EnumsHelper.GetKeyValue(AdditionalDetailResponseType.UserDefinedList))
            {

                _isUserDefinedAnswerType = true;
                RaisePropertyChanged(() => IsUserDefinedAnswerType);
                // The task is discarded so construction does not wait; the collections arrive
                // later through their own change notifications.
                _ = GetUserDefinedListData();
            }
        }
        /// <summary>
        /// Called by the EalIdAnswerType setter only after a real change, so reselecting the same
        /// type does not reload anything.
        /// </summary>
        private void OnEalIdAnswerTypeChanged()
        {
            if (EalIdAnswerType == EnumsHelper.GetKeyValue(AdditionalDetailResponseType.UserDefinedList))
            {
                _isUserDefinedAnswerType = true;
                // The list library is fetched only if it is still null, but the values are fetched
                // again whenever EllId is set.
                _ = GetUserDefinedListData();
            }
            else
            {
                _isUserDefinedAnswerType = false;
                // Goes through the EllId setter, so a previously set list id also marks the
                // wrapper dirty and runs the EllId hook.
                EllId = null;
            }
            RaisePropertyChanged(() => IsUserDefinedAnswerType);
        }
        private void CreateValidations()
        {
            // Each rule returns an error message when the field is blank, or null when the field
            // is valid; whitespace-only text counts as blank.
            AddPropertyValidation(() => EalIdAnswerType, () =>
            {
                if (string.IsNullOrWhiteSpace(EalIdAnswerType)) return string.Format("{0} cannot be blank", "Answer Type");
                return null;
            });
            AddPropertyValidation(() => AttributeName, () =>
            {
                if (string.IsNullOrWhiteSpace(AttributeName)) return string.Format("{0} cannot be blank", "Name");
                return null;
            });
        }

        private async Task GetUserDefinedListData()
        {
            // The order matters: the list library and its selection are loaded before the values
            // of the selected list.
            await GetUserDefinedList();
            await GetUserDefinedListValues();
        }
        private async Task GetUserDefinedList()
        {
            // Acts as a load-once guard; once a non-empty library is held, later calls do nothing.
            if (UserDefinedList == null)
            {
                // Each AddIsBusy is paired with a RemoveIsBusy in the finally block, so the busy
                // state is released even when the call is cancelled or throws.
                AddIsBusy();
                var cancelToken = GetCurrentCancellationToken();
                // Asks only for lists not flagged as deleted.
                EnvmanAdditionalDetailsAnswerListLibraryRequest request = new EnvmanAdditionalDetailsAnswerListLibraryRequest()
                {
                    IsDeleted = false
                };
                List<EnvmanAdditionalDetailsAnswerListLibraryResponse> userDefinedList = null;
                try
                {
                    if (request != null)
                    {
                        userDefinedList = await this.VMService.DataService.VesselEnvManService.GetUserDefinedListLibrary(request, cancelToken);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // An empty result is handled like a null one, so UserDefinedList remains null
                // rather than becoming an empty collection.
                if (userDefinedList != null && userDefinedList.Any())
                {
                    UserDefinedList = new SpecialisedObservableCollection<EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel>(NavigationContext, userDefinedList.Select(x => new EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel(x, NavigationContext)));
                    if (!string.IsNullOrWhiteSpace(EllId))
                    {
                        // The match compares ids exactly with string.Equals; if no row carries the
                        // current EllId, the selection becomes null.
                        SelectedUserDefinedListItem = UserDefinedList.FirstOrDefault(x => string.Equals(x.EllId, EllId));
                    }
                    else
                    {
                        SelectedUserDefinedListItem = null;
                    }
                }
            }
        }

        private async Task GetUserDefinedListValues()
        {
            // With a blank EllId nothing is fetched, and any values loaded earlier stay in place.
            if (!string.IsNullOrWhiteSpace(EllId))
            {
                AddIsBusy();
                var cancelToken = GetCurrentCancellationToken();
                List<EnvmanAdditionalDetailsAnswerListLibraryResponse> userDefinedListValues = null;
                try
                {
                    userDefinedListValues = await this.VMService.DataService.VesselEnvManService.GetUserDefinedListValues(EllId, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // A null or cancelled result becomes an empty collection, so bound lists show
                // nothing instead of keeping stale values.
                if (userDefinedListValues != null)
                {
                    UserDefinedListValues = new SpecialisedObservableCollection<EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel>(NavigationContext, userDefinedListValues.Select(x => new EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel(x, NavigationContext)));
                }
                else
                {
                    UserDefinedListValues = new SpecialisedObservableCollection<EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel>(NavigationContext);
                }

            }
        }
        #endregion
        #region Dispose methods
        /// <summary>
        /// frees managed resources
        /// </summary>
        /// <remarks>
        /// When overriding this method, override Cleanup instead and the
        /// call the base class method: <example>
        ///public override void Cleanup()
        ///{
        ///    // my code
        ///    base.Cleanup();
        ///} </example>
        /// </remarks>
        public override void Cleanup()
        {
            // Each child view model is cleaned up first and then its field is cleared, so a second
            // Cleanup call skips work that is already done.
            if (_selectedUserDefinedListItem != null)
            {
                _selectedUserDefinedListItem.Cleanup();
                _selectedUserDefinedListItem = null;
            }
            if (_userDefinedList != null)
            {
                if (_userDefinedList.Any())
                {
                    // The items are cleaned up before their collection, since the collection's own
                    // Cleanup comes after its items.
                    _userDefinedList.ForEach(x => x.Cleanup());
                }
                _userDefinedList.Cleanup();
                _userDefinedList = null;
            }
            if (_userDefinedListValues != null)
            {
                if (_userDefinedListValues.Any())
                {
                    _userDefinedListValues.ForEach(x => x.Cleanup());
                }
                _userDefinedListValues.Cleanup();
                _userDefinedListValues = null;
            }
            // The base class is cleaned up last, after all children built with its navigation
            // context are gone.
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Hook that the EllId setter calls after a real change of the list id.
        /// </summary>
        partial void OnEllIdChanged();

        public bool IsUserDefinedAnswerType
        {
            get { return _isUserDefinedAnswerType; }
            set
            {
                // Setting this directly only updates the flag and raises a notification; it
                // neither loads the lists nor clears EllId.
                _isUserDefinedAnswerType = value;
                RaisePropertyChanged(() => IsUserDefinedAnswerType);
            }
        }

        public EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel SelectedUserDefinedListItem
        {
            get { return _selectedUserDefinedListItem; }
            set
            {
                // Raises a notification on every assignment and does not write back to EllId.
                _selectedUserDefinedListItem = value;
                RaisePropertyChanged(() => SelectedUserDefinedListItem);
            }
        }

        public SpecialisedObservableCollection<EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel> UserDefinedList
        {
            get { return _userDefinedList; }
            set
            {
                _userDefinedList = value;
                RaisePropertyChanged(() => UserDefinedList);
            }
        }

        public SpecialisedObservableCollection<EnvmanAdditionalDetailsAnswerListLibraryResponseViewModel> UserDefinedListValues
        {
            get { return _userDefinedListValues; }
            set
            {
                _userDefinedListValues = value;
                RaisePropertyChanged(() => UserDefinedListValues);
            }
        }
    }
}
