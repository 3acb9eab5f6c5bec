/*
 * Searches the manifest resources of every assembly loaded in the current app domain, either
 * listing all resource names or finding the assembly that holds one exact name. An assembly that
 * throws while being read is skipped, so it does not stop the scan.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace GarmeRia.Core.Extensions
{
    public static class AssemblyHelpers
    {
        public static IEnumerable<string> GetAppResources()
        {
            var resources = new List<string>();
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (var asm in assemblies)
            {
                try
                {
                    foreach (string name in asm.GetManifestResourceNames())
                        resources.Add(name);
                }
                catch (Exception ex)
                {
                    // A failing assembly adds an error text entry instead of its names, so the
                    // returned list can mix resource names and error lines.
                    resources.Add(string.Format("Exception reading {0}. {1}", asm.GetName(), ex.ToString()));
                }
            }

            return resources;
        }

        public static Assembly GetAssemblyForResource(string path)
        {
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (var asm in assemblies)
            {
                try
                {
                    // string.Equals is an ordinal, case-sensitive match here. The first assembly
                    // in load order wins, and null is returned when no assembly has the name.
                    foreach (string name in asm.GetManifestResourceNames())
                        if (name.Equals(path))
                        {
                            return asm;
                        }
                }
                catch (Exception)
                {
                    // ignore
                }
            }
            return null;
        }
    }
}
