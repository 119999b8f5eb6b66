using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Check
{
    /// <summary>
    /// Check data: an XML file that names the exam, the exam document (what the student starts from), the
    /// model answer document, then its categories, scored items and conditions:
    /// <code>
    /// &lt;CheckData name="..." exam="exam.xlsx" answer="answer.xlsx"&gt;
    ///   &lt;Category name="..."&gt;
    ///     &lt;Item name="..." score="30"&gt;
    ///       &lt;Condition function="IsEqualRangeValue" args="Sheet1|B2:B5" /&gt;
    ///       &lt;Condition name="..."&gt; conditions of a group &lt;/Condition&gt;
    /// </code>
    /// Arguments are separated by '|'.
    /// </summary>
    public class CheckData
    {
        /// <summary>A category, a scored item or a condition of the check data.</summary>
        public class Entry
        {
            internal Entry(XElement element)
            {
                Function = (string)element.Attribute("function");
                string args = (string)element.Attribute("args");
                Args = args == null ? new string[0] : args.Split('|');
                Name = (string)element.Attribute("name") ?? string.Format("{0}({1})", Function, string.Join(", ", Args));
                Score = (int?)element.Attribute("score") ?? 0;
                Children = element.Elements().Select(e => new Entry(e)).ToList();
            }

            public string Name { get; private set; }
            public int Score { get; private set; }
            public string Function { get; private set; }
            public string[] Args { get; private set; }
            public IList<Entry> Children { get; private set; }
        }

        public CheckData(string filename)
            : this(XDocument.Load(filename))
        {
        }

        internal CheckData(Stream stream)
            : this(XDocument.Load(stream))
        {
        }

        private CheckData(XDocument document)
        {
            XElement root = document.Root;
            if (root == null || root.Name != "CheckData")
                throw new InvalidDataException("채점 데이터가 아닙니다.");
            Name = (string)root.Attribute("name");
            ExamDocument = (string)root.Attribute("exam");
            AnswerDocument = (string)root.Attribute("answer");
            Categories = root.Elements("Category").Select(e => new Entry(e)).ToList();
        }

        public string Name { get; private set; }
        public string ExamDocument { get; private set; }
        public string AnswerDocument { get; private set; }
        public IList<Entry> Categories { get; private set; }
    }
}
