/*
 * Wraps a Java object that implements the TrackerControllerApi interface so managed code can call
 * it through JNI, and supplies static callbacks that route Java calls onto a managed
 * implementation. The constructor checks the handle's class and stores a global reference to that
 * object's runtime class. Each property or method looks up its JNI method ID against that class on
 * first use, caches it in an instance field, and invokes it on the wrapped handle. Returned Java
 * strings and objects arrive as local references whose ownership passes to the managed result.
 * Dispose releases the class reference before the base object is released.
 */
using System;
using Android.Runtime;

namespace Com.Valnolor.Tracker.Modules.Internal
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.valnolor.tracker.modules.internal']/interface[@name='TrackerControllerApi']"
	[global::Android.Runtime.Register ("com/valnolor/tracker/modules/internal/TrackerControllerApi", DoNotGenerateAcw=true)]
	internal class ITrackerControllerApiInvoker : global::Java.Lang.Object, global::Com.Valnolor.Tracker.Modules.Internal.ITrackerControllerApi {

		/// <summary>
		/// Peer-member table keyed by the Java interface name. java_class_ref and ThresholdType
		/// read from it, but per-call method lookups below use class_ref instead.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/valnolor/tracker/modules/internal/TrackerControllerApi", typeof (ITrackerControllerApiInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Global reference to the wrapped object's actual runtime class. It is set in the
		/// constructor and cleared in Dispose, and it must be non-zero before any GetMethodID call
		/// below runs.
		/// </summary>
		IntPtr class_ref;

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Returns the runtime class rather than the interface class, so lookups resolve against
		/// the concrete Java type.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The new modifier hides Java.Lang.Object.GetObject with a version typed to the interface.
		/// The declared result is nullable.
		/// </summary>
		public static new global::Com.Valnolor.Tracker.Modules.Internal.ITrackerControllerApi? GetObject (IntPtr handle, JniHandleOwnership transfer) {
			return global::Java.Lang.Object.GetObject<global::Com.Valnolor.Tracker.Modules.Internal.ITrackerControllerApi> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Rejects a handle whose object does not implement the interface before the base
			// constructor takes it over. A wrong handle then fails here with an
			// InvalidCastException naming the actual Java class, rather than failing later at a
			// method call.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException ("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) + "' to type 'com.valnolor.tracker.modules.internal.TrackerControllerApi'.");
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Guarding on zero and then zeroing makes a second Dispose skip this step, so the same
			// global reference is not deleted twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ITrackerControllerApiInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass yields a local reference that is valid only in the current JNI frame.
			// It is promoted to a global reference so later calls can use it, and the local one is
			// deleted at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Callback delegate shared by all instances. It is created on the first request and then
		/// reused.
		/// </summary>
		static Delegate? cb_getDeviceId;
#pragma warning disable 0169
		static Delegate GetGetDeviceIdHandler ()
		{
			if (cb_getDeviceId == null)
				cb_getDeviceId = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDeviceId);
			return cb_getDeviceId;
		}

		/// <summary>
		/// Entry point for calls from Java. It resolves native__this to its managed peer without
		/// taking ownership of the handle, reads DeviceId, and returns it to the caller as a new
		/// Java string.
		/// </summary>
		static IntPtr n_GetDeviceId (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Valnolor.Tracker.Modules.Internal.ITrackerControllerApi __this = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Tracker.Modules.Internal.ITrackerControllerApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.DeviceId);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance method ID. It stays zero until the first read of DeviceId.
		/// </summary>
		IntPtr id_getDeviceId;
		public unsafe string? DeviceId {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.tracker.modules.internal']/interface[@name='TrackerControllerApi']/method[@name='getDeviceId' and count(parameter)=0]"
			get {
				if (id_getDeviceId == IntPtr.Zero)
					id_getDeviceId = JNIEnv.GetMethodID (class_ref, "getDeviceId", "()Ljava/lang/String;");
				// TransferLocalRef hands the returned local reference to GetString, which copies
				// the characters and releases the reference.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getDeviceId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_getInstallAttribution;
#pragma warning disable 0169
		static Delegate GetGetInstallAttributionHandler ()
		{
			if (cb_getInstallAttribution == null)
				cb_getInstallAttribution = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetInstallAttribution);
			return cb_getInstallAttribution;
		}

		static IntPtr n_GetInstallAttribution (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Valnolor.Tracker.Modules.Internal.ITrackerControllerApi __this = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Tracker.Modules.Internal.ITrackerControllerApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle gives the JNI caller a local reference to the Java peer of the
			// managed result.
			return JNIEnv.ToLocalJniHandle (__this.InstallAttribution);
		}
#pragma warning restore 0169

		IntPtr id_getInstallAttribution;
		public unsafe global::Com.Valnolor.Tracker.Attribution.IInstallAttributionApi InstallAttribution {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.tracker.modules.internal']/interface[@name='TrackerControllerApi']/method[@name='getInstallAttribution' and count(parameter)=0]"
			get {
				if (id_getInstallAttribution == IntPtr.Zero)
					id_getInstallAttribution = JNIEnv.GetMethodID (class_ref, "getInstallAttribution", "()Lcom/valnolor/tracker/attribution/InstallAttributionApi;");
				// The ! only silences the nullable warning and adds no runtime check on the
				// returned object.
				return global::Java.Lang.Object.GetObject<global::Com.Valnolor.Tracker.Attribution.IInstallAttributionApi> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getInstallAttribution), JniHandleOwnership.TransferLocalRef)!;
			}
		}

		static Delegate? cb_shutdown_Z;
#pragma warning disable 0169
		static Delegate GetShutdown_ZHandler ()
		{
			if (cb_shutdown_Z == null)
				cb_shutdown_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_Shutdown_Z);
			return cb_shutdown_Z;
		}

		/// <summary>
		/// The Java boolean arrives already marshalled to a managed bool and is passed straight
		/// through.
		/// </summary>
		static void n_Shutdown_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Valnolor.Tracker.Modules.Internal.ITrackerControllerApi __this = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Tracker.Modules.Internal.ITrackerControllerApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Shutdown (p0);
		}
#pragma warning restore 0169

		IntPtr id_shutdown_Z;
		public unsafe void Shutdown (bool p0)
		{
			// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.tracker.modules.internal']/interface[@name='TrackerControllerApi']/method[@name='shutdown' and count(parameter)=1 and parameter[1][@type='boolean']]"
			if (id_shutdown_Z == IntPtr.Zero)
				id_shutdown_Z = JNIEnv.GetMethodID (class_ref, "shutdown", "(Z)V");
			// One-slot argument array on the stack that lives only for this call, which is why the
			// method is unsafe.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// CallVoidMethod dispatches on the object's runtime class, so the Java
			// implementation's own shutdown runs.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_shutdown_Z, __args);
		}

		static Delegate? cb_start;
#pragma warning disable 0169
		static Delegate GetStartHandler ()
		{
			if (cb_start == null)
				cb_start = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Start);
			return cb_start;
		}

		static void n_Start (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Valnolor.Tracker.Modules.Internal.ITrackerControllerApi __this = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Tracker.Modules.Internal.ITrackerControllerApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Start ();
		}
#pragma warning restore 0169

		IntPtr id_start;
		public unsafe void Start ()
		{
			// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.tracker.modules.internal']/interface[@name='TrackerControllerApi']/method[@name='start' and count(parameter)=0]"
			if (id_start == IntPtr.Zero)
				id_start = JNIEnv.GetMethodID (class_ref, "start", "()V");
			// No arguments are passed, so the overload without an argument array is used.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_start);
		}

		static Delegate? cb_getContext;
#pragma warning disable 0169
		static Delegate GetGetContextHandler ()
		{
			if (cb_getContext == null)
				cb_getContext = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetContext);
			return cb_getContext;
		}

		static IntPtr n_GetContext (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Valnolor.Tracker.Modules.Internal.ITrackerControllerApi __this = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Tracker.Modules.Internal.ITrackerControllerApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the managed Context back to a local JNI handle for the Java caller.
			return JNIEnv.ToLocalJniHandle (__this.Context);
		}
#pragma warning restore 0169

		IntPtr id_getContext;
		public unsafe global::Android.Content.Context? Context {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.tracker.modules.internal']/interface[@name='ModuleControllerApi']/method[@name='getContext' and count(parameter)=0]"
			get {
				if (id_getContext == IntPtr.Zero)
					id_getContext = JNIEnv.GetMethodID (class_ref, "getContext", "()Landroid/content/Context;");
				// Unlike InstallAttribution, this result is left nullable, with no ! applied.
				return global::Java.Lang.Object.GetObject<global::Android.Content.Context> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getContext), JniHandleOwnership.TransferLocalRef);
			}
		}

	}
}
