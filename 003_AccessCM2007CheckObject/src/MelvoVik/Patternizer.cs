using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace MelvoVik
{
    /// <summary>How a difference is shown in the student's text.</summary>
    public enum PatternType
    {
        /// <summary>Text written or changed up to a line's end: marked, the line break kept after the mark.</summary>
        seltaker,
        /// <summary>Text the student wrote that the answer lacks: marked.</summary>
        write,
        /// <summary>Spaces or line breaks added at the end: left out.</summary>
        nothing,
        /// <summary>Spaces added or changed: each space marked.</summary>
        active,
        /// <summary>Text of the answer the student left out: shown marked where it was.</summary>
        remove,
        /// <summary>Text the student wrote in place of the answer's: marked.</summary>
        active2,
        /// <summary>A parameter named otherwise in the middle of a condition: not a fault, not marked.</summary>
        paraminmid,
    }

    /// <summary>
    /// A difference in the student's (destination) tokens. With HasInvalid, the tokens MinIndex..MaxIndex are shown
    /// as RemoveValue (for a removal MaxIndex is MinIndex - 1: nothing of the student's is replaced); otherwise
    /// the tokens stand as they are, up to Position.
    /// </summary>
    public class BasePattern
    {
        internal BasePattern(PatternType type, bool hasInvalid, int minIndex, int maxIndex, string removeValue)
        {
            Type = type;
            HasInvalid = hasInvalid;
            MinIndex = minIndex;
            MaxIndex = maxIndex;
            Position = maxIndex;
            RemoveValue = removeValue;
        }

        public PatternType Type { get; private set; }
        public bool HasInvalid { get; private set; }
        public int MinIndex { get; private set; }
        public int MaxIndex { get; private set; }
        public int Position { get; private set; }
        public string RemoveValue { get; private set; }
    }

    public static class Patternizer
    {
        private static readonly Regex Parameter = new Regex(@"^(.*=)?\[[^\]]+\]$");

        /// <summary>The patterns of an edit script, from the end of dest toward its start.</summary>
        public static IEnumerable<BasePattern> Patternize(string[] src, string[] dest, Difference.EditScript[] script)
        {
            foreach (Difference.EditScript edit in script.Reverse())
            {
                string removed = string.Concat(src.Skip(edit.SourceIndex).Take(edit.SourceLength));
                string written = string.Concat(dest.Skip(edit.DestinationIndex).Take(edit.DestinationLength));
                int min = edit.DestinationIndex, max = edit.DestinationIndex + edit.DestinationLength - 1;

                if (edit.Type == Difference.EditType.Delete)
                    yield return new BasePattern(PatternType.remove, true, min, max, removed);
                else if (edit.Type == Difference.EditType.Change && IsParameter(removed, written, dest, min))
                    yield return new BasePattern(PatternType.paraminmid, false, min, max, removed);
                else if (written.Trim().Length == 0)
                    yield return new BasePattern(max == dest.Length - 1 ? PatternType.nothing : PatternType.active, true, min, max, written);
                else if (written.EndsWith("\r\n"))
                    yield return new BasePattern(PatternType.seltaker, true, min, max, written.Substring(0, written.Length - 2));
                else
                    yield return new BasePattern(edit.Type == Difference.EditType.Insert ? PatternType.write : PatternType.active2, true, min, max, written);
            }
        }

        /// <summary>Both sides are a parameter ([name]) after the same '=' of a condition.</summary>
        private static bool IsParameter(string removed, string written, string[] dest, int index)
        {
            Match before = Parameter.Match(removed), after = Parameter.Match(written);
            if (!before.Success || !after.Success || before.Groups[1].Value != after.Groups[1].Value)
                return false;
            string previous = dest.Take(index).LastOrDefault(t => t.Trim().Length > 0);
            return before.Groups[1].Value.Length > 0 || (previous != null && previous.EndsWith("="));
        }
    }
}
