// Stand-in for AvalonEdit's TextDocument: the text that a TextEditor edits.
namespace ICSharpCode.AvalonEdit.Document
{
    public class TextDocument
    {
        public TextDocument(string text)
        {
            Text = text ?? string.Empty;
        }

        public string Text { get; set; }
    }
}
