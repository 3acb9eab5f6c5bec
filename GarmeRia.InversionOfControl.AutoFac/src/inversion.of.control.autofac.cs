/*
 * Wraps an Autofac container builder: callers register types, instances or interface mappings,
 * call Build once to turn them into a container, then resolve objects through Get or TryGet.
 * Registrations must come before Build, and resolving before Build throws.
 */
namespace GarmeRia.InversionOfControl.AutoFac
{
	using Autofac;
	using GarmeRia.Core;
	using GarmeRia.InversionOfControl.Common;
	using System;

	public class InversionOfControlAutoFac : IInversionOfControl
	{
		/// <summary>
		/// Stays null until Build, so IsReady and both Get overloads use it to tell whether
		/// building has happened.
		/// </summary>
		private Autofac.IContainer? _container;

		private readonly Object _containerLock = new Object();
		private readonly ContainerBuilder _builder = new ContainerBuilder();

        public Boolean IsReady => _container != null;

		public void Build()
		{
			if(_container == null)
			{
				// Double-checked lock: threads that both saw null still create only one container.
				lock(_containerLock)
				{
					if(_container == null)
					{
						_container = _builder.Build();
					}
				}
			}
			else
			{
				// The exception is only passed to the log, never thrown.
				Exception? error = new Exception("InversionOfControlAutoFac.Build called more than once.");
				Log.Warning("Build issue with IoC AutoFac", error);
			}
		}

		public void RegisterInterface<Interface, Implementation>(Boolean singleton)
		{
			if(singleton)
			{
				// SingleInstance shares one Implementation across every resolve of Interface.
				_builder.RegisterType<Implementation>().As<Interface>().SingleInstance();
			}
			else
			{
				_builder.RegisterType<Implementation>().As<Interface>();
			}
		}

		public void RegisterObject<Interface>(Object obj, Boolean singleton)
		{
			if(singleton)
			{
				_builder.RegisterInstance(obj).As<Interface>().SingleInstance();
			}
			else
			{
				_builder.RegisterInstance(obj).As<Interface>();
			}
		}

		public void RegisterType<Type>(Boolean singleton)
		{
			if(singleton)
			{
				_builder.RegisterType<Type>().SingleInstance();
			}
			else
			{
				_builder.RegisterType<Type>();
			}
		}

		public Item Get<Item>()
		{
			if(_container == null)
			{
				throw new MethodAccessException("InversionOfControlAutoFac.Build() must be called before requesting an object. " +
					$"Requesting Get<{typeof(Item).FullName}>()");
			}
			else if(_container.IsRegistered<Item>() == false)
			{
				Log.Error($"Get {typeof(Item).FullName} not registered, returning default");
				// Null for reference types, the zero value for value types.
				return default;
			}

			return _container.Resolve<Item>();
		}

		public Object Get(Type type)
		{
			if(_container == null)
			{
				throw new MethodAccessException("InversionOfControlAutoFac.Build() must be called before requesting an object. " +
					$"Requesting Get({type.FullName})");
			}
			else if(_container.IsRegistered(type) == false)
			{
				// Unregistered types are created directly, which throws without a public
				// parameterless constructor.
				return Activator.CreateInstance(type);
			}

			return _container.Resolve(type);
		}

		public Object? TryGet(Type type)
		{
			try
			{
				return Get(type);
			}
			catch(Exception error)
			{
				// Any failure, including a call before Build, becomes null.
				Log.Info("TryGet threw an exception, returning null", error);
			}

			return null;
		}
	}
}
