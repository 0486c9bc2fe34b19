/*
 * A Json.NET contract resolver that, for every type it resolves, stops properties whose JSON name
 * is AudioListData or isNotForever from being written. All other properties keep the default
 * contract, and deserialization still reads these two.
 */
using Newtonsoft.Json.Serialization;
using System.Reflection;
using Newtonsoft.Json;

namespace Evtavo.Platform.Model.ContractResolver {
    public class PublishContractResolver : DefaultContractResolver
    {
        protected override JsonProperty CreateProperty(MemberInfo member,
                                               MemberSerialization memberSerialization)
        {
            JsonProperty property = base.CreateProperty(member, memberSerialization);
            // PropertyName is the JSON name after attributes apply, so a renamed member matches
            // only by its new name.
            if (property.PropertyName == "AudioListData")
            {
                property.ShouldSerialize =
                    instance =>
                    {
                        return false;
                    };
            }
            if(property.PropertyName== "isNotForever"){
                property.ShouldSerialize = instance => {
                    return false;
                };
            }
            return property;
        }
    }
}
