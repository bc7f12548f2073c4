namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// A linearisation table of an input: raw points X give displayed points Y.
    /// </summary>
    public class ZENRETIX_InputTable : InteractiveTable
    {
        public ZENRETIX_InputTable(object owner, string name, bool isReadOnly)
            : base(owner, name, isReadOnly)
        {
        }
    }
}
