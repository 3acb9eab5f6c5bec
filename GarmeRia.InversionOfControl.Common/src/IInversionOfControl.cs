/*
 * Declares the container contract: registering interface-to-implementation pairs, ready objects or
 * plain types, a Build step tracked by IsReady, and lookups by generic or runtime type.
 */
namespace GarmeRia.InversionOfControl.Common
{
    using System;

    public interface IInversionOfControl
    {
        bool IsReady { get; }

        void Build();

        void RegisterInterface<Interface, Implementation>(bool singleton);

        void RegisterObject<Interface>(object obj, bool singleton = false);

        void RegisterType<Type>(bool singleton = false);

        Item Get<Item>();

        object Get(Type type);

        object TryGet(System.Type type);
    }
}
