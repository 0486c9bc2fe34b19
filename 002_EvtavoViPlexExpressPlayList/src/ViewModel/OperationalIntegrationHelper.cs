namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    /// <summary>
    /// Helper that the office panel keeps a slot for (fixed rows, font size); the panel calls no member of it.
    /// </summary>
    public class OperationalIntegrationHelper
    {
    }
}
