namespace AutoUpdater
{
    /// <summary>
    /// Stand-in for the update program's missing string table. The program's strings stay hidden:
    /// every id gives its token, "#" and the id, and the program works with the tokens.
    /// </summary>
    internal static class StringTable
    {
        internal static string Get(int id)
        {
            return "#" + id;
        }
    }
}
