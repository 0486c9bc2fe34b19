/*
 * Fetches every ScreenProto row from the nova_ScreenProto table through the DAL helper, passing a
 * null filter.
 */
using Evtavo.Platform.DAL;
using System.Collections.Generic;


namespace Evtavo.Platform.BLL.Screen
{
  public class DBLoader
  {
    public List<ScreenProto> Load()
    {
      return DALGeneral<ScreenProto>.GetInstance("nova_ScreenProto", nameof (Load), 16, "F:\\jenkins\\workspace\\VPlayer\\StandAlone\\viplexExpress\\viplexexpress\\Evtavo.Platform.BLL.Screen\\DBLoader.cs").GetModelList((string) null);
    }
  }
}
