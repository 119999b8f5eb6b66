using System;
using System.Collections.Generic;

namespace MelvoVik
{
    /// <summary>The difference of two lists of tokens, by their longest common subsequence.</summary>
    public static class Difference
    {
        public enum EditType { Insert, Delete, Change }

        /// <summary>One edit: the source tokens from SourceIndex become the destination tokens from DestinationIndex.</summary>
        public class EditScript
        {
            internal EditScript(int sourceIndex, int sourceLength, int destinationIndex, int destinationLength)
            {
                SourceIndex = sourceIndex;
                SourceLength = sourceLength;
                DestinationIndex = destinationIndex;
                DestinationLength = destinationLength;
                Type = sourceLength == 0 ? EditType.Insert : destinationLength == 0 ? EditType.Delete : EditType.Change;
            }

            public EditType Type { get; private set; }
            public int SourceIndex { get; private set; }
            public int SourceLength { get; private set; }
            /// <summary>Where the edit stands in the destination; for a deletion, the token before which the source tokens were.</summary>
            public int DestinationIndex { get; private set; }
            public int DestinationLength { get; private set; }
        }

        /// <summary>The edits that turn source into destination, in order; count is the number of tokens deleted and inserted.</summary>
        public static EditScript[] Diff(string[] source, string[] destination, out uint count, IEqualityComparer<string> comparer)
        {
            comparer = comparer ?? EqualityComparer<string>.Default;
            int n = source.Length, m = destination.Length;
            var common = new int[n + 1, m + 1];
            for (int i = n - 1; i >= 0; i--)
                for (int j = m - 1; j >= 0; j--)
                    common[i, j] = comparer.Equals(source[i], destination[j]) ? common[i + 1, j + 1] + 1 : Math.Max(common[i + 1, j], common[i, j + 1]);

            var script = new List<EditScript>();
            count = 0;
            int s = 0, d = 0;
            while (s < n || d < m)
            {
                if (s < n && d < m && comparer.Equals(source[s], destination[d]))
                {
                    s++;
                    d++;
                    continue;
                }
                int s0 = s, d0 = d;
                while ((s < n || d < m) && !(s < n && d < m && comparer.Equals(source[s], destination[d])))
                {
                    if (d >= m || (s < n && common[s + 1, d] >= common[s, d + 1]))
                        s++;
                    else
                        d++;
                }
                script.Add(new EditScript(s0, s - s0, d0, d - d0));
                count += (uint)(s - s0 + d - d0);
            }
            return script.ToArray();
        }
    }
}
