/*
 * Defines loading hooks that each receive the container; ILoadApp adds package and UI loading
 * steps on top of library registration and completion.
 */
#region Using Directives


#endregion Using Directives

namespace GarmeRia.InversionOfControl.Common
{
    public interface ILoad
    {
        void RegisterLibraries(IInversionOfControl ioc);

        void LoadComplete(IInversionOfControl ioc);
    }

    public interface ILoadApp : ILoad
    {
        void LoadPackages(IInversionOfControl ioc);

        void LoadUi(IInversionOfControl ioc);
    }
}
