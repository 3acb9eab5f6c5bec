namespace System.Runtime.CompilerServices
{
#pragma warning disable
    using System;

    [AttributeUsage(
        AttributeTargets.Class |
        AttributeTargets.Event |
        AttributeTargets.Field |
        AttributeTargets.GenericParameter |
        AttributeTargets.Parameter |
        AttributeTargets.Property |
        AttributeTargets.ReturnValue,
        AllowMultiple = false,
        Inherited = false)
    ]
    internal sealed partial class NullableAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref='System.Runtime.CompilerServices.NullableAttribute'/> class with a
        /// single flag.
        /// </summary>
        /// <param name="flag">
        /// Specify whether the constructed component can contain NULL or not.
        /// </param>
        public NullableAttribute(byte flag)
        {
            // A single flag is wrapped in a one-element array, so NullableFlags is always an
            // array.
            NullableFlags = new byte[] { flag };
        }

        /// <summary>
        /// Initializes a new instance of the <see cref='System.Runtime.CompilerServices.NullableAttribute'/> class with an
        /// array of flags.
        /// </summary>
        /// <param name="flags">
        /// Specify whether the constructed type or its elements can contain NULL or not.
        /// </param>
        public NullableAttribute(byte[] flags)
        {
            // The array is stored as passed in, without a copy, with one flag per component of the
            // type.
            NullableFlags = flags;
        }
    }

    [AttributeUsage(
        AttributeTargets.Class |
        AttributeTargets.Delegate |
        AttributeTargets.Interface |
        AttributeTargets.Method |
        AttributeTargets.Struct,
        AllowMultiple = false,
        Inherited = false)
    ]
    internal sealed partial class NullableContextAttribute : Attribute
    {
        /// <summary>
        /// Holds the default nullability for members of the annotated type or method that have no
        /// NullableAttribute of their own.
        /// </summary>
        public NullableContextAttribute(byte flag)
        {
            Flag = flag;
        }
    }
}
