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
        UserDefined,
        // Other names callers use for the same four kinds: a question with two buttons, a message
        // with one button, an error, or a dialog whose icon, title and buttons the caller sets.
        Question = Notice, QUESTION = Notice, None = Notice, NoneHand = Notice, YESNO = UserDefined,
        OKCancelMessage = Notice, HaveTwoButton = Notice, DialogBorthType = Notice, Width320Height170 = Notice,
        HaveOneButton = Warning, SingleButton = Warning, DialogTypeWait = Warning, TIP = Warning, No = Warning,
        ERROR = Error, SystemError = Error, Image = Error,
        ImageAndButtons = UserDefined, RELOGON_TIP = UserDefined
    }
}
