using System.Collections.Generic;

namespace Evtavo.Platform.Source.JsonModel
{
    /// <summary>
    /// 自定义模版的索引文件：one entry per saved template (its name and the program uuid it was saved from).
    /// </summary>
    public class TmpMainFileJsonModel
    {
        public List<TmpFileItemJsonModel> TmpFileItemList { get; set; } = new List<TmpFileItemJsonModel>();
    }

    public class TmpFileItemJsonModel
    {
        public string Name { get; set; }
        public string Guid { get; set; }
    }
}
