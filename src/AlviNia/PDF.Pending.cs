using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Cryptography.X509Certificates;

namespace AlviNia
{
	// Placeholders for members that open issues fill; each answers its neutral result.
	internal partial class PDF
	{
		public bool ConvertDOC2PDFA(string InputDOC, string OutputPDF, string Licensekey, [Optional, DefaultParameterValue("")] ref string FunctionError)
		{
			this._LastError = "not available yet";
			return false;
		}
	}
}
