namespace Evtavo.ViPlex.Express.Views.Enum
{
    public enum DialogTypeEnum
    {
        /// <summary>
        /// Notice is 0, so an unset value reads as Notice.
        /// </summary>
        Notice,
        Warning,
        Error,
        UserDefined
    }
}
