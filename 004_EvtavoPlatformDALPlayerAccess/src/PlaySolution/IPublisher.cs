/*
 * Declares publishing to device sn with preload info, solution files, media and a thumbnail,
 * reporting progress through a listener, plus a bool-returning Cancel.
 */
using System.Collections.Generic;

namespace Evtavo.Platform.DAL.Player.Access.PlaySolution
{
    interface IPublisher
	{
        void Publish(string sn, PreloadInformation preloadInfo, List<SolutionItemInfo> solutionFileList, List<FileInfo> medialist, FileInfo thumbnail, PublishListener listener);
		bool Cancel();
	}
}
