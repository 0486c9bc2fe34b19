/*
 * Holds one language string, null until assigned, with no validation.
 */
namespace Evtavo.Platform.Configs
{
	public class ClockAMPMPosition
	{
		private string _language;

		public string Language
		{
			get { return _language; }
			set { _language = value; }
		}
	}
}
