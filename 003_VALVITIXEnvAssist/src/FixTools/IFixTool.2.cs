namespace VALVITIX.EnvAssist.FixTools
{
    /// <summary>
    /// A named repair action; Check reports whether the problem is present.
    /// </summary>
    interface IFixTool
    {
        string Name { get; }
        void Fix();
        bool Check();
    }
}
