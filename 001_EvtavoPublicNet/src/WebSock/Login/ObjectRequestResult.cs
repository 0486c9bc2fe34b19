/*
 * Small data holders for login and request replies. LoginInfo carries an id. ErrorDescription and
 * ErrorDetail describe failures. ObjectRequestResult pairs a typed body with a code and addresses,
 * and LoginResult joins a success flag with an ObjectRequestResult of ErrorDetail.
 */
using System;
using Evtavo.Public.Diagnostic;
using Evtavo.Public.Net.WebSock.Entity;
using Evtavo.Public.Net.WebSock.Entity.Proto;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Public.Net.WebSock.Login
{
	public class LoginInfo
	{
		public int id;
		public LoginInfo(int id)
		{
			this.id = id;
		}


	}

	public class ErrorDescription
	{
		public string errorDescription;
		public ErrorDescription(string errorDescription)
		{
			this.errorDescription = errorDescription;
		}
	}

	public class LoginResult
	{
		public bool isSuccess;
		public ObjectRequestResult<ErrorDetail> errorResult;
		public LoginResult(bool isSuccess, ObjectRequestResult<ErrorDetail> errorResult)
		{
			this.isSuccess = isSuccess;
			this.errorResult = errorResult;
		}


	}
    public class ObjectRequestResult<T>
    {
        public Int16 code;
        public int desAddress;
        public int srcAddress;

        public T bodyObject;

        /// <summary>
        /// The parameter order (body, code, destination, source) differs from the field order, so
        /// positional callers must follow this signature.
        /// </summary>
        public ObjectRequestResult(T t, Int16 code, int desAddress, int srcAddress)
        {
            this.code = code;
            this.desAddress = desAddress;
            this.srcAddress = srcAddress;
            this.bodyObject = t;
        }
    }

	public class ErrorDetail
	{
		public int errorCode;
		public string description;
		public ErrorDetail(int errorCode,string description)
		{
			this.errorCode = errorCode;
			this.description = description;
		}
	}

}
