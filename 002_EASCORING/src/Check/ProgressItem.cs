namespace Check
{
    /// <summary>The scored item that a progress report is about.</summary>
    public class ProgressItem
    {
        /// <summary>
        /// A null item with a message names the current step; otherwise percent runs from 0 to 1 over the scored items.
        /// </summary>
        public delegate void CallbackHandler(ProgressItem item, int depth, string message, double percent);

        internal ProgressItem(CheckResultItem item)
        {
            Item = item;
        }

        public CheckResultItem Item { get; private set; }
    }
}
