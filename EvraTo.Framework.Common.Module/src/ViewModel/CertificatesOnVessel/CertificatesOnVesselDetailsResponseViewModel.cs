/*
 * Wraps a CertificatesOnVesselDetailsResponse entity for editing and exposes its certificate
 * fields as bindable properties that read from and write through to the wrapped Entity. Every
 * entity-backed setter follows the same sequence. It does nothing when Entity is null, writes the
 * value and calls AddConditionalIsDirty only when the value differs, and then raises the
 * property-changed notification. The constructors that take a navigation context pass the given
 * entity, or a new one, to the base class. They then call OnInitialised, which registers the
 * blank-value rules for the issued-to name, both dates and the thumbnail key.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Marine.CertificatesOnVessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CertificatesOnVessel;

/// <summary>
///     Defines the <see cref="CertificatesOnVesselDetailsResponseViewModel" />
/// </summary>
public class CertificatesOnVesselDetailsResponseViewModel : BaseEntityWrapper<CertificatesOnVesselDetailsResponse>
{
    /// <summary>
    /// Defines the OnValueChange
    /// </summary>
    public Action OnValueChange;

    /// <summary>
    ///     Defines the _sequenceNumber
    /// </summary>
    private int _sequenceNumber;

    /// <summary>
    ///     Gets or sets the SequenceNumber
    /// </summary>
    public int SequenceNumber
    {
        // SequenceNumber lives on the view model, not the entity, so setting it never touches
        // Entity or calls AddConditionalIsDirty, and it raises the notification on every set, even
        // an unchanged one.
        get => _sequenceNumber;
        set
        {
            _sequenceNumber = value;
            RaisePropertyChanged(() => SequenceNumber);
        }
    }

    /// <summary>
    ///     Gets or sets the ScdId
    /// </summary>
    public string ScdId
    {
        get => Entity?.ScdId;
        set
        {
            // With no wrapped entity the assigned value is dropped and no notification is raised,
            // so the property keeps reading null.
            if (Entity != null)
            {
                // Comparing first means that assigning the current value leaves
                // AddConditionalIsDirty uncalled, while the notification below is still raised
                // either way.
                if (!Equals(Entity.ScdId, value))
                {
                    Entity.ScdId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ScdId);
            }
        }
    }

    /// <summary>
    ///     Gets or sets the IssuedToName
    /// </summary>
    public string IssuedToName
    {
        get => Entity?.IssuedToName;
        set
        {
            if (Entity != null)
            {
                if (!Equals(Entity.IssuedToName, value))
                {
                    Entity.IssuedToName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IssuedToName);
            }
        }
    }

    /// <summary>
    ///     Gets or sets the IssuedToOrganisation
    /// </summary>
    public string IssuedToOrganisation
    {
        get => Entity?.IssuedToOrganisation;
        set
        {
            if (Entity != null)
            {
                if (!Equals(Entity.IssuedToOrganisation, value))
                {
                    Entity.IssuedToOrganisation = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IssuedToOrganisation);
            }
        }
    }

    /// <summary>
    ///     Gets or sets the IssuedByName
    /// </summary>
    public string IssuedByName
    {
        get => Entity?.IssuedByName;
        set
        {
            if (Entity != null)
            {
                if (!Equals(Entity.IssuedByName, value))
                {
                    Entity.IssuedByName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IssuedByName);
            }
        }
    }

    /// <summary>
    ///     Gets or sets the IssuedByOrganisation
    /// </summary>
    public string IssuedByOrganisation
    {
        get => Entity?.IssuedByOrganisation;
        set
        {
            if (Entity != null)
            {
                if (!Equals(Entity.IssuedByOrganisation, value))
                {
                    Entity.IssuedByOrganisation = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IssuedByOrganisation);
            }
        }
    }

    /// <summary>
    ///     Gets or sets the IssuedOn
    /// </summary>
    public DateTime? IssuedOn
    {
        get => Entity?.IssuedOn;
        set
        {
            if (Entity != null)
            {
                // Equals treats two unset nullable dates as equal, so clearing an already empty
                // date is not counted as a change, while a date that differs only in its time of
                // day is counted.
                if (!Equals(Entity.IssuedOn, value))
                {
                    Entity.IssuedOn = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IssuedOn);
            }
        }
    }

    /// <summary>
    ///     Gets or sets the ExpiresOn
    /// </summary>
    public DateTime? ExpiresOn
    {
        get => Entity?.ExpiresOn;
        set
        {
            if (Entity != null)
            {
                if (!Equals(Entity.ExpiresOn, value))
                {
                    Entity.ExpiresOn = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ExpiresOn);
            }
        }
    }

    /// <summary>
    ///     Gets or sets the ThumbnailKey
    /// </summary>
    public string ThumbnailKey
    {
        get => Entity?.ThumbnailKey;
        set
        {
            if (Entity != null)
            {
                if (!Equals(Entity.ThumbnailKey, value))
                {
                    Entity.ThumbnailKey = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ThumbnailKey);
            }
        }
    }

    /// <summary>
    ///     Gets or sets the UpdatedBy
    /// </summary>
    public string UpdatedBy
    {
        get => Entity?.UpdatedBy;
        set
        {
            if (Entity != null)
            {
                if (!Equals(Entity.UpdatedBy, value))
                {
                    Entity.UpdatedBy = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => UpdatedBy);
            }
        }
    }

    /// <summary>
    ///     Gets or sets the UpdatedOn
    /// </summary>
    public DateTime? UpdatedOn
    {
        get => Entity?.UpdatedOn;
        set
        {
            if (Entity != null)
            {
                if (!Equals(Entity.UpdatedOn, value))
                {
                    Entity.UpdatedOn = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => UpdatedOn);
            }
        }
    }

    /// <summary>
    ///     Gets or sets a value indicating whether IsDeleted
    /// </summary>
    public bool IsDeleted
    {
        // The ?? false makes an entity-less wrapper report not deleted, since the property is a
        // plain bool and cannot be null.
        get => Entity?.IsDeleted ?? false;
        set
        {
            if (Entity != null)
            {
                if (!Equals(Entity.IsDeleted, value))
                {
                    Entity.IsDeleted = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsDeleted);
            }
        }
    }

    /// <summary>
    /// Shared by the context-taking constructors; the parameterless constructor does not call it,
    /// so an instance built that way has no validation rules registered.
    /// </summary>
    private void OnInitialised()
    {
        CreateValidation();
    }

    /// <summary>
    ///     The CreateValidation
    /// </summary>
    private void CreateValidation()
    {
        // Each rule returns its message when the value fails and null otherwise;
        // IsNullOrWhiteSpace makes a name of only spaces, such as "   ", fail just as an empty one
        // does.
        AddPropertyValidation(() => IssuedToName,
            () => string.IsNullOrWhiteSpace(IssuedToName) ? "Issued To Name cannot be blank." : null);
        // Only the presence of each date is checked, so an ExpiresOn earlier than IssuedOn passes
        // both rules.
        AddPropertyValidation(() => IssuedOn, () => !IssuedOn.HasValue ? "Issued On Date cannot be blank." : null);
        AddPropertyValidation(() => ExpiresOn, () => !ExpiresOn.HasValue ? "Expires On Date cannot be blank." : null);
        AddPropertyValidation(() => ThumbnailKey, () => string.IsNullOrWhiteSpace(ThumbnailKey) ? "Thumbprint cannot be blank." : null);
    }

        #region Constructors

        /// <summary>
        /// Delegates with isStartMarkingDirty set to true.
        /// </summary>
        public CertificatesOnVesselDetailsResponseViewModel(CertificatesOnVesselDetailsResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the supplied entity and passes false as the base class's third argument, where the
        /// new-entity constructor passes true.
        /// </summary>
        public CertificatesOnVesselDetailsResponseViewModel(CertificatesOnVesselDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public CertificatesOnVesselDetailsResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a new CertificatesOnVesselDetailsResponse, so the setters have an entity to
        /// write to from the start.
        /// </summary>
        public CertificatesOnVesselDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CertificatesOnVesselDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so no validation rules exist, and what Entity holds is left to the
        /// base class's parameterless constructor.
        /// </summary>
        public CertificatesOnVesselDetailsResponseViewModel()
        {
        }

        #endregion
}
