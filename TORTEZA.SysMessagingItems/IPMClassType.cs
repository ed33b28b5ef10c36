namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// The kind of a message item, after the message class it was stored under.
    /// </summary>
    public enum IPMClassType
    {
        IPM_NOTE,
        IPM_APPOINTMENT,
        IPM_CONTACT,
        IPM_STICKYNOTE,
        IPM_TASK,
        IPM_JOURNAL,
        IPM_DLIST
    }
}
