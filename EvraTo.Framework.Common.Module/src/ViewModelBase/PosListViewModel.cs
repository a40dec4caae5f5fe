/*
 * Wraps a PosList entity as an editable, bindable sea passage record with validation rules and a
 * save call to the vessel service. Most properties read and write straight through to Entity. A
 * setter marks the wrapper dirty only when the value really changes, but it raises PropertyChanged
 * on every write while an entity is present. Port, port type, trade and status values are held in
 * private fields instead, so editing them never marks the record dirty. The initialisation step
 * works out the no-charter flag, registers the validation rules and builds the FAOP and EOSP
 * column headers from the status strings. Date and voyage changes go out to subscribers through
 * delegates and events, and Cleanup detaches the event subscribers.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Linq;
    using GalaSoft.MvvmLight.CommandWpf;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;

    using Contracts;
    using Contracts.DtoClasses;
    using System.Threading.Tasks;
    using System.Threading;
    using EvraTo.DataServices.Shared;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Framework.Common.Module.ViewModel;
    using EvraTo.DataServices.Shared.Contracts.Common;

    /// <summary>
    /// The <see cref="PosListViewModel"/> type.
    /// </summary>
    public partial class PosListViewModel : BaseEntityWrapper<PosList>
    {
        /// <summary>
        /// These string fields back properties that exist only on the view model: their setters
        /// never touch Entity and never call AddConditionalIsDirty.
        /// </summary>
        private string _posStatus2;
        private string _posStatus3;
        private string _plaIdToPcltype;
        private string _posPortTo;
        private string _posPcltype;
        private string _posPortFrom;
        private string _posTrade;

        #region Public Action

        /// <summary>
        /// The on date chaged.
        /// </summary>
        public Action OnDateChaged;

        /// <summary>
        /// The on pos date3 chages.
        /// </summary>
        public Action OnPosDate3Chages;

        #endregion

        #region Private Variables

        /// <summary>
        /// The selected start UTC.
        /// </summary>
        private Lookup _selectedStartUTC;

        /// <summary>
        /// The selected end UTC.
        /// </summary>
        private Lookup _selectedEndUTC;

        /// <summary>
        /// The is no charter.
        /// </summary>
        private bool _isNoCharter;

        /// <summary>
        /// The eosp date header.
        /// </summary>
        private string _eospDateHeader;

        /// <summary>
        /// The faop date header.
        /// </summary>
        private string _faopDateHeader;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the Country From Is Alert Added.
        /// </summary>
        /// <value>
        /// The Country From Is Alert Added.
        /// </value>
        public bool? CountryFromIsAlertAdded
        {
            // With no Entity the getter returns null, so a binding shows an empty value instead of
            // failing.
            get { return this.Entity == null ? null : this.Entity.CountryFromIsAlertAdded; }
            set
            {
                // A write made while Entity is null is dropped without any notification, so values
                // set before an entity is attached are lost.
                if (this.Entity != null)
                {
                    // object.Equals compares the boxed nullable values, so writing true over true,
                    // or null over null, skips the dirty mark.
                    if (!object.Equals(this.Entity.CountryFromIsAlertAdded, value))
                    {
                        this.Entity.CountryFromIsAlertAdded = value;
                        AddConditionalIsDirty();
                    }
                    // The notification sits outside the equality check, so it is raised on every
                    // write, even an unchanged one, which refreshes the bindings.
                    RaisePropertyChanged(() => this.CountryFromIsAlertAdded);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Country To Is Alert Added.
        /// </summary>
        /// <value>
        /// The Country To Is Alert Added.
        /// </value>
        public bool? CountryToIsAlertAdded
        {
            get { return this.Entity == null ? null : this.Entity.CountryToIsAlertAdded; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CountryToIsAlertAdded, value))
                    {
                        this.Entity.CountryToIsAlertAdded = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CountryToIsAlertAdded);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Cp Date.
        /// </summary>
        /// <value>
        /// The Cp Date.
        /// </value>
        public DateTime? CpDate
        {
            get { return this.Entity == null ? null : this.Entity.CpDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CpDate, value))
                    {
                        this.Entity.CpDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CpDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Port From Is Alert Added.
        /// </summary>
        /// <value>
        /// The Port From Is Alert Added.
        /// </value>
        public bool? PortFromIsAlertAdded
        {
            get { return this.Entity == null ? null : this.Entity.PortFromIsAlertAdded; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PortFromIsAlertAdded, value))
                    {
                        this.Entity.PortFromIsAlertAdded = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortFromIsAlertAdded);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Port To Is Alert Added.
        /// </summary>
        /// <value>
        /// The Port To Is Alert Added.
        /// </value>
        public bool? PortToIsAlertAdded
        {
            get { return this.Entity == null ? null : this.Entity.PortToIsAlertAdded; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PortToIsAlertAdded, value))
                    {
                        this.Entity.PortToIsAlertAdded = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortToIsAlertAdded);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Pos Crew.
        /// </summary>
        /// <value>
        /// The Pos Crew.
        /// </value>
        public decimal? PosCrew
        {
            get { return this.Entity == null ? null : this.Entity.PosCrew; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PosCrew, value))
                    {
                        this.Entity.PosCrew = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PosCrew);
                }
            }
        }


        /// <summary>
        /// Gets or sets the Pos Date 2.
        /// </summary>
        /// <value>
        /// The Pos Date 2.
        /// </value>
        public DateTime? PosDate2
        {
            get { return this.Entity == null ? null : this.Entity.PosDate2; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PosDate2, value))
                    {
                        this.Entity.PosDate2 = value;
                        AddConditionalIsDirty();
                        // The OnDateChaged delegate is called only on a real change, after the
                        // entity holds the new value, and before PropertyChanged is raised for
                        // PosDate2.
                        OnPosDate2Changed();
                    }
                    RaisePropertyChanged(() => this.PosDate2);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Pos Date 3.
        /// </summary>
        /// <value>
        /// The Pos Date 3.
        /// </value>
        public DateTime? PosDate3
        {
            get { return this.Entity == null ? null : this.Entity.PosDate3; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PosDate3, value))
                    {
                        this.Entity.PosDate3 = value;
                        AddConditionalIsDirty();
                        // Mirrors PosDate2: the OnPosDate3Chages delegate runs only when the
                        // stored value differs from the new one.
                        OnPosDate3Changed();
                    }
                    RaisePropertyChanged(() => this.PosDate3);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Pos Dist Go.
        /// </summary>
        /// <value>
        /// The Pos Dist Go.
        /// </value>
        public float? PosDistGo
        {
            // PosDistGo is a float? while the other numeric values are decimal?, so equality here
            // follows float comparison.
            get { return this.Entity == null ? null : this.Entity.PosDistGo; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PosDistGo, value))
                    {
                        this.Entity.PosDistGo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PosDistGo);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Pos Gmt date 2.
        /// </summary>
        /// <value>
        /// The Pos Gmt date 2.
        /// </value>
        public decimal? PosGmtdate2
        {
            get { return this.Entity == null ? null : this.Entity.PosGmtdate2; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PosGmtdate2, value))
                    {
                        this.Entity.PosGmtdate2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PosGmtdate2);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Pos Gmt date 3.
        /// </summary>
        /// <value>
        /// The Pos Gmt date 3.
        /// </value>
        public decimal? PosGmtdate3
        {
            get { return this.Entity == null ? null : this.Entity.PosGmtdate3; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PosGmtdate3, value))
                    {
                        this.Entity.PosGmtdate3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PosGmtdate3);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Pos Pax.
        /// </summary>
        /// <value>
        /// The Pos Pax.
        /// </value>
        public decimal? PosPax
        {
            get { return this.Entity == null ? null : this.Entity.PosPax; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PosPax, value))
                    {
                        this.Entity.PosPax = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PosPax);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Pos Supernumeraries.
        /// </summary>
        /// <value>
        /// The Pos Supernumeraries.
        /// </value>
        public decimal? PosSupernumeraries
        {
            get { return this.Entity == null ? null : this.Entity.PosSupernumeraries; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PosSupernumeraries, value))
                    {
                        this.Entity.PosSupernumeraries = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PosSupernumeraries);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Pos Total Cargo On Vessel.
        /// </summary>
        /// <value>
        /// The Pos Total Cargo On Vessel.
        /// </value>
        public decimal? PosTotalCargoOnVessel
        {
            get { return this.Entity == null ? null : this.Entity.PosTotalCargoOnVessel; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PosTotalCargoOnVessel, value))
                    {
                        this.Entity.PosTotalCargoOnVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PosTotalCargoOnVessel);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Voyage Code.
        /// </summary>
        /// <value>
        /// The Voyage Code.
        /// </value>
        public int? VoyageCode
        {
            // VoyageCode is separate from VoyId; only VoyId raises VoyIdChanged.
            get { return this.Entity == null ? null : this.Entity.VoyageCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VoyageCode, value))
                    {
                        this.Entity.VoyageCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VoyageCode);
                }
            }
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// Executes when initialized.
        /// </summary>
        private void OnInitialised()
        {
            // For a new record the flag keeps its default of false, so a charter is required until
            // IsNoCharter is set.
            if (!this.IsNew)
            {
                // The record counts as no-charter when ChtId or CharterType is blank, or when
                // CharterType equals "NC". For example, ChtId null gives true, ChtId "X" with "NC"
                // gives true, and ChtId "X" with any other non-blank type gives false. The field
                // is written directly, so neither PropertyChanged nor IsNoCharterChanged is
                // raised.
                this._isNoCharter = (!string.IsNullOrWhiteSpace(this.ChtId) &&
                       !string.IsNullOrWhiteSpace(this.CharterType)) == false ||
                      this.CharterType == "NC";
            }

            // The ChtId rule registered here reads IsNoCharter, so the flag is set before the
            // rules are added.
            this.AddValidations();
            // The headers are built once from the status strings present at this point. Later
            // writes to PosStatus2 or PosStatus3 do not rebuild them.
            this.FaopDateHeader = this.GetDateHeader(
                this.GetPositionListDateStatus(this.PosStatus2),
                 PortEventType.FAOP);
            this.EospDateHeader = this.GetDateHeader(
                this.GetPositionListDateStatus(this.PosStatus3),
                 PortEventType.EOSP);
        }


        /// <summary>
        /// OnPlaIdToPcltypeChanged.
        /// </summary>
        private void OnPlaIdToPcltypeChanged()
        {
            // Only a null type counts as unselected. A whitespace type is not null, so it leaves
            // the flag false and keeps the end port.
            this.IsEndPortLocationSelect = this.PlaIdToPcltype == null;

            if (this.IsEndPortLocationSelect)
            {
                // This goes through the PosPortTo setter, so the cleared value is announced to
                // bindings.
                this.PosPortTo = null;
            }

        }

        /// <summary>
        /// OnPosDate2Changed.
        /// </summary>
        private void OnPosDate2Changed()
        {
            // The null check lets the date change run when nothing has been attached.
            if (this.OnDateChaged != null)
            {
                this.OnDateChaged();
            }
        }

        /// <summary>
        /// OnPosDate3Changed.
        /// </summary>
        private void OnPosDate3Changed()
        {
            // The same guard as for PosDate2: without a subscriber the change is simply not
            // forwarded.
            if (this.OnPosDate3Chages != null)
            {
                this.OnPosDate3Chages();
            }
        }


        /// <summary>
        /// OnPosPcltypeChanged.
        /// </summary>
        private void OnPosPcltypeChanged()
        {
            // Mirrors the end port rule: a null start type marks the start location as unselected
            // and clears the start port.
            this.IsStartPortLocationSelect = this.PosPcltype == null;

            if (this.IsStartPortLocationSelect)
            {
                this.PosPortFrom = null;
            }
        }


        /// <summary>
        /// OnVoyIdChanged.
        /// </summary>
        private void OnVoyIdChanged()
        {
            // The view model is passed as the sender, so a handler can tell which row's voyage
            // changed.
            if (this.VoyIdChanged != null)
            {
                this.VoyIdChanged(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Occurs when [is no charter changed].
        /// </summary>
        public event EventHandler IsNoCharterChanged;

        /// <summary>
        /// Occurs when [voy id changed].
        /// </summary>
        public event EventHandler VoyIdChanged;

        #endregion

        #region Method Override
        #region Implementation of BaseViewModel

        /// <summary>
        /// The execute save.
        /// </summary>
        /// <param name="entity">
        /// The entity.
        /// </param>
        /// <param name="token">
        /// The token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        protected override Task<UpdateResponse<PosList>> ExecuteSave(PosList entity, CancellationToken token)
        {
            // The save call is passed on to the vessel service with the wrapped entity and the
            // caller's token. The task is returned without being awaited, so any failure reaches
            // the base class through that task.
            return this.VMService.DataService.VesselServiceCoreAPI.SaveSeaPassageActivity(entity, true, token);
        }
        #endregion

        #endregion


        #region Private Methods

        /// <summary>
        /// The add validations.
        /// </summary>
        private void AddValidations()
        {
            // A charter is required only while IsNoCharter is false. A no-charter record passes
            // with an empty ChtId.
            this.AddPropertyValidation(
                () => this.ChtId,
                () =>
                    {
                        if (this.IsNoCharter == false &&
                           string.IsNullOrWhiteSpace(this.ChtId))
                        {
                            return "Charter cannot be blank.";
                        }
                        else
                            return null;
                    });

            // A voyage is required. Whitespace counts as blank.
            this.AddPropertyValidation(
               () => this.VoyId,
               () =>
               {
                   if (string.IsNullOrWhiteSpace(this.VoyId))
                   {
                       return "Voyage cannot be blank.";
                   }
                   else
                       return null;
               });

            // The port rules read the view-model fields, not Entity. A port cleared by a null type
            // change therefore fails here until a new one is chosen.
            this.AddPropertyValidation(
                   () => this.PosPortFrom,
                   () =>
                   {
                       if (string.IsNullOrWhiteSpace(this.PosPortFrom))
                       {
                           return "Start port cannot be blank.";
                       }
                       else
                           return null;
                   });


            this.AddPropertyValidation(
                  () => this.PosPortTo,
                  () =>
                  {
                      if (string.IsNullOrWhiteSpace(this.PosPortTo))
                      {
                          return "End port cannot be blank.";
                      }
                      else
                          return null;
                  });

            // Crew is required and must fall between zero (exclusive) and 99999 (inclusive). For
            // example, 0 fails, 1 passes, 99999 passes and 100000 fails. The value is a decimal,
            // so 0.5 also passes.
            this.AddPropertyValidation(
                 () => this.PosCrew,
                 () =>
                 {
                     if (this.PosCrew.HasValue == false)
                     {
                         return "No. of crew cannot be blank";
                     }
                     else if (this.PosCrew.Value <= 0)
                     {
                         return "No. of crew cannot be less than or equal to zero";
                     }
                     else if (this.PosCrew.Value > 99999)
                     {
                         return string.Format("No. of crew cannot be greater than {0}", 99999);
                     }
                     else
                         return null;
                 });

            // Passengers are optional: null passes, zero is allowed, and only values below zero or
            // above 99999 fail.
            this.AddPropertyValidation(
                 () => this.PosPax,
                 () =>
                 {
                     if (this.PosPax.HasValue && this.PosPax.Value < 0)
                     {
                         return "No. of passenger cannot be less than zero";
                     }
                     else if (this.PosPax.HasValue && this.PosPax.Value > 99999)
                     {
                         return string.Format("No. of passenger cannot be greater than {0}", 99999);
                     }
                     else
                         return null;
                 });


            // Distance is required and must be above zero. There is no upper limit.
            this.AddPropertyValidation(
                () => this.PosDistGo,
                () =>
                {
                    if (this.PosDistGo.HasValue == false)
                    {
                        return "Total distance cannot be blank";
                    }
                    else if (this.PosDistGo.Value <= 0)
                    {
                        return "Total distance cannot be less than or equal to zero";
                    }
                    else
                        return null;
                });


            // FAOP must not be later than EOSP. Equal times pass, and the order check is skipped
            // while EOSP is still null.
            this.AddPropertyValidation(
                () => this.PosDate2,
                () =>
                {
                    if (this.PosDate2.HasValue == false)
                    {
                        return "FAOP date cannot be blank";
                    }
                    else if (this.PosDate2.HasValue
                             && this.PosDate3.HasValue
                             && this.PosDate2 > this.PosDate3)
                    {
                        return "FAOP date and time cannot be greater than EOSP date and time.";
                    }
                    else
                        return null;
                });

            // The mirror check of the FAOP rule, so the same ordering error is reported on
            // whichever date is being validated.
            this.AddPropertyValidation(
                () => this.PosDate3,
                () =>
                {
                    if (this.PosDate3.HasValue == false)
                    {
                        return "EOSP date cannot be blank";
                    }
                    else if (this.PosDate3.HasValue
                             && this.PosDate2.HasValue
                             && this.PosDate3 < this.PosDate2)
                    {
                        return "EOSP date and time cannot be less than FAOP date and time.";
                    }
                    else
                        return null;
                });

            // Only a null lookup fails. Any selected Lookup instance passes.
            this.AddPropertyValidation(
               () => this.SelectedStartUTC,
               () =>
               {
                   if (this.SelectedStartUTC == null)
                   {
                       return "FAOP date UTC cannot be blank";
                   }
                   else
                       return null;
               });

            // A lifted comparison with null is false, so an empty quantity passes. Only zero or a
            // negative amount fails.
            this.AddPropertyValidation(
                 () => this.PosTotalCargoOnVessel,
                 () =>
                 {
                     if (this.PosTotalCargoOnVessel <= 0)
                     {
                         return "Quantity requested should be greater than zero.";
                     }

                     return null;
                 });

            this.AddPropertyValidation(
                () => this.PosType,
                () =>
                {
                    if (string.IsNullOrWhiteSpace(this.PosType))
                    {
                        return "Type cannot be blank";
                    }
                    else
                        return null;
                });

            this.AddPropertyValidation(
               () => this.PosTrade,
               () =>
               {
                   if (string.IsNullOrWhiteSpace(this.PosTrade))
                   {
                       return "Trade cannot be blank";
                   }
                   else
                       return null;
               });

            // The start and end type rules treat whitespace as blank. The type change handlers
            // react only to null.
            this.AddPropertyValidation(
              () => this.PosPcltype,
              () =>
              {
                  if (string.IsNullOrWhiteSpace(this.PosPcltype))
                  {
                      return "Start Port/Location type cannot be blank";
                  }
                  else
                      return null;
              });

            this.AddPropertyValidation(
              () => this.PlaIdToPcltype,
              () =>
              {
                  if (string.IsNullOrWhiteSpace(this.PlaIdToPcltype))
                  {
                      return "End Port/Location type cannot be blank";
                  }
                  else
                      return null;
              });
        }

        /// <summary>
        /// The get position list date status.
        /// </summary>
        /// <param name="status">
        /// The status.
        /// </param>
        /// <returns>
        /// The <see cref="Nullable"/>.
        /// </returns>
        private PositionListDateStatus? GetPositionListDateStatus(string status)
        {
            // A blank status gives null, which GetDateHeader maps to the scheduled header.
            if (!string.IsNullOrWhiteSpace(status))
            {
                // The helper returns a member name for the stored key, and Enum.Parse turns that
                // name into the value. Enum.Parse throws if the name is not a member of
                // PositionListDateStatus.
                return (PositionListDateStatus)Enum.Parse(
                    typeof(PositionListDateStatus),
                    EnumsHelper.GetEnumItemFromKeyValue(typeof(PositionListDateStatus), status));
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// The get date header.
        /// </summary>
        /// <param name="dateStatus">
        /// The date status.
        /// </param>
        /// <param name="eventType">
        /// The event type.
        /// </param>
        /// <returns>
        /// The date header.
        /// </returns>
        private string GetDateHeader(PositionListDateStatus? dateStatus, PortEventType eventType)
        {
            // Each supported event type has a header for actual and scheduled times. Any other
            // event type falls through and returns null.
            switch (eventType)
            {
                case PortEventType.EOSP:
                    // For EOSP, Actual gives "E.O.S.P.", while Scheduled, null or any other status
                    // gives "ETA".
                    var posListDateStatus = dateStatus;
                    if (posListDateStatus != null)
                        switch (posListDateStatus.GetValueOrDefault())
                        {
                            case PositionListDateStatus.Actual:
                                return "E.O.S.P.";
                            case PositionListDateStatus.Scheduled:
                                return "ETA";
                        }
                    return "ETA";
                case PortEventType.FAOP:
                    // For FAOP, Actual gives "F.A.O.P.", while Scheduled, null or any other status
                    // gives "ETD".
                    var status = dateStatus;
                    if (status != null)
                        switch (status.GetValueOrDefault())
                        {
                            case PositionListDateStatus.Actual:
                                return "F.A.O.P.";
                            case PositionListDateStatus.Scheduled:
                                return "ETD";
                        }
                    return "ETD";
            }
            return null;
        }

        #endregion

        #region Dispose

        /// <summary>
        /// The cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // Each subscriber is removed one by one before the event is nulled, so this view model
            // no longer holds references to the subscribing objects.
            if (this.VoyIdChanged != null)
            {
                foreach (EventHandler receiver in this.VoyIdChanged.GetInvocationList())
                {
                    this.VoyIdChanged -= receiver;
                }

                this.VoyIdChanged = null;
            }

            if (this.IsNoCharterChanged != null)
            {
                foreach (EventHandler receiver in this.IsNoCharterChanged.GetInvocationList())
                {
                    this.IsNoCharterChanged -= receiver;
                }

                this.IsNoCharterChanged = null;
            }

            // The base cleanup runs last, after this class has released its own event subscribers.
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// The UTC lookup for the FAOP date is held only on the view model. The setter notifies on
        /// every write, with no equality check, and is validated as required.
        /// </summary>
        public Lookup SelectedStartUTC
        {
            get { return _selectedStartUTC; }
            set
            {
                _selectedStartUTC = value;
                RaisePropertyChanged(() => SelectedStartUTC);
            }
        }

        /// <summary>
        /// The setter only raises PropertyChanged. It does not raise IsNoCharterChanged, and the
        /// ChtId rule reads the current value whenever it runs.
        /// </summary>
        public bool IsNoCharter
        {
            get { return _isNoCharter; }
            set
            {
                _isNoCharter = value;
                RaisePropertyChanged(() => IsNoCharter);
            }
        }

        /// <summary>
        /// Filled in during initialisation with "E.O.S.P." or "ETA".
        /// </summary>
        public string EospDateHeader
        {
            get { return _eospDateHeader; }
            set
            {
                _eospDateHeader = value;
                RaisePropertyChanged(() => EospDateHeader);
            }
        }

        /// <summary>
        /// Filled in during initialisation with "F.A.O.P." or "ETD".
        /// </summary>
        public string FaopDateHeader
        {
            get { return _faopDateHeader; }
            set
            {
                _faopDateHeader = value;
                RaisePropertyChanged(() => FaopDateHeader);
            }
        }

        /// <summary>
        /// Entity-backed charter identifier. It is checked against IsNoCharter when validated.
        /// </summary>
        public string ChtId
        {
            get { return Entity != null ? Entity.ChtId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChtId, value))
                    {
                        Entity.ChtId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ChtId);
                }
            }
        }

        /// <summary>
        /// Entity-backed charter type. It affects IsNoCharter only when initialisation computes the
        /// flag.
        /// </summary>
        public string CharterType
        {
            get { return Entity != null ? Entity.CharterType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterType, value))
                    {
                        Entity.CharterType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CharterType);
                }
            }
        }

        /// <summary>
        /// The FAOP status key, held on the view model and parsed into the header during
        /// initialisation.
        /// </summary>
        public string PosStatus2
        {
            get { return _posStatus2; }
            set
            {
                _posStatus2 = value;
                RaisePropertyChanged(() => PosStatus2);
            }
        }

        /// <summary>
        /// The EOSP status key, used the same way for the EOSP header.
        /// </summary>
        public string PosStatus3
        {
            get { return _posStatus3; }
            set
            {
                _posStatus3 = value;
                RaisePropertyChanged(() => PosStatus3);
            }
        }

        /// <summary>
        /// Entity-backed, so the automatic update from PlaIdToPcltype can mark the record dirty.
        /// </summary>
        public bool IsEndPortLocationSelect
        {
            get { return Entity != null ? Entity.IsEndPortLocationSelect : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsEndPortLocationSelect, value))
                    {
                        Entity.IsEndPortLocationSelect = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsEndPortLocationSelect);
                }
            }
        }

        /// <summary>
        /// The end type is held on the view model. After its notification, the change handler
        /// recomputes the end location flag and may clear PosPortTo.
        /// </summary>
        public string PlaIdToPcltype
        {
            get { return _plaIdToPcltype; }
            set
            {
                _plaIdToPcltype = value;
                RaisePropertyChanged(() => PlaIdToPcltype);
                // This runs on every write, even an unchanged one, so writing null again clears
                // the port again.
                OnPlaIdToPcltypeChanged();
            }
        }

        public string PosPortTo
        {
            get { return _posPortTo; }
            set
            {
                _posPortTo = value;
                RaisePropertyChanged(() => PosPortTo);
            }
        }

        /// <summary>
        /// Entity-backed start location flag, driven by PosPcltype in the same way as the end flag.
        /// </summary>
        public bool IsStartPortLocationSelect
        {
            get { return Entity != null ? Entity.IsStartPortLocationSelect : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsStartPortLocationSelect, value))
                    {
                        Entity.IsStartPortLocationSelect = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsStartPortLocationSelect);
                }
            }
        }

        /// <summary>
        /// The start type works like PlaIdToPcltype: it notifies, then updates
        /// IsStartPortLocationSelect and may clear PosPortFrom.
        /// </summary>
        public string PosPcltype
        {
            get { return _posPcltype; }
            set
            {
                _posPcltype = value;
                RaisePropertyChanged(() => PosPcltype);
                OnPosPcltypeChanged();
            }
        }

        public string PosPortFrom
        {
            get { return _posPortFrom; }
            set
            {
                _posPortFrom = value;
                RaisePropertyChanged(() => PosPortFrom);
            }
        }

        /// <summary>
        /// Entity-backed voyage identifier. Only a real change marks the record dirty and raises
        /// VoyIdChanged.
        /// </summary>
        public string VoyId
        {
            get { return Entity != null ? Entity.VoyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VoyId, value))
                    {
                        Entity.VoyId = value;
                        AddConditionalIsDirty();
                        // VoyIdChanged fires before PropertyChanged for VoyId, with Entity already
                        // holding the new value.
                        OnVoyIdChanged();
                    }
                    RaisePropertyChanged(() => this.VoyId);
                }
            }
        }

        public string PosType
        {
            get { return Entity != null ? Entity.PosType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PosType, value))
                    {
                        Entity.PosType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PosType);
                }
            }
        }

        /// <summary>
        /// The trade is held only on the view model, so it is validated but never written to the
        /// entity here.
        /// </summary>
        public string PosTrade
        {
            get { return _posTrade; }
            set
            {
                _posTrade = value;
                RaisePropertyChanged(() => PosTrade);
            }
        }
    }
}
