/*
 * Build plan that resolves the requested type's first generic argument under the same name, then
 * creates a generic type from IHubDao with that instance as its constructor argument.
 */
using System;
using System.Reflection;
using Unity.Builder;
using Unity.Policy;

namespace Evtavo.Platform.Hub.Unity
{
    public class HubServiceBuildPlanPolicy : IBuildPlanPolicy
    {
        public void BuildUp(IBuilderContext context)
        {
            Type type = context.BuildKey.Type.GetTypeInfo().GenericTypeArguments[0];
            var obj = context.Container.Resolve(type, context.BuildKey.Name);
            var concreteType = typeof(IHubDao).GetTypeInfo().MakeGenericType(type);
            context.Existing = Activator.CreateInstance(concreteType, obj);
        }
    }
}
