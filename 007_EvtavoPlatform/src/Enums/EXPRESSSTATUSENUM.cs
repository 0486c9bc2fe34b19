namespace Evtavo.Platform.Enums
{
    /// <summary>
    /// What ReportUserData.StartAndExitReport reports: the program starting, or leaving (EXIT;
    /// PROGRAME_END when the main window ends it).
    /// </summary>
    public enum EXPRESSSTATUSENUM
    {
        START,
        EXIT,
        PROGRAME_END,
    }
}
