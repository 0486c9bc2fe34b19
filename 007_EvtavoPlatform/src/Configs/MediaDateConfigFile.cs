/*
 * Wraps a list of MediaPrptConfigItem. A new instance starts with an empty list rather than null,
 * though the setter accepts null or a shared list as given.
 */
using System.Collections.Generic;

namespace Evtavo.Platform.Configs
{
  public  class MediaDateConfigFile
    {
      private List<MediaPrptConfigItem> _mediaDateConfig;

      public MediaDateConfigFile()
      {
          MediaDateConfig = new List<MediaPrptConfigItem>();
      }
      public List<MediaPrptConfigItem> MediaDateConfig
      {
          get
          {
              return _mediaDateConfig;
          }
          set
          {
              _mediaDateConfig = value;
          }
      }
    }
}
