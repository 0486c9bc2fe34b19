namespace Evtavo.Platform.Enums
{
    /// <summary>
    /// Implicit values 0 to 10 follow declaration order, so inserting shifts every later operation.
    /// The view's buttons send 0 to 8; the red and green settings go through the brightness command.
    /// </summary>
    public enum RadioFrequencyOperationType
    {
        ScreenStatusControl_Black,
        ScreenStatusControl_Normal,
        PlayManager_Start,
        PlayManager_Stop,
        PlayManager_Pause,
        PlayManager_PlaySomeone,
        BrightnessAdjust_Set,
        BrightnessAdjust_Add,
        BrightnessAdjust_Reduce,
        BrightnessAdjust_SetRed,
        BrightnessAdjust_SetGreen
    }
}
