namespace Evtavo.Platform.DAL.Player.Access.Care
{
    /// <summary>
    /// 关怀语种类型
    /// </summary>
    public enum LanguageType
    {
        //简体中文
        Chinese = 0,

        //英文
        English = 1,
    }
}
