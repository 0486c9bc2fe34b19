/*
 * Groups what a publish step uses: the paths of the constraints, playlist, play-solution,
 * solution-relation and plan-list files, the solution items and media file lists, layout flags, a
 * model id and an integer offset. It only holds values and has no behavior.
 */
using System.Collections.Generic;
using Evtavo.Platform.DAL.Player.Access.PlaySolution;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    public class PublishFilePath
    {
        public string ConstraintsFilePath { get; set; }
        public string PlaylistFilePath { get; set; }
        public string PlaySolutionFilePath { get; set; }
        public string PlaySolutionRelationFilePath { get; set; }
        public string PlanlistFilePath { get; set; }

        public List<SolutionItemInfo> FileInfoList { get; set; }
        public List<Evtavo.Platform.DAL.Player.Access.PlaySolution.FileInfo> mediaList { get; set; }
        public bool IsImageText { get; set; }//布局是否图文混合
        public bool ParagrapSettingSupport { get; set; }

        public string ModelId { get; set; }
        public int Offset { get; set; }
    }
}
