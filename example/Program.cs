/*
 * Runs the fax control from the command line: after showing the exception an unattached call
 * raises, it puts a teldatrafaxClass into AxHost's non-public instance field and invokes the
 * attach steps by reflection. It then sets properties, sends the file to each number and once more
 * with a dial count, raises each event through a multicaster, shuts down, detaches the sink and
 * prints the OCX's recorded Calls.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using AxFax90OCX;
using Fax90OCX;

namespace FaxExample
{
	/// <summary>
	/// Hosts the fax control on the stand-in OCX of stubs/, does the ActiveX host's part that Mono's AxHost
	/// does not, and runs each of the control's jobs.
	/// </summary>
	static class Program
	{
		/// <summary>
		/// Invokes a parameterless, non-public AxHost instance method by name on the wrapper, so
		/// step must match that member's name exactly.
		/// </summary>
		static void Host( Axteldatrafax fax, string step )
		{
			typeof( AxHost ).GetMethod( step, BindingFlags.NonPublic | BindingFlags.Instance ).Invoke( fax, null );
		}

		static void Main( string[] args )
		{
			// args[0] is the file and args[1] is reused by the four-argument send, so both must
			// exist.
			if( args.Length < 2 )
			{
				Console.WriteLine( "usage: FaxExample.exe FILE NUMBER [NUMBER ...]" );
				return;
			}

			Axteldatrafax fax = new Axteldatrafax( );
			try
			{
				// Nothing is attached yet, so this call is expected to throw.
				fax.Attiva( );
			}
			catch( AxHost.InvalidActiveXStateException e )
			{
				Console.WriteLine( "before attaching: {0} {1}", e.GetType( ).Name, e );
			}

			teldatrafaxClass ocx = new teldatrafaxClass( );
			// The OCX goes into the field before the attach steps, the same order the tests'
			// Attach keeps.
			typeof( AxHost ).GetField( "instance", BindingFlags.NonPublic | BindingFlags.Instance ).SetValue( fax, ocx );
			Host( fax, "AttachInterfaces" );
			Host( fax, "CreateSink" );

			fax.PrintedDocAvailable += ( sender, e ) => Console.WriteLine( "PrintedDocAvailable: " + e.spoolFile );
			fax.FaxSubmitted += ( sender, e ) => Console.WriteLine( "FaxSubmitted: job " + e.jobNumber + ", " + e.sentFiles );
			fax.XMLServerStatus += ( sender, e ) => Console.WriteLine( "XMLServerStatus: " + e.xML_Output );
			fax.XMLFaxOutStatus += ( sender, e ) => Console.WriteLine( "XMLFaxOutStatus: " + e.xML_Output );
			fax.XMLFaxDoneStatus += ( sender, e ) => Console.WriteLine( "XMLFaxDoneStatus: " + e.xML_Output );

			fax.NomeUtente = "mario";
			fax.PasswordUtente = "segreta";
			fax.IndirizzoIP = "127.0.0.1";
			fax.EmailAdress = "mario@example.org";
			fax.NomeStampante = "Fax";
			fax.DebugOn = true;
			fax.XMLStatus = true;
			Console.WriteLine( "NomeUtente={0} PasswordUtente={1} IndirizzoIP={2} EmailAdress={3} NomeStampante={4} DebugOn={5} XMLStatus={6}",
				fax.NomeUtente, fax.PasswordUtente, fax.IndirizzoIP, fax.EmailAdress, fax.NomeStampante, fax.DebugOn, fax.XMLStatus );

			fax.Attiva( );
			fax.VerificaStampante( );

			string file = args[ 0 ];
			string notify = fax.EmailAdress;
			object job = null;
			// file and notify are passed by ref and shared across iterations, so any value the OCX
			// writes back is what the next number is sent with.
			for( int i = 1; i < args.Length; i++ )
			{
				string number = args[ i ];
				job = fax.SendFax( ref file, ref number, ref notify );
				Console.WriteLine( "fax to {0}: job {1}", number, job );
			}
			string first = args[ 1 ];
			short maxDials = 5;
			// With two numbers the stub's queue already holds two jobs, so this call returns 3.
			job = fax.SendFax( ref file, ref first, ref notify, ref maxDials );
			Console.WriteLine( "fax to {0} with {1} dials: job {2}", first, maxDials, job );

			// Delivered as the OCX would deliver them.
			AxteldatrafaxEventMulticaster sink = new AxteldatrafaxEventMulticaster( fax );
			string spoolFile = "fax.spl", jobNumber = job.ToString( ), sentFiles = file;
			string server = "<server state=\"ready\"/>", faxOut = "<faxout job=\"" + job + "\"/>", faxDone = "<faxdone job=\"" + job + "\"/>";
			sink.PrintedDocAvailable( ref spoolFile );
			sink.FaxSubmitted( ref jobNumber, ref sentFiles );
			sink.XMLServerStatus( ref server );
			sink.XMLFaxOutStatus( ref faxOut );
			sink.XMLFaxDoneStatus( ref faxDone );

			fax.Reinizializza( );
			fax.Termina( );
			// Pairs with CreateSink above and runs only after Termina.
			Host( fax, "DetachSink" );

			Console.WriteLine( "calls the OCX received:" );
			foreach( string call in ocx.Calls )
				Console.WriteLine( "  " + call );
		}
	}
}
