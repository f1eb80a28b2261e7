// Stand-in for the maker's library AbApi. The maker's update server is not here: a call finds no update.
using System;

namespace AbApi
{
	public class AbApiCall
	{
		public bool updateWasFound;

		public event EventHandler ApiCallFinished = delegate { };

		/// <summary>
		/// Asks for an update; with no server to ask, none is found.
		/// </summary>
		public void Call()
		{
			updateWasFound = false;
			ApiCallFinished(this, EventArgs.Empty);
		}
	}
}
