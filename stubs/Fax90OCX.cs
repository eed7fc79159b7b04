// Stand-in for the fax OCX's interop types (namespace Fax90OCX) and for the OCX itself: the real ones are
// Windows-only ActiveX and can't be had here. It holds only what the wrapper calls.
using System.Collections.Generic;

namespace Fax90OCX
{
	/// <summary>
	/// The control's interface, as the wrapper calls it.
	/// </summary>
	public interface _teldatrafax
	{
		void Attiva();

		void VerificaStampante();

		void Reinizializza();

		void Termina();

		object SendFax( ref string fileName, ref string faxNumber, ref string adressNotify, ref short maxDials );

		string PasswordUtente { get; set; }

		string IndirizzoIP { get; set; }

		bool XMLStatus { get; set; }

		string NomeUtente { get; set; }

		string EmailAdress { get; set; }

		bool DebugOn { get; set; }

		string NomeStampante { get; set; }
	}

	/// <summary>
	/// The control's event source interface, implemented by the wrapper's multicaster.
	/// </summary>
	public interface __teldatrafax
	{
		void PrintedDocAvailable( ref string spoolFile );

		void FaxSubmitted( ref string jobNumber, ref string sentFiles );

		void XMLServerStatus( ref string xML_Output );

		void XMLFaxOutStatus( ref string xML_Output );

		void XMLFaxDoneStatus( ref string xML_Output );
	}

	/// <summary>
	/// Plain stand-in for the fax device's client: properties keep what is set, each method call is
	/// recorded in Calls with its arguments, and SendFax queues the fax under a job number counted from 1.
	/// </summary>
	public class teldatrafaxClass : _teldatrafax
	{
		public readonly List<string> Calls = new List<string>( );

		readonly Queue<string> faxQueue = new Queue<string>( );

		public void Attiva() { Calls.Add( "Attiva()" ); }

		public void VerificaStampante() { Calls.Add( "VerificaStampante()" ); }

		public void Reinizializza() { Calls.Add( "Reinizializza()" ); }

		public void Termina() { Calls.Add( "Termina()" ); }

		public object SendFax( ref string fileName, ref string faxNumber, ref string adressNotify, ref short maxDials )
		{
			Calls.Add( string.Format( "SendFax({0}, {1}, {2}, {3})", fileName, faxNumber, adressNotify, maxDials ) );
			faxQueue.Enqueue( fileName + " -> " + faxNumber );
			return faxQueue.Count;
		}

		public string PasswordUtente { get; set; }

		public string IndirizzoIP { get; set; }

		public bool XMLStatus { get; set; }

		public string NomeUtente { get; set; }

		public string EmailAdress { get; set; }

		public bool DebugOn { get; set; }

		public string NomeStampante { get; set; }
	}
}
