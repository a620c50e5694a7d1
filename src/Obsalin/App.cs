/*
 * What the plug-in's forms share: the forms to translate and the debug output.
 */
namespace Obsalin
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;

	public static class App
	{
		public static List<Form> TranslateForms = new List<Form>();

		public static void Debug(string message)
		{
			Console.Error.WriteLine(message);
		}
	}
}
