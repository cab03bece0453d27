/*
 * Converts a parenthesised positions text between an indented multi-line layout and a single-line
 * layout. Both methods scan the same tokens: parentheses, runs of whitespace, which are dropped,
 * and atoms made of any other characters.
 */
using System.Linq;
using System.Text;

namespace Norrovio.OntologyDesigner.Common.Utils
{
    internal class ContentClassHelper
    {
        /// <summary>
        /// Each '(' adds a level of four spaces, each ')' closes on its own line at the outer
        /// level, and every atom but the first starts a new indented line. Example: "a (b c)" gives
        /// "a (", "    b", "    c", ")" on separate lines plus a trailing newline. A ')' with no
        /// open '(' makes the indent negative, and new string then throws.
        /// </summary>
        public static string IndentPositions(string positions)
        {
            int position = 0;
            int indent = 0;

            StringBuilder sb = new StringBuilder();

            bool firstAtom = true;
            while (position < positions.Length) {
                if (positions[position] == '(') {
                    sb.Append(" (");
                    indent++;
                    position++;
                }
                else if (positions[position] == ')') {
                    indent--;
                    sb.Append("\n" + new string(' ', indent * 4) + ")\n");
                    position++;
                }
                else if ((new[] { ' ', '\n', '\r', '\t' }).Contains(positions[position])) {
                    for (; position < positions.Length && (new[] { ' ', '\n', '\r', '\t' }).Contains(positions[position]); position++);
                }
                else {
                    int start = position;
                    for (; position < positions.Length && !(new[] { '(', ')', ' ', '\n', '\t', '\r' }).Contains(positions[position]); position++);
                    string atom = positions.Substring(start, position - start);
                    sb.Append((firstAtom ? "" : "\n" + new string(' ', indent * 4)) + atom);
                    firstAtom = false;
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Joins tokens with single spaces, so the indented example turns back into "a ( b c )"; an
        /// atom right after a leading '(' gets no space, since firstAtom tracks atoms only.
        /// </summary>
        public static string DeindentPositions(string positions)
        {
            int position = 0;

            StringBuilder sb = new StringBuilder();

            bool firstAtom = true;
            while (position < positions.Length) {
                if (positions[position] == '(') {
                    sb.Append(" (");
                    position++;
                }
                else if (positions[position] == ')') {
                    sb.Append(" )");
                    position++;
                }
                else if ((new[] { ' ', '\n', '\r', '\t' }).Contains(positions[position])) {
                    for (; position < positions.Length && (new[] { ' ', '\n', '\r', '\t' }).Contains(positions[position]); position++) ;
                }
                else {
                    int start = position;
                    for (; position < positions.Length && !(new[] { '(', ')', ' ', '\n', '\t', '\r' }).Contains(positions[position]); position++) ;
                    string atom = positions.Substring(start, position - start);
                    sb.Append((firstAtom ? "" : " ") + atom);
                    firstAtom = false;
                }
            }

            return sb.ToString();
        }
    }
}
