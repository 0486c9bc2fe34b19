/*
 * Once added to a container, installs HubServiceBuildPlanPolicy as the build plan for unnamed
 * IHubDao requests.
 */
using System;
using Unity.Extension;
using Unity.Policy;

namespace Evtavo.Platform.Hub.Unity
{
    public class HubServiceUnityExtension : UnityContainerExtension
    {
        protected override void Initialize()
        {
            base.Context.Policies.Set(typeof(IHubDao), String.Empty, typeof(IBuildPlanPolicy), new HubServiceBuildPlanPolicy());
        }
    }
}
