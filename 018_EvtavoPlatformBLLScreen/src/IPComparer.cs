/*
 * Orders ScreenProtoModel objects by their Ip values using the default non-generic comparer; the
 * shared instance is Default.
 */
using System;
using System.Collections;


namespace Evtavo.Platform.BLL.Screen
{
  public class IPComparer : IComparer
  {
    public static IComparer Default = new IPComparer();

    public int Compare(object x, object y)
    {
      if (x is ScreenProtoModel && y is ScreenProtoModel)
        return Comparer.Default.Compare((x as ScreenProtoModel).Ip, (y as ScreenProtoModel).Ip);
      // Any pair that is not two ScreenProtoModel objects throws an Exception with an empty
      // message.
      throw new Exception("");
    }
  }
}
