/*
 * Declares managed COM interop types for a dispatch-based control: the _DVorschau3 dispatch
 * interface, the creatable Vorschau3Class coclass that implements it, and an event source
 * interface that declares no events. Calls reach the control through IDispatch by the DispId on
 * each member, so the IDs on the class and the interface must match. The event provider wraps the
 * control's IConnectionPointContainer, finds the event connection point in Init, and unadvises the
 * tracked sink cookies when disposed.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;

namespace Vorschau3Lib {
    // 
    // _DVorschau3Events
    // 
    [Guid("F70AA597-4CA0-4667-BB38-E2E6B0575AAA")]
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DVorschau3Events {
    }

    // 
    // _DVorschau3Events_Event
    // 
    [ComEventInterface(typeof(_DVorschau3Events), typeof(_DVorschau3Events_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _DVorschau3Events_Event {
    }

    // 
    // Vorschau3
    // 
    [Guid("F4D34D15-1B9A-4659-A81F-08B03F366ABE")]
    [ComImport()]
    [CoClass(typeof(Vorschau3Class))]
    public interface Vorschau3 : _DVorschau3, _DVorschau3Events_Event {
    }

    // 
    // _DVorschau3Events_SinkHelper
    // 
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _DVorschau3Events_SinkHelper : _DVorschau3Events {
        /// <summary>
        /// Connection cookie passed to Unadvise when the provider is torn down; it starts at 0.
        /// </summary>
        public int m_dwCookie;
        internal _DVorschau3Events_SinkHelper() {
            m_dwCookie = 0;
        }
    }

    // 
    // _DVorschau3Events_EventProvider
    // 
    // event provider class
    internal sealed partial class _DVorschau3Events_EventProvider : _DVorschau3Events_Event, IDisposable {
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Sink helpers whose cookies Finalize unadvises; Init creates the list empty.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Stays null until Init runs, and while null Finalize does nothing.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        /// <summary>
        /// Must run before any sink is tracked: it resolves the connection point for the event
        /// interface's GUID and starts an empty sink list.
        /// </summary>
        private void Init() {
            IConnectionPoint tmp_ConnectionPoint = null;
            // FindConnectionPoint takes the IID by ref, so the GUID is copied into a local first.
            Guid tmp_guid = typeof(_DVorschau3Events).GUID;
            m_ConnectionPointContainer.FindConnectionPoint(ref tmp_guid, out tmp_ConnectionPoint);
            m_ConnectionPoint = tmp_ConnectionPoint;
            m_aEventSinkHelpers = new ArrayList();
        }

        // constructor
        public _DVorschau3Events_EventProvider(object container) {
            // The cast throws InvalidCastException if the object lacks IConnectionPointContainer;
            // no connection point is looked up here.
            m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }

        /// <summary>
        /// Unadvises each tracked sink, then releases the connection point's runtime callable
        /// wrapper; any exception is swallowed so teardown cannot throw.
        /// </summary>
        public void Finalize() {
            try {
                if (m_ConnectionPoint != null) {
                    foreach (_DVorschau3Events_SinkHelper tmp_SinkHelper in m_aEventSinkHelpers) {
                        m_ConnectionPoint.Unadvise(tmp_SinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                }
            }
            catch (Exception) {
            }
        }

        public void Dispose() {
            Finalize();
            // Tells the runtime not to run a finalizer for this object after explicit cleanup.
            GC.SuppressFinalize(this);
        }
    }

    // 
    // Vorschau3Class
    // 
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("Vorschau3Lib._DVorschau3Events\0\0")]
    [Guid("B999AD46-746E-4B0E-8700-ED7694440479")]
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    public class Vorschau3Class : _DVorschau3, Vorschau3, _DVorschau3Events_Event {
        /// <summary>
        /// The runtime implements these extern methods as COM calls dispatched by DispId.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(9)]
        public virtual extern bool ReleaseGraphic();
        /// <summary>
        /// The returned BSTR is converted to a managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(10)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetAnimationName(short number);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(11)]
        public virtual extern void RefreshTextures();
        /// <summary>
        /// -552 is the standard dispatch ID for a control's About box.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-552)]
        public virtual extern void AboutBox();
    }

    // 
    // _DVorschau3
    // 
    [Guid("F4D34D15-1B9A-4659-A81F-08B03F366ABE")]
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DVorschau3 {
        /// <summary>
        /// Each member becomes a late-bound IDispatch call using the DispId given, here 9.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(9)]
        bool ReleaseGraphic();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(10)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAnimationName(short number);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(11)]
        void RefreshTextures();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-552)]
        void AboutBox();
    }
}
