// Stand-in for Telerik's PDF viewer: a plain control that loads a PDF from its source, keeps the current page and bookmark, and raises DocumentChanged.
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.FixedDocumentViewers;
using Telerik.Windows.Documents.Fixed;
using Telerik.Windows.Documents.Fixed.Model;
using Telerik.Windows.Documents.Fixed.Model.Navigation;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// This stub has no template, so it draws nothing, whereas Telerik's RadPdfViewer renders the
    /// pages of the loaded document.
    /// </summary>
    public class RadPdfViewer : Control
    {
        public static readonly DependencyProperty DocumentSourceProperty =
            DependencyProperty.Register(nameof(DocumentSource), typeof(FixedDocumentStreamSource), typeof(RadPdfViewer),
                new PropertyMetadata(null, (d, e) => ((RadPdfViewer)d).OnDocumentSourceChanged((FixedDocumentStreamSource)e.NewValue)));

        public static readonly DependencyProperty DocumentProperty =
            DependencyProperty.Register(nameof(Document), typeof(RadFixedDocument), typeof(RadPdfViewer),
                new PropertyMetadata(null, (d, e) => ((RadPdfViewer)d).OnDocumentChanged((RadFixedDocument)e.OldValue, (RadFixedDocument)e.NewValue)));

        public static readonly DependencyProperty CurrentPageNumberProperty =
            DependencyProperty.Register(nameof(CurrentPageNumber), typeof(int), typeof(RadPdfViewer), new PropertyMetadata(1));

        public RadPdfViewer()
        {
            CommandDescriptors = new FixedDocumentViewerCommandDescriptors(this);
        }

        public event EventHandler<DocumentChangedEventArgs> DocumentChanged;

        public FixedDocumentStreamSource DocumentSource
        {
            get => (FixedDocumentStreamSource)GetValue(DocumentSourceProperty);
            set => SetValue(DocumentSourceProperty, value);
        }

        public RadFixedDocument Document
        {
            get => (RadFixedDocument)GetValue(DocumentProperty);
            set => SetValue(DocumentProperty, value);
        }

        /// <summary>The one-based page in view.</summary>
        public int CurrentPageNumber
        {
            get => (int)GetValue(CurrentPageNumberProperty);
            set => SetValue(CurrentPageNumberProperty, value);
        }

        public BookmarkItem CurrentBookmarkItem { get; private set; }

        public FixedDocumentViewerCommandDescriptors CommandDescriptors { get; }

        internal void ActivateBookmark(BookmarkItem item)
        {
            if (item?.PageIndex != null)
            {
                CurrentPageNumber = item.PageIndex.Value + 1;
            }
        }

        internal void SyncBookmark(BookmarkItem item)
        {
            CurrentBookmarkItem = item;
        }

        /// <summary>A source that can't be read leaves the viewer empty, as a file that fails to open shows nothing.</summary>
        private void OnDocumentSourceChanged(FixedDocumentStreamSource source)
        {
            RadFixedDocument document = null;
            if (source != null)
            {
                try
                {
                    document = source.LoadDocument();
                }
                catch (Exception)
                {
                    document = null;
                }
            }

            SetCurrentValue(DocumentProperty, document);
        }

        private void OnDocumentChanged(RadFixedDocument oldDocument, RadFixedDocument newDocument)
        {
            CurrentPageNumber = 1;
            CurrentBookmarkItem = null;
            DocumentChanged?.Invoke(this, new DocumentChangedEventArgs(oldDocument, newDocument));
        }
    }
}
