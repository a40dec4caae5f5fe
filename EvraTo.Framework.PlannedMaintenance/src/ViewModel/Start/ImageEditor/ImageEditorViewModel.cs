/*
 * Backs an image editor screen: the main view model exposes galleries of shapes, brushes, fill
 * rules and stroke thicknesses for binding, plus the image being edited, and the four small item
 * view models below each carry one gallery entry. Images travel over the MvvmLight messenger.
 * Refresh reads a parameter dictionary holding the parent's token and republishes the incoming
 * image on the "ImageToken" channel, and a file picked in AddImage goes out the same way once it
 * passes validation. Save results that arrive on this instance's ID token are forwarded to the
 * parent token, so Refresh has to run before a save for the reply to reach a parent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using GalaSoft.MvvmLight.Command;
using Microsoft.Win32;
using System.IO;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ImageEditor
{
    /// <summary>
    /// Editor state for one image; gallery contents and default selections are built in Initialise,
    /// and messenger registrations are made in the constructor.
    /// </summary>
    public class ImageEditorViewModel : BaseNavigationViewModel
    {
        #region private

        /// <summary>
        /// Messenger token of the screen that opened the editor, taken from the "ParentId" entry in
        /// Refresh; saved images and paths are sent back on it.
        /// </summary>
        string _parentId;
        /// <summary>
        /// Image shown in the editor; AddImage assigns it from a validated file.
        /// </summary>
        ImageSource _componentImageSource;
        SpecialisedObservableCollection<ShapeGalleryItemViewModel> _shapeModels;
        SpecialisedObservableCollection<GalleryItemViewModel> _brushesModels;
        SpecialisedObservableCollection<FillRuleViewModel> _fillRuleModels;
        SpecialisedObservableCollection<StrokeThicknessViewModel> _strokeThicknessViewModels;
        GalleryItemViewModel _currentBrushModel;
        GalleryItemViewModel _currentStrokeModel;
        StrokeThicknessViewModel _currentStrokeThicknessModel;
        FillRuleViewModel _currentFillruleViewModel;
        /// <summary>
        /// Copied from the "IsViewMode" entry in Refresh; when true, the title is replaced with the
        /// one passed in.
        /// </summary>
        bool _isViewMode;
        RelayCommand<Geometry> _addToGalleryCommand;
        RelayCommand _addImageCommand;
        #endregion private

        #region Public

        public ImageSource ComponentImageSource 
        {
            get 
            {
                return _componentImageSource;
            }
            set 
            {
                Set(() => ComponentImageSource, ref _componentImageSource, value);
            } 
        }

        /// <summary>
        /// New shapes from AddToGallery are inserted at index 0, so the most recently added shape
        /// comes first.
        /// </summary>
        public SpecialisedObservableCollection<ShapeGalleryItemViewModel> ShapeModels 
        {
            get 
            {
                return _shapeModels;
            }
            set 
            {
                Set(() => ShapeModels, ref _shapeModels, value);
            } 
        }

        public SpecialisedObservableCollection<GalleryItemViewModel> BrushesModels 
        {
            get 
            {
                return _brushesModels;
            }
            set 
            {
            
                Set(() => BrushesModels, ref _brushesModels, value);
            } 
        }

        public SpecialisedObservableCollection<FillRuleViewModel> FillRuleModels 
        {
            get 
            {
                return _fillRuleModels;
            }
            set 
            {
                Set(() => FillRuleModels, ref _fillRuleModels, value);
            } 
        
        }


        public SpecialisedObservableCollection<StrokeThicknessViewModel> StrokeThicknessViewModels 
        {
            get 
            {
                return _strokeThicknessViewModels;              
            }
            set 
            {
                Set(() => StrokeThicknessViewModels, ref _strokeThicknessViewModels, value);
            }
        }


        /// <summary>
        /// Initialise selects index 4 of BrushesModels by default.
        /// </summary>
        public GalleryItemViewModel CurrentBrushModel 
        {
            get 
            {
                return _currentBrushModel;
            }
            set 
            {
                Set(() => CurrentBrushModel, ref _currentBrushModel, value);
            } 
        
        }

        /// <summary>
        /// Drawn from the same BrushesModels collection as the brush selection, at index 1 by
        /// default.
        /// </summary>
        public GalleryItemViewModel CurrentStrokeModel 
        {
            get 
            {
                return _currentStrokeModel;
            }
            set 
            {
                Set(() => CurrentStrokeModel, ref _currentStrokeModel, value);
            }
        }

        /// <summary>
        /// Defaults to index 2 of StrokeThicknessViewModels, the entry with thickness 4.
        /// </summary>
        public StrokeThicknessViewModel CurrentStrokeThicknessModel 
        {
            get 
            {
                return _currentStrokeThicknessModel;
            }
            set 
            {
                Set(() => CurrentStrokeThicknessModel, ref _currentStrokeThicknessModel, value);
            } 
        }

        public FillRuleViewModel CurrentFillRuleViewModel 
        {
            get 
            {
                return _currentFillruleViewModel;
            }
            set 
            {
                Set(() => CurrentFillRuleViewModel, ref _currentFillruleViewModel, value);
            }
        }


        public bool IsViewMode
        {
            get { return _isViewMode; }
            set
            {
                Set(() => IsViewMode, ref _isViewMode, value);
            }
        }

        /// <summary>
        /// Built on first read and cached; after Cleanup nulls the field, the next read builds a
        /// new command. AddToGallery takes object, so the Geometry argument is passed through as
        /// is.
        /// </summary>
        public RelayCommand<Geometry> AddToGalleryCommand
        {
            get
            {
                return _addToGalleryCommand
                       ?? (_addToGalleryCommand = new RelayCommand<Geometry>(AddToGallery));
            }
        }

        /// <summary>
        /// Same lazy creation as AddToGalleryCommand, bound to the file-picking flow.
        /// </summary>
        public RelayCommand AddImageCommand
        {
            get
            {
                return _addImageCommand
                       ?? (_addImageCommand = new RelayCommand(AddImage));
            }
        }
        #endregion Public

        /// <summary>
        /// Both listeners use this instance's ID as token, so only messages addressed to this
        /// editor reach them. Announcing ID on "ImageToken" tells whoever listens for strings on
        /// that token which token to reply on.
        /// </summary>
        public ImageEditorViewModel()
            : base("Image Editor", "Image Editor")
        {
            Messenger.Default.Register<string>(this, ID, SendSaveImageLocation);
            Messenger.Default.Register<ImageSource>(this, ID, SendSaveImage);

            Messenger.Default.Send(ID, "ImageToken");

            // Galleries are filled here only in design mode, giving the designer sample content.
            if (IsInDesignMode)
            {
                Initialise();
            }
        }

        /// <summary>
        /// Receives the finished image on this editor's token and relays it to the parent; a null
        /// image is ignored and leaves the editor open.
        /// </summary>
        private void SendSaveImage(ImageSource image)
        {
            if (image != null)
            {
                Messenger.Default.Send<ImageSource>(image, _parentId);
                // Closing happens only after the image has been sent, so the parent has it first.
                CloseAfterSave();
            }
        }


        /// <summary>
        /// Relays a saved file path to the parent; null, empty or whitespace-only paths are
        /// dropped.
        /// </summary>
        private void SendSaveImageLocation(string path)
        {
            if (!string.IsNullOrWhiteSpace(path))
            {
                Messenger.Default.Send<string>(path, _parentId);
            }
        }

        #region Command Delegate Methods

        /// <summary>
        /// Lets the user pick an image file and accepts it only after four checks in order:
        /// extension, non-zero size, a file name of at most 30 characters, and at most 2,100,000
        /// bytes. The first failing check shows its own error and stops the flow.
        /// </summary>
        private void AddImage()
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Title = "Select an image.";
            // The filter limits what the dialog lists, but the extension check below still runs on
            // whatever name is returned.
            fileDialog.Filter = @"JPEG (*.jpg;*.jpeg)|*.jpg;*.jpeg|Portable Network Graphic (*.png)|*.png|All supported graphics (*.jpg;*.jpeg;*.png;*.gif)|*.jpg;*.jpeg;*.png;*.gif";

            bool? result = fileDialog.ShowDialog();
            // ShowDialog returns a nullable bool, so comparing with true treats both cancel
            // (false) and null as no selection.
            if (result == true)
            {
                if (fileDialog != null && !string.IsNullOrWhiteSpace(fileDialog.FileName))
                {
                    // Check if the image format is supported
                    string[] allowedExtensions = new string[] { "*.jpg", "*.jpeg", "*.png", "*.gif", "*.bmp"};
                    // GetExtension keeps the dot, so "Photo.PNG" gives ".PNG", which is lowercased
                    // and prefixed to "*.png" and matches the list. A name without an extension
                    // yields "", which becomes "*" and matches nothing, so it counts as an invalid
                    // file.
                    var fileExtension = System.IO.Path.GetExtension(fileDialog.FileName);
                    if (allowedExtensions.Any(s => s.Equals("*"+fileExtension.ToLower())))
                    {
                        // check if the image size is not 0 bytes
                        long fileSize = new FileInfo(fileDialog.FileName).Length;
                        // An empty file is rejected before the name and size-limit checks.
                        if(fileSize == 0){
                            this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Logo file size has to be greater than zero byte");
                        }
                        else
                        {
                            // check if the image name is LESS than or equal to 30 characters - including the file extension
                            if (System.IO.Path.GetFileName(fileDialog.FileName).Length > 30)
                            {
                                // Length counts the name with its extension but not the folder;
                                // "abc.jpg" is 7 characters and passes, while a 31-character name
                                // is rejected here.
                                this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Maximum logo file name length (with file extension) allowed is 30 characters.");
                            }
                            else
                            {
                                // check if the image size is not above roughly 2 MB
                                if (fileSize > 2100000)
                                {
                                    // The limit is inclusive: 2,100,000 bytes is accepted and
                                    // 2,100,001 is rejected.
                                    this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Image size is greater than 2 Mb.");
                                }
                                else
                                {
                                    // The dialog returns an absolute path, which is used directly
                                    // as the image URI.
                                    ComponentImageSource = new BitmapImage(new Uri(fileDialog.FileName));
                                    // The accepted image is published so that listeners on
                                    // "ImageToken" receive it.
                                    SendImage(ComponentImageSource);

                                }
                            }

                        }

                    }
                    else
                    {
                        this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Invalid file selected");
                    }
                }
            }
        }
        
        
        /// <summary>
        /// Sent typed as object, so only recipients registered for object on "ImageToken" get it,
        /// not the string listener that receives this editor's ID.
        /// </summary>
        private void SendImage(ImageSource componentImageSource)
        {
            Messenger.Default.Send<object>(componentImageSource, "ImageToken");
        }

        #endregion Command Delegate Methods

        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt;; any other parameter, or null, leaves the
        /// state unchanged. Indexing the dictionary directly means a missing "ImageSourceKey",
        /// "ParentId" or "IsViewMode" key throws KeyNotFoundException, and "IsViewMode" must hold a
        /// boxed bool for the cast.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            Dictionary<string, object> parameterObj = parameter as Dictionary<string, object>;
            if (parameterObj != null)
            {
                // If the entry is not an ImageSource, the as-cast gives null and null is
                // published.
                SendImage(parameterObj["ImageSourceKey"] as ImageSource);
                // Convert.ToString turns a null entry into an empty string, and non-string values
                // into their string form.
                _parentId = Convert.ToString(parameterObj["ParentId"]);
                IsViewMode = (bool)parameterObj["IsViewMode"];
                if (IsViewMode)
                {
                    // "Title" is read only in view mode, so it may be absent otherwise.
                    Title = Convert.ToString(parameterObj["Title"]);
                }
                // Sent after _parentId is set, so the current parent token is what goes out.
                Messenger.Default.Send<string>(_parentId, "ImageNameToken");
            }
        }
        /// <summary>
        /// Each gallery builder replaces its collection and sets a default selection, so running
        /// this again discards the previous galleries and selections.
        /// </summary>
        protected override void Initialise()
        {
            base.Initialise();
            InitializeShapeModels();
            InitializeBrushModels();
            InitializeFillRuleModels();
            InitializeStrokeThicknessViewModels();
        }
        // on shape added
        private void AddToGallery(object parameter)
        {
            // A null parameter is ignored. The geometry is turned into its string form and parsed
            // back with GeometryParser, so the new gallery item holds a geometry rebuilt from that
            // string rather than the instance passed in.
            if (parameter != null)
            {
                Geometry shapeGeometry = parameter as Geometry;
                string geometryString = shapeGeometry.ToString();
                ShapeModels.Insert(0, new ShapeGalleryItemViewModel
                {
                    CustomGeometry = GeometryParser.GetGeometry(geometryString)
                });
            }
        }
        /// <summary>
        /// The shape gallery starts with three entries: a custom polyline from MakePath, then the
        /// Telerik ellipse and three-pointed star geometries.
        /// </summary>
        void InitializeShapeModels()
        {
            ShapeModels = new SpecialisedObservableCollection<ShapeGalleryItemViewModel>();

            // Five points give four line segments: (10,50) to (50,50), then to (40,45), back to
            // (50,50), and on to (36,57).
            System.Windows.Shapes.Path customShape = MakePath(new Point(10, 50), new Point(50, 50), new Point(40, 45), new Point(50, 50), new Point(36, 57));
            customShape.Fill = new SolidColorBrush() { Color = Colors.Transparent };
            customShape.Stroke = new SolidColorBrush(Colors.Black);
            customShape.StrokeThickness = 10;

            ShapeModels.Add(new ShapeGalleryItemViewModel { CustomGeometry = customShape.Data });
            ShapeModels.Add(new ShapeGalleryItemViewModel { CustomGeometry = ShapeFactory.CommonGeometries[CommonShapeType.Ellipse] });
            ShapeModels.Add(new ShapeGalleryItemViewModel { CustomGeometry = ShapeFactory.CommonGeometries[CommonShapeType.StarThreePoints] });
        }
        /// <summary>
        /// Builds an open, unfilled polyline Path: the first point is the figure's start and every
        /// later point becomes a stroked LineSegment. The Path has a black stroke of thickness 1
        /// unless the caller changes it.
        /// </summary>
        System.Windows.Shapes.Path MakePath(params Point[] points)
        {
            SpecialisedObservableCollection<Point> p = new SpecialisedObservableCollection<Point>();
            var result = new System.Windows.Shapes.Path() { Stroke = Brushes.Black, StrokeThickness = 1 };

            // With no points, the Path has no Data at all.
            if (points.Length == 0)
            {
                return result;
            }

            PathSegmentCollection segments = new PathSegmentCollection();
            // Starting at index 1, because points[0] is the start point, not a segment; a single
            // point yields a figure with no segments.
            for (int i = 1; i < points.Length; i++)
            {
                segments.Add(new LineSegment(points[i], true));
            }

            result.Data = new PathGeometry
            {
                Figures = new PathFigureCollection
                  {
                    new PathFigure
                      {
                         // IsFilled false keeps the figure from being filled even if the Path's
                         // Fill brush is set.
                         StartPoint = points[0],
                         Segments = segments,
                         IsFilled = false
                      }
                  }
            };

            return result;
        }
        /// <summary>
        /// Ten solid brushes with indices 0 to 9; only index 0, the transparent brush, is created
        /// with its marker visible. Both current selections point into this collection, so it has
        /// to be assigned before they are.
        /// </summary>
        void InitializeBrushModels()
        {
            SpecialisedObservableCollection<GalleryItemViewModel> gradientModels = new SpecialisedObservableCollection<GalleryItemViewModel>();
            gradientModels.Add(new GalleryItemViewModel(true) { CustomBrush = new SolidColorBrush(Colors.Transparent) });
            gradientModels.Add(new GalleryItemViewModel(false) { CustomBrush = new SolidColorBrush(Color.FromArgb(255, 237, 174, 0)) });
            gradientModels.Add(new GalleryItemViewModel(false) { CustomBrush = new SolidColorBrush(Color.FromArgb(255, 139, 192, 63)) });
            gradientModels.Add(new GalleryItemViewModel(false) { CustomBrush = new SolidColorBrush(Color.FromArgb(255, 49, 155, 71)) });
            gradientModels.Add(new GalleryItemViewModel(false) { CustomBrush = new SolidColorBrush(Color.FromArgb(255, 14, 184, 241)) });
            gradientModels.Add(new GalleryItemViewModel(false) { CustomBrush = new SolidColorBrush(Color.FromArgb(255, 127, 81, 161)) });
            gradientModels.Add(new GalleryItemViewModel(false) { CustomBrush = new SolidColorBrush(Color.FromArgb(255, 237, 22, 144)) });
            gradientModels.Add(new GalleryItemViewModel(false) { CustomBrush = new SolidColorBrush(Color.FromArgb(255, 229, 30, 37)) });
            gradientModels.Add(new GalleryItemViewModel(false) { CustomBrush = new SolidColorBrush(Color.FromArgb(255, 151, 151, 151)) });
            gradientModels.Add(new GalleryItemViewModel(false) { CustomBrush = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0)) });
            BrushesModels = gradientModels;
            // Fixed indices assume at least five entries; removing brushes above would shift or
            // break these defaults.
            CurrentBrushModel = BrushesModels[4];
            CurrentStrokeModel = BrushesModels[1];
        }
        /// <summary>
        /// Two entries, EvenOdd at index 0 and Nonzero at index 1, each paired with a star geometry
        /// parsed from path markup so the view can show the effect of each rule.
        /// </summary>
        void InitializeFillRuleModels()
        {
            SpecialisedObservableCollection<FillRuleViewModel> fillRuleModels = new SpecialisedObservableCollection<FillRuleViewModel>();
            fillRuleModels.Add(new FillRuleViewModel { FillRule = FillRule.EvenOdd, StarGeometry = ("M8.2500048,8.2001801 L6.5416665,13.70018 L11,17.096014 L15.458333,13.70018 L13.770833,8.179347 z M10.999999,0 L13.760999,8.1655445 L22,8.4032526 L15.467391,13.687544 L17.798372,22 L10.999999,17.100328 L4.2016258,22 L6.532608,13.687544 L0,8.4032526 L8.2389994,8.1655445 z").GetPathGeometry() });
            fillRuleModels.Add(new FillRuleViewModel { FillRule = FillRule.Nonzero, StarGeometry = ("M10.999999,0 L13.760999,8.1655445 L22,8.4032526 L15.467391,13.687544 L17.798372,22 L10.999999,17.100328 L4.2016258,22 L6.532608,13.687544 L-2.8865886E-08,8.4032526 L8.2389994,8.1655445 z").GetPathGeometry() });

            FillRuleModels = fillRuleModels;
            // EvenOdd, at index 0, is the default.
            CurrentFillRuleViewModel = FillRuleModels[0];
        }

        /// <summary>
        /// Six entries with thicknesses 2 through 7. Each preview ellipse has radius equal to the
        /// thickness and center (r, r), so it fits in a box from the origin; thickness 4 gives
        /// center (4,4) and a span of 0 to 8 on each axis.
        /// </summary>
        void InitializeStrokeThicknessViewModels()
        {
            SpecialisedObservableCollection<StrokeThicknessViewModel> strokeThicknessModels = new SpecialisedObservableCollection<StrokeThicknessViewModel>();
            strokeThicknessModels.Add(new StrokeThicknessViewModel(2)
            {
                EllipseGeometry = new EllipseGeometry
                {
                    Center = new Point(2, 2),
                    RadiusX = 2,
                    RadiusY = 2
                }
            });
            strokeThicknessModels.Add(new StrokeThicknessViewModel(3)
            {
                EllipseGeometry = new EllipseGeometry
                {
                    Center = new Point(3, 3),
                    RadiusX = 3,
                    RadiusY = 3
                }
            });
            strokeThicknessModels.Add(new StrokeThicknessViewModel(4)
            {
                EllipseGeometry = new EllipseGeometry
                {
                  Center = new Point(4, 4),
                  RadiusX = 4,
                  RadiusY = 4
                }
            });
            strokeThicknessModels.Add(new StrokeThicknessViewModel(5)
            {
                EllipseGeometry = new EllipseGeometry
                {
                  Center = new Point(5, 5),
                  RadiusX = 5,
                  RadiusY = 5
                }
            });
            strokeThicknessModels.Add(new StrokeThicknessViewModel(6)
            {
                EllipseGeometry = new EllipseGeometry
                {
                  Center = new Point(6, 6),
                  RadiusX = 6,
                  RadiusY = 6
                }
            });
            strokeThicknessModels.Add(new StrokeThicknessViewModel(7)
            {
                EllipseGeometry = new EllipseGeometry
                {
                  Center = new Point(7, 7),
                  RadiusX = 7,
                  RadiusY = 7
                }
            });

            StrokeThicknessViewModels = strokeThicknessModels;
            // Index 2 is the thickness-4 entry.
            CurrentStrokeThicknessModel = StrokeThicknessViewModels[2];
        }

        /// <summary>
        /// Tears down in order: commands, then the four collections, then the four current
        /// selections, then the messenger registration, and base cleanup last. Each step is guarded
        /// by a null check, so calling this twice does not fail on already-cleared members.
        /// </summary>
        public override void Cleanup()
        {
            // Nulling the cached commands means a later read of either command property creates a
            // fresh command.
            if (_addToGalleryCommand != null)
            {
                _addToGalleryCommand = null;
            }
            if (_addImageCommand != null)
            {
                _addImageCommand = null;
            }
            if (ShapeModels != null)
            {
                // Each collection is cleaned before its property is set to null, so bindings see
                // the change only after the items are released.
                ShapeModels.Cleanup();
                ShapeModels = null;
            }
            if (BrushesModels != null)
            {
                BrushesModels.Cleanup();
                BrushesModels = null;
            }
            if (FillRuleModels != null)
            {
                FillRuleModels.Cleanup();
                FillRuleModels = null;
            }

            if (StrokeThicknessViewModels != null)
            {
                StrokeThicknessViewModels.Cleanup();
                StrokeThicknessViewModels = null;
            }
            // The current selections are items from the collections above, so Cleanup can reach
            // them twice: once through their collection and once here.
            if (CurrentBrushModel != null)
            {
                CurrentBrushModel.Cleanup();
                CurrentBrushModel = null;
            }
            if (CurrentStrokeModel != null)
            {
                CurrentStrokeModel.Cleanup();
                CurrentStrokeModel = null;
            }
            if (CurrentStrokeThicknessModel != null)
            {
                CurrentStrokeThicknessModel.Cleanup();
                CurrentStrokeThicknessModel = null;
            }
            if (CurrentFillRuleViewModel != null)
            {
                CurrentFillRuleViewModel.Cleanup();
                CurrentFillRuleViewModel = null;
            }

            // Unregisters the string listener for this editor's ID token, the one that relays
            // saved paths to the parent.
            Messenger.Default.Unregister<string>(this, ID, SendSaveImageLocation);
            base.Cleanup();
        }
    }

    /// <summary>
    /// One brush entry in the gallery; the marker flag is fixed when it is constructed and can be
    /// changed later through IsMarkerVisible.
    /// </summary>
    public class GalleryItemViewModel : BaseViewModel
    {
        #region Private 

        Brush customBrush;
        bool _isMarkerVisible;

        #endregion Private 

        #region Public

        public Brush CustomBrush
        {
            get { return customBrush; }
            set { Set(() => CustomBrush, ref customBrush, value); }
        }



        public bool IsMarkerVisible
        {
            get { return _isMarkerVisible; }
            set { Set(() => IsMarkerVisible, ref _isMarkerVisible, value); }
        }

        #endregion Public


        /// <summary>
        /// InitializeBrushModels passes true only for the transparent entry.
        /// </summary>
        public GalleryItemViewModel(bool markerVisible)
        {
            IsMarkerVisible = markerVisible;
        }

    }

    /// <summary>
    /// Pairs a WPF FillRule with a preview geometry that shows how that rule fills the shape.
    /// </summary>
    public class FillRuleViewModel : BaseViewModel
    {
        #region Private

        FillRule fillRule;
        Geometry stargeometry;
        #endregion Private

        #region Public
        public FillRule FillRule
        {
            get { return fillRule; }
            set { Set(() => FillRule, ref fillRule, value); }
        }
        public Geometry StarGeometry
        {
            get { return stargeometry; }
            set { Set(() => StarGeometry, ref stargeometry, value); }
        }
        #endregion Public
    }

    /// <summary>
    /// Holds one shape geometry for the shape gallery, either built in InitializeShapeModels or
    /// added through AddToGallery.
    /// </summary>
    public class ShapeGalleryItemViewModel : BaseViewModel
    {
        #region Private

        Geometry customGeometry;
        #endregion Private

        #region Public
        public Geometry CustomGeometry
        {
            get { return customGeometry; }
            set { Set(() => CustomGeometry, ref customGeometry, value); }
        }
        #endregion Public
    }

    /// <summary>
    /// One stroke thickness option, holding the thickness value and a circle used to preview it.
    /// </summary>
    public class StrokeThicknessViewModel : BaseViewModel
    {
        #region Private

        private double thickness;
        private EllipseGeometry ellipseGeometry;
        #endregion

        #region Public
        public double Thickness
        {
            get { return thickness; }
            set { Set(() => Thickness, ref thickness, value); }
        }
        public EllipseGeometry EllipseGeometry
        {
            // Each read returns a new circle built only from the stored RadiusX, with center (r,
            // r) and both radii r, so the stored Center and RadiusY do not affect the result. A
            // value has to be set before the first read, because the getter dereferences the
            // stored geometry.
            get 
            {
                var tmp = ellipseGeometry.RadiusX;
                return new EllipseGeometry 
                { 
                    Center = new Point(tmp, tmp), 
                    RadiusX = tmp, 
                    RadiusY = tmp 
                }; 
             }
            set 
            {
                Set(() => EllipseGeometry, ref ellipseGeometry, value);
            }
        }
        #endregion
        /// <summary>
        /// Only the thickness is set here; the preview geometry comes from the object initializer
        /// in InitializeStrokeThicknessViewModels.
        /// </summary>
        public StrokeThicknessViewModel(double thickness)
        {
            this.Thickness = thickness;
        }
    }
}
