namespace Evtavo.Public.Net.Ftp
{
    /// <summary>
    /// libcurl's CURLcode values (curl.h); only the members the code names.
    /// </summary>
    public enum CurlCode
    {
        Ok = 0,
        UnsupportedProtocol = 1,
        FailedInit = 2,
        UrlMalformat = 3,
        CouldntResolveHost = 6,
        CouldntConnect = 7,
        RemoteAccessDenied = 9,
        UploadFailed = 25,
        ReadError = 26,
        WriteError = 23,
        OperationTimedOut = 28,
        AbortedByCallback = 42,
        LoginDenied = 67,
        RemoteFileNotFound = 78
    }

    /// <summary>
    /// libcurl's CURLoption values: LONG options at 0, OBJECTPOINT at 10000, FUNCTIONPOINT at 20000.
    /// </summary>
    public enum CurlOption
    {
        WriteData = 10001,
        Url = 10002,
        UserPwd = 10005,
        ReadData = 10009,
        Timeout = 13,
        LowSpeedLimit = 19,
        LowSpeedTime = 20,
        WriteFunction = 20011,
        ReadFunction = 20012,
        Verbose = 41,
        NoProgress = 43,
        NoBody = 44,
        Upload = 46,
        FtpAppend = 50,
        ConnectTimeout = 78,
        NoSignal = 99,
        FtpCreateMissingDirs = 110,
        CURLOPT_XFERINFOFUNCTION = 20219
    }

    /// <summary>
    /// libcurl's curl_infotype values, handed to a debug callback.
    /// </summary>
    public enum CurlInfoType
    {
        Text = 0,
        HeaderIn,
        HeaderOut,
        DataIn,
        DataOut,
        SslDataIn,
        SslDataOut,
        End
    }
}
