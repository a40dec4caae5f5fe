/*
 * Wraps one off-signer's work-and-rest record. Entity-backed properties pass reads and writes to
 * the wrapped entity, with dirty tracking. Crew name, vessel id and the child row collection live
 * in local fields instead. SetOffCrewNameFullName joins the three name parts into CrewName.
 * GetWorkAndRestDetails builds a request from the sign-on and sign-off dates, the vessel id and
 * WrkId, then awaits the crew service. It appends one OffSignersWorkAndRestCheckResponseViewModel
 * per returned row to WorkAndRestDetails, so it expects that collection to be assigned before it
 * runs. Cleanup releases the collection and then calls the base cleanup.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OffsignerWorkAndRestDetailResponseViewModel : BaseEntityWrapper<OffsignerWorkAndRestDetailResponse>
    {
        #region Private Variables
        /// <summary>
        /// Filled by SetOffCrewNameFullName from the three name parts. Later edits to a name part
        /// leave it unchanged until that method runs again.
        /// </summary>
        private string _crewName;
        /// <summary>
        /// Sent as the vessel filter of the work-and-rest request; it is not assigned anywhere in
        /// this class.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Holds the check rows loaded by GetWorkAndRestDetails. It is released and set to null in
        /// Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<OffSignersWorkAndRestCheckResponseViewModel> _workAndRestDetails;
        private bool _isSelected;
        #endregion

        #region Properties
        /// <summary>
        /// Also copied into the request GetWorkAndRestDetails builds. The value in place at the
        /// moment of the call decides which record's rows are loaded.
        /// </summary>
        public string WrkId
        {
            get
            {
                if (Entity != null)
                    return Entity.WrkId;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // For strings object.Equals compares content. Assigning an equal string does
                    // not mark the wrapper dirty, but RaisePropertyChanged still runs below it.
                    if (!object.Equals(Entity.WrkId, value))
                    {
                        Entity.WrkId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WrkId);
                }
            }
        }
        public string CrwId
        {
            get
            {
                if (Entity != null)
                    return Entity.CrwId;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrwId, value))
                    {
                        Entity.CrwId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrwId);
                }
            }
        }
        public string CrwIdTp
        {
            get
            {
                if (Entity != null)
                    return Entity.CrwIdTp;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrwIdTp, value))
                    {
                        Entity.CrwIdTp = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrwIdTp);
                }
            }
        }
        public string RankShortCode
        {
            get
            {
                if (Entity != null)
                    return Entity.RankShortCode;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public string RankDescription
        {
            get
            {
                if (Entity != null)
                    return Entity.RankDescription;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }



        public string DemartmentShortCode
        {
            get
            {
                if (Entity != null)
                    return Entity.DemartmentShortCode;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DemartmentShortCode, value))
                    {
                        Entity.DemartmentShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DemartmentShortCode);
                }
            }
        }

        public string DemartmentName
        {
            get
            {
                if (Entity != null)
                    return Entity.DemartmentName;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DemartmentName, value))
                    {
                        Entity.DemartmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DemartmentName);
                }
            }
        }

        public string Nationality
        {
            get
            {
                if (Entity != null)
                    return Entity.Nationality;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Nationality, value))
                    {
                        Entity.Nationality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Nationality);
                }
            }
        }
        public string CrewFirstName
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewFirstName;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }
        public string CrewMiddleName
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewMiddleName;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewMiddleName, value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }
        /// <summary>
        /// When this is null, empty or whitespace, SetOffCrewNameFullName leaves out the "Surname,
        /// " prefix entirely.
        /// </summary>
        public string CrewSurname
        {
            get
            {
                if (Entity != null)
                    return Entity.CrewSurname;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewSurname, value))
                    {
                        Entity.CrewSurname = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewSurname);
                }
            }
        }
        /// <summary>
        /// Non-nullable, so it reads 0 when no entity is wrapped.
        /// </summary>
        public int RankSequenceNumber
        {
            get
            {
                if (Entity != null)
                    return Entity.RankSequenceNumber;
                return default(int);
            }
            set
            {
                if (Entity != null)
                {
                    // Because the value is a non-nullable int, assigning 0 to an entity that
                    // already holds 0 counts as no change and adds no dirty flag.
                    if (!object.Equals(Entity.RankSequenceNumber, value))
                    {
                        Entity.RankSequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankSequenceNumber);
                }
            }
        }
        /// <summary>
        /// Together with SignOffDate this bounds the request's date range. Either date may be null
        /// and is passed to the service as it is.
        /// </summary>
        public DateTime? SignOnDate
        {
            get
            {
                if (Entity != null)
                    return Entity.SignOnDate;
                return default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SignOnDate, value))
                    {
                        Entity.SignOnDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignOnDate);
                }
            }
        }
        public DateTime? SignOffDate
        {
            get
            {
                if (Entity != null)
                    return Entity.SignOffDate;
                return default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SignOffDate, value))
                    {
                        Entity.SignOffDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignOffDate);
                }
            }
        }

        #endregion

        /// <summary>
        /// Same ordering rules as the task name: "Surname, First Middle", or "First Middle" when
        /// there is no surname. The first name is dropped when it is blank.
        /// </summary>
        private void SetOffCrewNameFullName()
        {
            // For example, surname "Lee", first "Ana", middle null gives "Lee, Ana ". No surname
            // with first "Ana" and middle "Maria" gives "Ana Maria".
            if (string.IsNullOrWhiteSpace(CrewSurname))//if last name is null,show only first name and middle name
            {
                CrewName = !string.IsNullOrWhiteSpace(CrewFirstName) ? CrewFirstName + " " + CrewMiddleName : CrewMiddleName;
            }
            else//if last name is not null.show lastname,first and middle name
            {
                // The brackets matter: without them the conditional would take in the "Surname, "
                // prefix as part of its test.
                CrewName = CrewSurname + ", " + (!string.IsNullOrWhiteSpace(CrewFirstName) ? CrewFirstName + " " + CrewMiddleName : CrewMiddleName);
            }
        }

        /// <summary>
        /// Loads the check rows for this off-signer between its sign-on and sign-off dates and
        /// appends them to WorkAndRestDetails.
        /// </summary>
        public async Task GetWorkAndRestDetails()
        {
            // Starts as an empty list so that a cancelled call, which leaves it unchanged, adds
            // nothing.
            List<OffSignersWorkAndRestCheckResponse> data = new List<OffSignersWorkAndRestCheckResponse>();
            // The request copies the property values at the time of the call. Changes to the
            // dates, vessel id or WrkId during the await do not affect the call already made.
            OffSignersWorkAndRestCheckRequest request = new OffSignersWorkAndRestCheckRequest()
            {
                SignOffDate = SignOffDate,
                SignOnDate = SignOnDate,
                VesselId = _vesselId,
                WrkId = WrkId
            };
            // Drops any earlier pending request's token before issuing a new one, so only the
            // latest load is tracked.
            ReleaseCurrentCancelationToken();
            // AddIsBusy and RemoveIsBusy are paired through finally, so the busy count is released
            // even when the call fails or is cancelled.
            AddIsBusy();
            // Only OperationCanceledException is caught. Any other exception from the service
            // leaves the method once the finally block has run, and no rows are added.
            try
            {
                // The token is created inside the try, so the busy count is still released if
                // creating it throws. The awaited result replaces the empty list and may itself be
                // null, which the check below handles.
                data = await VMService.DataService.VesselOnboardCrewService.GetWorkAndRestDetailsForOffsigner(request, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
                // No Action Required
            }
            finally
            {
                // Pairs with the single AddIsBusy above. The busy state clears before any rows are
                // added to the collection.
                RemoveIsBusy();
            }
            // Rows are appended, not replaced, so calling this twice without clearing the
            // collection gives duplicate rows. A null or empty result leaves the collection as it
            // is.
            if (data != null && data.Any())
            {
                // Each row becomes its own view model sharing this one's navigation context.
                WorkAndRestDetails.AddRange(data.Select(x => new OffSignersWorkAndRestCheckResponseViewModel(x, NavigationContext)).ToList());
            }
        }

        /// <summary>
        /// Releases the child collection before the base cleanup and nulls it so that a repeated
        /// Cleanup does nothing.
        /// </summary>
        public override void Cleanup()
        {
            // The null check also covers a collection that was never assigned, so Cleanup can run
            // at any point in the object's life.
            if (_workAndRestDetails != null)
            {
                _workAndRestDetails.Cleanup();
                _workAndRestDetails = null;
            }
            // Runs last, whether or not a collection was present to release.
            base.Cleanup();
        }

        /// <summary>
        /// Backed only by the local field. Setting it neither writes to the entity nor marks the
        /// wrapper dirty, so the name shown here does not reach the entity.
        /// </summary>
        public string CrewName
        {
            get { return _crewName; }
            set
            {
                _crewName = value;
                RaisePropertyChanged(() => CrewName);
            }
        }

        /// <summary>
        /// The setter writes _vesselId, and GetWorkAndRestDetails reads that field into the
        /// request. It therefore needs to be set before the load is started.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// Assigning a new collection raises a change but does not clean up the previous one.
        /// Cleanup releases only the collection held at the time it runs.
        /// </summary>
        public SpecialisedObservableCollection<OffSignersWorkAndRestCheckResponseViewModel> WorkAndRestDetails
        {
            get { return _workAndRestDetails; }
            set
            {
                _workAndRestDetails = value;
                RaisePropertyChanged(() => WorkAndRestDetails);
            }
        }
    }
}
