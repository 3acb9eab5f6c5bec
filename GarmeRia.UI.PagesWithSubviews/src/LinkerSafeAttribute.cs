/*
 * Marker attribute with no members, allowed repeatedly on assemblies or modules.
 */
using System;

[AttributeUsage(
	AttributeTargets.Assembly
	| AttributeTargets.Module,
	Inherited = false,
	AllowMultiple = true)]
internal class LinkerSafeAttribute : Attribute
{
}
