// Stand-in for AvalonEdit's TextEditor (the AvalonEdit package is not served here): a text box that
// shows and edits the text of its Document and keeps the highlighting it is given. It colours nothing.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Highlighting;

[assembly: XmlnsDefinition("http://icsharpcode.net/sharpdevelop/avalonedit", "ICSharpCode.AvalonEdit")]

namespace ICSharpCode.AvalonEdit
{
    public class TextEditor : TextBox
    {
        public static readonly DependencyProperty DocumentProperty = DependencyProperty.Register(
            "Document", typeof(TextDocument), typeof(TextEditor), new FrameworkPropertyMetadata(null, OnDocumentChanged));

        public TextEditor()
        {
            AcceptsReturn = true;
            AcceptsTab = true;
            TextWrapping = TextWrapping.NoWrap;
            HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
        }

        public TextDocument Document
        {
            get { return (TextDocument)GetValue(DocumentProperty); }
            set { SetValue(DocumentProperty, value); }
        }

        public IHighlightingDefinition SyntaxHighlighting { get; set; }

        private static void OnDocumentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var editor = (TextEditor)d;
            var document = e.NewValue as TextDocument;
            editor.Text = document == null ? string.Empty : document.Text;
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            // The user's edits go into the bound document, which the view models read back.
            if (Document != null)
            {
                Document.Text = Text;
            }
        }
    }
}
