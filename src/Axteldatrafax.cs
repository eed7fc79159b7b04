/*
 * Hosts a COM fax control in Windows Forms so .NET code can call its methods, use its properties
 * and handle its events. Calls go from the public members to the interface held in ocx, which
 * AttachInterfaces fills once the control exists; until then every member throws
 * InvalidActiveXStateException. Events go the other way: the control calls
 * AxteldatrafaxEventMulticaster, which wraps the arguments in an event object, raises the matching
 * event on the host and copies the fields back into the ref arguments. CreateSink and DetachSink
 * open and close that event link through a connection-point cookie.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using AxHost = System.Windows.Forms.AxHost;

namespace AxFax90OCX
{
	/// <summary>
	/// This CLSID and the string passed to the base constructor name the same COM class, which
	/// AxHost creates, so the two must stay identical.
	/// </summary>
	[AxHost.Clsid("{02a1518a-bc9f-480b-a043-daea8bce114a}")]
	[DesignTimeVisible(true)]
	[DefaultEvent("PrintedDocAvailable")]	
	public class Axteldatrafax : AxHost
	{
		/// <summary>
		/// Set in AttachInterfaces; stays null if the control was never created or the cast failed,
		/// which is what every null check below tests.
		/// </summary>
		Fax90OCX._teldatrafax ocx = null;

		AxteldatrafaxEventMulticaster eventMulticaster = null;

		/// <summary>
		/// Assigned by CreateSink and read only by DetachSink; null if CreateSink threw before
		/// assigning it.
		/// </summary>
		AxHost.ConnectionPointCookie cookie;

		public Axteldatrafax()
			: base("02a1518a-bc9f-480b-a043-daea8bce114a")
		{
		}

		// *** Methods
		public virtual void Attiva()
		{
			// Shared guard: with no live control the call fails with the member name and kind of
			// access rather than a NullReferenceException.
			if( ocx == null )
				throw new AxHost.InvalidActiveXStateException(
					"Attiva", AxHost.ActiveXInvokeKind.MethodInvoke );
			ocx.Attiva( );
		}

		public virtual void VerificaStampante()
		{
			if( ocx == null )
				throw new AxHost.InvalidActiveXStateException(
					"VerificaStampante", AxHost.ActiveXInvokeKind.MethodInvoke );
			ocx.VerificaStampante( );
		}

		public virtual void Reinizializza()
		{
			if( ocx == null )
				throw new AxHost.InvalidActiveXStateException(
					"Reinizializza", AxHost.ActiveXInvokeKind.MethodInvoke );
			ocx.Reinizializza( );
		}

		public virtual void Termina()
		{
			if( ocx == null )
				throw new AxHost.InvalidActiveXStateException(
					"Termina", AxHost.ActiveXInvokeKind.MethodInvoke );
			ocx.Termina( );
		}

		/// <summary>
		/// Three-argument form: it fills the fourth argument with a fixed short and calls the
		/// control through reflection, still returning any values the control writes into the ref
		/// strings.
		/// </summary>
		public virtual object SendFax( ref string fileName, ref string faxNumber, 
			   ref string adressNotify )
		{
			if( ocx == null )
				throw new AxHost.InvalidActiveXStateException(
					"SendFax", AxHost.ActiveXInvokeKind.MethodInvoke );

			object[] paramsArray = new object[]
					{
					fileName,
					faxNumber,
					adressNotify,
					(short) 3
					};

			// Type.GetMethod(string) throws AmbiguousMatchException if the interface declares more
			// than one SendFax, so this lookup needs a single method of that name.
			System.Reflection.MethodInfo sendFax = typeof( Fax90OCX._teldatrafax ).GetMethod( "SendFax" );

			// Invoke stores the control's ref results back into paramsArray, so the reads below
			// carry them to the caller; if the control rewrites faxNumber, the new string comes
			// back in paramsArray[1].
			object returnedObject = sendFax.Invoke( ocx, paramsArray);
			fileName = ( string ) paramsArray[ 0 ];
			faxNumber = ( string ) paramsArray[ 1 ];
			adressNotify = ( string ) paramsArray[ 2 ];
			return returnedObject;
		}

		public virtual object SendFax( ref string fileName, ref string faxNumber, 
			   ref string adressNotify, ref short maxDials )
		{
			if( ocx == null )
				throw new AxHost.InvalidActiveXStateException(
					"SendFax", AxHost.ActiveXInvokeKind.MethodInvoke );
			return ocx.SendFax( ref fileName, ref faxNumber, 
				   ref adressNotify, ref maxDials );
		}

		/// <summary>
		/// The dispatch ID must match the control's own ID for this property; Hidden keeps the
		/// designer from writing the value into generated code, so it must be set in code.
		/// </summary>
		[DispId(1745027076)]
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual string PasswordUtente
		{
			get
			{
				// Getters report PropertyGet and setters PropertySet, so the exception shows which
				// kind of access failed.
				if( ocx == null )
					throw new AxHost.InvalidActiveXStateException( "PasswordUtente", AxHost.ActiveXInvokeKind.PropertyGet );

				return ocx.PasswordUtente;
			}

			set
			{
				if( ocx == null )
					throw new AxHost.InvalidActiveXStateException( "PasswordUtente", AxHost.ActiveXInvokeKind.PropertySet );

				ocx.PasswordUtente = value;
			}
		}

		[DispId(1745027078)]
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual string IndirizzoIP
		{
			get
			{
				if( ocx == null )
					throw new AxHost.InvalidActiveXStateException( "IndirizzoIP", AxHost.ActiveXInvokeKind.PropertyGet );

				return ocx.IndirizzoIP;
			}

			set
			{
				if( ocx == null )
					throw new AxHost.InvalidActiveXStateException( "IndirizzoIP", AxHost.ActiveXInvokeKind.PropertySet );

				ocx.IndirizzoIP = value;
			}
		}

		[DispId(1745027073)]
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool XMLStatus
		{
			get
			{
				if( ocx == null )
					throw new AxHost.InvalidActiveXStateException( "XMLStatus", AxHost.ActiveXInvokeKind.PropertyGet );

				return ocx.XMLStatus;
			}

			set
			{
				if( ocx == null )
					throw new AxHost.InvalidActiveXStateException( "XMLStatus", AxHost.ActiveXInvokeKind.PropertySet );

				ocx.XMLStatus = value;
			}
		}

		[DispId(1745027072)]
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual string NomeUtente
		{
			get
			{
				if( ocx == null )
					throw new AxHost.InvalidActiveXStateException( "NomeUtente", AxHost.ActiveXInvokeKind.PropertyGet );

				return ocx.NomeUtente;
			}

			set
			{
				if( ocx == null )
					throw new AxHost.InvalidActiveXStateException( "NomeUtente", AxHost.ActiveXInvokeKind.PropertySet );

				ocx.NomeUtente = value;
			}
		}

		[DispId(1745027075)]
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual string EmailAdress
		{
			get
			{
				if( ocx == null )
					throw new AxHost.InvalidActiveXStateException( "EmailAdress", AxHost.ActiveXInvokeKind.PropertyGet );

				return ocx.EmailAdress;
			}

			set
			{
				if( ocx == null )
					throw new AxHost.InvalidActiveXStateException( "EmailAdress", AxHost.ActiveXInvokeKind.PropertySet );

				ocx.EmailAdress = value;
			}
		}

		[DispId(1745027074)]
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool DebugOn
		{
			get
			{
				if( ocx == null )
					throw new AxHost.InvalidActiveXStateException( "DebugOn", AxHost.ActiveXInvokeKind.PropertyGet );

				return ocx.DebugOn;
			}

			set
			{
				if( ocx == null )
					throw new AxHost.InvalidActiveXStateException( "DebugOn", AxHost.ActiveXInvokeKind.PropertySet );

				ocx.DebugOn = value;
			}
		}

		[DispId(1745027077)]
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual string NomeStampante
		{
			get
			{
				if( ocx == null )
					throw new AxHost.InvalidActiveXStateException( "NomeStampante", AxHost.ActiveXInvokeKind.PropertyGet );

				return ocx.NomeStampante;
			}

			set
			{
				if( ocx == null )
					throw new AxHost.InvalidActiveXStateException( "NomeStampante", AxHost.ActiveXInvokeKind.PropertySet );

				ocx.NomeStampante = value;
			}
		}

		// *** Events
		public event __teldatrafax_PrintedDocAvailableEventHandler PrintedDocAvailable;

		public event __teldatrafax_FaxSubmittedEventHandler FaxSubmitted;

		public event __teldatrafax_XMLServerStatusEventHandler XMLServerStatus;

		public event __teldatrafax_XMLFaxOutStatusEventHandler XMLFaxOutStatus;

		public event __teldatrafax_XMLFaxDoneStatusEventHandler XMLFaxDoneStatus;

		/// <summary>
		/// It reads ocx, so it depends on AttachInterfaces having run first. Any failure, such as
		/// the control lacking the __teldatrafax connection point, is swallowed, leaving no events
		/// raised and cookie possibly null.
		/// </summary>
		protected override void CreateSink()
		{
			try
			{
				eventMulticaster = new AxteldatrafaxEventMulticaster( this );

				// The cookie links the multicaster to the control's __teldatrafax source
				// interface; DetachSink needs it to break the link.
				cookie = new AxHost.ConnectionPointCookie( ocx, 
					eventMulticaster, 
					typeof( Fax90OCX.__teldatrafax ) );
			}
			catch( Exception )
			{
			}
		}
		
		/// <summary>
		/// If CreateSink never set cookie, Disconnect throws and the empty catch absorbs it, so
		/// teardown goes on.
		/// </summary>
		protected override void DetachSink()
		{
			try
			{
				cookie.Disconnect( );
			}
			catch( Exception )
			{
			}
		}
		
		/// <summary>
		/// If GetOcx or the cast fails, the exception is dropped and ocx stays null, so later calls
		/// throw InvalidActiveXStateException instead of failing here.
		/// </summary>
		protected override void AttachInterfaces() 
		{
			try 
			{
				this.ocx = (Fax90OCX._teldatrafax) this.GetOcx();
			} 
			catch (Exception) 
			{
			}
		}		
				/// <summary>
				/// Called by the multicaster; with no subscribers the event is dropped. Each
				/// RaiseOn method below follows this pattern for its own event.
				/// </summary>
				internal void RaiseOnPrintedDocAvailable(object sender, __teldatrafax_PrintedDocAvailableEvent e)
		{
			if (PrintedDocAvailable != null) 
				PrintedDocAvailable(sender, e);
		}

		internal void RaiseOnFaxSubmitted(object sender, __teldatrafax_FaxSubmittedEvent e)
		{
			if (FaxSubmitted != null) 
				FaxSubmitted(sender, e);
		}

		internal void RaiseOnXMLServerStatus(object sender, __teldatrafax_XMLServerStatusEvent e)
		{
			if (XMLServerStatus != null) 
				XMLServerStatus(sender, e);
		}

		internal void RaiseOnXMLFaxOutStatus(object sender, __teldatrafax_XMLFaxOutStatusEvent e)
		{
			if (XMLFaxOutStatus != null) 
				XMLFaxOutStatus(sender, e);
		}

		internal void RaiseOnXMLFaxDoneStatus(object sender, __teldatrafax_XMLFaxDoneStatusEvent e)
		{
			if (XMLFaxDoneStatus != null) 
				XMLFaxDoneStatus(sender, e);
		}

	}

	// delegates definition
	public delegate void __teldatrafax_PrintedDocAvailableEventHandler(object sender, __teldatrafax_PrintedDocAvailableEvent e);
		// event args definition
	public class __teldatrafax_PrintedDocAvailableEvent
	{

		/// <summary>
		/// Public and writable so a handler can replace the value; the multicaster copies it back
		/// to the control after the handlers return.
		/// </summary>
		public string spoolFile;

		public __teldatrafax_PrintedDocAvailableEvent(string spoolFile)
		{

			this.spoolFile = spoolFile;
		}
	}

	public delegate void __teldatrafax_FaxSubmittedEventHandler(object sender, __teldatrafax_FaxSubmittedEvent e);
		// event args definition
	public class __teldatrafax_FaxSubmittedEvent
	{

		public string jobNumber;

		public string sentFiles;

		public __teldatrafax_FaxSubmittedEvent(string jobNumber,  string sentFiles)
		{

			this.jobNumber = jobNumber;

			this.sentFiles = sentFiles;
		}
	}

	public delegate void __teldatrafax_XMLServerStatusEventHandler(object sender, __teldatrafax_XMLServerStatusEvent e);
		// event args definition
	public class __teldatrafax_XMLServerStatusEvent
	{

		public string xML_Output;

		public __teldatrafax_XMLServerStatusEvent(string xML_Output)
		{

			this.xML_Output = xML_Output;
		}
	}

	public delegate void __teldatrafax_XMLFaxOutStatusEventHandler(object sender, __teldatrafax_XMLFaxOutStatusEvent e);
		// event args definition
	public class __teldatrafax_XMLFaxOutStatusEvent
	{

		public string xML_Output;

		public __teldatrafax_XMLFaxOutStatusEvent(string xML_Output)
		{

			this.xML_Output = xML_Output;
		}
	}

	public delegate void __teldatrafax_XMLFaxDoneStatusEventHandler(object sender, __teldatrafax_XMLFaxDoneStatusEvent e);
		// event args definition
	public class __teldatrafax_XMLFaxDoneStatusEvent
	{

		public string xML_Output;

		public __teldatrafax_XMLFaxDoneStatusEvent(string xML_Output)
		{

			this.xML_Output = xML_Output;
		}
	}

	/// <summary>
	/// ClassInterface.None makes COM see only the __teldatrafax sink interface on this class.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class AxteldatrafaxEventMulticaster : Fax90OCX.__teldatrafax
	{

		/// <summary>
		/// Host whose events are raised; also passed as sender, so handlers see the Axteldatrafax
		/// and not this object.
		/// </summary>
		private Axteldatrafax parent;

		public AxteldatrafaxEventMulticaster(Axteldatrafax parent) 
		{

			this.parent = parent;
		}

		/// <summary>
		/// The control calls this through the __teldatrafax interface. A handler that sets
		/// e.spoolFile changes the string the control gets back; with no handler the value returns
		/// unchanged.
		/// </summary>
		public virtual void PrintedDocAvailable(ref string spoolFile)
		{

			 __teldatrafax_PrintedDocAvailableEvent e = new  __teldatrafax_PrintedDocAvailableEvent(spoolFile);
			parent.RaiseOnPrintedDocAvailable(parent, e);
			spoolFile = e.spoolFile;
		}

		/// <summary>
		/// Same round trip for two values: jobNumber and sentFiles are both copied back after the
		/// handlers run.
		/// </summary>
		public virtual void FaxSubmitted(ref string jobNumber, ref string sentFiles)
		{

			 __teldatrafax_FaxSubmittedEvent e = new  __teldatrafax_FaxSubmittedEvent(jobNumber, sentFiles);
			parent.RaiseOnFaxSubmitted(parent, e);
			jobNumber = e.jobNumber;
			sentFiles = e.sentFiles;
		}

		public virtual void XMLServerStatus(ref string xML_Output)
		{

			 __teldatrafax_XMLServerStatusEvent e = new  __teldatrafax_XMLServerStatusEvent(xML_Output);
			parent.RaiseOnXMLServerStatus(parent, e);
			xML_Output = e.xML_Output;
		}

		public virtual void XMLFaxOutStatus(ref string xML_Output)
		{

			 __teldatrafax_XMLFaxOutStatusEvent e = new  __teldatrafax_XMLFaxOutStatusEvent(xML_Output);
			parent.RaiseOnXMLFaxOutStatus(parent, e);
			xML_Output = e.xML_Output;
		}

		/// <summary>
		/// Like XMLServerStatus and XMLFaxOutStatus, it returns xML_Output as the handlers left it.
		/// </summary>
		public virtual void XMLFaxDoneStatus(ref string xML_Output)
		{

			 __teldatrafax_XMLFaxDoneStatusEvent e = new  __teldatrafax_XMLFaxDoneStatusEvent(xML_Output);
			parent.RaiseOnXMLFaxDoneStatus(parent, e);
			xML_Output = e.xML_Output;
		}
	}
}
