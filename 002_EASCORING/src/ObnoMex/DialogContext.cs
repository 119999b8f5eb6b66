namespace ObnoMex
{
    /// <summary>
    /// Stand-in for the scoring program's missing string table. The program's strings stay hidden:
    /// every id gives its token, "#" and the id, and the program works with the tokens.
    /// </summary>
    internal static class DialogContext
    {
        internal static string CheckQueue(int id)
        {
            return "#" + id;
        }
    }
}
