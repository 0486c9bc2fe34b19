/*
 * Holds one process-wide Unity container, created on first use, where hub handlers are registered
 * and resolved by string name; NovaDistribute resolves IHubDao by the request's Action number.
 */
using Evtavo.Platform.Hub;
using Unity;

namespace Evtavo.Platform.Hub.Unity
{
    public class Bootstrapper
    {
        private static UnityContainer _container;
        private Bootstrapper()
        {

        }
        public static UnityContainer Container
        {
            get
            {
                if (_container == null)
                {
                    _container = new UnityContainer();
                }
                return _container;
            }
        }

        public static bool RegisterType<T>(string key)
        {
            // An existing registration under this name is kept and false is returned, so the first
            // type registered for a key wins.
            if (Container.IsRegistered<T>(key))
            {
                return false;
            }
            // Registers T as its own concrete type under the given name.
            Container.RegisterType<T>(key);
            return true;
        }

        public static bool RegisterType<TFrom, TTo>(string key) where TTo : TFrom
        {
            if (Container.IsRegistered<TFrom>(key))
            {
                return false;
            }
            Container.RegisterType<TFrom, TTo>(key);
            return true;
        }

        public static T Resolve<T>(string key)
        {
            return Container.Resolve<T>(key);
        }
    }
}
