namespace Station.Common
{
    /// <summary>
    /// The mode a Frm_DialogForm is opened in. No caller names a value yet.
    /// </summary>
    public enum DialogMode
    {
    }
}
