/*
 * Wraps a CrewContractTemplateSignatureMap entity for binding. Its placement, page, signer and id
 * fields are exposed as properties that write through to the entity, mark it dirty through
 * AddConditionalIsDirty and raise change notifications. Setting Width, Height, X or Y also
 * recomputes the matching HelloSign* value with the scale factors. Those HelloSign* setters store
 * the result on the entity too, so one edit can update two stored fields. X and Y accept only
 * values above 10, and SignerType drives the view-only IsCrewSignature flag. While no entity is
 * attached, every entity-backed property reads a default and ignores writes.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.DtoClasses.CrewContractTemplateMainTypes;
using EvraTo.Framework.Common.Services;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewContractTemplateSignatureMapViewModel : BaseEntityWrapper<CrewContractTemplateSignatureMap>
    {
        /// <summary>
        /// Factors that convert stored placement values to the e-signature service's coordinate
        /// space. Width and Y are divided by their factor and X is multiplied, so the direction
        /// matters when editing them.
        /// </summary>
        public const double HellosignWidthFactor = 1.15;
        /// <summary>
        /// Height is divided by its factor in the same way as Width and Y, so a larger factor gives
        /// a smaller service value.
        /// </summary>
        public const double HellosignHeightFactor = 1.94285002;
        public const double HellosignXFactor = 0.78;
        public const double HellosignYFactor = 1.40;

        /// <summary>
        /// This is a view-only flag that is not stored on the entity, so setting it through
        /// IsCrewSignature never marks anything dirty and works without an entity.
        /// </summary>
        private bool _isCrewSignature;
        
        public int Height
        {
            // Like every entity-backed getter here, a missing entity reads as the type's default:
            // 0 for numbers, false for flags and null for ids.
            get { return (Entity != null) ? Entity.Height : 0; }
            set
            {
                // With no entity the write is dropped and no change is raised, so bindings keep
                // showing the default.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Height, value))
                    {
                        Entity.Height = value;
                        // Height is divided by the factor, as in CalculateHelloSignXYCoordinates,
                        // so a height of 100 maps to about 51.47.
                        HelloSignHeight = Height / HellosignHeightFactor;
                        // The HelloSignHeight setter has already marked the entity dirty if the
                        // scaled value changed; this call covers the Height edit itself.
                        AddConditionalIsDirty();
                    }
                    // The change is raised even when the value is unchanged, so a binding that
                    // wrote the same number still gets refreshed.
                    RaisePropertyChanged(() => Height);
                }
            }
        }
        
        public int  Width
        {
            get { return (Entity != null) ? Entity.Width : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Width, value))
                    {
                        Entity.Width = value;
                        // Width is divided by the factor, so a width of 115 maps to 100.
                        HelloSignWidth = Width / HellosignWidthFactor;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Width);
                }
            }
        }
        public bool IsCancelled
        {
            get { return (Entity != null) ? Entity.IsCancelled : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCancelled, value))
                    {
                        Entity.IsCancelled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCancelled);
                }
            }
        }
        
        public int  Page
        {
            get { return (Entity != null) ? Entity.Page : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Page, value))
                    {
                        Entity.Page = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Page);
                }
            }
        }
        
        public int  SignerType
        {
            get { return (Entity != null) ? Entity.SignerType : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SignerType, value))
                    {
                        Entity.SignerType = value;
                        AddConditionalIsDirty();
                    }
                    // SignerType 0 marks a crew signer. The flag is refreshed even when the value
                    // is unchanged, so re-setting the same type still syncs IsCrewSignature.
                    IsCrewSignature = (value == 0) ? true : false;
                    RaisePropertyChanged(() => SignerType);
                }
            }
        }
        
        public string  TemplateId
        {
            get { return (Entity != null) ? Entity.TemplateId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TemplateId, value))
                    {
                        Entity.TemplateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateId);
                }
            }
        }
        
        public string  TemplateSignatureMapId
        {
            get { return (Entity != null) ? Entity.TemplateSignatureMapId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TemplateSignatureMapId, value))
                    {
                        Entity.TemplateSignatureMapId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateSignatureMapId);
                }
            }
        }
        
        public int  X
        {
            get { return (Entity != null) ? Entity.X : 0; }
            set
            {
                // Values of 10 or less are ignored without notice and the previous X is kept.
                // Unlike the other setters, this always marks the entity dirty and never raises a
                // change for X itself.
                if (Entity != null && value > 10)
                {
                        Entity.X = value;
                        // Because the HelloSignX setter also writes to the entity, one X edit can
                        // change two stored fields; an X of 11, the smallest accepted, gives 8.58.
                        AddConditionalIsDirty();
                        // A stored X of 100 gives 78.
                        HelloSignX = X * HellosignXFactor;
                        RaisePropertyChanged(() => HelloSignX);
                }
            }
        }
        
        public int  Y
        {
            get { return (Entity != null) ? Entity.Y : 0; }
            set
            {
                // The same rule as X applies: values of 10 or less are dropped, and only
                // HelloSignY is announced.
                if (Entity != null && value > 10)
                {
                        Entity.Y = value;
                        // A Y of 11, the smallest accepted, gives about 7.857.
                        AddConditionalIsDirty();
                        // A stored Y of 140 gives 100.
                        HelloSignY = Y / HellosignYFactor;
                        RaisePropertyChanged(() => HelloSignY);
                }
            }
        }

        /// <summary>
        /// Recomputes all four service values from the stored ones, for example after the entity is
        /// loaded without going through the setters.
        /// </summary>
        private void CalculateHelloSignXYCoordinates()
        {
            // X and Y are read from the stored values here, so the above-10 filter in their
            // setters plays no part. Each assignment goes through a HelloSign* setter, which marks
            // the entity dirty only when the recomputed value differs but raises a change either
            // way.
            HelloSignX = X * HellosignXFactor;
            HelloSignY = Y / HellosignYFactor;
            HelloSignWidth = Width / HellosignWidthFactor;
            HelloSignHeight = Height / HellosignHeightFactor;
        }

        /// <summary>
        /// The SignerType setter sets this to true for type 0 and false otherwise. It does not
        /// follow SignerType changes made directly on the entity.
        /// </summary>
        public bool IsCrewSignature
        {
            get { return _isCrewSignature; }
            set
            {
                _isCrewSignature = value;
                RaisePropertyChanged(() => IsCrewSignature);
            }
        }

        public double HelloSignX
        {
            get
            {
                return (Entity == null) ? default(double) : Entity.HelloSignX;
            }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals on two doubles is exact equality, so a recomputed value that
                    // differs only in its last digit still counts as a change and marks the entity
                    // dirty.
                    if (!(Object.Equals(Entity.HelloSignX, value)))
                    {
                        Entity.HelloSignX = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HelloSignX);
                }
            }
        }

        public double HelloSignY
        {
            get
            {
                return (Entity == null) ? default(double) : Entity.HelloSignY;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.HelloSignY, value)))
                    {
                        Entity.HelloSignY = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HelloSignY);
                }
            }
        }

        public double HelloSignWidth
        {
            get
            {
                // This reads the stored scaled value, not Width divided by the factor. It can
                // therefore disagree with Width when the entity holds other numbers, until the
                // Width setter or CalculateHelloSignXYCoordinates runs.
                return (Entity == null) ? default(double) : Entity.HelloSignWidth;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.HelloSignWidth, value)))
                    {
                        Entity.HelloSignWidth = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HelloSignWidth);
                }
            }
        }

        public double HelloSignHeight
        {
            get
            {
                return (Entity == null) ? default(double) : Entity.HelloSignHeight;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.HelloSignHeight, value)))
                    {
                        Entity.HelloSignHeight = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HelloSignHeight);
                }
            }
        }

        /// <summary>
        /// Passes the entity and navigation context to BaseEntityWrapper along with three fixed
        /// flags; no HelloSign* or IsCrewSignature values are derived here.
        /// </summary>
        public CrewContractTemplateSignatureMapViewModel(CrewContractTemplateSignatureMap entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        public CrewContractTemplateSignatureMapViewModel()
        {
        }
    }
}
