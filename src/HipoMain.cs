using System;
using Gtk;
using Glade;
using Gnome;
using Mono.Unix;
using Mono.Unix.Native;
using System.Threading;

namespace Hipo {
	public class HipoMain {
		public static void Main (string[] args) 
		{
			Catalog.Init("hipo", "/usr/share/locale");

			HipoMain app = new HipoMain();
			app.Run(args);
		}
		
		public void Run(string[] args) 
		{	
			// Set up the native (glib) and managed exception handlers, both send to this class
			System.AppDomain.CurrentDomain.UnhandledException += 
			new UnhandledExceptionEventHandler(AppUnhandledExceptionHandler);
			// Exceptions thrown inside GLib signal callbacks arrive here rather than through the
			// AppDomain event.
			GLib.ExceptionManager.UnhandledException += GlibUnhandledExceptionHandler;
			
			HipoMainWindow window = new HipoMainWindow();
			window.CreateWindow(args);
		}

		// This is the managed exception handler
		public void AppUnhandledExceptionHandler(System.Object o, UnhandledExceptionEventArgs args) 
		{
			UnhandledExceptionHandler((Exception)args.ExceptionObject);
		}
		
		// This is the native (glib) exception handler
		public void GlibUnhandledExceptionHandler(GLib.UnhandledExceptionArgs args)
		{
			UnhandledExceptionHandler((Exception)args.ExceptionObject);
		}
		
		// This code handles the unhandled exception
		// It can be invoked from outside of the gdk thread lock
		[Widget] Dialog errorDialog;
		[Widget] TextView stackTrace;
		[Widget] Label message;
		Thread guiThread = Thread.CurrentThread;
		public void UnhandledExceptionHandler(Exception e) 
		{
			// Trace and message are computed here, before the GUI callback, so the callback only
			// captures strings.
			String trace = GetStackTrace(e);
			String msg = GetMessage(e);
			ManualResetEvent closed = new ManualResetEvent (false);
			
			// We have to run the error dialog on the gui thread
			Application.Invoke (delegate (object o, EventArgs args)
			{
				// The dialog is rebuilt from the Glade file on every error, so each exception gets
				// a fresh window that is destroyed after it closes.
				Glade.XML gxml = new Glade.XML (null, "errordialog.glade", "errorDialog", null);
				stackTrace = (TextView)gxml.GetWidget ("stackTrace");
				message = (Label)gxml.GetWidget ("message");
				errorDialog = (Dialog)gxml.GetWidget ("errorDialog");
				
				stackTrace.Buffer.Text = trace;
				message.Text = msg;
				errorDialog.Run();
				errorDialog.Destroy(); 
				closed.Set ();
			});
			
			// Run the invoked function (shows the dialog)
			if (Thread.CurrentThread == guiThread)
				Gtk.Application.RunIteration();
			else
				closed.WaitOne ();
		}
		
		public string GetMessage(Exception e) 
		{
			if (e.InnerException != null) {
				// Messages chain from outermost to innermost, e.g. "A : B : C" for three nested
				// exceptions.
				return e.Message + " : " + GetMessage(e.InnerException);
			} else {
				return e.Message;
			}
		}

		public string GetStackTrace(Exception e) 
		{
			if (e.InnerException != null) {
				// Innermost trace comes first and each outer exception's trace follows a
				// separator, so the root cause reads at the top.
				return GetStackTrace (e.InnerException) + "\n::End of inner stack trace::\n" + e.StackTrace;
			} else {
				return e.StackTrace;
			}
		}
	}
}
