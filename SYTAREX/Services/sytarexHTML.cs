using System.IO;
using System.Text;

namespace SYTAREX.Services
{
    /// <summary>
    /// Writes an HTML document element by element. Each opening call has a closing one named with
    /// a trailing underscore (Table / Table_); the texts passed in are written as HTML.
    /// </summary>
    public class sytarexHTML
    {
        private StringBuilder _html = new StringBuilder();

        /// <summary>The document written so far; setting it replaces the document.</summary>
        public string Text
        {
            get { return _html.ToString(); }
            set { _html = new StringBuilder(value); }
        }

        public override string ToString()
        {
            return Text;
        }

        public void WriteLine(string HTML)
        {
            _html.AppendLine(HTML);
        }

        /// <summary>Opens the document with its head: the title and a style sheet's text.</summary>
        public void HTMLStart(string Title, string Styles)
        {
            HTML();
            WriteLine("<head>");
            WriteLine("<title>" + Title + "</title>");
            WriteLine("<style type=\"text/css\">");
            WriteLine(Styles);
            WriteLine("</style>");
            WriteLine("</head>");
            Body();
        }

        /// <summary>Closes the body and the document that HTMLStart opened.</summary>
        public void HTMLEnd()
        {
            Body_();
            HTML_();
        }

        public void HTML()
        {
            WriteLine("<html>");
        }

        public void HTML_()
        {
            WriteLine("</html>");
        }

        /// <summary>A head with the title and a link to a style sheet file.</summary>
        public void Head(string Title, string StyleSheet)
        {
            WriteLine("<head>");
            WriteLine("<title>" + Title + "</title>");
            WriteLine("<link rel=\"stylesheet\" type=\"text/css\" href=\"" + StyleSheet + "\" />");
            WriteLine("</head>");
        }

        public void Body()
        {
            WriteLine("<body>");
        }

        public void Body_()
        {
            WriteLine("</body>");
        }

        public void H1(string Text)
        {
            WriteLine("<h1>" + Text + "</h1>");
        }

        public void H2(string Text)
        {
            WriteLine("<h2>" + Text + "</h2>");
        }

        public void H3(string Text)
        {
            WriteLine("<h3>" + Text + "</h3>");
        }

        public void Table()
        {
            WriteLine("<table>");
        }

        public void Table_()
        {
            WriteLine("</table>");
        }

        public void TableRow()
        {
            WriteLine("<tr>");
        }

        public void TableRow_()
        {
            WriteLine("</tr>");
        }

        public void TableCell(string Text)
        {
            WriteLine("<td>" + Text + "</td>");
        }

        public void ListUnOrdered()
        {
            WriteLine("<ul>");
        }

        public void ListUnOrdered_()
        {
            WriteLine("</ul>");
        }

        public void ListItem(string Text)
        {
            WriteLine("<li>" + Text + "</li>");
        }

        /// <summary>Replaces every occurrence of a text in the document written so far.</summary>
        public void Replace(string OldText, string NewText)
        {
            _html.Replace(OldText, NewText);
        }

        /// <summary>Writes the document to a file in UTF-8.</summary>
        public void Save(string FileName)
        {
            File.WriteAllText(FileName, Text, Encoding.UTF8);
        }
    }
}
