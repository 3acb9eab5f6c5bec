/*
 * Managed face of the Java Modules class. Build, a static method, is the public way here to obtain
 * an instance: it calls the Java build method with an Android Context and returns the result as
 * IModulesApi. Each Is...Registered property asks Java whether that module is registered, and each
 * Register... method asks Java to register it, with two of them passing a controller object. Reset
 * and Capabilities also forward to Java. No state is held on the managed side, so every call
 * crosses JNI and every answer comes from the Java object.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Valnolor.Tracker.Modules.Internal
{

	[global::Android.Runtime.Register ("com/valnolor/tracker/modules/internal/Modules", DoNotGenerateAcw=true)]
	public sealed class Modules : global::Java.Lang.Object, global::Com.Valnolor.Tracker.Modules.Internal.IModulesApi {

		/// <summary>
		/// Peer members keyed by the Modules Java class. The __id strings below, each a method
		/// name, a dot and the JNI signature, are resolved through this table.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/valnolor/tracker/modules/internal/Modules", typeof (Modules));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal constructor, used only to wrap an existing Java handle.
		/// </summary>
		internal Modules (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.tracker.modules.internal']/class[@name='Modules']/method[@name='build' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("build", "(Landroid/content/Context;)Lcom/valnolor/tracker/modules/internal/ModulesApi;", "")]
		public static unsafe global::Com.Valnolor.Tracker.Modules.Internal.IModulesApi Build (global::Android.Content.Context? context)
		{
			const string __id = "build.(Landroid/content/Context;)Lcom/valnolor/tracker/modules/internal/ModulesApi;";
			try {
				var __args = stackalloc JniArgumentValue [1];
				// A null context is sent as a zero handle, which Java sees as null.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// The static call returns a local reference to the new ModulesApi object.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// TransferLocalRef gives that local reference to the wrapper. The ! only silences
				// the nullable warning.
				return global::Java.Lang.Object.GetObject<global::Com.Valnolor.Tracker.Modules.Internal.IModulesApi> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Placed in finally, KeepAlive keeps the context's managed peer reachable until
				// the Java call ends, even if the call throws.
				global::System.GC.KeepAlive (context);
			}
		}

		public unsafe string? Capabilities {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.tracker.modules.internal']/class[@name='Modules']/method[@name='getCapabilities' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getCapabilities", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getCapabilities.()Ljava/lang/String;";

				// The abstract invoke dispatches on the Java object's runtime class. The null
				// argument pointer means the method takes no parameters.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// GetString takes ownership of the local string reference. A Java null string
				// yields null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe bool IsCoreRegistered {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.tracker.modules.internal']/class[@name='Modules']/method[@name='isCoreRegistered' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isCoreRegistered", "()Z", "")]
			get {
				const string __id = "isCoreRegistered.()Z";

				// A JNI boolean comes back as a plain value, so there is no reference to release.
				var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		public unsafe bool IsDatapointNetworkRegistered {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.tracker.modules.internal']/class[@name='Modules']/method[@name='isDatapointNetworkRegistered' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isDatapointNetworkRegistered", "()Z", "")]
			get {
				// Same pattern as IsCoreRegistered. The id must match the Java name and the ()Z
				// signature exactly, or the method lookup fails.
				const string __id = "isDatapointNetworkRegistered.()Z";

				var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		public unsafe bool IsEngagementRegistered {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.tracker.modules.internal']/class[@name='Modules']/method[@name='isEngagementRegistered' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isEngagementRegistered", "()Z", "")]
			get {
				const string __id = "isEngagementRegistered.()Z";

				// Reads the Java side's current answer on every access, so two reads can differ if
				// registration happens in between.
				var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		public unsafe bool IsEventsRegistered {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.tracker.modules.internal']/class[@name='Modules']/method[@name='isEventsRegistered' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isEventsRegistered", "()Z", "")]
			get {
				const string __id = "isEventsRegistered.()Z";

				var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		public unsafe bool IsLegacyReferrerRegistered {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.tracker.modules.internal']/class[@name='Modules']/method[@name='isLegacyReferrerRegistered' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isLegacyReferrerRegistered", "()Z", "")]
			get {
				const string __id = "isLegacyReferrerRegistered.()Z";

				// No argument array is needed because isLegacyReferrerRegistered takes no
				// parameters.
				var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		public unsafe bool IsR8ConfigRegistered {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.tracker.modules.internal']/class[@name='Modules']/method[@name='isR8ConfigRegistered' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isR8ConfigRegistered", "()Z", "")]
			get {
				const string __id = "isR8ConfigRegistered.()Z";

				// Returns the Java result directly, with no conversion beyond bool.
				var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		public unsafe bool IsTrackerRegistered {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.tracker.modules.internal']/class[@name='Modules']/method[@name='isTrackerRegistered' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isTrackerRegistered", "()Z", "")]
			get {
				const string __id = "isTrackerRegistered.()Z";

				// As with the other Is...Registered getters, nothing is cached.
				var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		public unsafe bool IsWrapperRegistered {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.tracker.modules.internal']/class[@name='Modules']/method[@name='isWrapperRegistered' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isWrapperRegistered", "()Z", "")]
			get {
				const string __id = "isWrapperRegistered.()Z";

				// Last of the boolean queries, using the same abstract dispatch.
				var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.tracker.modules.internal']/class[@name='Modules']/method[@name='registerCore' and count(parameter)=0]"
		[global::Android.Runtime.Register ("registerCore", "()V", "")]
		public unsafe void RegisterCore ()
		{
			const string __id = "registerCore.()V";

			// Registration runs on the Java side. This wrapper keeps no record of it, so
			// IsCoreRegistered must be read to see the effect.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.tracker.modules.internal']/class[@name='Modules']/method[@name='registerDatapointNetwork' and count(parameter)=0]"
		[global::Android.Runtime.Register ("registerDatapointNetwork", "()V", "")]
		public unsafe void RegisterDatapointNetwork ()
		{
			const string __id = "registerDatapointNetwork.()V";

			// No arguments are passed, so the args pointer is null.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.tracker.modules.internal']/class[@name='Modules']/method[@name='registerEngagement' and count(parameter)=1 and parameter[1][@type='com.valnolor.tracker.modules.internal.EngagementControllerApi']]"
		[global::Android.Runtime.Register ("registerEngagement", "(Lcom/valnolor/tracker/modules/internal/EngagementControllerApi;)V", "")]
		public unsafe void RegisterEngagement (global::Com.Valnolor.Tracker.Modules.Internal.IEngagementControllerApi? engagementController)
		{
			const string __id = "registerEngagement.(Lcom/valnolor/tracker/modules/internal/EngagementControllerApi;)V";
			try {
				var __args = stackalloc JniArgumentValue [1];
				// A null controller is sent as a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue ((engagementController == null) ? IntPtr.Zero : ((global::Java.Lang.Object) engagementController).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the controller's managed peer reachable until the Java call returns, even
				// if the call throws.
				global::System.GC.KeepAlive (engagementController);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.tracker.modules.internal']/class[@name='Modules']/method[@name='registerEvents' and count(parameter)=1 and parameter[1][@type='com.valnolor.tracker.modules.internal.EventsControllerApi']]"
		[global::Android.Runtime.Register ("registerEvents", "(Lcom/valnolor/tracker/modules/internal/EventsControllerApi;)V", "")]
		public unsafe void RegisterEvents (global::Com.Valnolor.Tracker.Modules.Internal.IEventsControllerApi? eventsController)
		{
			const string __id = "registerEvents.(Lcom/valnolor/tracker/modules/internal/EventsControllerApi;)V";
			try {
				var __args = stackalloc JniArgumentValue [1];
				// Same conversion as RegisterEngagement: a null controller becomes a zero handle.
				__args [0] = new JniArgumentValue ((eventsController == null) ? IntPtr.Zero : ((global::Java.Lang.Object) eventsController).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Placed in finally, this keeps eventsController alive across the call whether or
				// not it throws.
				global::System.GC.KeepAlive (eventsController);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.tracker.modules.internal']/class[@name='Modules']/method[@name='registerLegacyReferrer' and count(parameter)=0]"
		[global::Android.Runtime.Register ("registerLegacyReferrer", "()V", "")]
		public unsafe void RegisterLegacyReferrer ()
		{
			const string __id = "registerLegacyReferrer.()V";

			// Dispatches on the Java object's runtime class like the other register calls.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.tracker.modules.internal']/class[@name='Modules']/method[@name='registerR8Config' and count(parameter)=0]"
		[global::Android.Runtime.Register ("registerR8Config", "()V", "")]
		public unsafe void RegisterR8Config ()
		{
			const string __id = "registerR8Config.()V";

			// The method takes no parameters, so no argument memory is allocated.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.tracker.modules.internal']/class[@name='Modules']/method[@name='registerTracker' and count(parameter)=0]"
		[global::Android.Runtime.Register ("registerTracker", "()V", "")]
		public unsafe void RegisterTracker ()
		{
			const string __id = "registerTracker.()V";

			// Registers through Java. IsTrackerRegistered reports the result.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.tracker.modules.internal']/class[@name='Modules']/method[@name='reset' and count(parameter)=0]"
		[global::Android.Runtime.Register ("reset", "()V", "")]
		public unsafe void Reset ()
		{
			const string __id = "reset.()V";

			// Reset runs entirely in Java. Any effect on the Is...Registered results depends on
			// that Java implementation.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

	}
}
