/*
 * Carries the outcome of testing one function: its type, its state, a success flag and a detail
 * text.
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Tester
{
    [DataContract]
    public class TestResult
    {
        [DataMember(Name = "type")]
        public FunctionType FunctionType { set; get; }

        [DataMember(Name = "state")]
        public TestState TestState { set; get; }


        /// <summary>
        /// The property name differs from its wire key, which is success.
        /// </summary>
        [DataMember(Name = "success")]
        public bool IsSucess { set; get; }

        [DataMember(Name = "detail")]
        public string Detail { set; get; }
    }
}
