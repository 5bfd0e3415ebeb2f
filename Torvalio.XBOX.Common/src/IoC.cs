using System;
using System.Linq;
using Ninject;
using Ninject.Parameters;
using Ninject.Planning.Bindings;
using GalaSoft.MvvmLight.Messaging;

namespace Torvalio.XBOX.Common
{
    /// <summary>
    /// Static service locator over a single Ninject kernel; Clear swaps in a fresh kernel, so every
    /// registration made before it is lost.
    /// </summary>
    public static class IoC
    {
        /// <summary>
        /// The IoC container. Private that all interaction must be via the static methods.
        /// </summary>
        static StandardKernel container = new StandardKernel();

        /// <summary>
        /// Registers a type for a given interface.
        /// </summary>
        /// <typeparam name="TFrom">The interface to register a concrete type for.</typeparam>
        /// <typeparam name="TTo">The concrete type to use for the interface type.</typeparam>
        public static void Register<TFrom, TTo>() where TFrom : class where TTo : TFrom
        {
            // Ninject adds a binding here rather than replacing one, so registering the same
            // interface twice leaves two bindings and a later Get may fail as ambiguous.
            container.Bind<TFrom>().To<TTo>();
        }

        /// <summary>
        /// Registers a type for a given interface.
        /// </summary>
        /// <param name="from">The interface to register a concrete type for. This interface must be a type assignable from TTo.</param>
        /// <param name="to">The concrete type to use for the interface type.</param>
        public static void Register(Type from, Type to)
        {
            container.Bind(from).To(to);
        }

        /// <summary>
        /// Registers an instance of that type.
        /// </summary>
        /// <param name="from">The interface to register a concrete type for. This interface must be a type assignable from TTo.</param>
        /// <param name="instance">An instance of this type.</param>
        public static void Register(Type from, object instance)
        {
            // ToConstant hands back this same instance to every caller that resolves the type.
            container.Bind(from).ToConstant(instance);
        }

        /// <summary>
        /// Get an implementation of the specified type.
        /// </summary>
        /// <typeparam name="T">The type of intended resolution.</typeparam>
        /// <returns>Implementation of the specified type.</returns>
        public static T Get<T>() where T : class
        {
            var t = container.TryGet<T>();
            // The Messenger.Default fallback applies only when nothing is bound for IMessenger.
            if (t == null && typeof(T) == typeof(IMessenger))
            {
                return Messenger.Default as T;
            }
            return t;
        }

        /// <summary>
        /// Gets an instance of a specified type.
        /// </summary>
        /// <param name="type">The type to resolve.</param>
        /// <returns>An instance of this type.</returns>
        public static object Get(Type type)
        {
            return container.Get(type);
        }

        /// <summary>
        /// Map an instance to the specified type. This instance will later by retrieved via Get<T>.
        /// </summary>
        /// <typeparam name="T">The type to map to.</typeparam>
        /// <param name="instance">The instance of that type.</param>
        public static void Register<T>(T instance)
        {
            // Binds on the static type T, so Register(instance) with T inferred as a concrete type
            // does not make it resolvable by its interface.
            container.Bind<T>().ToConstant(instance);
        }

        /// <summary>
        /// Build up any [Inject] members of instance.
        /// </summary>
        /// <typeparam name="T">Type of object to build up</typeparam>
        /// <param name="t">The instance for which to build up.</param>
        public static void Buildup<T>(T t)
        {
            // Only fills members marked for injection on an object the container did not create.
            container.Inject(t);
        }

        /// <summary>
        /// Clear the container.
        /// </summary>
        public static void Clear()
        {
            // Replaces the kernel rather than emptying it; an old kernel held elsewhere keeps its
            // bindings.
            container = new StandardKernel();
        }

        /// <summary>
        /// This method is still based upon the old version of IoC which supports multiple instances of an interface
        /// to different types. This feature has been abandoned and this function basically just checks to see if that type has been
        /// registered.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool IsRegistered(Type type)
        {
            // The filter accepts every binding and the request is neither optional nor unique, so
            // this is true when any binding for the type exists.
            return container.CanResolve(container.CreateRequest(type, binding => true, new IParameter[0], false, false));
        }

        /// <summary>
        /// This method is still based upon the old version of IoC which supports multiple instances of an interface
        /// to different types. This feature has been abandoned and this function basically just un-registers that type.
        /// </summary>
        /// <param name="interfaceType"></param>
        public static void Unregister(Type interfaceType)
        {
            // ToList copies the bindings first so they are not read from the collection while it
            // is being changed.
            foreach (var currentBinding in container.GetBindings(interfaceType).ToList())
            {
                container.RemoveBinding(currentBinding);
            }
        }
    }
}
