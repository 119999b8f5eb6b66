using System.Collections.Generic;
using System.Linq;

namespace Check
{
    /// <summary>
    /// One node of a scoring result: the root (the exam), a category, a scored item, or a condition
    /// (a condition made of conditions is a group). A scored item is correct when all its conditions
    /// are, and then scores its MaxScore; a category and the root score the sum of their children.
    /// </summary>
    public class CheckResultItem
    {
        private readonly List<CheckResultItem> children = new List<CheckResultItem>();

        internal CheckResultItem(CheckResultItem parent, string name, int maxScore, bool isCondition)
        {
            Parent = parent;
            Name = name;
            MaxScore = maxScore;
            IsConditionResult = isCondition;
            Description = string.Empty;
            if (parent != null)
                parent.children.Add(this);
        }

        public string Name { get; private set; }
        public int Score { get; internal set; }
        public int MaxScore { get; internal set; }
        public object Tag { get; set; }
        public string Description { get; internal set; }
        public bool IsCorrect { get; internal set; }
        /// <summary>The condition threw an unexpected exception; its message is the Description.</summary>
        public bool IsError { get; internal set; }
        /// <summary>The check data or the model answer is wrong; the message is the Description.</summary>
        public bool IsWarning { get; internal set; }
        /// <summary>The result of a condition (a group too).</summary>
        public bool IsConditionResult { get; private set; }

        public CheckResultItem Parent { get; private set; }
        public IEnumerable<CheckResultItem> Children { get { return children; } }
        public bool HasChild { get { return children.Count > 0; } }
        public int Depth { get { return Parent == null ? 1 : Parent.Depth + 1; } }

        /// <summary>A condition made of conditions.</summary>
        public bool IsConditionGroup { get { return IsConditionResult && HasChild; } }

        /// <summary>A scored item: all its children are conditions.</summary>
        public bool IsChildOnlyCondition
        {
            get { return !IsConditionResult && HasChild && children.All(c => c.IsConditionResult); }
        }

        /// <summary>The item, then its descendants, depth first.</summary>
        public IEnumerable<CheckResultItem> Traversal
        {
            get
            {
                yield return this;
                foreach (CheckResultItem child in children)
                    foreach (CheckResultItem item in child.Traversal)
                        yield return item;
            }
        }
    }
}
