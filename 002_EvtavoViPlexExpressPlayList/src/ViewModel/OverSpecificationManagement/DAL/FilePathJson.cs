/*
 * Data holder for a single file path, serialized by Newtonsoft.Json under the key "filePath".
 */
using Evtavo.ViPlex.Express.PlayList.ViewModel.OverSpecificationManagement.DAL;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel.OverSpecificationManagement.DAL
{
    using Newtonsoft.Json;

    public class FilePathJson{
        /// <summary>
        /// 文件存储路径
        /// </summary>
        [JsonProperty("filePath")]
        public string FilePath { get; set; }
    }
    
}
