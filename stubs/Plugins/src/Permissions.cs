// Stands in for Plugin.Permissions and Plugin.Permissions.Abstractions (not served here).
// Only the members GarmeRia.Device calls. This machine has no permission gate, so every
// permission is granted; a request records its grant and is logged on the console.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions
{
    public enum Permission
    {
        Unknown,
        Camera,
        Contacts,
        Photos
    }

    public enum PermissionStatus
    {
        Denied,
        Disabled,
        Granted,
        Restricted,
        Unknown
    }

    public interface IPermissions
    {
        Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission);
        Task<bool> ShouldShowRequestPermissionRationaleAsync(Permission permission);
        Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions);
    }
}

namespace Plugin.Permissions
{
    public static class CrossPermissions
    {
        private static readonly Lazy<IPermissions> _current = new Lazy<IPermissions>(() => new PermissionsImplementation());

        public static IPermissions Current => _current.Value;
    }

    internal class PermissionsImplementation : IPermissions
    {
        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission)
            => Task.FromResult(PermissionStatus.Granted);

        // A desktop never shows a rationale before asking.
        public Task<bool> ShouldShowRequestPermissionRationaleAsync(Permission permission)
            => Task.FromResult(false);

        public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
        {
            var result = new Dictionary<Permission, PermissionStatus>();
            foreach (var p in permissions)
            {
                Console.WriteLine($"[permission] {p} granted");
                result[p] = PermissionStatus.Granted;
            }
            return Task.FromResult(result);
        }
    }
}
