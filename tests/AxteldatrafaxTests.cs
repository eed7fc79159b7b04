/*
 * Checks the wrapper against teldatrafaxClass. Each test attaches an OCX by reflection through
 * AxHost's non-public instance field, AttachInterfaces and CreateSink. The tests verify that
 * unattached calls throw naming the member and that methods and properties reach the OCX and read
 * back. They also verify that SendFax fills in three dials when none is given and copies every ref
 * value back. Finally, events must reach handlers with the wrapper as sender and carry handler
 * changes back to the caller. RewritingOcx makes the ref copy-back visible.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using AxFax90OCX;
using Fax90OCX;
using Xunit;

namespace AxFax90OCX.Tests
{
	public class AxteldatrafaxTests
	{
		/// <summary>
		/// Each Fact gets a new wrapper, since xUnit builds a fresh instance of the class per test;
		/// nothing is attached until Attach runs.
		/// </summary>
		readonly Axteldatrafax ax = new Axteldatrafax( );

		const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

		void Call( string step )
		{
			typeof( AxHost ).GetMethod( step, Hidden ).Invoke( ax, null );
		}

		// The ActiveX host's part, which Mono's AxHost does not do: hand the OCX to AxHost, then attach.
		T Attach<T>( T ocx )
		{
			typeof( AxHost ).GetField( "instance", Hidden ).SetValue( ax, ocx );
			Call( "AttachInterfaces" );
			Call( "CreateSink" );
			// Returns the OCX with its own type so tests can read its Calls and properties.
			return ocx;
		}

		// An OCX that writes back into every ref argument of SendFax, as the real control may.
		class RewritingOcx : teldatrafaxClass, _teldatrafax
		{
			/// <summary>
			/// new hides the base SendFax; re-listing _teldatrafax in the base list maps that
			/// interface member to this method, so calls through the interface reach it.
			/// </summary>
			public new object SendFax( ref string fileName, ref string faxNumber, ref string adressNotify, ref short maxDials )
			{
				// Records the call first, so Calls shows the values as they came in before being
				// overwritten.
				object job = base.SendFax( ref fileName, ref faxNumber, ref adressNotify, ref maxDials );
				fileName = "spool.tif";
				faxNumber = "+39" + faxNumber;
				adressNotify = "sent";
				maxDials = 5;
				return job;
			}
		}

		[Fact]
		public void MethodsAndPropertiesBeforeAttachThrowNamingTheMember()
		{
			var e = Assert.Throws<AxHost.InvalidActiveXStateException>( ( ) => ax.Attiva( ) );
			Assert.Contains( "Attiva", e.ToString( ) );
			e = Assert.Throws<AxHost.InvalidActiveXStateException>( ( ) => ax.NomeUtente = "mario" );
			Assert.Contains( "NomeUtente", e.ToString( ) );
		}

		[Fact]
		public void AttachingAWrongObjectLeavesTheControlUnattachedAndDetachDoesNotThrow()
		{
			// A plain object does not implement _teldatrafax, and the wrapper stays unattached
			// after the attach steps.
			Attach( new object( ) );
			Assert.Throws<AxHost.InvalidActiveXStateException>( ( ) => ax.Termina( ) );
			Call( "DetachSink" );
		}

		[Fact]
		public void ServiceAndPrinterCallsReachTheOcx()
		{
			var ocx = Attach( new teldatrafaxClass( ) );
			ax.Attiva( );
			ax.VerificaStampante( );
			ax.Reinizializza( );
			ax.Termina( );
			Assert.Equal( new[] { "Attiva()", "VerificaStampante()", "Reinizializza()", "Termina()" }, ocx.Calls );
		}

		[Fact]
		public void PropertiesReachTheOcxAndReadBack()
		{
			var ocx = Attach( new teldatrafaxClass( ) );
			ax.NomeUtente = "mario";
			ax.PasswordUtente = "segreta";
			ax.IndirizzoIP = "127.0.0.1";
			ax.EmailAdress = "mario@example.org";
			ax.NomeStampante = "Fax";
			ax.DebugOn = true;
			ax.XMLStatus = true;
			var expected = new object[] { "mario", "segreta", "127.0.0.1", "mario@example.org", "Fax", true, true };
			Assert.Equal( expected, new object[] { ocx.NomeUtente, ocx.PasswordUtente, ocx.IndirizzoIP, ocx.EmailAdress, ocx.NomeStampante, ocx.DebugOn, ocx.XMLStatus } );
			Assert.Equal( expected, new object[] { ax.NomeUtente, ax.PasswordUtente, ax.IndirizzoIP, ax.EmailAdress, ax.NomeStampante, ax.DebugOn, ax.XMLStatus } );
		}

		[Fact]
		public void SendFaxWithoutMaxDialsSendsThreeAndCopiesRefValuesBack()
		{
			var ocx = Attach( new RewritingOcx( ) );
			string file = "doc.pdf", number = "0612345", notify = "me@example.org";
			// The stub's queue is empty at the start, so the first job number is 1; the recorded
			// call shows the wrapper passed 3 for maxDials.
			Assert.Equal( 1, ax.SendFax( ref file, ref number, ref notify ) );
			Assert.Equal( "SendFax(doc.pdf, 0612345, me@example.org, 3)", ocx.Calls[ 0 ] );
			Assert.Equal( new[] { "spool.tif", "+390612345", "sent" }, new[] { file, number, notify } );
		}

		[Fact]
		public void SendFaxWithMaxDialsPassesAllFourBothWays()
		{
			var ocx = Attach( new RewritingOcx( ) );
			string file = "doc.pdf", number = "0612345", notify = "me@example.org";
			short dials = 7;
			Assert.Equal( 1, ax.SendFax( ref file, ref number, ref notify, ref dials ) );
			Assert.Equal( "SendFax(doc.pdf, 0612345, me@example.org, 7)", ocx.Calls[ 0 ] );
			Assert.Equal( new[] { "spool.tif", "+390612345", "sent" }, new[] { file, number, notify } );
			// The OCX rewrote maxDials from 7 to 5, and that value reaches the caller too.
			Assert.Equal( 5, dials );
		}

		[Fact]
		public void EventsReachHandlersWithTheControlAsSenderAndTheirValuesGoBack()
		{
			var sink = new AxteldatrafaxEventMulticaster( ax );
			string[] Deliver( )
			{
				string spool = "a.spl", job = "1", files = "doc.pdf", server = "<s/>", faxOut = "<o/>", faxDone = "<d/>";
				sink.PrintedDocAvailable( ref spool );
				sink.FaxSubmitted( ref job, ref files );
				sink.XMLServerStatus( ref server );
				sink.XMLFaxOutStatus( ref faxOut );
				sink.XMLFaxDoneStatus( ref faxDone );
				return new[] { spool, job, files, server, faxOut, faxDone };
			}
			// With no handlers, delivery leaves every value as it was.
			Assert.Equal( new[] { "a.spl", "1", "doc.pdf", "<s/>", "<o/>", "<d/>" }, Deliver( ) );

			var senders = new List<object>( );
			// Each handler writes into its event args; the second Deliver shows those writes come
			// back through the ref arguments.
			ax.PrintedDocAvailable += ( s, e ) => { senders.Add( s ); e.spoolFile = "b.spl"; };
			ax.FaxSubmitted += ( s, e ) => { senders.Add( s ); e.jobNumber = "2"; e.sentFiles = "b.pdf"; };
			ax.XMLServerStatus += ( s, e ) => { senders.Add( s ); e.xML_Output = "<S/>"; };
			ax.XMLFaxOutStatus += ( s, e ) => { senders.Add( s ); e.xML_Output = "<O/>"; };
			ax.XMLFaxDoneStatus += ( s, e ) => { senders.Add( s ); e.xML_Output = "<D/>"; };
			Assert.Equal( new[] { "b.spl", "2", "b.pdf", "<S/>", "<O/>", "<D/>" }, Deliver( ) );
			Assert.Equal( new object[] { ax, ax, ax, ax, ax }, senders );
		}
	}
}
