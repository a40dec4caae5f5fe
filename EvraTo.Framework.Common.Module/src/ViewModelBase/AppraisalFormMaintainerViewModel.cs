/*
 * Wraps an AppraisalFormMaintainer entity for binding. Each entity-backed property reads through
 * to Entity; when a new value differs, it writes the value back, marks the wrapper dirty and
 * raises change notification. Every constructor ends in OnInitialised, which registers the
 * blank-name and blank-version validations, creates an empty client collection and derives a short
 * status code and colour from Status. ClientInformationCommand loads the clients mapped to the
 * current AfmId into ClientList. ExecuteSave sends the entity to the crew data service through
 * AddAppraisalFormMaintainer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class AppraisalFormMaintainerViewModel : BaseEntityWrapper<AppraisalFormMaintainer>
    {
        /// <summary>
        /// These backing fields hold view-only state kept outside the entity, so changing them
        /// never calls AddConditionalIsDirty and never reaches ExecuteSave.
        /// </summary>
        private SpecialisedObservableCollection<CrewAppraisalFormMaappedClient> _clientList;
        private int _tempNo;
        private KPI _statusColor;
        private string _statusShortCode;

        #region Properties
        /// <summary>
        /// AfmId is the only property in this class marked with TrackThisProperty.
        /// </summary>
        [TrackThisProperty]
        public string AfmId
        {
            get => Entity?.AfmId;
            // Writes are dropped while Entity is null. Equals compares the old and new values, so
            // dirty marking happens only on a real change, but the notification is raised even
            // when the same value is assigned again. The entity properties below follow this same
            // pattern.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AfmId, value))
                    {
                        Entity.AfmId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AfmId);
                }
            }
        }

        public string FormName
        {
            get => Entity?.FormName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FormName, value))
                    {
                        Entity.FormName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FormName);
                }
            }
        }

        public string Status
        {
            get => Entity?.Status;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Status);
                }
            }
        }
        public string Version
        {
            get => Entity?.Version;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Version, value))
                    {
                        Entity.Version = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Version);
                }
            }
        }

        public string VMSUrlLink
        {
            get => Entity?.VMSUrlLink;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VMSUrlLink, value))
                    {
                        Entity.VMSUrlLink = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VMSUrlLink);
                }
            }
        }

        public bool? IsDefault
        {
            get => Entity?.IsDefault;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDefault, value))
                    {
                        Entity.IsDefault = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDefault);
                }
            }
        }

        public bool? IsActive
        {
            get => Entity?.IsActive;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
        public string CreatedBy
        {
            get => Entity?.CreatedBy;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }

        public string SubmittedBy
        {
            get => Entity?.SubmittedBy;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SubmittedBy, value))
                    {
                        Entity.SubmittedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SubmittedBy);
                }
            }
        }
        public DateTime? CreatedOn
        {
            get => Entity?.CreatedOn;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedOn);
                }
            }
        }
        public DateTime? SubmittedOn
        {
            get => Entity?.SubmittedOn;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SubmittedOn, value))
                    {
                        Entity.SubmittedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SubmittedOn);
                }
            }
        }

        public bool IsClientMapped
        {
            // Falls back to false when no entity is wrapped, unlike the nullable flags above,
            // which read as null.
            get => Entity?.IsClientMapped ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsClientMapped, value))
                    {
                        Entity.IsClientMapped = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsClientMapped);
                }
            }
        }

        #endregion
        /// <summary>
        /// Starts from a fresh entity and passes isStartMarkingDirty to the base unchanged.
        /// </summary>
        public AppraisalFormMaintainerViewModel(INavigationContext context, bool isStartMarkingDirty)
                : base(new AppraisalFormMaintainer(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        private void OnInitialised()
        {
            CreateValidations();
            // Starts with an empty collection so bindings see an instance before the first load.
            ClientList = new SpecialisedObservableCollection<CrewAppraisalFormMaappedClient>(base.NavigationContext);
            // Status is mapped only here, so later changes through the Status setter do not
            // refresh the short code or colour.
            if (!string.IsNullOrWhiteSpace(Status))
            {
                // The match on draft ignores case. "Draft" gives D and red, while any other
                // non-blank value, for example "Approved", gives A and green. A blank or null
                // Status leaves both fields at their defaults.
                StatusShortCode = Status.ToLower().Equals("draft") ? "D" : "A";
                StatusColor = Status.ToLower().Equals("draft") ? KPI.Red : KPI.Green;
            }
        }
        #region Command 

        private RelayCommand _clientInformationCommand;
        public RelayCommand ClientInformationCommand
        {
            get
            {
                // Created lazily on first read and reused on every later read.
                return _clientInformationCommand ?? (_clientInformationCommand = new RelayCommand(GetClientList));
            }
        }

        protected override async Task<UpdateResponse<AppraisalFormMaintainer>> ExecuteSave(AppraisalFormMaintainer entity, CancellationToken token)
        {
            // Passes true as the second argument on every save and returns the service response
            // unchanged to the base save flow.
            return await VMService.DataService.VesselOnboardCrewService.AddAppraisalFormMaintainer(entity,true, token);
        }

        private async void GetClientList()
        {
            // RelayCommand takes a void action, so this wrapper only awaits the Task-returning
            // loader.
            await GetClientListAsync();
        }

        private async Task GetClientListAsync()
        {
            // Existing items are cleaned up and removed before the reload, so stale clients do not
            // remain if the new query returns nothing.
            if (ClientList != null && ClientList.Any())
            {
                ClientList.Cleanup();
                ClientList.Clear();
            }

            List<CrewAppraisalFormMaappedClient> clientList = null;
            // The busy count is raised before the call and lowered in finally, so it stays
            // balanced whether the query completes or is cancelled.
            AddIsBusy();
            try
            {
                // Queries by the current AfmId with the view model's current cancellation token. A
                // cancellation is swallowed and leaves clientList null.
                clientList = await VMService.DataService.VesselOnboardCrewService.GetAppraisalFormMappedClient(AfmId, GetCurrentCancellationToken());

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // The collection instance is replaced only when results come back. An empty or
            // cancelled result keeps the cleared instance, so the view shows no clients.
            if (clientList != null && clientList.Any())
                ClientList = new SpecialisedObservableCollection<CrewAppraisalFormMaappedClient>(base.NavigationContext, clientList);

        }

        #endregion Command

        #region Validation
        private void CreateValidations()
        {
            // Each rule returns a message when its field is null, empty or whitespace, and null
            // when the field is valid.
            AddPropertyValidation(() => FormName, () => string.IsNullOrWhiteSpace(FormName) ? "Appraisal type cannot be blank." : null);
            AddPropertyValidation(() => Version, () => string.IsNullOrWhiteSpace(Version) ? "Version number cannot be blank." : null);

        }

        #endregion Validation

        /// <summary>
        /// Raises notification on every assignment, including when the same instance is set again.
        /// </summary>
        public SpecialisedObservableCollection<CrewAppraisalFormMaappedClient> ClientList
        {
            get { return _clientList; }
            set
            {
                _clientList = value;
                RaisePropertyChanged(() => ClientList);
            }
        }

        public KPI StatusColor
        {
            get { return _statusColor; }
            set
            {
                _statusColor = value;
                RaisePropertyChanged(() => StatusColor);
            }
        }

        public string StatusShortCode
        {
            get { return _statusShortCode; }
            set
            {
                _statusShortCode = value;
                RaisePropertyChanged(() => StatusShortCode);
            }
        }

        /// <summary>
        /// Goes through the Set helper instead of raising notification directly like the other
        /// local properties.
        /// </summary>
        public int TempNo
        {
            get { return _tempNo; }
            set { Set(() => TempNo, ref _tempNo, value); }
        }

        /// <summary>
        /// Wraps an existing entity, so OnInitialised derives the status code and colour from that
        /// entity's stored Status.
        /// </summary>
        public AppraisalFormMaintainerViewModel(AppraisalFormMaintainer entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Both shorter overloads pass true for isStartMarkingDirty.
        /// </summary>
        public AppraisalFormMaintainerViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public AppraisalFormMaintainerViewModel(AppraisalFormMaintainer entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
    }

}
