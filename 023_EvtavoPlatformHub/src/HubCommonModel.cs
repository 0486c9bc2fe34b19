/*
 * Generic envelope adding a Guid, a What number and a typed payload.
 */
using System;

namespace Evtavo.Platform.Hub
{
    public class HubCommonModel<TData> : HubBaseModel
    {
        public Guid GId { get; set; }

        public int What { get; set; }
        public TData tData { get; set; }
    }
}
