/*
 * Managed base for Java module classes. Subclasses implement StartModule and ShutdownModule, and
 * the static callbacks registered for startModule and shutdownModule route Java calls to those
 * overrides. The Lock field and the Controller property read and write the Java object's state
 * directly through JNI, so managed and Java code see a single value. Controller is typed as a
 * plain Java object on the managed side, even though its Java accessors use ModuleControllerApi.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Valnolor.Tracker.Modules.Internal
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.valnolor.tracker.modules.internal']/class[@name='Module']"
	[global::Android.Runtime.Register ("com/valnolor/tracker/modules/internal/Module", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T extends com.valnolor.tracker.modules.internal.ModuleControllerApi"})]
	public abstract class Module : global::Java.Lang.Object, global::Com.Valnolor.Tracker.Modules.Internal.IModuleApi {

		// Field and method lookups resolve against the Module Java class, whatever subclass the
		// instance actually is.
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/valnolor/tracker/modules/internal/Module", typeof (Module));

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

		// Wraps an existing Java instance. Whether the managed object takes ownership of
		// javaReference is decided by transfer.
		protected Module (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static Delegate? cb_shutdownModule;
#pragma warning disable 0169
		static Delegate GetShutdownModuleHandler ()
		{
			if (cb_shutdownModule == null)
				cb_shutdownModule = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ShutdownModule);
			return cb_shutdownModule;
		}

		static void n_ShutdownModule (IntPtr jnienv, IntPtr native__this)
		{
			// The JNI caller owns native__this, so the peer is resolved without taking ownership
			// before the abstract override is invoked.
			global::Com.Valnolor.Tracker.Modules.Internal.Module __this = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Tracker.Modules.Internal.Module> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ShutdownModule ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath field reference: path="/api/package[@name='com.valnolor.tracker.modules.internal']/class[@name='Module']"
		[global::Android.Runtime.Register ("lock")]
		protected global::Java.Lang.Object? Lock {
			get {
				// The Java field is read on every access, with no managed copy. The returned local
				// reference is handed to GetObject, which takes ownership of it.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (_members.InstanceFields.GetObjectValue ("lock.Ljava/lang/Object;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// A fresh local reference carries the value into SetValue. The finally block
				// deletes it whether or not the write throws, and the Java field keeps its own
				// reference to the object.
				var __dest = JNIEnv.ToLocalJniHandle ((global::Java.Lang.Object?) value);
				try {
				_members.InstanceFields.SetValue ("lock.Ljava/lang/Object;", this, new global::Java.Interop.JniObjectReference (__dest));
				} finally {
					JNIEnv.DeleteLocalRef (__dest);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.tracker.modules.internal']/class[@name='Module']/method[@name='shutdownModule' and count(parameter)=0]"
		[global::Android.Runtime.Register ("shutdownModule", "()V", "GetShutdownModuleHandler")]
		protected abstract void ShutdownModule ();

		static Delegate? cb_startModule_Landroid_content_Context_;
#pragma warning disable 0169
		static Delegate GetStartModule_Landroid_content_Context_Handler ()
		{
			if (cb_startModule_Landroid_content_Context_ == null)
				cb_startModule_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_StartModule_Landroid_content_Context_);
			return cb_startModule_Landroid_content_Context_;
		}

		static void n_StartModule_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Valnolor.Tracker.Modules.Internal.Module __this = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Tracker.Modules.Internal.Module> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The context argument is resolved without taking ownership. The ! only silences the
			// nullable warning, so p0 may still be null, which matches StartModule's nullable
			// parameter.
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.StartModule (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.tracker.modules.internal']/class[@name='Module']/method[@name='startModule' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("startModule", "(Landroid/content/Context;)V", "GetStartModule_Landroid_content_Context_Handler")]
		protected abstract void StartModule (global::Android.Content.Context? p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.tracker.modules.internal']/class[@name='Module']/method[@name='getController' and count(parameter)=0]"

		public unsafe global::Java.Lang.Object? Controller {
			[global::Android.Runtime.Register ("getController", "()Lcom/valnolor/tracker/modules/internal/ModuleControllerApi;", "")]
			get {
				// A nonvirtual invoke runs Module's own getController, bypassing any Java subclass
				// override.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getController.()Lcom/valnolor/tracker/modules/internal/ModuleControllerApi;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setController", "(Lcom/valnolor/tracker/modules/internal/ModuleControllerApi;)V", "")]
			set {
				// One-slot stack array holding the controller's handle for the setter call.
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				var native_value = JNIEnv.ToLocalJniHandle ((global::Java.Lang.Object?) value);
				try {
				__args [0] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setController.(Lcom/valnolor/tracker/modules/internal/ModuleControllerApi;)V", this, __args);
				} finally {
					// The temporary local reference is released here. KeepAlive keeps value
					// reachable until the Java call has returned, so its Java peer is not released
					// mid-call.
					JNIEnv.DeleteLocalRef (native_value);
					global::System.GC.KeepAlive (value);
				}
			}
		}

	}
}
