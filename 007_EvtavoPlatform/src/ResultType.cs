/// <summary>
/// Five result kinds numbered 1 to 5; the default value 0 names none.
/// </summary>
public enum ResultType
{
    ExceptionRes = 1,
    ConvertPercenet = 2,
    Close = 3,
    Open = 4,
    Others = 5
}
