/*
 * Holds what StartTransfer reads to announce an upload: the device identifier, total size, storage
 * target, solution type and the one program being sent.
 */
using Evtavo.Platform.DAL.Player.Access.Model;
using System;

namespace Evtavo.Platform.DAL.Player.Access.PlaySolution
{
    public class PreloadInformation
    {
        public bool IsPlayImmediately;
        public string Identifier;
        public long TotalSize;
        public StorageDeviceType AssignedStorage;
        public SolutionType Type;
        public BaseSolutionDiscription PlaySolution;

        /// <summary>
        /// Leaves PlaySolution null, so it must be set before StartTransfer reads its Name and
        /// Identifier.
        /// </summary>
        public PreloadInformation() { }

        /// <summary>
        /// The last parameter is stored as the single PlaySolution.
        /// </summary>
        public PreloadInformation(bool playImmediately,string identifier, long totalSize, StorageDeviceType assignedStorage, SolutionType type, BaseSolutionDiscription playSolution)
        {
            IsPlayImmediately = playImmediately;
            Identifier = identifier;
            TotalSize = totalSize;
            AssignedStorage = assignedStorage;
            Type = type;
            PlaySolution = playSolution;
        }
    }
}
