/*
 * Wraps a crew service detail record for editing and selection in a view. Its fields are exposed
 * as bindable properties that write straight through to the wrapped Entity and mark the wrapper
 * dirty on a real change. View-only state lives in fields of this class, and those setters never
 * call AddConditionalIsDirty: the check box, the read-only flags, the department and rank pickers,
 * and the planning status. Choosing a department drives the rank lookup. The first non-null choice
 * builds the lookup and seeds it with the record's current rank; later choices retarget it and
 * clear its selection; a rank picked there is copied back into the record. Ticking or unticking
 * the row sends messenger notifications and calls whichever callback a constructor supplied.
 */
using System;
using System.Linq;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using CrewServiceDetailResponse = EvraTo.Framework.Common.Model.Crew.CrewServiceDetailResponse;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewServiceDetailResponseViewModel : BaseEntityWrapper<CrewServiceDetailResponse>
    {


        #region Entity Properties

        /// <summary>
        /// Every entity-backed property below follows the same pattern. A read falls back to null,
        /// or the type's default, when there is no Entity, and a write with no Entity is dropped
        /// without raising any notification.
        /// </summary>
        public string CrewId
        {
            get { return Entity == null ? null : Entity.CrewId; }
            set
            {
                if (Entity == null) return;
                // Only a differing value is stored and marks the wrapper dirty, so assigning the
                // same value leaves the dirty state alone.
                if (!Equals(Entity.CrewId, value))
                {
                    Entity.CrewId = value;
                    AddConditionalIsDirty();
                }
                // The notification is raised even when the value was equal, so bindings re-read
                // after every assignment made while an Entity exists.
                RaisePropertyChanged(() => CrewId);
            }
        }

        public string CrewIdTemp
        {
            get { return Entity == null ? null : Entity.CrewIdTemp; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CrewIdTemp, value))
                {
                    Entity.CrewIdTemp = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrewIdTemp);
            }
        }

        public string DepId
        {
            get { return Entity == null ? null : Entity.DepId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DepId, value))
                {
                    Entity.DepId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DepId);
            }
        }

        public string RnkId
        {
            get { return Entity == null ? null : Entity.RnkId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.RnkId, value))
                {
                    Entity.RnkId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RnkId);
            }
        }

        public string NatId
        {
            get { return Entity == null ? null : Entity.NatId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.NatId, value))
                {
                    Entity.NatId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => NatId);
            }
        }

        public string VesId
        {
            get { return Entity == null ? null : Entity.VesId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.VesId, value))
                {
                    Entity.VesId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesId);
            }
        }

        public string WrkId
        {
            get { return Entity == null ? null : Entity.WrkId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.WrkId, value))
                {
                    Entity.WrkId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => WrkId);
            }
        }

        public string PcnNumber
        {
            get { return Entity == null ? null : Entity.PcnNumber; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PcnNumber, value))
                {
                    Entity.PcnNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PcnNumber);
            }
        }


        public string FirstName
        {
            get { return Entity == null ? null : Entity.FirstName; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.FirstName, value))
                {
                    Entity.FirstName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => FirstName);
            }
        }

        public string MiddleName
        {
            get { return Entity == null ? null : Entity.MiddleName; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.MiddleName, value))
                {
                    Entity.MiddleName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => MiddleName);
            }
        }

        public string Surname
        {
            get { return Entity == null ? null : Entity.Surname; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Surname, value))
                {
                    Entity.Surname = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Surname);
            }
        }

        public string Gender
        {
            get { return Entity == null ? null : Entity.Gender; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Gender, value))
                {
                    Entity.Gender = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Gender);
            }
        }

        public string DepartmentName
        {
            get { return Entity == null ? null : Entity.DepartmentName; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DepartmentName, value))
                {
                    Entity.DepartmentName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DepartmentName);
            }
        }

        public string DepartmentShortCode
        {
            get { return Entity == null ? null : Entity.DepartmentShortCode; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DepartmentShortCode, value))
                {
                    Entity.DepartmentShortCode = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DepartmentShortCode);
            }
        }

        public string RankDescription
        {
            get { return Entity == null ? null : Entity.RankDescription; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.RankDescription, value))
                {
                    Entity.RankDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RankDescription);
            }
        }

        public string RankShortCode
        {
            get { return Entity == null ? null : Entity.RankShortCode; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.RankShortCode, value))
                {
                    Entity.RankShortCode = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RankShortCode);
            }
        }

        public string Port
        {
            get { return Entity == null ? null : Entity.Port; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Port, value))
                {
                    Entity.Port = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Port);
            }
        }

        public string SeamanNumber
        {
            get { return Entity == null ? null : Entity.SeamanNumber; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.SeamanNumber, value))
                {
                    Entity.SeamanNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SeamanNumber);
            }
        }

        /// <summary>
        /// Without an Entity this reads as 0 and writes are ignored. Equals compares the boxed ints
        /// by value, so writing the same number does not mark dirty.
        /// </summary>
        public int Score
        {
            get { return Entity == null ? default(int) : Entity.Score; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Score, value))
                {
                    Entity.Score = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Score);
            }
        }

        public bool IsSyncedCrewMember
        {
            get { return Entity == null ? default(bool) : Entity.IsSyncedCrewMember; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsSyncedCrewMember, value))
                {
                    Entity.IsSyncedCrewMember = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsSyncedCrewMember);
            }
        }

        public string SetId
        {
            get { return Entity == null ? null : Entity.SetId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.SetId, value))
                {
                    Entity.SetId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SetId);
            }
        }

        public string CsaId
        {
            get { return Entity == null ? null : Entity.CsaId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CsaId, value))
                {
                    Entity.CsaId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CsaId);
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Wraps an existing record and passes true for isStartMarkingDirty.
        /// </summary>
        public CrewServiceDetailResponseViewModel(CrewServiceDetailResponse entity, INavigationContext context) : this(entity, context, true) { }

        /// <summary>
        /// The third base argument is false here and true in the constructor that creates a fresh
        /// record. Validations are created only after the base constructor has received the entity.
        /// </summary>
        public CrewServiceDetailResponseViewModel(CrewServiceDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
           : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();

        }

        public CrewServiceDetailResponseViewModel(INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Wraps a newly created record, so every entity-backed property starts at null, 0 or
        /// false.
        /// </summary>
        public CrewServiceDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewServiceDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();

        }

        /// <summary>
        /// This constructor neither passes an entity to the base nor calls OnInitialised, so no
        /// validations are created. The entity-backed setters do nothing while Entity is null.
        /// </summary>
        public CrewServiceDetailResponseViewModel()
        {
        }

        #endregion

        /// <summary>
        /// Stays true until the first non-null department is selected. That selection builds
        /// RankLookup, and later selections reuse it.
        /// </summary>
        private bool _isFirstTimeLoad = true;
        private bool _isCheckBoxEnable = true;
        /// <summary>
        /// Shared by the entity-taking and entity-creating constructors. It runs before the
        /// callback-taking constructors assign OnChanged or OnCheckBoxCheck, so those callbacks are
        /// still unset while validations are created.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
        }

        /// <summary>
        /// Display copy of the rank description, kept apart from the record's RankDescription. It
        /// is filled from the rank lookup, while this class never writes the record's
        /// RankDescription.
        /// </summary>
        public string NewRankDescription
        {
            get { return _newRankDescription; }
            set
            {
                Set(() => NewRankDescription, ref _newRankDescription, value);


            }
        }

         /// <summary>
         /// Holds the chosen department's Description for display. It becomes an empty string when
         /// null is assigned to SelectedDepartment while it is already null.
         /// </summary>
         public string NewDepartmentSelected
        {
            get { return _newDepartmentSelected; }
            set
            {
                Set(() => NewDepartmentSelected, ref _newDepartmentSelected, value);
            }
        }

        /// <summary>
        /// Set to the inverse of IsChecked whenever IsChecked changes, though it can also be set
        /// directly.
        /// </summary>
        public bool IsDateReadOnly
        {
            get
            {
                return _isDateReadOnly;
            }
            set
            {
                Set(() => IsDateReadOnly, ref _isDateReadOnly, value);

            }
        }
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // The side effects run only when the value actually changes, so re-assigning the
                // same state sends no messages and calls no callbacks.
                if (Set(() => IsChecked, ref _isChecked, value))
                {
                    // A ticked row makes its dates editable, and an unticked row makes them
                    // read-only.
                    IsDateReadOnly = !IsChecked;
                    // Two messages go out on the same token. MvvmLight delivers by message type,
                    // so recipients registered for bool get the new state and recipients
                    // registered for this view model type get the row itself.
                    Messenger.Default.Send(IsChecked, "CrewSelectionChanged");
                    Messenger.Default.Send(this, "CrewSelectionChanged");
                    // The constructors in this class set at most one of OnChanged and
                    // OnCheckBoxCheck, so each is checked for null before it is called.
                    if (OnChanged != null)
                    {
                        OnChanged();
                    }

                    if (OnCheckBoxCheck != null)
                    {
                        // Receives the wrapped record, not the view model, together with the new
                        // check state.
                        OnCheckBoxCheck(Entity, value);
                    }

                }
            }
        }

        /// <summary>
        /// Cleared whenever the selected department changes. It is set only when null is assigned
        /// while no department is selected.
        /// </summary>
        public bool IsRankLookupReadOnly
        {
            get
            {

                return _isRankLookupReadOnly;
            }

            set
            {
                Set(() => IsRankLookupReadOnly, ref _isRankLookupReadOnly, value);
            }
        }


        public Lookup SelectedDepartment
        {
            get { return _selectedDepartment; }
            set
            {

                // Reacts only to a real change; assigning the current value falls through to the
                // else branch below.
                if (Set(() => SelectedDepartment, ref _selectedDepartment, value))
                {

                    // Any change, including a change to null, unlocks the rank lookup.
                    IsRankLookupReadOnly = false;
                    if (SelectedDepartment != null)
                    {
                        // First non-null department: build the rank lookup bound to this
                        // department.
                        if (_isFirstTimeLoad)
                        {

                            // The callback copies a picked rank into the wrapper. RankShortCode
                            // and RnkId are written through the entity setters, so a different
                            // rank marks the record dirty.
                            RankLookup = new RankLookupControlViewModel(NavigationContext, SelectedValue =>
                            {
                                // A null selection, or one without an entity, is ignored, so the
                                // previously stored rank stays on the record.
                                if (SelectedValue != null && (SelectedValue.Entity != null))
                                {
                                    NewRankDescription = SelectedValue.Entity.RankDescription;
                                    RankShortCode = SelectedValue.Entity.RankShortCode;
                                    RnkId = SelectedValue.Entity.RankId;
                                }
                            })
                            {
                                // Restricts the lookup to the chosen department, keyed by the
                                // department's Identifier.
                                DepartmentId = SelectedDepartment.Identifier

                            };

                            // Seeds the lookup with the record's current RnkId and
                            // RankDescription, so the existing rank shows before anything is
                            // picked.
                            RankLookup.SelectedItem = new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse()
                            {

                                RankId = RnkId,
                                RankDescription = RankDescription,
                            }, NavigationContext);


                            NewDepartmentSelected = SelectedDepartment.Description;
                            // Taken from the seeded item, so on first load it equals the record's
                            // RankDescription.
                            NewRankDescription = RankLookup.SelectedItem.Entity.RankDescription;


                            // Cleared only after the lookup exists, so every later department
                            // change takes the else branch.
                            _isFirstTimeLoad = false;
                        }
                        else
                        {

                            NewDepartmentSelected = SelectedDepartment.Description;

                            if (RankLookup != null)
                            {
                                // Later changes retarget the existing lookup and clear its
                                // selection. The record's RnkId and RankShortCode are not written
                                // here and keep their old values until a new rank is picked.
                                RankLookup.DepartmentId = SelectedDepartment.Identifier;

                                RankLookup.SelectedItem = null;
                            }

                        }
                    }
                }
                else
                {
                    // Reached when the assigned value equals the current one. Only a repeated
                    // null, such as null assigned before any department was chosen, locks the rank
                    // lookup and clears the department text. A change from a department to null
                    // takes the first branch and leaves the lookup unlocked.
                    if (SelectedDepartment == null)
                    {
                        IsRankLookupReadOnly = true;
                        NewDepartmentSelected = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Built by the first non-null SelectedDepartment. Replacing it through this setter does
        /// not reset _isFirstTimeLoad.
        /// </summary>
        public RankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set { Set(() => RankLookup, ref _rankLookup, value); }
        }


        public bool IsCheckBoxEnable
        {
            get { return _isCheckBoxEnable; }
            set { Set(() => IsCheckBoxEnable, ref _isCheckBoxEnable, value); }
        }


        /// <summary>
        /// IsPcnNumberChanged, IsNameChanged and IsRankChanged are plain view flags. This class
        /// never sets them, and setting them does not mark the record dirty.
        /// </summary>
        public bool IsPcnNumberChanged
        {
            get { return _isPcnNumberChanged; }
            set
            {
                Set(() => IsPcnNumberChanged, ref _isPcnNumberChanged, value);
            }
        }
        public bool IsNameChanged
        {
            get { return _isNameChanged; }
            set
            {
                Set(() => IsNameChanged, ref _isNameChanged, value);
            }
        }
        public bool IsRankChanged
        {
            get { return _isRankChanged; }
            set
            {
                Set(() => IsRankChanged, ref _isRankChanged, value);
            }
        }


        public string CrewName
        {
            get
            {
                // Computed on every read, with no setter. For Surname "A" and FirstName "B" it
                // yields "A, B". With no Entity both parts are null, which concatenate as empty
                // strings, giving ", ".
                return (Surname) + ", " + (FirstName);
            }
        }


        #region Crew Planning Status

        /// <summary>
        /// The planning status values are held on the view model, not on the record, and setting
        /// them is not tracked as dirty.
        /// </summary>
        public string CrewPlanningStatusShortCode
        {
            get { return _crewPlanningStatusShortCode; }
            set { Set(() => CrewPlanningStatusShortCode, ref _crewPlanningStatusShortCode, value); }
        }

        public KPI CrewPlanningStatusColour
        {
            get { return _crewPlanningStatusColour; }
            set { Set(() => CrewPlanningStatusColour, ref _crewPlanningStatusColour, value); }
        }

        public string CrewPlanningStatusDescription
        {
            get { return _crewPlanningStatusDescription; }
            set { Set(() => CrewPlanningStatusDescription, ref _crewPlanningStatusDescription, value); }
        }
        #endregion


        /// <summary>
        /// Chains to the two-argument constructor, so the record is wrapped, dirty marking starts
        /// and validations are created before the callback is stored.
        /// </summary>
        public CrewServiceDetailResponseViewModel(CrewServiceDetailResponse entity, INavigationContext NavigationContext, Action raiseCommandChanges)
            : this(entity, NavigationContext)
        {
            // IsChecked invokes this after its messenger notifications whenever the check state
            // changes.
            OnChanged = raiseCommandChanges;
        }

        /// <summary>
        /// Same chain as above, but stores a callback that IsChecked calls with the record and the
        /// new check state.
        /// </summary>
        public CrewServiceDetailResponseViewModel(CrewServiceDetailResponse entity, INavigationContext NavigationContext, Action<CrewServiceDetailResponse, bool> raiseCommandChanges)
            : this(entity, NavigationContext)
        {
            OnCheckBoxCheck = raiseCommandChanges;
        }
    }
}
